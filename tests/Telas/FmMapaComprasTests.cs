using System.Linq;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The purchase map lists the saved merchandise in the restocking map when it calculates.</summary>
    [Collection("Banco")]
    public class FmMapaComprasTests
    {
        public FmMapaComprasTests() => Tela.Prepara();

        [Fact]
        public void Calcular_MostraOProdutoNoMapaDeReposicao()
        {
            var produto = Tela.Produto("TSTM05", "Produto do mapa");
            try
            {
                using var fm = new FmMapaCompras();
                Tela.Abre(fm, () => Tela.Evento(fm, "CmCalcular_Click"));
                var grid = Tela.Controle<SfDataGrid>(fm, "GridReposicao");
                Assert.Contains(grid.View.Records, r => ((ProdutoGiro)r.Data).Produto.Nome == "Produto do mapa");
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
