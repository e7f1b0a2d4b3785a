/*
 * Drives the outgoing note screen FmMVSaida against the shared test database. Each test creates
 * its own products, notes or order rows and removes them in a finally block, so later tests in the
 * "Banco" collection start clean. Nota builds a one-item note and saves it through MVMVServico,
 * and Remove deletes it together with its MVClifor row. NotaDoProduto finds a note the screen
 * recorded by the highest SeqNota holding a product. Venda fills the header in the order of the
 * screen's Leave handlers and clicks Gravar, passing a dictionary that answers each dialog that
 * opens by its form name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Tests.Database;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The outgoing note screen shows a saved note, with its item, when opened on its id, and records
    /// a new note of the items typed in its items step.
    /// </summary>
    [Collection("Banco")]
    public class FmMVSaidaTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so Tela.Prepara runs before each one.
        /// </summary>
        public FmMVSaidaTests() => Tela.Prepara();

        /// <summary>A note of the test's own: one item of the product, saved through the note service
        /// (after the test's own changes, when it gives them).</summary>
        internal static MV Nota(string fato, Produto produto, System.Action<MV> ajuste = null)
        {
            // Worked values: 3 units at 2 make an item of 6, and Valor and VrMercadoria are set to
            // that same 6 so the header and the item agree. Fato drives the other choices: "SAI"
            // gives operation VENDA and CFOP 5102, and any other fact gives COMPRA and 1102.
            var nota = new MV { Fato = fato, FlagEmissao = fato == "SAI" ? "P" : "T", Valor = 6m, VrMercadoria = 6m };
            nota.Filial.Codigo = "01";
            nota.Serie.Codigo = "1";
            nota.Agente.Codigo = "1";
            nota.Vendedor.Codigo = "01";
            nota.Operacao.Id = fato == "SAI" ? "VENDA" : "COMPRA";
            nota.Natureza.Id = "01";
            nota.CodCCusto = "01";
            nota.Transportadora.Nome = "Sem transportadora";
            nota.Transportadora.Variante.Logradouro = "Rua das Flores";
            nota.Transportadora.CNPJ = "11222333000181";
            var item = new MVItem { Item = 1, Nome = produto.Nome, Quantidade = 3, QuantidadeReal = 3, VrUnit = 2m, Valor = 6m };
            item.Produto.Codigo = produto.Codigo;
            item.CodSecundario = produto.Codigo;
            item.CodVendedor = "01";
            item.CFOP.Codigo = fato == "SAI" ? "5102" : "1102";
            nota.Itens.Add(item);
            // ajuste runs after the item is added and before the save, so a test can change the
            // item (lots, order line) or the header (seller) and have those changes recorded.
            ajuste?.Invoke(nota);
            var servico = new MVMVServico();
            // ExibeErros is the assertion message, so a rejected Inclui shows the service's
            // errors. The same note object is returned, and later queries and Remove read its Seq
            // from it.
            Assert.True(servico.Inclui(nota), servico.ExibeErros());
            return nota;
        }

        internal static void Remove(MV nota)
        {
            // Deletion goes through the service rather than SQL, so whatever the service reverses
            // on delete still runs; the order-quantity test below depends on this.
            new MVMVServico().Excluir(nota);
            // the note's partner row, which deleting the note keeps
            CadastrosBancoTests.Executa("delete from MVClifor where SeqNota = @Codigo", nota.Seq.ToString());
        }

        [Fact]
        public void Id_MostraANotaEOsItens()
        {
            var produto = Tela.Produto("TSTN01", "Produto da saida");
            var nota = Nota("SAI", produto);
            try
            {
                // Passing the saved Seq to the constructor opens that note rather than a blank
                // one.
                using var fm = new FmMVSaida(nota.Seq);
                // Tela.Abre receives the work to do while the form is open; here that is the
                // CmNota_Leave handler, which must run before CmNumero and the items grid hold the
                // note.
                Tela.Abre(fm, () => Tela.Evento(fm, "CmNota_Leave"));
                Assert.Equal(nota.Numero.ToString(), Tela.Controle<TextBox>(fm, "CmNumero").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                // Single fails unless the grid holds exactly one record, the one item that Nota
                // saved.
                Assert.Equal("Produto da saida", ((MVItem)itens.View.Records.Single().Data).Nome);
                fm.Close();
            }
            finally
            {
                // The note is removed first, then the product its item names.
                Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void AtenderAoPedido_ComAsOpcoesPadrao_TrazAsDuasMercadoriasDoPedido()
        {
            var agua = Tela.Produto("TSTA01", "Agua do pedido atendido");
            var suco = Tela.Produto("TSTA02", "Suco do pedido atendido");
            // Items and partner rows are deleted before the order row. The script also runs before
            // the inserts, so rows left by an earlier failed run cannot clash with the fixed order
            // number 990411.
            const string remove = "delete from PedidosItens where Pedido = 990411; delete from PedidosClifor where Pedido = 990411; delete from Pedidos where Numero = 990411";
            // Two open lines: 3 of TSTA01 at 2 (6) and 2 of TSTA02 at 2 (4), which together match
            // the order Valor of 10. QFaturada is 0, so nothing is billed yet. The query has no
            // @Codigo, so the parameter is empty.
            CadastrosBancoTests.Executa(remove + "; insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990411, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 10, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990411, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9904111, 990411, 1, 'TSTA01', 'Agua', 'UNID', 3, 3, 0, 0, 0, 2, 2, 2, 2, 6, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate(), 'N', 'A'), " +
                "(9904112, 990411, 2, 'TSTA02', 'Suco', 'UNID', 2, 2, 0, 0, 0, 2, 2, 2, 2, 4, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate(), 'N', 'A')", "");
            try
            {
                using var fm = new FmMVSaida();
                // the order's dialog confirmed as it opens, with its options untouched
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmPedido").Text = "990411";
                    // Tela.Dialogos runs the Leave handler and answers the dialogs by form name.
                    // FmMVPedidos is confirmed at once, with its options unchanged, which is the
                    // default case this test names.
                    Tela.Dialogos(() => Tela.Evento(fm, "CmPedido_Leave"), new() { ["FmMVPedidos"] = d => Tela.Evento(d, "BtConfirmar_Click") });
                });
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync").View.Records.Select(r => ((MVItem)r.Data).Produto.Codigo);
                // The grid's row order is not fixed, so the product codes are sorted before they
                // are compared.
                Assert.Equal(new[] { "TSTA01", "TSTA02" }, itens.OrderBy(c => c));
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa(remove, "");
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
            }
        }

        /// <summary>The note last recorded with the product, read through the note service.</summary>
        internal static MV NotaDoProduto(string produto)
        {
            // max over SeqNota picks the highest note number holding an item of the product.
            object seq = CadastrosBancoTests.Consulta("select max(SeqNota) from MVItens where Produto = @Codigo", produto);
            // Any result that is not an int, such as when no item has the product, gives null; the
            // finally blocks test for that null.
            return seq is int id ? new MVMVServico().Le(id) : null;
        }

        /// <summary>A new sale to client 1 (nature 01, cost centre 01) closed with Gravar.</summary>
        internal static void Venda(FmMVSaida fm, Dictionary<string, Action<Form>> respostas)
        {
            // Each typed field is followed by its Leave event, as when a user tabs out. CmNatureza
            // and TbCCusto get no Leave here.
            Tela.Controle<ComboBox>(fm, "CmOperacao").SelectedValue = "VENDA";
            Tela.Evento(fm, "CmOperacao_Leave");
            Tela.Controle<ComboBox>(fm, "CmNatureza").SelectedValue = "01";
            Tela.Controle<TextBox>(fm, "CmAgente").Text = "1";
            Tela.Evento(fm, "CmAgente_Leave");
            Tela.Controle<TextBox>(fm, "TbCCusto").Text = "01";
            // Gravar opens the item step and any other dialogs, and respostas answers them.
            Tela.Dialogos(() => Tela.Evento(fm, "CmGravar_Click"), respostas);
        }

        [Fact]
        public void Nova_DoisItensDigitados_NotaGravadaComOEstoqueBaixado()
        {
            var agua = Tela.Produto("TSTN09", "Agua da saida");
            var suco = Tela.Produto("TSTN10", "Suco da saida");
            using var fm = new FmMVSaida();
            try
            {
                // The answers type two items, 3 of TSTN09 and 1 of TSTN10. As in the other saving
                // tests, Tela.Abre also receives a text, here "Última Nota".
                Tela.Abre(fm, () => Venda(fm, FmMVItensTests.Respostas(agua.Codigo, "3", suco.Codigo, "1")), "Última Nota");
                var gravada = NotaDoProduto("TSTN09");
                // 8 is the value the two typed items add up to, recorded as a sale.
                Assert.Equal(("SAI", 8m), (gravada.Fato, gravada.Valor));
                Assert.Equal(new[] { "TSTN09", "TSTN10" }, gravada.Itens.Select(i => i.Produto.Codigo).OrderBy(c => c));
                // Products fresh from Tela.Produto end at minus the quantity sold, so the sale
                // lowered their stock by 3 and by 1.
                Assert.Equal((-3m, -1m), (global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN09", "01", "01"),
                    global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN10", "01", "01")));
                fm.Close();
            }
            finally
            {
                // The note is looked up again because the try may have failed before it was read;
                // the lookup is null when the screen saved nothing.
                var gravada = NotaDoProduto("TSTN09");
                if (gravada != null) Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
            }
        }

        /// <summary>After an entry of 3 in lots L1 (2) and L2 (1), a sale of 2 from L1 is recorded and leaves each lot its balance.</summary>
        [Fact]
        public void Nova_UmLoteDoProduto_NotaGravadaComOSaldoDosLotes()
        {
            var produto = Tela.ProdutoComLotes("TSTL37", "Cola da saida");
            // The entry note takes the COMPRA path. Its item is marked as lot-controlled, and its
            // 3 units are split into L1 (2) and L2 (1), both tied to item 1 by SeqItem.
            var entrada = Nota("ENT", produto, n =>
            {
                n.Itens[0].Produto.Lote = "S";
                n.Itens[0].Lotes = new List<MVLote> { new MVLote { CodLote = "L1", Quantidade = 2, SeqItem = 1 }, new MVLote { CodLote = "L2", Quantidade = 1, SeqItem = 1 } };
            });
            using var fm = new FmMVSaida();
            try
            {
                var respostas = FmMVItensTests.Respostas(d => FmMVItensTests.Item(d, 1, produto.Codigo, "2", "2"));
                // The lot dialog gets one row taking 2 from L1 and is then confirmed, so the sale
                // draws only on L1.
                respostas["FmMVLotesSaida"] = d =>
                {
                    Tela.Controle<DataGridView>(d, "GridLotes").Rows.Add("L1", "2");
                    Tela.Evento(d, "BtConfirmar_Click");
                };
                Tela.Abre(fm, () => Venda(fm, respostas), "Última Nota");
                Assert.Equal("SAI", NotaDoProduto(produto.Codigo).Fato);
                // L1 goes from 2 to 2 - 2 = 0, and L2 keeps its 1.
                Assert.Equal((0m, 1m), ((decimal)CadastrosBancoTests.Consulta("select Saldo from ProdutosLotes where Lote = 'L1' and Produto = @Codigo", produto.Codigo),
                    (decimal)CadastrosBancoTests.Consulta("select Saldo from ProdutosLotes where Lote = 'L2' and Produto = @Codigo", produto.Codigo)));
                fm.Close();
            }
            finally
            {
                var venda = NotaDoProduto(produto.Codigo);
                // If the sale was never saved, the highest note holding the product is the entry
                // note itself; the Seq check stops it being removed twice.
                if (venda != null && venda.Seq != entrada.Seq) Remove(venda);
                Remove(entrada);
                Tela.RemoveLotes(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }


        /// <summary>A tax whose reduction adds to the note (1.50 on an item of 6.00) is in the note's value.</summary>
        [Fact]
        public void CalculoFinal_ReducaoDeImpostoSomada_EntraNoValorDaNota()
        {
            var nota = new MV { Fato = "SAI" };
            var item = new MVItem { Item = 1, Quantidade = 3, VrUnit = 2m };
            item.Impostos.Add(new MVImposto { CodImposto = "ICMS", FlagSomaRed = "+", VrRedImposto = 1.5m });
            nota.Itens.Add(item);
            // Runs the final calculation in memory; no screen is opened. The item gives 3 × 2 = 6,
            // and the ICMS reduction of 1.5 flagged "+" is added, giving 7.5.
            global::Persistencia.Cadastro.MVDAL.CalculoFinal(nota);
            Assert.Equal(7.5m, nota.Valor);
        }

        /// <summary>A sale by seller 0000 to a client whose promoter for the day is 01 records promoter 01.</summary>
        [Fact]
        public void Nova_ClienteComPromotorNoDia_GravaOPromotor()
        {
            var produto = Tela.Produto("TSTP42", "Agua do promotor");
            const string remove = "delete from PromotoresClientes where Cliente = '1' and Promotor = '01'";
            // Links client 1 to promoter 01 over a range that covers today. The delete runs first
            // so a leftover link cannot duplicate it.
            CadastrosBancoTests.Executa(remove + "; insert into PromotoresClientes (Cliente, Promotor, DataInicial, DataFinal) values ('1', '01', '2000-01-01', '2100-12-31')", "");
            MV nota = null;
            try
            {
                // Nota already sells to agent "1"; the ajuste only sets seller 0000.
                nota = Nota("SAI", produto, n => n.Vendedor.Codigo = "0000");
                // The promoter is read from the note's MVClifor row, and Trim drops any padding
                // around the stored code.
                Assert.Equal("01", CadastrosBancoTests.Consulta("select Promotor from MVClifor where SeqNota = @Codigo", nota.Seq.ToString()).ToString().Trim());
            }
            finally
            {
                if (nota != null) Remove(nota);
                CadastrosBancoTests.Executa(remove, "");
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>Of two sales of 3 against an order line of 10, deleting one gives its 3 back to the order once.</summary>
        [Fact]
        public void Excluir_UmaDeDuasNotasDoPedido_DevolveSoAQuantidadeDela()
        {
            var produto = Tela.Produto("TSTP43", "Agua do pedido faturado");
            const string remove = "delete from PedidosItens where Pedido = 990413; delete from PedidosClifor where Pedido = 990413; delete from Pedidos where Numero = 990413";
            // A single order line: 10 units at 2 (20), with QFaturada 0.
            CadastrosBancoTests.Executa(remove + "; insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990413, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 20, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990413, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9904131, 990413, 1, 'TSTP43', 'Agua', 'UNID', 10, 10, 0, 0, 0, 2, 2, 2, 2, 20, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, getdate(), getdate(), 'N', 'A')", "");
            MV primeira = null, segunda = null;
            try
            {
                primeira = Nota("SAI", produto, n => n.Itens[0].SeqPedidoItem = 9904131);
                segunda = Nota("SAI", produto, n => n.Itens[0].SeqPedidoItem = 9904131);
                Remove(segunda);
                // Setting the variable to null stops the finally block from deleting this note a
                // second time.
                segunda = null;
                // The result would be 0 if removing one note gave back both sales, and 6 if it
                // gave back nothing.
                Assert.Equal(3m, (decimal)CadastrosBancoTests.Consulta("select QFaturada from PedidosItens where Seq = 9904131", ""));
            }
            finally
            {
                if (segunda != null) Remove(segunda);
                if (primeira != null) Remove(primeira);
                CadastrosBancoTests.Executa(remove, "");
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
