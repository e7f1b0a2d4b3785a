// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio._Util
{
    partial class FmBox
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmMensagem;
        private TextBox CmValor;
        private Button BtRecusar;
        private Button BtConfirmar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CmMensagem = new Label();
            CmValor = new TextBox();
            BtRecusar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            CmMensagem.Location = new Point(12, 12);
            CmMensagem.Name = "CmMensagem";
            CmMensagem.Size = new Size(376, 30);
            CmMensagem.Text = "";
            CmValor.Location = new Point(12, 50);
            CmValor.Name = "CmValor";
            CmValor.Size = new Size(376, 20);
            BtRecusar.Location = new Point(202, 90);
            BtRecusar.Name = "BtRecusar";
            BtRecusar.Size = new Size(90, 24);
            BtRecusar.Text = "Fechar";
            BtRecusar.Click += BtRecusar_Click;
            BtConfirmar.Location = new Point(298, 90);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Sim";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(400, 130);
            Controls.Add(CmMensagem);
            Controls.Add(CmValor);
            Controls.Add(BtRecusar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmBox";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Informe          [FmBox]";
            Load += fm_Load;
            AcceptButton = BtConfirmar;
            CancelButton = BtRecusar;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
