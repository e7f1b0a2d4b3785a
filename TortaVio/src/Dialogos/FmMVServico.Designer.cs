// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVServico
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmSerieRPS;
        private Label label2;
        private TextBox CmMunicipio;
        private Label label3;
        private TextBox CmCodMunicipal;
        private Label label4;
        private TextBox CmCodNacional;
        private Label label5;
        private TextBox CmCNAE;
        private Label label6;
        private TextBox CmRegime;
        private Label label7;
        private TextBox CmNatureza;
        private Label label8;
        private TextBox CmIncentivador;
        private Label label9;
        private TextBox CmDescricao;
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
            CmSerieRPS = new TextBox();
            label2 = new Label();
            CmMunicipio = new TextBox();
            label3 = new Label();
            CmCodMunicipal = new TextBox();
            label4 = new Label();
            CmCodNacional = new TextBox();
            label5 = new Label();
            CmCNAE = new TextBox();
            label6 = new Label();
            CmRegime = new TextBox();
            label7 = new Label();
            CmNatureza = new TextBox();
            label8 = new Label();
            CmIncentivador = new TextBox();
            label9 = new Label();
            CmDescricao = new TextBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Série RPS";
            CmSerieRPS.Location = new Point(130, 12);
            CmSerieRPS.Name = "CmSerieRPS";
            CmSerieRPS.Size = new Size(80, 20);
            label2.AutoSize = true;
            label2.Location = new Point(230, 15);
            label2.Name = "label2";
            label2.Text = "Município";
            CmMunicipio.Location = new Point(300, 12);
            CmMunicipio.Name = "CmMunicipio";
            CmMunicipio.Size = new Size(140, 20);
            label3.AutoSize = true;
            label3.Location = new Point(12, 43);
            label3.Name = "label3";
            label3.Text = "Código municipal";
            CmCodMunicipal.Location = new Point(130, 40);
            CmCodMunicipal.Name = "CmCodMunicipal";
            CmCodMunicipal.Size = new Size(80, 20);
            label4.AutoSize = true;
            label4.Location = new Point(230, 43);
            label4.Name = "label4";
            label4.Text = "Código nacional";
            CmCodNacional.Location = new Point(330, 40);
            CmCodNacional.Name = "CmCodNacional";
            CmCodNacional.Size = new Size(110, 20);
            label5.AutoSize = true;
            label5.Location = new Point(12, 71);
            label5.Name = "label5";
            label5.Text = "CNAE";
            CmCNAE.Location = new Point(130, 68);
            CmCNAE.Name = "CmCNAE";
            CmCNAE.Size = new Size(80, 20);
            label6.AutoSize = true;
            label6.Location = new Point(230, 71);
            label6.Name = "label6";
            label6.Text = "Regime";
            CmRegime.Location = new Point(330, 68);
            CmRegime.Name = "CmRegime";
            CmRegime.Size = new Size(30, 20);
            label7.AutoSize = true;
            label7.Location = new Point(12, 99);
            label7.Name = "label7";
            label7.Text = "Natureza";
            CmNatureza.Location = new Point(130, 96);
            CmNatureza.Name = "CmNatureza";
            CmNatureza.Size = new Size(30, 20);
            label8.AutoSize = true;
            label8.Location = new Point(230, 99);
            label8.Name = "label8";
            label8.Text = "Incentivador cultural";
            CmIncentivador.Location = new Point(370, 96);
            CmIncentivador.Name = "CmIncentivador";
            CmIncentivador.Size = new Size(30, 20);
            label9.AutoSize = true;
            label9.Location = new Point(12, 127);
            label9.Name = "label9";
            label9.Text = "Descrição";
            CmDescricao.Location = new Point(130, 124);
            CmDescricao.Name = "CmDescricao";
            CmDescricao.Size = new Size(310, 150);
            CmDescricao.Multiline = true;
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
            Controls.Add(CmSerieRPS);
            Controls.Add(label2);
            Controls.Add(CmMunicipio);
            Controls.Add(label3);
            Controls.Add(CmCodMunicipal);
            Controls.Add(label4);
            Controls.Add(CmCodNacional);
            Controls.Add(label5);
            Controls.Add(CmCNAE);
            Controls.Add(label6);
            Controls.Add(CmRegime);
            Controls.Add(label7);
            Controls.Add(CmNatureza);
            Controls.Add(label8);
            Controls.Add(CmIncentivador);
            Controls.Add(label9);
            Controls.Add(CmDescricao);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVServico";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Serviço          [FmMVServico]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
