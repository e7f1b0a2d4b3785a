// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Configuracao
{
    partial class FmModelunsSelecao
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbModelo;
        private ComboBox CbModelo;
        private Panel PnPrevia;
        private PictureBox ImPrevia;
        private Button BtPadrao;
        private Button BtImprimir;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbModelo = new Label();
            CbModelo = new ComboBox();
            PnPrevia = new Panel();
            ImPrevia = new PictureBox();
            BtPadrao = new Button();
            BtImprimir = new Button();
            BtSair = new Button();
            PnPrevia.SuspendLayout();
            SuspendLayout();
            LbModelo.Location = new Point(12, 15);
            LbModelo.Size = new Size(50, 15);
            LbModelo.Text = "Modelo";
            CbModelo.Location = new Point(64, 12);
            CbModelo.Size = new Size(330, 23);
            CbModelo.DropDownStyle = ComboBoxStyle.DropDownList;
            CbModelo.SelectedIndexChanged += CbModelo_SelectedIndexChanged;
            PnPrevia.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PnPrevia.AutoScroll = true;
            PnPrevia.Location = new Point(12, 42);
            PnPrevia.Size = new Size(576, 330);
            PnPrevia.Controls.Add(ImPrevia);
            ImPrevia.Location = new Point(0, 0);
            ImPrevia.SizeMode = PictureBoxSizeMode.AutoSize;
            BtPadrao.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtPadrao.Location = new Point(306, 380);
            BtPadrao.Size = new Size(90, 24);
            BtPadrao.Text = "Padrão";
            BtPadrao.Click += BtPadrao_Click;
            BtImprimir.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtImprimir.Location = new Point(402, 380);
            BtImprimir.Size = new Size(90, 24);
            BtImprimir.Text = "Imprimir";
            BtImprimir.Click += BtImprimir_Click;
            BtSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSair.Location = new Point(498, 380);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(600, 414);
            Controls.Add(LbModelo);
            Controls.Add(CbModelo);
            Controls.Add(PnPrevia);
            Controls.Add(BtPadrao);
            Controls.Add(BtImprimir);
            Controls.Add(BtSair);
            Name = "FmModelunsSelecao";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Modelos Seleção          [FmModelunsSelecao]";
            Load += fm_Load;
            PnPrevia.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
