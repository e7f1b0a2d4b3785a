/*
 * Drives the work order screen FmPcpOS against the test database. Each test creates a product and
 * a saved order, through the Tela helpers or through PcpOSDAL.Incluir, then opens the form with
 * Tela.Abre. Inside, it types into controls looked up by name and raises their handlers by name.
 * It then reads back grids, list views, button states or the form's private os field. Each test
 * deletes its order and product in a finally block, so a failed assertion still removes them. The
 * "Banco" collection stops xUnit from running these tests in parallel with the other tests of that
 * collection, which share the database.
 */
using Modelo.Producao;
using Persistencia.Producao;
using Syncfusion.WinForms.DataGrid;
using System.Linq;
using System.Windows.Forms;
using Tests.Database;
using TortaVio.Producao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The work order screen shows a saved order, with its phases and its views, when its number is entered, copies it, and attaches a print model to a phase.</summary>
    [Collection("Banco")]
    public class FmPcpOSTests
    {
        /// <summary>
        /// Tela.Prepara runs before every test, since xUnit builds a new instance of the class for
        /// each test method.
        /// </summary>
        public FmPcpOSTests() => Tela.Prepara();

        [Fact]
        public void Numero_MostraAOrdemEAsFases()
        {
            var produto = Tela.Produto("TSTM02", "Produto da OS");
            var os = Tela.OS(produto);
            try
            {
                // The using declaration disposes the form when the try block ends, even if an
                // assertion throws first.
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    // Setting the text alone loads nothing: the order is read only when
                    // CmNumero_Leave is raised, as if the user had left the number field.
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                });
                Assert.Equal("OS de teste", Tela.Controle<TextBox>(fm, "CmNome").Text);
                Assert.Equal("Produto da OS", Tela.Controle<Control>(fm, "CmProdutoNome").Text);
                var fases = Tela.Controle<SfDataGrid>(fm, "GridFases");
                // Single fails unless the grid holds exactly one phase, so this also checks that
                // no phase is doubled or lost.
                Assert.Equal("Montagem", ((PcpOSFase)fases.View.Records.Single().Data).Nome);
                // Árvore, Resumo dos Insumos and Execução: every cell Mostragem fills has its column
                foreach (var lista in new[] { "CmArvore", "CmResumo", "LvExecucao" }.Select(n => Tela.Controle<ListView>(fm, n)))
                    Assert.All(lista.Items.Cast<ListViewItem>(), l => Assert.True(l.SubItems.Count <= lista.Columns.Count, lista.Name));
                // The tree lists three rows, in this order: the product's code, "01", then the
                // product's code again.
                var arvore = Tela.Controle<ListView>(fm, "CmArvore").Items.Cast<ListViewItem>().Select(l => l.Text).ToArray();
                Assert.Equal(new[] { produto.Codigo, "01", produto.Codigo }, arvore);
                // the order's own row holds its origin, unit and quantity under those columns, as its inputs do
                Assert.Equal("Estoque", Tela.Controle<ListView>(fm, "CmArvore").Items[0].SubItems[2].Text);
                // The summary holds one row, for the product's code.
                Assert.Equal(produto.Codigo, Tela.Controle<ListView>(fm, "CmResumo").Items.Cast<ListViewItem>().Single().Text);
                // Checks the layout: the models grid must start at or below the bottom edge of the
                // edit button.
                Assert.True(Tela.Controle<SfDataGrid>(fm, "GridModelos").Top >= Tela.Controle<Button>(fm, "CmModeloEditar").Bottom);
                fm.Close();
            }
            finally
            {
                // The order is deleted before the product it refers to, which is the reverse of
                // the order in which they were created.
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Numero_InexistenteDepoisDeUmaOrdemNaoGravaNemExclui()
        {
            var produto = Tela.Produto("TSTM42", "Produto da OS");
            var os = Tela.OS(produto);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmNome").Focus();
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                    // Adding 1000 to a real number is taken to give a number with no order in the
                    // test database; the screen's message is expected to say so.
                    Tela.Controle<TextBox>(fm, "CmId").Text = (os.Id + 1000).ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                }, "Não existe OS");
                // the earlier order's header and phases stay shown, so saving would store them as a new order without phases
                Assert.False(Tela.Controle<Button>(fm, "CmGravar").Enabled);
                // Delete is disabled too, so the earlier order cannot be removed while an unknown
                // number is typed.
                Assert.False(Tela.Controle<Button>(fm, "CmExcluir").Enabled);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Numero_ResumoCustaOInsumoDeCadaFaseUmaVez()
        {
            var produto = Tela.Produto("TSTM37", "Insumo em duas fases");
            // Sets the average cost straight in the database, so the costing below starts from a
            // known 10 per unit.
            CadastrosBancoTests.Executa("update Produtos set CustoMedio = 10 where Codigo = @Codigo", produto.Codigo);
            var os = new PcpOS { Nome = "OS de teste", Descricao = "", CodFilial = "01", Quantidade = 3, Status = "IN" };
            os.Produto.Codigo = produto.Codigo;
            // the same input in two phases: 2 and 3 at average cost 10
            foreach (var (codigo, quantidade) in new[] { ("01", 2m), ("02", 3m) })
            {
                var fase = new PcpOSFase { CodFase = codigo, Nome = "Fase " + codigo, Descricao = "Fase", Quantidade = 3, CodCCusto = "01", Destino = "E", Status = "IN" };
                fase.Produto.Codigo = produto.Codigo;
                var insumo = new PcpOSInsumo { CodCCusto = "01", Texto = "Insumo do teste", QuantidadeConsumidaPrevista = quantidade };
                insumo.Produto.Codigo = produto.Codigo;
                fase.Insumos.Add(insumo);
                os.Fases.Add(fase);
            }
            // Incluir fills os.Id, which the screen is given and the cleanup uses.
            PcpOSDAL.Incluir(os);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                });
                // Single proves that the same input in two phases collapses into one summary row.
                var resumo = Tela.Controle<ListView>(fm, "CmResumo").Items.Cast<ListViewItem>().Single();
                // 2 + 3 = 5 units. The expected text is formatted with "0.0000" under the current
                // culture, so it matches the screen's output whatever the decimal separator is.
                Assert.Equal((5m).ToString("0.0000"), resumo.SubItems[2].Text);
                // 5 units × cost 10 = 50. If one phase were counted twice, the total would be 70
                // or 80.
                Assert.Equal((50m).ToString("0.0000"), resumo.SubItems[5].Text);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Insumo_SubstituidoFicaComOCentroDeCustoDaSuaFase()
        {
            // the phase works in cost centre 101; the screen opens on 01, the first of the list
            var produto = Tela.Produto("TSTM46", "Insumo substituido");
            var os = new PcpOS { Nome = "OS de teste", Descricao = "", CodFilial = "01", Quantidade = 3, Status = "IN" };
            os.Produto.Codigo = produto.Codigo;
            var fase = new PcpOSFase { CodFase = "01", Nome = "Montagem", Descricao = "Fase", Quantidade = 3, CodCCusto = "101", Destino = "E", Status = "IN" };
            fase.Produto.Codigo = produto.Codigo;
            // Ordem "1" is the key that CmInsumoOrdem names below, so the edit targets this input.
            var insumo = new PcpOSInsumo { CodCCusto = "101", Ordem = "1", Texto = "Insumo do teste", QuantidadeConsumidaPrevista = 6 };
            insumo.Produto.Codigo = produto.Codigo;
            fase.Insumos.Add(insumo);
            os.Fases.Add(fase);
            PcpOSDAL.Incluir(os);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                    // Phase 01, order 1, the same product and a new quantity of 4: the edit
                    // replaces the saved input of 6 instead of adding another one.
                    Tela.Controle<TextBox>(fm, "CmInsumoFase").Text = "01";
                    Tela.Controle<TextBox>(fm, "CmInsumoOrdem").Text = "1";
                    Tela.Controle<TextBox>(fm, "CmInsumoProduto").Text = produto.Codigo;
                    Tela.Controle<TextBox>(fm, "CmInsumoQuantidade").Text = "4";
                    Tela.Evento(fm, "CmInsumoEditar_Click");
                });
                // The edited order exists only in the form until it is saved, so the private field
                // os is read through reflection. GetField returns null if that field is renamed.
                var tela = (PcpOS)typeof(FmPcpOS).GetField("os", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(fm);
                var substituido = tela.Fases.Single().Insumos.Single();
                // The quantity 4 comes from the typed field, while the cost centre stays the
                // phase's 101 rather than the 01 the screen opens on.
                Assert.Equal((4m, "101"), (substituido.QuantidadeConsumidaPrevista, substituido.CodCCusto));
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void Copiar_DaOrdemConcluidaGravaUmaOrdemNova()
        {
            var produto = Tela.Produto("TSTM35", "Produto da copia");
            var os = Tela.OS(produto);
            // With 3 of 3 produced, ConcluirGeral concludes the order, so the copy is made from a
            // concluded order.
            os.Fases[0].QuantidadeProduzida = 3;
            PcpOSDAL.ConcluirGeral(os);
            // The copy object is created before the try block, so the finally block can see
            // whether an Id was ever found.
            var copia = new PcpOS();
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                    // Choosing "Copiar" and committing the choice turns the shown order into a
                    // copy. Gravar then saves it, and the expected message is "Incluída".
                    Tela.Controle<ComboBox>(fm, "CmFuncoes").SelectedItem = "Copiar";
                    Tela.Evento(fm, "CmFuncoes_SelectionChangeCommitted");
                    Tela.Evento(fm, "BtGravar_Click");
                }, "Incluída");
                fm.Close();
                // The copy is found as the highest order number for the test product, which relies
                // on the copy getting a higher number than the original.
                copia.Id = System.Convert.ToInt32(CadastrosBancoTests.Consulta("select max(Numero) from PcpOS where Produto = @Codigo", produto.Codigo));
                Assert.NotEqual(os.Id, copia.Id);
                // Ler returns an empty string on success and fills copia, including its phases.
                Assert.Equal("", PcpOSDAL.Ler(copia));
                var fase = copia.Fases.Single();
                // The copy starts over: the order and its phase are back to "IN", with nothing
                // produced.
                Assert.Equal(("IN", "IN", 0m), (copia.Status, fase.Status, fase.QuantidadeProduzida));
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                // Deletes the copy only when a number was found, so a test that failed before
                // saving does not delete order 0.
                if (copia.Id != 0) PcpOSDAL.Excluir(copia);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        [Fact]
        public void ModeloDeFase_IncluiOModeloNaFase()
        {
            var produto = Tela.Produto("TSTM36", "Produto da OS com modelo");
            var os = Tela.OS(produto);
            try
            {
                using var fm = new FmPcpOS();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmId").Text = os.Id.ToString();
                    Tela.Evento(fm, "CmNumero_Leave");
                    // Phase 01 and model "FASE" are entered, and the edit button attaches that
                    // model to the phase; the grid must then hold exactly one model row.
                    Tela.Controle<TextBox>(fm, "CmCodigoFaseModelo").Text = "01";
                    Tela.Controle<ComboBox>(fm, "CmModeloFase").SelectedValue = "FASE";
                    Tela.Evento(fm, "CmModeloEditar_Click");
                });
                Assert.Equal("FASE", ((PcpOSModelo)Tela.Controle<SfDataGrid>(fm, "GridModelos").View.Records.Single().Data).Modelo);
                fm.Close();
            }
            finally
            {
                PcpOSDAL.Excluir(os);
                Tela.RemoveProduto(produto.Codigo);
            }
        }
    }
}
