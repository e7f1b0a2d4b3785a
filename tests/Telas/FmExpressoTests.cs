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
    /// entered, and finishes a sale of the products typed in as a note (F9 NFe).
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

        [Fact]
        public void VendaExpressa_DoisProdutos_NotaGravadaComOEstoqueBaixado()
        {
            var agua = Tela.Produto("TSTN13", "Agua expressa");
            var suco = Tela.Produto("TSTN14", "Suco expresso");
            // a client of its own, with no open order of other tests
            CadastrosBancoTests.Executa("delete from Clifor where Codigo = @Codigo", "TSTN16");
            var cliente = CadastrosBancoTests.NovoCliente("TSTN16");
            cliente.CNPJ = "11444777000404";
            var clifor = new CliForServico();
            Assert.True(clifor.Incluir(cliente) != null, clifor.ExibeErros());
            try
            {
                using var fm = new FmExpresso();
                Tela.Abre(fm, () => Tela.NaCultura(() =>
                {
                    Tela.Controle<TextBox>(fm, "TbCliente").Text = "TSTN16";
                    Tela.Evento(fm, "CmCliente_Leave");
                    Item(fm, 1, agua.Codigo, "3");
                    Item(fm, 2, suco.Codigo, "1");
                    // the payment in two instalments, picked from the list as the user does
                    var condicao = Tela.Controle<ComboBox>(fm, "CbCondicao");
                    condicao.SelectedIndex = ((System.Data.DataTable)condicao.DataSource).Rows.IndexOf(
                        ((System.Data.DataTable)condicao.DataSource).Select("Codigo = '3060'").Single());
                    Tela.Evento(fm, "CmNegociacao_SelectedIndexChanged");
                    Tela.Evento(fm, "CmFecharNota_Click");
                }), "Nota Gravada");
                var gravada = FmMVSaidaTests.NotaDoProduto("TSTN13");
                Assert.Equal(("SAI", 8m, 2), (gravada.Fato, gravada.Valor, gravada.Parcelas.Count));
                // each with the CFOP of the sales rule, matched while the items were typed
                Assert.Equal(new[] { ("TSTN13", "5102"), ("TSTN14", "5102") }, gravada.Itens.Select(i => (i.Produto.Codigo, i.CFOP.Codigo)).OrderBy(c => c));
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
    }
}
