/*
 * Runs the purchase map screen FmMapaCompras on the shared database. Tests create products and
 * fire CmCalcular_Click, which fills GridReposicao with ProdutoGiro rows, then check the
 * restocking suggestion, a product's detail in GridGiro, the print dialog and the help window. A
 * button that opens a modal dialog does not return until that dialog closes. A WinForms Timer
 * therefore ticks during the dialog's message loop, finds the dialog among Application.OpenForms,
 * reads it and closes it. Products and notes inserted by a test are removed in finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Modelo.Cadastro;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Comercial;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The purchase map lists the saved merchandise in the restocking map when it
    /// calculates, details a product's movement and hands the map to print; its help closes.</summary>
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
                // Contains is used rather than Single, because other products in the database are
                // listed too.
                Assert.Contains(grid.View.Records, r => ((ProdutoGiro)r.Data).Produto.Nome == "Produto do mapa");
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>A product with a minimum in its branches and no maximum (0, as every new
        /// product's branch rows start) is suggested for restocking up to that minimum.</summary>
        [Fact]
        public void Calcular_SugereOMinimoDoProdutoSemMaximo()
        {
            var produto = Tela.Produto("TSTM95", "Produto sem máximo");
            // Sets a minimum of 5 on every branch row of the product, leaving its maximum at the
            // starting 0.
            CadastrosBancoTests.Executa("update ProdutosFiliais set QMinima = 5 where Produto = @Codigo", produto.Codigo);
            try
            {
                using var fm = new FmMapaCompras();
                Tela.Abre(fm, () => Tela.Evento(fm, "CmCalcular_Click"));
                var grid = Tela.Controle<SfDataGrid>(fm, "GridReposicao");
                var giro = grid.View.Records.Select(r => (ProdutoGiro)r.Data).Single(g => g.Produto.Codigo == produto.Codigo);
                // The check only requires at least 5, and it reports the actual ARepor if it
                // fails.
                Assert.True(giro.ARepor >= 5m, giro.ARepor.ToString());
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>The detail of a product sold today (2 units) counts its own sales since the
        /// first day of the month six months back, whatever other products there are.</summary>
        [Fact]
        public void Detalhe_SomaAsSaidasDoProdutoDesdeSeisMeses()
        {
            var produtos = new[] { Tela.Produto("TSTM06", "Produto vendido"), Tela.Produto("TSTM07", "Outro produto") };
            // Inserts, directly in SQL, a sale dated today with one item of 2 units of TSTM06.
            // TSTM07 gets no sale, so a total of 2 shows the other product was left out.
            CadastrosBancoTests.Executa("insert into MV (Seq, Filial, Fato, TipoNota, Status, ChaveNFe, DataEmissao) values (990402, '01', 'SAI', 'N', 'N', '', getdate()); " +
                "insert into MVItens (SeqNota, Produto, Quantidade, Proporcao, QuantidadeReal) values (990402, @Codigo, 2, 1, 2)", produtos[0].Codigo);
            try
            {
                using var fm = new FmMapaCompras();
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "CmCalcular_Click");
                    var grid = Tela.Controle<SfDataGrid>(fm, "GridReposicao");
                    // The double-click handler reads the selected row, so the row is selected
                    // first. The handler is private, so it is called by reflection with a null
                    // sender and null arguments.
                    grid.SelectedItem = grid.View.Records.Single(r => ((ProdutoGiro)r.Data).Produto.Codigo == "TSTM06").Data;
                    fm.GetType().GetMethod("GridReposicao_CellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { null, null });
                });
                var giro = (IList<Tupla>)Tela.Controle<SfDataGrid>(fm, "GridGiro").DataSource;
                // The total is compared as text, so the expected 2 is formatted with N2 in the
                // same culture the screen uses.
                Assert.Equal(2m.ToString("N2"), giro.Single(t => t.C1 == "Total").C2);
                fm.Close();
            }
            finally
            {
                CadastrosBancoTests.Executa("delete from MVItens where SeqNota = 990402; delete from MV where Seq = 990402", "");
                foreach (var produto in produtos) Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Imprimir_EntregaOMapaAoDialogoDeImpressao()
        {
            var produto = Tela.Produto("TSTM08", "Produto impresso");
            try
            {
                string titulo = null;
                int linhas = -1;
                // A System.Windows.Forms.Timer ticks on the UI thread, so it still fires while the
                // print dialog's modal loop is running.
                var relogio = new System.Windows.Forms.Timer { Interval = 100 };
                relogio.Tick += (s, e) =>
                {
                    // Ticks that come before the search dialog opens return without doing
                    // anything.
                    if (!(Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is global::TortaVio.Pesquisa.FmPesquisar) is Form dialogo)) return;
                    titulo = dialogo.Text;
                    linhas = Tela.Controle<DataGridView>(dialogo, "Grid").Rows.Count;
                    dialogo.Close();
                };
                using var fm = new FmMapaCompras();
                Tela.Abre(fm, () =>
                {
                    Tela.Evento(fm, "CmCalcular_Click");
                    relogio.Start();
                    // PerformClick returns only after the tick has closed the dialog, and the
                    // timer is stopped after that.
                    Tela.Controle<Button>(fm, "BtImprimir").PerformClick();
                    relogio.Stop();
                });
                var mapa = Tela.Controle<SfDataGrid>(fm, "GridReposicao");
                Assert.Contains(mapa.View.Records, r => ((ProdutoGiro)r.Data).Produto.Codigo == produto.Codigo);
                // The dialog's title, and a row count equal to the map's record count, show that
                // the whole map was handed to print.
                Assert.Equal(("Mapa de Reposição", mapa.View.Records.Count), (titulo, linhas));
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Doc_AjudaFechaPeloSair()
        {
            bool fechou = false;
            var relogio = new System.Windows.Forms.Timer { Interval = 100 };
            relogio.Tick += (s, e) =>
            {
                if (!(Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is global::TortaVio.Configuracao.FmDoc) is Form ajuda)) return;
                // The timer stops at the first tick that finds the help window, so BtSair is
                // clicked only once.
                relogio.Stop();
                Tela.Controle<Button>(ajuda, "BtSair").PerformClick();
                fechou = true;
            };
            using var fm = new FmMapaCompras();
            Tela.Abre(fm, () =>
            {
                relogio.Start();
                Tela.Controle<Button>(fm, "BtDoc").PerformClick();
            });
            Assert.True(fechou);
            // fechou shows the tick ran, and this check shows that clicking BtSair really closed
            // the help window.
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is global::TortaVio.Configuracao.FmDoc);
            fm.Close();
        }
    }
}
