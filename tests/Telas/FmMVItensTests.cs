using System.Linq;
using Modelo.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The items step of a note shows the items of a saved note, handed over as the note screens do.</summary>
    [Collection("Banco")]
    public class FmMVItensTests
    {
        public FmMVItensTests() => Tela.Prepara();

        [Fact]
        public void Nota_MostraOsItens()
        {
            var produto = Tela.Produto("TSTN04", "Produto dos itens");
            var nota = FmMVSaidaTests.Nota("SAI", produto);
            try
            {
                var servico = new MVMVServico();
                var lida = servico.Le(nota.Seq);
                Assert.True(lida != null, servico.ExibeErros());
                using var fm = new FmMVItens { nota = lida, fato = "SAI" };
                Tela.Abre(fm);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                var item = (MVItem)itens.View.Records.Single().Data;
                Assert.Equal(("Produto dos itens", 3m), (item.Nome, item.Quantidade));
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
