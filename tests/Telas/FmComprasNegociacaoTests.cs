using System.Linq;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The purchase negotiation screen lists the saved merchandise when asked to search.</summary>
    [Collection("Banco")]
    public class FmComprasNegociacaoTests
    {
        public FmComprasNegociacaoTests() => Tela.Prepara();

        [Fact]
        public void Buscar_ListaOProdutoGravado()
        {
            var produto = Tela.Produto("TSTM04", "Produto da negociacao");
            try
            {
                using var fm = new FmComprasNegociacao();
                Tela.Abre(fm, () => Tela.Evento(fm, "BtBuscar_Click"));
                var grid = Tela.Controle<SfDataGrid>(fm, "GridProdutos");
                Assert.Contains(grid.View.Records, r => ((ProdutoGiro)r.Data).Produto.Nome == "Produto da negociacao");
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
