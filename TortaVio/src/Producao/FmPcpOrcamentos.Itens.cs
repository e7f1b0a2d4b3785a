/*
 * Handles the lines and the actions of a production quote screen: it builds the quote's input
 * lines from a product's engineering or composition, edits and removes single lines, totals, saves
 * and deletes the quote, proposes and records purchase requests, approves and prints. The form
 * field `orcamento` holds the quote being worked on. Handlers that change its Itens or
 * Solicitacoes end by calling Mostragem, which rebinds both grids and reruns Totalizacao. Line
 * prices come from RegraPrecoDAL.Integrar, called on a throwaway outgoing order for the quote's
 * client and branch and the operation chosen in CbOperacaoInicial. The Consistir helpers return an
 * empty string for an accepted value and an error text otherwise, and handlers concatenate these
 * texts to decide whether to go on.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia;
using Syncfusion.WinForms.DataGrid.Events;


namespace TortaVio.Producao
{
    public partial class FmPcpOrcamentos : Form
    {
        /// <summary>
        /// Rebuilds the quote's lines from nothing for the product in CmProduto and the quantity in
        /// CmQuantidade. It first walks the product's engineering, taking only inputs with Origem
        /// "E" and merging repeats of a product code. If that yields no line, it falls back to the
        /// product's composition. Finally it reprices every line through the price rules. Example:
        /// with Quantitativo 10 and a quoted quantity of 25 the factor is 2.5, so an input of 4 per
        /// batch becomes a line of 10.
        /// </summary>
        private void CmBuscarInsumos_Click(object sender, EventArgs e)
        {
            // The old marker is cleared first, so an earlier failed attempt does not leave it
            // showing once the quantity is accepted.
            CmErro.SetError(CmQuantidade, "");
            var resposta = Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(CmQuantidade.Text);
            if (resposta != "")
            {
                CmErro.SetError(CmQuantidade, "Quantidade inválida.");
            }
            else
            {
                // Every existing line is discarded, including lines edited by hand; the list is
                // rebuilt in full.
                orcamento.Itens.Clear();
                decimal quantidade = decimal.Parse(CmQuantidade.Text);
                // A zero or negative quantity that passed validation is treated as 1, so the
                // factor below never scales the inputs to zero or flips their sign.
                if (quantidade <= 0) quantidade = 1;
                Modelo.Producao.PcpEngenharia engenharia = new Modelo.Producao.PcpEngenharia();
                engenharia.CodProduto = CmProduto.Text.Trim();
                // Only an empty answer counts as a found engineering. Otherwise no line is added
                // here, and the composition fallback below runs.
                resposta = Persistencia.Producao.PcpEngenhariaDAL.Ler(engenharia, false);
                if (resposta == "")
                {
                    // Scales the engineering, which is defined for Quantitativo units, to the
                    // quoted quantity. A Quantitativo of zero raises DivideByZeroException, and
                    // this handler has no catch.
                    decimal fator = quantidade / engenharia.Quantitativo;
                    foreach (Modelo.Producao.PcpEngenhariaFase fase in engenharia.Fases)
                    {
                        foreach (Modelo.Producao.PcpEngenhariaInsumo insumo in fase.Insumos)
                        {
                            bool jaExiste = false;
                            // Inputs of any other Origem are skipped and never become quote lines.
                            if (insumo.Origem == "E") 
                            {
                                // Codes are compared after trimming. A line is added only when no
                                // match exists, so each code appears once, and a repeat adds its
                                // scaled quantity to that line. The added amount is not passed
                                // through Truncar, unlike the quantity set when the line is
                                // created.
                                for (int a = 0; a < orcamento.Itens.Count; a++)
                                {
                                    if (insumo.CodProdutoUsado.Trim() == orcamento.Itens[a].Produto.Codigo.Trim())
                                    {
                                        orcamento.Itens[a].Quantidade += insumo.Quantidade * fator;
                                        jaExiste = true;
                                    }
                                }
                                if (!jaExiste)
                                {
                                    Modelo.Producao.PcpOrcamentoItem item = new Modelo.Producao.PcpOrcamentoItem();
                                    item.Produto.Codigo = insumo.CodProdutoUsado;
                                    // The answer of Ler is not checked here; the line takes
                                    // whatever name and price the product object then holds.
                                    Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                                    item.ProdutoNome = item.Produto.Nome;
                                    // The first quantity of a line is the scaled input passed
                                    // through Truncar with 8 places.
                                    item.Quantidade = Modelo._Util.Util.Truncar(insumo.Quantidade * fator, 8);
                                    // PrecoVenda1 and the value derived from it are provisional;
                                    // the repricing loop at the end overwrites both.
                                    item.VrUnitario = item.Produto.PrecoVenda1;
                                    item.Valor = item.Quantidade * item.VrUnitario;
                                    orcamento.Itens.Add(item);
                                }
                            }
                        }
                    }
                }
                // The fallback runs when the engineering was not found or contributed no input of
                // Origem "E".
                if (orcamento.Itens.Count < 1)
                {
                    Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                    produto.Codigo = CmProduto.Text.Trim();
                    Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                    // AgregarComposicao fills the Componentes list read below; with no components
                    // no line is added, and the quote stays empty.
                    Persistencia.Cadastro.ProdutoDAL.AgregarComposicao(produto);
                    if (produto.Componentes.Count > 0)
                    {
                        foreach (Modelo.Cadastro.ProdutoComposicao pc in produto.Componentes)
                        {
                            Modelo.Producao.PcpOrcamentoItem item = new Modelo.Producao.PcpOrcamentoItem();
                            item.Produto.Codigo = pc.CodComponente;
                            Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                            item.ProdutoNome = item.Produto.Nome;
                            item.VrUnitario = item.Produto.PrecoVenda1;
                            // The composition quantity is given per batch, so it is scaled by the
                            // quote's quantity over the batch size, as the engineering path above.
                            // Because the prices are recalculated below, the value is only
                            // provisional.
                            item.Quantidade = Modelo._Util.Util.Truncar(pc.Quantidade * quantidade / pc.Batelada, 8);
                            item.Valor = item.Quantidade * item.VrUnitario;
                            // Here the shortage subtracts Produto.Saldo for every nature, while
                            // the line editor and CalcularFaltas use GetDisponivel and only for
                            // "M" products. Lines from the engineering path get no shortage,
                            // incoming quantity or Natureza in this handler.
                            item.QuantidadeFalta = item.Quantidade - item.QuantidadeTerc - item.Produto.Saldo;
                            item.QuantidadeAChegar = Persistencia.Cadastro.PedidoDAL.GetAChegar(item.Produto.Codigo.Trim());
                            item.Natureza = "Peça";
                            if (item.Produto.Natureza == "S") item.Natureza = "Serv.";
                            if (item.QuantidadeFalta < 0) item.QuantidadeFalta = 0;
                            orcamento.Itens.Add(item);
                        }
                    }
                }

                // Repricing covers the lines of both paths. A one-line outgoing order ("SAI") is
                // built for the quote's client, branch and initial operation, and Integrar fills
                // PrecoUnitTabela on its item. The unit price goes through Truncar with 8 places
                // and the line value with 2.
                foreach (Modelo.Producao.PcpOrcamentoItem item in orcamento.Itens)
                {
                    Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
                    pedido.Fato = "SAI";
                    pedido.Agente = new Modelo.Cadastro.Agente(orcamento.Cliente);
                    pedido.Filial.Codigo = orcamento.CodFilial;
                    // An empty selection gives an empty operation Id instead of a
                    // NullReferenceException.
                    pedido.Operacao.Id = CbOperacaoInicial.SelectedValue?.ToString() ?? "";
                    // The branch is read again on each pass, once per line.
                    Persistencia.Cadastro.FilialDAL.Ler(pedido.Filial);
                    Modelo.Cadastro.PedidoItem pedidoItem = new Modelo.Cadastro.PedidoItem();
                    pedidoItem.Item = 1;
                    pedidoItem.CodAlternativo = item.Produto.Codigo;
                    pedidoItem.Produto = item.Produto;
                    Persistencia.Configuracao.RegraPrecoDAL.Integrar(pedido, pedidoItem);
                    item.VrUnitario = Modelo._Util.Util.Truncar(pedidoItem.PrecoUnitTabela, 8);
                    item.Valor = Modelo._Util.Util.Truncar((item.Quantidade * item.VrUnitario), 2);
                }
                Mostragem(orcamento);
                CmCodigoItem.Focus();
            }
        }

        /// <summary>
        /// Loads the line editor when the product code box loses focus. An empty code moves focus
        /// to the save button. Otherwise the method looks for a line with the same trimmed code.
        /// When one is found, the editor switches to edit mode and that list object is changed in
        /// place, so its stock, shortage, price and value change in orcamento.Itens before Editar
        /// is pressed. A new code gets a fresh item that is not added to the list.
        /// </summary>
        private void CmCodigoItem_Leave(object sender, EventArgs e)
        {
            if (CmCodigoItem.Text.Trim() == "")
            {
                BtGravar.Focus();
            }
            else
            {
                bool jaExiste = false;
                Modelo.Producao.PcpOrcamentoItem item = new Modelo.Producao.PcpOrcamentoItem();
                CmErro.SetError(CmCodigoItem, "");
                CmExcluirItem.Enabled = false;
                CmEditarItem.Text = "Incluir Item";
                // There is no break, so if two lines shared a code the last one found would be
                // edited.
                foreach (Modelo.Producao.PcpOrcamentoItem item1 in orcamento.Itens)
                {
                    if (CmCodigoItem.Text.Trim() == item1.Produto.Codigo.Trim())
                    {
                        CmExcluirItem.Enabled = true;
                        CmEditarItem.Text = "Editar Item";
                        item = item1;
                        jaExiste = true;
                    }
                }

                // The untrimmed text is stored before the read, and only Ler's answer decides
                // whether the product is valid.
                item.Produto.Codigo = CmCodigoItem.Text;
                string resposta = Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);

                if (resposta != "")
                {
                    CmErro.SetError(CmCodigoItem, "Produto inválido");
                    BtSair.Focus();
                }
                else
                {
                    // A new line starts at quantity 1 and the product's PrecoVenda1. An existing
                    // line keeps its quantities, and its price is replaced by the rule price
                    // below.
                    if (jaExiste == false)
                    {
                        item.VrUnitario = item.Produto.PrecoVenda1;
                        item.Quantidade = 1;
                    }
                    CmNomeItem.Text = item.Produto.Nome.Trim();
                    CmQuantidadeItem.Text = item.Quantidade.ToString();
                    CmQuantidadeTerceiro.Text = item.QuantidadeTerc.ToString();
                    CmUnidade.Text = item.Produto.Unidade;
                    item.QuantidadeDisponivel = 0.0M;
                    item.QuantidadeFalta = 0.0M;
                    if (item.Produto.Natureza == "M")
                    {
                        // Available stock is queried only for "M" products, with the form's branch
                        // and cost-centre selectors. ToString is called directly on their
                        // SelectedValue, so both must have a selection.
                        item.QuantidadeDisponivel = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, item.Produto.Codigo, CmFilial.SelectedValue.ToString(), CbCCusto.SelectedValue.ToString());
                        // Example: quantity 10, third-party 3 and available 4 give a shortage of
                        // 3. With 9 available the result would be -2, which is clamped to 0 below.
                        item.QuantidadeFalta = item.Quantidade - item.QuantidadeTerc - item.QuantidadeDisponivel;
                    }
                    item.QuantidadeAChegar = Persistencia.Cadastro.PedidoDAL.GetAChegar(item.Produto.Codigo.Trim());

                    // achar valor unitario
                    item.Natureza = "Peça";
                    if (item.Produto.Natureza == "S") item.Natureza = "Serv.";
                    if (item.QuantidadeFalta < 0) item.QuantidadeFalta = 0;
                    Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();
                    pedido.Fato = "SAI";
                    pedido.Agente = new Modelo.Cadastro.Agente(orcamento.Cliente);
                    pedido.Filial.Codigo = orcamento.CodFilial;
                    pedido.Operacao.Id = CbOperacaoInicial.SelectedValue?.ToString() ?? "";
                    Persistencia.Cadastro.FilialDAL.Ler(pedido.Filial);
                    Modelo.Cadastro.PedidoItem pedidoItem = new Modelo.Cadastro.PedidoItem();
                    pedidoItem.Item = 1;
                    pedidoItem.CodAlternativo = CmCodigoItem.Text.Trim();
                    pedidoItem.Produto = item.Produto;
                    // This is the same repricing as Buscar Insumos, except that CodAlternativo is
                    // the trimmed text that was typed.
                    Persistencia.Configuracao.RegraPrecoDAL.Integrar(pedido, pedidoItem);
                    item.VrUnitario = Modelo._Util.Util.Truncar(pedidoItem.PrecoUnitTabela, 8);
                    // The price box shows the rule price, and the quantity box keeps the item's
                    // quantity; Editar later computes Valor from what those boxes hold.
                    CmPrecoItem.Text = item.VrUnitario.ToString();
                    item.Valor = Modelo._Util.Util.Truncar((item.Quantidade * item.VrUnitario), 2);
                }
            }
        }

        /// <summary>
        /// F1 opens the product search dialog. The result comes back through the static
        /// Comum.PesquisaColuna1, which is cleared first, so a cancelled search leaves the code box
        /// unchanged.
        /// </summary>
        private void CmCodigoItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmProdutosPesq sp = new Pesquisa.FmProdutosPesq();
                sp.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCodigoItem.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// This only marks the field; Editar checks the quantity again before the line is applied.
        /// </summary>
        private void CmQuantidadeItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidadeItem, "");
            if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(CmQuantidadeItem.Text) != "")
            {
                CmErro.SetError(CmQuantidadeItem, "Quantidade inválida");
            }
        }
        /// <summary>
        /// The third-party quantity is checked alone and then together with the line quantity. A
        /// failure is only marked, and Editar repeats both checks.
        /// </summary>
        private void CmQuantidadeTerceiro_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidadeTerceiro, "");
            if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidadeTerceiros(CmQuantidadeTerceiro.Text) != "")
            {
                CmErro.SetError(CmQuantidadeItem, "Quantidade terceiro inválida");
            }
            else if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidadeTerceiros(CmQuantidadeItem.Text, CmQuantidadeTerceiro.Text) != "")
            {
                CmErro.SetError(CmQuantidadeItem, "Quantidade terceiro inválida");
            }
        }

        private void CmPrecoItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPrecoItem, "");
            if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirVrUnitario(CmPrecoItem.Text) != "")
            {
                CmErro.SetError(CmPrecoItem, "Preço inválida");
            }
        }

        /// <summary>
        /// Applies the editor's fields to the quote. The first line whose trimmed code matches is
        /// overwritten in place; otherwise the item is appended. All five field checks are
        /// concatenated, so one message lists every problem. On success, shortages are recomputed
        /// for every line and the grids refresh. After success or an exception the code box is
        /// cleared and focused for the next line.
        /// </summary>
        private void CmEditarItem_Click(object sender, EventArgs e)
        {
            try
            {
                int posicao = 0;
                // For a new code this fresh item is appended. For an existing code the loop
                // replaces it with the list's own object, so the assignment back below writes the
                // same object to its own position.
                Modelo.Producao.PcpOrcamentoItem item = new Modelo.Producao.PcpOrcamentoItem();
                CmErro.SetError(CmCodigoItem, "");
                CmExcluirItem.Enabled = false;
                CmEditarItem.Text = "Incluir Item";
                bool jaExiste = false;
                for (int a = 0; a < orcamento.Itens.Count; a++)
                {
                    if (CmCodigoItem.Text.Trim() == orcamento.Itens[a].Produto.Codigo.Trim())
                    {
                        jaExiste = true;
                        item = orcamento.Itens[a];
                        posicao = a;
                        break;
                    }
                }

                string resposta = "";
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirProduto(CmCodigoItem.Text);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(CmQuantidadeItem.Text);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidadeTerceiros(CmQuantidadeTerceiro.Text);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidadeTerceiros(CmQuantidadeItem.Text, CmQuantidadeTerceiro.Text);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirVrUnitario(CmPrecoItem.Text);

                // These early returns leave the method before the code box is cleared, so the
                // typed code stays for correction.
                if (resposta != "")
                {
                    MessageBox.Show(Name + " - Erros detectados no item\n" + resposta, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                item.Produto.Codigo = CmCodigoItem.Text;
                resposta = Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                if (resposta != "")
                {
                    CmErro.SetError(CmCodigoItem, "Produto inválido");
                    BtSair.Focus();
                    return;
                }
                else
                {
                    item.Produto.Codigo = CmCodigoItem.Text.Trim();
                    item.ProdutoNome = CmNomeItem.Text.Trim();
                    // decimal.Parse uses the current culture, the same one ToString used when the
                    // boxes were filled.
                    item.Quantidade = decimal.Parse(CmQuantidadeItem.Text);
                    item.QuantidadeTerc = decimal.Parse(CmQuantidadeTerceiro.Text);
                    item.VrUnitario = decimal.Parse(CmPrecoItem.Text);
                    // The value leaves out the third-party quantity: quantity 10, third-party 3
                    // and price 2.50 give 17.50. Lines built by Buscar Insumos are valued on their
                    // full quantity.
                    item.Valor = item.VrUnitario * (item.Quantidade - item.QuantidadeTerc);

                    if (jaExiste == true)
                    {
                        orcamento.Itens[posicao] = item;
                    }
                    if (jaExiste == false)
                    {
                        orcamento.Itens.Add(item);
                    }
                    // CalcularFaltas uses the quote's own branch and cost centre, not the form's
                    // selectors.
                    CalcularFaltas(orcamento);
                    Mostragem(orcamento);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na edição de item." + "\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
            CmCodigoItem.Text = "";
            CmCodigoItem.Focus();
        }

        /// <summary>
        /// Removes the first line whose trimmed code matches the code box. With no match the list
        /// is unchanged, and the grids are refreshed anyway.
        /// </summary>
        private void CmExcluirItem_Click(object sender, EventArgs e)
        {
            try
            {
                for (int a = 0; a < orcamento.Itens.Count; a++)
                {
                    if (CmCodigoItem.Text.Trim() == orcamento.Itens[a].Produto.Codigo.Trim())
                    {
                        orcamento.Itens.RemoveAt(a);
                        break;
                    }
                }
                Mostragem(orcamento);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + "- Falha na exclusão de insumo de fase" + "\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Sums line values into pieces ("M"), services ("S") and a total; a line of any other
        /// nature counts only in the total. The discount is subtracted only when it passes
        /// validation; otherwise it is marked and taken as zero. Example: pieces 100, services 50
        /// and a discount of 15 give a total of 150.00 and a final value of 135.00.
        /// </summary>
        private void Totalizacao()
        {
            decimal qtd = 0;
            decimal vrPecas = 0;
            decimal vrServicos = 0;
            decimal vrDesconto = 0;
            decimal vrValorFinal = 0;
            string resposta;

            for (int a = 0; a < orcamento.Itens.Count; a++)
            {
                if (orcamento.Itens[a].Produto.Natureza == "M") vrPecas += orcamento.Itens[a].Valor;
                if (orcamento.Itens[a].Produto.Natureza == "S") vrServicos += orcamento.Itens[a].Valor;
                qtd += orcamento.Itens[a].Valor;
            }
            TbVrPecas.Text = vrPecas.ToString("N2");
            TbVrServico.Text = vrServicos.ToString("N2");
            TbVrTotal.Text = qtd.ToString("N2");

            CmErro.SetError(CmDesconto, "");
            resposta = Persistencia.Producao.PcpOrcamentoDAL.ConsistirDesconto(CmDesconto.Text);
            if (resposta != "")
            {
                CmErro.SetError(CmDesconto, "Desconto inválido.");
            }
            else
            {
                vrDesconto = decimal.Parse(CmDesconto.Text);
            }
            vrValorFinal = qtd - vrDesconto;
            TbValorFinal.Text = vrValorFinal.ToString("N2");
        }

        /// <summary>
        /// Validates every header field and every line, copies the form into orcamento, and then
        /// alters or includes it. Errors from all checks are concatenated into one message, and any
        /// error stops the save before anything is written. The quote's stored totals are summed
        /// again from the lines, not taken from the displayed text.
        /// </summary>
        private void CmGravar_Click(object sender, EventArgs e)
        {
            string resposta = "";
            try
            {
                if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirNumero(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Id inválido.");
                    BtSair.Focus();
                }
                orcamento.Id = int.Parse(CmId.Text);
                // Existence is read before the other checks and decides between Alterar and
                // Incluir at the end.
                bool jaExiste = Persistencia.Producao.PcpOrcamentoDAL.Existe(orcamento.Id);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirNumero(CmId.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirTipo(CmTipo.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirCliente(CmCliente.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirCCusto(CbCCusto.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirCorretor(CmCorretor.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirProduto(CmProduto.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirProdutoNome(CmProdutoNome.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(CmQuantidade.Text);
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirDataOrcamento(CmData.Value.ToString());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirDataValidade(CmDataValidade.Value.ToString());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirDescricao(CmDescricao.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirDesconto(CmDesconto.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirModelo(CmModelo.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirCondicao(CmCondicao.SelectedValue?.ToString() ?? "");
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirTextoMotivo(TbMotivo.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirTextoDiagnostico(TbDiagnostico.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirTextoAcao(TbAcao.Text.Trim());
                resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirSeries(TbSeries.Text.Trim());

                // The totals restart at zero and are summed while the lines are checked. A line is
                // added only while no error has been collected, and any error aborts the save, so
                // the totals are used only when every line passes.
                orcamento.Valor = 0;
                orcamento.VrPecas = 0;
                orcamento.VrServico = 0;
                int registros = orcamento.Itens.Count;
                for (int a = 0; a < registros; a++)
                {
                    resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirProduto(orcamento.Itens[a].Produto.Codigo);
                    resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirProdutoNome(orcamento.Itens[a].ProdutoNome);
                    resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidade(orcamento.Itens[a].Quantidade.ToString());
                    resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirQuantidadeTerceiros(orcamento.Itens[a].QuantidadeTerc.ToString());
                    resposta += Persistencia.Producao.PcpOrcamentoDAL.ConsistirVrUnitario(orcamento.Itens[a].VrUnitario.ToString());

                    if (resposta == "")
                    {
                        // QuantidadeOriginal records each line's quantity as it is saved.
                        orcamento.Itens[a].QuantidadeOriginal = orcamento.Itens[a].Quantidade;
                        orcamento.Valor += orcamento.Itens[a].Valor;
                        if (orcamento.Itens[a].Produto.Natureza == "M") orcamento.VrPecas += orcamento.Itens[a].Valor;
                        if (orcamento.Itens[a].Produto.Natureza == "S") orcamento.VrServico += orcamento.Itens[a].Valor;
                    }
                }

                if (resposta != "")
                {
                    MessageBox.Show("Erro detectado\n " + resposta, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }

                orcamento.Id = int.Parse(CmId.Text);
                orcamento.CodFilial = CmFilial.SelectedValue?.ToString() ?? "";
                orcamento.Tipo = CmTipo.SelectedValue?.ToString() ?? "";
                orcamento.Cliente.Codigo = CmCliente.Text.Trim();
                orcamento.CodCCusto = CbCCusto.SelectedValue?.ToString() ?? "";
                orcamento.CodVendedor = CmVendedores.SelectedValue?.ToString() ?? "";
                orcamento.CodCorretor = CmCorretor.Text.Trim();
                orcamento.CodCorretor = CmCorretor.Text.Trim();
                orcamento.Produto.Codigo = CmProduto.Text.Trim();
                Persistencia.Cadastro.ProdutoDAL.Ler(orcamento.Produto);
                orcamento.ProdutoNome = CmProdutoNome.Text.Trim();
                orcamento.Quantidade = Modelo._Util.Util.Truncar(decimal.Parse(CmQuantidade.Text), 8);
                // The quote's unit price is the lines' total divided by the quoted quantity and
                // passed through Truncar with 2 places; for example, a total of 1000 for a
                // quantity of 4 gives 250. A zero quantity makes the division throw, and the catch
                // reports a failed save.
                orcamento.VrUnitario = Modelo._Util.Util.Truncar((orcamento.Valor / orcamento.Quantidade), 2);
                // The dates are parsed from the pickers' text with the current culture.
                orcamento.DataOrcamento = DateTime.Parse(CmData.Text.Trim());
                orcamento.DataValidade = DateTime.Parse(CmDataValidade.Text.Trim());
                orcamento.Descricao = CmDescricao.Text.Trim();
                orcamento.Desconto = Modelo._Util.Util.Truncar(decimal.Parse(CmDesconto.Text.Trim()), 2);
                orcamento.Condicao.Codigo = CmCondicao.SelectedValue?.ToString() ?? "";
                orcamento.Modelo.Codigo = CmModelo.SelectedValue?.ToString() ?? "";
                orcamento.TextoMotivo = TbMotivo.Text.Trim();
                orcamento.TextoDiagnostico = TbDiagnostico.Text.Trim();
                orcamento.TextoAcao = TbAcao.Text.Trim();
                orcamento.Series = TbSeries.Text.Trim();

                // The totals are passed through Truncar with 4 places, while the unit price above
                // uses 2.
                orcamento.Valor = Modelo._Util.Util.Truncar(orcamento.Valor, 4);
                orcamento.VrPecas = Modelo._Util.Util.Truncar(orcamento.VrPecas, 4);
                orcamento.VrServico = Modelo._Util.Util.Truncar(orcamento.VrServico, 4);

                if (jaExiste)
                {
                    resposta = Persistencia.Producao.PcpOrcamentoDAL.Alterar(orcamento);
                    if (resposta == "")
                    {
                        MessageBox.Show("Alterado " + orcamento.Id.ToString(), "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Name + " - Erro na alteração." + "\n" + resposta, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    resposta = Persistencia.Producao.PcpOrcamentoDAL.Incluir(orcamento);
                    if (resposta == "")
                    {
                        // The Id box is set from orcamento.Id as it stands after Incluir.
                        CmId.Text = orcamento.Id.ToString();
                        MessageBox.Show("Incluído " + orcamento.Id.ToString(), "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(Name + " - Erro na inclusão." + "\n" + resposta, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " -   Falha na gravação " + "\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the quote whose number is in the Id box. It reads into a local quote, not the
        /// form's field, so the quote on screen stays displayed. A failed read is reported as a
        /// quote that does not exist. A non-numeric Id makes int.Parse throw, and the catch reports
        /// the failure.
        /// </summary>
        private void CmExcluir_Click(object sender, EventArgs e)
        {
            string resposta = "";
            try
            {
                if (Persistencia.Producao.PcpOrcamentoDAL.ConsistirNumero(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Id inválido.");
                    BtSair.Focus();
                }
                Modelo.Producao.PcpOrcamento orcamento = new Modelo.Producao.PcpOrcamento();
                orcamento.Id = int.Parse(CmId.Text);
                string resposta1 = Persistencia.Producao.PcpOrcamentoDAL.Ler(orcamento);
                if (resposta1 != "")
                {
                    MessageBox.Show("Orçamento não existe. ", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BtSair.Focus();
                    return;
                }
                resposta = Persistencia.Producao.PcpOrcamentoDAL.Excluir(orcamento);
                if (resposta != "")
                {
                    MessageBox.Show("Falha na exclusão\n " + resposta, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Excluído." + resposta, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                BtSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na exclusão. " + "\n " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Clearing DataSource before the same list is assigned again makes each grid bind anew, so
        /// added and removed lines appear. The totals are recomputed between the two grids.
        /// </summary>
        public void Mostragem(Modelo.Producao.PcpOrcamento orcamento)
        {
            GridItens.DataSource = null;
            GridItens.DataSource = orcamento.Itens;
            Totalizacao();

            GridSolicitacoes.DataSource = null;
            GridSolicitacoes.DataSource = orcamento.Solicitacoes;
        }

        private void BtSair_Click(object sender, EventArgs e) => Close();

        private void GridItens_CurrentCellKeyUp(object sender, CurrentCellKeyEventArgs e)
        {
        }

        /// <summary>
        /// Defines the grid columns once. MappingName must match a property of the bound items;
        /// dotted names such as Produto.Codigo read a nested property.
        /// </summary>
        private void Montagem()
        {
            // Every column is read-only, so lines change only through the editor fields and the
            // buttons.
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Ordem", HeaderText = "Ordem", Width = 60, AllowEditing = false });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 110, AllowEditing = false });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "ProdutoNome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Natureza", HeaderText = "Natureza", Width = 60, AllowEditing = false });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QuantidadeTerc", HeaderText = "Q Terceiros", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QuantidadeDisponivel", HeaderText = "Disponível", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QuantidadeFalta", HeaderText = "Falta", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "QuantidadeAChegar", HeaderText = "A Chegar", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "VrUnitario", HeaderText = "Preço", Width = 100, AllowEditing = false, Format = "N4" });
            GridItens.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            // The request grid binds CompraSolicitacao properties such as ProdutoCod, CCustoCod
            // and LiberacaoNome.
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Id", HeaderText = "Id", Width = 60, AllowEditing = false, Format = "N0" });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataNecessidade", HeaderText = "Necessidade", Width = 90, AllowEditing = false });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "ProdutoCod", HeaderText = "Produto", Width = 110, AllowEditing = false });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "ProdutoNome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CCustoCod", HeaderText = "C Custo", Width = 80, AllowEditing = false });
            GridSolicitacoes.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "LiberacaoNome", HeaderText = "Liberação", Width = 90, AllowEditing = false });
        }

        /// <summary>
        /// Recomputes stock, shortage and incoming quantity of every line, as a line edit does:
        /// available stock and shortage only for material products ("M"), shortage never below 0.
        /// </summary>
        private void CalcularFaltas(Modelo.Producao.PcpOrcamento orcamento)
        {
            foreach (Modelo.Producao.PcpOrcamentoItem item in orcamento.Itens)
            {
                item.QuantidadeDisponivel = 0.0M;
                item.QuantidadeFalta = 0.0M;
                if (item.Produto.Natureza == "M")
                {
                    // This uses the quote's own branch and cost centre, whereas the line editor
                    // uses the form's selectors.
                    item.QuantidadeDisponivel = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, item.Produto.Codigo, orcamento.CodFilial, orcamento.CodCCusto);
                    item.QuantidadeFalta = item.Quantidade - item.QuantidadeTerc - item.QuantidadeDisponivel;
                }
                item.QuantidadeAChegar = Persistencia.Cadastro.PedidoDAL.GetAChegar(item.Produto.Codigo.Trim());
                if (item.QuantidadeFalta < 0) item.QuantidadeFalta = 0;
            }
        }

        /// <summary>
        /// Saves the Memoria tab's choices for this user and screen under the keys fm_Load reads.
        /// </summary>
        private void BtGravarMemoria_Click(object sender, EventArgs e)
        {
            // The entries are keyed by the user code and the form's Name. Tipo and Produto come
            // from the quote's own fields, while the others come from the initial-value controls.
            Memoria memoria = new Memoria(Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Tupla { C1 = "Filial", C2 = CbFilialInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Tipo", C2 = CmTipo.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Cliente", C2 = TbClienteInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Vendedor", C2 = CbVendedorInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Corretor", C2 = TbCorretorInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Produto", C2 = CmProduto.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Modelo", C2 = CbModeloInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Condicao", C2 = CbCondicaoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Operacao", C2 = CbOperacaoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CCusto", C2 = CbCCustoInicial.SelectedValue?.ToString() ?? "" });
            Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);
        }

        /// <summary>
        /// Proposes one purchase request for each line short of stock, for the missing quantity
        /// less what is already on its way and what the quote's saved requests already ask for;
        /// the saved requests stay, the unsaved proposals are made again.
        /// </summary>
        private void BtCalcularSolicitacoes_Click(object sender, EventArgs e)
        {
            orcamento.Solicitacoes = orcamento.Solicitacoes.Where(s => s.Id != 0).ToList();
            foreach (Modelo.Producao.PcpOrcamentoItem item in orcamento.Itens)
            {
                // Example: a shortage of 10, 3 incoming and saved requests for the code totalling
                // 4 leave 3 to request. With 8 incoming the result is -1, and the line is skipped.
                decimal quantidade = item.QuantidadeFalta - item.QuantidadeAChegar - orcamento.Solicitacoes.Where(s => s.Id != 0 && s.ProdutoCod.Trim() == item.Produto.Codigo.Trim()).Sum(s => s.Quantidade);
                if (quantidade <= 0) continue;
                // Each proposal takes the quote's cost centre, branch and line price, and points
                // back to the quote through Origem "ORC" and its Id. An unsaved quote with Id 0
                // gives IdOrigem "0".
                orcamento.Solicitacoes.Add(new CompraSolicitacao
                {
                    ProdutoCod = item.Produto.Codigo.Trim(),
                    ProdutoNome = item.ProdutoNome,
                    Unidade = item.Produto.Unidade,
                    Quantidade = quantidade,
                    VrUnitario = item.VrUnitario,
                    CCustoCod = orcamento.CodCCusto,
                    CodFilial = orcamento.CodFilial,
                    Origem = "ORC",
                    IdOrigem = orcamento.Id.ToString(),
                    Observacao = "Orçamento " + orcamento.Id
                });
            }
            Mostragem(orcamento);
        }

        /// <summary>
        /// Records the proposed purchase requests; the first failure stops and is shown.
        /// </summary>
        private void BtGravarSolicitacoes_Click(object sender, EventArgs e)
        {
            try
            {
                // Requests that already hold an Id are skipped, and only proposals with Id 0 are
                // sent to Incluir.
                foreach (CompraSolicitacao solicitacao in orcamento.Solicitacoes)
                    if (solicitacao.Id == 0) Persistencia.Comercial.CompraSolicitacaoDAL.Incluir(solicitacao);
                Mostragem(orcamento);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação das solicitações. " + "\n " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the chosen function and then resets the selector to its caption. Copying keeps
        /// the lines and clears the number, so the next save records a new quote.
        /// </summary>
        private void CbFuncoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItem gives an empty choice, which runs nothing.
            string escolha = CmFuncoes.SelectedItem?.ToString() ?? "";
            if (escolha == "Autorização") CmAutorizar_Click(sender, e);
            if (escolha == "Emissão") CmImprimir_Click(sender, e);
            if (escolha == "Copiar")
            {
                orcamento.Id = 0;
                CmId.Text = "0";
            }
            // Setting the index back to 0 fires this handler again. On that second call the guard
            // stops it from setting the index once more.
            if (CmFuncoes.SelectedIndex != 0) CmFuncoes.SelectedIndex = 0;
        }

        /// <summary>
        /// Approves the saved quote. From the quote as saved it builds the client's order of the
        /// quote's product, as the orders screen makes one (first operation, nature and origin of
        /// its lists, the first freight terms, the price, discount and payment condition of the
        /// quote); the requisition of the quote's inputs for its cost centre, as a work-order
        /// phase opens one; and the work order of the quote's product and quantity, as FmPcpOS's
        /// Buscar Ficha Técnica makes one. PcpOrcamentoDAL.Autorizacao writes them, and the quote
        /// is read again to show their numbers.
        /// </summary>
        private void CmAutorizar_Click(object sender, EventArgs e)
        {
            try
            {
                // Works on a copy read from the database, so unsaved edits on screen are not part
                // of the approval, and the form's field stays as it is.
                Modelo.Producao.PcpOrcamento orcamento = new Modelo.Producao.PcpOrcamento { Id = int.Parse(CmId.Text) };
                // If the read fails, nothing is built, and Autorizacao is still called with the
                // bare quote; its answer decides what is shown.
                if (Persistencia.Producao.PcpOrcamentoDAL.Ler(orcamento) == "")
                {
                    Servico.Cadastro.PedidoServico servico = new Servico.Cadastro.PedidoServico(Name);
                    Pedido pedido = orcamento.Pedido;
                    pedido.Fato = "SAI";
                    pedido.Filial.Codigo = orcamento.CodFilial;
                    Persistencia.Cadastro.FilialDAL.Ler(pedido.Filial);
                    pedido.Agente = new Agente(orcamento.Cliente);
                    pedido.EnderecoEntrega = orcamento.Cliente.Endereco;
                    pedido.Vendedor.Codigo = orcamento.CodVendedor;
                    pedido.CodCCusto = orcamento.CodCCusto;
                    // Row 0 of each list is taken, so an empty list raises
                    // IndexOutOfRangeException, and the catch reports a failed approval.
                    pedido.Operacao.Id = Persistencia.Cadastro.OperacaoDAL.GetCombo("SAI").Tables[0].Rows[0]["Codigo"].ToString();
                    pedido.Natureza.Id = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0].Rows[0]["Codigo"].ToString();
                    pedido.Origem = Persistencia.Configuracao.OrigemDAL.GetCombo().Tables[0].Rows[0]["Codigo"].ToString();
                    pedido.CifFob = MV.CifFobs[0].C1;
                    pedido.Observacao = "Orçamento " + orcamento.Id;
                    // A null item from the service aborts with the service's error messages, which
                    // the catch shows.
                    PedidoItem pedidoItem = servico.IniciaItemPedido(pedido, orcamento.Produto.Codigo, orcamento.Quantidade) ?? throw new Exception(servico.ExibeErros());
                    pedidoItem.Item = 1;
                    // The item price is the quote's unit price, which the save computed as the
                    // lines' total divided by the quantity.
                    pedidoItem.VrUnit = orcamento.VrUnitario;
                    pedido.Itens.Add(pedidoItem);
                    pedido.DescontoGeralValor = orcamento.Desconto;
                    // Calculo totals the order before the credit rule and instalments are loaded
                    // on pedido.Valor, dated now.
                    Persistencia.Cadastro.PedidoDAL.Calculo(pedido);
                    servico.CarregaRegraCreditoEParcelas(pedido, orcamento.Condicao.Codigo, pedido.Valor, DateTime.Now);

                    // The requisition reuses the order's branch object, nature, origin and
                    // freight, so these must be set on the order first.
                    Pedido requisicao = orcamento.Requisicao;
                    requisicao.Fato = "SIN";
                    requisicao.Filial = pedido.Filial;
                    requisicao.Operacao.Id = Persistencia.Cadastro.OperacaoDAL.GetCombo("SIN").Tables[0].Rows[0]["Codigo"].ToString();
                    requisicao.Natureza.Id = pedido.Natureza.Id;
                    requisicao.Origem = pedido.Origem;
                    requisicao.CifFob = pedido.CifFob;
                    requisicao.Tic = "IN";
                    requisicao.Agente.Codigo = orcamento.CodCCusto;
                    requisicao.CodCCusto = orcamento.CodCCusto;
                    requisicao.TipoProducao = "OS";
                    requisicao.Observacao = pedido.Observacao;
                    // Each quote line gives one requisition line, numbered on from the
                    // requisition's current count. Each value is added to whatever Valor the
                    // requisition held when it was read.
                    foreach (Modelo.Producao.PcpOrcamentoItem item in orcamento.Itens)
                    {
                        // Priced at average cost, as the requisition of a work-order phase is.
                        PedidoItem insumo = new PedidoItem { Item = requisicao.Itens.Count + 1, CodAlternativo = item.Produto.Codigo, Produto = item.Produto, Nome = item.Produto.Nome, QPedida = item.Quantidade, QReal = item.Quantidade };
                        insumo.VrUnit = insumo.PrecoUnitTabela = insumo.PrecoUnitTabelaMin = insumo.PrecoUnitTabelaMax = item.Produto.CustoMedio;
                        // Example: an average cost of 2.5 and a quantity of 3 give a value of
                        // 7.50.
                        insumo.Valor = Modelo._Util.Util.Truncar(insumo.VrUnit * insumo.QPedida, 2);
                        insumo.CFOP.Codigo = Generico.CfopSaiDentro;
                        requisicao.Itens.Add(insumo);
                        requisicao.Valor += insumo.Valor;
                    }

                    // The work order takes the same observation text as its name.
                    orcamento.OS.Nome = pedido.Observacao;
                    orcamento.OS.Descricao = orcamento.Descricao;
                    orcamento.OS.CodFilial = orcamento.CodFilial;
                    orcamento.OS.Produto = orcamento.Produto;
                    orcamento.OS.Quantidade = orcamento.Quantidade;
                    Persistencia.Producao.PcpOSDAL.BuscaEngenharia(orcamento.OS);
                }
                string erro = Persistencia.Producao.PcpOrcamentoDAL.Autorizacao(orcamento);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erros detectados\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // CmId_Leave reloads the quote on screen so the numbers written by Autorizacao
                // appear.
                CmId_Leave(sender, e);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na autorização. " + "\n " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prints the quote with the print model of the layout chosen in Modelo.
        /// </summary>
        private void CmImprimir_Click(object sender, EventArgs e)
        {
            // Takes the first model of origin "ORCAMENTO" whose layout matches the selection. With
            // no match the code is empty, and the error from Ler is shown.
            string layout = CmModelo.SelectedValue?.ToString() ?? "";
            Modelo.Configuracao.Modelum modelo = new Modelo.Configuracao.Modelum(Persistencia.Cofiguracao.ModelumDAL.ListarPorOrigem("ORCAMENTO", "F").FirstOrDefault(m => m.Layout.Codigo == layout)?.Codigo ?? "");
            string erro = Persistencia.Cofiguracao.ModelumDAL.Ler(modelo);
            if (erro != "")
            {
                MessageBox.Show(Name + " - Modelo de impressão inválido.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Filial filial = new Filial { Codigo = orcamento.CodFilial };
            Persistencia.Cadastro.FilialDAL.Ler(filial);
            Vendedor vendedor = new Vendedor(orcamento.CodVendedor);
            Persistencia.Cadastro.VendedorDAL.Ler(vendedor);
            // The client is read again into the form's quote before the conversion, so the
            // printout uses the client's current data.
            Persistencia.Cadastro.CliforDAL.Ler(orcamento.Cliente);
            // A null result from GeraRelatorioModelo marks a failure, and ExibeErros supplies the
            // text shown.
            if (TortaVio._Util.UtilFastReport.GeraRelatorioModelo(new System.Collections.Generic.List<object> { Modelo.Producao.PcpOrcamentoImpressao.Converte(orcamento, filial, vendedor) }, modelo) == null)
                MessageBox.Show(Name + " - Falha na impressão.\n" + TortaVio._Util.UtilFastReport.ExibeErros(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
