// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVFechamento
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox CmCifFob;
        private Label label2;
        private TextBox CmTransportadora;
        private Label label3;
        private TextBox CmPlaca;
        private Label label4;
        private TextBox CmVolumes;
        private Label label5;
        private TextBox CmPesoLiquido;
        private Label label6;
        private TextBox CmPesoBruto;
        private Label label7;
        private TextBox CmObservacao;
        private Label label8;
        private TextBox CmTextoFiscal;
        private Label label9;
        private Label CmValor;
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
            CmCifFob = new ComboBox();
            label2 = new Label();
            CmTransportadora = new TextBox();
            label3 = new Label();
            CmPlaca = new TextBox();
            label4 = new Label();
            CmVolumes = new TextBox();
            label5 = new Label();
            CmPesoLiquido = new TextBox();
            label6 = new Label();
            CmPesoBruto = new TextBox();
            label7 = new Label();
            CmObservacao = new TextBox();
            label8 = new Label();
            CmTextoFiscal = new TextBox();
            label9 = new Label();
            CmValor = new Label();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Frete";
            CmCifFob.Location = new Point(110, 12);
            CmCifFob.Name = "CmCifFob";
            CmCifFob.Size = new Size(330, 21);
            CmCifFob.DropDownStyle = ComboBoxStyle.DropDownList;
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Text = "Transportadora";
            CmTransportadora.Location = new Point(110, 40);
            CmTransportadora.Name = "CmTransportadora";
            CmTransportadora.Size = new Size(100, 20);
            label3.AutoSize = true;
            label3.Location = new Point(230, 43);
            label3.Name = "label3";
            label3.Text = "Placa";
            CmPlaca.Location = new Point(280, 40);
            CmPlaca.Name = "CmPlaca";
            CmPlaca.Size = new Size(80, 20);
            label4.AutoSize = true;
            label4.Location = new Point(12, 71);
            label4.Name = "label4";
            label4.Text = "Volumes";
            CmVolumes.Location = new Point(110, 68);
            CmVolumes.Name = "CmVolumes";
            CmVolumes.Size = new Size(60, 20);
            label5.AutoSize = true;
            label5.Location = new Point(180, 71);
            label5.Name = "label5";
            label5.Text = "Peso líquido";
            CmPesoLiquido.Location = new Point(250, 68);
            CmPesoLiquido.Name = "CmPesoLiquido";
            CmPesoLiquido.Size = new Size(70, 20);
            label6.AutoSize = true;
            label6.Location = new Point(330, 71);
            label6.Name = "label6";
            label6.Text = "Peso bruto";
            CmPesoBruto.Location = new Point(390, 68);
            CmPesoBruto.Name = "CmPesoBruto";
            CmPesoBruto.Size = new Size(50, 20);
            label7.AutoSize = true;
            label7.Location = new Point(12, 99);
            label7.Name = "label7";
            label7.Text = "Observação";
            CmObservacao.Location = new Point(110, 96);
            CmObservacao.Name = "CmObservacao";
            CmObservacao.Size = new Size(330, 60);
            CmObservacao.Multiline = true;
            label8.AutoSize = true;
            label8.Location = new Point(12, 167);
            label8.Name = "label8";
            label8.Text = "Texto fiscal";
            CmTextoFiscal.Location = new Point(110, 164);
            CmTextoFiscal.Name = "CmTextoFiscal";
            CmTextoFiscal.Size = new Size(330, 60);
            CmTextoFiscal.Multiline = true;
            label9.AutoSize = true;
            label9.Location = new Point(12, 239);
            label9.Name = "label9";
            label9.Text = "Valor";
            CmValor.Location = new Point(110, 239);
            CmValor.Name = "CmValor";
            CmValor.Size = new Size(120, 15);
            CmValor.Text = "";
            BtVoltar.Location = new Point(254, 290);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 290);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 330);
            Controls.Add(label1);
            Controls.Add(CmCifFob);
            Controls.Add(label2);
            Controls.Add(CmTransportadora);
            Controls.Add(label3);
            Controls.Add(CmPlaca);
            Controls.Add(label4);
            Controls.Add(CmVolumes);
            Controls.Add(label5);
            Controls.Add(CmPesoLiquido);
            Controls.Add(label6);
            Controls.Add(CmPesoBruto);
            Controls.Add(label7);
            Controls.Add(CmObservacao);
            Controls.Add(label8);
            Controls.Add(CmTextoFiscal);
            Controls.Add(label9);
            Controls.Add(CmValor);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVFechamento";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Fechamento          [FmMVFechamento]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
