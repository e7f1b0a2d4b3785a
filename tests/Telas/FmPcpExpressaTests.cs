using System.Linq;
using System.Windows.Forms;
using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The quick production screen, fed from a saved work order, shows the order's product and inputs.</summary>
    [Collection("Banco")]
    public class FmPcpExpressaTests
    {
        public FmPcpExpressaTests() => Tela.Prepara();

        [Fact]
        public void OrigemOS_MostraOProdutoEOsInsumosDaOrdem()
        {
            var produto = Tela.Produto("TSTM08", "Produto da producao");
            var os = Tela.OS(produto);
            try
            {
                using var fm = new FmPcpExpressa();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, "CmOrigemOS").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmOS").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmOS_Leave");
                    Tela.Evento(fm, "CmCodigoProduto_Leave");
                    Tela.Evento(fm, "BtBuscar_Click");
                });
                Assert.Equal("Produto da producao", Tela.Controle<TextBox>(fm, "TbNomeProduto").Text);
                var insumos = Tela.Controle<SfDataGrid>(fm, "GridInsumos");
                Assert.Equal(produto.Codigo, ((PcpOSInsumo)insumos.View.Records.Single().Data).Produto.Codigo);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
