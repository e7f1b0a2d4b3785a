// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Ferramentas
{
    partial class FmExibeImagem
    {
        private System.ComponentModel.IContainer components = null;
        private Panel PnImagem;
        private PictureBox ImImagem;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            PnImagem = new Panel();
            ImImagem = new PictureBox();
            PnImagem.SuspendLayout();
            SuspendLayout();
            PnImagem.AutoScroll = true;
            PnImagem.Dock = DockStyle.Fill;
            PnImagem.Controls.Add(ImImagem);
            ImImagem.Location = new Point(0, 0);
            ImImagem.SizeMode = PictureBoxSizeMode.AutoSize;
            ClientSize = new Size(640, 480);
            Controls.Add(PnImagem);
            Name = "FmExibeImagem";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Imagem          [FmExibeImagem]";
            PnImagem.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
