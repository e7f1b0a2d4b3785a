/*
 * Drives the orders panel screen against rows each test inserts under fixed numbers (orders 990001
 * to 990003, items 9900011 to 9900031) and the code TSTPNL. The constructor clears and then
 * inserts those rows, and Dispose clears them again through the same Remove script, so every test
 * starts from the same stock of 5 and the same three lines. Tests read a grid's bound list with
 * Linhas, find controls by name with Controle, and reach private handlers by name, either through
 * reflection or through Tela.Evento. Every class in the "Banco" collection runs one after another,
 * so these rows are not changed by a parallel test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Paineis;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>
    /// The orders panel: the open lines PedidoDAL.GetPainel reads, split by the screen into orders,
    /// backorders and quotes, and summed by product, against the database stand-in (a product,
    /// cost centre and two orders of their own). A backorder line cancelled there and reverted is a
    /// backorder line again when the stock does not cover it, even in an order made normal; the stock
    /// that covers it is less what the lines reverted before it as normal take.
    /// </summary>
    [Collection("Banco")]
    public class FmPainelPedidosTests : IDisposable
    {
        private const string Codigo = "TSTPNL";

        /// <summary>
        /// Child rows go before the rows they point at: taxes by item Seq, items, appointments,
        /// instalments, log and client rows, then the orders, then the product's branch row, the
        /// product and the cost centre. The constructor runs this script before inserting, so rows
        /// left by an interrupted run do not make the inserts collide. Order 990003 is not listed,
        /// so the test that creates it removes it itself.
        /// </summary>
        private const string Remove =
            "delete from PedidosItens where Pedido in (990001, 990002); delete from PedidosApontamentos where Pedido in (990001, 990002); " +
            "delete from PedidosParcelas where Pedido in (990001, 990002); delete from PedidosImpostos where Item in (9900011, 9900012, 9900013, 9900021); " +
            "delete from Logg where Tabela = 'Pedido' and Codigo = '990001'; delete from PedidosClifor where Pedido in (990001, 990002); " +
            "delete from Pedidos where Numero in (990001, 990002); delete from ProdutosFiliais where Produto = @Codigo; " +
            "delete from Produtos where Codigo = @Codigo; delete from CCustos where Codigo = @Codigo; ";

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup runs again before every test.
        /// </summary>
        public FmPainelPedidosTests()
        {
            // The instances are dropped at once, and only their constructors' effects are kept.
            new CadastrosBancoTests();
            // Each item's Valor is its quantity times the unit price of 10: 4 × 10 = 40, 3 × 10 =
            // 30 and 5 × 10 = 50. Order 990001's Valor of 70 is 40 + 30.
            new Generico();
            // Stock of 5; order 990001 asks 4 (normal) and 3 (backorder), quote 990002 asks 5.
            CadastrosBancoTests.Executa(Remove +
                "insert into CCustos (Codigo, Nome, Status, Filial, Limite) values (@Codigo, 'Painel', 'A', '01', 0); " +
                "insert into Produtos (Codigo, Nome, Natureza, Tipo, Saldo, PesoBruto) values (@Codigo, 'Produto do painel', 'M', 'P', 5, 0); " +
                "insert into ProdutosFiliais (Produto, Filial, Saldo) values (@Codigo, '01', 5); " +
                "insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, Valor, Desconto, " +
                "Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990001, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), @Codigo, '01', 70, 0, 0, 0, 0, 0, 1, 0), " +
                "(990002, 'C', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), @Codigo, '01', 50, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990001, '1', 0, 0), (990002, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, Valor, Tipo, Status, " +
                "QFaturada, PrecoUnit, PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, " +
                "VrNeutralizado, Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega) values " +
                "(9900011, 990001, 1, @Codigo, 'Produto do painel', 'UNID', 4, 4, 0, 0, 40, 'N', 'A', 0, 10, 10, 10, 10, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate()), " +
                "(9900012, 990001, 2, @Codigo, 'Produto do painel', 'UNID', 3, 3, 0, 0, 30, 'B', 'A', 0, 10, 10, 10, 10, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate()), " +
                "(9900021, 990002, 1, @Codigo, 'Produto do painel', 'UNID', 5, 5, 0, 0, 50, 'C', 'A', 0, 10, 10, 10, 10, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate())", Codigo);
        }

        /// <summary>
        /// Runs after each test, even a failed one, with the same script the constructor starts
        /// with.
        /// </summary>
        public void Dispose()
        {
            CadastrosBancoTests.Executa(Remove, Codigo);
            // Takes the same code that two of the tests hand to Tela.Produto.
            Tests.Telas.Tela.RemoveProduto(Codigo);
        }

        /// <summary>
        /// Because Find is called with true, it searches nested containers at any depth. Single
        /// throws if the name is missing or used twice, so a renamed control fails the test here.
        /// </summary>
        static T Controle<T>(Form fm, string nome) where T : Control => (T)fm.Controls.Find(nome, true).Single();

        /// <summary>
        /// Reads the list the grid is bound to, not the cells it draws. The cast throws if the grid
        /// is bound to anything other than a sequence of T.
        /// </summary>
        static IEnumerable<T> Linhas<T>(Form fm, string grid) => ((IEnumerable<T>)Controle<SfDataGrid>(fm, grid).DataSource);

        [Fact]
        public void Painel_SeparaPedidosBackordersEOrcamentos_EResumePorProduto()
        {
            using (FmPainelPedidos fm = new FmPainelPedidos())
            {
                // Show raises the form's Load event, which building the form alone does not.
                fm.Show();

                // One row per order, showing the worst state of its lines: 4 asked against 1
                // available (5 in stock less the 4 of open normal lines) is missing ("F").
                var pedidos = Linhas<PedidoPainelCab>(fm, "GridPedidos").Where(p => p.Id == 990001 || p.Id == 990002).ToList();
                // Only this test's orders are kept, since the table may hold others. The ids are
                // sorted so the check does not depend on the grid's row order.
                Assert.Equal(new[] { 990001, 990002 }, pedidos.Select(p => p.Id).OrderBy(x => x));
                Assert.Equal("F", pedidos.Single(p => p.Id == 990001).Atender);

                Assert.Equal(3, Linhas<PedidoPainel>(fm, "GridItens").Count(i => i.ItemCodProduto == Codigo));
                // Only the line saved with Tipo 'B' reaches the backorders grid.
                Assert.Equal(9900012, Linhas<PedidoPainel>(fm, "GridBackorders").Single(i => i.ItemCodProduto == Codigo).ItemId);
                Assert.Equal(9900021, Linhas<PedidoPainel>(fm, "GridOrcamentos").Single(i => i.ItemCodProduto == Codigo).ItemId);

                // The summary keeps only the ticked kinds of line: normal alone asks 4, normal and
                // backorder 7; what is asked beyond the stock of 5 is to buy.
                MethodInfo calcular = typeof(FmPainelPedidos).GetMethod("BtCalcularResumo_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                // The handler is private, so it is invoked with a null sender. At this point the
                // summary runs with the checkboxes in their default state.
                calcular.Invoke(fm, new object[] { null, EventArgs.Empty });
                PedidoItemResumo resumo = Linhas<PedidoItemResumo>(fm, "GridResumoProduto").Single(r => r.CodProduto == Codigo);
                // Only the normal line's 4 is counted, and 4 is within the stock of 5, so AComprar
                // is max(0, 4 − 5) = 0.
                Assert.Equal(4m, resumo.Solicitada);
                Assert.Equal(0m, resumo.AComprar);

                Controle<CheckBox>(fm, "CkBackOrder").Checked = true;
                calcular.Invoke(fm, new object[] { null, EventArgs.Empty });
                resumo = Linhas<PedidoItemResumo>(fm, "GridResumoProduto").Single(r => r.CodProduto == Codigo);
                Assert.Equal(7m, resumo.Solicitada);
                Assert.Equal(2m, resumo.AComprar);
            }
        }

        [Fact]
        public void Marcar_OTiqueDaGradeMarcaAsLinhasQueExpandirPromoverECancelarLeem()
        {
            using (FmPainelPedidos fm = new FmPainelPedidos())
            {
                fm.Show();
                // The same ticking is checked on the backorder grid and on the quote grid, each
                // with its own line.
                foreach (var (grade, id) in new[] { ("GridBackorders", 9900012), ("GridOrcamentos", 9900021) })
                {
                    // the user ticks the line's "*" box, the grid's only editable column
                    DataGridView linhas = Controle<SfDataGrid>(fm, grade).Controls.OfType<DataGridView>().Single();
                    // The bound object is kept so that, after the edit, its Marcado shows that the
                    // grid wrote the tick back to the data.
                    PedidoPainel linha = Linhas<PedidoPainel>(fm, grade).Single(i => i.ItemId == id);
                    // The row index is the line's position in the bound list, which assumes the
                    // grid shows the rows in list order.
                    linhas.CurrentCell = linhas.Rows[Linhas<PedidoPainel>(fm, grade).ToList().IndexOf(linha)].Cells[1];
                    // BeginEdit returns false when the cell is read-only, which fails with this
                    // message.
                    Assert.True(linhas.BeginEdit(true), grade + ": a caixa não aceita o tique");
                    ((IDataGridViewEditingCell)linhas.CurrentCell).EditingCellFormattedValue = true;
                    // Committing the edit is what pushes the ticked value into the bound object.
                    linhas.EndEdit();
                    // A ticked box is stored as "S".
                    Assert.Equal("S", linha.Marcado);
                }
            }
        }

        [Fact]
        public void Reverter_ReabreAsLinhasCanceladasNaAbaBackordersComoNormalEBackorderConformeOSaldo()
        {
            // order 990001 made a whole backorder, as the order screen saves one (its promotion, cancel and reversal save it again),
            // with a third line of 3 of the product; stock 7
            Tests.Telas.Tela.Produto(Codigo, "Produto do painel");
            // Both stock columns are raised to 7, so the promotion of the line of 4 fits and
            // leaves 7 − 4 = 3.
            CadastrosBancoTests.Executa("update Produtos set Saldo = 7 where Codigo = @Codigo; update ProdutosFiliais set Saldo = 7 where Produto = @Codigo", Codigo);
            // The third line makes two backorder lines of 3, which need 6 against the 3 left, so
            // neither can be covered in full.
            CadastrosBancoTests.Executa("insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, Valor, Tipo, Status, " +
                "QFaturada, PrecoUnit, PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, " +
                "VrNeutralizado, Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega) values " +
                "(9900013, 990001, 3, @Codigo, 'Produto do painel', 'UNID', 3, 3, 0, 0, 30, 'B', 'A', 0, 10, 10, 10, 10, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate()); " +
                "update Pedidos set Tipo = 'B', Natureza = '01', Operacao = 'VENDA', CPG = '3060', Transportadora = '0000', Valor = 100, " +
                "Destinacao = 'R', Origem = 'LOJ', CiFob = '9' where Numero = 990001; update PedidosClifor set Vendedor = '01' where Pedido = 990001; " +
                "update PedidosItens set Tipo = 'B', Vendedor = '01', CFOP = '5102', FormaEntrega = 'BALCAO' where Pedido = 990001; " +
                "insert into PedidosParcelas (Pedido, Parcela, DataVenc, Valor, Situacao, Especie, Carteira, Natureza, DescIncond, XComissao, TaxaPermanencia, " +
                "DiasPermanencia, TaxaAdminist, VrVariacao, FormaReajuste, Indice, VrIndexado, VrDespesas, PercMulta) values " +
                "(990001, 1, getdate(), 100, 'A', '01', '000', '01', 0, 1, 0, 0, 0, 0, 'NN', '', 0, 0, 0)", Codigo);
            using (FmPainelPedidos fm = new FmPainelPedidos())
            {
                Tests.Telas.Tela.Abre(fm, () =>
                {
                    // on the Backorders tab the line of 4 is promoted (stock 7), which makes the order normal,
                    // and the two lines of 3, together no longer covered (3 left), are cancelled
                    Controle<TabControl>(fm, "Tab").SelectedTab = Controle<TabPage>(fm, "AbaBackorder");
                    // Marcado is set on the bound object directly; ticking through the grid is
                    // covered by the Marcar test.
                    Linhas<PedidoPainel>(fm, "GridBackorders").Single(i => i.ItemId == 9900011).Marcado = "S";
                    Tests.Telas.Tela.Evento(fm, "CmPromoverBackorder_Click");
                    // The lines marked below are the ones GridBackorders lists after this call.
                    Tests.Telas.Tela.Evento(fm, "CmReciclar_Click");
                    foreach (PedidoPainel linha in Linhas<PedidoPainel>(fm, "GridBackorders").Where(i => i.PedidoId == 990001)) linha.Marcado = "S";
                    Tests.Telas.Tela.Evento(fm, "BtCancelarBackorder_Click");
                    Controle<TabControl>(fm, "Tab").SelectedTab = Controle<TabPage>(fm, "AbaPedidos");
                    // The selected row is the order BtReverter_Click acts on.
                    Controle<SfDataGrid>(fm, "GridPedidos").SelectedItem = Linhas<PedidoPainelCab>(fm, "GridPedidos").Single(p => p.Id == 990001);
                    Tests.Telas.Tela.Evento(fm, "BtReverter_Click");
                    // Exactly one reversal dialog must be open, or Single throws.
                    Form reversao = Application.OpenForms.OfType<global::TortaVio.Pedidos.FmPedidosReversao>().Single();
                    // The trailing space keeps an order such as 9900010 from matching.
                    Assert.StartsWith("Pedido 990001 ", Controle<Label>(reversao, "CmPedido").Text);
                    Tests.Telas.Tela.Evento(reversao, "BtConfirmar_Click");
                    Tests.Telas.Tela.Evento(fm, "CmReciclar_Click");
                }, "Pedido 990001 reaberto");
                // the first reverted line takes the 3 left and is normal, the second is listed again as a backorder line,
                // not as a quote nor as a normal line of the normal order
                Assert.Equal("N", CadastrosBancoTests.Consulta("select Tipo from PedidosItens where Seq = 9900012", Codigo));
                // Only the second reverted line is listed as a backorder line of 990001.
                Assert.Equal(new[] { 9900013 }, Linhas<PedidoPainel>(fm, "GridBackorders").Where(i => i.PedidoId == 990001).Select(i => i.ItemId));
            }
        }

        [Fact]
        public void PromoverOrcamentos_UmBloqueadoPorCreditoAindaGravaOPedidoDosPromovidosAntes()
        {
            // quote 990002 (paid at sight) and quote 990003 with an instalment of 20000 in 30 days, beyond client 1's limit of 10000
            Tests.Telas.Tela.Produto(Codigo, "Produto do painel");
            // 990003 is removed first, since Remove does not cover it. It is then copied from
            // 990002 through insert ... select, so it shares its Tipo 'C', dates, cost centre and
            // branch, but carries a Valor of 20000.
            CadastrosBancoTests.Executa("delete from PedidosParcelas where Pedido = 990003; delete from PedidosItens where Pedido = 990003; " +
                "delete from PedidosClifor where Pedido = 990003; delete from Pedidos where Numero = 990003; " +
                "update Pedidos set Natureza = '01', Operacao = 'VENDA', CPG = 'AVDIN', Transportadora = '0000', Destinacao = 'R', Origem = 'LOJ', CiFob = '9' " +
                "where Numero = 990002; update PedidosClifor set Vendedor = '01' where Pedido = 990002; " +
                "update PedidosItens set Vendedor = '01', CFOP = '5102', FormaEntrega = 'BALCAO' where Pedido = 990002; " +
                "insert into PedidosParcelas (Pedido, Parcela, DataVenc, Valor, Situacao, Especie, Carteira, Natureza, DescIncond, XComissao, TaxaPermanencia, " +
                "DiasPermanencia, TaxaAdminist, VrVariacao, FormaReajuste, Indice, VrIndexado, VrDespesas, PercMulta) values " +
                "(990002, 1, getdate(), 50, 'A', '01', '000', '01', 0, 1, 0, 0, 0, 0, 'NN', '', 0, 0, 0), " +
                "(990003, 1, dateadd(day, 30, getdate()), 20000, 'A', '01', '000', '01', 0, 1, 0, 0, 0, 0, 'NN', '', 0, 0, 0); " +
                "insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, Valor, Desconto, " +
                "Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) select 990003, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, " +
                "DataPrevEntrega, CCusto, Filial, 20000, 0, 0, 0, 0, 0, 1, 0 from Pedidos where Numero = 990002; " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990003, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, Valor, Tipo, Status, " +
                "QFaturada, PrecoUnit, PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, " +
                "VrNeutralizado, Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega) values " +
                "(9900031, 990003, 1, @Codigo, 'Produto do painel', 'UNID', 1, 1, 0, 0, 20000, 'C', 'A', 0, 10, 10, 10, 10, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate())", Codigo);
            // The finally block removes 990003 even when an assertion fails, because Dispose
            // leaves it in place.
            try
            {
                using (FmPainelPedidos fm = new FmPainelPedidos())
                    Tests.Telas.Tela.Abre(fm, () =>
                    {
                        Controle<TabControl>(fm, "Tab").SelectedTab = Controle<TabPage>(fm, "AbaOrcamento");
                        // Both quotes, 990002 and 990003, are marked so that a single promotion
                        // handles them together.
                        foreach (PedidoPainel linha in Linhas<PedidoPainel>(fm, "GridOrcamentos").Where(i => i.PedidoId >= 990002)) linha.Marcado = "S";
                        Tests.Telas.Tela.Evento(fm, "CmPromoverOrcamento_Click");
                    }, "Cliente bloqueado por limite");
                // the line of 990002 was promoted and its order saved with it; 990003 stays a quote
                string tipo = (string)CadastrosBancoTests.Consulta("select Tipo from PedidosItens where Seq = 9900021", Codigo);
                // The promoted line is no longer a quote, whichever type it took.
                Assert.NotEqual("C", tipo);
                // The order header was saved with the same type as its promoted line.
                Assert.Equal(tipo, CadastrosBancoTests.Consulta("select Tipo from Pedidos where Numero = 990002", Codigo));
                // The quote refused for credit keeps its quote type.
                Assert.Equal("C", CadastrosBancoTests.Consulta("select Tipo from Pedidos where Numero = 990003", Codigo));
            }
            finally
            {
                // Child rows are removed before the order row itself.
                CadastrosBancoTests.Executa("delete from PedidosParcelas where Pedido = 990003; delete from PedidosItens where Pedido = 990003; " +
                    "delete from PedidosApontamentos where Pedido = 990003; delete from PedidosClifor where Pedido = 990003; delete from Pedidos where Numero = 990003", Codigo);
            }
        }

        [Fact]
        public void Emitir_ImprimeOPedidoEscolhidoNoModeloEscolhido()
        {
            // the FastReport stand-in's window shows what was printed
            string relatorio = null;
            // A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
            // the print flow waits inside the screen.
            var relogio = new System.Windows.Forms.Timer { Interval = 100 };
            relogio.Tick += (s, e) =>
            {
                // The first visible window whose title begins with "Relatório" is taken as the
                // report window.
                Form janela = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text.StartsWith("Relatório"));
                // Polling goes on every 100 ms until that window appears.
                if (janela == null) return;
                // The printed text is read from the window's first control.
                relatorio = janela.Controls[0].Text;
                // Closing the window lets the printing call return to the dialog.
                janela.Close();
            };
            relogio.Start();
            // The timer is stopped even if the test fails, so it does not go on ticking into later
            // tests.
            try
            {
                using (FmPainelPedidos fm = new FmPainelPedidos())
                    Tests.Telas.Tela.Abre(fm, () =>
                    {
                        // The selected order is the one CmEmissao_Click prints.
                        Controle<SfDataGrid>(fm, "GridPedidos").SelectedItem = Linhas<PedidoPainelCab>(fm, "GridPedidos").Single(p => p.Id == 990001);
                        Tests.Telas.Tela.Evento(fm, "CmEmissao_Click");
                        // The model picker must be open exactly once.
                        Form selecao = Application.OpenForms.OfType<global::TortaVio.Configuracao.FmModelunsSelecao>().Single();
                        ((ComboBox)selecao.GetType().GetField("CbModelo", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(selecao)).SelectedIndex = 0;
                        // The first model in the list is used, as selected above.
                        Tests.Telas.Tela.Evento(selecao, "BtImprimir_Click");
                        // the dialog closes once the order is printed
                        Assert.True(selecao.IsDisposed);
                    });
            }
            finally
            {
                relogio.Stop();
            }
            // This is checked after the screen has closed. If the report window was never seen,
            // relatorio is still null and the assertion fails.
            Assert.Contains("Numero: 990001", relatorio);
        }
    }
}
