using System.Windows.Forms;
using Tests.Database;
using TortaVio.Pedidos;
using Xunit;

namespace Tests.Pedidos
{
    /// <summary>
    /// The outgoing order screen opening against the database stand-in, through its own Load.
    /// </summary>
    [Collection("Banco")]
    public class FmPedidosSaidaTests
    {
        public FmPedidosSaidaTests()
        {
            new CadastrosBancoTests();
            new Modelo.Cadastro.Generico();
        }

        [Fact]
        public void Abertura_TipoDePedidoNormalSelecionado()
        {
            using (FmPedidosSaida fm = new FmPedidosSaida())
            {
                fm.Show();
                Application.DoEvents();

                // The order types list (Pedido.Tipos) is shown by name and keyed by its value: a
                // new order starts as "N", Normal, in both the working and the remembered list.
                var tipo = (ComboBox)fm.Controls.Find("CmTipoPedido", true)[0];
                var tipoInicial = (ComboBox)fm.Controls.Find("CmTipoInicial", true)[0];
                Assert.Equal("N", tipo.SelectedValue);
                Assert.Equal("Normal ", tipo.Text);
                Assert.Equal(3, tipoInicial.Items.Count);
                fm.Close();
            }
        }
    }
}
