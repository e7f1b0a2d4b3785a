// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmVariacoesCusto
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbNota;
        private DataGridView GridCustos;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbNota = new Label();
            GridCustos = new DataGridView();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridCustos).BeginInit();
            SuspendLayout();
            LbNota.Location = new Point(12, 12);
            LbNota.Size = new Size(300, 15);
            GridCustos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GridCustos.Location = new Point(12, 34);
            GridCustos.Size = new Size(676, 338);
            GridCustos.ReadOnly = true;
            GridCustos.AllowUserToAddRows = false;
            BtSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSair.Location = new Point(598, 380);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(700, 414);
            Controls.Add(LbNota);
            Controls.Add(GridCustos);
            Controls.Add(BtSair);
            Name = "FmVariacoesCusto";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Variações de Custo          [FmVariacoesCusto]";
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)GridCustos).EndInit();
            ResumeLayout(false);
        }
    }
}
