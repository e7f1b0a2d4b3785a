/*
 * Builds a purchase order (Fato "ENT") from the replenishment list `produtos` and carries it
 * through validation, item assembly, three modal dialogs and saving, and also defines the columns
 * of the form's five grids. CmGerarPedido_Click first runs every PedidoDAL.Consistir* check and
 * joins their messages. It then loads the supplier, nature, operation and buyer through their DAL
 * classes and builds one item per product with a positive ARepor. Next it opens FmPedidosItens,
 * runs PedidoDAL.Calculo, then opens FmMVFinanceiro and FmPedidosFechamento in that order,
 * checking the shared Comum.Prosseguir flag after each. Finally it truncates the totals and saves
 * with PedidoDAL.Editar.
 */
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using System;
using System.Windows.Forms;


namespace TortaVio.Comercial
{
    public partial class FmComprasNegociacao : Form
    {
        /// <summary>
        /// Handles the order button from start to finish. Every early exit shows a message box and
        /// returns focus to a button, so nothing is saved unless all checks and dialogs succeed.
        /// </summary>
        private void CmGerarPedido_Click(System.Object sender, System.EventArgs e)
        {
            // The single try covers the whole flow, so an exception at any step is reported by the
            // catch at the end instead of closing the form.
            try
            {
                // Crud "INCL" marks the order as new; the confirmation text later depends on this
                // value.
                Pedido pedido = new Pedido();
                pedido.Fato = "ENT";
                pedido.Crud = "INCL";
                string erro = "";

                // CmFilial.SelectedValue is read without a null check. If no branch is selected,
                // ToString throws and the outer catch reports it as a save failure.
                erro += PedidoDAL.ConsistirFilial(CmFilial.SelectedValue.ToString().Trim());
                erro += PedidoDAL.ConsistirAgente("ENT", CmFornecedorPedido.Text.Trim());
                erro += PedidoDAL.ConsistirDataPedido(CmData.Value.ToString());
                erro += PedidoDAL.ConsistirDataPrevEntrega(CmData.Value.ToString(), CmDataEntrega.Value.ToString());
                // The ?? "" fallbacks hand an empty selection to the check as an empty string
                // instead of throwing here.
                erro += PedidoDAL.ConsistirVendedor(CmCompradores.SelectedValue?.ToString() ?? "");
                erro += PedidoDAL.ConsistirOperacao("ENT", CmTransacao.SelectedValue?.ToString() ?? "");
                erro += PedidoDAL.ConsistirNatureza(CmNaturezas.SelectedValue?.ToString() ?? "");
                erro += PedidoDAL.ConsistirCFOP("ENT", CmCFOP.SelectedValue?.ToString() ?? "", "N");
                erro += PedidoDAL.ConsistirTransportadora(CmTransportadora.Text.Trim());
                // Each check returns text that is appended to erro, and all of them run before
                // this test. Any non-empty message blocks the order, and every problem is shown
                // together in one box.
                if (erro != "")
                {
                    MessageBox.Show("Consistência.\n" + erro, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmGerarPedido.Focus();
                    return;
                }
                // The supplier typed in CmFornecedorPedido is loaded into a CliFor by code and
                // wrapped as the order's Agente.
                CliFor clifor = new Modelo.Cadastro.CliFor();
                clifor.Codigo = CmFornecedorPedido.Text.Trim();
                CliforDAL.Ler(clifor);
                pedido.Agente = new Agente(clifor);
                pedido.Filial.Codigo = CmFilial.SelectedValue.ToString();
                pedido.DataPedido = CmData.Value.Date;
                pedido.DataPrevEntrega = CmDataEntrega.Value.Date;
                pedido.Operacao.Id = CmTransacao.SelectedValue.ToString();
                pedido.Vendedor.Codigo = CmCompradores.SelectedValue.ToString();
                // The buyer code is copied to both the order and its agent, so the two carry the
                // same value.
                pedido.Agente.Vendedor.Codigo = CmCompradores.SelectedValue.ToString();
                pedido.Natureza.Id = CmNaturezas.SelectedValue.ToString();
                pedido.CodCCusto = CmCCustos.SelectedValue?.ToString() ?? "";
                // Uses the Codigo of the first row of the first table returned by
                // OrigemDAL.GetCombo. If that table has no rows, the indexer throws and the outer
                // catch reports it.
                pedido.Origem = Persistencia.Configuracao.OrigemDAL.GetCombo().Tables[0].Rows[0]["Codigo"].ToString();
                pedido.TipoPedido = "N";
                pedido.Variante = "";
                pedido.Transportadora.Codigo = CmTransportadora.Text.Trim();
                // These reads fill the nature, operation and buyer objects from the ids just
                // assigned, before items are built from them.
                NaturezaDAL.Ler(pedido.Natureza);
                OperacaoDAL.Ler(pedido.Operacao);
                VendedorDAL.Ler(pedido.Vendedor);
                Boolean haItens = false;
                // Walks `produtos` in order and builds an item only for rows with something to
                // reorder.
                for (int i = 0; i < produtos.Count; i++)
                {
                    decimal aRepor = produtos[i].ARepor;
                    // Rows with ARepor of zero or less are skipped, so negative or empty
                    // suggestions never reach the order.
                    if (aRepor <= 0) continue;
                    String codProduto = produtos[i].Produto.Codigo;
                    PedidoItem item = new PedidoItem();
                    // Item numbers follow the row position in `produtos`, not the count of items
                    // added. If row 1 is skipped, the items are numbered 1 and 3.
                    item.Item = i + 1;
                    item.Produto.Codigo = produtos[i].Produto.Codigo;
                    item.CodAlternativo = produtos[i].Produto.Codigo;
                    ProdutoDAL.Ler(item.Produto);
                    // Truncates the quantity to four decimals instead of rounding: 2.345678
                    // becomes 23456.78, then 23456, then 2.3456.
                    item.QPedida = (Decimal.Truncate(produtos[i].ARepor * 10000)) / 10000;
                    item.Nome = item.Produto.Nome;
                    item.Proporcao = item.Produto.Secundario.Proporcao;
                    item.Categoria = item.Produto.Categoria.Id;
                    item.QAEntregar = item.Produto.Saldo;
                    // The real quantity applies the product's secondary proportion, and the value
                    // is priced on it. Example: 2.5 × 12 = 30, and at a price of 1.50 the value is
                    // 45.00.
                    item.QReal = item.QPedida * item.Proporcao;
                    item.VrUnit = produtos[i].Preco;
                    item.Valor = item.VrUnit * item.QReal;
                    // The discount is a fixed part plus a percentage of Valor. Example: Valor
                    // 45.00 with 10 percent and no fixed part gives 4.50, truncated to cents,
                    // leaving a net of 40.50.
                    item.Desconto = item.DescontoParteValor + item.Valor * item.DescontoPartePerc / 100;
                    item.Desconto = (Decimal.Truncate(item.Desconto * 100)) / 100;
                    item.Valor -= item.Desconto;
                    // The net value is truncated to two decimals after the discount is taken off,
                    // so fractions of a cent are dropped, never rounded up.
                    item.Valor = (Decimal.Truncate(item.Valor * 100)) / 100;
                    // All three table-price fields get the net line total, so minimum, maximum and
                    // table price are equal for every generated item.
                    item.PrecoUnitTabela = item.Valor;
                    item.PrecoUnitTabelaMin = item.Valor;
                    item.PrecoUnitTabelaMax = item.Valor;
                    // Every item gets the single CFOP selected in CmCFOP. CFOPDAL.Ler loads that
                    // code's Destinacao, which the item and the order then take.
                    item.CFOP.Codigo = CmCFOP.SelectedValue.ToString().Trim();
                    CFOPDAL.Ler(item.CFOP);
                    item.Destinacao = item.CFOP.Destinacao;
                    item.CustoMedio = item.Produto.CustoMedio;
                    item.CustoMedioAnterior = item.Produto.CustoMedio;
                    item.CustoMedioAtual = item.Produto.CustoMedio;
                    item.Custo = item.Produto.Custo;
                    item.Cest = item.Produto.CodCest;
                    item.NomeExtra = item.Produto.NomeExtra;
                    item.Destinacao = item.CFOP.Destinacao;
                    item.CustoMedio = item.Produto.CustoMedio;
                    item.CustoMedioAnterior = item.Produto.CustoMedio;
                    item.CustoMedioAtual = item.Produto.CustoMedio;
                    item.Custo = item.Produto.Custo;
                    item.Cest = item.Produto.CodCest;
                    item.NomeExtra = item.Produto.NomeExtra;
                    item.CodVendedor = pedido.Vendedor.Codigo;
                    // The order's Destinacao is overwritten by each item. Since every item reads
                    // the same CFOP code, it ends with that code's Destinacao.
                    pedido.Destinacao = item.Destinacao;
                    pedido.Itens.Add(item);
                    haItens = true;
                }
                // haItens stays false when `produtos` is empty or every row has ARepor of zero or
                // less, and then no dialog opens.
                if (haItens == false)
                {
                    MessageBox.Show("Não há produto a ser colocado no pedido.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmGerarPedido.Focus();
                    return;
                }
                // erro still holds only the header-check result here.
                if (erro != "")
                {
                    MessageBox.Show("Erros detectados na inserção de itens no pedido.\n" + erro, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmGerarPedido.Focus();
                    return;
                }
                // Fato is set to "ENT" again just before the order is handed to the dialogs.
                pedido.Fato = "ENT";
                // Comum.Prosseguir is a shared static flag that the following dialogs read after
                // closing. It is set to true only here, so a false left over from an earlier run
                // cannot cancel this one.
                Comum.Prosseguir = true;
                TortaVio.Pedidos.FmPedidosItens f1 = new TortaVio.Pedidos.FmPedidosItens(pedido);
                f1.ShowDialog();
                // Cancelling the items dialog moves focus to the exit button. Cancelling the later
                // dialogs returns focus to the generate button instead.
                if (Comum.Prosseguir == false)
                {
                    CmSair.Focus();
                    return;
                }
                // Calculo runs after the items dialog, so the totals reflect any changes made
                // there before the financial dialog opens.
                PedidoDAL.Calculo(pedido);
                TortaVio.Movimentacao.FmMVFinanceiro form2 = new TortaVio.Movimentacao.FmMVFinanceiro(pedido);
                form2.ShowDialog();
                if (Comum.Prosseguir == false)
                {
                    CmGerarPedido.Focus();
                    return;
                }
                TortaVio.Pedidos.FmPedidosFechamento form3 = new TortaVio.Pedidos.FmPedidosFechamento();
                // The closing dialog receives the order through its public field instead of its
                // constructor.
                form3.pedido = pedido;
                form3.ShowDialog();
                if (Comum.Prosseguir == false) { CmGerarPedido.Focus(); return; }
                // Before saving, weights and volume are truncated to four decimals and tax and
                // money totals to two, using the same multiply, truncate and divide pattern as the
                // items.
                pedido.PesoLiquido = (Decimal.Truncate(pedido.PesoLiquido * 10000)) / 10000;
                pedido.PesoBruto = (Decimal.Truncate(pedido.PesoBruto * 10000)) / 10000;
                pedido.Volume = (Decimal.Truncate(pedido.Volume * 10000)) / 10000;
                pedido.IPI = (Decimal.Truncate(pedido.IPI * 100)) / 100;
                pedido.ICMS = (Decimal.Truncate(pedido.ICMS * 100)) / 100;
                pedido.ICMR = (Decimal.Truncate(pedido.ICMR * 100)) / 100;
                pedido.ISS = (Decimal.Truncate(pedido.ISS * 100)) / 100;
                pedido.VrMercadoria = (Decimal.Truncate(pedido.VrMercadoria * 100)) / 100;
                pedido.VrServico = (Decimal.Truncate(pedido.VrServico * 100)) / 100;
                pedido.VrDespesaDentro = (Decimal.Truncate(pedido.VrDespesaDentro * 100)) / 100;
                pedido.Desconto = (Decimal.Truncate(pedido.Desconto * 100)) / 100;
                pedido.Valor = (Decimal.Truncate(pedido.Valor * 100)) / 100;
                // Editar returns error text, and an empty string means the save succeeded. erro is
                // replaced here, not appended to.
                erro = PedidoDAL.Editar(pedido);
                if (erro == "")
                {
                    string dt = "";
                    // The heading depends on Crud at this point. It was set to INCL at the start,
                    // and ALTE gets its own text.
                    if (pedido.Crud == "INCL") dt = "Pedido Gravado.\n";
                    if (pedido.Crud == "ALTE") dt = "Pedido Editado.\n";
                    dt = dt + "\nFato: " + pedido.Fato + " Pedido de Cliente";
                    dt = dt + "\nFilial: " + pedido.Filial.Codigo.Trim() + " " + pedido.Filial.Nome;
                    // The number shown is the Id the order holds after Editar returns.
                    dt = dt + "\nNúmero: " + pedido.Id.ToString();
                    dt = dt + "\nValor: " + pedido.Valor.ToString("N2");
                    dt = dt + "\nFornecedor: " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome;
                    MessageBox.Show(dt, "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(this.Name + " - Erros detectados na gravação.\n" + erro, "Erros", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Focus returns to the generate button after both success and failure, so another
                // order can be built from the same list.
                CmGerarPedido.Focus();
            }
            catch (Exception ex)
            {
                // Shows the form's Name and the exception message for any failure, including null
                // selections and empty lookup tables.
                MessageBox.Show(Name + " - Falha na gravação de pedido.\n " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Adds the display columns to GridProdutos, GridReposicao, GridFornecedores, GridPropostas
        /// and GridExtrato. Each call appends columns, so calling it twice would show every column
        /// twice.
        /// </summary>
        private void Montagem()
        {
            #region Programa

            // Dotted MappingName values such as "Produto.Codigo" bind to nested properties of the
            // row object. Columns appear in the order they are added.
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 100, AllowEditing = false });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Produto.Nome", HeaderText = "Nome", Width = 200, AllowEditing = false });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Produto.Unidade", HeaderText = "Und", Width = 50, AllowEditing = false });
            // N4 shows four decimals, N2 two and N0 none, all using the current culture's
            // separators.
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Disponivel", HeaderText = "Disponível", Width = 90, AllowEditing = false, Format = "N4"  });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Preco", HeaderText = "Preço", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "CurvaABC", HeaderText = "ABC", Width = 60, AllowEditing = false });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Minimo", HeaderText = "Mínimo", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "ARepor", HeaderText = "A Repor", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Excesso", HeaderText = "Excesso", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Giro", HeaderText = "Giro", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "AChegar", HeaderText = "A Chegar", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "ASair", HeaderText = "A Sair", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "GiroPrazo", HeaderText = "Prazo", Width = 70, AllowEditing = false, Format = "N0" });
            // Plain "N" uses the culture's default number of decimal places.
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Duracao", HeaderText = "Duração", Width = 70, AllowEditing = false, Format = "N" });
            GridProdutos.Columns.Add(new GridNumericColumn() { MappingName = "Saldo", HeaderText = "Saldo", Width = 90, AllowEditing = false, Format = "N2" });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "NomeCategoria", HeaderText = "Categoria", Width = 100, AllowEditing = false });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Produto.CodMarca", HeaderText = "Marca", Width = 100, AllowEditing = false });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Fornecedor.Nome", HeaderText = "Fornecedor", Width = 100, AllowEditing = false });
            GridProdutos.Columns.Add(new GridTextColumn() { MappingName = "Produto.NomeExtra", HeaderText = "Nome Extra", Width = 200, AllowEditing = false });

