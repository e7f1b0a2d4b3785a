/*
 * Drives FmComprasNegociacao through the Tela helpers against the test database. Tests open the
 * form with Tela.Abre, fire its handlers by name, and then inspect grids, text boxes, the form's
 * ErrorProvider or the stored rows. The test data are removed in finally blocks by Limpa and
 * Tela.RemoveProduto. This covers the products, the sale note 990401, the purchase requests, the
 * origin TSTORI and the carrier TSTT.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Data.SqlClient;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The purchase negotiation screen lists the saved merchandise, generates purchase
    /// requests and builds a purchase order from what is to be replenished.</summary>
    [Collection("Banco")]
    public class FmComprasNegociacaoTests
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so Tela.Prepara runs before each one.
        /// </summary>
        public FmComprasNegociacaoTests() => Tela.Prepara();

        /// <summary>A sale of today of the test's product (2 units), so its daily turnover has many decimals.</summary>
        static void Venda(string produto) =>
            CadastrosBancoTests.Executa("insert into MV (Seq, Filial, Fato, TipoNota, Status, ChaveNFe, DataEmissao) values (990401, '01', 'SAI', 'N', 'N', '', getdate()); " +
                "insert into MVItens (SeqNota, Produto, Quantidade, Proporcao, QuantidadeReal) values (990401, @Codigo, 2, 1, 2)", produto);

        /// <summary>A carrier of the test's own, with the weight and volume its reader parses.</summary>
        static void Transportadora(Form fm)
        {
            // The SQL has no @Codigo, so an empty code is passed.
            CadastrosBancoTests.Executa("insert into Transportadoras (Codigo, Nome, Fornecedor, Clifor, Estado, Via, Status, Tipo, Peso, Cubagem, Cifob) " +
                "values ('TSTT', 'Transportadora do teste', '1', '1', 'SP', 'R', 'A', 'C', 0, 0, '9')", "");
            Tela.Controle<TextBox>(fm, "CmTransportadora").Text = "TSTT";
        }

        /// <summary>
        /// Items are deleted before their note 990401. The origin and carrier are deleted even in
        /// tests that never inserted them, and a delete that matches no row does nothing.
        /// </summary>
        static void Limpa(string produto) =>
            CadastrosBancoTests.Executa("delete from MVItens where SeqNota = 990401; delete from MV where Seq = 990401; delete from ComprasSolicitacoes where Produto = @Codigo; " +
                "delete from Origens where Codigo = 'TSTORI'; delete from Transportadoras where Codigo = 'TSTT'", produto);

        [Fact]
        public void Buscar_ListaOProdutoGravado()
        {
            var produto = Tela.Produto("TSTM04", "Produto da negociacao");
            try
            {
                using var fm = new FmComprasNegociacao();
                // Buscar fills GridProdutos, whose records carry ProdutoGiro objects as Data.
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

        /// <summary>The quantity to replenish (60 / days of the period) is checked as it is saved,
        /// with four decimals, and the request is written.</summary>
        [Fact]
        public void GerarSolicitacoes_GravaAQuantidadeComQuatroDecimais()
        {
            var produto = Tela.Produto("TSTN01", "Produto a repor");
            Venda(produto.Codigo);
            try
            {
                // The static cost centre is set to the seeded "01" before the form is built.
                Generico.CCusto = "01";
                using var fm = new FmComprasNegociacao();
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "BtBuscar_Click");
                    Tela.Evento(fm, "CmGerarSolicitacoes_Click");
                }, "Solicitações gravadas");
                // The product's ProdutoGiro, read back from the grid after generating, gives the
                // full-precision ARepor to compare with the stored value.
                var giro = (ProdutoGiro)Tela.Controle<SfDataGrid>(fm, "GridProdutos").View.Records.Single(r => ((ProdutoGiro)r.Data).Produto.Codigo == produto.Codigo).Data;
                using var conexao = new SqlConnection(CadastrosBancoTests.Conexao);
                using var comando = new SqlCommand("select Quantidade from ComprasSolicitacoes where Produto = @Codigo", conexao);
                conexao.Open();
                comando.Parameters.AddWithValue("@Codigo", produto.Codigo);
                decimal gravada = Convert.ToDecimal(comando.ExecuteScalar());
                // The stored value is ARepor truncated, not rounded, to four decimals: 1.935483…
                // is stored as 1.9354.
                Assert.Equal(decimal.Truncate(giro.ARepor * 10000) / 10000, gravada);
                // This proves ARepor really has more than four decimals, so the truncation was
                // exercised; Venda's two-unit sale is what produces such a turnover.
                Assert.NotEqual(giro.ARepor, gravada);
                fm.Close();
            }
            finally
            {
                Limpa(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>Gerar Pedido without a buyer reports the check; with one it hands the items
        /// dialog an order filled from the screen's combos and the presets, its items with the
        /// buyer and the quantity to four decimals.</summary>
        [Fact]
        public void GerarPedido_MontaOPedidoDosCombosEPredefinicoes()
        {
            var produto = Tela.Produto("TSTN02", "Produto do pedido");
            Venda(produto.Codigo);
            CadastrosBancoTests.Executa("insert into Origens (Codigo, Nome) values ('TSTORI', 'Origem do teste')", "");
            try
            {
                Pedido pedido = null;
                // Gerar Pedido opens the FmPedidosItens dialog. A WinForms timer ticks on the UI
                // thread while that dialog is open, which is how the test captures the dialog's
                // pedido field and presses Voltar to close it.
                var relogio = new System.Windows.Forms.Timer { Interval = 100 };
                relogio.Tick += (s, e) =>
                {
                    // The tick does nothing until the items dialog is among the open forms.
                    if (!(Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is global::TortaVio.Pedidos.FmPedidosItens) is global::TortaVio.Pedidos.FmPedidosItens itens)) return;
                    pedido = itens.pedido;
                    Tela.Evento(itens, "CmVoltar_Click");
                };
                using var fm = new FmComprasNegociacao();
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "BtBuscar_Click");
                    Transportadora(fm);
                    Tela.Controle<TextBox>(fm, "CmFornecedorPedido").Text = "1";
                    // With no buyer selected, the first click should only report "Vendedor
                    // inválido" and not open the dialog.
                    Tela.Controle<ComboBox>(fm, "CmCompradores").SelectedIndex = -1;
                    Tela.Evento(fm, "CmGerarPedido_Click");
                }, "Vendedor inválido");
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<ComboBox>(fm, "CmCompradores").SelectedValue = "01";
                    Tela.Controle<ComboBox>(fm, "CmTransacao").SelectedValue = "COMPRA";
                    Tela.Controle<ComboBox>(fm, "CmCCustos").SelectedValue = "01";
                    // The timer runs only around the second click, which returns after Voltar
                    // closes the dialog.
                    relogio.Start();
                    Tela.Evento(fm, "CmGerarPedido_Click");
                    relogio.Stop();
                });
                // A null pedido means the items dialog never opened during the click.
                Assert.NotNull(pedido);
                Assert.Equal(("INCL", "01", "S", "R", "N", "1"), (pedido.Crud, pedido.CodCCusto, pedido.Liberacao, pedido.Destinacao, pedido.FlagEnviadoPDV, pedido.Presencial));
                Assert.True(global::Persistencia.Configuracao.OrigemDAL.Existe(pedido.Origem));
                // The code is trimmed because the item's product code may come back padded.
                var item = Assert.Single(pedido.Itens, i => i.Produto.Codigo.Trim() == produto.Codigo);
                Assert.Equal("01", item.CodVendedor);
                // Rounding to four decimals must leave the quantity unchanged, so it has at most
                // four decimals.
                Assert.Equal(item.QPedida, decimal.Round(item.QPedida, 4));
                fm.Close();
            }
            finally
            {
                Limpa(produto.Codigo);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>Leaving the cost centre checks the cost centre chosen, whatever the CFOP holds.</summary>
        [Fact]
        public void SairDoCentroDeCusto_ConfereOCentroDeCusto()
        {
            using var fm = new FmComprasNegociacao();
            // CmErro is a private field, read by reflection to see the error set on the combo.
            var erro = (ErrorProvider)fm.GetType().GetField("CmErro", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
            var ccustos = Tela.Controle<ComboBox>(fm, "CmCCustos");
            string comCentro = null, semCentro = null;
            Tela.Abre(fm, () =>
            {
                // With the CFOP cleared, the error on leaving depends only on the cost centre.
                Tela.Controle<ComboBox>(fm, "CmCFOP").SelectedIndex = -1;
                ccustos.SelectedValue = "01";
                Tela.Evento(fm, "CmCCustos_Leave");
                comCentro = erro.GetError(ccustos);
                ccustos.SelectedIndex = -1;
                Tela.Evento(fm, "CmCCustos_Leave");
                semCentro = erro.GetError(ccustos);
            });
            Assert.Equal(("", "C Custo Inválido."), (comCentro, semCentro));
            fm.Close();
        }

        /// <summary>The product detail shows the product's sale price and markup, and hands the
        /// price to the reverse calculation.</summary>
        [Fact]
        public void Detalhe_MostraPrecoEMarkupDoProduto()
        {
            var produto = Tela.Produto("TSTN04", "Produto do detalhe");
            // A markup of 40 on the product's branch rows is what CmMarkup must show.
            CadastrosBancoTests.Executa("update ProdutosFiliais set Markup = 40 where Produto = @Codigo", produto.Codigo);
            try
            {
                using var fm = new FmComprasNegociacao();
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "BtBuscar_Click");
                    var grid = Tela.Controle<SfDataGrid>(fm, "GridProdutos");
                    grid.SelectedItem = grid.View.Records.Single(r => ((ProdutoGiro)r.Data).Produto.Codigo == produto.Codigo).Data;
                    // The double-click handler is invoked directly with a null sender and null
                    // arguments, so it works from the grid's SelectedItem.
                    fm.GetType().GetMethod("GridProdutos_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { null, null });
                });
                Assert.Equal(2m, decimal.Parse(Tela.Controle<TextBox>(fm, "CmPrecoVenda1").Text));
                Assert.Equal(40m, decimal.Parse(Tela.Controle<TextBox>(fm, "CmMarkup").Text));
                // The reverse-calculation box must receive the same price as CmPrecoVenda1.
                Assert.Equal(2m, decimal.Parse(Tela.Controle<TextBox>(fm, "CmPrecoVenda").Text));
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
