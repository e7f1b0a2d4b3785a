// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosEmissao
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmPedido;
        private Label label1;
        private TextBox CmCopias;
        private Button BtVoltar;
        private Button BtPdf;
        private Button BtImprimir;
        private Button BtExibir;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CmPedido = new Label();
            label1 = new Label();
            CmCopias = new TextBox();
            BtVoltar = new Button();
            BtPdf = new Button();
            BtImprimir = new Button();
            BtExibir = new Button();
            SuspendLayout();
            CmPedido.Location = new Point(12, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(436, 15);
            CmPedido.Text = "";
            label1.AutoSize = true;
            label1.Location = new Point(12, 43);
            label1.Name = "label1";
            label1.Text = "Cópias";
            CmCopias.Location = new Point(60, 40);
            CmCopias.Name = "CmCopias";
            CmCopias.Size = new Size(50, 20);
            BtVoltar.Location = new Point(70, 76);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtPdf.Location = new Point(166, 76);
            BtPdf.Name = "BtPdf";
            BtPdf.Size = new Size(90, 24);
            BtPdf.Text = "PDF";
            BtPdf.Click += BtPdf_Click;
            BtImprimir.Location = new Point(262, 76);
            BtImprimir.Name = "BtImprimir";
            BtImprimir.Size = new Size(90, 24);
            BtImprimir.Text = "Imprimir";
            BtImprimir.Click += BtImprimir_Click;
            BtExibir.Location = new Point(358, 76);
            BtExibir.Name = "BtExibir";
            BtExibir.Size = new Size(90, 24);
            BtExibir.Text = "Exibir";
            BtExibir.Click += BtExibir_Click;
            ClientSize = new Size(460, 110);
            Controls.Add(CmPedido);
            Controls.Add(label1);
            Controls.Add(CmCopias);
            Controls.Add(BtVoltar);
            Controls.Add(BtPdf);
            Controls.Add(BtImprimir);
            Controls.Add(BtExibir);
            KeyPreview = true;
            Name = "FmPedidosEmissao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Emissão de Pedido          [FmPedidosEmissao]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
