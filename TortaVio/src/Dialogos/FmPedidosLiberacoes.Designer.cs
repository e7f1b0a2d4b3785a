// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosLiberacoes
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
        private Label CmDados;
        private RadioButton CmLiberar;
        private RadioButton CmReter;
        private Label label2;
        private ComboBox CmMotivo;
        private Label label3;
        private TextBox CmTexto;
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
            CmDados = new Label();
            CmLiberar = new RadioButton();
            CmReter = new RadioButton();
            label2 = new Label();
            CmMotivo = new ComboBox();
            label3 = new Label();
            CmTexto = new TextBox();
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
            CmPedido.Leave += CmPedido_Leave;
            CmDados.Location = new Point(12, 40);
            CmDados.Name = "CmDados";
            CmDados.Size = new Size(436, 15);
            CmDados.Text = "";
            CmLiberar.Location = new Point(12, 62);
            CmLiberar.Name = "CmLiberar";
            CmLiberar.Size = new Size(80, 20);
            CmLiberar.Text = "Liberar";
            CmReter.Location = new Point(100, 62);
            CmReter.Name = "CmReter";
            CmReter.Size = new Size(80, 20);
            CmReter.Text = "Reter";
            label2.AutoSize = true;
            label2.Location = new Point(200, 65);
            label2.Name = "label2";
            label2.Text = "Motivo";
            CmMotivo.Location = new Point(250, 62);
            CmMotivo.Name = "CmMotivo";
            CmMotivo.Size = new Size(198, 21);
            CmMotivo.DropDownStyle = ComboBoxStyle.DropDownList;
            label3.AutoSize = true;
            label3.Location = new Point(12, 95);
            label3.Name = "label3";
            label3.Text = "Texto";
            CmTexto.Location = new Point(80, 92);
            CmTexto.Name = "CmTexto";
            CmTexto.Size = new Size(368, 60);
            CmTexto.Multiline = true;
            BtVoltar.Location = new Point(254, 164);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 164);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 200);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(CmDados);
            Controls.Add(CmLiberar);
            Controls.Add(CmReter);
            Controls.Add(label2);
            Controls.Add(CmMotivo);
            Controls.Add(label3);
            Controls.Add(CmTexto);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosLiberacoes";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Liberação de Pedidos          [FmPedidosLiberacoes]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
