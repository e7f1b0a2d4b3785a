using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The express sale screen shows a saved order, with its customer and items, when its number is entered.</summary>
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
    }
}
