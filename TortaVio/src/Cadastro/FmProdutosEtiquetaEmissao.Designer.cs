// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmProdutosEtiquetaEmissao
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbProdutos;
        private TextBox TbProdutos;
        private Button BtCarregar;
        private DataGridView GridEtiquetas;
        private Label LbModelo;
        private TextBox TbModelo;
        private Button BtImprimir;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbProdutos = new Label();
            TbProdutos = new TextBox();
            BtCarregar = new Button();
            GridEtiquetas = new DataGridView();
            LbModelo = new Label();
            TbModelo = new TextBox();
            BtImprimir = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridEtiquetas).BeginInit();
            SuspendLayout();
            LbProdutos.Location = new Point(12, 15);
            LbProdutos.Size = new Size(60, 15);
            LbProdutos.Text = "Produtos";
            TbProdutos.Location = new Point(74, 12);
            TbProdutos.Size = new Size(318, 23);
            BtCarregar.Location = new Point(398, 11);
            BtCarregar.Size = new Size(90, 24);
            BtCarregar.Text = "Carregar";
            BtCarregar.Click += BtCarregar_Click;
            GridEtiquetas.Location = new Point(12, 42);
            GridEtiquetas.Size = new Size(476, 250);
            GridEtiquetas.AllowUserToAddRows = false;
            GridEtiquetas.Columns.Add("Codigo", "Código");
            GridEtiquetas.Columns.Add("Nome", "Nome");
            GridEtiquetas.Columns.Add("Quantidade", "Etiquetas");
            GridEtiquetas.Columns["Codigo"].ReadOnly = true;
            GridEtiquetas.Columns["Nome"].ReadOnly = true;
            GridEtiquetas.Columns["Nome"].Width = 230;
            LbModelo.Location = new Point(12, 303);
            LbModelo.Size = new Size(60, 15);
            LbModelo.Text = "Modelo";
            TbModelo.Location = new Point(74, 300);
            TbModelo.Size = new Size(414, 23);
            BtImprimir.Location = new Point(302, 332);
            BtImprimir.Size = new Size(90, 24);
            BtImprimir.Text = "Imprimir";
            BtImprimir.Click += BtImprimir_Click;
            BtSair.Location = new Point(398, 332);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(500, 366);
            Controls.Add(LbProdutos);
            Controls.Add(TbProdutos);
            Controls.Add(BtCarregar);
            Controls.Add(GridEtiquetas);
            Controls.Add(LbModelo);
            Controls.Add(TbModelo);
            Controls.Add(BtImprimir);
            Controls.Add(BtSair);
            Name = "FmProdutosEtiquetaEmissao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Etiquetas de Produtos          [FmProdutosEtiquetaEmissao]";
            ((System.ComponentModel.ISupportInitialize)GridEtiquetas).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
