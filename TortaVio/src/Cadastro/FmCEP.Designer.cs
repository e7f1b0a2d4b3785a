// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmCEP
    {
        private System.ComponentModel.IContainer components = null;
        private PropertyGrid PgCEP;
        private Button BtGravar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            PgCEP = new PropertyGrid();
            BtGravar = new Button();
            BtSair = new Button();
            SuspendLayout();
            PgCEP.Location = new Point(12, 12);
            PgCEP.Size = new Size(436, 260);
            PgCEP.ToolbarVisible = false;
            PgCEP.PropertySort = PropertySort.NoSort;
            BtGravar.Location = new Point(262, 280);
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            BtSair.Location = new Point(358, 280);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(460, 314);
            Controls.Add(PgCEP);
            Controls.Add(BtGravar);
            Controls.Add(BtSair);
            Name = "FmCEP";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CEP          [FmCEP]";
            Load += fm_Load;
            ResumeLayout(false);
        }
    }
}
