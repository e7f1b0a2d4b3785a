// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVPedidos
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
        private CheckBox CmTodasNaturezas;
        private CheckBox CmVencimentoPedido;
        private CheckBox CmSomenteSaldo;
        private CheckBox CmDesdobraKit;
        private CheckBox CmFechaPedido;
        private CheckBox CmPrecoLiquido;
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
            CmPedido = new TextBox();
            CmTodasNaturezas = new CheckBox();
            CmVencimentoPedido = new CheckBox();
            CmSomenteSaldo = new CheckBox();
            CmDesdobraKit = new CheckBox();
            CmFechaPedido = new CheckBox();
            CmPrecoLiquido = new CheckBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Pedido";
            CmPedido.Location = new Point(80, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(100, 20);
            CmTodasNaturezas.Location = new Point(12, 44);
            CmTodasNaturezas.Name = "CmTodasNaturezas";
            CmTodasNaturezas.Size = new Size(300, 20);
            CmTodasNaturezas.Text = "Atender todas as naturezas";
            CmVencimentoPedido.Location = new Point(12, 68);
            CmVencimentoPedido.Name = "CmVencimentoPedido";
            CmVencimentoPedido.Size = new Size(300, 20);
            CmVencimentoPedido.Text = "Usar vencimentos do pedido";
            CmSomenteSaldo.Location = new Point(12, 92);
            CmSomenteSaldo.Name = "CmSomenteSaldo";
            CmSomenteSaldo.Size = new Size(300, 20);
            CmSomenteSaldo.Text = "Somente itens com saldo";
            CmDesdobraKit.Location = new Point(12, 116);
            CmDesdobraKit.Name = "CmDesdobraKit";
            CmDesdobraKit.Size = new Size(300, 20);
            CmDesdobraKit.Text = "Desdobrar kits";
            CmFechaPedido.Location = new Point(12, 140);
            CmFechaPedido.Name = "CmFechaPedido";
            CmFechaPedido.Size = new Size(300, 20);
            CmFechaPedido.Text = "Fechar o pedido atendido";
            CmPrecoLiquido.Location = new Point(12, 164);
            CmPrecoLiquido.Name = "CmPrecoLiquido";
            CmPrecoLiquido.Size = new Size(300, 20);
            CmPrecoLiquido.Text = "Preço líquido";
            BtVoltar.Location = new Point(154, 200);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(250, 200);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(360, 240);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(CmTodasNaturezas);
            Controls.Add(CmVencimentoPedido);
            Controls.Add(CmSomenteSaldo);
            Controls.Add(CmDesdobraKit);
            Controls.Add(CmFechaPedido);
            Controls.Add(CmPrecoLiquido);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVPedidos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Atendimento de Pedido          [FmMVPedidos]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
