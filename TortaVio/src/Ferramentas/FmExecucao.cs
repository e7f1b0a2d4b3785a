/*
 * Opens a form of this program by its class name, typed in the box and launched by the button or
 * Enter. InstanciaTelaPeloNome looks in the assembly for a non-abstract Form type with that name
 * and creates it. It then shows the form beside the open windows or, when none is open, runs it as
 * the program's window.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Execução: abre uma tela pelo nome da sua classe.
    /// </summary>
    public partial class FmExecucao : Form
    {
        private Label label1;
        private TextBox CmTela;
        private Button BtExecutar;

        public FmExecucao()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cria a tela cuja classe tem o nome dado e a mostra. Sem janela aberta no programa (tela
        /// pedida pela linha de comando), a tela passa a ser a janela do programa.
        /// </summary>
        public void InstanciaTelaPeloNome(string nomeTela)
        {
            // The match is exact and case-sensitive after trimming: " FmProdutos " finds
            // FmProdutos, but "fmprodutos" finds nothing. A null name matches no type and ends in
            // the exception below.
            var tipo = typeof(FmExecucao).Assembly.GetTypes()
                .FirstOrDefault(t => t.Name == nomeTela?.Trim() && typeof(Form).IsAssignableFrom(t) && !t.IsAbstract);
            if (tipo == null)
                throw new Exception("Tela não localizada: " + nomeTela);

            // The type needs a public parameterless constructor.
            Form tela = (Form)Activator.CreateInstance(tipo);
            if (Application.OpenForms.Count > 0)
            {
                tela.Show();
                tela.Focus();
            }
            else
                Application.Run(tela);
        }

        private void BtExecutar_Click(object sender, EventArgs e)
        {
            try
            {
                InstanciaTelaPeloNome(CmTela.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha ao abrir a tela. " + ex.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            CmTela = new TextBox();
            BtExecutar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Text = "Tela";
            CmTela.Location = new Point(60, 12);
            CmTela.Size = new Size(200, 20);
            BtExecutar.Location = new Point(270, 10);
            BtExecutar.Size = new Size(80, 24);
            BtExecutar.Text = "Executar";
            BtExecutar.Click += BtExecutar_Click;
            AcceptButton = BtExecutar;
            ClientSize = new Size(362, 46);
            Controls.Add(label1);
            Controls.Add(CmTela);
            Controls.Add(BtExecutar);
            Name = "FmExecucao";
            Text = "Execução";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
