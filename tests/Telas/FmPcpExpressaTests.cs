using System;
using System.Linq;
using System.Windows.Forms;
using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The quick production screen, fed from a saved work order, shows the order's product and inputs, costed, and produces it.</summary>
    [Collection("Banco")]
    public class FmPcpExpressaTests
    {
        public FmPcpExpressaTests() => Tela.Prepara();

        /// <summary>The job on either quick production screen (both have the same fields).</summary>
        internal static void ProduzDaOS(Func<Form> tela, string codigo)
        {
            var produto = Tela.Produto(codigo, "Produto da producao");
            Tests.Database.CadastrosBancoTests.Executa("update ProdutosFiliais set CustoMedio = 2, Saldo = 10 where Produto = @Codigo; " +
                "update Produtos set CustoMedio = 2, Saldo = 10 where Codigo = @Codigo", produto.Codigo);
            var os = Tela.OS(produto);
            try
            {
                using var fm = tela();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, "CmOrigemOS").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmOS").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmOS_Leave");
                    Tela.Evento(fm, "CmCodigoProduto_Leave");
                    Tela.Evento(fm, "BtBuscar_Click");
                    Assert.Equal("Produto da producao", Tela.Controle<TextBox>(fm, "TbNomeProduto").Text);
                    var insumo = (PcpOSInsumo)Tela.Controle<SfDataGrid>(fm, "GridInsumos").View.Records.Single().Data;
                    Assert.Equal(produto.Codigo, insumo.Produto.Codigo);
                    Assert.Equal(12m, insumo.CustoPrevisto);
                    Tela.Evento(fm, "CmGravacao_Click");
                }, "Atualizado");
                PcpOSDAL.Ler(os);
                Assert.Equal("CN", os.Status);
                global::Persistencia.Cadastro.ProdutoDAL.GetCustoFilial(produto, "01");
                Assert.Equal(7m, produto.SaldoFilial);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveMovimentos(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void OrigemOS_ProduzAOrdemComOCustoDosInsumos() => ProduzDaOS(() => new FmPcpExpressa(), "TSTM08");
    }
}
