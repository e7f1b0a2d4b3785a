// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmConsultaCliFor
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbDocumento;
        private TextBox TbDocumento;
        private Label LbUF;
        private TextBox TbUF;
        private Button BtConsultar;
        private PropertyGrid PgCadastro;
        public Button CmEditar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbDocumento = new Label();
            TbDocumento = new TextBox();
            LbUF = new Label();
            TbUF = new TextBox();
            BtConsultar = new Button();
            PgCadastro = new PropertyGrid();
            CmEditar = new Button();
            BtSair = new Button();
            SuspendLayout();
            LbDocumento.Location = new Point(12, 15);
            LbDocumento.Size = new Size(70, 15);
            LbDocumento.Text = "CNPJ/CPF";
            TbDocumento.Location = new Point(84, 12);
            TbDocumento.Size = new Size(150, 23);
            LbUF.Location = new Point(244, 15);
            LbUF.Size = new Size(24, 15);
            LbUF.Text = "UF";
            TbUF.Location = new Point(270, 12);
            TbUF.Size = new Size(40, 23);
            BtConsultar.Location = new Point(320, 11);
            BtConsultar.Size = new Size(90, 24);
            BtConsultar.Text = "Consultar";
            BtConsultar.Click += BtConsultar_Click;
            PgCadastro.Location = new Point(12, 42);
            PgCadastro.Size = new Size(476, 300);
            PgCadastro.ToolbarVisible = false;
            PgCadastro.PropertySort = PropertySort.NoSort;
            CmEditar.Location = new Point(302, 350);
            CmEditar.Size = new Size(90, 24);
            CmEditar.Text = "Editar";
            CmEditar.Click += CmEditar_Click;
            BtSair.Location = new Point(398, 350);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(500, 384);
            Controls.Add(LbDocumento);
            Controls.Add(TbDocumento);
            Controls.Add(LbUF);
            Controls.Add(TbUF);
            Controls.Add(BtConsultar);
            Controls.Add(PgCadastro);
            Controls.Add(CmEditar);
            Controls.Add(BtSair);
            Name = "FmConsultaCliFor";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Consulta Cadastro SEFAZ          [FmConsultaCliFor]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
