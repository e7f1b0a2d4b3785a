/*
 * Handles the product and item-detail fields of the FmExpresso order form, checking each field as
 * focus leaves it and writing problems to the CmErro error provider. Leaving the product field
 * resolves the typed code in up to three tries: a direct read, a GTIN lookup, then an interactive
 * search. It then builds a PedidoItem from the form and the price, CFOP and NCM rules, and fills
 * the quantity, price, availability and kit displays. Every lookup dialog returns its choice
 * through the shared static Comum.PesquisaColuna1, which is cleared before each dialog opens. The
 * pedido and nota fields are updated together, and they share one Vendedor instance.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Windows.Forms;

using System.Xml.XPath;

using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;

using Persistencia.Cadastro;
using Persistencia.Configuracao;
using Spire.Barcode;
using System.Data;


namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            // Clears every indicator this handler can set, so a message from an earlier product
            // does not stay on screen when this pass succeeds.
            CmErro.SetError(CmProduto, "");
            CmErro.SetError(CmCFOPItem, "");
            CmErro.SetError(CbCCT, "");
            CmErro.SetError(CmQuantidade, "");
            CmErro.SetError(CmPreco, "");
            CmErro.SetError(CmDisponibilidade, "");
            try
            {
                // The item number is checked first because int.Parse reads it later when the
                // PedidoItem is built.
                if (Util.ConsistirNum(CmItem.Text, 0, 1, 9999999) != "")
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }

                CmErro.SetError(CmProduto, "");
                bool pesquisa = false;
                Produto produto = new Produto();
                produto.Codigo = CmProduto.Text.Trim();
                // A blank product code is not an error; focus just goes back to the item number.
                if(produto.Codigo == "")
                {
                    CmItem.Focus();
                    return;
                }

                // Se o produto não foi encontrado, será feita uma pequisa por c.eanGTIN
                string erroProduto = ProdutoDAL.Ler(produto);
                // An empty string from ProdutoDAL.Ler is taken as success.
                if (erroProduto == "")
                    pesquisa = true;
                if (!pesquisa)
                {
                    //Pesquisa por código eanGTIN
                    string pesProduto = ProdutoDAL.LerPorGTIN(produto.Codigo);
                    // When the GTIN lookup returns a code, that code replaces the typed text, but
                    // only after a second Ler on it succeeds.
                    if(pesProduto != "") {
                        produto.Codigo = pesProduto.Trim();
                        erroProduto = ProdutoDAL.Ler(produto);
                        if(erroProduto == "")
                        {
                            CmProduto.Text = produto.Codigo;
                            pesquisa = true;
                        }
                    }
                }
                if (!pesquisa)
                {
                    // Mostrar pesquisa com o que está digitado
                    if (CmProduto.Text.Trim() != "")
                    {
                        // The shared result slot is cleared first, so an old selection cannot be
                        // taken as a pick made in this dialog.
                        Comum.PesquisaColuna1 = "";
                        Pesquisa.FmProdutosPesq tela = new Pesquisa.FmProdutosPesq(CmProduto.Text.Trim(), true);
                        tela.ShowDialog();
                        if (Comum.PesquisaColuna1 != "")
                        {
                            // Putting the chosen code in the field and focusing it means this
                            // handler runs again with that code the next time the field loses
                            // focus.
                            CmProduto.Text = Comum.PesquisaColuna1;
                            CmProduto.Focus();
                            return;
                        }
                    }
                }

                if (!pesquisa)
                {
                    CmErro.SetError(CmProduto, "Id de produto inválido ou inexistente.");
                    return;
                }

                if (pesquisa)
                {
                    if (produto.Grade == "S")
                    {
                        // For a product with grade, the base product's own code alone is rejected.
                        if (produto.Codigo == CmProduto.Text.Trim())
                        {
                            CmErro.SetError(CmProduto, "Produto com grade. Use o código com especificação de grade.");
                            CmItem.Focus();
                            return;
                        }
                    }
                }
                if (pesquisa)
                {
                    if (produto.Serie == "S")
                    {
                        CmErro.SetError(CmProduto, "Produto com controle de série. Use a tela de Saída.");
                        CmItem.Focus();
                        return;
                    }
                }

                if (pesquisa)
                {
                    // This check receives the typed text rather than the resolved code, along with
                    // the selected branch; any non-empty reply blocks the product.
                    if (MVDAL.ConsistirProduto(CmProduto.Text.Trim(), 
                        CmFilial.SelectedValue?.ToString()) != "")
                    {
                        CmErro.SetError(CmProduto, "Produto com restrição de filial.");
                        CmItem.Focus();
                        return;
                    }
                }

                
                MostrarProduto(produto);
                // Copies the header selections into both pedido and nota and reloads their records
                // before the price and CFOP rule calls below receive pedido.
                pedido.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                pedido.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                pedido.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                nota.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? "";
                nota.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? "";
                FilialDAL.Ler(nota.Filial);
                FilialDAL.Ler(pedido.Filial);
                NaturezaDAL.Ler(nota.Natureza);
                NaturezaDAL.Ler(pedido.Natureza);
                OperacaoDAL.Ler(nota.Operacao);
                OperacaoDAL.Ler(pedido.Operacao);

                PedidoItem pedItem = new PedidoItem();
                pedItem.Item = int.Parse(CmItem.Text);
                pedItem.CodAlternativo = CmProduto.Text.Trim();
                pedItem.Produto = produto;
                pedItem.Nome = produto.Secundario.Nome;
                pedItem.NomeExtra = produto.NomeExtra;
                pedItem.NumeroExterno = pedido.NumeroExterno;
                // decimal.Parse throws on text that is not a number; the catch at the end reports
                // it as a product read failure.
                pedItem.QPedida = decimal.Parse(CmQuantidade.Text);
                pedItem.VrUnit = decimal.Parse(CmPreco.Text);

                // Busca de tabela de preço
                RegraPrecoDAL.Integrar(pedido, pedItem);
                // The sale price scales the table price by the secondary unit's proportion and the
                // variation percentage. Example: table price 10, proportion 12, variacao 5 gives
                // 10 × 12 × 1.05 = 126, then Util.Truncar with 8.
                decimal precoVenda = Util.Truncar(pedItem.PrecoUnitTabela * produto.Secundario.Proporcao * 
                    (1 + variacao / 100), 8);
                //Se for novo item no pedido, trazer o Preco da tabela sem dar desconto
                if (CmEditar.Text == "Incluir Item") pedItem.VrUnit = precoVenda;
                //Se alterar o item. Há item a ser editado e for de produto diferente
                else if (salvaProduto != "" && salvaProduto != CmProduto.Text.Trim()) pedItem.VrUnit = precoVenda;
                pedItem.Categoria = produto.Categoria.Id;
                pedItem.Proporcao = pedItem.Produto.Secundario.Proporcao;
                // Real quantity is the ordered quantity in base units, for example 3 ordered ×
                // proportion 12 = 36.
                pedItem.QReal = pedItem.QPedida * pedItem.Proporcao;
                pedItem.QAEntregar = produto.Saldo;
                decimal total;
                CmProdutoNome.Text = pedItem.Nome;
                CmQuantidade.Text = pedItem.QPedida.ToString();
                CmUnidade.Text = produto.Unidade;
                // The minimum price uses the same scaling as the sale price, but without the
                // Util.Truncar call.
                TbPrecoMinimo.Text = (pedItem.PrecoUnitTabelaMin * produto.Secundario.Proporcao * (1 + variacao / 100)).ToString();
                total = 0;
                // Only products with Natureza "M" get an availability figure; for any other
                // product it stays 0.
                if (produto.Natureza == "M")
                {
                    total = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, produto.Codigo, 
                        CmFilial.SelectedValue?.ToString(),
                        CmCCustos.SelectedValue?.ToString());
                    // Pending quantities on other lines of the same order are taken off stock,
                    // skipping the line being edited (same item number) and counting only lines of
                    // Tipo "N" whose alternative code matches. Example: stock 50, another line
                    // with 10 ordered, 2 cancelled and 3 shipped leaves 50 − 5 = 45.
                    foreach (PedidoItem ip in pedido.Itens)
                    {
                        if (ip.Item != pedItem.Item)
                        {
                            if (ip.Tipo == "N")
                            {
                                if (produto.Codigo.Trim() == ip.CodAlternativo.Trim())
                                    total -= ip.QPedida - ip.QCancelada - ip.QExpedida;
                            }
                        }
                    }
                }
                CmProdutoSaldoDisponivel.Text = total.ToString();
                CmDisponibilidade.Text = total.ToString("N2");
                CmPreco.Text = pedItem.VrUnit.ToString();

                // The line value is unit price times quantity passed through Util.Truncar with 2,
                // for example 2.5 × 3 = 7.5.
                pedItem.Valor = Util.Truncar(pedItem.VrUnit * pedItem.QPedida, 2);

                CmValor.Text = pedItem.Valor.ToString();
                // The CFOP rule fills pedItem.CFOP, and the combo box then shows that code.
                RegraCFOPDAL.Integrar(pedido, pedItem);
                CmCFOPItem.SelectedValue = pedItem.CFOP.Codigo;

                // Consistência do NCM
                NCMDAL.Ler(pedItem.Produto.NCM);
                CbCCT.SelectedValue = pedItem.Produto.NCM.CCT.Id;

                // Busca similares para este produto se marcado para procurar
                if (CkMostrarSimilares.Checked)
                {
                    // The flag is set before the dialog opens, so the similars dialog does not
                    // open again on later passes while the flag stays true.
                    if (!similarPesquisado)
                    {
                        similarPesquisado = true;
                        Comum.PesquisaColuna1 = "";
                        FmMVSimilares tela1 = new FmMVSimilares(pedItem.Produto);
                        tela1.ShowDialog();
                        if (Comum.PesquisaColuna1 != "")
                        {
                            // Picking the product already in the field changes nothing; a
                            // different pick restarts the handler as the search dialog does.
                            if (Comum.PesquisaColuna1.Trim() != CmProduto.Text.Trim())
                            {
                                CmProduto.Text = Comum.PesquisaColuna1;
                                CmProduto.Focus();
                                return;
                            }
                        }
                    }
                }

                // Mostra dados de kit se houver
                ProdutoDAL.AgregarComposicao(pedItem.Produto);
                // The grid and the loop below use the same list, because pedItem.Produto is the
                // same object as produto.
                GrKit.DataSource = pedItem.Produto.Componentes;

                decimal soma = 0;
                for (int i = 0; i < produto.Componentes.Count; i++)
                {
                    // Each component gets a temporary PedidoItem so the order's price rules yield
                    // its table price. That price is stored as CustoMedio and, times the component
                    // quantity, as its Valor.
                    PedidoItem P1 = new PedidoItem();
                    P1.Produto.Codigo = produto.Componentes[i].CodComponente;
                    ProdutoDAL.Ler(P1.Produto);
                    RegraPrecoDAL.Integrar(pedido, P1);
                    produto.Componentes[i].CustoMedio = P1.PrecoUnitTabela;
                    produto.Componentes[i].Valor = P1.PrecoUnitTabela * produto.Componentes[i].Quantidade;
                    soma += produto.Componentes[i].Valor;
                    if (pedItem.Produto.Natureza == "M")
                    {
                        // This stock lookup passes the component code, so each component
                        // receives its own balance.
                        produto.Componentes[i].Saldo = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, 
                            produto.Componentes[i].CodComponente, CmFilial.SelectedValue?.ToString(),
                            CmCCustos.SelectedValue?.ToString());
                    }
                }
                // The kit total is the sum of component values, shown to four decimals. Example: 2
                // × 4 plus 1 × 3 gives 11.
                TbValorKit.Text = soma.ToString("N4");
            }
            catch (Exception erro)
            {
                // Any failure above stops the handler. Fields already filled before the failure
                // keep their new values.
                MessageBox.Show(Name + " - Falha na leitura de produto de item.\n" + erro.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BtSair.Focus();
            }
        }
        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is compared by its enum name, so only a plain F1 opens the full product
            // search.
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmProdutosPesq tela = new Pesquisa.FmProdutosPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // Only the field is set here; validation runs when the field next loses focus.
                    CmProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmProdutoNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProdutoNome, "");
            // A non-empty reply from the name check marks the field; the name is not changed.
            if (PedidoDAL.ConsistirNome(CmProdutoNome.Text) != "")
                CmErro.SetError(CmProdutoNome, "Nome inválido.");
        }

        private void CmVendedores_Leave(object sender, EventArgs e)
        {
            // caso seja um funcionario só dele o pedido
            if (vendedorFixo != "")
                CbVendedores.SelectedValue = vendedorFixo;

            CmErro.SetError(CbVendedores, "");
            string erro = PedidoDAL.ConsistirVendedor(CbVendedores.SelectedValue?.ToString() ?? "");
            if (erro != "")
                CmErro.SetError(CbVendedores, "Vendedor Inválido.");
            Vendedor vendedor = new Vendedor();
            vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";
            erro += VendedorDAL.Ler(vendedor);
            // The same Vendedor instance goes to both nota and pedido.
            nota.Vendedor = vendedor;
            pedido.Vendedor = vendedor;

            // The credit rule evaluates the order with its new seller, and the first table of its
            // result fills the initial payment condition list, showing Nome and storing Codigo.
            System.Data.DataSet credito = RegraCreditoDAL.Integrar(pedido);
            CmCondicaoInicial.DataSource = credito.Tables[0];
            CmCondicaoInicial.DisplayMember = "Nome";
            CmCondicaoInicial.ValueMember = "Codigo";
            credito.Dispose();
        }

        private void CmQuantidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
            // The line value is recalculated only when both quantity and price pass their checks,
            // so the decimal.Parse calls below get valid text.
            if (PedidoDAL.ConsistirQuantidade(CmQuantidade.Text) != "")
            {
                CmErro.SetError(CmQuantidade, "Quantidade pedida inválida");
            }
            else if (PedidoDAL.ConsistirPrecoUnitario(CmPreco.Text) == "")
            {
                decimal quant = decimal.Parse(CmQuantidade.Text);
                decimal preco = decimal.Parse(CmPreco.Text);
                // The value is formatted to four decimals and not passed through Util.Truncar
                // here. Example: 3 × 2.5 shows 7.5000.
                CmValor.Text = (quant * preco).ToString("N4");
            }
        }

        private void CmPreco_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPreco, "");
            // Mirrors the quantity handler: the price is checked first, then the value is
            // recalculated if the quantity is also valid.
            if (PedidoDAL.ConsistirPrecoUnitario(CmPreco.Text) != "")
            {
                CmErro.SetError(CmPreco, "Preço inválido");
            }
            else if (PedidoDAL.ConsistirQuantidade(CmQuantidade.Text) == "")
            {
                decimal quant = decimal.Parse(CmQuantidade.Text);
                decimal preco = decimal.Parse(CmPreco.Text);
                CmValor.Text = (quant * preco).ToString("N4");
            }
        }

        private void CmCFOP_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCFOPItem, "");

            // The CFOP is checked against the order's Fato with the fixed argument "N"; a blank
            // selection is passed as an empty string.
            if (!PedidoDAL.ConsistirCFOP(pedido.Fato, CmCFOPItem.SelectedValue?.ToString() ?? "", "N").Equals(""))
                CmErro.SetError(CmCFOPItem, "CFOP inválido");

        }

        private void CmCFOPItem_KeyDown(object sender, KeyEventArgs e)
        {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                Pesquisa.FmCFOPPesq tela = new Pesquisa.FmCFOPPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // The picked code is given to SelectedValue; the combo box's list decides
                    // which entry is shown.
                    CmCFOPItem.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }
        private void CbCCT_KeyDown(object sender, KeyEventArgs e)
        {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                Configuracao.FmCCTPesq tela = new Configuracao.FmCCTPesq();
                tela.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    // Uses the same lookup pattern as the CFOP field, with the CCT search dialog.
                    CbCCT.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmTipoPedido_Leave(object sender, EventArgs e)
        {
            // The handler's name refers to the order type, but it reads and marks the item type
            // combo box, CmTipoItem.
            string tipo = CmTipoItem.SelectedValue?.ToString() ?? "";
            CmErro.SetError(CmTipoItem, "");
            if (PedidoDAL.ConsistirTiposPedido(tipo) != "")
            {
                CmErro.SetError(CmTipoItem, "Tipo pedido inválido");
            }
        }

        private void CmObservacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbObservacaoItem, "");
            // The observation text is only checked here; any non-empty reply from the check marks
            // the field.
            if (PedidoDAL.ConsistirTextoItem(TbObservacaoItem.Text) != "")
            {
                CmErro.SetError(TbObservacaoItem, "Texto de observação inválido");
            }
        }
    }
}
