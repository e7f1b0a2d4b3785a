using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Modelo.Configuracao;
using Persistencia.Configuracao;
using Syncfusion.WinForms.DataGrid;
using Tests.Database;
using TortaVio.Configuracao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>The tax rules screen lists, on opening, the rules and formulas saved in the database, shows a rule
    /// whose code is entered and saves a new one.</summary>
    [Collection("Banco")]
    public class FmRegrasImpostosTests
    {
        /// <summary>
        /// These are the same two constructions as Tela.Prepara; the objects are made only for what
        /// their constructors set up and are then dropped.
        /// </summary>
        public FmRegrasImpostosTests()
        {
            new CadastrosBancoTests();
            new Modelo.Cadastro.Generico();
        }

        [Fact]
        public void Abertura_ListaRegrasEFormulasEOCodigoMostraARegra()
        {
            var imposto = new Imposto { Codigo = "TSTM1", Descricao = "Imposto de teste", CodRegraFiscal = "TSTM1" };
            var regra = new RegraImposto();
            // Every condition list "*" (any value), as the screen starts a new rule.
            foreach (var p in typeof(RegraImposto).GetProperties().Where(p => p.PropertyType == typeof(string)))
                p.SetValue(regra, "*");
            (regra.Codigo, regra.Nome, regra.Ordem, regra.CodTexto, regra.Imposto) = ("TSTM1", "Regra de teste", 1, "", imposto);
            Limpa(regra, imposto);
            // Rows go in the order they name each other: the fiscal rule, then the tax naming it
            // through CodRegraFiscal, then the rule naming the tax.
            CadastrosBancoTests.Executa("insert into RegrasFiscais (Codigo, Nome) values (@Codigo, 'Regra fiscal de teste')", "TSTM1");
            ImpostoDAL.Incluir(imposto);
            RegraImpostoDAL.Incluir(regra);
            try
            {
                // The screen is shown without Tela.Abre, so no dialog is watched here. DoEvents
                // lets what runs on showing fill the grids before they are read.
                using var fm = new FmRegrasImpostos();
                fm.Show();
                Application.DoEvents();

                // Find with true searches nested containers too; [0] throws if no control has that
                // name.
                var regras = (SfDataGrid)fm.Controls.Find("CmListaRegras", true)[0];
                var formulas = (SfDataGrid)fm.Controls.Find("CmListaFormulas", true)[0];
                // Other rules may be listed too, so the test looks for its own by name rather than
                // counting records.
                Assert.Contains(regras.View.Records, r => ((RegraImposto)r.Data).Nome == "Regra de teste");
                Assert.Contains(formulas.View.Records, r => ((Imposto)r.Data).Descricao == "Imposto de teste");

                // Leaving the code box shows the rule of that code.
                var codigo = (TextBox)fm.Controls.Find("CmCodigo", true)[0];
                var nome = (TextBox)fm.Controls.Find("CmNome", true)[0];
                codigo.Focus();
                // The text is set while the code box still has focus, so moving focus to the name
                // box leaves the code box with TSTM1 already in it.
                codigo.Text = "TSTM1";
                nome.Focus();
                Application.DoEvents();
                Assert.Equal("Regra de teste", nome.Text);
                fm.Close();
            }
            finally
            {
                // This also runs when an assertion fails, so TSTM1 rows never outlive the test.
                Limpa(regra, imposto);
            }
        }

        /// <summary>When the formula editor closes, the formula list shows the formulas saved
        /// while it was open.</summary>
        [Fact]
        public void Formulas_AoFecharOEditorListaAFormulaNova()
        {
            var imposto = new Imposto { Codigo = "TSTM1", Descricao = "Imposto novo", CodRegraFiscal = "TSTM1" };
            // No rule is inserted in this test, so the rule passed here carries only the code
            // Limpa needs.
            Limpa(new RegraImposto { Codigo = "TSTM1" }, imposto);
            CadastrosBancoTests.Executa("insert into RegrasFiscais (Codigo, Nome) values (@Codigo, 'Regra fiscal de teste')", "TSTM1");
            try
            {
                using var fm = new FmRegrasImpostos();
                // Abre gets no expected notices, so any dialog or unhandled exception fails the
                // test. Dialogos answers the FmImpostos editor that the click opens; the grid is
                // checked only after the editor has closed.
                Tela.Abre(fm, () => Tela.Dialogos(() => Tela.Evento(fm, "CmFormulas_Click"), new Dictionary<string, Action<Form>>
                {
                    ["FmImpostos"] = editor =>
                    {
                        // The answer saves the tax through ImpostoDAL while the editor is open, as
                        // saving in the editor would, and then closes it.
                        ImpostoDAL.Incluir(imposto);
                        editor.Close();
                    }
                }));
                var formulas = Tela.Controle<SfDataGrid>(fm, "CmListaFormulas");
                Assert.Contains(formulas.View.Records, r => ((Imposto)r.Data).Descricao == "Imposto novo");
                fm.Close();
            }
            finally
            {
                Limpa(new RegraImposto { Codigo = "TSTM1" }, imposto);
            }
        }

        [Fact]
        public void Gravar_IncluiARegraNovaComAsListasQueATelaNaoTem()
        {
            var imposto = new Imposto { Codigo = "TSTM1", Descricao = "Imposto de teste", CodRegraFiscal = "TSTM1" };
            var regra = new RegraImposto { Codigo = "TSTM1" };
            Limpa(regra, imposto);
            CadastrosBancoTests.Executa("insert into RegrasFiscais (Codigo, Nome) values (@Codigo, 'Regra fiscal de teste')", "TSTM1");
            ImpostoDAL.Incluir(imposto);
            try
            {
                using var fm = new FmRegrasImpostos();
                Tela.Abre(fm, () =>
                {
                    Tela.Controle<TextBox>(fm, "CmCodigo").Text = "TSTM1";
                    Tela.Controle<TextBox>(fm, "CmNome").Text = "Regra nova";
                    Tela.Controle<TextBox>(fm, "CmOrdem").Text = "10";
                    Tela.Controle<TextBox>(fm, "TbImposto").Text = "TSTM1";
                    // The handler is invoked with a null sender. The save's notice must be the
                    // only dialog and must contain "Incluído", the text passed to Abre.
                    Tela.Evento(fm, "BtGravar_Click");
                }, "Incluído");
                // Ler returns "" when it finds the rule, and it fills regra from the database;
                // Ordem comes back as the number typed as "10".
                Assert.Equal("", RegraImpostoDAL.Ler(regra));
                Assert.Equal(("Regra nova", 10, "TSTM1"), (regra.Nome, regra.Ordem, regra.Imposto.Codigo));
                // The note types the screen has no field for: any.
                Assert.Equal("*", regra.TipoNotaLista);
                fm.Close();
            }
            finally
            {
                Limpa(regra, imposto);
            }
        }

        /// <summary>The screens laid out without a designer of the first commit: each tab page holds
        /// fields of its own, and no caption is a control's name or a placeholder such as label23.</summary>
        [Theory]
        [InlineData(typeof(FmRegrasImpostos))]
        [InlineData(typeof(global::TortaVio.Comercial.FmMapaCompras))]
        [InlineData(typeof(global::TortaVio.Movimentacao.FmMVEntrada))]
        public void Legendas_CadaAbaMostraOsSeusCamposComPalavras(Type tela)
        {
            using var fm = (Form)Activator.CreateInstance(tela);
            var controles = Todos(fm).ToList();
            // A non-empty caption fails when it equals the name, or ends the name and has a
            // lowercase letter followed by a capital, or is a default name. For example, with name
            // "CmListaRegras", the caption "ListaRegras" fails and "Regras" passes.
            Assert.DoesNotContain(controles, c => c.Text != "" && (c.Text == c.Name || c.Name.EndsWith(c.Text) && Regex.IsMatch(c.Text, "[a-z][A-Z]")
                || Regex.IsMatch(c.Text, "^(label|groupBox|tabPage|radioButton|textBox)[0-9]*$")));
            // Each tab page needs at least one descendant that is not a Panel or GroupBox, so a
            // page holding only empty containers fails.
            Assert.All(controles.OfType<TabPage>(), aba => Assert.Contains(Todos(aba), c => !(c is Panel || c is GroupBox)));
        }

        /// <summary>
        /// Walks the tree depth-first: each child, then its descendants, with pai itself left out.
        /// </summary>
        static IEnumerable<Control> Todos(Control pai) => pai.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Todos(c)));

        /// <summary>
        /// Deletes in the reverse order of the inserts. The fiscal rule is always deleted by the
        /// fixed code TSTM1, whatever codes are passed in.
        /// </summary>
        static void Limpa(RegraImposto regra, Imposto imposto)
        {
            if (RegraImpostoDAL.Existe(regra.Codigo)) RegraImpostoDAL.Excluir(regra);
            if (ImpostoDAL.Existe(imposto.Codigo) == "") ImpostoDAL.Excluir(imposto);
            CadastrosBancoTests.Executa("delete from RegrasFiscais where Codigo = @Codigo", "TSTM1");
        }
    }
}
