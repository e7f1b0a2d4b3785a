// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVCopia
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmNota;
        private CheckBox CmItens;
        private CheckBox CmFinanceiro;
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
            CmNota = new Label();
            CmItens = new CheckBox();
            CmFinanceiro = new CheckBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            CmNota.Location = new Point(12, 12);
            CmNota.Name = "CmNota";
            CmNota.Size = new Size(436, 15);
            CmNota.Text = "";
            CmItens.Location = new Point(12, 40);
            CmItens.Name = "CmItens";
            CmItens.Size = new Size(300, 20);
            CmItens.Text = "Copiar os itens";
            CmFinanceiro.Location = new Point(12, 64);
            CmFinanceiro.Name = "CmFinanceiro";
            CmFinanceiro.Size = new Size(300, 20);
            CmFinanceiro.Text = "Copiar as parcelas";
            BtVoltar.Location = new Point(254, 96);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 96);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 130);
            Controls.Add(CmNota);
            Controls.Add(CmItens);
            Controls.Add(CmFinanceiro);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVCopia";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cópia de Nota          [FmMVCopia]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
