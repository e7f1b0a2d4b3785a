// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVDI
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmNumeroDI;
        private Label label2;
        private DateTimePicker CmDataDI;
        private Label label3;
        private TextBox CmLocal;
        private Label label4;
        private TextBox CmUF;
        private Label label5;
        private DateTimePicker CmDataDesembaraco;
        private Label label6;
        private TextBox CmExportador;
        private Label label7;
        private TextBox CmVia;
        private Label label8;
        private TextBox CmAFRMM;
        private Label label9;
        private TextBox CmIntermediacao;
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
            CmNumeroDI = new TextBox();
            label2 = new Label();
            CmDataDI = new DateTimePicker();
            label3 = new Label();
            CmLocal = new TextBox();
            label4 = new Label();
            CmUF = new TextBox();
            label5 = new Label();
            CmDataDesembaraco = new DateTimePicker();
            label6 = new Label();
            CmExportador = new TextBox();
            label7 = new Label();
            CmVia = new TextBox();
            label8 = new Label();
            CmAFRMM = new TextBox();
            label9 = new Label();
            CmIntermediacao = new TextBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Número DI";
            CmNumeroDI.Location = new Point(130, 12);
            CmNumeroDI.Name = "CmNumeroDI";
            CmNumeroDI.Size = new Size(120, 20);
            label2.AutoSize = true;
            label2.Location = new Point(270, 15);
            label2.Name = "label2";
            label2.Text = "Data DI";
            CmDataDI.Location = new Point(340, 12);
            CmDataDI.Name = "CmDataDI";
            CmDataDI.Size = new Size(100, 20);
            CmDataDI.Format = DateTimePickerFormat.Short;
            label3.AutoSize = true;
            label3.Location = new Point(12, 43);
            label3.Name = "label3";
            label3.Text = "Local desembaraço";
            CmLocal.Location = new Point(130, 40);
            CmLocal.Name = "CmLocal";
            CmLocal.Size = new Size(200, 20);
            label4.AutoSize = true;
            label4.Location = new Point(350, 43);
            label4.Name = "label4";
            label4.Text = "UF";
            CmUF.Location = new Point(380, 40);
            CmUF.Name = "CmUF";
            CmUF.Size = new Size(30, 20);
            label5.AutoSize = true;
            label5.Location = new Point(12, 71);
            label5.Name = "label5";
            label5.Text = "Data desembaraço";
            CmDataDesembaraco.Location = new Point(130, 68);
            CmDataDesembaraco.Name = "CmDataDesembaraco";
            CmDataDesembaraco.Size = new Size(100, 20);
            CmDataDesembaraco.Format = DateTimePickerFormat.Short;
            label6.AutoSize = true;
            label6.Location = new Point(250, 71);
            label6.Name = "label6";
            label6.Text = "Exportador";
            CmExportador.Location = new Point(320, 68);
            CmExportador.Name = "CmExportador";
            CmExportador.Size = new Size(120, 20);
            label7.AutoSize = true;
            label7.Location = new Point(12, 99);
            label7.Name = "label7";
            label7.Text = "Via transporte";
            CmVia.Location = new Point(130, 96);
            CmVia.Name = "CmVia";
            CmVia.Size = new Size(40, 20);
            label8.AutoSize = true;
            label8.Location = new Point(250, 99);
            label8.Name = "label8";
            label8.Text = "AFRMM";
            CmAFRMM.Location = new Point(320, 96);
            CmAFRMM.Name = "CmAFRMM";
            CmAFRMM.Size = new Size(120, 20);
            label9.AutoSize = true;
            label9.Location = new Point(12, 127);
            label9.Name = "label9";
            label9.Text = "Intermediação";
            CmIntermediacao.Location = new Point(130, 124);
            CmIntermediacao.Name = "CmIntermediacao";
            CmIntermediacao.Size = new Size(40, 20);
            BtVoltar.Location = new Point(254, 200);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 200);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 240);
            Controls.Add(label1);
            Controls.Add(CmNumeroDI);
            Controls.Add(label2);
            Controls.Add(CmDataDI);
            Controls.Add(label3);
            Controls.Add(CmLocal);
            Controls.Add(label4);
            Controls.Add(CmUF);
            Controls.Add(label5);
            Controls.Add(CmDataDesembaraco);
            Controls.Add(label6);
            Controls.Add(CmExportador);
            Controls.Add(label7);
            Controls.Add(CmVia);
            Controls.Add(label8);
            Controls.Add(CmAFRMM);
            Controls.Add(label9);
            Controls.Add(CmIntermediacao);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVDI";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Declaração de Importação          [FmMVDI]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
