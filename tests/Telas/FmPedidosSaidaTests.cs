using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Pedidos;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The outgoing order screen shows a saved order, with its items, when its number is entered;
    /// its next step (the items screen) opens on that order with the same items.
    /// </summary>
    [Collection("Banco")]
    public class FmPedidosSaidaTests
    {
        const int Numero = 990401;

        public FmPedidosSaidaTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from PedidosItens where Pedido = 990401; delete from PedidosClifor where Pedido = 990401; " +
            "delete from Pedidos where Numero = 990401", "");

        static Produto Grava()
        {
            var produto = Tela.Produto("TSTM07", "Produto do pedido");
            Limpa();
            CadastrosBancoTests.Executa("insert into Pedidos (Numero, Tipo, Status, Fato, Liberacao, Data, LiberacaoData, DataPrevEntrega, CCusto, Filial, " +
                "NumeroExterno, Valor, Desconto, Deducoes, DespesaDentro, DespesaFora, DespesaComercial, Razao, Qualidade) values " +
                "(990401, 'N', 'A', 'SAI', 'S', getdate(), getdate(), getdate(), '01', '01', 0, 40, 0, 0, 0, 0, 0, 1, 0); " +
                "insert into PedidosClifor (Pedido, Clifor, Numero, TaxaEntrega) values (990401, '1', 0, 0); " +
                "insert into PedidosItens (Seq, Pedido, Item, Produto, Nome, Unidade, QPedida, QReal, QExpedida, QCancelada, QFaturada, PrecoUnit, " +
                "PrecoUnitTab, PrecoUnitTabMin, PrecoUnitTabMax, Valor, Desconto, DescontoParteValor, DescontoPartePerc, DescontoCred, VrNeutralizado, " +
                "Proporcao, Custo, CustoMedio, CustoVenda, Qualidade, NumeroExterno, Ordem, LiberacaoData, DataPrevEntrega, Tipo, Status) values " +
                "(9904011, 990401, 1, @Codigo, 'Produto do pedido', 'UNID', 4, 4, 0, 0, 0, 10, 10, 10, 10, 40, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, " +
                "getdate(), getdate(), 'N', 'A')", produto.Codigo);
            return produto;
        }

        [Fact]
        public void Numero_MostraOPedidoEOsItens()
        {
            var produto = Grava();
            try
            {
                using var fm = new FmPedidosSaida();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = Numero.ToString();
                    Tela.Evento(fm, "CmPedido_Leave");
                });
                Assert.Equal("1", Tela.Controle<TextBox>(fm, "TbCliente").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                Assert.Equal(4m, ((PedidoItem)itens.View.Records.Single().Data).QPedida);
                fm.Close();
            }
            finally
            {
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Itens_MostraOsItensDoPedido()
        {
            var produto = Grava();
            try
            {
                var pedido = new Pedido { Id = Numero };
                Assert.Equal("", PedidoDAL.Ler(pedido));
                using var fm = new FmPedidosItens(pedido);
                Tela.Abre(fm);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                Assert.Equal("Produto do pedido", ((PedidoItem)itens.View.Records.Single().Data).Produto.Nome.Trim());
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
