// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Comercial
{
    partial class FmContratosNotasTerceiros
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbId;
        private TextBox TbId;
        private Button BtLer;
        private Label LbContrato;
        private TextBox TbContrato;
        private Label LbItem;
        private TextBox TbItem;
        private Label LbSerie;
        private TextBox TbSerie;
        private Label LbNumero;
        private TextBox TbNumero;
        private Label LbEmissao;
        private DateTimePicker DtEmissao;
        private Label LbFornecedor;
        private TextBox TbFornecedor;
        private Label LbObservacao;
        private TextBox TbObservacao;
        private DataGridView GridItens;
        private DataGridView GridParcelas;
        private Button BtGravar;
        private Button BtExcluir;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private static void Campo(Control pai, Label rotulo, string texto, Control campo, int x, int y, int largura)
        {
            rotulo.Location = new Point(x, y + 3);
            rotulo.Size = new Size(70, 15);
            rotulo.Text = texto;
            campo.Location = new Point(x + 72, y);
            campo.Size = new Size(largura, 23);
            pai.Controls.Add(rotulo);
            pai.Controls.Add(campo);
        }

        private void InitializeComponent()
        {
            LbId = new Label(); TbId = new TextBox(); BtLer = new Button();
            LbContrato = new Label(); TbContrato = new TextBox();
            LbItem = new Label(); TbItem = new TextBox();
            LbSerie = new Label(); TbSerie = new TextBox();
            LbNumero = new Label(); TbNumero = new TextBox();
            LbEmissao = new Label(); DtEmissao = new DateTimePicker();
            LbFornecedor = new Label(); TbFornecedor = new TextBox();
            LbObservacao = new Label(); TbObservacao = new TextBox();
            GridItens = new DataGridView();
            GridParcelas = new DataGridView();
            BtGravar = new Button();
            BtExcluir = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridParcelas).BeginInit();
            SuspendLayout();
            Campo(this, LbId, "Id", TbId, 12, 12, 80);
            BtLer.Location = new Point(172, 11);
            BtLer.Size = new Size(70, 24);
            BtLer.Text = "Ler";
            BtLer.Click += BtLer_Click;
            Controls.Add(BtLer);
            Campo(this, LbContrato, "Contrato", TbContrato, 260, 12, 80);
            Campo(this, LbItem, "Item", TbItem, 420, 12, 50);
            Campo(this, LbSerie, "Série", TbSerie, 12, 41, 50);
            Campo(this, LbNumero, "Número", TbNumero, 150, 41, 80);
            Campo(this, LbEmissao, "Emissão", DtEmissao, 320, 41, 120);
            DtEmissao.Format = DateTimePickerFormat.Short;
            Campo(this, LbFornecedor, "Fornecedor", TbFornecedor, 12, 70, 120);
            Campo(this, LbObservacao, "Observação", TbObservacao, 220, 70, 340);
            GridItens.Location = new Point(12, 100);
            GridItens.Size = new Size(656, 170);
            GridItens.Columns.Add("Item", "Item");
            GridItens.Columns.Add("Produto", "Produto");
            GridItens.Columns.Add("Quantidade", "Quantidade");
            GridItens.Columns.Add("Unidade", "Unidade");
            GridItens.Columns.Add("Preco", "Preço");
            GridItens.Columns.Add("Observacao", "Observação");
            GridParcelas.Location = new Point(12, 278);
            GridParcelas.Size = new Size(400, 120);
            GridParcelas.Columns.Add("Parcela", "Parcela");
            GridParcelas.Columns.Add("Vencimento", "Vencimento");
            GridParcelas.Columns.Add("ValorParcela", "Valor");
            BtGravar.Location = new Point(386, 406);
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            BtExcluir.Location = new Point(482, 406);
            BtExcluir.Size = new Size(90, 24);
            BtExcluir.Text = "Excluir";
            BtExcluir.Click += BtExcluir_Click;
            BtSair.Location = new Point(578, 406);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(680, 440);
            Controls.Add(GridItens);
            Controls.Add(GridParcelas);
            Controls.Add(BtGravar);
            Controls.Add(BtExcluir);
            Controls.Add(BtSair);
            Name = "FmContratosNotasTerceiros";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Notas de Terceiros de Contratos          [FmContratosNotasTerceiros]";
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridParcelas).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
