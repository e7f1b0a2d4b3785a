using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The incoming note screen shows a saved note, with its item, when opened on its id.</summary>
    [Collection("Banco")]
    public class FmMVEntradaTests
    {
        public FmMVEntradaTests() => Tela.Prepara();

        [Fact]
        public void Id_MostraANotaEOsItens()
        {
            var produto = Tela.Produto("TSTN02", "Produto da entrada");
            var nota = FmMVSaidaTests.Nota("ENT", produto);
            try
            {
                using var fm = new FmMVEntrada(nota.Seq);
                Tela.Abre(fm, () => Tela.Evento(fm, "CmId_Leave"));
                Assert.Equal(nota.Numero.ToString(), Tela.Controle<TextBox>(fm, "CmNumeracao").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                Assert.Equal("Produto da entrada", ((MVItem)itens.View.Records.Single().Data).Nome);
                fm.Close();
            }
            finally
            {
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