            // In the replenishment grid only Nome, Unidade, ARepor and Observacao are editable.
            // All other columns are read-only.
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 100, AllowEditing = false });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Produto.Nome", HeaderText = "Nome", Width = 200, AllowEditing = true });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Produto.NomeExtra", HeaderText = "Nome Extra", Width = 200, AllowEditing = false });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Produto.Unidade", HeaderText = "Und", Width = 50, AllowEditing = true });
            GridReposicao.Columns.Add(new GridNumericColumn() { MappingName = "Disponivel", HeaderText = "Disponível", Width = 90, AllowEditing = false, Format = "N4" });
            // ARepor is editable here and is the same property CmGerarPedido_Click reads to decide
            // which products become order items.
            GridReposicao.Columns.Add(new GridNumericColumn() { MappingName = "ARepor", HeaderText = "A Repor", Width = 90, AllowEditing = true, Format = "N2" });
            GridReposicao.Columns.Add(new GridNumericColumn() { MappingName = "AChegar", HeaderText = "A Chegar", Width = 90, AllowEditing = false, Format = "N2" });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Observacao", HeaderText = "Observação", Width = 300, AllowEditing = true });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Produto.CodMarca", HeaderText = "Marca", Width = 100, AllowEditing = false });
            GridReposicao.Columns.Add(new GridTextColumn() { MappingName = "Fornecedor.Nome", HeaderText = "Fornecedor", Width = 100, AllowEditing = false });

            //
            // GridFornecedores
            //
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "CodClifor", HeaderText = "Fornecedor", Width = 100, AllowEditing = false });
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "NomeClifor", HeaderText = "Nome", Width = 200, AllowEditing = false });
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "CodProdutoTerceiro", HeaderText = "Código no Fornecedor", Width = 200, AllowEditing = false });
            GridFornecedores.Columns.Add(new GridNumericColumn() { MappingName = "Proporcao", HeaderText = "Proporção", Width = 120, AllowEditing = false, Format = "N4" });
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "ContatoClifor", HeaderText = "Contato no Fornecedor", Width = 200, AllowEditing = false });
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "TelefoneClifor", HeaderText = "Telefone", Width = 150, AllowEditing = false });
            GridFornecedores.Columns.Add(new GridTextColumn() { MappingName = "CidadeClifor", HeaderText = "Cidade", Width = 150, AllowEditing = false });

            //
            // GridPropostas
            //
            GridPropostas.Columns.Add(new GridTextColumn() { MappingName = "CodFornecedor", HeaderText = "Fornecedor", Width = 100, AllowEditing = false });
            GridPropostas.Columns.Add(new GridTextColumn() { MappingName = "NomeFornecedor", HeaderText = "Nome", Width = 250, AllowEditing = false });
            GridPropostas.Columns.Add(new GridDateTimeColumn() { MappingName = "DataProposta", HeaderText = "Data", Width = 80, AllowEditing = false });
            GridPropostas.Columns.Add(new GridNumericColumn() { MappingName = "PrecoUnit", HeaderText = "Preço Unit", Width = 100, AllowEditing = false, Format = "N4" });
            GridPropostas.Columns.Add(new GridNumericColumn() { MappingName = "PrecoUnitFinal", HeaderText = "Preço Final", Width = 100, AllowEditing = false, Format = "N4" });
            GridPropostas.Columns.Add(new GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
            GridPropostas.Columns.Add(new GridNumericColumn() { MappingName = "PrazoEntrega", HeaderText = "Prazo", Width = 100, AllowEditing = false, Format = "N0" });
            GridPropostas.Columns.Add(new GridTextColumn() { MappingName = "NomeCPG", HeaderText = "Condição", Width = 250, AllowEditing = false });
            GridPropostas.Columns.Add(new GridTextColumn() { MappingName = "NomeExtraProduto", HeaderText = "Nome Extra", Width = 250, AllowEditing = false });

            //
            // GridExtrato
            //
            GridExtrato.Columns.Add(new GridTextColumn() { MappingName = "Nota", HeaderText = "Nota", Width = 125, AllowEditing = false });
            GridExtrato.Columns.Add(new GridDateTimeColumn() { MappingName = "Data", HeaderText = "Data", Width = 100, AllowEditing = false });
            GridExtrato.Columns.Add(new GridTextColumn() { MappingName = "Filial", HeaderText = "Filial", Width = 150, AllowEditing = false });
            GridExtrato.Columns.Add(new GridTextColumn() { MappingName = "Fornecedor", HeaderText = "Fornecedor", Width = 175, AllowEditing = false });
            GridExtrato.Columns.Add(new GridTextColumn() { MappingName = "Comprador", HeaderText = "Comprador", Width = 175, AllowEditing = false });
            GridExtrato.Columns.Add(new GridNumericColumn() { MappingName = "Quantidade", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
            GridExtrato.Columns.Add(new GridNumericColumn() { MappingName = "Unidade", HeaderText = "Und", Width = 80, AllowEditing = false});
            GridExtrato.Columns.Add(new GridNumericColumn() { MappingName = "Valor", HeaderText = "Valor", Width = 100, AllowEditing = false, Format = "N2" });
            GridExtrato.Columns.Add(new GridNumericColumn() { MappingName = "Peso", HeaderText = "Peso", Width = 100, AllowEditing = false, Format = "N2" });

            #endregion
        }


    }
}
