using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests.Telas;
using TortaVio.Apresentacao;
using TortaVio.Producao;
using Xunit;

namespace Tests.TortaVio
{
    /// <summary>The main window: a screen its menu opens after a notice was shown opens beside it, and closing the screen leaves the program running.</summary>
    [Collection("Banco")]
    public class FmAABTests
    {
        public FmAABTests() => Tela.Prepara();

        private static T Campo<T>(FmAAB fm, string nome) =>
            (T)typeof(FmAAB).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);

        [Fact]
        public void TelaDoMenuDepoisDeUmAviso_FechaSemEncerrarOPrograma()
        {
            using var fm = new FmAAB();
            bool aberta = false, seguiu = false;
            var programas = new System.Collections.Generic.List<string>();
            // closes the refused login's notice, and the screen should it run as the program's window
            var relogio = new System.Windows.Forms.Timer { Interval = 200 };
            relogio.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox") || f is FmPcpOS).ToList())
                    f.Close();
            };
            var passo = new System.Windows.Forms.Timer { Interval = 100 };
            passo.Tick += (s, e) =>
            {
                passo.Stop();
                Campo<TextBox>(fm, "CmUsuario").Text = "ADMIN";
                Tela.Evento(fm, "BtEntrar_Click");
                Campo<TextBox>(fm, "CmSenha").Text = "admin";
                Tela.Evento(fm, "BtEntrar_Click");
                var itens = Campo<MenuStrip>(fm, "MenuPrincipal").Items.Cast<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>()).ToList();
                programas = itens.Select(m => ((Modelo.Configuracao.MenuItem)m.Tag).Programa).ToList();
                itens.First(m => ((Modelo.Configuracao.MenuItem)m.Tag).Programa == "FmPcpOS").PerformClick();
                var tela = Application.OpenForms.OfType<FmPcpOS>().SingleOrDefault();
                aberta = tela != null;
                tela?.Close();
                var depois = new System.Windows.Forms.Timer { Interval = 300 };
                depois.Tick += (a, b) => { depois.Stop(); seguiu = true; fm.Close(); };
                depois.Start();
            };
            relogio.Start();
            passo.Start();
            Application.Run(fm);
            relogio.Stop();
            Assert.True(aberta);
            Assert.True(seguiu);
            // the items step of a note opens only from the notes that save it
            Assert.DoesNotContain("FmMVItens", programas);
        }
    }
}
