// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVEtiquetaEmissao
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmModelo;
        private DataGridView GridEtiquetas;
        private Button BtVoltar;
        private Button BtConfirmar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            CmModelo = new TextBox();
            GridEtiquetas = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridEtiquetas).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Modelo (FRX)";
            CmModelo.Location = new Point(100, 12);
            CmModelo.Name = "CmModelo";
            CmModelo.Size = new Size(348, 20);
            GridEtiquetas.Location = new Point(12, 40);
            GridEtiquetas.Name = "GridEtiquetas";
            GridEtiquetas.Size = new Size(436, 230);
            GridEtiquetas.AllowUserToAddRows = false;
            GridEtiquetas.Columns.Add("Codigo", "Código");
            GridEtiquetas.Columns.Add("Nome", "Nome");
            GridEtiquetas.Columns.Add("Quantidade", "Quantidade");
            GridEtiquetas.Columns["Codigo"].ReadOnly = true;
            GridEtiquetas.Columns["Nome"].ReadOnly = true;
            BtVoltar.Location = new Point(254, 284);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 284);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Imprimir";
            BtConfirmar.Click += BtImprimir_Click;
            ClientSize = new Size(460, 320);
            Controls.Add(label1);
            Controls.Add(CmModelo);
            Controls.Add(GridEtiquetas);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVEtiquetaEmissao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Etiquetas da Nota          [FmMVEtiquetaEmissao]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridEtiquetas).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
