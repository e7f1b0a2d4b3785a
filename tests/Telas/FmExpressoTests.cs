using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The express sale screen shows a saved order, with its customer and items, when its number is
    /// entered, and finishes a sale of the products typed in as an order (F6 Pedido) or a note (F9 NFe).
    /// </summary>
    [Collection("Banco")]
    public class FmExpressoTests
    {
        public FmExpressoTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from PedidosItens where Pedido = 990501; delete from PedidosClifor where Pedido = 990501; " +
            "delete from Pedidos where Numero = 990501", "");

        [Fact]
        public void Pedido_MostraOClienteEOsItens()
        {
            var produto = Tela.Produto("TSTN05", "Produto expresso");
            Limpa();
            CadastrosBancoTests.Executa("insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990501, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 20, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990501, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9905011, 990501, 1, @Codigo, 'Produto expresso', 'UNID', 2, 2, 0, 0, 0, 10, 10, 10, 10, 20, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, " +
                "getdate(), getdate(), 'N', 'A')", produto.Codigo);
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "TbPedido").Text = "990501";
                    Tela.Evento(fm, "CmPedido_Leave");
                });
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "TbCliente").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                Assert.Equal(2m, ((PedidoItem)itens.View.Records.Single().Data).QPedida);
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>One item typed in: item number, product, quantity, then Incluir Item.</summary>
        static void Item(FmExpresso fm, int item, string produto, string quantidade)
        {
            Tela.Controle<TextBox>(fm, "CmItem").Text = item.ToString();
            Tela.Evento(fm, "CmItem_Leave");
            Tela.Controle<TextBox>(fm, "CmProduto").Text = produto;
            Tela.Evento(fm, "CmProduto_Leave");
            Tela.Controle<TextBox>(fm, "CmQuantidade").Text = quantidade;
            Tela.Evento(fm, "BtEditar_Click");
        }

        /// <summary>A client of the test's own, with no open order of other tests.</summary>
        static void Cliente(string codigo)
        {
            CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", codigo);
            var cliente = CadastrosBancoTests.NovoCliente(codigo);
            cliente.CNPJ = "11444777000404";
            var clifor = new CliForServico();
            Assert.True(clifor.Incluir(cliente) != null, clifor.ExibeErros());
        }

        /// <summary>
        /// A sale typed in: the client, its route, 3 of one product and 1 of another, the payment
        /// condition picked from the list as the user does; then the closing key's handler.
        /// </summary>
        static void Venda(FmExpresso fm, string cliente, string agua, string suco, string condicao, string fechar)
        {
            Tela.Controle<TextBox>(fm, "TbCliente").Text = cliente;
            Tela.Evento(fm, "CmCliente_Leave");
            // the delivery route, which the client's address does not give (an order checks it)
            Tela.Controle<ComboBox>(fm, "CbRota").SelectedValue = "01";
            Item(fm, 1, agua, "3");
            Item(fm, 2, suco, "1");
            var lista = Tela.Controle<ComboBox>(fm, "CbCondicao");
            lista.SelectedIndex = ((System.Data.DataTable)lista.DataSource).Rows.IndexOf(
                ((System.Data.DataTable)lista.DataSource).Select("Codigo = '" + condicao + "'").Single());
            Tela.Evento(fm, "CmNegociacao_SelectedIndexChanged");
            Tela.Evento(fm, fechar);
        }

        [Fact]
        public void VendaExpressa_DoisProdutos_PedidoGravadoComOFreteDaFormaDeEntrega()
        {
            var agua = Tela.Produto("TSTN17", "Agua do pedido expresso");
            var suco = Tela.Produto("TSTN18", "Suco do pedido expresso");
            Cliente("TSTN19");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() => Venda(fm, "TSTN19", agua.Codigo, suco.Codigo, "3060", "CmFecharPedido_Click")), "Pedido Gravado");
                var pedido = new Pedido { Id = (int)CadastrosBancoTests.Consulta("select max(Pedido) from PedidosClifor where Clifor = @Codigo", "TSTN19") };
                Assert.Equal("", global::Persistencia.Cadastro.PedidoDAL.Ler(pedido));
                // the first origin of the list, and the freight terms of the delivery method (Balcão, 9)
                Assert.Equal(("SAI", 8m, 2, "LOJ", "9"), (pedido.Fato, pedido.Valor, pedido.Parcelas.Count, pedido.Origem, pedido.CifFob));
                Assert.Equal(new[] { ("TSTN17", 3m), ("TSTN18", 1m) }, pedido.Itens.Select(i => (i.Produto.Codigo.Trim(), i.QPedida)).OrderBy(i => i));
                fm.Close();
            }
            finally
            {
                if (CadastrosBancoTests.Consulta("select max(Pedido) from PedidosClifor where Clifor = @Codigo", "TSTN19") is int numero)
                    FmPedidosSaidaTests.Remove(new[] { numero });
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN19");
            }
        }

        [Fact]
        public void VendaExpressa_DoisProdutos_NotaGravadaComOEstoqueBaixado()
        {
            var agua = Tela.Produto("TSTN13", "Agua expressa");
            var suco = Tela.Produto("TSTN14", "Suco expresso");
            Cliente("TSTN16");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() => Venda(fm, "TSTN16", agua.Codigo, suco.Codigo, "3060", "CmFecharNota_Click")), "Nota Gravada");
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN13");
                Assert.Equal(("SAI", 8m, 2), (gravada.Fato, gravada.Valor, gravada.Parcelas.Count));
                // each with the CFOP of the sales rule, matched while the items were typed
                Assert.Equal(new[] { ("TSTN13", "5102"), ("TSTN14", "5102") }, gravada.Itens.Select(i => (i.Produto.Codigo, i.CFOP.Codigo)).OrderBy(c => c));
                // and the ICMS of the seeded tax rule, which the note's XML needs (CST 00, 18 %)
                Assert.All(gravada.Itens, i => Assert.Equal(("ICMS", "00", 18m), i.Impostos.Select(t => (t.CodImposto, t.CodCST, t.Aliquota)).Single()));
                Assert.Equal((-3m, -1m), (global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN13", "01", "01"),
                    global::Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", "TSTN14", "01", "01")));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN13");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN16");
            }
        }

        /// <summary>
        /// The quick sale refuses an express condition (type E, AVDIN in the seed), whose days it
        /// has no field for: the note is not recorded without its instalments.
        /// </summary>
        [Fact]
        public void VendaExpressa_CondicaoExpressa_NotaNaoGravada()
        {
            var agua = Tela.Produto("TSTN20", "Agua a vista");
            var suco = Tela.Produto("TSTN21", "Suco a vista");
            Cliente("TSTN22");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() => Venda(fm, "TSTN22", agua.Codigo, suco.Codigo, "AVDIN", "CmFecharNota_Click")),
                    "não é um condição de pagamento válida neste contexto");
                Assert.Null(FmMVSaidaTests.NotaDoProduto("TSTN20"));
                fm.Close();
            }
            finally
            {
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN20");
                if (gravada != null) FmMVSaidaTests.Remove(gravada);
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN22");
            }
        }

        /// <summary>
        /// After F5 Limpar (as after each finished sale) the next sale's items still take the CFOP
        /// of the sales rule within the state: the client's state is compared with the branch's.
        /// </summary>
        [Fact]
        public void Limpar_ProximaVenda_ItemComOCFOPDaRegra()
        {
            var agua = Tela.Produto("TSTN23", "Agua da proxima venda");
            Cliente("TSTN24");
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Tela.Evento(fm, "CmLimpar_Click");
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "TSTN24";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Item(fm, 1, agua.Codigo, "2");
                }));
                var item = (PedidoItem)Tela.Controle<SfDataGrid>(fm, "GridItens").View.Records.Single().Data;
                Assert.Equal(("TSTN23", "5102"), (item.Produto.Codigo, item.CFOP.Codigo));
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(agua.Codigo);
                CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN24");
            }
        }
    }
}
