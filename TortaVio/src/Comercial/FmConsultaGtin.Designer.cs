// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Comercial
{
    partial class FmConsultaGtin
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbGtin;
        private TextBox TbGtin;
        private Button BtConsultar;
        private PropertyGrid PgGtin;
        private Button BtConfirmar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbGtin = new Label();
            TbGtin = new TextBox();
            BtConsultar = new Button();
            PgGtin = new PropertyGrid();
            BtConfirmar = new Button();
            BtSair = new Button();
            SuspendLayout();
            LbGtin.Location = new Point(12, 15);
            LbGtin.Size = new Size(50, 15);
            LbGtin.Text = "GTIN";
            TbGtin.Location = new Point(64, 12);
            TbGtin.Size = new Size(170, 23);
            BtConsultar.Location = new Point(244, 11);
            BtConsultar.Size = new Size(90, 24);
            BtConsultar.Text = "Consultar";
            BtConsultar.Click += BtConsultar_Click;
            PgGtin.Location = new Point(12, 42);
            PgGtin.Size = new Size(416, 180);
            PgGtin.ToolbarVisible = false;
            PgGtin.PropertySort = PropertySort.NoSort;
            BtConfirmar.Location = new Point(242, 230);
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar";
            BtConfirmar.Click += BtConfirmar_Click;
            BtSair.Location = new Point(338, 230);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(440, 264);
            Controls.Add(LbGtin);
            Controls.Add(TbGtin);
            Controls.Add(BtConsultar);
            Controls.Add(PgGtin);
            Controls.Add(BtConfirmar);
            Controls.Add(BtSair);
            Name = "FmConsultaGtin";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Consulta GTIN          [FmConsultaGtin]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
