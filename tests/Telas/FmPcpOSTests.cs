using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using System.Linq;
using System.Windows.Forms;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The work order screen shows a saved order, with its phases and its views, when its number is entered, and attaches a print model to a phase.</summary>
    [Collection("Banco")]
    public class FmPcpOSTests
    {
        public FmPcpOSTests() => Tela.Prepara();

        [Fact]
        public void Numero_MostraAOrdemEAsFases()
        {
            var produto = Tela.Produto("TSTM02", "Produto da OS");
            var os = Tela.OS(produto);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                });
                Assert.Equal("OS de teste", Tela.Controle<TextBox>(fm, "CmNome").Text);
                Assert.Equal("Produto da OS", Tela.Controle<Control>(fm, "CmProdutoNome").Text);
                var fases = Tela.Controle<SfDataGrid>(fm, "GridFases");
                Assert.Equal("Montagem", ((PcpOSFase)fases.View.Records.Single().Data).Nome);
                // Árvore, Resumo dos Insumos and Execução: every cell Mostragem fills has its column
                foreach (var lista in new[] { "CmArvore", "CmResumo", "LvExecucao" }.Select(n => Tela.Controle<ListView>(fm, n)))
                    Assert.All(lista.Items.Cast<ListViewItem>(), l => Assert.True(l.SubItems.Count <= lista.Columns.Count, lista.Name));
                var arvore = Tela.Controle<ListView>(fm, "CmArvore").Items.Cast<ListViewItem>().Select(l => l.Text).ToArray();
                Assert.Equal(new[] { produto.Codigo, "01", produto.Codigo }, arvore);
                // the order's own row holds its origin, unit and quantity under those columns, as its inputs do
                Assert.Equal("Estoque", Tela.Controle<ListView>(fm, "CmArvore").Items[0].SubItems[2].Text);
                Assert.Equal(produto.Codigo, Tela.Controle<ListView>(fm, "CmResumo").Items.Cast<ListViewItem>().Single().Text);
                Assert.True(Tela.Controle<SfDataGrid>(fm, "GridModelos").Top >= Tela.Controle<Button>(fm, "CmModeloEditar").Bottom);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void ModeloDeFase_IncluiOModeloNaFase()
        {
            var produto = Tela.Produto("TSTM36", "Produto da OS com modelo");
            var os = Tela.OS(produto);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                    Tela.Controle<TextBox>(fm, "CmCodigoFaseModelo").Text = "01";
                    Tela.Controle<ComboBox>(fm, "CmModeloFase").SelectedValue = "FASE";
                    Tela.Evento(fm, "CmModeloEditar_Click");
                });
                Assert.Equal("FASE", ((PcpOSModelo)Tela.Controle<SfDataGrid>(fm, "GridModelos").View.Records.Single().Data).Modelo);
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
