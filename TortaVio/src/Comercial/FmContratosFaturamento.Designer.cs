// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Comercial
{
    partial class FmContratosFaturamento
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbContrato;
        private TextBox TbContrato;
        private Button BtLer;
        private Label LbCliente;
        private DataGridView GridItens;
        private Label LbNota;
        private TextBox TbNota;
        private Button BtVincular;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbContrato = new Label();
            TbContrato = new TextBox();
            BtLer = new Button();
            LbCliente = new Label();
            GridItens = new DataGridView();
            LbNota = new Label();
            TbNota = new TextBox();
            BtVincular = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            SuspendLayout();
            LbContrato.Location = new Point(12, 15);
            LbContrato.Size = new Size(60, 15);
            LbContrato.Text = "Contrato";
            TbContrato.Location = new Point(74, 12);
            TbContrato.Size = new Size(80, 23);
            BtLer.Location = new Point(160, 11);
            BtLer.Size = new Size(70, 24);
            BtLer.Text = "Ler";
            BtLer.Click += BtLer_Click;
            LbCliente.Location = new Point(240, 15);
            LbCliente.Size = new Size(440, 15);
            GridItens.Location = new Point(12, 42);
            GridItens.Size = new Size(776, 300);
            GridItens.AllowUserToAddRows = false;
            GridItens.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Faturar", HeaderText = "Faturar" });
            GridItens.Columns.Add("Item", "Item");
            GridItens.Columns.Add("Produto", "Produto");
            GridItens.Columns.Add("Descricao", "Descrição");
            GridItens.Columns.Add("Quantidade", "Quantidade");
            GridItens.Columns.Add("Preco", "Preço");
            GridItens.Columns.Add("Valor", "Valor");
            GridItens.Columns.Add("Parcelas", "Faturadas");
            GridItens.Columns.Add("UltFaturamento", "Últ. Faturamento");
            LbNota.Location = new Point(12, 353);
            LbNota.Size = new Size(60, 15);
            LbNota.Text = "Nota (Id)";
            TbNota.Location = new Point(74, 350);
            TbNota.Size = new Size(80, 23);
            BtVincular.Location = new Point(160, 349);
            BtVincular.Size = new Size(90, 24);
            BtVincular.Text = "Faturar";
            BtVincular.Click += BtVincular_Click;
            BtSair.Location = new Point(698, 349);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(800, 384);
            Controls.Add(LbContrato);
            Controls.Add(TbContrato);
            Controls.Add(BtLer);
            Controls.Add(LbCliente);
            Controls.Add(GridItens);
            Controls.Add(LbNota);
            Controls.Add(TbNota);
            Controls.Add(BtVincular);
            Controls.Add(BtSair);
            Name = "FmContratosFaturamento";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Faturamento de Contratos          [FmContratosFaturamento]";
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
