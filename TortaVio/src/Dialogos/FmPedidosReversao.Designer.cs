// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosReversao
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmPedido;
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
            CmPedido = new Label();
            label2 = new Label();
            CmMotivo = new TextBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            CmPedido.Location = new Point(12, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(436, 15);
            CmPedido.Text = "";
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Text = "Motivo";
            CmMotivo.Location = new Point(80, 40);
            CmMotivo.Name = "CmMotivo";
            CmMotivo.Size = new Size(368, 50);
            CmMotivo.Multiline = true;
            BtVoltar.Location = new Point(254, 110);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 110);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 150);
            Controls.Add(CmPedido);
            Controls.Add(label2);
            Controls.Add(CmMotivo);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosReversao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Reversão de Pedido          [FmPedidosReversao]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
