namespace TortaVio.Producao;

public partial class FmPcpOS
{
    /// <summary>
    /// Método necessário para suporte ao Designer - não modifique 
    /// o conteúdo deste método com o editor de código.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        CmTabs = new System.Windows.Forms.TabControl();
        CmTabFase = new System.Windows.Forms.TabPage();
        GridFases = new Syncfusion.WinForms.DataGrid.SfDataGrid();
        CmFaseExcluir = new System.Windows.Forms.Button();
        CmFaseCCustos = new System.Windows.Forms.ComboBox();
        label7 = new System.Windows.Forms.Label();
        CmFaseDestino = new System.Windows.Forms.ComboBox();
        CmFaseProdutoNome = new System.Windows.Forms.TextBox();
        label5 = new System.Windows.Forms.Label();
        CmFaseProduto = new System.Windows.Forms.TextBox();
        CmFaseUnidade = new System.Windows.Forms.Label();
        label1 = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        CmFaseQuantidade = new System.Windows.Forms.TextBox();
        label9 = new System.Windows.Forms.Label();
        CmFaseNome = new System.Windows.Forms.TextBox();
        label10 = new System.Windows.Forms.Label();
        CmFaseCodigo = new System.Windows.Forms.TextBox();
        CmFaseEditar = new System.Windows.Forms.Button();
        tabPage1 = new System.Windows.Forms.TabPage();
        GridInsumos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
        label11 = new System.Windows.Forms.Label();
        CmInsumoOrdem = new System.Windows.Forms.TextBox();
        CmInsumoExcluir = new System.Windows.Forms.Button();
        CmInsumoOrigem = new System.Windows.Forms.ComboBox();
        CmInsumoProdutoNome = new System.Windows.Forms.TextBox();
        label20 = new System.Windows.Forms.Label();
        CmInsumoProduto = new System.Windows.Forms.TextBox();
        CmInsumoUnidade = new System.Windows.Forms.Label();
        label21 = new System.Windows.Forms.Label();
        label22 = new System.Windows.Forms.Label();
        CmInsumoQuantidade = new System.Windows.Forms.TextBox();
        label23 = new System.Windows.Forms.Label();
        CmInsumoFaseNome = new System.Windows.Forms.TextBox();
        label24 = new System.Windows.Forms.Label();
        CmInsumoFase = new System.Windows.Forms.TextBox();
        CmInsumoEditar = new System.Windows.Forms.Button();
        tabPage2 = new System.Windows.Forms.TabPage();
        GridOperacoes = new Syncfusion.WinForms.DataGrid.SfDataGrid();
        label14 = new System.Windows.Forms.Label();
        CmOperacaoOrdem = new System.Windows.Forms.TextBox();
        CmOperacaoExcluir = new System.Windows.Forms.Button();
        label12 = new System.Windows.Forms.Label();
        CmOperacaoDescricao = new System.Windows.Forms.TextBox();
        label13 = new System.Windows.Forms.Label();
        CmOperacaoMinutos = new System.Windows.Forms.TextBox();
        label25 = new System.Windows.Forms.Label();
        CmOperacaoFaseNome = new System.Windows.Forms.TextBox();
        label15 = new System.Windows.Forms.Label();
        CmOperacaoFase = new System.Windows.Forms.TextBox();
        CmOperacaoEditar = new System.Windows.Forms.Button();
        tabPage4 = new System.Windows.Forms.TabPage();
        CmArvore = new System.Windows.Forms.ListView();
        tabPage5 = new System.Windows.Forms.TabPage();
        CmResumo = new System.Windows.Forms.ListView();
        tabPage6 = new System.Windows.Forms.TabPage();
        LvExecucao = new System.Windows.Forms.ListView();
        tabPage3 = new System.Windows.Forms.TabPage();
        GridModelos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
        label29 = new System.Windows.Forms.Label();
        CmModeloTitulo = new System.Windows.Forms.TextBox();
        label19 = new System.Windows.Forms.Label();
        label8 = new System.Windows.Forms.Label();
        label6 = new System.Windows.Forms.Label();
        CmTerceiroTexto = new System.Windows.Forms.TextBox();
        CmSegundoTexto = new System.Windows.Forms.TextBox();
        CmPrimeiroTexto = new System.Windows.Forms.TextBox();
        label16 = new System.Windows.Forms.Label();
        label18 = new System.Windows.Forms.Label();
        label28 = new System.Windows.Forms.Label();
        CmModeloExcluir = new System.Windows.Forms.Button();
        CmModeloFase = new System.Windows.Forms.ComboBox();
        CmModeloFaseNome = new System.Windows.Forms.TextBox();
        CmCodigoFaseModelo = new System.Windows.Forms.TextBox();
        CmModeloEditar = new System.Windows.Forms.Button();
        label38 = new System.Windows.Forms.Label();
        CmNome = new System.Windows.Forms.TextBox();
        label27 = new System.Windows.Forms.Label();
        CmId = new System.Windows.Forms.TextBox();
        CmFuncoes = new System.Windows.Forms.ComboBox();
        CmExcluir = new System.Windows.Forms.Button();
        CmGravar = new System.Windows.Forms.Button();
        CmTip = new System.Windows.Forms.ToolTip(components);
        CmErro = new System.Windows.Forms.ErrorProvider(components);
        label17 = new System.Windows.Forms.Label();
        label26 = new System.Windows.Forms.Label();
        CmProduto = new System.Windows.Forms.TextBox();
        label33 = new System.Windows.Forms.Label();
        CmQuantidade = new System.Windows.Forms.TextBox();
        label34 = new System.Windows.Forms.Label();
        label36 = new System.Windows.Forms.Label();
        CmDescricao = new System.Windows.Forms.TextBox();
        label37 = new System.Windows.Forms.Label();
        CmDataInicio = new System.Windows.Forms.DateTimePicker();
        CmDataTermino = new System.Windows.Forms.DateTimePicker();
        CmProdutoNome = new System.Windows.Forms.Label();
        CmFilial = new System.Windows.Forms.ComboBox();
        label2 = new System.Windows.Forms.Label();
        label3 = new System.Windows.Forms.Label();
        CmLote = new System.Windows.Forms.TextBox();
        CmBuscarEngenharia = new System.Windows.Forms.Button();
        CmModeloCapa = new System.Windows.Forms.ComboBox();
        CmImprimir = new System.Windows.Forms.Button();
        CmSair = new System.Windows.Forms.Button();
        tabPage7 = new System.Windows.Forms.TabPage();
        GridRequisicoes = new Syncfusion.WinForms.DataGrid.SfDataGrid();
        CmTabs.SuspendLayout();
        CmTabFase.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GridFases).BeginInit();
        tabPage1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GridInsumos).BeginInit();
        tabPage2.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GridOperacoes).BeginInit();
        tabPage4.SuspendLayout();
        tabPage5.SuspendLayout();
        tabPage6.SuspendLayout();
        tabPage3.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GridModelos).BeginInit();
        ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
        tabPage7.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)GridRequisicoes).BeginInit();
        SuspendLayout();
        // 
        // CmTabs
        // 
        CmTabs.Appearance = System.Windows.Forms.TabAppearance.Buttons;
        CmTabs.Controls.Add(CmTabFase);
        CmTabs.Controls.Add(tabPage1);
        CmTabs.Controls.Add(tabPage2);
        CmTabs.Controls.Add(tabPage4);
        CmTabs.Controls.Add(tabPage5);
        CmTabs.Controls.Add(tabPage6);
        CmTabs.Controls.Add(tabPage3);
        CmTabs.Controls.Add(tabPage7);
        CmTabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        CmTabs.Location = new System.Drawing.Point(3, 194);
        CmTabs.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmTabs.Name = "CmTabs";
        CmTabs.SelectedIndex = 0;
        CmTabs.Size = new System.Drawing.Size(1162, 423);
        CmTabs.TabIndex = 22;
        CmTabs.TabStop = false;
        // 
        // CmTabFase
        // 
        CmTabFase.Controls.Add(GridFases);
        CmTabFase.Controls.Add(CmFaseExcluir);
        CmTabFase.Controls.Add(CmFaseCCustos);
        CmTabFase.Controls.Add(label7);
        CmTabFase.Controls.Add(CmFaseDestino);
        CmTabFase.Controls.Add(CmFaseProdutoNome);
        CmTabFase.Controls.Add(label5);
        CmTabFase.Controls.Add(CmFaseProduto);
        CmTabFase.Controls.Add(CmFaseUnidade);
        CmTabFase.Controls.Add(label1);
        CmTabFase.Controls.Add(label4);
        CmTabFase.Controls.Add(CmFaseQuantidade);
        CmTabFase.Controls.Add(label9);
        CmTabFase.Controls.Add(CmFaseNome);
        CmTabFase.Controls.Add(label10);
        CmTabFase.Controls.Add(CmFaseCodigo);
        CmTabFase.Controls.Add(CmFaseEditar);
        CmTabFase.Location = new System.Drawing.Point(4, 30);
        CmTabFase.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmTabFase.Name = "CmTabFase";
        CmTabFase.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmTabFase.Size = new System.Drawing.Size(1154, 389);
        CmTabFase.TabIndex = 0;
        CmTabFase.Text = "Fases";
        CmTabFase.UseVisualStyleBackColor = true;
        // 
        // GridFases
        // 
        GridFases.AccessibleName = "Table";
        GridFases.AllowDraggingColumns = true;
        GridFases.AllowEditing = false;
        GridFases.AllowFiltering = true;
        GridFases.AllowResizingColumns = true;
        GridFases.AllowStandardTab = true;
        GridFases.AutoGenerateColumns = false;
        GridFases.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
        GridFases.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        GridFases.HeaderRowHeight = 25;
        GridFases.Location = new System.Drawing.Point(3, 110);
        GridFases.Name = "GridFases";
        GridFases.RowHeaderWidth = 20D;
        GridFases.RowHeight = 20;
        GridFases.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
        GridFases.Size = new System.Drawing.Size(1147, 273);
        GridFases.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
        GridFases.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridFases.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridFases.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridFases.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridFases.TabIndex = 20;
        GridFases.Text = "Grid";
        // 
        // CmFaseExcluir
        // 
        CmFaseExcluir.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmFaseExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmFaseExcluir.Location = new System.Drawing.Point(1011, 48);
        CmFaseExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFaseExcluir.Name = "CmFaseExcluir";
        CmFaseExcluir.Size = new System.Drawing.Size(130, 35);
        CmFaseExcluir.TabIndex = 18;
        CmFaseExcluir.Text = "Excluir Fase";
        CmFaseExcluir.UseVisualStyleBackColor = false;
        CmFaseExcluir.Click += CmFaseExcluir_Click;
        // 
        // CmFaseCCustos
        // 
        CmFaseCCustos.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseCCustos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        CmFaseCCustos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmFaseCCustos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseCCustos.FormattingEnabled = true;
        CmFaseCCustos.Location = new System.Drawing.Point(746, 37);
        CmFaseCCustos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFaseCCustos.Name = "CmFaseCCustos";
        CmFaseCCustos.Size = new System.Drawing.Size(182, 23);
        CmFaseCCustos.TabIndex = 14;
        CmFaseCCustos.KeyDown += CmFaseCCustos_KeyDown;
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label7.Location = new System.Drawing.Point(746, 18);
        label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label7.Name = "label7";
        label7.Size = new System.Drawing.Size(66, 15);
        label7.TabIndex = 13;
        label7.Text = "C de Custo";
        // 
        // CmFaseDestino
        // 
        CmFaseDestino.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseDestino.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        CmFaseDestino.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmFaseDestino.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseDestino.FormattingEnabled = true;
        CmFaseDestino.Location = new System.Drawing.Point(608, 37);
        CmFaseDestino.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFaseDestino.Name = "CmFaseDestino";
        CmFaseDestino.Size = new System.Drawing.Size(132, 23);
        CmFaseDestino.TabIndex = 12;
        // 
        // CmFaseProdutoNome
        // 
        CmFaseProdutoNome.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseProdutoNome.Location = new System.Drawing.Point(300, 60);
        CmFaseProdutoNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmFaseProdutoNome.MaxLength = 60;
        CmFaseProdutoNome.Name = "CmFaseProdutoNome";
        CmFaseProdutoNome.Size = new System.Drawing.Size(304, 21);
        CmFaseProdutoNome.TabIndex = 7;
        CmFaseProdutoNome.TabStop = false;
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label5.Location = new System.Drawing.Point(299, 21);
        label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label5.Name = "label5";
        label5.Size = new System.Drawing.Size(94, 15);
        label5.TabIndex = 4;
        label5.Text = "Produto Gerado";
        // 
        // CmFaseProduto
        // 
        CmFaseProduto.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        CmFaseProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseProduto.Location = new System.Drawing.Point(300, 38);
        CmFaseProduto.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmFaseProduto.MaxLength = 25;
        CmFaseProduto.Name = "CmFaseProduto";
        CmFaseProduto.Size = new System.Drawing.Size(110, 21);
        CmFaseProduto.TabIndex = 5;
        CmFaseProduto.KeyDown += CmFaseProduto_KeyDown;
        CmFaseProduto.Leave += CmFaseProduto_Leave;
        // 
        // CmFaseUnidade
        // 
        CmFaseUnidade.AutoSize = true;
        CmFaseUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseUnidade.Location = new System.Drawing.Point(539, 21);
        CmFaseUnidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        CmFaseUnidade.Name = "CmFaseUnidade";
        CmFaseUnidade.Size = new System.Drawing.Size(26, 15);
        CmFaseUnidade.TabIndex = 10;
        CmFaseUnidade.Text = "Un.";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label1.Location = new System.Drawing.Point(612, 21);
        label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(49, 15);
        label1.TabIndex = 11;
        label1.Text = "Destino";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label4.Location = new System.Drawing.Point(473, 21);
        label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label4.Name = "label4";
        label4.Size = new System.Drawing.Size(71, 15);
        label4.TabIndex = 8;
        label4.Text = "Quantidade";
        // 
        // CmFaseQuantidade
        // 
        CmFaseQuantidade.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseQuantidade.Location = new System.Drawing.Point(476, 38);
        CmFaseQuantidade.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmFaseQuantidade.MaxLength = 20;
        CmFaseQuantidade.Name = "CmFaseQuantidade";
        CmFaseQuantidade.Size = new System.Drawing.Size(128, 21);
        CmFaseQuantidade.TabIndex = 9;
        CmFaseQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        CmFaseQuantidade.Leave += CmFaseQuantidade_Leave;
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label9.Location = new System.Drawing.Point(89, 21);
        label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label9.Name = "label9";
        label9.Size = new System.Drawing.Size(88, 15);
        label9.TabIndex = 2;
        label9.Text = "Nome da Fase";
        // 
        // CmFaseNome
        // 
        CmFaseNome.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseNome.Location = new System.Drawing.Point(89, 38);
        CmFaseNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmFaseNome.MaxLength = 60;
        CmFaseNome.Name = "CmFaseNome";
        CmFaseNome.Size = new System.Drawing.Size(207, 21);
        CmFaseNome.TabIndex = 3;
        CmFaseNome.Leave += CmFaseNome_Leave;
        // 
        // label10
        // 
        label10.AutoSize = true;
        label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label10.Location = new System.Drawing.Point(7, 21);
        label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label10.Name = "label10";
        label10.Size = new System.Drawing.Size(46, 15);
        label10.TabIndex = 0;
        label10.Text = "Código";
        // 
        // CmFaseCodigo
        // 
        CmFaseCodigo.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmFaseCodigo.Location = new System.Drawing.Point(10, 38);
        CmFaseCodigo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmFaseCodigo.MaxLength = 20;
        CmFaseCodigo.Name = "CmFaseCodigo";
        CmFaseCodigo.Size = new System.Drawing.Size(74, 21);
        CmFaseCodigo.TabIndex = 1;
        CmFaseCodigo.Leave += CmFaseCodigo_Leave;
        // 
        // CmFaseEditar
        // 
        CmFaseEditar.BackColor = System.Drawing.Color.Cornsilk;
        CmFaseEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmFaseEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmFaseEditar.Location = new System.Drawing.Point(1011, 11);
        CmFaseEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFaseEditar.Name = "CmFaseEditar";
        CmFaseEditar.Size = new System.Drawing.Size(130, 35);
        CmFaseEditar.TabIndex = 17;
        CmFaseEditar.Text = "Incluir Fase";
        CmFaseEditar.UseVisualStyleBackColor = false;
        CmFaseEditar.Click += CmFaseEditar_Click;
        // 
        // tabPage1
        // 
        tabPage1.Controls.Add(GridInsumos);
        tabPage1.Controls.Add(label11);
        tabPage1.Controls.Add(CmInsumoOrdem);
        tabPage1.Controls.Add(CmInsumoExcluir);
        tabPage1.Controls.Add(CmInsumoOrigem);
        tabPage1.Controls.Add(CmInsumoProdutoNome);
        tabPage1.Controls.Add(label20);
        tabPage1.Controls.Add(CmInsumoProduto);
        tabPage1.Controls.Add(CmInsumoUnidade);
        tabPage1.Controls.Add(label21);
        tabPage1.Controls.Add(label22);
        tabPage1.Controls.Add(CmInsumoQuantidade);
        tabPage1.Controls.Add(label23);
        tabPage1.Controls.Add(CmInsumoFaseNome);
        tabPage1.Controls.Add(label24);
        tabPage1.Controls.Add(CmInsumoFase);
        tabPage1.Controls.Add(CmInsumoEditar);
        tabPage1.Location = new System.Drawing.Point(4, 30);
        tabPage1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        tabPage1.Name = "tabPage1";
        tabPage1.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
        tabPage1.Size = new System.Drawing.Size(1154, 389);
        tabPage1.TabIndex = 1;
        tabPage1.Text = "Insumos";
        tabPage1.UseVisualStyleBackColor = true;
        // 
        // GridInsumos
        // 
        GridInsumos.AccessibleName = "Table";
        GridInsumos.AllowDraggingColumns = true;
        GridInsumos.AllowEditing = false;
        GridInsumos.AllowFiltering = true;
        GridInsumos.AllowResizingColumns = true;
        GridInsumos.AllowStandardTab = true;
        GridInsumos.AutoGenerateColumns = false;
        GridInsumos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
        GridInsumos.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        GridInsumos.HeaderRowHeight = 25;
        GridInsumos.Location = new System.Drawing.Point(4, 100);
        GridInsumos.Name = "GridInsumos";
        GridInsumos.RowHeaderWidth = 20D;
        GridInsumos.RowHeight = 20;
        GridInsumos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
        GridInsumos.Size = new System.Drawing.Size(1145, 284);
        GridInsumos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
        GridInsumos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridInsumos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridInsumos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridInsumos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridInsumos.TabIndex = 21;
        GridInsumos.Text = "Grid";
        // 
        // label11
        // 
        label11.AutoSize = true;
        label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label11.Location = new System.Drawing.Point(344, 17);
        label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label11.Name = "label11";
        label11.Size = new System.Drawing.Size(87, 15);
        label11.TabIndex = 4;
        label11.Text = "Ordem de Uso";
        // 
        // CmInsumoOrdem
        // 
        CmInsumoOrdem.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoOrdem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoOrdem.Location = new System.Drawing.Point(344, 35);
        CmInsumoOrdem.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoOrdem.MaxLength = 6;
        CmInsumoOrdem.Name = "CmInsumoOrdem";
        CmInsumoOrdem.Size = new System.Drawing.Size(84, 21);
        CmInsumoOrdem.TabIndex = 5;
        CmInsumoOrdem.Leave += CmInsumoOrdem_Leave;
        // 
        // CmInsumoExcluir
        // 
        CmInsumoExcluir.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmInsumoExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmInsumoExcluir.Location = new System.Drawing.Point(1021, 46);
        CmInsumoExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmInsumoExcluir.Name = "CmInsumoExcluir";
        CmInsumoExcluir.Size = new System.Drawing.Size(130, 35);
        CmInsumoExcluir.TabIndex = 16;
        CmInsumoExcluir.Text = "Excluir Insumo";
        CmInsumoExcluir.UseVisualStyleBackColor = false;
        CmInsumoExcluir.Click += CmInsumoExcluir_Click;
        // 
        // CmInsumoOrigem
        // 
        CmInsumoOrigem.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoOrigem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        CmInsumoOrigem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmInsumoOrigem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoOrigem.FormattingEnabled = true;
        CmInsumoOrigem.Location = new System.Drawing.Point(767, 33);
        CmInsumoOrigem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmInsumoOrigem.Name = "CmInsumoOrigem";
        CmInsumoOrigem.Size = new System.Drawing.Size(132, 23);
        CmInsumoOrigem.TabIndex = 14;
        // 
        // CmInsumoProdutoNome
        // 
        CmInsumoProdutoNome.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoProdutoNome.Location = new System.Drawing.Point(434, 59);
        CmInsumoProdutoNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoProdutoNome.MaxLength = 60;
        CmInsumoProdutoNome.Name = "CmInsumoProdutoNome";
        CmInsumoProdutoNome.Size = new System.Drawing.Size(328, 21);
        CmInsumoProdutoNome.TabIndex = 9;
        CmInsumoProdutoNome.TabStop = false;
        // 
        // label20
        // 
        label20.AutoSize = true;
        label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label20.Location = new System.Drawing.Point(433, 17);
        label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label20.Name = "label20";
        label20.Size = new System.Drawing.Size(89, 15);
        label20.TabIndex = 6;
        label20.Text = "Produto Usado";
        // 
        // CmInsumoProduto
        // 
        CmInsumoProduto.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        CmInsumoProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoProduto.Location = new System.Drawing.Point(433, 35);
        CmInsumoProduto.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoProduto.MaxLength = 25;
        CmInsumoProduto.Name = "CmInsumoProduto";
        CmInsumoProduto.Size = new System.Drawing.Size(102, 21);
        CmInsumoProduto.TabIndex = 7;
        CmInsumoProduto.KeyUp += CmInsumoProduto_KeyUp;
        CmInsumoProduto.Leave += CmInsumoProduto_Leave;
        // 
        // CmInsumoUnidade
        // 
        CmInsumoUnidade.AutoSize = true;
        CmInsumoUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoUnidade.Location = new System.Drawing.Point(735, 17);
        CmInsumoUnidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        CmInsumoUnidade.Name = "CmInsumoUnidade";
        CmInsumoUnidade.Size = new System.Drawing.Size(26, 15);
        CmInsumoUnidade.TabIndex = 12;
        CmInsumoUnidade.Text = "Un.";
        // 
        // label21
        // 
        label21.AutoSize = true;
        label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label21.Location = new System.Drawing.Point(772, 17);
        label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label21.Name = "label21";
        label21.Size = new System.Drawing.Size(48, 15);
        label21.TabIndex = 13;
        label21.Text = "Origem";
        // 
        // label22
        // 
        label22.AutoSize = true;
        label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label22.Location = new System.Drawing.Point(655, 17);
        label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label22.Name = "label22";
        label22.Size = new System.Drawing.Size(71, 15);
        label22.TabIndex = 10;
        label22.Text = "Quantidade";
        // 
        // CmInsumoQuantidade
        // 
        CmInsumoQuantidade.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoQuantidade.Location = new System.Drawing.Point(656, 35);
        CmInsumoQuantidade.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoQuantidade.MaxLength = 20;
        CmInsumoQuantidade.Name = "CmInsumoQuantidade";
        CmInsumoQuantidade.Size = new System.Drawing.Size(106, 21);
        CmInsumoQuantidade.TabIndex = 11;
        CmInsumoQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        CmInsumoQuantidade.Leave += CmInsumoQuantidade_Leave;
        // 
        // label23
        // 
        label23.AutoSize = true;
        label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label23.Location = new System.Drawing.Point(88, 17);
        label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label23.Name = "label23";
        label23.Size = new System.Drawing.Size(88, 15);
        label23.TabIndex = 2;
        label23.Text = "Nome da Fase";
        // 
        // CmInsumoFaseNome
        // 
        CmInsumoFaseNome.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoFaseNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoFaseNome.Location = new System.Drawing.Point(88, 35);
        CmInsumoFaseNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoFaseNome.MaxLength = 60;
        CmInsumoFaseNome.Name = "CmInsumoFaseNome";
        CmInsumoFaseNome.Size = new System.Drawing.Size(252, 21);
        CmInsumoFaseNome.TabIndex = 3;
        CmInsumoFaseNome.TabStop = false;
        // 
        // label24
        // 
        label24.AutoSize = true;
        label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label24.Location = new System.Drawing.Point(12, 17);
        label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label24.Name = "label24";
        label24.Size = new System.Drawing.Size(34, 15);
        label24.TabIndex = 0;
        label24.Text = "Fase";
        // 
        // CmInsumoFase
        // 
        CmInsumoFase.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoFase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmInsumoFase.Location = new System.Drawing.Point(9, 35);
        CmInsumoFase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmInsumoFase.MaxLength = 20;
        CmInsumoFase.Name = "CmInsumoFase";
        CmInsumoFase.Size = new System.Drawing.Size(74, 21);
        CmInsumoFase.TabIndex = 1;
        CmInsumoFase.Leave += CmInsumoFase_Leave;
        // 
        // CmInsumoEditar
        // 
        CmInsumoEditar.BackColor = System.Drawing.Color.Cornsilk;
        CmInsumoEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmInsumoEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmInsumoEditar.Location = new System.Drawing.Point(1021, 9);
        CmInsumoEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmInsumoEditar.Name = "CmInsumoEditar";
        CmInsumoEditar.Size = new System.Drawing.Size(130, 35);
        CmInsumoEditar.TabIndex = 15;
        CmInsumoEditar.Text = "Incluir Insumo";
        CmInsumoEditar.UseVisualStyleBackColor = false;
        CmInsumoEditar.Click += CmInsumoEditar_Click;
        // 
        // tabPage2
        // 
        tabPage2.Controls.Add(GridOperacoes);
        tabPage2.Controls.Add(label14);
        tabPage2.Controls.Add(CmOperacaoOrdem);
        tabPage2.Controls.Add(CmOperacaoExcluir);
        tabPage2.Controls.Add(label12);
        tabPage2.Controls.Add(CmOperacaoDescricao);
        tabPage2.Controls.Add(label13);
        tabPage2.Controls.Add(CmOperacaoMinutos);
        tabPage2.Controls.Add(label25);
        tabPage2.Controls.Add(CmOperacaoFaseNome);
        tabPage2.Controls.Add(label15);
        tabPage2.Controls.Add(CmOperacaoFase);
        tabPage2.Controls.Add(CmOperacaoEditar);
        tabPage2.Location = new System.Drawing.Point(4, 30);
        tabPage2.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage2.Name = "tabPage2";
        tabPage2.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage2.Size = new System.Drawing.Size(1154, 389);
        tabPage2.TabIndex = 2;
        tabPage2.Text = "Operações";
        tabPage2.UseVisualStyleBackColor = true;
        // 
        // GridOperacoes
        // 
        GridOperacoes.AccessibleName = "Table";
        GridOperacoes.AllowDraggingColumns = true;
        GridOperacoes.AllowEditing = false;
        GridOperacoes.AllowFiltering = true;
        GridOperacoes.AllowResizingColumns = true;
        GridOperacoes.AllowStandardTab = true;
        GridOperacoes.AutoGenerateColumns = false;
        GridOperacoes.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
        GridOperacoes.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        GridOperacoes.HeaderRowHeight = 25;
        GridOperacoes.Location = new System.Drawing.Point(5, 106);
        GridOperacoes.Name = "GridOperacoes";
        GridOperacoes.RowHeaderWidth = 20D;
        GridOperacoes.RowHeight = 20;
        GridOperacoes.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
        GridOperacoes.Size = new System.Drawing.Size(1146, 278);
        GridOperacoes.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
        GridOperacoes.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridOperacoes.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridOperacoes.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridOperacoes.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridOperacoes.TabIndex = 22;
        GridOperacoes.Text = "Grid";
        // 
        // label14
        // 
        label14.AutoSize = true;
        label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label14.Location = new System.Drawing.Point(337, 13);
        label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label14.Name = "label14";
        label14.Size = new System.Drawing.Size(102, 15);
        label14.TabIndex = 4;
        label14.Text = "Ordem Execução";
        // 
        // CmOperacaoOrdem
        // 
        CmOperacaoOrdem.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoOrdem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmOperacaoOrdem.Location = new System.Drawing.Point(338, 30);
        CmOperacaoOrdem.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmOperacaoOrdem.MaxLength = 12;
        CmOperacaoOrdem.Name = "CmOperacaoOrdem";
        CmOperacaoOrdem.Size = new System.Drawing.Size(98, 21);
        CmOperacaoOrdem.TabIndex = 5;
        CmOperacaoOrdem.Leave += CmOperacaoOrdem_Leave;
        // 
        // CmOperacaoExcluir
        // 
        CmOperacaoExcluir.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmOperacaoExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmOperacaoExcluir.Location = new System.Drawing.Point(994, 46);
        CmOperacaoExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmOperacaoExcluir.Name = "CmOperacaoExcluir";
        CmOperacaoExcluir.Size = new System.Drawing.Size(152, 35);
        CmOperacaoExcluir.TabIndex = 11;
        CmOperacaoExcluir.Text = "Excluir Operação";
        CmOperacaoExcluir.UseVisualStyleBackColor = false;
        CmOperacaoExcluir.Click += CmOperacaoExcluir_Click;
        // 
        // label12
        // 
        label12.AutoSize = true;
        label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label12.Location = new System.Drawing.Point(517, 13);
        label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label12.Name = "label12";
        label12.Size = new System.Drawing.Size(62, 15);
        label12.TabIndex = 8;
        label12.Text = "Descrição";
        // 
        // CmOperacaoDescricao
        // 
        CmOperacaoDescricao.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoDescricao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmOperacaoDescricao.Location = new System.Drawing.Point(582, 14);
        CmOperacaoDescricao.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmOperacaoDescricao.MaxLength = 1800;
        CmOperacaoDescricao.Multiline = true;
        CmOperacaoDescricao.Name = "CmOperacaoDescricao";
        CmOperacaoDescricao.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        CmOperacaoDescricao.Size = new System.Drawing.Size(377, 64);
        CmOperacaoDescricao.TabIndex = 9;
        CmOperacaoDescricao.Leave += CmOperacaoDescricao_Leave;
        // 
        // label13
        // 
        label13.AutoSize = true;
        label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label13.Location = new System.Drawing.Point(440, 13);
        label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label13.Name = "label13";
        label13.Size = new System.Drawing.Size(51, 15);
        label13.TabIndex = 6;
        label13.Text = "Minutos";
        // 
        // CmOperacaoMinutos
        // 
        CmOperacaoMinutos.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoMinutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmOperacaoMinutos.Location = new System.Drawing.Point(440, 30);
        CmOperacaoMinutos.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmOperacaoMinutos.MaxLength = 6;
        CmOperacaoMinutos.Name = "CmOperacaoMinutos";
        CmOperacaoMinutos.Size = new System.Drawing.Size(67, 21);
        CmOperacaoMinutos.TabIndex = 7;
        CmOperacaoMinutos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        CmOperacaoMinutos.Leave += CmOperacaoMinutos_Leave;
        // 
        // label25
        // 
        label25.AutoSize = true;
        label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label25.Location = new System.Drawing.Point(88, 13);
        label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label25.Name = "label25";
        label25.Size = new System.Drawing.Size(88, 15);
        label25.TabIndex = 2;
        label25.Text = "Nome da Fase";
        // 
        // CmOperacaoFaseNome
        // 
        CmOperacaoFaseNome.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoFaseNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmOperacaoFaseNome.Location = new System.Drawing.Point(83, 30);
        CmOperacaoFaseNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmOperacaoFaseNome.MaxLength = 60;
        CmOperacaoFaseNome.Name = "CmOperacaoFaseNome";
        CmOperacaoFaseNome.Size = new System.Drawing.Size(252, 21);
        CmOperacaoFaseNome.TabIndex = 3;
        CmOperacaoFaseNome.TabStop = false;
        // 
        // label15
        // 
        label15.AutoSize = true;
        label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        label15.Location = new System.Drawing.Point(12, 13);
        label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label15.Name = "label15";
        label15.Size = new System.Drawing.Size(34, 15);
        label15.TabIndex = 0;
        label15.Text = "Fase";
        // 
        // CmOperacaoFase
        // 
        CmOperacaoFase.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoFase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
        CmOperacaoFase.Location = new System.Drawing.Point(9, 30);
        CmOperacaoFase.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmOperacaoFase.MaxLength = 20;
        CmOperacaoFase.Name = "CmOperacaoFase";
        CmOperacaoFase.Size = new System.Drawing.Size(70, 21);
        CmOperacaoFase.TabIndex = 1;
        CmOperacaoFase.Leave += CmOperacaoFase_Leave;
        // 
        // CmOperacaoEditar
        // 
        CmOperacaoEditar.BackColor = System.Drawing.Color.Cornsilk;
        CmOperacaoEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmOperacaoEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmOperacaoEditar.Location = new System.Drawing.Point(994, 9);
        CmOperacaoEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmOperacaoEditar.Name = "CmOperacaoEditar";
        CmOperacaoEditar.Size = new System.Drawing.Size(152, 35);
        CmOperacaoEditar.TabIndex = 10;
        CmOperacaoEditar.Text = "Incluir Operação";
        CmOperacaoEditar.UseVisualStyleBackColor = false;
        CmOperacaoEditar.Click += CmOperacaoEditar_Click;
        // 
        // tabPage4
        // 
        tabPage4.Controls.Add(CmArvore);
        tabPage4.Location = new System.Drawing.Point(4, 30);
        tabPage4.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage4.Name = "tabPage4";
        tabPage4.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage4.Size = new System.Drawing.Size(1154, 389);
        tabPage4.TabIndex = 4;
        tabPage4.Text = "Árvore";
        tabPage4.UseVisualStyleBackColor = true;
        // 
        // CmArvore
        // 
        CmArvore.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        CmArvore.FullRowSelect = true;
        CmArvore.GridLines = true;
        CmArvore.Location = new System.Drawing.Point(2, 4);
        CmArvore.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmArvore.Name = "CmArvore";
        CmArvore.Size = new System.Drawing.Size(1150, 385);
        CmArvore.TabIndex = 38;
        CmArvore.TabStop = false;
        CmArvore.UseCompatibleStateImageBehavior = false;
        CmArvore.View = System.Windows.Forms.View.Details;
        // 
        // tabPage5
        // 
        tabPage5.Controls.Add(CmResumo);
        tabPage5.Location = new System.Drawing.Point(4, 30);
        tabPage5.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage5.Name = "tabPage5";
        tabPage5.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage5.Size = new System.Drawing.Size(1154, 389);
        tabPage5.TabIndex = 5;
        tabPage5.Text = "Resumo dos Insumos";
        tabPage5.UseVisualStyleBackColor = true;
        // 
        // CmResumo
        // 
        CmResumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        CmResumo.FullRowSelect = true;
        CmResumo.GridLines = true;
        CmResumo.Location = new System.Drawing.Point(6, 3);
        CmResumo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmResumo.Name = "CmResumo";
        CmResumo.Size = new System.Drawing.Size(1137, 385);
        CmResumo.TabIndex = 39;
        CmResumo.TabStop = false;
        CmResumo.UseCompatibleStateImageBehavior = false;
        CmResumo.View = System.Windows.Forms.View.Details;
        // 
        // tabPage6
        // 
        tabPage6.Controls.Add(LvExecucao);
        tabPage6.Location = new System.Drawing.Point(4, 30);
        tabPage6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage6.Name = "tabPage6";
        tabPage6.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage6.Size = new System.Drawing.Size(1154, 389);
        tabPage6.TabIndex = 6;
        tabPage6.Text = "Execução";
        tabPage6.UseVisualStyleBackColor = true;
        // 
        // LvExecucao
        // 
        LvExecucao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        LvExecucao.FullRowSelect = true;
        LvExecucao.GridLines = true;
        LvExecucao.Location = new System.Drawing.Point(6, 3);
        LvExecucao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        LvExecucao.Name = "LvExecucao";
        LvExecucao.Size = new System.Drawing.Size(1139, 389);
        LvExecucao.TabIndex = 40;
        LvExecucao.TabStop = false;
        LvExecucao.UseCompatibleStateImageBehavior = false;
        LvExecucao.View = System.Windows.Forms.View.Details;
        // 
        // tabPage3
        // 
        tabPage3.Controls.Add(GridModelos);
        tabPage3.Controls.Add(label29);
        tabPage3.Controls.Add(CmModeloTitulo);
        tabPage3.Controls.Add(label19);
        tabPage3.Controls.Add(label8);
        tabPage3.Controls.Add(label6);
        tabPage3.Controls.Add(CmTerceiroTexto);
        tabPage3.Controls.Add(CmSegundoTexto);
        tabPage3.Controls.Add(CmPrimeiroTexto);
        tabPage3.Controls.Add(label16);
        tabPage3.Controls.Add(label18);
        tabPage3.Controls.Add(label28);
        tabPage3.Controls.Add(CmModeloExcluir);
        tabPage3.Controls.Add(CmModeloFase);
        tabPage3.Controls.Add(CmModeloFaseNome);
        tabPage3.Controls.Add(CmCodigoFaseModelo);
        tabPage3.Controls.Add(CmModeloEditar);
        tabPage3.Location = new System.Drawing.Point(4, 30);
        tabPage3.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage3.Name = "tabPage3";
        tabPage3.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabPage3.Size = new System.Drawing.Size(1154, 389);
        tabPage3.TabIndex = 7;
        tabPage3.Text = "Modelos Impressão";
        tabPage3.UseVisualStyleBackColor = true;
        // 
        // GridModelos
        // 
        GridModelos.AccessibleName = "Table";
        GridModelos.AllowDraggingColumns = true;
        GridModelos.AllowEditing = false;
        GridModelos.AllowFiltering = true;
        GridModelos.AllowResizingColumns = true;
        GridModelos.AllowStandardTab = true;
        GridModelos.AutoGenerateColumns = false;
        GridModelos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
        GridModelos.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        GridModelos.HeaderRowHeight = 25;
        GridModelos.Location = new System.Drawing.Point(5, 100);
        GridModelos.Name = "GridModelos";
        GridModelos.RowHeaderWidth = 20D;
        GridModelos.RowHeight = 20;
        GridModelos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
        GridModelos.Size = new System.Drawing.Size(589, 285);
        GridModelos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
        GridModelos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridModelos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridModelos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridModelos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridModelos.TabIndex = 44;
        GridModelos.Text = "Grid";
        // 
        // label29
        // 
        label29.AutoSize = true;
        label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label29.Location = new System.Drawing.Point(600, 9);
        label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label29.Name = "label29";
        label29.Size = new System.Drawing.Size(35, 13);
        label29.TabIndex = 43;
        label29.Text = "Título";
        // 
        // CmModeloTitulo
        // 
        CmModeloTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmModeloTitulo.Location = new System.Drawing.Point(600, 27);
        CmModeloTitulo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmModeloTitulo.MaxLength = 40;
        CmModeloTitulo.Name = "CmModeloTitulo";
        CmModeloTitulo.Size = new System.Drawing.Size(548, 20);
        CmModeloTitulo.TabIndex = 42;
        // 
        // label19
        // 
        label19.AutoSize = true;
        label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label19.Location = new System.Drawing.Point(600, 278);
        label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label19.Name = "label19";
        label19.Size = new System.Drawing.Size(43, 13);
        label19.TabIndex = 41;
        label19.Text = "Texto 3";
        // 
        // label8
        // 
        label8.AutoSize = true;
        label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label8.Location = new System.Drawing.Point(600, 166);
        label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label8.Name = "label8";
        label8.Size = new System.Drawing.Size(43, 13);
        label8.TabIndex = 40;
        label8.Text = "Texto 2";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label6.Location = new System.Drawing.Point(600, 58);
        label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label6.Name = "label6";
        label6.Size = new System.Drawing.Size(43, 13);
        label6.TabIndex = 29;
        label6.Text = "Texto 1";
        // 
        // CmTerceiroTexto
        // 
        CmTerceiroTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmTerceiroTexto.Location = new System.Drawing.Point(600, 296);
        CmTerceiroTexto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmTerceiroTexto.MaxLength = 250;
        CmTerceiroTexto.Multiline = true;
        CmTerceiroTexto.Name = "CmTerceiroTexto";
        CmTerceiroTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        CmTerceiroTexto.Size = new System.Drawing.Size(548, 90);
        CmTerceiroTexto.TabIndex = 39;
        // 
        // CmSegundoTexto
        // 
        CmSegundoTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmSegundoTexto.Location = new System.Drawing.Point(600, 184);
        CmSegundoTexto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmSegundoTexto.MaxLength = 250;
        CmSegundoTexto.Multiline = true;
        CmSegundoTexto.Name = "CmSegundoTexto";
        CmSegundoTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        CmSegundoTexto.Size = new System.Drawing.Size(548, 90);
        CmSegundoTexto.TabIndex = 38;
        // 
        // CmPrimeiroTexto
        // 
        CmPrimeiroTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmPrimeiroTexto.Location = new System.Drawing.Point(600, 76);
        CmPrimeiroTexto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmPrimeiroTexto.MaxLength = 250;
        CmPrimeiroTexto.Multiline = true;
        CmPrimeiroTexto.Name = "CmPrimeiroTexto";
        CmPrimeiroTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        CmPrimeiroTexto.Size = new System.Drawing.Size(548, 90);
        CmPrimeiroTexto.TabIndex = 37;
        // 
        // label16
        // 
        label16.AutoSize = true;
        label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label16.Location = new System.Drawing.Point(366, 12);
        label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label16.Name = "label16";
        label16.Size = new System.Drawing.Size(183, 13);
        label16.TabIndex = 35;
        label16.Text = "Modelo de Formulário para Impressão";
        // 
        // label18
        // 
        label18.AutoSize = true;
        label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label18.Location = new System.Drawing.Point(88, 12);
        label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label18.Name = "label18";
        label18.Size = new System.Drawing.Size(76, 13);
        label18.TabIndex = 34;
        label18.Text = "Nome da Fase";
        // 
        // label28
        // 
        label28.AutoSize = true;
        label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label28.Location = new System.Drawing.Point(9, 12);
        label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label28.Name = "label28";
        label28.Size = new System.Drawing.Size(40, 13);
        label28.TabIndex = 33;
        label28.Text = "Código";
        // 
        // CmModeloExcluir
        // 
        CmModeloExcluir.BackColor = System.Drawing.Color.Cornsilk;
        CmModeloExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
        CmModeloExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmModeloExcluir.Location = new System.Drawing.Point(308, 55);
        CmModeloExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmModeloExcluir.Name = "CmModeloExcluir";
        CmModeloExcluir.Size = new System.Drawing.Size(130, 35);
        CmModeloExcluir.TabIndex = 32;
        CmModeloExcluir.Text = "Excluir Modelo";
        CmModeloExcluir.UseVisualStyleBackColor = false;
        CmModeloExcluir.Click += CmModeloExcluir_Click;
        // 
        // CmModeloFase
        // 
        CmModeloFase.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        CmModeloFase.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        CmModeloFase.BackColor = System.Drawing.Color.Cornsilk;
        CmModeloFase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmModeloFase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmModeloFase.FormattingEnabled = true;
        CmModeloFase.Location = new System.Drawing.Point(366, 30);
        CmModeloFase.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmModeloFase.Name = "CmModeloFase";
        CmModeloFase.Size = new System.Drawing.Size(228, 21);
        CmModeloFase.TabIndex = 30;
        CmModeloFase.Leave += CmModeloModelos_Leave;
        // 
        // CmModeloFaseNome
        // 
        CmModeloFaseNome.BackColor = System.Drawing.Color.Cornsilk;
        CmModeloFaseNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmModeloFaseNome.Location = new System.Drawing.Point(88, 30);
        CmModeloFaseNome.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmModeloFaseNome.MaxLength = 60;
        CmModeloFaseNome.Name = "CmModeloFaseNome";
        CmModeloFaseNome.Size = new System.Drawing.Size(272, 20);
        CmModeloFaseNome.TabIndex = 29;
        CmModeloFaseNome.TabStop = false;
        // 
        // CmCodigoFaseModelo
        // 
        CmCodigoFaseModelo.BackColor = System.Drawing.Color.Cornsilk;
        CmCodigoFaseModelo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmCodigoFaseModelo.Location = new System.Drawing.Point(9, 30);
        CmCodigoFaseModelo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmCodigoFaseModelo.MaxLength = 20;
        CmCodigoFaseModelo.Name = "CmCodigoFaseModelo";
        CmCodigoFaseModelo.Size = new System.Drawing.Size(74, 20);
        CmCodigoFaseModelo.TabIndex = 28;
        CmCodigoFaseModelo.Leave += CmModeloFase_Leave;
        // 
        // CmModeloEditar
        // 
        CmModeloEditar.BackColor = System.Drawing.Color.Cornsilk;
        CmModeloEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
        CmModeloEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmModeloEditar.Location = new System.Drawing.Point(464, 56);
        CmModeloEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmModeloEditar.Name = "CmModeloEditar";
        CmModeloEditar.Size = new System.Drawing.Size(130, 35);
        CmModeloEditar.TabIndex = 31;
        CmModeloEditar.Text = "Incluir Modelo";
        CmModeloEditar.UseVisualStyleBackColor = false;
        CmModeloEditar.Click += CmModeloEditar_Click;
        // 
        // label38
        // 
        label38.AutoSize = true;
        label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label38.Location = new System.Drawing.Point(5, 46);
        label38.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label38.Name = "label38";
        label38.Size = new System.Drawing.Size(35, 13);
        label38.TabIndex = 2;
        label38.Text = "Nome";
        // 
        // CmNome
        // 
        CmNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmNome.Location = new System.Drawing.Point(60, 43);
        CmNome.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmNome.MaxLength = 40;
        CmNome.Name = "CmNome";
        CmNome.Size = new System.Drawing.Size(209, 20);
        CmNome.TabIndex = 3;
        CmNome.Enter += CmNome_Enter;
        CmNome.Leave += CmNome_Leave;
        // 
        // label27
        // 
        label27.AutoSize = true;
        label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label27.Location = new System.Drawing.Point(5, 15);
        label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label27.Name = "label27";
        label27.Size = new System.Drawing.Size(16, 13);
        label27.TabIndex = 0;
        label27.Text = "Id";
        // 
        // CmId
        // 
        CmId.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmId.Location = new System.Drawing.Point(60, 13);
        CmId.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmId.MaxLength = 10;
        CmId.Name = "CmId";
        CmId.Size = new System.Drawing.Size(68, 20);
        CmId.TabIndex = 1;
        CmId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        CmId.KeyDown += CmNumero_KeyDown;
        CmId.Leave += CmNumero_Leave;
        // 
        // CmFuncoes
        // 
        CmFuncoes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        CmFuncoes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        CmFuncoes.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
        CmFuncoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        CmFuncoes.DropDownWidth = 250;
        CmFuncoes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmFuncoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmFuncoes.FormattingEnabled = true;
        CmFuncoes.Location = new System.Drawing.Point(753, 39);
        CmFuncoes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFuncoes.Name = "CmFuncoes";
        CmFuncoes.Size = new System.Drawing.Size(229, 21);
        CmFuncoes.TabIndex = 26;
        CmFuncoes.TabStop = false;
        CmFuncoes.SelectionChangeCommitted += CmFuncoes_SelectionChangeCommitted;
        // 
        // CmExcluir
        // 
        CmExcluir.BackColor = System.Drawing.SystemColors.ControlLightLight;
        CmExcluir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmExcluir.Image = Properties.Resources.Excluir;
        CmExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        CmExcluir.Location = new System.Drawing.Point(1031, 58);
        CmExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmExcluir.Name = "CmExcluir";
        CmExcluir.Size = new System.Drawing.Size(134, 55);
        CmExcluir.TabIndex = 24;
        CmExcluir.Text = "E&xcluir";
        CmExcluir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmExcluir.UseVisualStyleBackColor = false;
        CmExcluir.Click += BtExcluir_Click;
        // 
        // CmGravar
        // 
        CmGravar.BackColor = System.Drawing.SystemColors.ControlLightLight;
        CmGravar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmGravar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmGravar.Image = Properties.Resources.Gravar;
        CmGravar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        CmGravar.Location = new System.Drawing.Point(1031, 3);
        CmGravar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmGravar.Name = "CmGravar";
        CmGravar.Size = new System.Drawing.Size(134, 55);
        CmGravar.TabIndex = 23;
        CmGravar.Text = "&Gravar";
        CmGravar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmGravar.UseVisualStyleBackColor = false;
        CmGravar.Click += BtGravar_Click;
        // 
        // CmTip
        // 
        CmTip.IsBalloon = true;
        CmTip.ShowAlways = true;
        // 
        // CmErro
        // 
        CmErro.ContainerControl = this;
        // 
        // label17
        // 
        label17.AutoSize = true;
        label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label17.Location = new System.Drawing.Point(5, 77);
        label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label17.Name = "label17";
        label17.Size = new System.Drawing.Size(27, 13);
        label17.TabIndex = 4;
        label17.Text = "Filial";
        // 
        // label26
        // 
        label26.AutoSize = true;
        label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label26.Location = new System.Drawing.Point(280, 16);
        label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label26.Name = "label26";
        label26.Size = new System.Drawing.Size(44, 13);
        label26.TabIndex = 6;
        label26.Text = "Produto";
        // 
        // CmProduto
        // 
        CmProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        CmProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmProduto.Location = new System.Drawing.Point(355, 13);
        CmProduto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmProduto.MaxLength = 25;
        CmProduto.Name = "CmProduto";
        CmProduto.Size = new System.Drawing.Size(90, 20);
        CmProduto.TabIndex = 7;
        CmProduto.KeyDown += CmProduto_KeyDown;
        CmProduto.Leave += CmProduto_Leave;
        // 
        // label33
        // 
        label33.AutoSize = true;
        label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label33.Location = new System.Drawing.Point(280, 46);
        label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label33.Name = "label33";
        label33.Size = new System.Drawing.Size(62, 13);
        label33.TabIndex = 9;
        label33.Text = "Quantidade";
        // 
        // CmQuantidade
        // 
        CmQuantidade.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        CmQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmQuantidade.Location = new System.Drawing.Point(355, 43);
        CmQuantidade.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmQuantidade.MaxLength = 16;
        CmQuantidade.Name = "CmQuantidade";
        CmQuantidade.Size = new System.Drawing.Size(90, 20);
        CmQuantidade.TabIndex = 10;
        CmQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        CmQuantidade.Enter += CmQuantidade_Enter;
        CmQuantidade.Leave += CmQuantidade_Leave;
        // 
        // label34
        // 
        label34.AutoSize = true;
        label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label34.Location = new System.Drawing.Point(5, 109);
        label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label34.Name = "label34";
        label34.Size = new System.Drawing.Size(34, 13);
        label34.TabIndex = 17;
        label34.Text = "Início";
        // 
        // label36
        // 
        label36.AutoSize = true;
        label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label36.Location = new System.Drawing.Point(280, 73);
        label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label36.Name = "label36";
        label36.Size = new System.Drawing.Size(55, 13);
        label36.TabIndex = 15;
        label36.Text = "Descrição";
        // 
        // CmDescricao
        // 
        CmDescricao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmDescricao.Location = new System.Drawing.Point(355, 73);
        CmDescricao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmDescricao.MaxLength = 250;
        CmDescricao.Multiline = true;
        CmDescricao.Name = "CmDescricao";
        CmDescricao.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        CmDescricao.Size = new System.Drawing.Size(348, 95);
        CmDescricao.TabIndex = 16;
        CmDescricao.Enter += CmDescricao_Enter;
        CmDescricao.Leave += CmDescricao_Leave;
        // 
        // label37
        // 
        label37.AutoSize = true;
        label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label37.Location = new System.Drawing.Point(5, 139);
        label37.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label37.Name = "label37";
        label37.Size = new System.Drawing.Size(45, 13);
        label37.TabIndex = 19;
        label37.Text = "Término";
        // 
        // CmDataInicio
        // 
        CmDataInicio.CustomFormat = "";
        CmDataInicio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmDataInicio.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        CmDataInicio.Location = new System.Drawing.Point(60, 106);
        CmDataInicio.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmDataInicio.Name = "CmDataInicio";
        CmDataInicio.Size = new System.Drawing.Size(100, 20);
        CmDataInicio.TabIndex = 18;
        CmDataInicio.TabStop = false;
        CmDataInicio.ValueChanged += EvPularCamposDataDateTimePicker;
        CmDataInicio.Enter += CmDataInicio_Enter;
        CmDataInicio.Leave += CmDataInicio_Leave;
        // 
        // CmDataTermino
        // 
        CmDataTermino.CustomFormat = "";
        CmDataTermino.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmDataTermino.Format = System.Windows.Forms.DateTimePickerFormat.Short;
        CmDataTermino.Location = new System.Drawing.Point(60, 136);
        CmDataTermino.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        CmDataTermino.Name = "CmDataTermino";
        CmDataTermino.Size = new System.Drawing.Size(100, 20);
        CmDataTermino.TabIndex = 20;
        CmDataTermino.TabStop = false;
        CmDataTermino.ValueChanged += EvPularCamposDataDateTimePicker;
        CmDataTermino.Enter += CmDataTermino_Enter;
        CmDataTermino.Leave += CmDataTermino_Leave;
        // 
        // CmProdutoNome
        // 
        CmProdutoNome.AutoSize = true;
        CmProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmProdutoNome.Location = new System.Drawing.Point(454, 16);
        CmProdutoNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        CmProdutoNome.Name = "CmProdutoNome";
        CmProdutoNome.Size = new System.Drawing.Size(90, 13);
        CmProdutoNome.TabIndex = 8;
        CmProdutoNome.Text = "Nome do Produto";
        // 
        // CmFilial
        // 
        CmFilial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        CmFilial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        CmFilial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
        CmFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        CmFilial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmFilial.FormattingEnabled = true;
        CmFilial.Location = new System.Drawing.Point(60, 73);
        CmFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmFilial.Name = "CmFilial";
        CmFilial.Size = new System.Drawing.Size(209, 21);
        CmFilial.TabIndex = 5;
        CmFilial.Enter += CmFilial_Enter;
        CmFilial.Leave += CmFilial_Leave;
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label2.Location = new System.Drawing.Point(751, 14);
        label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label2.Name = "label2";
        label2.Size = new System.Drawing.Size(70, 13);
        label2.TabIndex = 13;
        label2.Text = "Modelo Capa";
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        label3.Location = new System.Drawing.Point(505, 46);
        label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        label3.Name = "label3";
        label3.Size = new System.Drawing.Size(66, 13);
        label3.TabIndex = 11;
        label3.Text = "Lote a Gerar";
        // 
        // CmLote
        // 
        CmLote.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        CmLote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmLote.Location = new System.Drawing.Point(588, 43);
        CmLote.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmLote.MaxLength = 32;
        CmLote.Name = "CmLote";
        CmLote.Size = new System.Drawing.Size(115, 20);
        CmLote.TabIndex = 12;
        CmLote.TabStop = false;
        CmLote.KeyDown += CmLote_KeyDown;
        CmLote.Leave += CmLote_Leave;
        // 
        // CmBuscarEngenharia
        // 
        CmBuscarEngenharia.BackColor = System.Drawing.SystemColors.ControlLightLight;
        CmBuscarEngenharia.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmBuscarEngenharia.Image = Properties.Resources.Importar;
        CmBuscarEngenharia.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        CmBuscarEngenharia.Location = new System.Drawing.Point(751, 73);
        CmBuscarEngenharia.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmBuscarEngenharia.Name = "CmBuscarEngenharia";
        CmBuscarEngenharia.Size = new System.Drawing.Size(231, 47);
        CmBuscarEngenharia.TabIndex = 21;
        CmBuscarEngenharia.Text = "Buscar Ficha Técnica";
        CmBuscarEngenharia.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmBuscarEngenharia.UseVisualStyleBackColor = false;
        CmBuscarEngenharia.Click += CmBuscarEngenharia_Click;
        // 
        // CmModeloCapa
        // 
        CmModeloCapa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
        CmModeloCapa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        CmModeloCapa.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
        CmModeloCapa.DropDownWidth = 350;
        CmModeloCapa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmModeloCapa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
        CmModeloCapa.FormattingEnabled = true;
        CmModeloCapa.Location = new System.Drawing.Point(830, 10);
        CmModeloCapa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmModeloCapa.Name = "CmModeloCapa";
        CmModeloCapa.Size = new System.Drawing.Size(152, 21);
        CmModeloCapa.TabIndex = 14;
        // 
        // CmImprimir
        // 
        CmImprimir.BackColor = System.Drawing.SystemColors.ControlLightLight;
        CmImprimir.Enabled = false;
        CmImprimir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmImprimir.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmImprimir.Image = Properties.Resources.Imprimir;
        CmImprimir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        CmImprimir.Location = new System.Drawing.Point(751, 121);
        CmImprimir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmImprimir.Name = "CmImprimir";
        CmImprimir.Size = new System.Drawing.Size(231, 47);
        CmImprimir.TabIndex = 27;
        CmImprimir.TabStop = false;
        CmImprimir.Text = "&Imprimir";
        CmImprimir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmImprimir.UseVisualStyleBackColor = false;
        CmImprimir.Click += CmImprimir_Click;
        // 
        // CmSair
        // 
        CmSair.BackColor = System.Drawing.SystemColors.ControlLightLight;
        CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        CmSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
        CmSair.Image = Properties.Resources.Sair;
        CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        CmSair.Location = new System.Drawing.Point(1031, 113);
        CmSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
        CmSair.Name = "CmSair";
        CmSair.Size = new System.Drawing.Size(134, 55);
        CmSair.TabIndex = 28;
        CmSair.TabStop = false;
        CmSair.Text = "&Sair";
        CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        CmSair.UseVisualStyleBackColor = false;
        CmSair.Click += cmSair_Click;
        // 
        // tabPage7
        // 
        tabPage7.Controls.Add(GridRequisicoes);
        tabPage7.Location = new System.Drawing.Point(4, 30);
        tabPage7.Name = "tabPage7";
        tabPage7.Padding = new System.Windows.Forms.Padding(3);
        tabPage7.Size = new System.Drawing.Size(1154, 389);
        tabPage7.TabIndex = 8;
        tabPage7.Text = "Requisições";
        tabPage7.UseVisualStyleBackColor = true;
        // 
        // GridRequisicoes
        // 
        GridRequisicoes.AccessibleName = "Table";
        GridRequisicoes.AllowDraggingColumns = true;
        GridRequisicoes.AllowEditing = false;
        GridRequisicoes.AllowFiltering = true;
        GridRequisicoes.AllowResizingColumns = true;
        GridRequisicoes.AllowStandardTab = true;
        GridRequisicoes.AutoGenerateColumns = false;
        GridRequisicoes.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
        GridRequisicoes.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        GridRequisicoes.HeaderRowHeight = 25;
        GridRequisicoes.Location = new System.Drawing.Point(4, 6);
        GridRequisicoes.Name = "GridRequisicoes";
        GridRequisicoes.RowHeaderWidth = 20D;
        GridRequisicoes.RowHeight = 20;
        GridRequisicoes.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
        GridRequisicoes.Size = new System.Drawing.Size(1147, 377);
        GridRequisicoes.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
        GridRequisicoes.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridRequisicoes.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridRequisicoes.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridRequisicoes.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
        GridRequisicoes.TabIndex = 21;
        GridRequisicoes.Text = "Grid";
        // 
        // FmPcpOS
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        AutoScroll = true;
        ClientSize = new System.Drawing.Size(1184, 621);
        Controls.Add(CmSair);
        Controls.Add(CmImprimir);
        Controls.Add(CmModeloCapa);
        Controls.Add(CmBuscarEngenharia);
        Controls.Add(label3);
        Controls.Add(CmLote);
        Controls.Add(label2);
        Controls.Add(CmFilial);
        Controls.Add(CmProdutoNome);
        Controls.Add(CmDataTermino);
        Controls.Add(CmExcluir);
        Controls.Add(CmGravar);
        Controls.Add(CmDataInicio);
        Controls.Add(label34);
        Controls.Add(label36);
        Controls.Add(CmDescricao);
        Controls.Add(label37);
        Controls.Add(label26);
        Controls.Add(CmProduto);
        Controls.Add(label33);
        Controls.Add(CmQuantidade);
        Controls.Add(label17);
        Controls.Add(CmFuncoes);
        Controls.Add(label38);
        Controls.Add(CmNome);
        Controls.Add(label27);
        Controls.Add(CmId);
        Controls.Add(CmTabs);
        Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        MinimumSize = new System.Drawing.Size(800, 450);
        Name = "FmPcpOS";
        ShowIcon = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Ordem de Produção               [FmPcpOS]";
        Load += fm_Load;
        CmTabs.ResumeLayout(false);
        CmTabFase.ResumeLayout(false);
        CmTabFase.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)GridFases).EndInit();
        tabPage1.ResumeLayout(false);
        tabPage1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)GridInsumos).EndInit();
        tabPage2.ResumeLayout(false);
        tabPage2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)GridOperacoes).EndInit();
        tabPage4.ResumeLayout(false);
        tabPage5.ResumeLayout(false);
        tabPage6.ResumeLayout(false);
        tabPage3.ResumeLayout(false);
        tabPage3.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)GridModelos).EndInit();
        ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
        tabPage7.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)GridRequisicoes).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
