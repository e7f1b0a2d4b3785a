// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVSeries
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmProduto;
        private TextBox CmSeries;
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
            CmProduto = new Label();
            CmSeries = new TextBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            CmProduto.Location = new Point(12, 12);
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new Size(420, 15);
            CmProduto.Text = "";
            CmSeries.Location = new Point(12, 34);
            CmSeries.Name = "CmSeries";
            CmSeries.Size = new Size(424, 220);
            CmSeries.Multiline = true;
            CmSeries.ScrollBars = ScrollBars.Vertical;
            BtVoltar.Location = new Point(250, 264);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(346, 264);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(448, 300);
            Controls.Add(CmProduto);
            Controls.Add(CmSeries);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVSeries";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Números de Série          [FmMVSeries]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
