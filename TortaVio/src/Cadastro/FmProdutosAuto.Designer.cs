// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmProdutosAuto
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GridProdutos;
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
            GridProdutos = new DataGridView();
            BtGravar = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridProdutos).BeginInit();
            SuspendLayout();
            GridProdutos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GridProdutos.Location = new Point(12, 12);
            GridProdutos.Size = new Size(776, 360);
            GridProdutos.AllowUserToAddRows = false;
            GridProdutos.AllowUserToDeleteRows = false;
            GridProdutos.Columns.Add("CodFornec", "Cód. Fornecedor");
            GridProdutos.Columns.Add("Codigo", "Código");
            GridProdutos.Columns.Add("Nome", "Nome");
            GridProdutos.Columns.Add("Unidade", "Unidade");
            GridProdutos.Columns.Add("NCM", "NCM");
            GridProdutos.Columns.Add("Cest", "CEST");
            GridProdutos.Columns.Add("GTIN", "GTIN");
            GridProdutos.Columns.Add("Proporcao", "Proporção");
            GridProdutos.Columns["CodFornec"].ReadOnly = true;
            GridProdutos.Columns["Nome"].Width = 220;
            BtGravar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtGravar.Location = new Point(602, 380);
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            BtSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSair.Location = new Point(698, 380);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(800, 414);
            Controls.Add(GridProdutos);
            Controls.Add(BtGravar);
            Controls.Add(BtSair);
            Name = "FmProdutosAuto";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cadastro de Produtos da Nota          [FmProdutosAuto]";
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)GridProdutos).EndInit();
            ResumeLayout(false);
        }
    }
}
