using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The outgoing note screen shows a saved note, with its item, when opened on its id.</summary>
    [Collection("Banco")]
    public class FmMVSaidaTests
    {
        public FmMVSaidaTests() => Tela.Prepara();

        /// <summary>A note of the test's own: one item of the product, saved through the note service
        /// (after the test's own changes, when it gives them).</summary>
        internal static MV Nota(string fato, Produto produto, System.Action<MV> ajuste = null)
        {
            var nota = new MV { Fato = fato, FlagEmissao = fato == "SAI" ? "P" : "T", Valor = 6m, VrMercadoria = 6m };
            nota.Filial.Codigo = "01";
            nota.Serie.Codigo = "1";
            nota.Agente.Codigo = "1";
            nota.Vendedor.Codigo = "01";
            nota.Operacao.Id = fato == "SAI" ? "VENDA" : "COMPRA";
            nota.Natureza.Id = "01";
            nota.CodCCusto = "01";
            nota.Transportadora.Nome = "Sem transportadora";
            nota.Transportadora.Variante.Logradouro = "Rua das Flores";
            nota.Transportadora.CNPJ = "11222333000181";
            var item = new MVItem { Item = 1, Nome = produto.Nome, Quantidade = 3, QuantidadeReal = 3, VrUnit = 2m, Valor = 6m };
            item.Produto.Codigo = produto.Codigo;
            item.CodSecundario = produto.Codigo;
            item.CodVendedor = "01";
            item.CFOP.Codigo = fato == "SAI" ? "5102" : "1102";
            nota.Itens.Add(item);
            ajuste?.Invoke(nota);
            var servico = new MVMVServico();
            Assert.True(servico.Inclui(nota), servico.ExibeErros());
            return nota;
        }

        internal static void Remove(MV nota) => new MVMVServico().Excluir(nota);

        [Fact]
        public void Id_MostraANotaEOsItens()
        {
            var produto = Tela.Produto("TSTN01", "Produto da saida");
            var nota = Nota("SAI", produto);
            try
            {
                using var fm = new FmMVSaida(nota.Seq);
                Tela.Abre(fm, () => Tela.Evento(fm, "CmNota_Leave"));
                Assert.Equal(nota.Numero.ToString(), Tela.Controle<TextBox>(fm, "CmNumero").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "CmItensSync");
                Assert.Equal("Produto da saida", ((MVItem)itens.View.Records.Single().Data).Nome);
                fm.Close();
            }
            finally
            {
                Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
