// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVSIN
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
        private Button BtCarregar;
        private Label CmDados;
        private DataGridView GridItens;
        private Button BtSair;
        private Button BtGravar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            CmPedido = new TextBox();
            BtCarregar = new Button();
            CmDados = new Label();
            GridItens = new DataGridView();
            BtSair = new Button();
            BtGravar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Pedido";
            CmPedido.Location = new Point(70, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(100, 20);
            BtCarregar.Location = new Point(180, 10);
            BtCarregar.Name = "BtCarregar";
            BtCarregar.Size = new Size(90, 24);
            BtCarregar.Text = "Carregar";
            BtCarregar.Click += BtCarregar_Click;
            CmDados.Location = new Point(12, 42);
            CmDados.Name = "CmDados";
            CmDados.Size = new Size(576, 15);
            CmDados.Text = "";
            GridItens.Location = new Point(12, 62);
            GridItens.Name = "GridItens";
            GridItens.Size = new Size(576, 230);
            GridItens.AllowUserToAddRows = false;
            GridItens.Columns.Add("Item", "Item");
            GridItens.Columns.Add("Produto", "Produto");
            GridItens.Columns.Add("Nome", "Nome");
            GridItens.Columns.Add("Quantidade", "Quantidade");
            GridItens.Columns.Add("Valor", "Valor");
            GridItens.ReadOnly = true;
            BtSair.Location = new Point(402, 304);
            BtSair.Name = "BtSair";
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair (F12)";
            BtSair.Click += BtSair_Click;
            BtGravar.Location = new Point(498, 304);
            BtGravar.Name = "BtGravar";
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            ClientSize = new Size(600, 340);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(BtCarregar);
            Controls.Add(CmDados);
            Controls.Add(GridItens);
            Controls.Add(BtSair);
            Controls.Add(BtGravar);
            KeyPreview = true;
            Name = "FmMVSIN";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Saída Interna          [FmMVSIN]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
