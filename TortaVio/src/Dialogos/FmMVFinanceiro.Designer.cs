// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVFinanceiro
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ComboBox CmCPG;
        private Button BtCalcular;
        private Label label2;
        private DateTimePicker CmDataBase;
        private Label label3;
        private Label CmValor;
        private DataGridView GridParcelas;
        private Label label4;
        private Label CmTotal;
        private Button BtVoltar;
        private Button BtAvancar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            CmCPG = new ComboBox();
            BtCalcular = new Button();
            label2 = new Label();
            CmDataBase = new DateTimePicker();
            label3 = new Label();
            CmValor = new Label();
            GridParcelas = new DataGridView();
            label4 = new Label();
            CmTotal = new Label();
            BtVoltar = new Button();
            BtAvancar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridParcelas).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Condição";
            CmCPG.Location = new Point(80, 12);
            CmCPG.Name = "CmCPG";
            CmCPG.Size = new Size(260, 21);
            CmCPG.DropDownStyle = ComboBoxStyle.DropDownList;
            BtCalcular.Location = new Point(350, 11);
            BtCalcular.Name = "BtCalcular";
            BtCalcular.Size = new Size(80, 24);
            BtCalcular.Text = "Calcular";
            BtCalcular.Click += BtCalcular_Click;
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Name = "label2";
            label2.Text = "Data base";
            CmDataBase.Location = new Point(80, 40);
            CmDataBase.Name = "CmDataBase";
            CmDataBase.Size = new Size(110, 20);
            CmDataBase.Format = DateTimePickerFormat.Short;
            label3.AutoSize = true;
            label3.Location = new Point(200, 43);
            label3.Name = "label3";
            label3.Text = "Valor";
            CmValor.Location = new Point(240, 43);
            CmValor.Name = "CmValor";
            CmValor.Size = new Size(100, 15);
            CmValor.Text = "";
            GridParcelas.Location = new Point(12, 70);
            GridParcelas.Name = "GridParcelas";
            GridParcelas.Size = new Size(418, 200);
            GridParcelas.AllowUserToAddRows = false;
            GridParcelas.Columns.Add("Parcela", "Parcela");
            GridParcelas.Columns.Add("Vencimento", "Vencimento");
            GridParcelas.Columns.Add("Valor", "Valor");
            GridParcelas.Columns["Parcela"].ReadOnly = true;
            label4.AutoSize = true;
            label4.Location = new Point(12, 283);
            label4.Name = "label4";
            label4.Text = "Total";
            CmTotal.Location = new Point(60, 283);
            CmTotal.Name = "CmTotal";
            CmTotal.Size = new Size(100, 15);
            CmTotal.Text = "";
            BtVoltar.Location = new Point(244, 278);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtAvancar.Location = new Point(340, 278);
            BtAvancar.Name = "BtAvancar";
            BtAvancar.Size = new Size(90, 24);
            BtAvancar.Text = "Avançar (F11)";
            BtAvancar.Click += BtAvancar_Click;
            ClientSize = new Size(442, 312);
            Controls.Add(label1);
            Controls.Add(CmCPG);
            Controls.Add(BtCalcular);
            Controls.Add(label2);
            Controls.Add(CmDataBase);
            Controls.Add(label3);
            Controls.Add(CmValor);
            Controls.Add(GridParcelas);
            Controls.Add(label4);
            Controls.Add(CmTotal);
            Controls.Add(BtVoltar);
            Controls.Add(BtAvancar);
            KeyPreview = true;
            Name = "FmMVFinanceiro";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Financeiro          [FmMVFinanceiro]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            FormClosing += fm_FormClosing;
            ((System.ComponentModel.ISupportInitialize)GridParcelas).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
