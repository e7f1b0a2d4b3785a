// Layout of the common register grid, written plain: no designer file for it is in the first commit.
namespace TortaVio.Dialogos2
{
    partial class FmCadastroGrade
    {
        private System.ComponentModel.IContainer components = null;
        protected Label LbFiltro;
        protected TextBox TbFiltro;
        protected Button BtCarregar;
        protected DataGridView GridDados;
        private Button BtNovo;
        private Button BtGravar;
        private Button BtExcluir;
        private Button BtSelecionar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbFiltro = new Label();
            TbFiltro = new TextBox();
            BtCarregar = new Button();
            GridDados = new DataGridView();
            BtNovo = new Button();
            BtGravar = new Button();
            BtExcluir = new Button();
            BtSelecionar = new Button();
            BtSair = new Button();
            ((System.ComponentModel.ISupportInitialize)GridDados).BeginInit();
            SuspendLayout();
            LbFiltro.Name = "LbFiltro";
            LbFiltro.Location = new Point(12, 15);
            LbFiltro.Size = new Size(90, 15);
            TbFiltro.Name = "TbFiltro";
            TbFiltro.Location = new Point(104, 12);
            TbFiltro.Size = new Size(160, 23);
            BtCarregar.Name = "BtCarregar";
            BtCarregar.Location = new Point(270, 11);
            BtCarregar.Size = new Size(90, 24);
            BtCarregar.Text = "Carregar";
            BtCarregar.Click += BtCarregar_Click;
            GridDados.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            GridDados.Name = "GridDados";
            GridDados.Location = new Point(12, 42);
            GridDados.Size = new Size(676, 330);
            GridDados.AllowUserToAddRows = false;
            GridDados.AllowUserToDeleteRows = false;
            GridDados.AutoGenerateColumns = true;
            GridDados.SelectionMode = DataGridViewSelectionMode.CellSelect;
            GridDados.CellValueChanged += GridDados_CellValueChanged;
            GridDados.CellDoubleClick += GridDados_CellDoubleClick;
            BtNovo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtNovo.Name = "BtNovo";
            BtNovo.Location = new Point(12, 380);
            BtNovo.Size = new Size(90, 24);
            BtNovo.Text = "Novo";
            BtNovo.Click += BtNovo_Click;
            BtGravar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtGravar.Name = "BtGravar";
            BtGravar.Location = new Point(108, 380);
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            BtExcluir.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtExcluir.Name = "BtExcluir";
            BtExcluir.Location = new Point(204, 380);
            BtExcluir.Size = new Size(90, 24);
            BtExcluir.Text = "Excluir";
            BtExcluir.Click += BtExcluir_Click;
            BtSelecionar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSelecionar.Name = "BtSelecionar";
            BtSelecionar.Location = new Point(502, 380);
            BtSelecionar.Size = new Size(90, 24);
            BtSelecionar.Text = "Selecionar";
            BtSelecionar.Click += BtSelecionar_Click;
            BtSair.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtSair.Name = "BtSair";
            BtSair.Location = new Point(598, 380);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(700, 414);
            Controls.Add(LbFiltro);
            Controls.Add(TbFiltro);
            Controls.Add(BtCarregar);
            Controls.Add(GridDados);
            Controls.Add(BtNovo);
            Controls.Add(BtGravar);
            Controls.Add(BtExcluir);
            Controls.Add(BtSelecionar);
            Controls.Add(BtSair);
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)GridDados).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
