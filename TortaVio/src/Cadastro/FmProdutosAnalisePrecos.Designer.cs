// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmProdutosAnalisePrecos
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbCategoria;
        private TextBox TbCategoria;
        private Label LbFornecedor;
        private TextBox TbFornecedor;
        private Label LbAcrescimos;
        private TextBox TbAcrescimos;
        private Button BtPesquisar;
        private DataGridView GridAnalise;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbCategoria = new Label();
            TbCategoria = new TextBox();
            LbFornecedor = new Label();
            TbFornecedor = new TextBox();
            LbAcrescimos = new Label();
            TbAcrescimos = new TextBox();
            BtPesquisar = new Button();
            GridAnalise = new DataGridView();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridAnalise).BeginInit();
            SuspendLayout();
            LbCategoria.Location = new Point(12, 15);
            LbCategoria.Size = new Size(62, 15);
            LbCategoria.Text = "Categoria";
            TbCategoria.Location = new Point(76, 12);
            TbCategoria.Size = new Size(100, 23);
            LbFornecedor.Location = new Point(186, 15);
            LbFornecedor.Size = new Size(70, 15);
            LbFornecedor.Text = "Fornecedor";
            TbFornecedor.Location = new Point(258, 12);
            TbFornecedor.Size = new Size(100, 23);
            LbAcrescimos.Location = new Point(368, 15);
            LbAcrescimos.Size = new Size(90, 15);
            LbAcrescimos.Text = "Acréscimos (%)";
            TbAcrescimos.Location = new Point(460, 12);
            TbAcrescimos.Size = new Size(60, 23);
            TbAcrescimos.Text = "0";
            BtPesquisar.Location = new Point(530, 11);
            BtPesquisar.Size = new Size(90, 24);
            BtPesquisar.Text = "Pesquisar";
            BtPesquisar.Click += BtPesquisar_Click;
            GridAnalise.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GridAnalise.Location = new Point(12, 42);
            GridAnalise.Size = new Size(876, 330);
            GridAnalise.ReadOnly = true;
            GridAnalise.AllowUserToAddRows = false;
            BtSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSair.Location = new Point(798, 380);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(900, 414);
            Controls.Add(LbCategoria);
            Controls.Add(TbCategoria);
            Controls.Add(LbFornecedor);
            Controls.Add(TbFornecedor);
            Controls.Add(LbAcrescimos);
            Controls.Add(TbAcrescimos);
            Controls.Add(BtPesquisar);
            Controls.Add(GridAnalise);
            Controls.Add(BtSair);
            Name = "FmProdutosAnalisePrecos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Análise de Preços          [FmProdutosAnalisePrecos]";
            ((System.ComponentModel.ISupportInitialize)GridAnalise).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
