// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVRecalculoCustoMedio
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmProdutos;
        private Label label2;
        private TextBox CmNotaInicial;
        private CheckBox CmCalcularCusto;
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
            label1 = new Label();
            CmProdutos = new TextBox();
            label2 = new Label();
            CmNotaInicial = new TextBox();
            CmCalcularCusto = new CheckBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Produtos";
            CmProdutos.Location = new Point(100, 12);
            CmProdutos.Name = "CmProdutos";
            CmProdutos.Size = new Size(280, 20);
            CmProdutos.Text = "*";
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Text = "Nota inicial (Id)";
            CmNotaInicial.Location = new Point(100, 40);
            CmNotaInicial.Name = "CmNotaInicial";
            CmNotaInicial.Size = new Size(100, 20);
            CmCalcularCusto.Location = new Point(12, 70);
            CmCalcularCusto.Name = "CmCalcularCusto";
            CmCalcularCusto.Size = new Size(300, 20);
            CmCalcularCusto.Text = "Calcular o custo";
            BtVoltar.Location = new Point(194, 110);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(290, 110);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Executar";
            BtConfirmar.Click += BtExecutar_Click;
            ClientSize = new Size(400, 150);
            Controls.Add(label1);
            Controls.Add(CmProdutos);
            Controls.Add(label2);
            Controls.Add(CmNotaInicial);
            Controls.Add(CmCalcularCusto);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVRecalculoCustoMedio";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Recálculo de Custo Médio          [FmMVRecalculoCustoMedio]";
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
