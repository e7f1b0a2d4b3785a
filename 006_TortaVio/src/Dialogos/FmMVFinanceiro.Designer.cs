// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVFinanceiro
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox CmCPG;
        private DateTimePicker CmDataBase;
        private Label CmValor;
        private Label CmTotal;
        private Button BtCalcular;
        private DataGridView GridParcelas;
        private Button BtAvancar;
        private Button BtVoltar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            CmCPG = new ComboBox();
            CmDataBase = new DateTimePicker();
            CmValor = new Label();
            CmTotal = new Label();
            BtCalcular = new Button();
            GridParcelas = new DataGridView();
            BtAvancar = new Button();
            BtVoltar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridParcelas).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Text = "Condição";
            CmCPG.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCPG.Location = new Point(80, 12);
            CmCPG.Size = new Size(260, 21);
            label2.AutoSize = true;
            label2.Location = new Point(12, 43);
            label2.Text = "Data base";
            CmDataBase.Format = DateTimePickerFormat.Short;
            CmDataBase.Location = new Point(80, 40);
            CmDataBase.Size = new Size(110, 20);
            BtCalcular.Location = new Point(350, 11);
            BtCalcular.Size = new Size(80, 24);
            BtCalcular.Text = "Calcular";
            BtCalcular.Click += BtCalcular_Click;
            label3.AutoSize = true;
            label3.Location = new Point(200, 43);
            label3.Text = "Valor";
            CmValor.Location = new Point(240, 43);
            CmValor.Size = new Size(100, 15);
            GridParcelas.AllowUserToAddRows = false;
            GridParcelas.AllowUserToDeleteRows = false;
            GridParcelas.Columns.Add("Parcela", "Parcela");
            GridParcelas.Columns.Add("Vencimento", "Vencimento");
            GridParcelas.Columns.Add("Valor", "Valor");
            GridParcelas.Columns["Parcela"].ReadOnly = true;
            GridParcelas.Location = new Point(12, 70);
            GridParcelas.Size = new Size(418, 200);
            label4.AutoSize = true;
            label4.Location = new Point(12, 283);
            label4.Text = "Total";
            CmTotal.Location = new Point(60, 283);
            CmTotal.Size = new Size(100, 15);
            BtVoltar.Location = new Point(264, 278);
            BtVoltar.Size = new Size(80, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtAvancar.Location = new Point(350, 278);
            BtAvancar.Size = new Size(80, 24);
            BtAvancar.Text = "Avançar (F11)";
            BtAvancar.Click += BtAvancar_Click;
            ClientSize = new Size(442, 312);
            Controls.Add(label1);
            Controls.Add(CmCPG);
            Controls.Add(label2);
            Controls.Add(CmDataBase);
            Controls.Add(BtCalcular);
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
