// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVImpostos2
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GridImpostos;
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
            GridImpostos = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridImpostos).BeginInit();
            SuspendLayout();
            GridImpostos.Location = new Point(12, 12);
            GridImpostos.Name = "GridImpostos";
            GridImpostos.Size = new Size(536, 270);
            GridImpostos.AllowUserToAddRows = false;
            GridImpostos.Columns.Add("Item", "Item");
            GridImpostos.Columns.Add("Imposto", "Imposto");
            GridImpostos.Columns.Add("CST", "CST");
            GridImpostos.Columns.Add("Base", "Base");
            GridImpostos.Columns.Add("Aliquota", "Alíquota");
            GridImpostos.Columns.Add("Valor", "Valor");
            GridImpostos.Columns["Item"].ReadOnly = true;
            GridImpostos.Columns["Imposto"].ReadOnly = true;
            BtVoltar.Location = new Point(362, 294);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(458, 294);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(560, 330);
            Controls.Add(GridImpostos);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVImpostos2";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Ajuste de Impostos          [FmMVImpostos2]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridImpostos).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
