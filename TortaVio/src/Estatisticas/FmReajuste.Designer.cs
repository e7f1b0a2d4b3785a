// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Estatisticas
{
    partial class FmReajuste
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbProduto;
        private TextBox TbProduto;
        private Button BtAdicionar;
        private Label LbPercentual;
        private TextBox TbPercentual;
        private Button BtAplicar;
        private DataGridView GridPrecos;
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
            LbProduto = new Label();
            TbProduto = new TextBox();
            BtAdicionar = new Button();
            LbPercentual = new Label();
            TbPercentual = new TextBox();
            BtAplicar = new Button();
            GridPrecos = new DataGridView();
            BtGravar = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridPrecos).BeginInit();
            SuspendLayout();
            LbProduto.Location = new Point(12, 15);
            LbProduto.Size = new Size(60, 15);
            LbProduto.Text = "Produto";
            TbProduto.Location = new Point(74, 12);
            TbProduto.Size = new Size(140, 23);
            BtAdicionar.Location = new Point(220, 11);
            BtAdicionar.Size = new Size(90, 24);
            BtAdicionar.Text = "Adicionar";
            BtAdicionar.Click += BtAdicionar_Click;
            LbPercentual.Location = new Point(340, 15);
            LbPercentual.Size = new Size(90, 15);
            LbPercentual.Text = "Reajuste (%)";
            TbPercentual.Location = new Point(432, 12);
            TbPercentual.Size = new Size(70, 23);
            BtAplicar.Location = new Point(508, 11);
            BtAplicar.Size = new Size(90, 24);
            BtAplicar.Text = "Aplicar";
            BtAplicar.Click += BtAplicar_Click;
            GridPrecos.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GridPrecos.Location = new Point(12, 42);
            GridPrecos.Size = new Size(776, 330);
            GridPrecos.AllowUserToAddRows = false;
            GridPrecos.Columns.Add("Codigo", "Código");
            GridPrecos.Columns.Add("Nome", "Nome");
            GridPrecos.Columns.Add("UltPrecoEntrada", "Últ. Entrada");
            GridPrecos.Columns.Add("CustoMedio", "Custo Médio");
            GridPrecos.Columns.Add("PrecoVenda1", "Preço 1");
            GridPrecos.Columns.Add("PrecoVenda2", "Preço 2");
            GridPrecos.Columns.Add("PrecoVenda3", "Preço 3");
            GridPrecos.Columns.Add("PrecoVenda4", "Preço 4");
            GridPrecos.Columns["Codigo"].ReadOnly = true;
            GridPrecos.Columns["Nome"].ReadOnly = true;
            GridPrecos.Columns["UltPrecoEntrada"].ReadOnly = true;
            GridPrecos.Columns["CustoMedio"].ReadOnly = true;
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
            Controls.Add(LbProduto);
            Controls.Add(TbProduto);
            Controls.Add(BtAdicionar);
            Controls.Add(LbPercentual);
            Controls.Add(TbPercentual);
            Controls.Add(BtAplicar);
            Controls.Add(GridPrecos);
            Controls.Add(BtGravar);
            Controls.Add(BtSair);
            Name = "FmReajuste";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Reajuste de Preços          [FmReajuste]";
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)GridPrecos).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
