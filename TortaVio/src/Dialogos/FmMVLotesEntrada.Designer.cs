// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVLotesEntrada
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmProduto;
        private DataGridView GridLotes;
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
            GridLotes = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridLotes).BeginInit();
            SuspendLayout();
            CmProduto.Location = new Point(12, 12);
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new Size(420, 15);
            CmProduto.Text = "";
            GridLotes.Location = new Point(12, 34);
            GridLotes.Name = "GridLotes";
            GridLotes.Size = new Size(424, 220);
            GridLotes.AllowUserToAddRows = true;
            GridLotes.Columns.Add("Lote", "Lote");
            GridLotes.Columns.Add("Fabricacao", "Fabricação");
            GridLotes.Columns.Add("Validade", "Validade");
            GridLotes.Columns.Add("Quantidade", "Quantidade");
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
            Controls.Add(GridLotes);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVLotesEntrada";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Lotes de Entrada          [FmMVLotesEntrada]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)GridLotes).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
