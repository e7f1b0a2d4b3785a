// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVEntradaXMLAtualizaCadProdutos
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GridItens;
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
            GridItens = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            SuspendLayout();
            GridItens.Location = new Point(12, 12);
            GridItens.Name = "GridItens";
            GridItens.Size = new Size(736, 270);
            GridItens.AllowUserToAddRows = false;
            GridItens.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Atualizar", HeaderText = "Atualizar" });
            GridItens.Columns.Add("Produto", "Produto");
            GridItens.Columns.Add("Nome", "Nome");
            GridItens.Columns.Add("GTIN", "GTIN");
            GridItens.Columns.Add("GTINNota", "GTIN nota");
            GridItens.Columns.Add("CEST", "CEST");
            GridItens.Columns.Add("CESTNota", "CEST nota");
            GridItens.Columns.Add("NCM", "NCM");
            GridItens.Columns.Add("NCMNota", "NCM nota");
            BtVoltar.Location = new Point(562, 294);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(658, 294);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Atualizar";
            BtConfirmar.Click += BtAtualizar_Click;
            ClientSize = new Size(760, 330);
            Controls.Add(GridItens);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVEntradaXMLAtualizaCadProdutos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Divergências de Cadastro de Produtos          [FmMVEntradaXMLAtualizaCadProdutos]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
