// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Ferramentas
{
    partial class FmCarregandoBoleto
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmMensagem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CmMensagem = new Label();
            SuspendLayout();
            CmMensagem.Location = new Point(12, 20);
            CmMensagem.Name = "CmMensagem";
            CmMensagem.Size = new Size(296, 20);
            CmMensagem.Text = "Gerando boletos...";
            CmMensagem.TextAlign = ContentAlignment.MiddleCenter;
            ClientSize = new Size(320, 60);
            Controls.Add(CmMensagem);
            KeyPreview = true;
            Name = "FmCarregandoBoleto";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Gerando Boletos          [FmCarregandoBoleto]";
            Shown += fm_Shown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
