// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosCopia
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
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
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Pedido a copiar";
            CmPedido.Location = new Point(110, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(100, 20);
            BtVoltar.Location = new Point(94, 50);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(190, 50);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Copiar";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(300, 90);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosCopia";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pedidos - Cópia          [FmPedidosCopia]";
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
