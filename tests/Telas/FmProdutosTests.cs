/*
 * Runs the product screen FmProdutos under pt-BR. The constructor switches the thread's culture,
 * and Dispose, which xUnit calls after each test, restores the culture saved at construction, so
 * decimals such as "25,90" parse the way the program reads them. Tests create a product from the
 * code the screen proposes, attach a stored image as the main picture, and list a product's
 * movement statement. Each test deletes its rows in finally.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using Tests.Database;
using TortaVio.Cadastro;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The product screen saves a new product and the pictures given to it, in pt-BR as the program runs.</summary>
    [Collection("Banco")]
    public class FmProdutosTests : IDisposable
    {
        /// <summary>
        /// Captured in the field initializer, before the constructor body changes the culture.
        /// </summary>
        private readonly CultureInfo culturaAnterior = Thread.CurrentThread.CurrentCulture;

        public FmProdutosTests()
        {
            Tela.Prepara();
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose() => Thread.CurrentThread.CurrentCulture = culturaAnterior;

        [Fact]
        public void Novo_GravaComOMixQueATelaMostra()
        {
            string codigo = "";
            try
            {
                using var fm = new FmProdutos();
                Tela.Abre(fm, () =>
                {
                    // The code the screen proposes, as a user takes it.
                    codigo = Tela.Controle<Label>(fm, "LbProximoMaior").Text.Split(':')[1].Trim();
                    Tela.Controle<TextBox>(fm, "CmCodigo").Text = codigo;
                    Tela.Evento(fm, "CmCodigo_Leave");
                    Tela.Controle<TextBox>(fm, "CmNome").Text = "Bolo de teste";
                    // In pt-BR the comma is the decimal separator, so this is read as 25.9.
                    Tela.Controle<TextBox>(fm, "CmPrecoVenda1").Text = "25,90";
                    // No CEST typed: the screen saves the program's own, paired with the NCM.
                    Tela.Controle<TextBox>(fm, "CmNCM").Text = "22021000";
                    Tela.Evento(fm, "CmGravar_Click");
                }, "Incluído");
                var produto = new Modelo.Cadastro.Produto { Codigo = codigo };
                // Ler returns an empty string when the read succeeds.
                Assert.Equal("", ProdutoDAL.Ler(produto));
                Assert.Equal("Bolo de teste", produto.Nome);
                Assert.Equal(25.9m, produto.PrecoVenda1);
                Assert.Equal("0000000", produto.CodCest);
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(codigo);
                // Removes the CEST/NCM pairing that the save created for this NCM.
                CadastrosBancoTests.Executa("delete from CestNCM where Cest = '0000000' and NCM = @Codigo", "22021000");
            }
        }

        [Fact]
        public void Imagem_EntraNaGaleriaComoPrincipalEFicaGravada()
        {
            Tela.Produto("TSTP02", "Torta de teste");
            // A 1x1 PNG, as the images table holds it.
            var imagem = new Imagem { Origem = "PRODUTO", Nome = "torta", Descricao = "Foto de teste", Conteudo = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==" };
            // Incluir returns an empty string on success, and the test then uses imagem.Id for the
            // screen and for cleanup.
            Assert.Equal("", ImagemDAL.Incluir(imagem));
            try
            {
                using var fm = new FmProdutos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmCodigo").Text = "TSTP02";
                    Tela.Evento(fm, "CmCodigo_Leave");
                    Tela.Controle<TabControl>(fm, "TabTab").SelectedTab = Tela.Controle<TabPage>(fm, "TabAbaImagens");
                    // Lets the tab switch finish before the tab's controls are used.
                    Application.DoEvents();
                    var id = Tela.Controle<TextBox>(fm, "CmIdImagem");
                    var principal = Tela.Controle<ComboBox>(fm, "CmTipoImagem");
                    id.Focus();
                    id.Text = imagem.Id.ToString();
                    // Leaving the id for the flag, as the user tabs on, reads the picture.
                    principal.Focus();
                    // Focus changes raise their events through the message loop, and DoEvents runs
                    // them here.
                    Application.DoEvents();
                    // The id still holds its value after the read, so the screen accepted the
                    // picture.
                    Assert.Equal(imagem.Id.ToString(), id.Text);
                    principal.SelectedValue = "S";
                    Tela.Evento(fm, "CmEditarImagem_Click");
                    Application.DoEvents();
                    // The flag value "S" is shown in the grid as "Sim".
                    Assert.Equal("Sim", Tela.Controle<DataGridView>(fm, "CmImagens").Rows[0].Cells["ImagemTipo"].Value);
                    Tela.Evento(fm, "CmGravar_Click");
                }, "Alterado");
                var galeria = ProdutoImagemDAL.LerImagensProduto("TSTP02");
                // Single requires the gallery to hold exactly this one picture.
                Assert.Equal(imagem.Id, Assert.Single(galeria).Imagem.Id);
                Assert.True(galeria[0].FlagPrincipal);
                fm.Close();
            }
            finally
            {
                // The product's image links are deleted before the image and the product.
                CadastrosBancoTests.Executa("delete from ProdutosImagens where Produto = @Codigo", "TSTP02");
                ImagemDAL.Excluir(imagem.Id);
                Tela.RemoveProduto("TSTP02");
            }
        }

        /// <summary>The movement statement lists a note line whose real quantity is zero (its unit
        /// price left blank) and the product's other lines.</summary>
        [Fact]
        public void Extrato_ListaALinhaDeQuantidadeRealZero()
        {
            Tela.Produto("TSTP03", "Produto do extrato");
            // Two lines on a note dated today: 2 units with proportion 1 and value 10, and 1 unit
            // with proportion 0, real quantity 0 and value 5.
            CadastrosBancoTests.Executa("insert into MV (Seq, Filial, Fato, TipoNota, Status, ChaveNFe, DataEmissao) values (990403, '01', 'SAI', 'N', 'N', '', convert(date, getdate())); " +
                "insert into MVItens (SeqNota, Item, Produto, Quantidade, Proporcao, QuantidadeReal, Valor) values (990403, 1, @Codigo, 2, 1, 2, 10), (990403, 2, @Codigo, 1, 0, 0, 5)", "TSTP03");
            try
            {
                using var fm = new FmProdutos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmCodigo").Text = "TSTP03";
                    Tela.Evento(fm, "CmCodigo_Leave");
                    Tela.Evento(fm, "BtPesquisarExtrato_Click");
                });
                var linhas = (System.Data.DataTable)Tela.Controle<Syncfusion.WinForms.DataGrid.SfDataGrid>(fm, "GridExtrato").DataSource;
                // Both lines appear, so the line with zero real quantity is not dropped.
                Assert.Equal(2, linhas.Rows.Count);
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from MVItens where SeqNota = 990403; delete from MV where Seq = 990403", "");
                Tela.RemoveProduto("TSTP03");
            }
        }
    }
}
