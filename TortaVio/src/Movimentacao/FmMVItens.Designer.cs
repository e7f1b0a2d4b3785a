namespace TortaVio.Movimentacao
{
    partial class FmMVItens
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            cmTip = new System.Windows.Forms.ToolTip(components);
            CmErro = new System.Windows.Forms.ErrorProvider(components);
            tabLancamento = new System.Windows.Forms.TabControl();
            CmItens = new System.Windows.Forms.TabPage();
            GridItens = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            CmDespesasDeducoes = new System.Windows.Forms.TabPage();
            label19 = new System.Windows.Forms.Label();
            CmDespesaEditar = new System.Windows.Forms.Button();
            CmDespesaTexto = new System.Windows.Forms.TextBox();
            label25 = new System.Windows.Forms.Label();
            label24 = new System.Windows.Forms.Label();
            CmDespesaValor = new System.Windows.Forms.TextBox();
            CmDespesaDentroFora = new System.Windows.Forms.ComboBox();
            label21 = new System.Windows.Forms.Label();
            CmDespesaCodigo = new System.Windows.Forms.ComboBox();
            label15 = new System.Windows.Forms.Label();
            CmDespesas = new System.Windows.Forms.DataGridView();
            tabPage2 = new System.Windows.Forms.TabPage();
            label18 = new System.Windows.Forms.Label();
            CmDeducaoValor = new System.Windows.Forms.TextBox();
            CmDeducaoAliquota = new System.Windows.Forms.TextBox();
            CmDeducaoBase = new System.Windows.Forms.TextBox();
            label32 = new System.Windows.Forms.Label();
            label28 = new System.Windows.Forms.Label();
            CmDeducaoTipoReceita = new System.Windows.Forms.ComboBox();
            label30 = new System.Windows.Forms.Label();
            CmDeducaoEditar = new System.Windows.Forms.Button();
            CmDeducaoBaseCaption = new System.Windows.Forms.Label();
            CmDeducaoOperacao = new System.Windows.Forms.ComboBox();
            CmO = new System.Windows.Forms.Label();
            CmDeducaoCodigo = new System.Windows.Forms.ComboBox();
            label31 = new System.Windows.Forms.Label();
            CmDeducoes = new System.Windows.Forms.DataGridView();
            tabPage3 = new System.Windows.Forms.TabPage();
            CmImpostosSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            textBox1 = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            textBox2 = new System.Windows.Forms.TextBox();
            label12 = new System.Windows.Forms.Label();
            tabPage4 = new System.Windows.Forms.TabPage();
            panel2 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            CmOrigemComposicao = new System.Windows.Forms.RadioButton();
            CmOrigemEngenharia = new System.Windows.Forms.RadioButton();
            CmProdutoCompostoNome = new System.Windows.Forms.Label();
            CmBuscar = new System.Windows.Forms.Button();
            label20 = new System.Windows.Forms.Label();
            CmQuantidadeComposta = new System.Windows.Forms.TextBox();
            CmProdutoComposto = new System.Windows.Forms.TextBox();
            label16 = new System.Windows.Forms.Label();
            label23 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            CmValorNota = new System.Windows.Forms.Label();
            CmDescontos = new System.Windows.Forms.Label();
            CmAcrescimos = new System.Windows.Forms.Label();
            CmImpostoADebito = new System.Windows.Forms.Label();
            CmImpostoACredito = new System.Windows.Forms.Label();
            CmServico = new System.Windows.Forms.Label();
            CmMercadoria = new System.Windows.Forms.Label();
            CmISS = new System.Windows.Forms.Label();
            CmST = new System.Windows.Forms.Label();
            CmICMS = new System.Windows.Forms.Label();
            CmIPI = new System.Windows.Forms.Label();
            CmVolume = new System.Windows.Forms.Label();
            CmPesoBruto = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            label40 = new System.Windows.Forms.Label();
            label41 = new System.Windows.Forms.Label();
            label42 = new System.Windows.Forms.Label();
            label43 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            CmPesoLiquido = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            label27 = new System.Windows.Forms.Label();
            label34 = new System.Windows.Forms.Label();
            label36 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            label38 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            panel3 = new System.Windows.Forms.Panel();
            label13 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            label29 = new System.Windows.Forms.Label();
            label22 = new System.Windows.Forms.Label();
            CmDescontoPercGeral = new System.Windows.Forms.TextBox();
            CmDescontoValorGeral = new System.Windows.Forms.TextBox();
            tabPage1 = new System.Windows.Forms.TabPage();
            cmSeriesProdutos = new System.Windows.Forms.ListView();
            cmLotes = new System.Windows.Forms.ListView();
            CmVoltar = new System.Windows.Forms.Button();
            CmAvancar = new System.Windows.Forms.Button();
            CmCalcular = new System.Windows.Forms.Button();
            CmTexto = new System.Windows.Forms.TextBox();
            label17 = new System.Windows.Forms.Label();
            label14 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            CmValor = new System.Windows.Forms.TextBox();
            CmProdutoNome = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            CmDescontoValor = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            CmDescontoPerc = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            CmDisponibilidade = new System.Windows.Forms.TextBox();
            CmExcluir = new System.Windows.Forms.Button();
            label3 = new System.Windows.Forms.Label();
            CmVrUnitario = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            CmQuantidade = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            CmProduto = new System.Windows.Forms.TextBox();
            label9 = new System.Windows.Forms.Label();
            CmItem = new System.Windows.Forms.TextBox();
            CmEditar = new System.Windows.Forms.Button();
            CmCFOP = new System.Windows.Forms.ComboBox();
            CmAjustar = new System.Windows.Forms.Button();
            label45 = new System.Windows.Forms.Label();
            CmUnidade = new System.Windows.Forms.TextBox();
            label46 = new System.Windows.Forms.Label();
            TbMultiplicador = new System.Windows.Forms.TextBox();
            label47 = new System.Windows.Forms.Label();
            TbQuantidadeReal = new System.Windows.Forms.TextBox();
            CbCCT = new System.Windows.Forms.ComboBox();
            label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            tabLancamento.SuspendLayout();
            CmItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            CmDespesasDeducoes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmDespesas).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmDeducoes).BeginInit();
            tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmImpostosSync).BeginInit();
            tabPage4.SuspendLayout();
            panel2.SuspendLayout();
            groupBox1.SuspendLayout();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            tabPage1.SuspendLayout();
            SuspendLayout();
            // 
            // cmTip
            // 
            cmTip.IsBalloon = true;
            cmTip.ShowAlways = true;
            // 
            // CmErro
            // 
            CmErro.ContainerControl = this;
            // 
            // tabLancamento
            // 
            tabLancamento.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            tabLancamento.Controls.Add(CmItens);
            tabLancamento.Controls.Add(CmDespesasDeducoes);
            tabLancamento.Controls.Add(tabPage2);
            tabLancamento.Controls.Add(tabPage3);
            tabLancamento.Controls.Add(tabPage4);
            tabLancamento.Controls.Add(tabPage1);
            tabLancamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tabLancamento.Location = new System.Drawing.Point(-3, 220);
            tabLancamento.Name = "tabLancamento";
            tabLancamento.SelectedIndex = 0;
            tabLancamento.Size = new System.Drawing.Size(1186, 446);
            tabLancamento.TabIndex = 25;
            tabLancamento.TabStop = false;
            // 
            // CmItens
            // 
            CmItens.AutoScrollMargin = new System.Drawing.Size(0, 240);
            CmItens.Controls.Add(GridItens);
            CmItens.Location = new System.Drawing.Point(4, 30);
            CmItens.Name = "CmItens";
            CmItens.Padding = new System.Windows.Forms.Padding(3);
            CmItens.Size = new System.Drawing.Size(1178, 412);
            CmItens.TabIndex = 0;
            CmItens.Text = "Itens";
            CmItens.UseVisualStyleBackColor = true;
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
            GridItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridItens.HeaderRowHeight = 25;
            GridItens.Location = new System.Drawing.Point(3, 0);
            GridItens.Name = "GridItens";
            GridItens.PreviewRowHeight = 42;
            GridItens.RowHeaderWidth = 20D;
            GridItens.RowHeight = 20;
            GridItens.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridItens.Size = new System.Drawing.Size(1172, 404);
            GridItens.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridItens.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.TabIndex = 92;
            GridItens.Text = "Grid";
            // 
            // CmDespesasDeducoes
            // 
            CmDespesasDeducoes.Controls.Add(label19);
            CmDespesasDeducoes.Controls.Add(CmDespesaEditar);
            CmDespesasDeducoes.Controls.Add(CmDespesaTexto);
            CmDespesasDeducoes.Controls.Add(label25);
            CmDespesasDeducoes.Controls.Add(label24);
            CmDespesasDeducoes.Controls.Add(CmDespesaValor);
            CmDespesasDeducoes.Controls.Add(CmDespesaDentroFora);
            CmDespesasDeducoes.Controls.Add(label21);
            CmDespesasDeducoes.Controls.Add(CmDespesaCodigo);
            CmDespesasDeducoes.Controls.Add(label15);
            CmDespesasDeducoes.Controls.Add(CmDespesas);
            CmDespesasDeducoes.Location = new System.Drawing.Point(4, 30);
            CmDespesasDeducoes.Name = "CmDespesasDeducoes";
            CmDespesasDeducoes.Padding = new System.Windows.Forms.Padding(3);
            CmDespesasDeducoes.Size = new System.Drawing.Size(1178, 412);
            CmDespesasDeducoes.TabIndex = 1;
            CmDespesasDeducoes.Text = "Despesas";
            CmDespesasDeducoes.UseVisualStyleBackColor = true;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Underline);
            label19.Location = new System.Drawing.Point(917, 109);
            label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(253, 15);
            label19.TabIndex = 49;
            label19.Text = "(Despesas com valor zero serão ignoradas)";
            // 
            // CmDespesaEditar
            // 
            CmDespesaEditar.BackColor = System.Drawing.Color.Cornsilk;
            CmDespesaEditar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDespesaEditar.Font = new System.Drawing.Font("Cascadia Mono", 12F);
            CmDespesaEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmDespesaEditar.Location = new System.Drawing.Point(1046, 25);
            CmDespesaEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDespesaEditar.Name = "CmDespesaEditar";
            CmDespesaEditar.Size = new System.Drawing.Size(122, 55);
            CmDespesaEditar.TabIndex = 8;
            CmDespesaEditar.Text = "Editar Despesa";
            CmDespesaEditar.UseVisualStyleBackColor = false;
            CmDespesaEditar.Click += CmDespesaEditar_Click;
            // 
            // CmDespesaTexto
            // 
            CmDespesaTexto.BackColor = System.Drawing.Color.Cornsilk;
            CmDespesaTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDespesaTexto.Location = new System.Drawing.Point(390, 47);
            CmDespesaTexto.MaxLength = 60;
            CmDespesaTexto.Multiline = true;
            CmDespesaTexto.Name = "CmDespesaTexto";
            CmDespesaTexto.Size = new System.Drawing.Size(311, 55);
            CmDespesaTexto.TabIndex = 7;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label25.Location = new System.Drawing.Point(328, 47);
            label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(37, 15);
            label25.TabIndex = 6;
            label25.Text = "Texto";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label24.Location = new System.Drawing.Point(328, 24);
            label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(35, 15);
            label24.TabIndex = 4;
            label24.Text = "Valor";
            // 
            // CmDespesaValor
            // 
            CmDespesaValor.BackColor = System.Drawing.Color.Cornsilk;
            CmDespesaValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDespesaValor.Location = new System.Drawing.Point(390, 21);
            CmDespesaValor.MaxLength = 20;
            CmDespesaValor.Name = "CmDespesaValor";
            CmDespesaValor.Size = new System.Drawing.Size(90, 21);
            CmDespesaValor.TabIndex = 5;
            CmDespesaValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmDespesaDentroFora
            // 
            CmDespesaDentroFora.BackColor = System.Drawing.Color.Cornsilk;
            CmDespesaDentroFora.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmDespesaDentroFora.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDespesaDentroFora.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDespesaDentroFora.FormattingEnabled = true;
            CmDespesaDentroFora.Location = new System.Drawing.Point(116, 47);
            CmDespesaDentroFora.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDespesaDentroFora.Name = "CmDespesaDentroFora";
            CmDespesaDentroFora.Size = new System.Drawing.Size(167, 23);
            CmDespesaDentroFora.TabIndex = 3;
            CmDespesaDentroFora.TabStop = false;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label21.Location = new System.Drawing.Point(14, 51);
            label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(89, 15);
            label21.TabIndex = 2;
            label21.Text = "Dentro ou Fora";
            // 
            // CmDespesaCodigo
            // 
            CmDespesaCodigo.BackColor = System.Drawing.Color.Cornsilk;
            CmDespesaCodigo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmDespesaCodigo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDespesaCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDespesaCodigo.FormattingEnabled = true;
            CmDespesaCodigo.Location = new System.Drawing.Point(116, 20);
            CmDespesaCodigo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDespesaCodigo.Name = "CmDespesaCodigo";
            CmDespesaCodigo.Size = new System.Drawing.Size(167, 23);
            CmDespesaCodigo.TabIndex = 1;
            CmDespesaCodigo.TabStop = false;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label15.Location = new System.Drawing.Point(14, 24);
            label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(56, 15);
            label15.TabIndex = 0;
            label15.Text = "Despesa";
            // 
            // CmDespesas
            // 
            CmDespesas.AllowUserToAddRows = false;
            CmDespesas.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            CmDespesas.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            CmDespesas.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            CmDespesas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CmDespesas.Location = new System.Drawing.Point(0, 128);
            CmDespesas.Name = "CmDespesas";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            CmDespesas.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            CmDespesas.RowHeadersVisible = false;
            CmDespesas.RowHeadersWidth = 62;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmDespesas.RowsDefaultCellStyle = dataGridViewCellStyle3;
            CmDespesas.RowTemplate.DefaultCellStyle.Format = "N2";
            CmDespesas.RowTemplate.DefaultCellStyle.NullValue = null;
            CmDespesas.Size = new System.Drawing.Size(1175, 283);
            CmDespesas.StandardTab = true;
            CmDespesas.TabIndex = 48;
            CmDespesas.TabStop = false;
            CmDespesas.DataError += CmTabela_DataError;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(label18);
            tabPage2.Controls.Add(CmDeducaoValor);
            tabPage2.Controls.Add(CmDeducaoAliquota);
            tabPage2.Controls.Add(CmDeducaoBase);
            tabPage2.Controls.Add(label32);
            tabPage2.Controls.Add(label28);
            tabPage2.Controls.Add(CmDeducaoTipoReceita);
            tabPage2.Controls.Add(label30);
            tabPage2.Controls.Add(CmDeducaoEditar);
            tabPage2.Controls.Add(CmDeducaoBaseCaption);
            tabPage2.Controls.Add(CmDeducaoOperacao);
            tabPage2.Controls.Add(CmO);
            tabPage2.Controls.Add(CmDeducaoCodigo);
            tabPage2.Controls.Add(label31);
            tabPage2.Controls.Add(CmDeducoes);
            tabPage2.Location = new System.Drawing.Point(4, 30);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(1178, 412);
            tabPage2.TabIndex = 2;
            tabPage2.Text = "Deduções";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label18.Location = new System.Drawing.Point(919, 125);
            label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(246, 15);
            label18.TabIndex = 15;
            label18.Text = "(Deduções com valor zero serão ignoradas)";
            // 
            // CmDeducaoValor
            // 
            CmDeducaoValor.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoValor.Location = new System.Drawing.Point(505, 105);
            CmDeducaoValor.MaxLength = 20;
            CmDeducaoValor.Name = "CmDeducaoValor";
            CmDeducaoValor.Size = new System.Drawing.Size(90, 21);
            CmDeducaoValor.TabIndex = 11;
            CmDeducaoValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDeducaoValor.Enter += CmDeducaoValor_Enter;
            // 
            // CmDeducaoAliquota
            // 
            CmDeducaoAliquota.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoAliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoAliquota.Location = new System.Drawing.Point(561, 67);
            CmDeducaoAliquota.MaxLength = 20;
            CmDeducaoAliquota.Name = "CmDeducaoAliquota";
            CmDeducaoAliquota.Size = new System.Drawing.Size(34, 21);
            CmDeducaoAliquota.TabIndex = 9;
            CmDeducaoAliquota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmDeducaoBase
            // 
            CmDeducaoBase.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoBase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoBase.Location = new System.Drawing.Point(505, 29);
            CmDeducaoBase.MaxLength = 20;
            CmDeducaoBase.Name = "CmDeducaoBase";
            CmDeducaoBase.Size = new System.Drawing.Size(90, 21);
            CmDeducaoBase.TabIndex = 7;
            CmDeducaoBase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label32.Location = new System.Drawing.Point(396, 108);
            label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(35, 15);
            label32.TabIndex = 10;
            label32.Text = "Valor";
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label28.Location = new System.Drawing.Point(396, 70);
            label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(51, 15);
            label28.TabIndex = 8;
            label28.Text = "Alíquota";
            // 
            // CmDeducaoTipoReceita
            // 
            CmDeducaoTipoReceita.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoTipoReceita.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmDeducaoTipoReceita.DropDownWidth = 400;
            CmDeducaoTipoReceita.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDeducaoTipoReceita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoTipoReceita.FormattingEnabled = true;
            CmDeducaoTipoReceita.Location = new System.Drawing.Point(80, 104);
            CmDeducaoTipoReceita.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDeducaoTipoReceita.Name = "CmDeducaoTipoReceita";
            CmDeducaoTipoReceita.Size = new System.Drawing.Size(231, 23);
            CmDeducaoTipoReceita.TabIndex = 5;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label30.Location = new System.Drawing.Point(6, 108);
            label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(49, 15);
            label30.TabIndex = 4;
            label30.Text = "Receita";
            // 
            // CmDeducaoEditar
            // 
            CmDeducaoEditar.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoEditar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDeducaoEditar.Font = new System.Drawing.Font("Cascadia Mono", 12F, System.Drawing.FontStyle.Bold);
            CmDeducaoEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmDeducaoEditar.Location = new System.Drawing.Point(1047, 28);
            CmDeducaoEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDeducaoEditar.Name = "CmDeducaoEditar";
            CmDeducaoEditar.Size = new System.Drawing.Size(122, 56);
            CmDeducaoEditar.TabIndex = 12;
            CmDeducaoEditar.Text = "Editar Dedução";
            CmDeducaoEditar.UseVisualStyleBackColor = false;
            CmDeducaoEditar.Click += CmDeducoesEditar_Click;
            // 
            // CmDeducaoBaseCaption
            // 
            CmDeducaoBaseCaption.AutoSize = true;
            CmDeducaoBaseCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoBaseCaption.Location = new System.Drawing.Point(396, 32);
            CmDeducaoBaseCaption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmDeducaoBaseCaption.Name = "CmDeducaoBaseCaption";
            CmDeducaoBaseCaption.Size = new System.Drawing.Size(96, 15);
            CmDeducaoBaseCaption.TabIndex = 6;
            CmDeducaoBaseCaption.Text = "Base de Cálculo";
            // 
            // CmDeducaoOperacao
            // 
            CmDeducaoOperacao.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoOperacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmDeducaoOperacao.DropDownWidth = 400;
            CmDeducaoOperacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDeducaoOperacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoOperacao.FormattingEnabled = true;
            CmDeducaoOperacao.Location = new System.Drawing.Point(80, 66);
            CmDeducaoOperacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDeducaoOperacao.Name = "CmDeducaoOperacao";
            CmDeducaoOperacao.Size = new System.Drawing.Size(231, 23);
            CmDeducaoOperacao.TabIndex = 3;
            // 
            // CmO
            // 
            CmO.AutoSize = true;
            CmO.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmO.Location = new System.Drawing.Point(6, 70);
            CmO.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmO.Name = "CmO";
            CmO.Size = new System.Drawing.Size(61, 15);
            CmO.TabIndex = 2;
            CmO.Text = "Operação";
            // 
            // CmDeducaoCodigo
            // 
            CmDeducaoCodigo.BackColor = System.Drawing.Color.Cornsilk;
            CmDeducaoCodigo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmDeducaoCodigo.DropDownWidth = 400;
            CmDeducaoCodigo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmDeducaoCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDeducaoCodigo.FormattingEnabled = true;
            CmDeducaoCodigo.Location = new System.Drawing.Point(80, 28);
            CmDeducaoCodigo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmDeducaoCodigo.Name = "CmDeducaoCodigo";
            CmDeducaoCodigo.Size = new System.Drawing.Size(231, 23);
            CmDeducaoCodigo.TabIndex = 1;
            CmDeducaoCodigo.TabStop = false;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label31.Location = new System.Drawing.Point(6, 32);
            label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(57, 15);
            label31.TabIndex = 0;
            label31.Text = "Dedução";
            // 
            // CmDeducoes
            // 
            CmDeducoes.AllowUserToAddRows = false;
            CmDeducoes.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            CmDeducoes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            CmDeducoes.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            CmDeducoes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CmDeducoes.Location = new System.Drawing.Point(3, 143);
            CmDeducoes.Name = "CmDeducoes";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            CmDeducoes.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            CmDeducoes.RowHeadersVisible = false;
            CmDeducoes.RowHeadersWidth = 62;
            CmDeducoes.RowTemplate.DefaultCellStyle.Format = "N2";
            CmDeducoes.RowTemplate.DefaultCellStyle.NullValue = null;
            CmDeducoes.Size = new System.Drawing.Size(1172, 268);
            CmDeducoes.StandardTab = true;
            CmDeducoes.TabIndex = 14;
            CmDeducoes.TabStop = false;
            CmDeducoes.DataError += CmTabela_DataError;
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(CmImpostosSync);
            tabPage3.Controls.Add(textBox1);
            tabPage3.Controls.Add(label7);
            tabPage3.Controls.Add(textBox2);
            tabPage3.Controls.Add(label12);
            tabPage3.Location = new System.Drawing.Point(4, 30);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new System.Windows.Forms.Padding(3);
            tabPage3.Size = new System.Drawing.Size(1178, 412);
            tabPage3.TabIndex = 3;
            tabPage3.Text = "Impostos";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // CmImpostosSync
            // 
            CmImpostosSync.AccessibleName = "Table";
            CmImpostosSync.AllowDraggingColumns = true;
            CmImpostosSync.AllowEditing = false;
            CmImpostosSync.AllowFiltering = true;
            CmImpostosSync.AllowResizingColumns = true;
            CmImpostosSync.AllowStandardTab = true;
            CmImpostosSync.AutoGenerateColumns = false;
            CmImpostosSync.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            CmImpostosSync.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmImpostosSync.HeaderRowHeight = 25;
            CmImpostosSync.Location = new System.Drawing.Point(4, 4);
            CmImpostosSync.Name = "CmImpostosSync";
            CmImpostosSync.PreviewRowHeight = 42;
            CmImpostosSync.RowHeaderWidth = 20D;
            CmImpostosSync.RowHeight = 20;
            CmImpostosSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            CmImpostosSync.Size = new System.Drawing.Size(1174, 409);
            CmImpostosSync.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            CmImpostosSync.TabIndex = 92;
            CmImpostosSync.Text = "Grid";
            // 
            // textBox1
            // 
            textBox1.Location = new System.Drawing.Point(326, 421);
            textBox1.MaxLength = 10;
            textBox1.Name = "textBox1";
            textBox1.Size = new System.Drawing.Size(97, 24);
            textBox1.TabIndex = 83;
            textBox1.TabStop = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            label7.Location = new System.Drawing.Point(233, 421);
            label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(63, 15);
            label7.TabIndex = 82;
            label7.Text = "Valor da Nota";
            // 
            // textBox2
            // 
            textBox2.Location = new System.Drawing.Point(86, 421);
            textBox2.MaxLength = 10;
            textBox2.Name = "textBox2";
            textBox2.Size = new System.Drawing.Size(120, 24);
            textBox2.TabIndex = 81;
            textBox2.TabStop = false;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            label12.Location = new System.Drawing.Point(8, 421);
            label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(29, 15);
            label12.TabIndex = 80;
            label12.Text = "Título";
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(panel2);
            tabPage4.Controls.Add(panel1);
            tabPage4.Controls.Add(panel3);
            tabPage4.Location = new System.Drawing.Point(4, 30);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new System.Windows.Forms.Padding(3);
            tabPage4.Size = new System.Drawing.Size(1178, 412);
            tabPage4.TabIndex = 4;
            tabPage4.Text = "Extras & Totais";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.LightYellow;
            panel2.Controls.Add(groupBox1);
            panel2.Controls.Add(CmProdutoCompostoNome);
            panel2.Controls.Add(CmBuscar);
            panel2.Controls.Add(label20);
            panel2.Controls.Add(CmQuantidadeComposta);
            panel2.Controls.Add(CmProdutoComposto);
            panel2.Controls.Add(label16);
            panel2.Controls.Add(label23);
            panel2.Location = new System.Drawing.Point(279, 3);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(259, 407);
            panel2.TabIndex = 111;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(CmOrigemComposicao);
            groupBox1.Controls.Add(CmOrigemEngenharia);
            groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            groupBox1.Location = new System.Drawing.Point(56, 66);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(147, 84);
            groupBox1.TabIndex = 130;
            groupBox1.TabStop = false;
            groupBox1.Text = "Origem";
            // 
            // CmOrigemComposicao
            // 
            CmOrigemComposicao.AutoSize = true;
            CmOrigemComposicao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmOrigemComposicao.Location = new System.Drawing.Point(22, 48);
            CmOrigemComposicao.Name = "CmOrigemComposicao";
            CmOrigemComposicao.Size = new System.Drawing.Size(93, 19);
            CmOrigemComposicao.TabIndex = 2;
            CmOrigemComposicao.Text = "Composição";
            CmOrigemComposicao.UseVisualStyleBackColor = true;
            // 
            // CmOrigemEngenharia
            // 
            CmOrigemEngenharia.AutoSize = true;
            CmOrigemEngenharia.Checked = true;
            CmOrigemEngenharia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmOrigemEngenharia.Location = new System.Drawing.Point(22, 26);
            CmOrigemEngenharia.Name = "CmOrigemEngenharia";
            CmOrigemEngenharia.Size = new System.Drawing.Size(88, 19);
            CmOrigemEngenharia.TabIndex = 1;
            CmOrigemEngenharia.TabStop = true;
            CmOrigemEngenharia.Text = "Engenharia";
            CmOrigemEngenharia.UseVisualStyleBackColor = true;
            // 
            // CmProdutoCompostoNome
            // 
            CmProdutoCompostoNome.AutoSize = true;
            CmProdutoCompostoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoCompostoNome.Location = new System.Drawing.Point(69, 217);
            CmProdutoCompostoNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmProdutoCompostoNome.Name = "CmProdutoCompostoNome";
            CmProdutoCompostoNome.Size = new System.Drawing.Size(41, 15);
            CmProdutoCompostoNome.TabIndex = 129;
            CmProdutoCompostoNome.Text = "Nome";
            // 
            // CmBuscar
            // 
            CmBuscar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmBuscar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmBuscar.Image = Properties.Resources.Importar2;
            CmBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmBuscar.Location = new System.Drawing.Point(65, 308);
            CmBuscar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmBuscar.Name = "CmBuscar";
            CmBuscar.Size = new System.Drawing.Size(116, 63);
            CmBuscar.TabIndex = 128;
            CmBuscar.TabStop = false;
            CmBuscar.Text = "&Buscar";
            CmBuscar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmBuscar.UseVisualStyleBackColor = false;
            CmBuscar.Click += CmBuscar_Click;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label20.Location = new System.Drawing.Point(74, 245);
            label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(71, 15);
            label20.TabIndex = 127;
            label20.Text = "Quantidade";
            // 
            // CmQuantidadeComposta
            // 
            CmQuantidadeComposta.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmQuantidadeComposta.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmQuantidadeComposta.Location = new System.Drawing.Point(69, 265);
            CmQuantidadeComposta.MaxLength = 20;
            CmQuantidadeComposta.Name = "CmQuantidadeComposta";
            CmQuantidadeComposta.Size = new System.Drawing.Size(133, 21);
            CmQuantidadeComposta.TabIndex = 126;
            CmQuantidadeComposta.TabStop = false;
            CmQuantidadeComposta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmQuantidadeComposta.Leave += CmQuantidadePComposta_Leave;
            // 
            // CmProdutoComposto
            // 
            CmProdutoComposto.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmProdutoComposto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoComposto.Location = new System.Drawing.Point(69, 193);
            CmProdutoComposto.MaxLength = 25;
            CmProdutoComposto.Name = "CmProdutoComposto";
            CmProdutoComposto.Size = new System.Drawing.Size(133, 21);
            CmProdutoComposto.TabIndex = 125;
            CmProdutoComposto.TabStop = false;
            CmProdutoComposto.KeyDown += CmProdutoComposto_KeyDown;
            CmProdutoComposto.Leave += CmProdutoComposto_Leave;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label16.Location = new System.Drawing.Point(76, 171);
            label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(80, 15);
            label16.TabIndex = 124;
            label16.Text = "Id do Produto";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label23.Location = new System.Drawing.Point(79, 25);
            label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(53, 15);
            label23.TabIndex = 123;
            label23.Text = "Fórmula";
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.LightYellow;
            panel1.Controls.Add(CmValorNota);
            panel1.Controls.Add(CmDescontos);
            panel1.Controls.Add(CmAcrescimos);
            panel1.Controls.Add(CmImpostoADebito);
            panel1.Controls.Add(CmImpostoACredito);
            panel1.Controls.Add(CmServico);
            panel1.Controls.Add(CmMercadoria);
            panel1.Controls.Add(CmISS);
            panel1.Controls.Add(CmST);
            panel1.Controls.Add(CmICMS);
            panel1.Controls.Add(CmIPI);
            panel1.Controls.Add(CmVolume);
            panel1.Controls.Add(CmPesoBruto);
            panel1.Controls.Add(label33);
            panel1.Controls.Add(label35);
            panel1.Controls.Add(label40);
            panel1.Controls.Add(label41);
            panel1.Controls.Add(label42);
            panel1.Controls.Add(label43);
            panel1.Controls.Add(label44);
            panel1.Controls.Add(CmPesoLiquido);
            panel1.Controls.Add(label26);
            panel1.Controls.Add(label27);
            panel1.Controls.Add(label34);
            panel1.Controls.Add(label36);
            panel1.Controls.Add(label37);
            panel1.Controls.Add(label38);
            panel1.Controls.Add(label39);
            panel1.Location = new System.Drawing.Point(1, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(274, 407);
            panel1.TabIndex = 110;
            // 
            // CmValorNota
            // 
            CmValorNota.AutoSize = true;
            CmValorNota.BackColor = System.Drawing.Color.White;
            CmValorNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmValorNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmValorNota.Location = new System.Drawing.Point(158, 357);
            CmValorNota.MinimumSize = new System.Drawing.Size(100, 0);
            CmValorNota.Name = "CmValorNota";
            CmValorNota.Size = new System.Drawing.Size(100, 17);
            CmValorNota.TabIndex = 126;
            CmValorNota.Text = "0,00";
            CmValorNota.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmDescontos
            // 
            CmDescontos.AutoSize = true;
            CmDescontos.BackColor = System.Drawing.Color.White;
            CmDescontos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmDescontos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontos.Location = new System.Drawing.Point(158, 331);
            CmDescontos.MinimumSize = new System.Drawing.Size(100, 0);
            CmDescontos.Name = "CmDescontos";
            CmDescontos.Size = new System.Drawing.Size(100, 17);
            CmDescontos.TabIndex = 125;
            CmDescontos.Text = "0,00";
            CmDescontos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmAcrescimos
            // 
            CmAcrescimos.AutoSize = true;
            CmAcrescimos.BackColor = System.Drawing.Color.White;
            CmAcrescimos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmAcrescimos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmAcrescimos.Location = new System.Drawing.Point(158, 305);
            CmAcrescimos.MinimumSize = new System.Drawing.Size(100, 0);
            CmAcrescimos.Name = "CmAcrescimos";
            CmAcrescimos.Size = new System.Drawing.Size(100, 17);
            CmAcrescimos.TabIndex = 124;
            CmAcrescimos.Text = "0,00";
            CmAcrescimos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmImpostoADebito
            // 
            CmImpostoADebito.AutoSize = true;
            CmImpostoADebito.BackColor = System.Drawing.Color.White;
            CmImpostoADebito.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmImpostoADebito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmImpostoADebito.Location = new System.Drawing.Point(158, 279);
            CmImpostoADebito.MinimumSize = new System.Drawing.Size(100, 0);
            CmImpostoADebito.Name = "CmImpostoADebito";
            CmImpostoADebito.Size = new System.Drawing.Size(100, 17);
            CmImpostoADebito.TabIndex = 123;
            CmImpostoADebito.Text = "0,00";
            CmImpostoADebito.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmImpostoACredito
            // 
            CmImpostoACredito.AutoSize = true;
            CmImpostoACredito.BackColor = System.Drawing.Color.White;
            CmImpostoACredito.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmImpostoACredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmImpostoACredito.Location = new System.Drawing.Point(158, 253);
            CmImpostoACredito.MinimumSize = new System.Drawing.Size(100, 0);
            CmImpostoACredito.Name = "CmImpostoACredito";
            CmImpostoACredito.Size = new System.Drawing.Size(100, 17);
            CmImpostoACredito.TabIndex = 122;
            CmImpostoACredito.Text = "0,00";
            CmImpostoACredito.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmServico
            // 
            CmServico.AutoSize = true;
            CmServico.BackColor = System.Drawing.Color.White;
            CmServico.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmServico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmServico.Location = new System.Drawing.Point(158, 227);
            CmServico.MinimumSize = new System.Drawing.Size(100, 0);
            CmServico.Name = "CmServico";
            CmServico.Size = new System.Drawing.Size(100, 17);
            CmServico.TabIndex = 121;
            CmServico.Text = "0,00";
            CmServico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmMercadoria
            // 
            CmMercadoria.AutoSize = true;
            CmMercadoria.BackColor = System.Drawing.Color.White;
            CmMercadoria.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmMercadoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMercadoria.Location = new System.Drawing.Point(158, 201);
            CmMercadoria.MinimumSize = new System.Drawing.Size(100, 0);
            CmMercadoria.Name = "CmMercadoria";
            CmMercadoria.Size = new System.Drawing.Size(100, 17);
            CmMercadoria.TabIndex = 120;
            CmMercadoria.Text = "0,00";
            CmMercadoria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmISS
            // 
            CmISS.AutoSize = true;
            CmISS.BackColor = System.Drawing.Color.White;
            CmISS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmISS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmISS.Location = new System.Drawing.Point(158, 175);
            CmISS.MinimumSize = new System.Drawing.Size(100, 0);
            CmISS.Name = "CmISS";
            CmISS.Size = new System.Drawing.Size(100, 17);
            CmISS.TabIndex = 119;
            CmISS.Text = "0,00";
            CmISS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmST
            // 
            CmST.AutoSize = true;
            CmST.BackColor = System.Drawing.Color.White;
            CmST.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmST.Location = new System.Drawing.Point(158, 149);
            CmST.MinimumSize = new System.Drawing.Size(100, 0);
            CmST.Name = "CmST";
            CmST.Size = new System.Drawing.Size(100, 17);
            CmST.TabIndex = 118;
            CmST.Text = "0,00";
            CmST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmICMS
            // 
            CmICMS.AutoSize = true;
            CmICMS.BackColor = System.Drawing.Color.White;
            CmICMS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmICMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmICMS.Location = new System.Drawing.Point(158, 123);
            CmICMS.MinimumSize = new System.Drawing.Size(100, 0);
            CmICMS.Name = "CmICMS";
            CmICMS.Size = new System.Drawing.Size(100, 17);
            CmICMS.TabIndex = 117;
            CmICMS.Text = "0,00";
            CmICMS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmIPI
            // 
            CmIPI.AutoSize = true;
            CmIPI.BackColor = System.Drawing.Color.White;
            CmIPI.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmIPI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmIPI.Location = new System.Drawing.Point(158, 97);
            CmIPI.MinimumSize = new System.Drawing.Size(100, 0);
            CmIPI.Name = "CmIPI";
            CmIPI.Size = new System.Drawing.Size(100, 17);
            CmIPI.TabIndex = 116;
            CmIPI.Text = "0,00";
            CmIPI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmVolume
            // 
            CmVolume.AutoSize = true;
            CmVolume.BackColor = System.Drawing.Color.White;
            CmVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmVolume.Location = new System.Drawing.Point(158, 71);
            CmVolume.MinimumSize = new System.Drawing.Size(100, 0);
            CmVolume.Name = "CmVolume";
            CmVolume.Size = new System.Drawing.Size(100, 17);
            CmVolume.TabIndex = 115;
            CmVolume.Text = "0,00";
            CmVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmPesoBruto
            // 
            CmPesoBruto.AutoSize = true;
            CmPesoBruto.BackColor = System.Drawing.Color.White;
            CmPesoBruto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmPesoBruto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPesoBruto.Location = new System.Drawing.Point(158, 45);
            CmPesoBruto.MinimumSize = new System.Drawing.Size(100, 0);
            CmPesoBruto.Name = "CmPesoBruto";
            CmPesoBruto.Size = new System.Drawing.Size(100, 17);
            CmPesoBruto.TabIndex = 114;
            CmPesoBruto.Text = "0,00";
            CmPesoBruto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label33.Location = new System.Drawing.Point(20, 331);
            label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(65, 15);
            label33.TabIndex = 112;
            label33.Text = "Descontos";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label35.Location = new System.Drawing.Point(20, 279);
            label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(100, 15);
            label35.TabIndex = 110;
            label35.Text = "Imposto a Débito";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label40.Location = new System.Drawing.Point(20, 357);
            label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(81, 15);
            label40.TabIndex = 113;
            label40.Text = "Valor da Nota";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label41.Location = new System.Drawing.Point(20, 305);
            label41.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(70, 15);
            label41.TabIndex = 111;
            label41.Text = "Acréscimos";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label42.Location = new System.Drawing.Point(20, 201);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(70, 15);
            label42.TabIndex = 107;
            label42.Text = "Mercadoria";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label43.Location = new System.Drawing.Point(20, 227);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(47, 15);
            label43.TabIndex = 108;
            label43.Text = "Serviço";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label44.Location = new System.Drawing.Point(20, 253);
            label44.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(103, 15);
            label44.TabIndex = 109;
            label44.Text = "Imposto a Crédito";
            // 
            // CmPesoLiquido
            // 
            CmPesoLiquido.AutoSize = true;
            CmPesoLiquido.BackColor = System.Drawing.Color.White;
            CmPesoLiquido.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            CmPesoLiquido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPesoLiquido.Location = new System.Drawing.Point(158, 19);
            CmPesoLiquido.MinimumSize = new System.Drawing.Size(100, 0);
            CmPesoLiquido.Name = "CmPesoLiquido";
            CmPesoLiquido.Size = new System.Drawing.Size(100, 17);
            CmPesoLiquido.TabIndex = 106;
            CmPesoLiquido.Text = "0,00";
            CmPesoLiquido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label26.Location = new System.Drawing.Point(20, 149);
            label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(22, 15);
            label26.TabIndex = 104;
            label26.Text = "ST";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label27.Location = new System.Drawing.Point(20, 97);
            label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(21, 15);
            label27.TabIndex = 102;
            label27.Text = "IPI";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label34.Location = new System.Drawing.Point(20, 175);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(26, 15);
            label34.TabIndex = 105;
            label34.Text = "ISS";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label36.Location = new System.Drawing.Point(20, 123);
            label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(37, 15);
            label36.TabIndex = 103;
            label36.Text = "ICMS";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label37.Location = new System.Drawing.Point(20, 19);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(97, 15);
            label37.TabIndex = 99;
            label37.Text = "Peso Líquido Kg";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label38.Location = new System.Drawing.Point(20, 45);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(88, 15);
            label38.TabIndex = 100;
            label38.Text = "Peso Bruto Kgl";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label39.Location = new System.Drawing.Point(20, 71);
            label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(70, 15);
            label39.TabIndex = 101;
            label39.Text = "Volume m3";
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.Color.LightYellow;
            panel3.Controls.Add(label13);
            panel3.Controls.Add(label11);
            panel3.Controls.Add(label29);
            panel3.Controls.Add(label22);
            panel3.Controls.Add(CmDescontoPercGeral);
            panel3.Controls.Add(CmDescontoValorGeral);
            panel3.Location = new System.Drawing.Point(544, 3);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(630, 407);
            panel3.TabIndex = 120;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            label13.Location = new System.Drawing.Point(77, 73);
            label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(334, 18);
            label13.TabIndex = 117;
            label13.Text = "Desconto em % a ser aplicado em todos os itens";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            label11.Location = new System.Drawing.Point(77, 162);
            label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(360, 18);
            label11.TabIndex = 116;
            label11.Text = "Desconto em valor a ser rateado entre todos os itens";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            label29.Location = new System.Drawing.Point(77, 88);
            label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(236, 18);
            label29.TabIndex = 112;
            label29.Text = "além do informado individualmente";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            label22.Location = new System.Drawing.Point(77, 181);
            label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(236, 18);
            label22.TabIndex = 114;
            label22.Text = "além do informado individualmente";
            // 
            // CmDescontoPercGeral
            // 
            CmDescontoPercGeral.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmDescontoPercGeral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoPercGeral.Location = new System.Drawing.Point(455, 73);
            CmDescontoPercGeral.MaxLength = 20;
            CmDescontoPercGeral.Name = "CmDescontoPercGeral";
            CmDescontoPercGeral.Size = new System.Drawing.Size(97, 21);
            CmDescontoPercGeral.TabIndex = 113;
            CmDescontoPercGeral.TabStop = false;
            CmDescontoPercGeral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescontoPercGeral.Leave += CmDescontoPercGeral_Leave;
            // 
            // CmDescontoValorGeral
            // 
            CmDescontoValorGeral.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            CmDescontoValorGeral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoValorGeral.Location = new System.Drawing.Point(455, 162);
            CmDescontoValorGeral.MaxLength = 20;
            CmDescontoValorGeral.Name = "CmDescontoValorGeral";
            CmDescontoValorGeral.Size = new System.Drawing.Size(97, 21);
            CmDescontoValorGeral.TabIndex = 115;
            CmDescontoValorGeral.TabStop = false;
            CmDescontoValorGeral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescontoValorGeral.Leave += CmDescontoValorGeral_Leave;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(cmSeriesProdutos);
            tabPage1.Controls.Add(cmLotes);
            tabPage1.Location = new System.Drawing.Point(4, 30);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(1178, 412);
            tabPage1.TabIndex = 5;
            tabPage1.Text = "Lotes & Séries";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmSeriesProdutos
            // 
            cmSeriesProdutos.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmSeriesProdutos.FullRowSelect = true;
            cmSeriesProdutos.GridLines = true;
            cmSeriesProdutos.Location = new System.Drawing.Point(592, 7);
            cmSeriesProdutos.Name = "cmSeriesProdutos";
            cmSeriesProdutos.Size = new System.Drawing.Size(583, 402);
            cmSeriesProdutos.TabIndex = 90;
            cmSeriesProdutos.TabStop = false;
            cmSeriesProdutos.UseCompatibleStateImageBehavior = false;
            cmSeriesProdutos.View = System.Windows.Forms.View.Details;
            // 
            // cmLotes
            // 
            cmLotes.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmLotes.FullRowSelect = true;
            cmLotes.GridLines = true;
            cmLotes.Location = new System.Drawing.Point(4, 7);
            cmLotes.Name = "cmLotes";
            cmLotes.Size = new System.Drawing.Size(586, 402);
            cmLotes.TabIndex = 89;
            cmLotes.TabStop = false;
            cmLotes.UseCompatibleStateImageBehavior = false;
            cmLotes.View = System.Windows.Forms.View.Details;
            // 
            // CmVoltar
            // 
            CmVoltar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmVoltar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmVoltar.Image = Properties.Resources.Voltar;
            CmVoltar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmVoltar.Location = new System.Drawing.Point(3, 143);
            CmVoltar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmVoltar.Name = "CmVoltar";
            CmVoltar.Size = new System.Drawing.Size(126, 68);
            CmVoltar.TabIndex = 26;
            CmVoltar.TabStop = false;
            CmVoltar.Text = "F12 \r\nVoltar";
            CmVoltar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmVoltar.UseVisualStyleBackColor = false;
            CmVoltar.Click += CmVoltar_Click;
            // 
            // CmAvancar
            // 
            CmAvancar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmAvancar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmAvancar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmAvancar.Image = Properties.Resources.Avancar;
            CmAvancar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmAvancar.Location = new System.Drawing.Point(989, 146);
            CmAvancar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmAvancar.Name = "CmAvancar";
            CmAvancar.Size = new System.Drawing.Size(186, 68);
            CmAvancar.TabIndex = 29;
            CmAvancar.Text = "F11 Encerrar\r\nEntrada de Itens";
            CmAvancar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmAvancar.UseVisualStyleBackColor = false;
            CmAvancar.Click += CmAvancar_Click;
            // 
            // CmCalcular
            // 
            CmCalcular.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmCalcular.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmCalcular.Image = Properties.Resources.Somatorio;
            CmCalcular.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmCalcular.Location = new System.Drawing.Point(131, 143);
            CmCalcular.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCalcular.Name = "CmCalcular";
            CmCalcular.Size = new System.Drawing.Size(173, 68);
            CmCalcular.TabIndex = 27;
            CmCalcular.TabStop = false;
            CmCalcular.Text = "&Cálculo\r\nParcial";
            CmCalcular.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmCalcular.UseVisualStyleBackColor = false;
            CmCalcular.Click += CmCalcular_Click;
            // 
            // CmTexto
            // 
            CmTexto.BackColor = System.Drawing.Color.Cornsilk;
            CmTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTexto.Location = new System.Drawing.Point(119, 85);
            CmTexto.MaxLength = 180;
            CmTexto.Multiline = true;
            CmTexto.Name = "CmTexto";
            CmTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            CmTexto.Size = new System.Drawing.Size(478, 50);
            CmTexto.TabIndex = 20;
            CmTexto.TabStop = false;
            CmTexto.Leave += CmTexto_Leave;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label17.Location = new System.Drawing.Point(77, 87);
            label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(37, 15);
            label17.TabIndex = 19;
            label17.Text = "Texto";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label14.Location = new System.Drawing.Point(50, 38);
            label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(64, 15);
            label14.TabIndex = 15;
            label14.Text = "CFOP (F1)";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label10.Location = new System.Drawing.Point(853, 119);
            label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(35, 15);
            label10.TabIndex = 21;
            label10.Text = "Valor";
            // 
            // CmValor
            // 
            CmValor.BackColor = System.Drawing.Color.Cornsilk;
            CmValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmValor.Location = new System.Drawing.Point(890, 116);
            CmValor.MaxLength = 20;
            CmValor.Name = "CmValor";
            CmValor.Size = new System.Drawing.Size(99, 21);
            CmValor.TabIndex = 22;
            CmValor.TabStop = false;
            CmValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmProdutoNome
            // 
            CmProdutoNome.BackColor = System.Drawing.Color.Cornsilk;
            CmProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoNome.Location = new System.Drawing.Point(266, 12);
            CmProdutoNome.MaxLength = 120;
            CmProdutoNome.Name = "CmProdutoNome";
            CmProdutoNome.Size = new System.Drawing.Size(331, 21);
            CmProdutoNome.TabIndex = 10;
            CmProdutoNome.TabStop = false;
            CmProdutoNome.Leave += CmProdutoNome_Leave;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label6.Location = new System.Drawing.Point(819, 67);
            label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(69, 15);
            label6.TabIndex = 17;
            label6.Text = "Desconto $";
            // 
            // CmDescontoValor
            // 
            CmDescontoValor.BackColor = System.Drawing.Color.Cornsilk;
            CmDescontoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoValor.Location = new System.Drawing.Point(890, 64);
            CmDescontoValor.MaxLength = 20;
            CmDescontoValor.Name = "CmDescontoValor";
            CmDescontoValor.Size = new System.Drawing.Size(99, 21);
            CmDescontoValor.TabIndex = 18;
            CmDescontoValor.TabStop = false;
            CmDescontoValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescontoValor.Leave += CmDescontoValor_Leave;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label5.Location = new System.Drawing.Point(815, 41);
            label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(73, 15);
            label5.TabIndex = 13;
            label5.Text = "Desconto %";
            // 
            // CmDescontoPerc
            // 
            CmDescontoPerc.BackColor = System.Drawing.Color.Cornsilk;
            CmDescontoPerc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoPerc.Location = new System.Drawing.Point(890, 38);
            CmDescontoPerc.MaxLength = 20;
            CmDescontoPerc.Name = "CmDescontoPerc";
            CmDescontoPerc.Size = new System.Drawing.Size(99, 21);
            CmDescontoPerc.TabIndex = 14;
            CmDescontoPerc.TabStop = false;
            CmDescontoPerc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescontoPerc.Leave += CmDescontoPerc_Leave;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label4.Location = new System.Drawing.Point(625, 122);
            label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(64, 15);
            label4.TabIndex = 11;
            label4.Text = "Disponível";
            // 
            // CmDisponibilidade
            // 
            CmDisponibilidade.BackColor = System.Drawing.Color.Cornsilk;
            CmDisponibilidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDisponibilidade.Location = new System.Drawing.Point(690, 116);
            CmDisponibilidade.MaxLength = 20;
            CmDisponibilidade.Name = "CmDisponibilidade";
            CmDisponibilidade.ReadOnly = true;
            CmDisponibilidade.Size = new System.Drawing.Size(99, 21);
            CmDisponibilidade.TabIndex = 12;
            CmDisponibilidade.TabStop = false;
            CmDisponibilidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmExcluir
            // 
            CmExcluir.BackColor = System.Drawing.Color.Cornsilk;
            CmExcluir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmExcluir.Location = new System.Drawing.Point(1011, 69);
            CmExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new System.Drawing.Size(165, 44);
            CmExcluir.TabIndex = 24;
            CmExcluir.TabStop = false;
            CmExcluir.Text = "Excluir Item";
            CmExcluir.UseVisualStyleBackColor = false;
            CmExcluir.Click += CmExcluir_Click;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label3.Location = new System.Drawing.Point(849, 15);
            label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(39, 15);
            label3.TabIndex = 7;
            label3.Text = "Preço";
            // 
            // CmVrUnitario
            // 
            CmVrUnitario.BackColor = System.Drawing.Color.Cornsilk;
            CmVrUnitario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmVrUnitario.Location = new System.Drawing.Point(890, 12);
            CmVrUnitario.MaxLength = 20;
            CmVrUnitario.Name = "CmVrUnitario";
            CmVrUnitario.Size = new System.Drawing.Size(99, 21);
            CmVrUnitario.TabIndex = 8;
            CmVrUnitario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmVrUnitario.Leave += CmVrUnitario_Leave;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label2.Location = new System.Drawing.Point(618, 15);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(71, 15);
            label2.TabIndex = 4;
            label2.Text = "Quantidade";
            // 
            // CmQuantidade
            // 
            CmQuantidade.BackColor = System.Drawing.Color.Cornsilk;
            CmQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmQuantidade.Location = new System.Drawing.Point(690, 12);
            CmQuantidade.MaxLength = 20;
            CmQuantidade.Name = "CmQuantidade";
            CmQuantidade.Size = new System.Drawing.Size(99, 21);
            CmQuantidade.TabIndex = 5;
            CmQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmQuantidade.Leave += CmQuantidade_Leave;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label1.Location = new System.Drawing.Point(64, 15);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(50, 15);
            label1.TabIndex = 2;
            label1.Text = "Produto";
            // 
            // CmProduto
            // 
            CmProduto.BackColor = System.Drawing.Color.Cornsilk;
            CmProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProduto.Location = new System.Drawing.Point(120, 12);
            CmProduto.MaxLength = 25;
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new System.Drawing.Size(140, 21);
            CmProduto.TabIndex = 3;
            CmProduto.KeyDown += CmProduto_KeyDown;
            CmProduto.Leave += CmProduto_Leave;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label9.Location = new System.Drawing.Point(5, 15);
            label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(31, 15);
            label9.TabIndex = 0;
            label9.Text = "Item";
            // 
            // CmItem
            // 
            CmItem.BackColor = System.Drawing.Color.Cornsilk;
            CmItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmItem.Location = new System.Drawing.Point(5, 35);
            CmItem.MaxLength = 12;
            CmItem.Name = "CmItem";
            CmItem.Size = new System.Drawing.Size(40, 21);
            CmItem.TabIndex = 1;
            CmItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmItem.Enter += CmItem_Enter;
            CmItem.Leave += CmItem_Leave;
            // 
            // CmEditar
            // 
            CmEditar.BackColor = System.Drawing.Color.Cornsilk;
            CmEditar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEditar.Location = new System.Drawing.Point(1011, 12);
            CmEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmEditar.Name = "CmEditar";
            CmEditar.Size = new System.Drawing.Size(165, 44);
            CmEditar.TabIndex = 23;
            CmEditar.Text = "Incluir Item";
            CmEditar.UseVisualStyleBackColor = false;
            CmEditar.Click += CmEditar_Click;
            CmEditar.Enter += CmEditar_Enter;
            // 
            // CmCFOP
            // 
            CmCFOP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmCFOP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmCFOP.BackColor = System.Drawing.Color.Cornsilk;
            CmCFOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCFOP.DropDownWidth = 600;
            CmCFOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCFOP.FormattingEnabled = true;
            CmCFOP.Location = new System.Drawing.Point(119, 35);
            CmCFOP.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCFOP.Name = "CmCFOP";
            CmCFOP.Size = new System.Drawing.Size(478, 23);
            CmCFOP.TabIndex = 16;
            CmCFOP.TabStop = false;
            // 
            // CmAjustar
            // 
            CmAjustar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmAjustar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            CmAjustar.Image = Properties.Resources.Avancar;
            CmAjustar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmAjustar.Location = new System.Drawing.Point(799, 146);
            CmAjustar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmAjustar.Name = "CmAjustar";
            CmAjustar.Size = new System.Drawing.Size(186, 68);
            CmAjustar.TabIndex = 28;
            CmAjustar.Text = "F10 Ajustar e \r\nEncerrar \r\nEntrada de Itens";
            CmAjustar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmAjustar.UseVisualStyleBackColor = false;
            CmAjustar.Click += CmAjustar_Click;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label45.Location = new System.Drawing.Point(635, 41);
            label45.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(54, 15);
            label45.TabIndex = 6;
            label45.Text = "Unidade";
            // 
            // CmUnidade
            // 
            CmUnidade.BackColor = System.Drawing.Color.Cornsilk;
            CmUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmUnidade.Location = new System.Drawing.Point(690, 38);
            CmUnidade.MaxLength = 20;
            CmUnidade.Name = "CmUnidade";
            CmUnidade.ReadOnly = true;
            CmUnidade.Size = new System.Drawing.Size(99, 21);
            CmUnidade.TabIndex = 6;
            CmUnidade.TabStop = false;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label46.Location = new System.Drawing.Point(611, 67);
            label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(78, 15);
            label46.TabIndex = 30;
            label46.Text = "Multiplicador";
            // 
            // TbMultiplicador
            // 
            TbMultiplicador.BackColor = System.Drawing.Color.Cornsilk;
            TbMultiplicador.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbMultiplicador.Location = new System.Drawing.Point(690, 64);
            TbMultiplicador.MaxLength = 20;
            TbMultiplicador.Name = "TbMultiplicador";
            TbMultiplicador.ReadOnly = true;
            TbMultiplicador.Size = new System.Drawing.Size(99, 21);
            TbMultiplicador.TabIndex = 31;
            TbMultiplicador.TabStop = false;
            TbMultiplicador.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label47.Location = new System.Drawing.Point(620, 95);
            label47.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(69, 15);
            label47.TabIndex = 32;
            label47.Text = "Quant Real";
            // 
            // TbQuantidadeReal
            // 
            TbQuantidadeReal.BackColor = System.Drawing.Color.Cornsilk;
            TbQuantidadeReal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbQuantidadeReal.Location = new System.Drawing.Point(690, 90);
            TbQuantidadeReal.MaxLength = 20;
            TbQuantidadeReal.Name = "TbQuantidadeReal";
            TbQuantidadeReal.ReadOnly = true;
            TbQuantidadeReal.Size = new System.Drawing.Size(99, 21);
            TbQuantidadeReal.TabIndex = 33;
            TbQuantidadeReal.TabStop = false;
            TbQuantidadeReal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CbCCT
            // 
            CbCCT.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCCT.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCCT.BackColor = System.Drawing.Color.Cornsilk;
            CbCCT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCCT.DropDownWidth = 600;
            CbCCT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CbCCT.FormattingEnabled = true;
            CbCCT.Location = new System.Drawing.Point(119, 60);
            CbCCT.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCCT.Name = "CbCCT";
            CbCCT.Size = new System.Drawing.Size(478, 23);
            CbCCT.TabIndex = 35;
            CbCCT.TabStop = false;
            CbCCT.KeyDown += CbCCT_KeyDown;
            CbCCT.Leave += CbCCT_Leave;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label8.Location = new System.Drawing.Point(84, 60);
            label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(30, 15);
            label8.TabIndex = 36;
            label8.Text = "CCT";
            // 
            // FmMVItens
            // 
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            ClientSize = new System.Drawing.Size(1195, 671);
            Controls.Add(label8);
            Controls.Add(CbCCT);
            Controls.Add(label47);
            Controls.Add(TbQuantidadeReal);
            Controls.Add(label46);
            Controls.Add(TbMultiplicador);
            Controls.Add(label45);
            Controls.Add(CmUnidade);
            Controls.Add(CmAjustar);
            Controls.Add(CmCFOP);
            Controls.Add(CmTexto);
            Controls.Add(label17);
            Controls.Add(label14);
            Controls.Add(label10);
            Controls.Add(CmValor);
            Controls.Add(CmProdutoNome);
            Controls.Add(label6);
            Controls.Add(CmDescontoValor);
            Controls.Add(label5);
            Controls.Add(CmDescontoPerc);
            Controls.Add(label4);
            Controls.Add(CmDisponibilidade);
            Controls.Add(CmExcluir);
            Controls.Add(label3);
            Controls.Add(CmVrUnitario);
            Controls.Add(label2);
            Controls.Add(CmQuantidade);
            Controls.Add(label1);
            Controls.Add(CmProduto);
            Controls.Add(label9);
            Controls.Add(CmItem);
            Controls.Add(CmEditar);
            Controls.Add(CmCalcular);
            Controls.Add(CmVoltar);
            Controls.Add(tabLancamento);
            Controls.Add(CmAvancar);
            Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Name = "FmMVItens";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Itens          [FmMVItens]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            tabLancamento.ResumeLayout(false);
            CmItens.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            CmDespesasDeducoes.ResumeLayout(false);
            CmDespesasDeducoes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmDespesas).EndInit();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmDeducoes).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmImpostosSync).EndInit();
            tabPage4.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tabPage1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
