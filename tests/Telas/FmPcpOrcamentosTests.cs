using System.Linq;
using System.Windows.Forms;
using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The production quote screen shows a saved quote, with its items, when its number is entered.</summary>
    [Collection("Banco")]
    public class FmPcpOrcamentosTests
    {
        public FmPcpOrcamentosTests() => Tela.Prepara();

        static void Limpa() => CadastrosBancoTests.Executa("delete from CPG where Codigo = @Codigo; delete from ModelosLayoutes where Codigo = @Codigo", "TSTM03");

        [Fact]
        public void Numero_MostraOOrcamentoEOsItens()
        {
            var produto = Tela.Produto("TSTM03", "Produto do orcamento");
            Limpa();
            CadastrosBancoTests.Executa("insert into CPG (Codigo, Nome, Tipo, PercNegociacao, PercEntrada, NumPrestacoes, DiaVencimento, TaxaCredito, XComissao, Status, ValorMinimo) values (@Codigo, 'Condicao do teste', 'V', 0, 0, 1, 0, 0, 1, 'A', 0); " +
                "insert into ModelosLayoutes (Codigo, Nome, Origem) values (@Codigo, 'Layout do teste', 'ORCAMENTO')", "TSTM03");
            var orcamento = new PcpOrcamento { CodFilial = "01", ProdutoNome = produto.Nome, Quantidade = 2, CodCCusto = "01", CodVendedor = "01",
                Descricao = "Orcamento de teste", VrUnitario = 6, Valor = 12 };
            orcamento.Produto.Codigo = produto.Codigo;
            orcamento.Cliente.Codigo = "1";
            orcamento.Condicao.Codigo = "TSTM03";
            orcamento.Modelo.Codigo = "TSTM03";
            var item = new PcpOrcamentoItem { ProdutoNome = "Insumo do orcamento", Quantidade = 4, QuantidadeOriginal = 4, VrUnitario = 1.5m };
            item.Produto.Codigo = produto.Codigo;
            orcamento.Itens.Add(item);
            PcpOrcamentoDAL.Incluir(orcamento);
            try
            {
                using var fm = new FmPcpOrcamentos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = orcamento.Id.ToString();
                    Tela.Evento(fm, "CmId_Leave");
                });
                Assert.Equal("Orcamento de teste", Tela.Controle<TextBox>(fm, "CmDescricao").Text);
                Assert.Equal("Produto do orcamento", Tela.Controle<Control>(fm, "CmProdutoNome").Text);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                Assert.Equal(4m, ((PcpOrcamentoItem)itens.View.Records.Single().Data).Quantidade);
                fm.Close();
            }
            finally
            {
                PcpOrcamentoDAL.Excluir(orcamento);
                Limpa();
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
