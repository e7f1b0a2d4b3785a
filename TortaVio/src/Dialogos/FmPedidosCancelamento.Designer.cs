// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosCancelamento
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
        private Label label2;
        private TextBox CmMotivo;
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
            label2 = new Label();
            CmMotivo = new TextBox();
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
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Text = "Motivo";
            CmMotivo.Location = new Point(80, 40);
            CmMotivo.Name = "CmMotivo";
            CmMotivo.Size = new Size(300, 50);
            CmMotivo.Multiline = true;
            BtVoltar.Location = new Point(194, 110);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(290, 110);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(400, 150);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(label2);
            Controls.Add(CmMotivo);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosCancelamento";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cancelamento de Pedidos          [FmPedidosCancelamento]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
