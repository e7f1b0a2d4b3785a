/*
 * Shares two test bodies with the new quick production screen. Each body takes a factory for the
 * form, so FmPcpExpressa and FmPcpExpressaNova run the same steps with their own product codes.
 * ProduzDaOS seeds average cost and stock, creates a work order with Tela.OS, loads the screen
 * from it and checks the costed input, saves, then reads back the order's status and the branch
 * balance. CustaAComposicao gives a product a one-component composition and checks how the screen
 * costs that input.
 */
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
            // Average cost 2 and balance 10 are set on both the branch rows and the product row.
            Tests.Database.CadastrosBancoTests.Executa("update ProdutosFiliais set CustoMedio = 2, Saldo = 10 where Produto = @Codigo; " +
                "update Produtos set CustoMedio = 2, Saldo = 10 where Codigo = @Codigo", produto.Codigo);
            var os = Tela.OS(produto);
            try
            {
                using var fm = tela();
                Tela.Abre(fm, () =>
                {
                    // The events follow the form's own order: choose the work order as the origin,
                    // type its id, leave the order field, leave the product field, then search.
                    Tela.Controle<RadioButton>(fm, "CmOrigemOS").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmOS").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmOS_Leave");
                    Tela.Evento(fm, "CmCodigoProduto_Leave");
                    Tela.Evento(fm, "BtBuscar_Click");
                    Assert.Equal("Produto da producao", Tela.Controle<TextBox>(fm, "TbNomeProduto").Text);
                    var insumo = (PcpOSInsumo)Tela.Controle<SfDataGrid>(fm, "GridInsumos").View.Records.Single().Data;
                    Assert.Equal(produto.Codigo, insumo.Produto.Codigo);
                    // At the seeded average cost of 2, a cost of 12 corresponds to 6 units of
                    // input.
                    Assert.Equal(12m, insumo.CustoPrevisto);
                    Tela.Evento(fm, "CmGravacao_Click");
                }, "Atualizado");
                PcpOSDAL.Ler(os);
                Assert.Equal("CN", os.Status);
                global::Persistencia.Cadastro.ProdutoDAL.GetCustoFilial(produto, "01");
                // The branch balance moves from the seeded 10 to 7 once the production's movements
                // are recorded.
                Assert.Equal(7m, produto.SaldoFilial);
                fm.Close();
            }
            finally
            {
                // The order is deleted first, then the product's movements, then the product.
                PcpOSDAL.Excluir(os);
                Tela.RemoveMovimentos(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void OrigemOS_ProduzAOrdemComOCustoDosInsumos() => ProduzDaOS(() => new FmPcpExpressa(), "TSTM08");

        /// <summary>An input taken from the product's composition costs its average cost times the quantity it uses (either quick production screen).</summary>
        internal static void CustaAComposicao(Func<Form> tela, string codigo, string codigoInsumo)
        {
            var insumo = Tela.Produto(codigoInsumo, "Insumo da composicao");
            Tests.Database.CadastrosBancoTests.Executa("update Produtos set CustoMedio = 3 where Codigo = @Codigo", insumo.Codigo);
            var produto = Tela.Produto(codigo, "Produto da composicao");
            // Two units of the input for each batch of 1.
            produto.Componentes.Add(new Modelo.Cadastro.ProdutoComposicao { CodProduto = produto.Codigo, CodComponente = insumo.Codigo, Quantidade = 2, Batelada = 1 });
            global::Persistencia.Cadastro.ProdutoDAL.AtualizacaoComponentes(produto);
            try
            {
                using var fm = tela();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<RadioButton>(fm, "CmOrigemComposicao").Checked = true;
                    Tela.Controle<TextBox>(fm, "CmCodigoProduto").Text = produto.Codigo;
                    // A planned quantity of 1 uses 2 × 1 = 2 units of the input, costing 2 × 3 =
                    // 6.
                    Tela.Controle<TextBox>(fm, "CmQuantPlanejada").Text = "1";
                    Tela.Evento(fm, "BtBuscar_Click");
                });
                var item = (PcpOSInsumo)Tela.Controle<SfDataGrid>(fm, "GridInsumos").View.Records.Single().Data;
                // 2 at average cost 3
                Assert.Equal((insumo.Codigo, 2m, 6m), (item.Produto.Codigo, item.QuantidadeConsumidaPrevista, item.CustoPrevisto));
                fm.Close();
            }
            finally
            {
                // The composition rows are deleted before the two products they link.
                Tests.Database.CadastrosBancoTests.Executa("delete from ProdutosComposicoes where Produto = @Codigo", produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
                Tela.RemoveProduto(insumo.Codigo);
            }
        }

        [Fact]
        public void OrigemComposicao_CustaOInsumoPelaQuantidade() => CustaAComposicao(() => new FmPcpExpressa(), "TSTM38", "TSTM39");
    }
}
