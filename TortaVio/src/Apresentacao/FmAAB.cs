/*
 * Main window, in two stages. First the identification panel takes the user name and password and
 * asks UsuarioServico.Login. When a user comes back, the panel is hidden, the title shows
 * Comum.Versao and Comum.UsuarioNome, and the menu is built from the items of Comum.MenuAtivo.
 * Each menu item carries its MenuItem in Tag, and clicking it hands the program name to
 * FmExecucao.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using MenuItem = Modelo.Configuracao.MenuItem;
using Persistencia.Configuracao;
using Servico.Cadastro;
using TortaVio.Ferramentas;

namespace TortaVio.Apresentacao
{
    /// <summary>
    /// Janela principal: identifica o usuário e mostra o menu ativo da sua regra de segurança;
    /// cada item de menu abre a sua tela pelo nome do programa.
    /// </summary>
    public partial class FmAAB : Form
    {
        private MenuStrip MenuPrincipal;
        private Panel PnIdentificacao;
        private Label label1;
        private Label label2;
        private TextBox CmUsuario;
        private TextBox CmSenha;
        private Button BtEntrar;

        public FmAAB()
        {
            InitializeComponent();
        }

        private void BtEntrar_Click(object sender, EventArgs e)
        {
            try
            {
                UsuarioServico usuarioServico = new("FmIdent");
                // The user name is trimmed, but the password is passed exactly as typed, spaces
                // included.
                var usuario = usuarioServico.Login(CmUsuario.Text.Trim(), CmSenha.Text);
                // A null user means the login was refused: the service's notifications give the
                // reason, and the panel stays up for another try.
                if (usuario == null)
                {
                    MessageBox.Show(usuarioServico.Notificacoes.ExibeErros, "Identificação", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                PnIdentificacao.Visible = false;
                Text = "TortaVio " + Comum.Versao + " - " + Comum.UsuarioNome;
                CarregaMenu();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na identificação. " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Monta o menu em ordem de código ("1", "1.1", "1.2", "2" ...), cada item sob o seu
        /// superior. Itens fantasmas (tipo "F") guardam permissões e não entram no menu.
        /// </summary>
        private void CarregaMenu()
        {
            // Clearing first lets the menu be rebuilt without duplicating items.
            MenuPrincipal.Items.Clear();
            var nos = new Dictionary<string, ToolStripMenuItem>();
            // A null active menu is read as the empty code, and type F items are dropped before
            // sorting.
            foreach (MenuItem item in MenuItemDAL.GetTable(Comum.MenuAtivo ?? "")
                         .Where(x => x.Tipo != "F")
                         .OrderBy(x => x.Codigo, new ComparadorCodigo()))
            {
                var no = new ToolStripMenuItem(item.Nome) { Tag = item };
                // Items with no program get no click handler, so they only open their submenu.
                if (item.Programa != "")
                    no.Click += ItemMenu_Click;
                // If two items share a code, the later one replaces the earlier in the lookup, and
                // the children that follow attach to it.
                nos[item.Codigo] = no;
                // The code order puts every parent before its children, for example "1" before
                // "1.1". A child whose superior is absent from the lookup, such as a filtered type
                // F item, lands on the top level.
                if (nos.TryGetValue(item.CodigoSuperior, out var superior))
                    superior.DropDownItems.Add(no);
                else
                    MenuPrincipal.Items.Add(no);
            }
        }

        private void ItemMenu_Click(object sender, EventArgs e)
        {
            // The MenuItem that CarregaMenu stored in Tag supplies the program name and the label
            // for the error message.
            var item = (MenuItem)((ToolStripMenuItem)sender).Tag;
            try
            {
                new FmExecucao().InstanciaTelaPeloNome(item.Programa);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha ao abrir " + item.Nome + ". " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Compara códigos de menu parte a parte, as partes numéricas como números.
        /// </summary>
        private class ComparadorCodigo : IComparer<string>
        {
            /// <summary>
            /// Example: "1.10" against "1.9" compares 10 with 9, so it sorts after, where plain
            /// text order would put it first. "1" against "1.1" ties on the shared part, so the
            /// shorter code sorts first. A part that is not a number on both sides falls back to
            /// ordinal text comparison.
            /// </summary>
            public int Compare(string a, string b)
            {
                string[] pa = a.Split('.'), pb = b.Split('.');
                for (int i = 0; i < Math.Min(pa.Length, pb.Length); i++)
                {
                    int c = int.TryParse(pa[i], out int na) && int.TryParse(pb[i], out int nb)
                        ? na.CompareTo(nb) : string.CompareOrdinal(pa[i], pb[i]);
                    if (c != 0) return c;
                }
                return pa.Length.CompareTo(pb.Length);
            }
        }

        private void InitializeComponent()
        {
            MenuPrincipal = new MenuStrip();
            PnIdentificacao = new Panel();
            label1 = new Label();
            label2 = new Label();
            CmUsuario = new TextBox();
            CmSenha = new TextBox();
            BtEntrar = new Button();
            PnIdentificacao.SuspendLayout();
            SuspendLayout();
            MenuPrincipal.Name = "MenuPrincipal";
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Text = "Usuário";
            label2.AutoSize = true;
            label2.Location = new Point(12, 45);
            label2.Text = "Senha";
            CmUsuario.Location = new Point(80, 12);
            CmUsuario.Size = new Size(150, 20);
            CmSenha.Location = new Point(80, 42);
            CmSenha.Size = new Size(150, 20);
            CmSenha.PasswordChar = '*';
            BtEntrar.Location = new Point(155, 72);
            BtEntrar.Size = new Size(75, 24);
            BtEntrar.Text = "Entrar";
            BtEntrar.Click += BtEntrar_Click;
            PnIdentificacao.Controls.Add(label1);
            PnIdentificacao.Controls.Add(label2);
            PnIdentificacao.Controls.Add(CmUsuario);
            PnIdentificacao.Controls.Add(CmSenha);
            PnIdentificacao.Controls.Add(BtEntrar);
            PnIdentificacao.Location = new Point(20, 40);
            PnIdentificacao.Size = new Size(250, 110);
            AcceptButton = BtEntrar;
            ClientSize = new Size(800, 450);
            Controls.Add(PnIdentificacao);
            Controls.Add(MenuPrincipal);
            MainMenuStrip = MenuPrincipal;
            Name = "FmAAB";
            Text = "TortaVio";
            PnIdentificacao.ResumeLayout(false);
            PnIdentificacao.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
