// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Ferramentas
{
    partial class FmCarregando2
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
            CmMensagem.Text = "Carregando...";
            CmMensagem.TextAlign = ContentAlignment.MiddleCenter;
            ClientSize = new Size(320, 60);
            Controls.Add(CmMensagem);
            KeyPreview = true;
            Name = "FmCarregando2";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Carregando          [FmCarregando2]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
