/*
 * Handles the item, order and tab events of the incoming-invoice screen, working on the shared
 * note object nota and keeping the grids GridItens and CmPedidos in step with it. Editing one item
 * or applying one CFOP to every item writes into nota.Itens, then recomputes taxes and redraws the
 * item grid. Typing an order id reads the order and checks that it belongs to the note's supplier
 * and is a released, normal, incoming order. BaterPedido then fills CmPedidos with one row per
 * note item and marks in red each mismatch of code, quantity, price or unit. CmVincular_Click can
 * later overwrite one of those rows by hand, and FecharPedido reads the order again and marks it
 * closed when its checkbox is set.
 */
using Modelo.Cadastro;
using Modelo.Financeiro;
using NFe.Classes;
using NFe.Classes.Informacoes;
using NFe.Utils.NFe;
using Persistencia.Cadastro;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Modelo._Util;
using static Modelo.Cadastro.Comum;
using static System.Net.Mime.MediaTypeNames;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntradaXML : Form
    {
        /// <summary>
        /// Validates the edit fields, then writes them into every note item whose Item number
        /// matches CmItem, and may push changed GTIN, CEST and NCM back to the product registry.
        /// Most checks only flag their control and set temErro, so one click shows several problems
        /// at once. The CmItem check and the proportion check return at once instead. Nothing is
        /// written to the note unless every check passes.
        /// </summary>
        private void CmEditarItem_Click(object sender, EventArgs e)
        {
            try
            {
                //----------------------------------------------------------------------------------------- 
                CmErro.SetError(CmItem, "");
                // An empty result from ConsistirNum means the text passed, here with bounds 1 and
                // 999999. A rejected item number is cleared so the user types it again.
                if (!Util.ConsistirNum(CmItem.Text, 0, 1, 999999).Equals(""))
                {
                    CmErro.SetError(CmItem, "Item inválido");
                    CmItem.Text = "";
                    CmItem.Focus();
                    return;
                }
                bool temErro = false;
                //-----------------------------------------------------------------------------------------
                CmErro.SetError(CmCodigo, "");
                // The typed product code must already exist in the registry, because the item is
                // later rebound to the product read by that code.
                if (!ProdutoDAL.Existe(CmCodigo.Text))
                {
                    CmErro.SetError(CmProduto, "Produto Inválido.");
                    temErro = true;
                }
                //-----------------------------------------------------------------------------------------
                if (!Util.ConsistirNum(TbProporcao.Text, 14, (decimal).0001, 999999).Equals(""))
                {
                    // Unlike the checks after it, a bad proportion returns straight away, so the
                    // NCM, CEST, GTIN and CFOP fields are not flagged on this click.
                    CmErro.SetError(TbProporcao, "Proporção Inválida.");
                    temErro = true;
                    return;
                }
                //-----------------------------------------------------------------------------------------
                if (!ProdutoDAL.ConsistirNCM(CmNCM.Text).Equals(""))
                {
                    CmErro.SetError(CmNCM, "NCM inválida. ");
                    temErro = true;
                }
                //-----------------------------------------------------------------------------------------
                if (!ProdutoDAL.ConsistirCest(CmCEST.Text).Equals(""))
                {
                    CmErro.SetError(CmCEST, "Cest inválido. ");
                    temErro = true;
                }
                else
                {
                    // CEST is first checked alone. Only a CEST that is valid by itself is then
                    // checked against the NCM, so the pairing message never hides a plain CEST
                    // error.
                    if (!ProdutoDAL.ConsistirCest(CmCEST.Text, CmNCM.Text).Equals(""))
                    {
                        CmErro.SetError(CmCEST, "Combinação Cest e NCM  inválida. ");
                        temErro = true;
                    }
                }
                //-----------------------------------------------------------------------------------------
                if (ProdutoDAL.ConsistirGTIN(CmGTIN.Text) != "")
                {
                    CmErro.SetError(CmGTIN, "GTIN inválido. ");
                    temErro = true;
                }

                //-----------------------------------------------------------------------------------------
                string cfop = CmCFOP.SelectedValue?.ToString() ?? "";
                // A combo with no selection yields a null SelectedValue, which becomes an empty
                // string here and is reported as a missing CFOP.
                if (Util.StringVaziaNulaEmBranco(cfop))
                {
                    CmErro.SetError(CmCFOP, "Selecione um CFOP");
                    temErro = true;
                }
                // Focus goes back to the item field, with every failing control still marked by
                // CmErro.
                if (temErro)
                {
                    CmItem.Focus();
                    return;
                }
                //-----------------------------------------------------------------------------------------
                int item = int.Parse(CmItem.Text);
                // Every note item with this Item number is updated. The parses below expect valid
                // decimals in the quantity, proportion and value boxes. A bad one throws into the
                // catch at the end of the method, and the fields assigned before it stay changed.
                foreach (MVItem itemNota in nota.Itens)
                {
                    if (itemNota.Item == item)
                    {
                        itemNota.CodSecundario = CmCodigo.Text;
                        itemNota.Nome = CmNome.Text;
                        // Without a selected unit, the item falls back to "UNID".
                        itemNota.Unidade = CmUnidadeLanc.SelectedValue?.ToString() ?? "UNID";
                        itemNota.Quantidade = decimal.Parse(CmQuantidade.Text);
                        itemNota.Proporcao = decimal.Parse(TbProporcao.Text);
                        itemNota.QuantidadeReal = decimal.Parse(CmQuantidaMov.Text);
                        itemNota.VrUnit = decimal.Parse(CmVrUnitario.Text);
                        itemNota.Valor = decimal.Parse(CmValor.Text);
                        itemNota.Produto.GTIN = CmGTIN.Text.Trim();
                        itemNota.Produto.CodCest = CmCEST.Text.Trim();
                        itemNota.Produto.NCM.Codigo = CmNCM.Text.Trim();
                        // A fresh CFOP object is filled by CFOPDAL.Ler from the selected code, so
                        // the item gets the registry's record and not only the code.
                        CFOP cfopMovimento = new CFOP() { Codigo = cfop };
                        CFOPDAL.Ler(cfopMovimento);
                        itemNota.CFOP = cfopMovimento;
                        //-------------------------------------------------------------
                        Produto p = new Produto();
                        // The product is read again by the typed code, so the registry's GTIN,
                        // CEST and NCM can be compared with the values just typed into the item.
                        p.Codigo = itemNota.CodSecundario;
                        ProdutoDAL.Ler(p);
                        //-------------------------------------------------------------
                        if (p.GTIN != itemNota.Produto.GTIN ||
                            p.CodCest != itemNota.Produto.CodCest ||
                            p.NCM.Codigo != itemNota.Produto.NCM.Codigo)
                        {
                            // The registry is changed only when the user confirms. Declining
                            // leaves the product record as it was.
                            if (DialogResult.Yes == _Util.UtilTortaVio.Confirmacao("Deseja alterar o cadastro do produto " + itemNota.CodSecundario + " com as informações alteradas nos campos CEST, NCM ou GTIN?", "Confirme", MessageBoxButtons.YesNo))
                            {
                                p.GTIN = itemNota.Produto.GTIN;
                                p.CodCest = itemNota.Produto.CodCest;
                                p.NCM.Codigo = itemNota.Produto.NCM.Codigo;

                                ProdutoDAL.AgregarCodigos(p);

                                // A product with no secondary codes gets one whose secondary and
                                // principal codes are both the trimmed, upper-cased typed code.
                                // For example, " ab12 " becomes AB12 for both.
                                if (p.Secundarios.Count == 0)
                                {
                                    //-------------------------------------------------------------
                                    // Cadastra codigo secundario igual ao principal
                                    ProdutoSecundario item2 = new ProdutoSecundario
                                    {
                                        CodigoSecundario = CmCodigo.Text.Trim().ToUpper()
                                    };
                                    item2.CodigoPrincipal = item2.CodigoSecundario;

                                    p.Secundarios.Add(item2);
                                }
                                //-------------------------------------------------------------
                                string erro = ProdutoDAL.Alterar(p);
                                // ProdutoDAL.Alterar reports failure as a non-empty message. The
                                // note item is updated either way; only the message shown differs.
                                if (!Util.StringVaziaNulaEmBranco(erro))
                                {
                                    _Util.UtilTortaVio.ExibeErro($"Erro ao alterar produto {itemNota.CodSecundario}.{Environment.NewLine}{erro}", "Erro!");
                                }
                                else
                                {
                                    _Util.UtilTortaVio.ExibeSucesso($"Produto {itemNota.CodSecundario} alterado com sucesso!", "Sucesso!");
                                }
                            }
                        }
                        // The item ends up holding the product as read from the registry,
                        // including any change just saved, and takes its NomeExtra from it. After
                        // a declined update, the item therefore carries the registry's GTIN, CEST
                        // and NCM rather than the typed ones.
                        itemNota.NomeExtra = p.NomeExtra;
                        itemNota.Produto = p;
                    }
                }

                // After the edit, the fields are cleared, taxes are recomputed for the whole note
                // and the grid is redrawn. A document with no infNFe section, including a null
                // nfe, is drawn with the CT-e layout.
                LimparCampos();
                ConsisteImpostosItens(nota);
                MostrarImpostos(nota);
                if (nfe?.infNFe == null)
                    MostrarItensCTE(nota);
                else
                    MostrarItens(nota);
                CmItem.Text = "";
                CmItem.Focus();
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - Falha na edição de Item.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Applies the CFOP selected in CmCFOP to every item, but only while CmMesmoCFOP is
        /// checked. The box is then unchecked, so the next click needs it set again. Taxes and the
        /// grid are refreshed in either case.
        /// </summary>
        private void CmAlterarTodos_Click(object sender, EventArgs e)
        {
            if (CmMesmoCFOP.Checked)
            {
                foreach (MVItem itemNota in nota.Itens)
                {
                    // A separate CFOP object is read for each item, so the items do not share one
                    // instance. With no selection, the code is empty and Ler is called with it as
                    // it stands.
                    CFOP item = new CFOP() { Codigo = CmCFOP.SelectedValue?.ToString() ?? "" };
                    CFOPDAL.Ler(item);
                    itemNota.CFOP = item;
                }
            }
            CmMesmoCFOP.Checked = false;
            LimparCampos();
            ConsisteImpostosItens(nota);
            MostrarImpostos(nota);
            if (nfe?.infNFe == null)
                MostrarItensCTE(nota);
            else
                MostrarItens(nota);
        }

        private void CmSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// "+ Funções" is the combo's heading entry and does nothing. "Acertar" opens the
        /// adjustment screen modally and disposes it once closed. Any other value is ignored.
        /// </summary>
        private void CmFuncoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tipo = CbFuncoes.SelectedValue?.ToString() ?? "";
            if (tipo == "+ Funções")
                return;

            if (tipo == "Acertar")
            {
                var telaAcertos = new FmMVAcertos();
                telaAcertos.ShowDialog();
                telaAcertos.Dispose();
                return;
            }
        }

        /// <summary>
        /// Collects every GridItens row that still has no internal product code and offers those
        /// rows to FmProdutosAuto for registration. Afterwards it reads the supplier-code mapping
        /// again to bind those rows, and the matching note items, to internal products. Rows are
        /// paired with nota.Itens by position, so the grid must list the items in the note's order.
        /// </summary>
        private void CmCadastraProduto_Click(object sender, EventArgs e)
        {
            //------------------------------------------------------------------
            List<Produto> produtos = new List<Produto>();
            for (int i = 0; i < GridItens.Rows.Count; i++)
            {
                //------------------------------------------------ 
                string codInterno = GridItens.Rows[i].Cells["CodInterno"].Value?.ToString() ?? "";
                // Rows that already carry an internal code are skipped, so only unmapped items are
                // sent for registration.
                if (!Util.StringVaziaNulaEmBranco(codInterno))
                    continue;
                //------------------------------------------------ 
                Produto produto = new Produto();
                produto.ItemXML = int.Parse(GridItens.Rows[i].Cells["Item"].Value?.ToString() ?? "");
                // The supplier's code is used both as the proposed product code and as the
                // supplier-side code. The supplier's unit goes to the first secondary code, while
                // the launch unit becomes the product's unit.
                produto.Codigo = GridItens.Rows[i].Cells["CodFornec"].Value.ToString();
                produto.CodNoFornecedor = GridItens.Rows[i].Cells["CodFornec"].Value.ToString();
                produto.Nome = GridItens.Rows[i].Cells["DescFornec"].Value.ToString();
                produto.Secundarios[0].Unidade = GridItens.Rows[i].Cells["UnidadeFornec"].Value.ToString();
                produto.Unidade = GridItens.Rows[i].Cells["UnidLancamento"].Value.ToString();
                produto.GTIN = GridItens.Rows[i].Cells["EANGTINFornec"].Value?.ToString() ?? "";
                // A missing GTIN is sent as the literal "SEM GTIN"; a present one is trimmed.
                produto.GTIN = Util.StringVaziaNulaEmBranco(produto.GTIN) ? "SEM GTIN" : produto.GTIN.Trim();
                produto.NCM.Codigo = GridItens.Rows[i].Cells["NCMFornec"]?.Value?.ToString() ?? "";
                produto.CodCest = GridItens.Rows[i].Cells["CESTFornec"]?.Value?.ToString() ?? "";
                produto.CodFornecedor = CmAgente.Text.ToString();
                produtos.Add(produto);
            }
            // The dialog is modal, so the second loop runs only after the user has closed it. The
            // using block disposes the form.
            using (Cadastro.FmProdutosAuto telaCadProduto = new Cadastro.FmProdutosAuto(produtos))
            {
                telaCadProduto.ShowDialog();
            }
            // Rows whose internal code is still empty are looked up in the supplier mapping, by
            // supplier code and by the agent typed in CmAgente.
            for (int i = 0; i < GridItens.Rows.Count; i++)
            {
                string codInterno = GridItens.Rows[i].Cells["CodInterno"].Value?.ToString() ?? "";
                if (codInterno != "")
                    continue;

                ProdutoTerceiro produtoTerc = new ProdutoTerceiro();
                produtoTerc.CodProdutoTerceiro = GridItens.Rows[i].Cells["CodFornec"].Value.ToString();
                produtoTerc.CodClifor = CmAgente.Text.ToString();
                ProdutoTerceiroDAL.Ler(produtoTerc);
                GridItens.Rows[i].Cells["CodInterno"].Value = produtoTerc.CodProduto;
                Produto p = new Produto();
                p.Codigo = produtoTerc.CodProduto;
                ProdutoDAL.Ler(p);
                GridItens.Rows[i].Cells["DescInterna"].Value = p.Nome;
                // nota.Itens[i] is taken as the item at the same position as grid row i.
                nota.Itens[i].Produto = p;
                nota.Itens[i].CodSecundario = p.Codigo;
                nota.Itens[i].Nome = p.Nome;
                nota.Itens[i].Proporcao = produtoTerc.Proporcao;
                // The real quantity is the supplier quantity times the mapping's proportion. For
                // example, 10 boxes with proportion 12 give 120.
                nota.Itens[i].QuantidadeReal = nota.Itens[i].Quantidade * produtoTerc.Proporcao;
            }
            // The layout here is picked by whether nfe is set at all.
            if (nfe != null)
                MostrarItens(nota);
            else
                MostrarItensCTE(nota);

        }

        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            _Util.UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }
        /// <summary>
        /// Runs when the order field loses focus. A blank or invalid id becomes 0, which means no
        /// order. A real id must name an incoming (Fato ENT), released (Liberacao S), normal
        /// (TipoPedido N) order of the note's own supplier. Every rejection resets the field to 0
        /// and moves focus to CmSair, so no rejected id stays in the field.
        /// </summary>
        private void CmPedido_Leave(object sender, EventArgs e)
        {
            var erConsist = "";
            CmErro.SetError(CmPedido, "");
            if (CmPedido.Text.Trim() == "")
            {
                // A blank field is treated as order 0, not as an error.
                CmPedido.Text = 0.ToString();
            }
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmPedido, "Id de pedido inválido. ");
                CmPedido.Text = 0.ToString();
                CmSair.Focus();
            }
            else
            {
                try
                {
                    Pedido pedido = new Pedido();
                    pedido.Id = int.Parse(CmPedido.Text);
                    // Order 0 stops here, so the header labels and CmPedidos keep whatever an
                    // earlier order put there.
                    if (pedido.Id == 0)
                    {
                        return;
                    }
                    // PedidoDAL.Ler fills the order in place and returns a non-empty message when
                    // it cannot read it.
                    erConsist = PedidoDAL.Ler(pedido);
                    if (erConsist != "")
                    {
                        CmErro.SetError(CmPedido, "Não existe pedido com este Id");
                        CmPedido.Text = 0.ToString();
                        CmSair.Focus();
                        return;
                    }
                    if (nota.Agente.Codigo != pedido.Agente.Codigo)
                    {
                        CmErro.SetError(CmPedido, "Pedido não é do mesmo fornecedor. " + pedido.Agente.Codigo);
                        CmPedido.Text = 0.ToString();
                        CmSair.Focus();
                        return;
                    }
                    if (pedido.Fato != "ENT")
                    {
                        CmErro.SetError(CmPedido, "Pedido não é de entrada. " + pedido.Agente.Codigo);
                        CmPedido.Text = 0.ToString();
                        CmSair.Focus();
                        return;
                    }
                    if (pedido.Liberacao != "S")
                    {
                        CmErro.SetError(CmPedido, "Pedido não está liberado. " + pedido.Agente.Codigo);
                        CmPedido.Text = 0.ToString();
                        CmSair.Focus();
                        return;
                    }
                    if (pedido.TipoPedido != "N")
                    {
                        CmErro.SetError(CmPedido, "Pedido não é do tipo normal. " + pedido.Agente.Codigo);
                        CmPedido.Text = 0.ToString();
                        CmSair.Focus();
                        return;
                    }

                    // Only an order that passed every check reaches the display of its header
                    // data.
                    CmPedidoId.Text = pedido.Id.ToString();
                    CmPedidoSituacao.Text = pedido.StatusNome.Trim();
                    CmPedidoFilial.Text = pedido.Filial.Codigo.Trim() + " " + pedido.Filial.Nome.Trim();
                    CmPedidoComprador.Text = pedido.Vendedor.Codigo.Trim() + " " + pedido.Vendedor.Nome.Trim();
                    CmPedidoOperacao.Text = pedido.Operacao.Id.Trim() + " " + pedido.Operacao.Nome.Trim();
                    CmPedidoTransportadora.Text = pedido.Transportadora.Codigo.Trim() + " " + pedido.Transportadora.Nome.Trim();
                    CmPedidoTextoFiscal.Text = pedido.TextoFiscal.Trim();
                    CmPedidoObservacao.Text = pedido.Observacao.Trim();
                    // A divergence only flags the field. The order stays selected and the items
                    // are still linked below, so the user can review the red cells in CmPedidos.
                    erConsist = BaterPedido(nota, pedido);
                    if (erConsist != "")
                    {
                        CmErro.SetError(CmPedido, "Há divergência entre a nota e o pedido.");
                    }
                    //--------------------------------------------------------------------------
                    for (int i = 0; i < nota.Itens.Count; i++)
                    {
                        // Each note item is linked to the order line with the same Produto.Codigo.
                        // With no match, SeqPedidoItem stays 0; when several lines carry the
                        // product, the last one wins. BaterPedido pairs lines differently, by
                        // CodSecundario against CodAlternativo.
                        nota.Itens[i].SeqPedidoItem = 0;
                        for (int j = 0; j < pedido.Itens.Count; j++)
                        {
                            if (nota.Itens[i].Produto.Codigo == pedido.Itens[j].Produto.Codigo)
                            {
                                nota.Itens[i].SeqPedidoItem = pedido.Itens[j].Item;
                            }
                        }
                    }
                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na leitura de pedido.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                }
            }
        }

        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {

            // F1 opens the search of incoming orders, which returns its result through the static
            // Comum.PesquisaColuna1. The value is cleared first, so a cancelled search leaves the
            // field unchanged. The chosen id is validated only when the field loses focus.
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pedidos.FmPedidosPesq FmPedidosPesq = new Pedidos.FmPedidosPesq("ENT");
                FmPedidosPesq.ShowDialog();
                //-------------------------------------------------------------
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmPedido.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Rebuilds CmPedidos with one row per note item, looks up each row's order line and paints
        /// mismatches red. It also lists the order's instalments in CmFinanceiroPedido. Returns an
        /// empty string when everything agrees and a divergence message otherwise.
        /// </summary>
        private string BaterPedido(MV nota, Pedido pedido)
        {
            bool temErro = false;
            CmPedidos.Rows.Clear();
            for (int i = 0; i < nota.Itens.Count; i++)
            {
                decimal vrQuantReal = nota.Itens[i].QuantidadeReal;
                decimal vrUnit = nota.Itens[i].VrUnit;
                decimal vrTotal = nota.Itens[i].Valor;
                // The note's price is derived as total over real quantity, truncated to 8 places,
                // so it is on the same unit basis as the order price. For example, 100.00 for 3
                // units gives 33.33333333.
                decimal vrPreco = Util.Truncar(vrTotal / vrQuantReal, 8);
                CmPedidos.Rows.Add();
                CmPedidos.Rows[i].Cells["NFItem"].Value = (i + 1).ToString();
                CmPedidos.Rows[i].Cells["NFProduto"].Value = nota.Itens[i].CodSecundario;
                CmPedidos.Rows[i].Cells["NFNome"].Value = nota.Itens[i].Nome;
                CmPedidos.Rows[i].Cells["NFQuantidade"].Value = vrQuantReal;
                CmPedidos.Rows[i].Cells["NFUnidade"].Value = nota.Itens[i].Unidade;
                CmPedidos.Rows[i].Cells["NFPreco"].Value = vrPreco;

                // The order columns start blank, with zero quantity and price, so an unmatched row
                // shows empty order data.
                CmPedidos.Rows[i].Cells["Pedido"].Value = "";
                CmPedidos.Rows[i].Cells["PedItem"].Value = "";
                CmPedidos.Rows[i].Cells["PedProduto"].Value = "";
                CmPedidos.Rows[i].Cells["PedNome"].Value = "";
                CmPedidos.Rows[i].Cells["PedQuantidade"].Value = 0;
                CmPedidos.Rows[i].Cells["PedUnidade"].Value = "";
                CmPedidos.Rows[i].Cells["PedPreco"].Value = 0;
                CmPedidos.Rows[i].Cells["PitSeq"].Value = "0";
            }
            foreach (DataGridViewRow row in CmPedidos.Rows)
            {
                // Rows whose first cell is null, such as the blank new-row line a DataGridView can
                // show, are skipped.
                if (row.Cells[0].Value != null)
                {
                    //------------------------------------------
                    string NFProduto = (row.Cells["NFProduto"].Value.ToString() ?? "").Trim();
                    row.Cells["NFProduto"].Style.BackColor = Color.White;
                    row.Cells["NFNome"].Style.BackColor = Color.White;
                    // A note item with no product code cannot be matched, so it is flagged at
                    // once.
                    if (NFProduto == "")
                    {
                        row.Cells["NFProduto"].Style.BackColor = Color.Red;
                        row.Cells["NFNome"].Style.BackColor = Color.Red;
                        temErro = true;
                    }
                    else
                    { //------------------------------------------
                        bool temItem = false;
                        foreach (PedidoItem item in pedido.Itens)
                        {
                            // Only the first order line whose CodAlternativo equals the note's
                            // code, both trimmed, is used.
                            if (item.CodAlternativo.Trim() == NFProduto.Trim())
                            {
                                temItem = true;
                                row.Cells["Pedido"].Value = pedido.Id.ToString();
                                row.Cells["PedItem"].Value = item.Item.ToString();
                                row.Cells["PedProduto"].Value = item.CodAlternativo;
                                row.Cells["PedNome"].Value = item.Nome;
                                // The order quantity shown is what is still open: ordered minus
                                // expedited minus cancelled. For example, 100 - 40 - 10 = 50.
                                row.Cells["PedQuantidade"].Value = item.QPedida - item.QExpedida - item.QCancelada;
                                row.Cells["PedUnidade"].Value = item.Unidade;
                                row.Cells["PedPreco"].Value = item.VrUnit;
                                row.Cells["PitSeq"].Value = item.Seq.ToString();
                                break;
                            }
                        }
                        //------------------------------------------------
                        row.Cells["NFItem"].Style.BackColor = Color.White;
                        if (!temItem)
                        {
                            row.Cells["NFItem"].Style.BackColor = Color.Red;
                            temErro = true;
                        }
                        //------------------------------------------------
                        if (temItem)
                        {
                            // Values are read back from the cells as text and parsed, with missing
                            // ones counting as 0 or empty.
                            decimal nfQtde = decimal.Parse(row.Cells["NFQuantidade"].Value?.ToString() ?? "0");
                            decimal pedQtde = decimal.Parse(row.Cells["PedQuantidade"].Value?.ToString() ?? "0");
                            decimal nfPreco = decimal.Parse(row.Cells["NFPreco"].Value?.ToString() ?? "0");
                            decimal pedPreco = decimal.Parse(row.Cells["PedPreco"].Value?.ToString() ?? "0");
                            string nfUnid = row.Cells["NFUnidade"].Value?.ToString() ?? "";
                            string pedUnid = row.Cells["PedUnidade"].Value?.ToString() ?? "";

                            //------------------------------------------------
                            row.Cells["PedQuantidade"].Style.BackColor = Color.White;
                            // Quantities must match exactly, so a note that covers only part of an
                            // open line is also flagged.
                            if (nfQtde != pedQtde)
                            {
                                row.Cells["PedQuantidade"].Style.BackColor = Color.Red;
                                temErro = true;
                            }
                            //------------------------------------------------
                            row.Cells["PedPreco"].Style.BackColor = Color.White;
                            // Prices are compared after truncating both to 2 places. For example,
                            // 33.33333333 and 33.339 both become 33.33 and agree, while 33.34
                            // would not.
                            if ((Modelo._Util.Util.Truncar(nfPreco, 2)) != (Modelo._Util.Util.Truncar(pedPreco, 2)))
                            {
                                row.Cells["PedPreco"].Style.BackColor = Color.Red;
                                temErro = true;
                            }
                            //------------------------------------------------
                            row.Cells["PedUnidade"].Style.BackColor = Color.White;
                            // Units are compared as exact strings, so any difference in case or
                            // spacing counts as a divergence.
                            if (nfUnid != pedUnid)
                            {
                                row.Cells["PedUnidade"].Style.BackColor = Color.Red;
                                temErro = true;
                            }
                        }
                    }
                }
            }
            // The instalment list is rebuilt on each call, with dates as dd/MM/yy and values with
            // two decimals.
            CmFinanceiroPedido.Items.Clear();
            foreach (Conta parcela in pedido.Parcelas)
            {
                ListViewItem coluna = new ListViewItem(new string[] {
                                parcela.Parcela.ToString(),
                                parcela.Especie.Codigo,
                                parcela.DataVencimento.ToString("dd/MM/yy"),
                                parcela.Valor.ToString("N2"),
                                parcela.SituacaoNome,
                                parcela.MotivoNome
                            });
                CmFinanceiroPedido.Items.Add(coluna);
            }
            //-------------------------------------------------
            string erConsist = "";
            if (temErro)
            {
                erConsist = "Divergências detectadas entre a nota e o pedido";
            }
            //-------------------------------------------------
            return erConsist;
        }
        /// <summary>
        /// Acts only when CmFecharPedido is checked. It reads the order named in CmPedido again and
        /// marks the order and each of its lines closed. The order passed in is replaced by that
        /// fresh read, so the caller's object is not changed. A blank, invalid or zero id ends
        /// quietly; a blank one is first set to 0.
        /// </summary>
        private void FecharPedido(Pedido pedido)
        {
            CmErro.SetError(CmPedido, "");
            if (!CmFecharPedido.Checked)
            {
                return;
            }
            var erConsist = "";
            CmErro.SetError(CmPedido, "");
            if (CmPedido.Text.Trim() == "")
            {
                CmPedido.Text = 0.ToString();
                return;
            }
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                return;
            }
            try
            {
                pedido = new Pedido();
                pedido.Id = int.Parse(CmPedido.Text);
                if (pedido.Id == 0)
                {
                    return;
                }
                erConsist = PedidoDAL.Ler(pedido);
                if (erConsist != "")
                {
                    CmErro.SetError(CmPedido, "Não existe pedido com este Id");
                    CmPedido.Text = 0.ToString();
                    CmSair.Focus();
                    return;
                }
                for (int i = 0; i < pedido.Itens.Count; i++)
                {
                    // Each line is marked fully handled: expedited and invoiced quantities both
                    // become ordered minus cancelled, and the line status becomes F. For example,
                    // 100 ordered and 10 cancelled give 90.
                    pedido.Itens[i].QExpedida = pedido.Itens[i].QPedida - pedido.Itens[i].QCancelada;
                    pedido.Itens[i].QFaturada = pedido.Itens[i].QPedida - pedido.Itens[i].QCancelada;
                    pedido.Itens[i].Status = "F";
                }
                pedido.Status = "F";
                // A non-empty message from Alterar is turned into an exception, so the catch below
                // reports it like any other failure.
                erConsist = PedidoDAL.Alterar(pedido);
                if (erConsist != "")
                {
                    throw new Exception("Falha no fechamento de pedido.");
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - Falha na gravação de pedido.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }
        /// <summary>
        /// Only checks the note item number. Zero passes ConsistirNum here but is rejected by the
        /// range check, which accepts 1 up to the number of items in the note.
        /// </summary>
        private void CmVinculoNotaItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVinculoNotaItem, "");
            if (Util.ConsistirNum(CmVinculoNotaItem.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmVinculoNotaItem, "Item inválido.");
                return;
            }
            int item = int.Parse(CmVinculoNotaItem.Text);
            if (item < 1 || item > nota.Itens.Count)
            {
                CmErro.SetError(CmVinculoNotaItem, "Não existe este item na nota.");
                return;
            }
        }

        /// <summary>
        /// Reads the order typed in CmVinculoPedido and shows its date, supplier code and name.
        /// Unlike CmPedido_Leave, it applies no checks on supplier, type or release.
        /// </summary>
        private void CmVinculoPedido_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVinculoPedido, "");
            if (Util.ConsistirNum(CmVinculoPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmVinculoPedido, "Id de pedido inválido.");
            }
            else
            {
                Pedido pedido = new Pedido();
                pedido.Id = int.Parse(CmVinculoPedido.Text);
                var erConsist = PedidoDAL.Ler(pedido);
                if (erConsist != "")
                {
                    CmErro.SetError(CmVinculoPedido, "Não existe pedido com este Id");
                }
                else
                {
                    CmVinculoPedidoTexto.Text = pedido.DataPedido.ToString("dd/MM/yyyy") + " " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome.Trim();
                }
            }
        }

        private void CmVinculoPedido_KeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same F1 search as CmPedido, but writes the chosen id into the link field.
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pedidos.FmPedidosPesq FmPedidosPesq = new Pedidos.FmPedidosPesq("ENT");
                FmPedidosPesq.ShowDialog();
                //-------------------------------------------------------------
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmVinculoPedido.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmVinculoPedidoItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVinculoPedidoItem, "");
            if (Util.ConsistirNum(CmVinculoPedidoItem.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmVinculoPedidoItem, "Item de pedido inválido.");
            }
            else
            {
                Pedido pedido = new Pedido();
                // The order id is taken from the order field, not from this one, so the order must
                // be typed first. A non-numeric order id is reported on the order field.
                if (!int.TryParse(CmVinculoPedido.Text, out int idPedido))
                {
                    CmErro.SetError(CmVinculoPedido, "Id de pedido inválido.");
                    return;
                }
                pedido.Id = idPedido;
                var erConsist = PedidoDAL.Ler(pedido);
                if (erConsist != "")
                {
                    CmErro.SetError(CmVinculoPedido, "Não existe pedido com este Id");
                }
                else
                {
                    int itemPedido = int.Parse(CmVinculoPedidoItem.Text);
                    bool ok = false;
                    PedidoItem pedido_Item = new PedidoItem();
                    // Order lines are searched by their Item number. The first match is shown with
                    // its product code, name and ordered quantity.
                    foreach (PedidoItem item in pedido.Itens)
                    {
                        if (item.Item == itemPedido)
                        {
                            pedido_Item = item;
                            ok = true;
                            break;
                        }
                    }

                    if (!ok)
                    {
                        CmErro.SetError(CmVinculoPedido, "Não existe este item no pedido");
                    }
                    else
                        CmVinculoPedidoItemTexto.Text = pedido_Item.Produto.Codigo.Trim() + " " + pedido_Item.Produto.Nome.Trim() + " " + pedido_Item.QPedida.ToString();

                }
            }
        }

        /// <summary>
        /// The XML and DANFE tabs are filled from the loaded document when they are opened: the
        /// XML tree once, the DANFE preview each time.
        /// </summary>
        private void CmTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tree is built only while it is empty, so returning to the XML tab reuses it.
            // Nothing is shown on either tab when no XML content was passed in.
            if (CmTab.SelectedTab == CmAbaXML && CmExibeXML.Nodes.Count == 0 && conteudoXMLPassado != "")
            {
                ExibeXML(conteudoXMLPassado);
            }
            else if (CmTab.SelectedTab == CmAbaDanfe && conteudoXMLPassado != "")
            {
                // ExibeDANFE returns an empty string on success and an error message otherwise.
                string retorno = ExibeDANFE(conteudoXMLPassado);
                if (retorno != "")
                    MessageBox.Show(Name + " - " + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // The header combos put their choice on the note as soon as it changes.
        private void CmTipoNota_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while a combo is being cleared or rebound, and the guard keeps
            // the note's value from being overwritten during that time.
            if (CmTipoNota.SelectedIndex >= 0) nota.TipoNota = (CmTipoNota.SelectedValue?.ToString() ?? "").Trim();
        }

        private void CmTipoEmissao_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmTipoEmissao.SelectedIndex >= 0) nota.FlagEmissao = (CmTipoEmissao.SelectedValue?.ToString() ?? "").Trim();
        }

        private void CmCCustos_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmCCustos.SelectedIndex >= 0) nota.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";
        }

        private void CmOperacao_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmOperacao.SelectedIndex >= 0) nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
        }

        private void CmNatureza_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmNatureza.SelectedIndex >= 0) nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
        }

        private void CmVendedores_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (CmVendedores.SelectedIndex < 0) return;
            // The chosen salesperson is copied both to the note and to the note agent's own
            // salesperson.
            nota.Vendedor.Codigo = CmVendedores.SelectedValue?.ToString() ?? "";
            nota.Agente.Vendedor.Codigo = nota.Vendedor.Codigo;
        }

        /// <summary>
        /// Links the invoice line in CmVinculoNotaItem to the order line in CmVinculoPedido /
        /// CmVinculoPedidoItem, filling that line's row of CmPedidos as BaterPedido does for the
        /// lines it matches by code.
        /// </summary>
        private void CmVincular_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmVinculoNotaItem, "");
            CmErro.SetError(CmVinculoPedido, "");
            CmErro.SetError(CmVinculoPedidoItem, "");
            try
            {
                // The note item must lie between 1 and the row count of CmPedidos, so BaterPedido
                // has to have filled the grid first.
                if (Util.ConsistirNum(CmVinculoNotaItem.Text, 0, 1, CmPedidos.Rows.Count) != "")
                {
                    CmErro.SetError(CmVinculoNotaItem, "Não existe este item na nota.");
                    return;
                }
                if (Util.ConsistirNum(CmVinculoPedido.Text, 0, 1, 9999999) != "")
                {
                    CmErro.SetError(CmVinculoPedido, "Id de pedido inválido.");
                    return;
                }
                if (Util.ConsistirNum(CmVinculoPedidoItem.Text, 0, 1, 999999) != "")
                {
                    CmErro.SetError(CmVinculoPedidoItem, "Item de pedido inválido.");
                    return;
                }
                Pedido pedido = new Pedido();
                pedido.Id = int.Parse(CmVinculoPedido.Text);
                // The order is read again here, so the link works even if CmVinculoPedido_Leave
                // did not run.
                if (PedidoDAL.Ler(pedido) != "")
                {
                    CmErro.SetError(CmVinculoPedido, "Não existe pedido com este Id");
                    return;
                }
                PedidoItem item = pedido.Itens.Find(x => x.Item == int.Parse(CmVinculoPedidoItem.Text));
                if (item == null)
                {
                    CmErro.SetError(CmVinculoPedidoItem, "Não existe este item no pedido");
                    return;
                }
                // Note item numbers start at 1, so item 3 goes to row index 2. Only the order
                // columns of that row change. The red marks set by BaterPedido and the note items'
                // SeqPedidoItem stay as they were.
                DataGridViewRow row = CmPedidos.Rows[int.Parse(CmVinculoNotaItem.Text) - 1];
                row.Cells["Pedido"].Value = pedido.Id.ToString();
                row.Cells["PedItem"].Value = item.Item.ToString();
                row.Cells["PedProduto"].Value = item.CodAlternativo;
                row.Cells["PedNome"].Value = item.Nome;
                row.Cells["PedQuantidade"].Value = item.QPedida - item.QExpedida - item.QCancelada;
                row.Cells["PedUnidade"].Value = item.Unidade;
                row.Cells["PedPreco"].Value = item.VrUnit;
                row.Cells["PitSeq"].Value = item.Seq.ToString();
            }
            catch (Exception erro)
            {
                MessageBox.Show(Name + " - Falha no vínculo de item com pedido.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the DANFE preview file the screen generated, which only this screen shows.
        /// </summary>
        private void FmMVEntradaXML_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // An empty path means no preview was generated. Any failure while deleting, such
                // as a file still held open, is ignored so that closing goes on.
                if (arquivoDanfe != "" && System.IO.File.Exists(arquivoDanfe)) System.IO.File.Delete(arquivoDanfe);
            }
            catch (Exception)
            {
            }
        }
    }
}
