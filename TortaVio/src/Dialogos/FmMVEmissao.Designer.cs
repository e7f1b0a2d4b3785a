// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVEmissao
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmNota;
        private TextBox CmResultado;
        private Button BtVoltar;
        private Button BtImprimir;
        private Button BtEmitir;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            CmNota = new Label();
            CmResultado = new TextBox();
            BtVoltar = new Button();
            BtImprimir = new Button();
            BtEmitir = new Button();
            SuspendLayout();
            CmNota.Location = new Point(12, 12);
            CmNota.Name = "CmNota";
            CmNota.Size = new Size(436, 15);
            CmNota.Text = "";
            CmResultado.Location = new Point(12, 34);
            CmResultado.Name = "CmResultado";
            CmResultado.Size = new Size(436, 130);
            CmResultado.Multiline = true;
            CmResultado.ReadOnly = true;
            BtVoltar.Location = new Point(166, 180);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtImprimir.Location = new Point(262, 180);
            BtImprimir.Name = "BtImprimir";
            BtImprimir.Size = new Size(90, 24);
            BtImprimir.Text = "Imprimir";
            BtImprimir.Click += BtImprimir_Click;
            BtEmitir.Location = new Point(358, 180);
            BtEmitir.Name = "BtEmitir";
            BtEmitir.Size = new Size(90, 24);
            BtEmitir.Text = "Emitir";
            BtEmitir.Click += BtEmitir_Click;
            ClientSize = new Size(460, 220);
            Controls.Add(CmNota);
            Controls.Add(CmResultado);
            Controls.Add(BtVoltar);
            Controls.Add(BtImprimir);
            Controls.Add(BtEmitir);
            KeyPreview = true;
            Name = "FmMVEmissao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Emissão de Nota          [FmMVEmissao]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
