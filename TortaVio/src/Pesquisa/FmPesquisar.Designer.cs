namespace TortaVio.Pesquisa
{
    partial class FmPesquisar
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbFiltro;
        private TextBox TbFiltro;
        private DataGridView Grid;
        private Button BtOk;
        private Button BtCancelar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbFiltro = new Label();
            TbFiltro = new TextBox();
            Grid = new DataGridView();
            BtOk = new Button();
            BtCancelar = new Button();
            ((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
            SuspendLayout();
            //
            // LbFiltro
            //
            LbFiltro.AutoSize = true;
            LbFiltro.Location = new Point(12, 15);
            LbFiltro.Name = "LbFiltro";
            LbFiltro.Text = "Pesquisar";
            //
            // TbFiltro
            //
            TbFiltro.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            TbFiltro.Location = new Point(80, 12);
            TbFiltro.Name = "TbFiltro";
            TbFiltro.Size = new Size(592, 20);
            TbFiltro.TabIndex = 0;
            TbFiltro.TextChanged += TbFiltro_TextChanged;
            TbFiltro.KeyDown += TbFiltro_KeyDown;
            //
            // Grid
            //
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            Grid.Location = new Point(12, 40);
            Grid.MultiSelect = false;
            Grid.Name = "Grid";
            Grid.ReadOnly = true;
            Grid.RowHeadersVisible = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.Size = new Size(660, 370);
            Grid.TabIndex = 1;
            Grid.CellDoubleClick += Grid_CellDoubleClick;
            Grid.KeyDown += Grid_KeyDown;
            //
            // BtOk
            //
            BtOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtOk.Location = new Point(516, 420);
            BtOk.Name = "BtOk";
            BtOk.Size = new Size(75, 25);
            BtOk.TabIndex = 2;
            BtOk.Text = "OK";
            BtOk.Click += BtOk_Click;
            //
            // BtCancelar
            //
            BtCancelar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            BtCancelar.DialogResult = DialogResult.Cancel;
            BtCancelar.Location = new Point(597, 420);
            BtCancelar.Name = "BtCancelar";
            BtCancelar.Size = new Size(75, 25);
            BtCancelar.TabIndex = 3;
            BtCancelar.Text = "Cancelar";
            BtCancelar.Click += BtCancelar_Click;
            //
            // FmPesquisar
            //
            CancelButton = BtCancelar;
            ClientSize = new Size(684, 457);
            Controls.Add(LbFiltro);
            Controls.Add(TbFiltro);
            Controls.Add(Grid);
            Controls.Add(BtOk);
            Controls.Add(BtCancelar);
            MinimizeBox = false;
            Name = "FmPesquisar";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Pesquisar";
            Load += FmPesquisar_Load;
            ((System.ComponentModel.ISupportInitialize)Grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
