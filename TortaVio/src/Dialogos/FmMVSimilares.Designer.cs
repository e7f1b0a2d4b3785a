// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVSimilares
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmProduto;
        private DataGridView GridSimilares;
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
            GridSimilares = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridSimilares).BeginInit();
            SuspendLayout();
            CmProduto.Location = new Point(12, 12);
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new Size(536, 15);
            CmProduto.Text = "";
            GridSimilares.Location = new Point(12, 34);
            GridSimilares.Name = "GridSimilares";
            GridSimilares.Size = new Size(536, 220);
            GridSimilares.AllowUserToAddRows = false;
            GridSimilares.Columns.Add("Codigo", "Código");
            GridSimilares.Columns.Add("Nome", "Nome");
            GridSimilares.Columns.Add("Marca", "Marca");
            GridSimilares.Columns.Add("Tipo", "Tipo");
            GridSimilares.Columns.Add("Saldo", "Saldo");
            GridSimilares.ReadOnly = true;
            GridSimilares.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            GridSimilares.CellDoubleClick += GridSimilares_CellDoubleClick;
            BtVoltar.Location = new Point(362, 264);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(458, 264);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Escolher";
            BtConfirmar.Click += BtEscolher_Click;
            ClientSize = new Size(560, 300);
            Controls.Add(CmProduto);
            Controls.Add(GridSimilares);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVSimilares";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Similares          [FmMVSimilares]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridSimilares).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
