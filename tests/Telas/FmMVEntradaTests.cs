/*
 * Tests that drive the incoming note screen (FmMVEntrada) against the shared test database, each
 * with its own fixture products and, in one case, a purchase order inserted by raw SQL. Each test
 * opens the form through Tela.Abre with the texts the run is expected to bring up, and answers
 * each wizard step by its form name through a dictionary of handlers. It then reads back the
 * recorded rows and removes its fixtures in finally. Entrada fills the header and starts the
 * wizard, and the item answers come from FmMVItensTests.Respostas. The "Banco" collection keeps
 * these tests from running in parallel with the other database tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The incoming note screen shows a saved note, with its item, when opened on its id, and records
    /// a new entry of the items typed in its items step.
    /// </summary>
    [Collection("Banco")]
    public class FmMVEntradaTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Tela.Prepara runs before every test.
        /// </summary>
        public FmMVEntradaTests() => Tela.Prepara();

        [Fact]
        public void Id_MostraANotaEOsItens()
        {
            var produto = Tela.Produto("TSTN02", "Produto da entrada");
            // A saved note of fact ENT holding the product as its single item.
            var nota = FmMVSaidaTests.Nota("ENT", produto);
            try
            {
                using var fm = new FmMVEntrada(nota.Seq);
                // The note given to the constructor is only loaded when CmId_Leave fires, so the
                // assertions below depend on this event.
                Tela.Abre(fm, () => Tela.Evento(fm, "CmId_Leave"));
                Assert.Equal(nota.Numero.ToString(), Tela.Controle<TextBox>(fm, "CmNumeracao").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                // Single also checks that the grid holds exactly one record.
                Assert.Equal("Produto da entrada", ((MVItem)itens.View.Records.Single().Data).Nome);
                fm.Close();
            }
            finally
            {
                // The note goes before the product it uses as its item.
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A new entry of client 1 or the supplier given (number 990601, cost centre 01) closed with Avançar.</summary>
        static void Entrada(FmMVEntrada fm, Dictionary<string, Action<Form>> respostas, string fornecedor = "1")
        {
            // The number 990601 is also what SemItens_VoltaAosItens queries to prove nothing was
            // recorded.
            Tela.Controle<TextBox>(fm, "CmNumeracao").Text = "990601";
            Tela.Controle<TextBox>(fm, "CmAgente").Text = fornecedor;
            Tela.Controle<TextBox>(fm, "TbCCusto").Text = "01";
            // Avançar is cmEditar_Click; every step the wizard opens from here is answered by the
            // handler under its form name in respostas.
            Tela.Dialogos(() => Tela.Evento(fm, "cmEditar_Click"), respostas);
        }

        [Fact]
        public void Nova_DoisItensDigitados_EntradaGravadaComOEstoque()
        {
            var agua = Tela.Produto("TSTN11", "Agua da entrada");
            var suco = Tela.Produto("TSTN12", "Suco da entrada");
            try
            {
                using var fm = new FmMVEntrada();
                // Two items at price 2: 10 × 2 + 6 × 2 = 32, the value checked below.
                Tela.Abre(fm, () => Entrada(fm, FmMVItensTests.Respostas(agua.Codigo, "10", suco.Codigo, "6")), "Id da Nota");
                // The recorded note is found through its product, since its Seq is not known to
                // the test.
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN11");
                Assert.Equal(("ENT", 990601, 32m), (gravada.Fato, gravada.Numero, gravada.Valor));
                Assert.Equal(new[] { "TSTN11", "TSTN12" }, gravada.Itens.Select(i => i.Produto.Codigo).OrderBy(c => c));
                // the carrier the closing step read from its register
                Assert.Equal("Sem transportadora", gravada.Transportadora.Nome);
                // Each available balance equals the quantity entered, so the entry alone made up
                // the stock of the new products.
                Assert.Equal((10m, 6m), (global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN11", "01", "01"),
                    global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN12", "01", "01")));
                // the seeded ICMS of a purchase (18 %) is a credit, which the average cost leaves out: 2,00 - 0,36
                Assert.All(gravada.Itens, i => Assert.Equal(("C", i.Valor * 0.18m), i.Impostos.Where(t => t.CodImposto.Trim() == "ICMS").Select(t => (t.FlagCredDeb, t.Valor)).Single()));
                Assert.Equal(1.64m, Convert.ToDecimal(CadastrosBancoTests.Consulta("select CustoMedio from Produtos where Codigo = @Codigo", "TSTN11")));
                fm.Close();
            }
            finally
            {
                // Looked up again here because an assertion may have failed before the local was
                // reached; null means nothing was recorded.
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN11");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
            }
        }

        /// <summary>An entry that serves a purchase order (its instalment kept) is recorded with the payment condition chosen on the screen.</summary>
        [Fact]
        public void AtendendoPedido_GravaACondicaoDePagamentoEscolhida()
        {
            var agua = Tela.Produto("TSTN13", "Agua do pedido de compra");
            // Child rows go first and the order row last; the same script clears leftovers before
            // the insert and cleans up in finally.
            const string remove = "delete from PedidosParcelas where Pedido = 990611; delete from PedidosItens where Pedido = 990611; " +
                "delete from PedidosApontamentos where Pedido = 990611; delete from PedidosClifor where Pedido = 990611; delete from Pedidos where Numero = 990611";
            // Order 990611 has condition AVDIN and one item of 3 × 2 = 6 with one instalment of 6
            // due in 30 days. The test then picks a different condition on screen.
            CadastrosBancoTests.Executa(remove + "; insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "Natureza, Operacao, CPG, Transportadora, CiFob, NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990611, 'N', 'A', 'ENT', 'S', getdate(), getdate(), getdate(), '01', '01', '01', 'COMPRA', 'AVDIN', '0000', '9', 0, 6, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega, Vendedor) values (990611, '1', 0, 0, '01'); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status, Vendedor, CFOP, CodAlternativo) values " +
                "(9906111, 990611, 1, 'TSTN13', 'Agua', 'UNID', 3, 3, 0, 0, 0, 2, 2, 2, 2, 6, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate(), 'N', 'A', '01', '1102', 'TSTN13'); " +
                "insert into PedidosParcelas (Pedido, Parcela, DataVenc, Valor, Situacao, Especie, Carteira, Natureza, DescIncond, XComissao, TaxaPermanencia, " +
                "DiasPermanencia, TaxaAdminist, VrVariacao, FormaReajuste, Indice, VrIndexado, VrDespesas, PercMulta) values " +
                "(990611, 1, dateadd(day, 30, getdate()), 6, 'A', '01', '000', '01', 0, 1, 0, 0, 0, 0, 'NN', '', 0, 0, 0)", "");
            try
            {
                using var fm = new FmMVEntrada();
                Tela.Abre(fm, () =>
                {
                    // The condition is chosen before the order is typed, so the check below shows
                    // that the screen's choice is kept rather than the order's AVDIN.
                    Tela.Controle<ComboBox>(fm, "CmCPGInicial").SelectedValue = "3060";
                    Tela.Controle<TextBox>(fm, "CmPedido").Text = "990611";
                    // Leaving the order field opens the FmMVPedidos dialog, which is confirmed to
                    // bring the order in.
                    Tela.Dialogos(() => Tela.Evento(fm, "CmPedido_Leave"), new() { ["FmMVPedidos"] = d => Tela.Evento(d, "BtConfirmar_Click") });
                    // The items step types nothing and only advances; the note's item comes from
                    // the order.
                    Entrada(fm, FmMVItensTests.Respostas(d => { }));
                }, "Id da Nota");
                // max(SeqNota) takes the latest note that holds the product.
                Assert.Equal("3060", CadastrosBancoTests.Consulta("select CPG from MV where Seq = (select max(SeqNota) from MVItens where Produto = @Codigo)", agua.Codigo));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto(agua.Codigo);
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                CadastrosBancoTests.Executa(remove, "");
                Tela.RemoveProduto(agua.Codigo);
            }
        }

        /// <summary>Avançar with no item says so and goes back to the items step (where Voltar gives up the entry).</summary>
        [Fact]
        public void SemItens_VoltaAosItens()
        {
            // Counts how many times the items step opens.
            int vezes = 0;
            using var fm = new FmMVEntrada();
            // The first opening presses Avançar with no item; the second presses Voltar to give
            // up.
            Tela.Abre(fm, () => Entrada(fm, new()
            {
                ["FmMVItens"] = d => Tela.Evento(d, ++vezes == 1 ? "CmAvancar_Click" : "CmVoltar_Click"),
            }), "Nota sem itens.");
            // Two openings show that the refused Avançar led back to the items step.
            Assert.Equal(2, vezes);
            // Null shows that no note with number 990601 was recorded.
            Assert.Null(CadastrosBancoTests.Consulta("select Seq from MV where Numero = 990601", ""));
            fm.Close();
        }

        /// <summary>Avançar with no supplier is refused at the header: the items step does not open.</summary>
        [Fact]
        public void SemFornecedor_RecusadaNoCabecalho()
        {
            int vezes = 0;
            using var fm = new FmMVEntrada();
            // The empty string is the supplier code, so the header holds no supplier.
            Tela.Abre(fm, () => Entrada(fm, new() { ["FmMVItens"] = d => { vezes++; Tela.Evento(d, "CmVoltar_Click"); } }, ""),
                "Clifor inválida. ENT");
            // Zero openings show that the refusal happened before the items step.
            Assert.Equal(0, vezes);
            fm.Close();
        }

        /// <summary>
        /// An entry whose item names a lot not registered fails the last check, goes back to its items
        /// and, with the item's lot mended there, is recorded.
        /// </summary>
        [Fact]
        public void UltimaConsistenciaFalha_VoltaAosItensEGrava()
        {
            var produto = Tela.ProdutoComLotes("TSTE37", "Cola da entrada");
            // vezes counts openings of the items step, and financeiro counts openings of the
            // instalments step.
            int vezes = 0, financeiro = 0;
            var respostas = FmMVItensTests.Respostas(d =>
            {
                vezes++;
                FmMVItensTests.Item(d, 1, produto.Codigo, "3", "2");
            });
            // LX, which has no register, is given on the first pass, and L1 on the return after
            // the failed check.
            respostas["FmMVLotesEntrada"] = d =>
            {
                var lotes = Tela.Controle<DataGridView>(d, "GridLotes");
                lotes.Rows.Clear();
                // Rows.Clear first, so a second pass replaces the lot instead of adding a second
                // row.
                lotes.Rows.Add(vezes == 1 ? "LX" : "L1", "01/12/2026", "01/12/2027", "3");
                Tela.Evento(d, "BtConfirmar_Click");
            };
            // The plain Avançar handler is kept so the wrapper below can still call it.
            var avancar = respostas["FmMVFinanceiro"];
            respostas["FmMVFinanceiro"] = d =>
            {
                // a wizard that never went back to its items could only end with lot LX registered
                if (++financeiro > vezes) Tela.Lote(produto.Codigo, "LX");
                avancar(d);
            };
            try
            {
                using var fm = new FmMVEntrada();
                // The failed last check is expected first, and the recorded note after it.
                Tela.Abre(fm, () => Entrada(fm, respostas), "Erro detectado na montagem", "Id da Nota");
                // Two openings of the items step: the first pass and the return after the failed
                // check.
                Assert.Equal(2, vezes);
                // Only the mended lot L1 reaches MVLotes.
                Assert.Equal("L1", CadastrosBancoTests.Consulta("select Lote from MVLotes where Produto = @Codigo", produto.Codigo));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto(produto.Codigo);
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                // The product's lots are removed before the product itself.
                Tela.RemoveLotes(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
