// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Ferramentas
{
    partial class FmExibeConsultaEAN
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbGtin;
        private TextBox TbNome;
        private TextBox TbNCM;
        public CheckBox cmUtilizarNome;
        public CheckBox cmUtilizarNCM;
        private Button BtConfirmar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbGtin = new Label();
            TbNome = new TextBox();
            TbNCM = new TextBox();
            cmUtilizarNome = new CheckBox();
            cmUtilizarNCM = new CheckBox();
            BtConfirmar = new Button();
            SuspendLayout();
            LbGtin.Location = new Point(12, 12);
            LbGtin.Size = new Size(436, 30);
            cmUtilizarNome.Location = new Point(12, 48);
            cmUtilizarNome.Size = new Size(100, 20);
            cmUtilizarNome.Text = "Usar nome";
            TbNome.Location = new Point(116, 46);
            TbNome.Size = new Size(332, 23);
            TbNome.ReadOnly = true;
            cmUtilizarNCM.Location = new Point(12, 78);
            cmUtilizarNCM.Size = new Size(100, 20);
            cmUtilizarNCM.Text = "Usar NCM";
            TbNCM.Location = new Point(116, 76);
            TbNCM.Size = new Size(120, 23);
            TbNCM.ReadOnly = true;
            BtConfirmar.Location = new Point(358, 110);
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 144);
            Controls.Add(LbGtin);
            Controls.Add(cmUtilizarNome);
            Controls.Add(TbNome);
            Controls.Add(cmUtilizarNCM);
            Controls.Add(TbNCM);
            Controls.Add(BtConfirmar);
            Name = "FmExibeConsultaEAN";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Consulta GTIN/EAN          [FmExibeConsultaEAN]";
            Load += fm_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
