// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Configuracao
{
    partial class FmDoc
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox CmTexto;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CmTexto = new TextBox();
            BtSair = new Button();
            SuspendLayout();
            CmTexto.Location = new Point(0, 0);
            CmTexto.Name = "CmTexto";
            CmTexto.Size = new Size(600, 420);
            CmTexto.Multiline = true;
            CmTexto.ReadOnly = true;
            CmTexto.ScrollBars = ScrollBars.Both;
            CmTexto.Dock = DockStyle.Fill;
            ClientSize = new Size(600, 420);
            BtSair.Name = "BtSair";
            BtSair.Text = "Sair";
            BtSair.Dock = DockStyle.Bottom;
            BtSair.DialogResult = DialogResult.Cancel;
            Controls.Add(CmTexto);
            Controls.Add(BtSair);
            CancelButton = BtSair;
            KeyPreview = true;
            Name = "FmDoc";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Documentação          [FmDoc]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
