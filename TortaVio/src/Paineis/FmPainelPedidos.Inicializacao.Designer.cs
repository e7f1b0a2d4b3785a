namespace TortaVio.Paineis {
    /// <summary>
    /// Painel de pedidos.
    /// </summary>
    public partial class FmPainelPedidos {
        /// <summary>
        /// Criado a partir do Windows Form Designer
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            printDocument1 = new System.Drawing.Printing.PrintDocument();
            pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            CmSair = new System.Windows.Forms.Button();
            Tab = new System.Windows.Forms.TabControl();
            AbaPedidos = new System.Windows.Forms.TabPage();
            GridPedidos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            AbaPedidosItens = new System.Windows.Forms.TabPage();
            GridItens = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            AbaBackorder = new System.Windows.Forms.TabPage();
            CmExpandirBackorders = new System.Windows.Forms.Button();
            BtCancelarBackorder = new System.Windows.Forms.Button();
            GridBackorders = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            BtPromoverBackorder = new System.Windows.Forms.Button();
            AbaOrcamento = new System.Windows.Forms.TabPage();
            BtExpandirOrcamentos = new System.Windows.Forms.Button();
            BtCancelarOrcamentos = new System.Windows.Forms.Button();
            GridOrcamentos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            BtPromoverOrcamento = new System.Windows.Forms.Button();
            AbaProdutos = new System.Windows.Forms.TabPage();
            TbFatosLista = new System.Windows.Forms.TextBox();
            label13 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            TbFiliaisLista = new System.Windows.Forms.TextBox();
            TbVendedoresLista = new System.Windows.Forms.TextBox();
            CkBackOrder = new System.Windows.Forms.CheckBox();
            CkOrcamentos = new System.Windows.Forms.CheckBox();
            CkNormais = new System.Windows.Forms.CheckBox();
            label4 = new System.Windows.Forms.Label();
            GridResumoProduto = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            BtCalcularResumo = new System.Windows.Forms.Button();
            AbaMemoria = new System.Windows.Forms.TabPage();
            TbPosicoesLista = new System.Windows.Forms.TextBox();
            label12 = new System.Windows.Forms.Label();
            CkDisponibilidadeProgressiva = new System.Windows.Forms.CheckBox();
            label10 = new System.Windows.Forms.Label();
            TbTempoTotal = new System.Windows.Forms.TextBox();
            label11 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            TbTempoConsulta = new System.Windows.Forms.TextBox();
            label9 = new System.Windows.Forms.Label();
            BtGravarMemoria = new System.Windows.Forms.Button();
            groupBox7 = new System.Windows.Forms.GroupBox();
            RbUsarSaldoCCusto = new System.Windows.Forms.RadioButton();
            RbUsarSaldoGeral = new System.Windows.Forms.RadioButton();
            RbUsarSaldoFilial = new System.Windows.Forms.RadioButton();
            label5 = new System.Windows.Forms.Label();
            CmDiasPedidos = new System.Windows.Forms.TextBox();
            label30 = new System.Windows.Forms.Label();
            CmMenuOpcoesEmissao = new System.Windows.Forms.ContextMenuStrip(components);
            CmMenuEmissaoVisualizarImpressao = new System.Windows.Forms.ToolStripMenuItem();
            CmMenuEmissaoImprimirDireto = new System.Windows.Forms.ToolStripMenuItem();
            button1 = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            button2 = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            button3 = new System.Windows.Forms.Button();
            label7 = new System.Windows.Forms.Label();
            button4 = new System.Windows.Forms.Button();
            CmDisponibilidade = new System.Windows.Forms.Label();
            CmEdicao = new System.Windows.Forms.Button();
            CmAtender = new System.Windows.Forms.Button();
            CmEmitir = new System.Windows.Forms.Button();
            CmApontar = new System.Windows.Forms.Button();
            CmLiberar = new System.Windows.Forms.Button();
            BtExportar = new System.Windows.Forms.Button();
            BtReciclar = new System.Windows.Forms.Button();
            BtCancelar = new System.Windows.Forms.Button();
            BtReverter = new System.Windows.Forms.Button();
            Tab.SuspendLayout();
            AbaPedidos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridPedidos).BeginInit();
            AbaPedidosItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            AbaBackorder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridBackorders).BeginInit();
            AbaOrcamento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridOrcamentos).BeginInit();
            AbaProdutos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridResumoProduto).BeginInit();
            AbaMemoria.SuspendLayout();
            groupBox7.SuspendLayout();
            CmMenuOpcoesEmissao.SuspendLayout();
            SuspendLayout();
            // 
            // printDocument1
            // 
            // 
            // pageSetupDialog1
            // 
            pageSetupDialog1.Document = printDocument1;
            // 
            // CmSair
            // 
            CmSair.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmSair.Image = TortaVio.Properties.Resources.Sair;
            CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmSair.Location = new System.Drawing.Point(1092, 14);
            CmSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSair.Name = "CmSair";
            CmSair.Size = new System.Drawing.Size(80, 51);
            CmSair.TabIndex = 1;
            CmSair.TabStop = false;
            CmSair.Text = "&Sair";
            CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmSair.UseVisualStyleBackColor = false;
            CmSair.Click += BtSair_Click;
            // 
            // Tab
            // 
            Tab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            Tab.Controls.Add(AbaPedidos);
            Tab.Controls.Add(AbaPedidosItens);
            Tab.Controls.Add(AbaBackorder);
            Tab.Controls.Add(AbaOrcamento);
            Tab.Controls.Add(AbaProdutos);
            Tab.Controls.Add(AbaMemoria);
            Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            Tab.Location = new System.Drawing.Point(1, 100);
            Tab.Name = "Tab";
            Tab.SelectedIndex = 0;
            Tab.Size = new System.Drawing.Size(1180, 557);
            Tab.TabIndex = 0;
            // 
            // AbaPedidos
            // 
            AbaPedidos.Controls.Add(GridPedidos);
            AbaPedidos.Location = new System.Drawing.Point(4, 30);
            AbaPedidos.Name = "AbaPedidos";
            AbaPedidos.Padding = new System.Windows.Forms.Padding(3);
            AbaPedidos.Size = new System.Drawing.Size(1172, 523);
            AbaPedidos.TabIndex = 6;
            AbaPedidos.Text = "Pedidos";
            AbaPedidos.UseVisualStyleBackColor = true;
            // 
            // GridPedidos
            // 
            GridPedidos.AccessibleName = "Table";
            GridPedidos.AllowDraggingColumns = true;
            GridPedidos.AllowEditing = false;
            GridPedidos.AllowFiltering = true;
            GridPedidos.AllowResizingColumns = true;
            GridPedidos.AllowStandardTab = true;
            GridPedidos.AutoGenerateColumns = false;
            GridPedidos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridPedidos.HeaderRowHeight = 25;
            GridPedidos.Location = new System.Drawing.Point(3, 4);
            GridPedidos.Name = "GridPedidos";
            GridPedidos.PreviewRowHeight = 42;
            GridPedidos.RowHeaderWidth = 20D;
            GridPedidos.RowHeight = 20;
            GridPedidos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridPedidos.Size = new System.Drawing.Size(1166, 520);
            GridPedidos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridPedidos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.SummaryCalculationMode = Syncfusion.Data.CalculationMode.OnDemandCaptionSummary;
            GridPedidos.TabIndex = 2;
            GridPedidos.Text = "Grid";
            GridPedidos.QueryImageCellStyle += CmPedidos_QueryImageCellStyle;
            // 
            // AbaPedidosItens
            // 
            AbaPedidosItens.Controls.Add(GridItens);
            AbaPedidosItens.Location = new System.Drawing.Point(4, 30);
            AbaPedidosItens.Name = "AbaPedidosItens";
            AbaPedidosItens.Padding = new System.Windows.Forms.Padding(3);
            AbaPedidosItens.Size = new System.Drawing.Size(1172, 523);
            AbaPedidosItens.TabIndex = 1;
            AbaPedidosItens.Text = "Itens de Pedidos";
            AbaPedidosItens.UseVisualStyleBackColor = true;
            // 
            // GridItens
            // 
            GridItens.AccessibleName = "Table";
            GridItens.AllowDraggingColumns = true;
            GridItens.AllowEditing = false;
            GridItens.AllowFiltering = true;
            GridItens.AllowResizingColumns = true;
            GridItens.AllowStandardTab = true;
            GridItens.AutoGenerateColumns = false;
            GridItens.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridItens.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridItens.HeaderRowHeight = 25;
            GridItens.Location = new System.Drawing.Point(3, 4);
            GridItens.Name = "GridItens";
            GridItens.PreviewRowHeight = 42;
            GridItens.RowHeaderWidth = 20D;
            GridItens.RowHeight = 20;
            GridItens.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridItens.Size = new System.Drawing.Size(1166, 514);
            GridItens.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridItens.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.TabIndex = 4;
            GridItens.Text = "Grid";
            GridItens.QueryImageCellStyle += CmPedidosItens_QueryImageCellStyle;
            // 
            // AbaBackorder
            // 
            AbaBackorder.Controls.Add(CmExpandirBackorders);
            AbaBackorder.Controls.Add(BtCancelarBackorder);
            AbaBackorder.Controls.Add(GridBackorders);
            AbaBackorder.Controls.Add(BtPromoverBackorder);
            AbaBackorder.Location = new System.Drawing.Point(4, 30);
            AbaBackorder.Name = "AbaBackorder";
            AbaBackorder.Padding = new System.Windows.Forms.Padding(3);
            AbaBackorder.Size = new System.Drawing.Size(1172, 523);
            AbaBackorder.TabIndex = 4;
            AbaBackorder.Text = "Backorders => Normal";
            AbaBackorder.UseVisualStyleBackColor = true;
            // 
            // CmExpandirBackorders
            // 
            CmExpandirBackorders.BackColor = System.Drawing.Color.Yellow;
            CmExpandirBackorders.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmExpandirBackorders.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            CmExpandirBackorders.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmExpandirBackorders.Location = new System.Drawing.Point(3, 8);
            CmExpandirBackorders.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmExpandirBackorders.Name = "CmExpandirBackorders";
            CmExpandirBackorders.Size = new System.Drawing.Size(190, 31);
            CmExpandirBackorders.TabIndex = 34;
            CmExpandirBackorders.TabStop = false;
            CmExpandirBackorders.Text = "Expandir selecionados";
            CmExpandirBackorders.UseVisualStyleBackColor = false;
            CmExpandirBackorders.Click += CmExpandirBackorders_Click;
            // 
            // BtCancelarBackorder
            // 
            BtCancelarBackorder.BackColor = System.Drawing.Color.Yellow;
            BtCancelarBackorder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtCancelarBackorder.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtCancelarBackorder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtCancelarBackorder.Location = new System.Drawing.Point(978, 8);
            BtCancelarBackorder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtCancelarBackorder.Name = "BtCancelarBackorder";
            BtCancelarBackorder.Size = new System.Drawing.Size(190, 31);
            BtCancelarBackorder.TabIndex = 33;
            BtCancelarBackorder.TabStop = false;
            BtCancelarBackorder.Text = "Cancelar selecionados";
            BtCancelarBackorder.UseVisualStyleBackColor = false;
            BtCancelarBackorder.Click += BtCancelarBackorder_Click;
            // 
            // GridBackorders
            // 
            GridBackorders.AccessibleName = "Table";
            GridBackorders.AllowDraggingColumns = true;
            GridBackorders.AllowEditing = false;
            GridBackorders.AllowFiltering = true;
            GridBackorders.AllowResizingColumns = true;
            GridBackorders.AllowStandardTab = true;
            GridBackorders.AutoGenerateColumns = false;
            GridBackorders.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridBackorders.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridBackorders.HeaderRowHeight = 25;
            GridBackorders.Location = new System.Drawing.Point(3, 42);
            GridBackorders.Name = "GridBackorders";
            GridBackorders.PreviewRowHeight = 42;
            GridBackorders.RowHeaderWidth = 20D;
            GridBackorders.RowHeight = 20;
            GridBackorders.Size = new System.Drawing.Size(1166, 482);
            GridBackorders.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridBackorders.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridBackorders.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridBackorders.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridBackorders.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridBackorders.TabIndex = 32;
            GridBackorders.Text = "Grid";
            GridBackorders.QueryImageCellStyle += CmBackorders_QueryImageCellStyle;
            // 
            // BtPromoverBackorder
            // 
            BtPromoverBackorder.BackColor = System.Drawing.Color.Yellow;
            BtPromoverBackorder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtPromoverBackorder.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtPromoverBackorder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtPromoverBackorder.Location = new System.Drawing.Point(244, 8);
            BtPromoverBackorder.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtPromoverBackorder.Name = "BtPromoverBackorder";
            BtPromoverBackorder.Size = new System.Drawing.Size(683, 31);
            BtPromoverBackorder.TabIndex = 28;
            BtPromoverBackorder.TabStop = false;
            BtPromoverBackorder.Text = "Promover selecionados de backorder em normal.";
            BtPromoverBackorder.UseVisualStyleBackColor = false;
            BtPromoverBackorder.Click += CmPromoverBackorder_Click;
            // 
            // AbaOrcamento
            // 
            AbaOrcamento.Controls.Add(BtExpandirOrcamentos);
            AbaOrcamento.Controls.Add(BtCancelarOrcamentos);
            AbaOrcamento.Controls.Add(GridOrcamentos);
            AbaOrcamento.Controls.Add(BtPromoverOrcamento);
            AbaOrcamento.Location = new System.Drawing.Point(4, 30);
            AbaOrcamento.Name = "AbaOrcamento";
            AbaOrcamento.Padding = new System.Windows.Forms.Padding(3);
            AbaOrcamento.Size = new System.Drawing.Size(1172, 523);
            AbaOrcamento.TabIndex = 5;
            AbaOrcamento.Text = "Orçamentos => Normal";
            AbaOrcamento.UseVisualStyleBackColor = true;
            // 
            // BtExpandirOrcamentos
            // 
            BtExpandirOrcamentos.BackColor = System.Drawing.Color.Yellow;
            BtExpandirOrcamentos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtExpandirOrcamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtExpandirOrcamentos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtExpandirOrcamentos.Location = new System.Drawing.Point(3, 6);
            BtExpandirOrcamentos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtExpandirOrcamentos.Name = "BtExpandirOrcamentos";
            BtExpandirOrcamentos.Size = new System.Drawing.Size(203, 31);
            BtExpandirOrcamentos.TabIndex = 36;
            BtExpandirOrcamentos.TabStop = false;
            BtExpandirOrcamentos.Text = "Expandir selecionados";
            BtExpandirOrcamentos.UseVisualStyleBackColor = false;
            BtExpandirOrcamentos.Click += BtExpandirOrcamentos_Click;
            // 
            // BtCancelarOrcamentos
            // 
            BtCancelarOrcamentos.BackColor = System.Drawing.Color.Yellow;
            BtCancelarOrcamentos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtCancelarOrcamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtCancelarOrcamentos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtCancelarOrcamentos.Location = new System.Drawing.Point(965, 6);
            BtCancelarOrcamentos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtCancelarOrcamentos.Name = "BtCancelarOrcamentos";
            BtCancelarOrcamentos.Size = new System.Drawing.Size(203, 31);
            BtCancelarOrcamentos.TabIndex = 35;
            BtCancelarOrcamentos.TabStop = false;
            BtCancelarOrcamentos.Text = "Cancelar selecionados";
            BtCancelarOrcamentos.UseVisualStyleBackColor = false;
            BtCancelarOrcamentos.Click += BtCancelarOrcamentos_Click;
            // 
            // GridOrcamentos
            // 
            GridOrcamentos.AccessibleName = "Table";
            GridOrcamentos.AllowDraggingColumns = true;
            GridOrcamentos.AllowEditing = false;
            GridOrcamentos.AllowFiltering = true;
            GridOrcamentos.AllowResizingColumns = true;
            GridOrcamentos.AllowStandardTab = true;
            GridOrcamentos.AutoGenerateColumns = false;
            GridOrcamentos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridOrcamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridOrcamentos.HeaderRowHeight = 25;
            GridOrcamentos.Location = new System.Drawing.Point(3, 39);
            GridOrcamentos.Name = "GridOrcamentos";
            GridOrcamentos.PreviewRowHeight = 42;
            GridOrcamentos.RowHeaderWidth = 20D;
            GridOrcamentos.RowHeight = 20;
            GridOrcamentos.Size = new System.Drawing.Size(1166, 482);
            GridOrcamentos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridOrcamentos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridOrcamentos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridOrcamentos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridOrcamentos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridOrcamentos.TabIndex = 31;
            GridOrcamentos.Text = "Grid";
            GridOrcamentos.QueryImageCellStyle += CmOrcamentos_QueryImageCellStyle;
            // 
            // BtPromoverOrcamento
            // 
            BtPromoverOrcamento.BackColor = System.Drawing.Color.Yellow;
            BtPromoverOrcamento.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtPromoverOrcamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtPromoverOrcamento.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtPromoverOrcamento.Location = new System.Drawing.Point(256, 6);
            BtPromoverOrcamento.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtPromoverOrcamento.Name = "BtPromoverOrcamento";
            BtPromoverOrcamento.Size = new System.Drawing.Size(659, 31);
            BtPromoverOrcamento.TabIndex = 30;
            BtPromoverOrcamento.TabStop = false;
            BtPromoverOrcamento.Text = "Promover selecionados de orçamento em normal.";
            BtPromoverOrcamento.UseVisualStyleBackColor = false;
            BtPromoverOrcamento.Click += CmPromoverOrcamento_Click;
            // 
            // AbaProdutos
            // 
            AbaProdutos.Controls.Add(TbFatosLista);
            AbaProdutos.Controls.Add(label13);
            AbaProdutos.Controls.Add(label6);
            AbaProdutos.Controls.Add(TbFiliaisLista);
            AbaProdutos.Controls.Add(TbVendedoresLista);
            AbaProdutos.Controls.Add(CkBackOrder);
            AbaProdutos.Controls.Add(CkOrcamentos);
            AbaProdutos.Controls.Add(CkNormais);
            AbaProdutos.Controls.Add(label4);
            AbaProdutos.Controls.Add(GridResumoProduto);
            AbaProdutos.Controls.Add(BtCalcularResumo);
            AbaProdutos.Location = new System.Drawing.Point(4, 30);
            AbaProdutos.Name = "AbaProdutos";
            AbaProdutos.Padding = new System.Windows.Forms.Padding(3);
            AbaProdutos.Size = new System.Drawing.Size(1172, 523);
            AbaProdutos.TabIndex = 8;
            AbaProdutos.Text = "Produtos";
            AbaProdutos.UseVisualStyleBackColor = true;
            // 
            // TbFatosLista
            // 
            TbFatosLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbFatosLista.Location = new System.Drawing.Point(237, 66);
            TbFatosLista.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbFatosLista.MaxLength = 512;
            TbFatosLista.Name = "TbFatosLista";
            TbFatosLista.Size = new System.Drawing.Size(95, 21);
            TbFatosLista.TabIndex = 129;
            TbFatosLista.TabStop = false;
            TbFatosLista.Text = "SAI,SIN,STF";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label13.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            label13.Location = new System.Drawing.Point(192, 69);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(37, 15);
            label13.TabIndex = 128;
            label13.Text = "Fatos";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label6.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            label6.Location = new System.Drawing.Point(156, 39);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(73, 15);
            label6.TabIndex = 127;
            label6.Text = "Vendedores";
            // 
            // TbFiliaisLista
            // 
            TbFiliaisLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbFiliaisLista.Location = new System.Drawing.Point(237, 6);
            TbFiliaisLista.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbFiliaisLista.MaxLength = 512;
            TbFiliaisLista.Name = "TbFiliaisLista";
            TbFiliaisLista.Size = new System.Drawing.Size(362, 21);
            TbFiliaisLista.TabIndex = 125;
            TbFiliaisLista.TabStop = false;
            TbFiliaisLista.KeyDown += TbFiliaisLista_KeyDown;
            // 
            // TbVendedoresLista
            // 
            TbVendedoresLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbVendedoresLista.Location = new System.Drawing.Point(237, 36);
            TbVendedoresLista.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbVendedoresLista.MaxLength = 512;
            TbVendedoresLista.Name = "TbVendedoresLista";
            TbVendedoresLista.Size = new System.Drawing.Size(362, 21);
            TbVendedoresLista.TabIndex = 126;
            TbVendedoresLista.TabStop = false;
            TbVendedoresLista.KeyDown += TbVendedoresLista_KeyDown;
            // 
            // CkBackOrder
            // 
            CkBackOrder.AutoSize = true;
            CkBackOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CkBackOrder.Location = new System.Drawing.Point(20, 36);
            CkBackOrder.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CkBackOrder.Name = "CkBackOrder";
            CkBackOrder.Size = new System.Drawing.Size(91, 20);
            CkBackOrder.TabIndex = 124;
            CkBackOrder.TabStop = false;
            CkBackOrder.Text = "BackOrder";
            CkBackOrder.UseVisualStyleBackColor = true;
            // 
            // CkOrcamentos
            // 
            CkOrcamentos.AutoSize = true;
            CkOrcamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CkOrcamentos.Location = new System.Drawing.Point(20, 66);
            CkOrcamentos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CkOrcamentos.Name = "CkOrcamentos";
            CkOrcamentos.Size = new System.Drawing.Size(99, 20);
            CkOrcamentos.TabIndex = 123;
            CkOrcamentos.TabStop = false;
            CkOrcamentos.Text = "Orçamentos";
            CkOrcamentos.UseVisualStyleBackColor = true;
            // 
            // CkNormais
            // 
            CkNormais.AutoSize = true;
            CkNormais.Checked = true;
            CkNormais.CheckState = System.Windows.Forms.CheckState.Checked;
            CkNormais.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CkNormais.Location = new System.Drawing.Point(20, 6);
            CkNormais.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CkNormais.Name = "CkNormais";
            CkNormais.Size = new System.Drawing.Size(77, 20);
            CkNormais.TabIndex = 122;
            CkNormais.TabStop = false;
            CkNormais.Text = "Normais";
            CkNormais.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            label4.Location = new System.Drawing.Point(190, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(39, 15);
            label4.TabIndex = 29;
            label4.Text = "Filiais";
            // 
            // GridResumoProduto
            // 
            GridResumoProduto.AccessibleName = "Table";
            GridResumoProduto.AllowDraggingColumns = true;
            GridResumoProduto.AllowEditing = false;
            GridResumoProduto.AllowFiltering = true;
            GridResumoProduto.AllowResizingColumns = true;
            GridResumoProduto.AllowStandardTab = true;
            GridResumoProduto.AutoGenerateColumns = false;
            GridResumoProduto.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridResumoProduto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridResumoProduto.HeaderRowHeight = 25;
            GridResumoProduto.Location = new System.Drawing.Point(3, 108);
            GridResumoProduto.Name = "GridResumoProduto";
            GridResumoProduto.PreviewRowHeight = 42;
            GridResumoProduto.RowHeaderWidth = 20D;
            GridResumoProduto.RowHeight = 20;
            GridResumoProduto.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridResumoProduto.Size = new System.Drawing.Size(1166, 410);
            GridResumoProduto.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridResumoProduto.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridResumoProduto.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridResumoProduto.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridResumoProduto.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridResumoProduto.TabIndex = 28;
            GridResumoProduto.Text = "Grid";
            // 
            // BtCalcularResumo
            // 
            BtCalcularResumo.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            BtCalcularResumo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtCalcularResumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            BtCalcularResumo.Image = TortaVio.Properties.Resources.Somatorio;
            BtCalcularResumo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtCalcularResumo.Location = new System.Drawing.Point(965, 10);
            BtCalcularResumo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtCalcularResumo.Name = "BtCalcularResumo";
            BtCalcularResumo.Size = new System.Drawing.Size(199, 72);
            BtCalcularResumo.TabIndex = 27;
            BtCalcularResumo.TabStop = false;
            BtCalcularResumo.Text = "Calcular Resumo\r\npor Produto";
            BtCalcularResumo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtCalcularResumo.UseVisualStyleBackColor = false;
            BtCalcularResumo.Click += BtCalcularResumo_Click;
            // 
            // AbaMemoria
            // 
            AbaMemoria.Controls.Add(TbPosicoesLista);
            AbaMemoria.Controls.Add(label12);
            AbaMemoria.Controls.Add(CkDisponibilidadeProgressiva);
            AbaMemoria.Controls.Add(label10);
            AbaMemoria.Controls.Add(TbTempoTotal);
            AbaMemoria.Controls.Add(label11);
            AbaMemoria.Controls.Add(label8);
            AbaMemoria.Controls.Add(TbTempoConsulta);
            AbaMemoria.Controls.Add(label9);
            AbaMemoria.Controls.Add(BtGravarMemoria);
            AbaMemoria.Controls.Add(groupBox7);
            AbaMemoria.Controls.Add(label5);
            AbaMemoria.Controls.Add(CmDiasPedidos);
            AbaMemoria.Controls.Add(label30);
            AbaMemoria.Location = new System.Drawing.Point(4, 30);
            AbaMemoria.Name = "AbaMemoria";
            AbaMemoria.Padding = new System.Windows.Forms.Padding(3);
            AbaMemoria.Size = new System.Drawing.Size(1172, 523);
            AbaMemoria.TabIndex = 7;
            AbaMemoria.Text = "Memória";
            AbaMemoria.UseVisualStyleBackColor = true;
            // 
            // TbPosicoesLista
            // 
            TbPosicoesLista.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TbPosicoesLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbPosicoesLista.Location = new System.Drawing.Point(403, 39);
            TbPosicoesLista.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbPosicoesLista.MaxLength = 512;
            TbPosicoesLista.Name = "TbPosicoesLista";
            TbPosicoesLista.Size = new System.Drawing.Size(441, 21);
            TbPosicoesLista.TabIndex = 141;
            TbPosicoesLista.TabStop = false;
            TbPosicoesLista.KeyDown += TbPosicoesLista_KeyDown;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label12.Location = new System.Drawing.Point(340, 42);
            label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(57, 15);
            label12.TabIndex = 140;
            label12.Text = "Posições";
            // 
            // CkDisponibilidadeProgressiva
            // 
            CkDisponibilidadeProgressiva.AutoSize = true;
            CkDisponibilidadeProgressiva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CkDisponibilidadeProgressiva.Location = new System.Drawing.Point(341, 115);
            CkDisponibilidadeProgressiva.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CkDisponibilidadeProgressiva.Name = "CkDisponibilidadeProgressiva";
            CkDisponibilidadeProgressiva.Size = new System.Drawing.Size(246, 20);
            CkDisponibilidadeProgressiva.TabIndex = 121;
            CkDisponibilidadeProgressiva.TabStop = false;
            CkDisponibilidadeProgressiva.Text = "Calcular disponibilidade progressiva";
            CkDisponibilidadeProgressiva.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label10.Location = new System.Drawing.Point(383, 496);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(67, 16);
            label10.TabIndex = 120;
            label10.Text = "segundos";
            // 
            // TbTempoTotal
            // 
            TbTempoTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            TbTempoTotal.Location = new System.Drawing.Point(290, 493);
            TbTempoTotal.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbTempoTotal.MaxLength = 512;
            TbTempoTotal.Name = "TbTempoTotal";
            TbTempoTotal.ReadOnly = true;
            TbTempoTotal.Size = new System.Drawing.Size(86, 22);
            TbTempoTotal.TabIndex = 119;
            TbTempoTotal.TabStop = false;
            TbTempoTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label11.Location = new System.Drawing.Point(33, 496);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(251, 16);
            label11.TabIndex = 118;
            label11.Text = "Tempo Total (Consulta + Preenchimento)";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label8.Location = new System.Drawing.Point(383, 462);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(67, 16);
            label8.TabIndex = 117;
            label8.Text = "segundos";
            // 
            // TbTempoConsulta
            // 
            TbTempoConsulta.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            TbTempoConsulta.Location = new System.Drawing.Point(290, 459);
            TbTempoConsulta.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbTempoConsulta.MaxLength = 512;
            TbTempoConsulta.Name = "TbTempoConsulta";
            TbTempoConsulta.ReadOnly = true;
            TbTempoConsulta.Size = new System.Drawing.Size(86, 22);
            TbTempoConsulta.TabIndex = 116;
            TbTempoConsulta.TabStop = false;
            TbTempoConsulta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label9.Location = new System.Drawing.Point(33, 462);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(249, 16);
            label9.TabIndex = 115;
            label9.Text = "Tempo de Consulta ao Banco de Dados";
            // 
            // BtGravarMemoria
            // 
            BtGravarMemoria.BackColor = System.Drawing.Color.LemonChiffon;
            BtGravarMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            BtGravarMemoria.Image = TortaVio.Properties.Resources.Memoria;
            BtGravarMemoria.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            BtGravarMemoria.Location = new System.Drawing.Point(33, 350);
            BtGravarMemoria.Name = "BtGravarMemoria";
            BtGravarMemoria.Size = new System.Drawing.Size(69, 67);
            BtGravarMemoria.TabIndex = 114;
            BtGravarMemoria.Text = "Memória";
            BtGravarMemoria.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtGravarMemoria.UseVisualStyleBackColor = false;
            BtGravarMemoria.Click += BtMemoria_Click;
            // 
            // groupBox7
            // 
            groupBox7.BackColor = System.Drawing.Color.Beige;
            groupBox7.Controls.Add(RbUsarSaldoCCusto);
            groupBox7.Controls.Add(RbUsarSaldoGeral);
            groupBox7.Controls.Add(RbUsarSaldoFilial);
            groupBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            groupBox7.Location = new System.Drawing.Point(33, 23);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new System.Drawing.Size(272, 199);
            groupBox7.TabIndex = 113;
            groupBox7.TabStop = false;
            groupBox7.Text = "Para o Cálculo da Disponibilidade, Usar";
            // 
            // RbUsarSaldoCCusto
            // 
            RbUsarSaldoCCusto.AutoSize = true;
            RbUsarSaldoCCusto.Location = new System.Drawing.Point(77, 128);
            RbUsarSaldoCCusto.Name = "RbUsarSaldoCCusto";
            RbUsarSaldoCCusto.Size = new System.Drawing.Size(129, 20);
            RbUsarSaldoCCusto.TabIndex = 97;
            RbUsarSaldoCCusto.Text = "Saldo do C Custo";
            RbUsarSaldoCCusto.UseVisualStyleBackColor = true;
            // 
            // RbUsarSaldoGeral
            // 
            RbUsarSaldoGeral.AutoSize = true;
            RbUsarSaldoGeral.Checked = true;
            RbUsarSaldoGeral.Location = new System.Drawing.Point(78, 48);
            RbUsarSaldoGeral.Name = "RbUsarSaldoGeral";
            RbUsarSaldoGeral.Size = new System.Drawing.Size(97, 20);
            RbUsarSaldoGeral.TabIndex = 95;
            RbUsarSaldoGeral.TabStop = true;
            RbUsarSaldoGeral.Text = "Saldo Geral";
            RbUsarSaldoGeral.UseVisualStyleBackColor = true;
            // 
            // RbUsarSaldoFilial
            // 
            RbUsarSaldoFilial.AutoSize = true;
            RbUsarSaldoFilial.Location = new System.Drawing.Point(78, 88);
            RbUsarSaldoFilial.Name = "RbUsarSaldoFilial";
            RbUsarSaldoFilial.Size = new System.Drawing.Size(111, 20);
            RbUsarSaldoFilial.TabIndex = 96;
            RbUsarSaldoFilial.Text = "Saldo da Filial";
            RbUsarSaldoFilial.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label5.Location = new System.Drawing.Point(657, 74);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(33, 16);
            label5.TabIndex = 108;
            label5.Text = "dias";
            // 
            // CmDiasPedidos
            // 
            CmDiasPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmDiasPedidos.Location = new System.Drawing.Point(588, 71);
            CmDiasPedidos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmDiasPedidos.MaxLength = 512;
            CmDiasPedidos.Name = "CmDiasPedidos";
            CmDiasPedidos.Size = new System.Drawing.Size(63, 22);
            CmDiasPedidos.TabIndex = 107;
            CmDiasPedidos.TabStop = false;
            CmDiasPedidos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label30.Location = new System.Drawing.Point(341, 74);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(243, 16);
            label30.TabIndex = 103;
            label30.Text = "Somente pedidos com data posterior a ";
            // 
            // CmMenuOpcoesEmissao
            // 
            CmMenuOpcoesEmissao.ImageScalingSize = new System.Drawing.Size(24, 24);
            CmMenuOpcoesEmissao.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { CmMenuEmissaoVisualizarImpressao, CmMenuEmissaoImprimirDireto });
            CmMenuOpcoesEmissao.Name = "CmMenuOpcoesEnvio";
            CmMenuOpcoesEmissao.Size = new System.Drawing.Size(181, 48);
            // 
            // CmMenuEmissaoVisualizarImpressao
            // 
            CmMenuEmissaoVisualizarImpressao.Name = "CmMenuEmissaoVisualizarImpressao";
            CmMenuEmissaoVisualizarImpressao.Size = new System.Drawing.Size(180, 22);
            CmMenuEmissaoVisualizarImpressao.Text = "Visualizar Impressão";
            // 
            // CmMenuEmissaoImprimirDireto
            // 
            CmMenuEmissaoImprimirDireto.Name = "CmMenuEmissaoImprimirDireto";
            CmMenuEmissaoImprimirDireto.Size = new System.Drawing.Size(180, 22);
            CmMenuEmissaoImprimirDireto.Text = "Imprimir direto";
            // 
            // button1
            // 
            button1.BackColor = System.Drawing.Color.Red;
            button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button1.Location = new System.Drawing.Point(941, 44);
            button1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(26, 19);
            button1.TabIndex = 12;
            button1.TabStop = false;
            button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button1.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label1.Location = new System.Drawing.Point(970, 45);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(67, 15);
            label1.TabIndex = 13;
            label1.Text = "Bloqueado";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label2.Location = new System.Drawing.Point(856, 21);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(49, 15);
            label2.TabIndex = 9;
            label2.Text = "Atender";
            // 
            // button2
            // 
            button2.BackColor = System.Drawing.Color.PaleGreen;
            button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button2.Location = new System.Drawing.Point(910, 20);
            button2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(26, 19);
            button2.TabIndex = 8;
            button2.TabStop = false;
            button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button2.UseVisualStyleBackColor = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label3.Location = new System.Drawing.Point(842, 45);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(63, 15);
            label3.TabIndex = 11;
            label3.Text = "Backorder";
            // 
            // button3
            // 
            button3.BackColor = System.Drawing.Color.Yellow;
            button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button3.Location = new System.Drawing.Point(910, 44);
            button3.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(26, 19);
            button3.TabIndex = 10;
            button3.TabStop = false;
            button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button3.UseVisualStyleBackColor = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label7.Location = new System.Drawing.Point(970, 21);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(56, 15);
            label7.TabIndex = 15;
            label7.Text = "Em Falta";
            // 
            // button4
            // 
            button4.BackColor = System.Drawing.Color.Orange;
            button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            button4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button4.Location = new System.Drawing.Point(941, 20);
            button4.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(26, 19);
            button4.TabIndex = 14;
            button4.TabStop = false;
            button4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            button4.UseVisualStyleBackColor = false;
            // 
            // CmDisponibilidade
            // 
            CmDisponibilidade.AutoSize = true;
            CmDisponibilidade.Font = new System.Drawing.Font("Cascadia Mono", 10F, System.Drawing.FontStyle.Bold);
            CmDisponibilidade.ForeColor = System.Drawing.Color.Red;
            CmDisponibilidade.Location = new System.Drawing.Point(835, 73);
            CmDisponibilidade.Name = "CmDisponibilidade";
            CmDisponibilidade.Size = new System.Drawing.Size(128, 18);
            CmDisponibilidade.TabIndex = 18;
            CmDisponibilidade.Text = "Disponibilidade";
            // 
            // CmEdicao
            // 
            CmEdicao.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmEdicao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmEdicao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmEdicao.Image = TortaVio.Properties.Resources.Start;
            CmEdicao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmEdicao.Location = new System.Drawing.Point(5, 14);
            CmEdicao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmEdicao.Name = "CmEdicao";
            CmEdicao.Size = new System.Drawing.Size(80, 51);
            CmEdicao.TabIndex = 19;
            CmEdicao.TabStop = false;
            CmEdicao.Text = "Editar";
            CmEdicao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEdicao.UseVisualStyleBackColor = false;
            CmEdicao.Click += BtEdicao_Click;
            // 
            // CmAtender
            // 
            CmAtender.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmAtender.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmAtender.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmAtender.Image = TortaVio.Properties.Resources.Start;
            CmAtender.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmAtender.Location = new System.Drawing.Point(89, 14);
            CmAtender.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmAtender.Name = "CmAtender";
            CmAtender.Size = new System.Drawing.Size(80, 51);
            CmAtender.TabIndex = 20;
            CmAtender.TabStop = false;
            CmAtender.Text = "Atender";
            CmAtender.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmAtender.UseVisualStyleBackColor = false;
            CmAtender.Click += CmAtendimento_Click;
            // 
            // CmEmitir
            // 
            CmEmitir.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmEmitir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmEmitir.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmEmitir.Image = TortaVio.Properties.Resources.Start;
            CmEmitir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmEmitir.Location = new System.Drawing.Point(173, 14);
            CmEmitir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmEmitir.Name = "CmEmitir";
            CmEmitir.Size = new System.Drawing.Size(80, 51);
            CmEmitir.TabIndex = 21;
            CmEmitir.TabStop = false;
            CmEmitir.Text = "Emitir";
            CmEmitir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEmitir.UseVisualStyleBackColor = false;
            CmEmitir.Click += CmEmissao_Click;
            // 
            // CmApontar
            // 
            CmApontar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmApontar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmApontar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmApontar.Image = TortaVio.Properties.Resources.Start;
            CmApontar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmApontar.Location = new System.Drawing.Point(257, 14);
            CmApontar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmApontar.Name = "CmApontar";
            CmApontar.Size = new System.Drawing.Size(80, 51);
            CmApontar.TabIndex = 22;
            CmApontar.TabStop = false;
            CmApontar.Text = "Anotar";
            CmApontar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmApontar.UseVisualStyleBackColor = false;
            CmApontar.Click += BtAnotar_Click;
            // 
            // CmLiberar
            // 
            CmLiberar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmLiberar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmLiberar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmLiberar.Image = TortaVio.Properties.Resources.Start;
            CmLiberar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmLiberar.Location = new System.Drawing.Point(341, 14);
            CmLiberar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmLiberar.Name = "CmLiberar";
            CmLiberar.Size = new System.Drawing.Size(80, 51);
            CmLiberar.TabIndex = 23;
            CmLiberar.TabStop = false;
            CmLiberar.Text = "Liberar";
            CmLiberar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmLiberar.UseVisualStyleBackColor = false;
            CmLiberar.Click += CmLiberar_Click;
            // 
            // BtExportar
            // 
            BtExportar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            BtExportar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtExportar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            BtExportar.Image = TortaVio.Properties.Resources.Start;
            BtExportar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtExportar.Location = new System.Drawing.Point(509, 14);
            BtExportar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtExportar.Name = "BtExportar";
            BtExportar.Size = new System.Drawing.Size(80, 51);
            BtExportar.TabIndex = 3;
            BtExportar.TabStop = false;
            BtExportar.Text = "Exportar";
            BtExportar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtExportar.UseVisualStyleBackColor = false;
            BtExportar.Click += CmExportar_Click;
            // 
            // BtReciclar
            // 
            BtReciclar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            BtReciclar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtReciclar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            BtReciclar.Image = TortaVio.Properties.Resources.AtualizarConfirmar;
            BtReciclar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtReciclar.Location = new System.Drawing.Point(677, 14);
            BtReciclar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtReciclar.Name = "BtReciclar";
            BtReciclar.Size = new System.Drawing.Size(96, 51);
            BtReciclar.TabIndex = 24;
            BtReciclar.TabStop = false;
            BtReciclar.Text = "Reciclar";
            BtReciclar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtReciclar.UseVisualStyleBackColor = false;
            BtReciclar.Click += CmReciclar_Click;
            // 
            // BtCancelar
            // 
            BtCancelar.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            BtCancelar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtCancelar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            BtCancelar.Image = TortaVio.Properties.Resources.Start;
            BtCancelar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtCancelar.Location = new System.Drawing.Point(425, 14);
            BtCancelar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtCancelar.Name = "BtCancelar";
            BtCancelar.Size = new System.Drawing.Size(80, 51);
            BtCancelar.TabIndex = 25;
            BtCancelar.TabStop = false;
            BtCancelar.Text = "Cancelar";
            BtCancelar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtCancelar.UseVisualStyleBackColor = false;
            BtCancelar.Click += BtCancelar_Click;
            // 
            // BtReverter
            // 
            BtReverter.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            BtReverter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtReverter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            BtReverter.Image = TortaVio.Properties.Resources.Start;
            BtReverter.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtReverter.Location = new System.Drawing.Point(593, 14);
            BtReverter.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtReverter.Name = "BtReverter";
            BtReverter.Size = new System.Drawing.Size(80, 51);
            BtReverter.TabIndex = 26;
            BtReverter.TabStop = false;
            BtReverter.Text = "Reverter";
            BtReverter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtReverter.UseVisualStyleBackColor = false;
            BtReverter.Click += BtReverter_Click;
            // 
            // FmPainelPedidos
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(1185, 661);
            Controls.Add(BtReverter);
            Controls.Add(BtCancelar);
            Controls.Add(BtReciclar);
            Controls.Add(BtExportar);
            Controls.Add(CmLiberar);
            Controls.Add(CmApontar);
            Controls.Add(CmEmitir);
            Controls.Add(CmAtender);
            Controls.Add(CmEdicao);
            Controls.Add(CmDisponibilidade);
            Controls.Add(label7);
            Controls.Add(button4);
            Controls.Add(label3);
            Controls.Add(button3);
            Controls.Add(label2);
            Controls.Add(button2);
            Controls.Add(label1);
            Controls.Add(button1);
            Controls.Add(Tab);
            Controls.Add(CmSair);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Name = "FmPainelPedidos";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Painel de Pedidos          [FmPainelPedidos]";
            Load += fm_Load;
            Tab.ResumeLayout(false);
            AbaPedidos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridPedidos).EndInit();
            AbaPedidosItens.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            AbaBackorder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridBackorders).EndInit();
            AbaOrcamento.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridOrcamentos).EndInit();
            AbaProdutos.ResumeLayout(false);
            AbaProdutos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridResumoProduto).EndInit();
            AbaMemoria.ResumeLayout(false);
            AbaMemoria.PerformLayout();
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            CmMenuOpcoesEmissao.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.Button CmSair;
        private System.Windows.Forms.TabControl Tab;
        private System.Windows.Forms.TabPage AbaPedidos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridPedidos;
        private System.Windows.Forms.TabPage AbaPedidosItens;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridItens;
        private System.Windows.Forms.TabPage AbaBackorder;
        private System.Windows.Forms.Button CmExpandirBackorders;
        private System.Windows.Forms.Button BtCancelarBackorder;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridBackorders;
        private System.Windows.Forms.Button BtPromoverBackorder;
        private System.Windows.Forms.TabPage AbaOrcamento;
        private System.Windows.Forms.Button BtExpandirOrcamentos;
        private System.Windows.Forms.Button BtCancelarOrcamentos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridOrcamentos;
        private System.Windows.Forms.Button BtPromoverOrcamento;
        private System.Windows.Forms.TabPage AbaProdutos;
        private System.Windows.Forms.TextBox TbFatosLista;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox TbFiliaisLista;
        private System.Windows.Forms.TextBox TbVendedoresLista;
        private System.Windows.Forms.CheckBox CkBackOrder;
        private System.Windows.Forms.CheckBox CkOrcamentos;
        private System.Windows.Forms.CheckBox CkNormais;
        private System.Windows.Forms.Label label4;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridResumoProduto;
        private System.Windows.Forms.Button BtCalcularResumo;
        private System.Windows.Forms.TabPage AbaMemoria;
        private System.Windows.Forms.TextBox TbPosicoesLista;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox CkDisponibilidadeProgressiva;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox TbTempoTotal;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TbTempoConsulta;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button BtGravarMemoria;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton RbUsarSaldoCCusto;
        private System.Windows.Forms.RadioButton RbUsarSaldoGeral;
        private System.Windows.Forms.RadioButton RbUsarSaldoFilial;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CmDiasPedidos;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ContextMenuStrip CmMenuOpcoesEmissao;
        private System.Windows.Forms.ToolStripMenuItem CmMenuEmissaoVisualizarImpressao;
        private System.Windows.Forms.ToolStripMenuItem CmMenuEmissaoImprimirDireto;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label CmDisponibilidade;
        private System.Windows.Forms.Button CmEdicao;
        private System.Windows.Forms.Button CmAtender;
        private System.Windows.Forms.Button CmEmitir;
        private System.Windows.Forms.Button CmApontar;
        private System.Windows.Forms.Button CmLiberar;
        private System.Windows.Forms.Button BtExportar;
        private System.Windows.Forms.Button BtReciclar;
        private System.Windows.Forms.Button BtCancelar;
        private System.Windows.Forms.Button BtReverter;
    }
}
