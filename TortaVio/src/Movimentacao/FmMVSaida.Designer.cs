namespace TortaVio.Movimentacao
{
    public partial class FmMVSaida {
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.CmNumero = new System.Windows.Forms.TextBox();
            this.cmTip = new System.Windows.Forms.ToolTip(this.components);
            this.CmPedido = new System.Windows.Forms.TextBox();
            this.CmErro = new System.Windows.Forms.ErrorProvider(this.components);
            this.CmTab = new System.Windows.Forms.TabControl();
            this.CmAbaCabecalho = new System.Windows.Forms.TabPage();
            this.LbCCusto = new System.Windows.Forms.Label();
            this.TbCCusto = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.DtCompetencia = new System.Windows.Forms.DateTimePicker();
            this.CmItensSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label6 = new System.Windows.Forms.Label();
            this.CmAvancar = new System.Windows.Forms.Button();
            this.CmVoltar = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.CmEmitirBoleto = new System.Windows.Forms.CheckBox();
            this.CmEmitirNota = new System.Windows.Forms.CheckBox();
            this.CmDados = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CmTipoEmissao = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CmDataSaida = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.CmTipoNota = new System.Windows.Forms.ComboBox();
            this.CmAgente = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.CmDataEmissao = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.CmVendedores = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.CmNatureza = new System.Windows.Forms.ComboBox();
            this.CmAbaTotais = new System.Windows.Forms.TabPage();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.CmUsuario = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.CmDifal = new System.Windows.Forms.Label();
            this.CmFCP = new System.Windows.Forms.Label();
            this.CmCOFINS = new System.Windows.Forms.Label();
            this.CmPIS = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.CmFinanceiro = new System.Windows.Forms.ListView();
            this.LvDeducoes = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.CmValorNota = new System.Windows.Forms.Label();
            this.CmDescontos = new System.Windows.Forms.Label();
            this.CmAcrescimos = new System.Windows.Forms.Label();
            this.CmImpostoADebito = new System.Windows.Forms.Label();
            this.CmImpostoACredito = new System.Windows.Forms.Label();
            this.CmServico = new System.Windows.Forms.Label();
            this.CmMercadoria = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CmISS = new System.Windows.Forms.Label();
            this.CmST = new System.Windows.Forms.Label();
            this.CmICMS = new System.Windows.Forms.Label();
            this.CmIPI = new System.Windows.Forms.Label();
            this.CmVolume = new System.Windows.Forms.Label();
            this.CmPesoBruto = new System.Windows.Forms.Label();
            this.CmPesoLiquido = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.CmAbaComplementos = new System.Windows.Forms.TabPage();
            this.CmDinamica = new System.Windows.Forms.ListView();
            this.cmSeriesProdutos = new System.Windows.Forms.ListView();
            this.cmLotes = new System.Windows.Forms.ListView();
            this.TabAbaImpostos = new System.Windows.Forms.TabPage();
            this.CmImpostosSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.CmAbaMemoria = new System.Windows.Forms.TabPage();
            this.CkEmitirBoletoInicial = new System.Windows.Forms.CheckBox();
            this.CkEmitirNotaInicial = new System.Windows.Forms.CheckBox();
            this.CmCPGInicial = new System.Windows.Forms.ComboBox();
            this.CmSeriesInicial = new System.Windows.Forms.ComboBox();
            this.label32 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.CmVendedorInicial = new System.Windows.Forms.ComboBox();
            this.TbClienteInicialNome = new System.Windows.Forms.TextBox();
            this.TbClienteInicial = new System.Windows.Forms.TextBox();
            this.TbCCustoInicialNome = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.CmFilialInicial = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.CmOperacaoInicial = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.CmNaturezaInicial = new System.Windows.Forms.ComboBox();
            this.TbCCustoInicial = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.BtMemoria = new System.Windows.Forms.Button();
            this.TbUltimoPedido = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cmSituacaoNome = new System.Windows.Forms.Label();
            this.CmFilial = new System.Windows.Forms.ComboBox();
            this.CmSeries = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.CmId = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.CmOperacao = new System.Windows.Forms.ComboBox();
            this.CmFuncoes = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CmCopiada = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).BeginInit();
            this.CmTab.SuspendLayout();
            this.CmAbaCabecalho.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmItensSync)).BeginInit();
            this.panel3.SuspendLayout();
            this.CmAbaTotais.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.CmAbaComplementos.SuspendLayout();
            this.TabAbaImpostos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmImpostosSync)).BeginInit();
            this.CmAbaMemoria.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(684, 39);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = "Série";
            // 
            // CmNumero
            // 
            this.CmNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNumero.Location = new System.Drawing.Point(741, 65);
            this.CmNumero.MaxLength = 8;
            this.CmNumero.Name = "CmNumero";
            this.CmNumero.Size = new System.Drawing.Size(106, 21);
            this.CmNumero.TabIndex = 14;
            this.CmNumero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmNumero.Enter += new System.EventHandler(this.CmNumeracao_Enter);
            this.CmNumero.Leave += new System.EventHandler(this.CmNumeracao_Leave);
            // 
            // cmTip
            // 
            this.cmTip.IsBalloon = true;
            this.cmTip.ShowAlways = true;
            // 
            // CmPedido
            // 
            this.CmPedido.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedido.Location = new System.Drawing.Point(286, 8);
            this.CmPedido.MaxLength = 12;
            this.CmPedido.Name = "CmPedido";
            this.CmPedido.Size = new System.Drawing.Size(78, 21);
            this.CmPedido.TabIndex = 4;
            this.CmPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmPedido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmPedido_KeyDown);
            this.CmPedido.Leave += new System.EventHandler(this.CmPedido_Leave);
            // 
            // CmErro
            // 
            this.CmErro.ContainerControl = this;
            // 
            // CmTab
            // 
            this.CmTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.CmTab.Controls.Add(this.CmAbaCabecalho);
            this.CmTab.Controls.Add(this.CmAbaTotais);
            this.CmTab.Controls.Add(this.CmAbaComplementos);
            this.CmTab.Controls.Add(this.TabAbaImpostos);
            this.CmTab.Controls.Add(this.CmAbaMemoria);
            this.CmTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmTab.Location = new System.Drawing.Point(8, 108);
            this.CmTab.Name = "CmTab";
            this.CmTab.SelectedIndex = 0;
            this.CmTab.Size = new System.Drawing.Size(1178, 559);
            this.CmTab.TabIndex = 16;
            this.CmTab.TabStop = false;
            // 
            // CmAbaCabecalho
            // 
            this.CmAbaCabecalho.AutoScrollMargin = new System.Drawing.Size(0, 240);
            this.CmAbaCabecalho.Controls.Add(this.LbCCusto);
            this.CmAbaCabecalho.Controls.Add(this.TbCCusto);
            this.CmAbaCabecalho.Controls.Add(this.label28);
            this.CmAbaCabecalho.Controls.Add(this.DtCompetencia);
            this.CmAbaCabecalho.Controls.Add(this.CmItensSync);
            this.CmAbaCabecalho.Controls.Add(this.label6);
            this.CmAbaCabecalho.Controls.Add(this.CmAvancar);
            this.CmAbaCabecalho.Controls.Add(this.CmVoltar);
            this.CmAbaCabecalho.Controls.Add(this.panel3);
            this.CmAbaCabecalho.Controls.Add(this.CmDados);
            this.CmAbaCabecalho.Controls.Add(this.label4);
            this.CmAbaCabecalho.Controls.Add(this.CmTipoEmissao);
            this.CmAbaCabecalho.Controls.Add(this.label3);
            this.CmAbaCabecalho.Controls.Add(this.CmDataSaida);
            this.CmAbaCabecalho.Controls.Add(this.label10);
            this.CmAbaCabecalho.Controls.Add(this.CmTipoNota);
            this.CmAbaCabecalho.Controls.Add(this.CmAgente);
            this.CmAbaCabecalho.Controls.Add(this.label11);
            this.CmAbaCabecalho.Controls.Add(this.label30);
            this.CmAbaCabecalho.Controls.Add(this.CmDataEmissao);
            this.CmAbaCabecalho.Controls.Add(this.label15);
            this.CmAbaCabecalho.Controls.Add(this.CmVendedores);
            this.CmAbaCabecalho.Controls.Add(this.label14);
            this.CmAbaCabecalho.Controls.Add(this.CmNatureza);
            this.CmAbaCabecalho.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmAbaCabecalho.Location = new System.Drawing.Point(4, 28);
            this.CmAbaCabecalho.Name = "CmAbaCabecalho";
            this.CmAbaCabecalho.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaCabecalho.Size = new System.Drawing.Size(1170, 527);
            this.CmAbaCabecalho.TabIndex = 0;
            this.CmAbaCabecalho.Text = "Cabeçalho";
            this.CmAbaCabecalho.UseVisualStyleBackColor = true;
            // 
            // LbCCusto
            // 
            this.LbCCusto.AutoSize = true;
            this.LbCCusto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LbCCusto.Location = new System.Drawing.Point(799, 176);
            this.LbCCusto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LbCCusto.Name = "LbCCusto";
            this.LbCCusto.Size = new System.Drawing.Size(66, 15);
            this.LbCCusto.TabIndex = 19;
            this.LbCCusto.Text = "C de Custo";
            // 
            // TbCCusto
            // 
            this.TbCCusto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCCusto.Location = new System.Drawing.Point(687, 173);
            this.TbCCusto.MaxLength = 16;
            this.TbCCusto.Name = "TbCCusto";
            this.TbCCusto.Size = new System.Drawing.Size(105, 21);
            this.TbCCusto.TabIndex = 19;
            this.TbCCusto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCCusto_KeyDown);
            this.TbCCusto.Leave += new System.EventHandler(this.TbCCusto_Leave);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label28.Location = new System.Drawing.Point(286, 153);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(126, 15);
            this.label28.TabIndex = 6;
            this.label28.Text = "Data de Competência";
            // 
            // DtCompetencia
            // 
            this.DtCompetencia.CustomFormat = "";
            this.DtCompetencia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DtCompetencia.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtCompetencia.Location = new System.Drawing.Point(425, 150);
            this.DtCompetencia.Name = "DtCompetencia";
            this.DtCompetencia.Size = new System.Drawing.Size(106, 21);
            this.DtCompetencia.TabIndex = 7;
            this.DtCompetencia.Leave += new System.EventHandler(this.DtCompetencia_Leave);
            // 
            // CmItensSync
            // 
            this.CmItensSync.AccessibleName = "Table";
            this.CmItensSync.AllowDraggingColumns = true;
            this.CmItensSync.AllowEditing = false;
            this.CmItensSync.AllowFiltering = true;
            this.CmItensSync.AllowResizingColumns = true;
            this.CmItensSync.AllowStandardTab = true;
            this.CmItensSync.AutoGenerateColumns = false;
            this.CmItensSync.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.CmItensSync.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmItensSync.HeaderRowHeight = 25;
            this.CmItensSync.Location = new System.Drawing.Point(3, 206);
            this.CmItensSync.Name = "CmItensSync";
            this.CmItensSync.RowHeaderWidth = 20D;
            this.CmItensSync.RowHeight = 20;
            this.CmItensSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.CmItensSync.Size = new System.Drawing.Size(1160, 316);
            this.CmItensSync.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.CmItensSync.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmItensSync.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmItensSync.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmItensSync.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmItensSync.TabIndex = 91;
            this.CmItensSync.Text = "Grid";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new System.Drawing.Point(614, 176);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 15);
            this.label6.TabIndex = 18;
            this.label6.Text = "C de Custo";
            // 
            // CmAvancar
            // 
            this.CmAvancar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CmAvancar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmAvancar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.CmAvancar.Image = global::TortaVio.Properties.Resources.Avancar;
            this.CmAvancar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmAvancar.Location = new System.Drawing.Point(1025, 37);
            this.CmAvancar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmAvancar.Name = "CmAvancar";
            this.CmAvancar.Size = new System.Drawing.Size(130, 59);
            this.CmAvancar.TabIndex = 80;
            this.CmAvancar.Text = "F11\r\nAvançar";
            this.CmAvancar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmAvancar.UseVisualStyleBackColor = false;
            this.CmAvancar.Click += new System.EventHandler(this.CmGravar_Click);
            // 
            // CmVoltar
            // 
            this.CmVoltar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CmVoltar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmVoltar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.CmVoltar.Image = global::TortaVio.Properties.Resources.Sair;
            this.CmVoltar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmVoltar.Location = new System.Drawing.Point(1025, 102);
            this.CmVoltar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmVoltar.Name = "CmVoltar";
            this.CmVoltar.Size = new System.Drawing.Size(130, 59);
            this.CmVoltar.TabIndex = 90;
            this.CmVoltar.TabStop = false;
            this.CmVoltar.Text = "F12\r\n&Sair";
            this.CmVoltar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmVoltar.UseVisualStyleBackColor = false;
            this.CmVoltar.Click += new System.EventHandler(this.CmSair_Click);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.panel3.Controls.Add(this.CmEmitirBoleto);
            this.panel3.Controls.Add(this.CmEmitirNota);
            this.panel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.panel3.Location = new System.Drawing.Point(10, 132);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(151, 54);
            this.panel3.TabIndex = 3;
            // 
            // CmEmitirBoleto
            // 
            this.CmEmitirBoleto.AutoSize = true;
            this.CmEmitirBoleto.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmEmitirBoleto.Location = new System.Drawing.Point(5, 29);
            this.CmEmitirBoleto.Name = "CmEmitirBoleto";
            this.CmEmitirBoleto.Size = new System.Drawing.Size(103, 19);
            this.CmEmitirBoleto.TabIndex = 1;
            this.CmEmitirBoleto.TabStop = false;
            this.CmEmitirBoleto.Text = "Emitir Boleto?";
            this.CmEmitirBoleto.UseVisualStyleBackColor = true;
            // 
            // CmEmitirNota
            // 
            this.CmEmitirNota.AutoSize = true;
            this.CmEmitirNota.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmEmitirNota.Location = new System.Drawing.Point(5, 7);
            this.CmEmitirNota.Name = "CmEmitirNota";
            this.CmEmitirNota.Size = new System.Drawing.Size(100, 19);
            this.CmEmitirNota.TabIndex = 0;
            this.CmEmitirNota.TabStop = false;
            this.CmEmitirNota.Text = "Emitir Nota?  ";
            this.CmEmitirNota.UseVisualStyleBackColor = true;
            // 
            // CmDados
            // 
            this.CmDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDados.Location = new System.Drawing.Point(10, 44);
            this.CmDados.MaxLength = 2000;
            this.CmDados.Multiline = true;
            this.CmDados.Name = "CmDados";
            this.CmDados.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmDados.Size = new System.Drawing.Size(520, 75);
            this.CmDados.TabIndex = 2;
            this.CmDados.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(581, 143);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 15);
            this.label4.TabIndex = 16;
            this.label4.Text = "Tipo de Emissão";
            // 
            // CmTipoEmissao
            // 
            this.CmTipoEmissao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoEmissao.DisplayMember = "None";
            this.CmTipoEmissao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoEmissao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoEmissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTipoEmissao.FormattingEnabled = true;
            this.CmTipoEmissao.Location = new System.Drawing.Point(687, 139);
            this.CmTipoEmissao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmTipoEmissao.Name = "CmTipoEmissao";
            this.CmTipoEmissao.Size = new System.Drawing.Size(282, 23);
            this.CmTipoEmissao.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(286, 176);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(85, 15);
            this.label3.TabIndex = 8;
            this.label3.Text = "Data de Saída";
            // 
            // CmDataSaida
            // 
            this.CmDataSaida.CustomFormat = "dd/MM/yyyy HH:mm";
            this.CmDataSaida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDataSaida.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.CmDataSaida.Location = new System.Drawing.Point(377, 173);
            this.CmDataSaida.Name = "CmDataSaida";
            this.CmDataSaida.ShowCheckBox = true;
            this.CmDataSaida.Size = new System.Drawing.Size(154, 21);
            this.CmDataSaida.TabIndex = 9;
            this.CmDataSaida.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label10.Location = new System.Drawing.Point(598, 109);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 15);
            this.label10.TabIndex = 14;
            this.label10.Text = "Tipo da Nota";
            // 
            // CmTipoNota
            // 
            this.CmTipoNota.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoNota.DisplayMember = "None";
            this.CmTipoNota.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoNota.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTipoNota.FormattingEnabled = true;
            this.CmTipoNota.Location = new System.Drawing.Point(687, 106);
            this.CmTipoNota.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmTipoNota.Name = "CmTipoNota";
            this.CmTipoNota.Size = new System.Drawing.Size(282, 23);
            this.CmTipoNota.TabIndex = 15;
            // 
            // CmAgente
            // 
            this.CmAgente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAgente.Location = new System.Drawing.Point(67, 16);
            this.CmAgente.MaxLength = 16;
            this.CmAgente.Name = "CmAgente";
            this.CmAgente.Size = new System.Drawing.Size(91, 21);
            this.CmAgente.TabIndex = 1;
            this.CmAgente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmAgente_KeyDown);
            this.CmAgente.Leave += new System.EventHandler(this.CmAgente_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label11.Location = new System.Drawing.Point(10, 19);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(45, 15);
            this.label11.TabIndex = 0;
            this.label11.Text = "Cliente";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label30.Location = new System.Drawing.Point(286, 130);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(101, 15);
            this.label30.TabIndex = 4;
            this.label30.Text = "Data de Emissão";
            // 
            // CmDataEmissao
            // 
            this.CmDataEmissao.CustomFormat = "";
            this.CmDataEmissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDataEmissao.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmDataEmissao.Location = new System.Drawing.Point(425, 127);
            this.CmDataEmissao.Name = "CmDataEmissao";
            this.CmDataEmissao.Size = new System.Drawing.Size(106, 21);
            this.CmDataEmissao.TabIndex = 5;
            this.CmDataEmissao.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            this.CmDataEmissao.Leave += new System.EventHandler(this.CmEmissao_Leave);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label15.Location = new System.Drawing.Point(622, 41);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(60, 15);
            this.label15.TabIndex = 10;
            this.label15.Text = "Vendedor";
            // 
            // CmVendedores
            // 
            this.CmVendedores.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmVendedores.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmVendedores.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmVendedores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmVendedores.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmVendedores.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmVendedores.FormattingEnabled = true;
            this.CmVendedores.Location = new System.Drawing.Point(687, 37);
            this.CmVendedores.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmVendedores.Name = "CmVendedores";
            this.CmVendedores.Size = new System.Drawing.Size(282, 23);
            this.CmVendedores.TabIndex = 11;
            this.CmVendedores.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmVendedor_KeyDown);
            this.CmVendedores.Leave += new System.EventHandler(this.cmVendedor_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label14.Location = new System.Drawing.Point(622, 75);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(57, 15);
            this.label14.TabIndex = 12;
            this.label14.Text = "Natureza";
            // 
            // CmNatureza
            // 
            this.CmNatureza.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmNatureza.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmNatureza.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmNatureza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmNatureza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmNatureza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNatureza.FormattingEnabled = true;
            this.CmNatureza.Location = new System.Drawing.Point(687, 71);
            this.CmNatureza.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmNatureza.Name = "CmNatureza";
            this.CmNatureza.Size = new System.Drawing.Size(282, 23);
            this.CmNatureza.TabIndex = 13;
            this.CmNatureza.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmNatureza_KeyDown);
            this.CmNatureza.Leave += new System.EventHandler(this.cmNatureza_Leave);
            // 
            // CmAbaTotais
            // 
            this.CmAbaTotais.Controls.Add(this.textBox1);
            this.CmAbaTotais.Controls.Add(this.panel4);
            this.CmAbaTotais.Controls.Add(this.CmFinanceiro);
            this.CmAbaTotais.Controls.Add(this.LvDeducoes);
            this.CmAbaTotais.Controls.Add(this.panel2);
            this.CmAbaTotais.Controls.Add(this.panel1);
            this.CmAbaTotais.Location = new System.Drawing.Point(4, 28);
            this.CmAbaTotais.Name = "CmAbaTotais";
            this.CmAbaTotais.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaTotais.Size = new System.Drawing.Size(1170, 527);
            this.CmAbaTotais.TabIndex = 3;
            this.CmAbaTotais.Text = "Totais";
            this.CmAbaTotais.UseVisualStyleBackColor = true;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(686, 229);
            this.textBox1.MaxLength = 10000;
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(480, 292);
            this.textBox1.TabIndex = 89;
            this.textBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.LightYellow;
            this.panel4.Controls.Add(this.CmUsuario);
            this.panel4.Controls.Add(this.label35);
            this.panel4.Controls.Add(this.CmDifal);
            this.panel4.Controls.Add(this.CmFCP);
            this.panel4.Controls.Add(this.CmCOFINS);
            this.panel4.Controls.Add(this.CmPIS);
            this.panel4.Controls.Add(this.label47);
            this.panel4.Controls.Add(this.label48);
            this.panel4.Controls.Add(this.label49);
            this.panel4.Controls.Add(this.label50);
            this.panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.panel4.Location = new System.Drawing.Point(244, 6);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(219, 214);
            this.panel4.TabIndex = 88;
            // 
            // CmUsuario
            // 
            this.CmUsuario.AutoSize = true;
            this.CmUsuario.BackColor = System.Drawing.Color.White;
            this.CmUsuario.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmUsuario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUsuario.Location = new System.Drawing.Point(87, 178);
            this.CmUsuario.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmUsuario.Name = "CmUsuario";
            this.CmUsuario.Size = new System.Drawing.Size(90, 17);
            this.CmUsuario.TabIndex = 102;
            this.CmUsuario.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label35.Location = new System.Drawing.Point(32, 180);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(50, 15);
            this.label35.TabIndex = 101;
            this.label35.Text = "Usuário";
            // 
            // CmDifal
            // 
            this.CmDifal.AutoSize = true;
            this.CmDifal.BackColor = System.Drawing.Color.White;
            this.CmDifal.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmDifal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDifal.Location = new System.Drawing.Point(87, 98);
            this.CmDifal.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmDifal.Name = "CmDifal";
            this.CmDifal.Size = new System.Drawing.Size(90, 17);
            this.CmDifal.TabIndex = 100;
            this.CmDifal.Text = "0,00";
            this.CmDifal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmFCP
            // 
            this.CmFCP.AutoSize = true;
            this.CmFCP.BackColor = System.Drawing.Color.White;
            this.CmFCP.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmFCP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFCP.Location = new System.Drawing.Point(87, 71);
            this.CmFCP.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmFCP.Name = "CmFCP";
            this.CmFCP.Size = new System.Drawing.Size(90, 17);
            this.CmFCP.TabIndex = 99;
            this.CmFCP.Text = "0,00";
            this.CmFCP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmCOFINS
            // 
            this.CmCOFINS.AutoSize = true;
            this.CmCOFINS.BackColor = System.Drawing.Color.White;
            this.CmCOFINS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmCOFINS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCOFINS.Location = new System.Drawing.Point(87, 44);
            this.CmCOFINS.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmCOFINS.Name = "CmCOFINS";
            this.CmCOFINS.Size = new System.Drawing.Size(90, 17);
            this.CmCOFINS.TabIndex = 98;
            this.CmCOFINS.Text = "0,00";
            this.CmCOFINS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmPIS
            // 
            this.CmPIS.AutoSize = true;
            this.CmPIS.BackColor = System.Drawing.Color.White;
            this.CmPIS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmPIS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPIS.Location = new System.Drawing.Point(87, 17);
            this.CmPIS.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmPIS.Name = "CmPIS";
            this.CmPIS.Size = new System.Drawing.Size(90, 17);
            this.CmPIS.TabIndex = 97;
            this.CmPIS.Text = "0,00";
            this.CmPIS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label47.Location = new System.Drawing.Point(56, 19);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(26, 15);
            this.label47.TabIndex = 90;
            this.label47.Text = "PIS";
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label48.Location = new System.Drawing.Point(31, 46);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(51, 15);
            this.label48.TabIndex = 91;
            this.label48.Text = "COFINS";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label49.Location = new System.Drawing.Point(52, 73);
            this.label49.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(30, 15);
            this.label49.TabIndex = 92;
            this.label49.Text = "FCP";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label50.Location = new System.Drawing.Point(42, 100);
            this.label50.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(40, 15);
            this.label50.TabIndex = 93;
            this.label50.Text = "DIFAL";
            // 
            // CmFinanceiro
            // 
            this.CmFinanceiro.BackColor = System.Drawing.Color.LightYellow;
            this.CmFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmFinanceiro.FullRowSelect = true;
            this.CmFinanceiro.GridLines = true;
            this.CmFinanceiro.Location = new System.Drawing.Point(9, 229);
            this.CmFinanceiro.Name = "CmFinanceiro";
            this.CmFinanceiro.Size = new System.Drawing.Size(666, 292);
            this.CmFinanceiro.TabIndex = 87;
            this.CmFinanceiro.TabStop = false;
            this.CmFinanceiro.UseCompatibleStateImageBehavior = false;
            this.CmFinanceiro.View = System.Windows.Forms.View.Details;
            // 
            // LvDeducoes
            // 
            this.LvDeducoes.BackColor = System.Drawing.Color.LightYellow;
            this.LvDeducoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LvDeducoes.FullRowSelect = true;
            this.LvDeducoes.GridLines = true;
            this.LvDeducoes.Location = new System.Drawing.Point(686, 6);
            this.LvDeducoes.Name = "LvDeducoes";
            this.LvDeducoes.Size = new System.Drawing.Size(480, 214);
            this.LvDeducoes.TabIndex = 86;
            this.LvDeducoes.TabStop = false;
            this.LvDeducoes.UseCompatibleStateImageBehavior = false;
            this.LvDeducoes.View = System.Windows.Forms.View.Details;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightYellow;
            this.panel2.Controls.Add(this.CmValorNota);
            this.panel2.Controls.Add(this.CmDescontos);
            this.panel2.Controls.Add(this.CmAcrescimos);
            this.panel2.Controls.Add(this.CmImpostoADebito);
            this.panel2.Controls.Add(this.CmImpostoACredito);
            this.panel2.Controls.Add(this.CmServico);
            this.panel2.Controls.Add(this.CmMercadoria);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.panel2.Location = new System.Drawing.Point(478, 6);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(196, 214);
            this.panel2.TabIndex = 85;
            // 
            // CmValorNota
            // 
            this.CmValorNota.AutoSize = true;
            this.CmValorNota.BackColor = System.Drawing.Color.White;
            this.CmValorNota.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmValorNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmValorNota.Location = new System.Drawing.Point(93, 186);
            this.CmValorNota.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmValorNota.Name = "CmValorNota";
            this.CmValorNota.Size = new System.Drawing.Size(90, 17);
            this.CmValorNota.TabIndex = 110;
            this.CmValorNota.Text = "0,00";
            this.CmValorNota.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmDescontos
            // 
            this.CmDescontos.AutoSize = true;
            this.CmDescontos.BackColor = System.Drawing.Color.White;
            this.CmDescontos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmDescontos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDescontos.Location = new System.Drawing.Point(93, 158);
            this.CmDescontos.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmDescontos.Name = "CmDescontos";
            this.CmDescontos.Size = new System.Drawing.Size(90, 17);
            this.CmDescontos.TabIndex = 109;
            this.CmDescontos.Text = "0,00";
            this.CmDescontos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmAcrescimos
            // 
            this.CmAcrescimos.AutoSize = true;
            this.CmAcrescimos.BackColor = System.Drawing.Color.White;
            this.CmAcrescimos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmAcrescimos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAcrescimos.Location = new System.Drawing.Point(93, 128);
            this.CmAcrescimos.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmAcrescimos.Name = "CmAcrescimos";
            this.CmAcrescimos.Size = new System.Drawing.Size(90, 17);
            this.CmAcrescimos.TabIndex = 108;
            this.CmAcrescimos.Text = "0,00";
            this.CmAcrescimos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmImpostoADebito
            // 
            this.CmImpostoADebito.AutoSize = true;
            this.CmImpostoADebito.BackColor = System.Drawing.Color.White;
            this.CmImpostoADebito.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmImpostoADebito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmImpostoADebito.Location = new System.Drawing.Point(93, 99);
            this.CmImpostoADebito.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmImpostoADebito.Name = "CmImpostoADebito";
            this.CmImpostoADebito.Size = new System.Drawing.Size(90, 17);
            this.CmImpostoADebito.TabIndex = 107;
            this.CmImpostoADebito.Text = "0,00";
            this.CmImpostoADebito.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmImpostoACredito
            // 
            this.CmImpostoACredito.AutoSize = true;
            this.CmImpostoACredito.BackColor = System.Drawing.Color.White;
            this.CmImpostoACredito.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmImpostoACredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmImpostoACredito.Location = new System.Drawing.Point(93, 70);
            this.CmImpostoACredito.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmImpostoACredito.Name = "CmImpostoACredito";
            this.CmImpostoACredito.Size = new System.Drawing.Size(90, 17);
            this.CmImpostoACredito.TabIndex = 106;
            this.CmImpostoACredito.Text = "0,00";
            this.CmImpostoACredito.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmServico
            // 
            this.CmServico.AutoSize = true;
            this.CmServico.BackColor = System.Drawing.Color.White;
            this.CmServico.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmServico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmServico.Location = new System.Drawing.Point(93, 41);
            this.CmServico.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmServico.Name = "CmServico";
            this.CmServico.Size = new System.Drawing.Size(90, 17);
            this.CmServico.TabIndex = 105;
            this.CmServico.Text = "0,00";
            this.CmServico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmMercadoria
            // 
            this.CmMercadoria.AutoSize = true;
            this.CmMercadoria.BackColor = System.Drawing.Color.White;
            this.CmMercadoria.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmMercadoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmMercadoria.Location = new System.Drawing.Point(93, 11);
            this.CmMercadoria.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmMercadoria.Name = "CmMercadoria";
            this.CmMercadoria.Size = new System.Drawing.Size(90, 17);
            this.CmMercadoria.TabIndex = 104;
            this.CmMercadoria.Text = "0,00";
            this.CmMercadoria.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(10, 73);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 15);
            this.label2.TabIndex = 97;
            this.label2.Text = "Imposto Créd";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label17.Location = new System.Drawing.Point(9, 189);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(81, 15);
            this.label17.TabIndex = 96;
            this.label17.Text = "Valor da Nota";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label13.Location = new System.Drawing.Point(20, 132);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(70, 15);
            this.label13.TabIndex = 90;
            this.label13.Text = "Acréscimos";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label18.Location = new System.Drawing.Point(25, 160);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(65, 15);
            this.label18.TabIndex = 92;
            this.label18.Text = "Descontos";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label19.Location = new System.Drawing.Point(20, 13);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(70, 15);
            this.label19.TabIndex = 84;
            this.label19.Text = "Mercadoria";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label20.Location = new System.Drawing.Point(43, 42);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(47, 15);
            this.label20.TabIndex = 86;
            this.label20.Text = "Serviço";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label23.Location = new System.Drawing.Point(13, 102);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(77, 15);
            this.label23.TabIndex = 88;
            this.label23.Text = "Imposto Déb";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.Location = new System.Drawing.Point(-154, 205);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Valor da Nota";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightYellow;
            this.panel1.Controls.Add(this.CmISS);
            this.panel1.Controls.Add(this.CmST);
            this.panel1.Controls.Add(this.CmICMS);
            this.panel1.Controls.Add(this.CmIPI);
            this.panel1.Controls.Add(this.CmVolume);
            this.panel1.Controls.Add(this.CmPesoBruto);
            this.panel1.Controls.Add(this.CmPesoLiquido);
            this.panel1.Controls.Add(this.label37);
            this.panel1.Controls.Add(this.label38);
            this.panel1.Controls.Add(this.label39);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.label36);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.label34);
            this.panel1.Location = new System.Drawing.Point(9, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(219, 214);
            this.panel1.TabIndex = 84;
            // 
            // CmISS
            // 
            this.CmISS.AutoSize = true;
            this.CmISS.BackColor = System.Drawing.Color.White;
            this.CmISS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmISS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmISS.Location = new System.Drawing.Point(104, 179);
            this.CmISS.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmISS.Name = "CmISS";
            this.CmISS.Size = new System.Drawing.Size(90, 17);
            this.CmISS.TabIndex = 103;
            this.CmISS.Text = "0,00";
            this.CmISS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmST
            // 
            this.CmST.AutoSize = true;
            this.CmST.BackColor = System.Drawing.Color.White;
            this.CmST.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmST.Location = new System.Drawing.Point(104, 152);
            this.CmST.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmST.Name = "CmST";
            this.CmST.Size = new System.Drawing.Size(90, 17);
            this.CmST.TabIndex = 102;
            this.CmST.Text = "0,00";
            this.CmST.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmICMS
            // 
            this.CmICMS.AutoSize = true;
            this.CmICMS.BackColor = System.Drawing.Color.White;
            this.CmICMS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmICMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmICMS.Location = new System.Drawing.Point(104, 125);
            this.CmICMS.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmICMS.Name = "CmICMS";
            this.CmICMS.Size = new System.Drawing.Size(90, 17);
            this.CmICMS.TabIndex = 101;
            this.CmICMS.Text = "0,00";
            this.CmICMS.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmIPI
            // 
            this.CmIPI.AutoSize = true;
            this.CmIPI.BackColor = System.Drawing.Color.White;
            this.CmIPI.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmIPI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmIPI.Location = new System.Drawing.Point(104, 98);
            this.CmIPI.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmIPI.Name = "CmIPI";
            this.CmIPI.Size = new System.Drawing.Size(90, 17);
            this.CmIPI.TabIndex = 100;
            this.CmIPI.Text = "0,00";
            this.CmIPI.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmVolume
            // 
            this.CmVolume.AutoSize = true;
            this.CmVolume.BackColor = System.Drawing.Color.White;
            this.CmVolume.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmVolume.Location = new System.Drawing.Point(104, 71);
            this.CmVolume.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmVolume.Name = "CmVolume";
            this.CmVolume.Size = new System.Drawing.Size(90, 17);
            this.CmVolume.TabIndex = 99;
            this.CmVolume.Text = "0,00";
            this.CmVolume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmPesoBruto
            // 
            this.CmPesoBruto.AutoSize = true;
            this.CmPesoBruto.BackColor = System.Drawing.Color.White;
            this.CmPesoBruto.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmPesoBruto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPesoBruto.Location = new System.Drawing.Point(104, 44);
            this.CmPesoBruto.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmPesoBruto.Name = "CmPesoBruto";
            this.CmPesoBruto.Size = new System.Drawing.Size(90, 17);
            this.CmPesoBruto.TabIndex = 98;
            this.CmPesoBruto.Text = "0,00";
            this.CmPesoBruto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CmPesoLiquido
            // 
            this.CmPesoLiquido.AutoSize = true;
            this.CmPesoLiquido.BackColor = System.Drawing.Color.White;
            this.CmPesoLiquido.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmPesoLiquido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPesoLiquido.Location = new System.Drawing.Point(104, 17);
            this.CmPesoLiquido.MinimumSize = new System.Drawing.Size(90, 0);
            this.CmPesoLiquido.Name = "CmPesoLiquido";
            this.CmPesoLiquido.Size = new System.Drawing.Size(90, 17);
            this.CmPesoLiquido.TabIndex = 97;
            this.CmPesoLiquido.Text = "0,00";
            this.CmPesoLiquido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label37.Location = new System.Drawing.Point(7, 19);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(97, 15);
            this.label37.TabIndex = 90;
            this.label37.Text = "Peso Líquido Kg";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label38.Location = new System.Drawing.Point(19, 46);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(85, 15);
            this.label38.TabIndex = 91;
            this.label38.Text = "Peso Bruto Kg";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label39.Location = new System.Drawing.Point(34, 73);
            this.label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(70, 15);
            this.label39.TabIndex = 92;
            this.label39.Text = "Volume m3";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label27.Location = new System.Drawing.Point(83, 100);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(21, 15);
            this.label27.TabIndex = 93;
            this.label27.Text = "IPI";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label36.Location = new System.Drawing.Point(67, 127);
            this.label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(37, 15);
            this.label36.TabIndex = 94;
            this.label36.Text = "ICMS";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label26.Location = new System.Drawing.Point(82, 154);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(22, 15);
            this.label26.TabIndex = 95;
            this.label26.Text = "ST";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label34.Location = new System.Drawing.Point(78, 180);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(26, 15);
            this.label34.TabIndex = 96;
            this.label34.Text = "ISS";
            // 
            // CmAbaComplementos
            // 
            this.CmAbaComplementos.Controls.Add(this.CmDinamica);
            this.CmAbaComplementos.Controls.Add(this.cmSeriesProdutos);
            this.CmAbaComplementos.Controls.Add(this.cmLotes);
            this.CmAbaComplementos.Location = new System.Drawing.Point(4, 28);
            this.CmAbaComplementos.Name = "CmAbaComplementos";
            this.CmAbaComplementos.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaComplementos.Size = new System.Drawing.Size(1170, 527);
            this.CmAbaComplementos.TabIndex = 4;
            this.CmAbaComplementos.Text = "Complementos";
            this.CmAbaComplementos.UseVisualStyleBackColor = true;
            // 
            // CmDinamica
            // 
            this.CmDinamica.BackColor = System.Drawing.Color.LightYellow;
            this.CmDinamica.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmDinamica.FullRowSelect = true;
            this.CmDinamica.GridLines = true;
            this.CmDinamica.Location = new System.Drawing.Point(4, 299);
            this.CmDinamica.Name = "CmDinamica";
            this.CmDinamica.Size = new System.Drawing.Size(1159, 223);
            this.CmDinamica.TabIndex = 89;
            this.CmDinamica.TabStop = false;
            this.CmDinamica.UseCompatibleStateImageBehavior = false;
            this.CmDinamica.View = System.Windows.Forms.View.Details;
            // 
            // cmSeriesProdutos
            // 
            this.cmSeriesProdutos.BackColor = System.Drawing.Color.LightYellow;
            this.cmSeriesProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmSeriesProdutos.FullRowSelect = true;
            this.cmSeriesProdutos.GridLines = true;
            this.cmSeriesProdutos.Location = new System.Drawing.Point(602, 3);
            this.cmSeriesProdutos.Name = "cmSeriesProdutos";
            this.cmSeriesProdutos.Size = new System.Drawing.Size(562, 287);
            this.cmSeriesProdutos.TabIndex = 88;
            this.cmSeriesProdutos.TabStop = false;
            this.cmSeriesProdutos.UseCompatibleStateImageBehavior = false;
            this.cmSeriesProdutos.View = System.Windows.Forms.View.Details;
            // 
            // cmLotes
            // 
            this.cmLotes.BackColor = System.Drawing.Color.LightYellow;
            this.cmLotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmLotes.FullRowSelect = true;
            this.cmLotes.GridLines = true;
            this.cmLotes.Location = new System.Drawing.Point(4, 3);
            this.cmLotes.Name = "cmLotes";
            this.cmLotes.Size = new System.Drawing.Size(588, 287);
            this.cmLotes.TabIndex = 87;
            this.cmLotes.TabStop = false;
            this.cmLotes.UseCompatibleStateImageBehavior = false;
            this.cmLotes.View = System.Windows.Forms.View.Details;
            // 
            // TabAbaImpostos
            // 
            this.TabAbaImpostos.Controls.Add(this.CmImpostosSync);
            this.TabAbaImpostos.Location = new System.Drawing.Point(4, 28);
            this.TabAbaImpostos.Name = "TabAbaImpostos";
            this.TabAbaImpostos.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaImpostos.Size = new System.Drawing.Size(1170, 527);
            this.TabAbaImpostos.TabIndex = 7;
            this.TabAbaImpostos.Text = "Impostos";
            this.TabAbaImpostos.UseVisualStyleBackColor = true;
            // 
            // CmImpostosSync
            // 
            this.CmImpostosSync.AccessibleName = "Table";
            this.CmImpostosSync.AllowEditing = false;
            this.CmImpostosSync.AllowFiltering = true;
            this.CmImpostosSync.AllowResizingColumns = true;
            this.CmImpostosSync.AllowStandardTab = true;
            this.CmImpostosSync.AutoGenerateColumns = false;
            this.CmImpostosSync.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.CmImpostosSync.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmImpostosSync.HeaderRowHeight = 25;
            this.CmImpostosSync.Location = new System.Drawing.Point(4, 2);
            this.CmImpostosSync.Name = "CmImpostosSync";
            this.CmImpostosSync.RowHeaderWidth = 20D;
            this.CmImpostosSync.RowHeight = 20;
            this.CmImpostosSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.CmImpostosSync.Size = new System.Drawing.Size(1162, 520);
            this.CmImpostosSync.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.CmImpostosSync.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmImpostosSync.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmImpostosSync.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmImpostosSync.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.CmImpostosSync.TabIndex = 106;
            this.CmImpostosSync.Text = "Grid";
            // 
            // CmAbaMemoria
            // 
            this.CmAbaMemoria.Controls.Add(this.CkEmitirBoletoInicial);
            this.CmAbaMemoria.Controls.Add(this.CkEmitirNotaInicial);
            this.CmAbaMemoria.Controls.Add(this.CmCPGInicial);
            this.CmAbaMemoria.Controls.Add(this.CmSeriesInicial);
            this.CmAbaMemoria.Controls.Add(this.label32);
            this.CmAbaMemoria.Controls.Add(this.label40);
            this.CmAbaMemoria.Controls.Add(this.CmVendedorInicial);
            this.CmAbaMemoria.Controls.Add(this.TbClienteInicialNome);
            this.CmAbaMemoria.Controls.Add(this.TbClienteInicial);
            this.CmAbaMemoria.Controls.Add(this.TbCCustoInicialNome);
            this.CmAbaMemoria.Controls.Add(this.label46);
            this.CmAbaMemoria.Controls.Add(this.label22);
            this.CmAbaMemoria.Controls.Add(this.CmFilialInicial);
            this.CmAbaMemoria.Controls.Add(this.label24);
            this.CmAbaMemoria.Controls.Add(this.label29);
            this.CmAbaMemoria.Controls.Add(this.CmOperacaoInicial);
            this.CmAbaMemoria.Controls.Add(this.label31);
            this.CmAbaMemoria.Controls.Add(this.CmNaturezaInicial);
            this.CmAbaMemoria.Controls.Add(this.TbCCustoInicial);
            this.CmAbaMemoria.Controls.Add(this.label25);
            this.CmAbaMemoria.Controls.Add(this.BtMemoria);
            this.CmAbaMemoria.Controls.Add(this.TbUltimoPedido);
            this.CmAbaMemoria.Location = new System.Drawing.Point(4, 28);
            this.CmAbaMemoria.Name = "CmAbaMemoria";
            this.CmAbaMemoria.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaMemoria.Size = new System.Drawing.Size(1170, 527);
            this.CmAbaMemoria.TabIndex = 6;
            this.CmAbaMemoria.Text = "Memória";
            this.CmAbaMemoria.UseVisualStyleBackColor = true;
            // 
            // CkEmitirBoletoInicial
            // 
            this.CkEmitirBoletoInicial.AutoSize = true;
            this.CkEmitirBoletoInicial.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CkEmitirBoletoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CkEmitirBoletoInicial.Location = new System.Drawing.Point(22, 304);
            this.CkEmitirBoletoInicial.Name = "CkEmitirBoletoInicial";
            this.CkEmitirBoletoInicial.Size = new System.Drawing.Size(103, 19);
            this.CkEmitirBoletoInicial.TabIndex = 142;
            this.CkEmitirBoletoInicial.TabStop = false;
            this.CkEmitirBoletoInicial.Text = "Emitir Boleto?";
            this.CkEmitirBoletoInicial.UseVisualStyleBackColor = true;
            // 
            // CkEmitirNotaInicial
            // 
            this.CkEmitirNotaInicial.AutoSize = true;
            this.CkEmitirNotaInicial.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CkEmitirNotaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CkEmitirNotaInicial.Location = new System.Drawing.Point(22, 282);
            this.CkEmitirNotaInicial.Name = "CkEmitirNotaInicial";
            this.CkEmitirNotaInicial.Size = new System.Drawing.Size(100, 19);
            this.CkEmitirNotaInicial.TabIndex = 141;
            this.CkEmitirNotaInicial.TabStop = false;
            this.CkEmitirNotaInicial.Text = "Emitir Nota?  ";
            this.CkEmitirNotaInicial.UseVisualStyleBackColor = true;
            // 
            // CmCPGInicial
            // 
            this.CmCPGInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCPGInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCPGInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCPGInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCPGInicial.FormattingEnabled = true;
            this.CmCPGInicial.Location = new System.Drawing.Point(138, 235);
            this.CmCPGInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCPGInicial.Name = "CmCPGInicial";
            this.CmCPGInicial.Size = new System.Drawing.Size(400, 23);
            this.CmCPGInicial.TabIndex = 138;
            this.CmCPGInicial.TabStop = false;
            // 
            // CmSeriesInicial
            // 
            this.CmSeriesInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmSeriesInicial.DisplayMember = "None";
            this.CmSeriesInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmSeriesInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSeriesInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSeriesInicial.FormattingEnabled = true;
            this.CmSeriesInicial.Location = new System.Drawing.Point(138, 204);
            this.CmSeriesInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmSeriesInicial.Name = "CmSeriesInicial";
            this.CmSeriesInicial.Size = new System.Drawing.Size(117, 23);
            this.CmSeriesInicial.TabIndex = 136;
            this.CmSeriesInicial.TabStop = false;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label32.Location = new System.Drawing.Point(22, 208);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(36, 15);
            this.label32.TabIndex = 135;
            this.label32.Text = "Série";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label40.Location = new System.Drawing.Point(22, 178);
            this.label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(60, 15);
            this.label40.TabIndex = 133;
            this.label40.Text = "Vendedor";
            // 
            // CmVendedorInicial
            // 
            this.CmVendedorInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmVendedorInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmVendedorInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmVendedorInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmVendedorInicial.FormattingEnabled = true;
            this.CmVendedorInicial.Location = new System.Drawing.Point(138, 175);
            this.CmVendedorInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmVendedorInicial.Name = "CmVendedorInicial";
            this.CmVendedorInicial.Size = new System.Drawing.Size(400, 23);
            this.CmVendedorInicial.TabIndex = 134;
            this.CmVendedorInicial.TabStop = false;
            // 
            // TbClienteInicialNome
            // 
            this.TbClienteInicialNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbClienteInicialNome.Location = new System.Drawing.Point(238, 33);
            this.TbClienteInicialNome.MaxLength = 15;
            this.TbClienteInicialNome.Name = "TbClienteInicialNome";
            this.TbClienteInicialNome.ReadOnly = true;
            this.TbClienteInicialNome.Size = new System.Drawing.Size(300, 21);
            this.TbClienteInicialNome.TabIndex = 132;
            this.TbClienteInicialNome.TabStop = false;
            // 
            // TbClienteInicial
            // 
            this.TbClienteInicial.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TbClienteInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbClienteInicial.Location = new System.Drawing.Point(138, 33);
            this.TbClienteInicial.MaxLength = 15;
            this.TbClienteInicial.Name = "TbClienteInicial";
            this.TbClienteInicial.Size = new System.Drawing.Size(94, 21);
            this.TbClienteInicial.TabIndex = 131;
            this.TbClienteInicial.TabStop = false;
            this.TbClienteInicial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmClienteInicial_KeyDown);
            this.TbClienteInicial.Leave += new System.EventHandler(this.CmClienteInicial_Leave);
            // 
            // TbCCustoInicialNome
            // 
            this.TbCCustoInicialNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCCustoInicialNome.Location = new System.Drawing.Point(238, 147);
            this.TbCCustoInicialNome.MaxLength = 60;
            this.TbCCustoInicialNome.Name = "TbCCustoInicialNome";
            this.TbCCustoInicialNome.ReadOnly = true;
            this.TbCCustoInicialNome.Size = new System.Drawing.Size(300, 21);
            this.TbCCustoInicialNome.TabIndex = 140;
            this.TbCCustoInicialNome.TabStop = false;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label46.Location = new System.Drawing.Point(22, 239);
            this.label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(103, 15);
            this.label46.TabIndex = 137;
            this.label46.Text = "Cond Pagamento";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label22.Location = new System.Drawing.Point(22, 35);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(35, 15);
            this.label22.TabIndex = 130;
            this.label22.Text = "Clifor";
            // 
            // CmFilialInicial
            // 
            this.CmFilialInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmFilialInicial.DisplayMember = "None";
            this.CmFilialInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmFilialInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmFilialInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFilialInicial.FormattingEnabled = true;
            this.CmFilialInicial.Location = new System.Drawing.Point(138, 59);
            this.CmFilialInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmFilialInicial.Name = "CmFilialInicial";
            this.CmFilialInicial.Size = new System.Drawing.Size(400, 23);
            this.CmFilialInicial.TabIndex = 129;
            this.CmFilialInicial.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label24.Location = new System.Drawing.Point(22, 63);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(33, 15);
            this.label24.TabIndex = 128;
            this.label24.Text = "Filial";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label29.Location = new System.Drawing.Point(22, 121);
            this.label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(61, 15);
            this.label29.TabIndex = 123;
            this.label29.Text = "Operação";
            // 
            // CmOperacaoInicial
            // 
            this.CmOperacaoInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmOperacaoInicial.DisplayMember = "None";
            this.CmOperacaoInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmOperacaoInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOperacaoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmOperacaoInicial.FormattingEnabled = true;
            this.CmOperacaoInicial.Location = new System.Drawing.Point(138, 117);
            this.CmOperacaoInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOperacaoInicial.Name = "CmOperacaoInicial";
            this.CmOperacaoInicial.Size = new System.Drawing.Size(400, 23);
            this.CmOperacaoInicial.TabIndex = 124;
            this.CmOperacaoInicial.TabStop = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label31.Location = new System.Drawing.Point(22, 92);
            this.label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(57, 15);
            this.label31.TabIndex = 126;
            this.label31.Text = "Natureza";
            // 
            // CmNaturezaInicial
            // 
            this.CmNaturezaInicial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmNaturezaInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmNaturezaInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmNaturezaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNaturezaInicial.FormattingEnabled = true;
            this.CmNaturezaInicial.Location = new System.Drawing.Point(138, 87);
            this.CmNaturezaInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmNaturezaInicial.Name = "CmNaturezaInicial";
            this.CmNaturezaInicial.Size = new System.Drawing.Size(400, 23);
            this.CmNaturezaInicial.TabIndex = 127;
            this.CmNaturezaInicial.TabStop = false;
            // 
            // TbCCustoInicial
            // 
            this.TbCCustoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCCustoInicial.Location = new System.Drawing.Point(138, 147);
            this.TbCCustoInicial.MaxLength = 16;
            this.TbCCustoInicial.Name = "TbCCustoInicial";
            this.TbCCustoInicial.Size = new System.Drawing.Size(94, 21);
            this.TbCCustoInicial.TabIndex = 139;
            this.TbCCustoInicial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCCusto_KeyDown);
            this.TbCCustoInicial.Leave += new System.EventHandler(this.TbCCustoInicial_Leave);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label25.Location = new System.Drawing.Point(22, 150);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(66, 15);
            this.label25.TabIndex = 125;
            this.label25.Text = "C de Custo";
            // 
            // BtMemoria
            // 
            this.BtMemoria.BackColor = System.Drawing.Color.Transparent;
            this.BtMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtMemoria.Image = global::TortaVio.Properties.Resources.Memoria;
            this.BtMemoria.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BtMemoria.Location = new System.Drawing.Point(229, 450);
            this.BtMemoria.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtMemoria.Name = "BtMemoria";
            this.BtMemoria.Size = new System.Drawing.Size(94, 58);
            this.BtMemoria.TabIndex = 121;
            this.BtMemoria.Text = "Memória";
            this.BtMemoria.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtMemoria.UseVisualStyleBackColor = false;
            this.BtMemoria.Click += new System.EventHandler(this.BtMemoria_Click);
            // 
            // TbUltimoPedido
            // 
            this.TbUltimoPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TbUltimoPedido.Location = new System.Drawing.Point(598, 21);
            this.TbUltimoPedido.MaxLength = 10000;
            this.TbUltimoPedido.Multiline = true;
            this.TbUltimoPedido.Name = "TbUltimoPedido";
            this.TbUltimoPedido.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TbUltimoPedido.Size = new System.Drawing.Size(547, 487);
            this.TbUltimoPedido.TabIndex = 103;
            this.TbUltimoPedido.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label8.Location = new System.Drawing.Point(684, 11);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 15);
            this.label8.TabIndex = 9;
            this.label8.Text = "Filial";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label9.Location = new System.Drawing.Point(684, 68);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(52, 15);
            this.label9.TabIndex = 13;
            this.label9.Text = "Número";
            // 
            // cmSituacaoNome
            // 
            this.cmSituacaoNome.AutoSize = true;
            this.cmSituacaoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmSituacaoNome.Location = new System.Drawing.Point(78, 39);
            this.cmSituacaoNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.cmSituacaoNome.Name = "cmSituacaoNome";
            this.cmSituacaoNome.Size = new System.Drawing.Size(55, 15);
            this.cmSituacaoNome.TabIndex = 2;
            this.cmSituacaoNome.Text = "Situação";
            this.cmSituacaoNome.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmFilial
            // 
            this.CmFilial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmFilial.DisplayMember = "None";
            this.CmFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmFilial.DropDownWidth = 300;
            this.CmFilial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFilial.FormattingEnabled = true;
            this.CmFilial.Location = new System.Drawing.Point(741, 7);
            this.CmFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmFilial.Name = "CmFilial";
            this.CmFilial.Size = new System.Drawing.Size(240, 23);
            this.CmFilial.TabIndex = 10;
            this.CmFilial.Leave += new System.EventHandler(this.CmFilial_Leave);
            // 
            // CmSeries
            // 
            this.CmSeries.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmSeries.DisplayMember = "None";
            this.CmSeries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmSeries.DropDownWidth = 300;
            this.CmSeries.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSeries.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSeries.FormattingEnabled = true;
            this.CmSeries.Location = new System.Drawing.Point(741, 35);
            this.CmSeries.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmSeries.Name = "CmSeries";
            this.CmSeries.Size = new System.Drawing.Size(106, 23);
            this.CmSeries.TabIndex = 12;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label12.Location = new System.Drawing.Point(152, 11);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(111, 15);
            this.label12.TabIndex = 3;
            this.label12.Text = "Atender ao Pedido:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label21.Location = new System.Drawing.Point(6, 11);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(63, 15);
            this.label21.TabIndex = 0;
            this.label21.Text = "Id da Nota";
            // 
            // CmId
            // 
            this.CmId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmId.Location = new System.Drawing.Point(78, 8);
            this.CmId.MaxLength = 8;
            this.CmId.Name = "CmId";
            this.CmId.Size = new System.Drawing.Size(58, 21);
            this.CmId.TabIndex = 1;
            this.CmId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmId.Enter += new System.EventHandler(this.CmNota_Enter);
            this.CmId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmId_KeyDown);
            this.CmId.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CmId_KeyPress);
            this.CmId.Leave += new System.EventHandler(this.CmNota_Leave);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label16.Location = new System.Drawing.Point(152, 68);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(120, 15);
            this.label16.TabIndex = 7;
            this.label16.Text = "Operação a Realizar";
            // 
            // CmOperacao
            // 
            this.CmOperacao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmOperacao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmOperacao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmOperacao.DisplayMember = "None";
            this.CmOperacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmOperacao.DropDownWidth = 300;
            this.CmOperacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOperacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmOperacao.FormattingEnabled = true;
            this.CmOperacao.Location = new System.Drawing.Point(286, 63);
            this.CmOperacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOperacao.Name = "CmOperacao";
            this.CmOperacao.Size = new System.Drawing.Size(335, 23);
            this.CmOperacao.TabIndex = 8;
            this.CmOperacao.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmOperacao_KeyDown);
            this.CmOperacao.Leave += new System.EventHandler(this.CmOperacao_Leave);
            // 
            // CmFuncoes
            // 
            this.CmFuncoes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmFuncoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmFuncoes.DropDownWidth = 300;
            this.CmFuncoes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmFuncoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFuncoes.FormattingEnabled = true;
            this.CmFuncoes.Location = new System.Drawing.Point(1061, 11);
            this.CmFuncoes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmFuncoes.Name = "CmFuncoes";
            this.CmFuncoes.Size = new System.Drawing.Size(122, 23);
            this.CmFuncoes.TabIndex = 15;
            this.CmFuncoes.TabStop = false;
            this.CmFuncoes.SelectionChangeCommitted += new System.EventHandler(this.CmFuncoes_SelectionChangeCommitted);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(152, 39);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(127, 15);
            this.label5.TabIndex = 5;
            this.label5.Text = "Copiar dados da nota:";
            // 
            // CmCopiada
            // 
            this.CmCopiada.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCopiada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCopiada.Location = new System.Drawing.Point(286, 36);
            this.CmCopiada.MaxLength = 12;
            this.CmCopiada.Name = "CmCopiada";
            this.CmCopiada.Size = new System.Drawing.Size(78, 21);
            this.CmCopiada.TabIndex = 6;
            this.CmCopiada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmCopiada.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCopiada_KeyDown);
            this.CmCopiada.Leave += new System.EventHandler(this.CmCopiada_Leave);
            // 
            // FmMVSaida
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1190, 686);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.CmCopiada);
            this.Controls.Add(this.CmFuncoes);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.CmOperacao);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.CmId);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.CmPedido);
            this.Controls.Add(this.CmSeries);
            this.Controls.Add(this.CmFilial);
            this.Controls.Add(this.cmSituacaoNome);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.CmTab);
            this.Controls.Add(this.CmNumero);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "FmMVSaida";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Saída                        [FmMVSaida]";
            this.Load += new System.EventHandler(this.fm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fm_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).EndInit();
            this.CmTab.ResumeLayout(false);
            this.CmAbaCabecalho.ResumeLayout(false);
            this.CmAbaCabecalho.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmItensSync)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.CmAbaTotais.ResumeLayout(false);
            this.CmAbaTotais.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.CmAbaComplementos.ResumeLayout(false);
            this.TabAbaImpostos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CmImpostosSync)).EndInit();
            this.CmAbaMemoria.ResumeLayout(false);
            this.CmAbaMemoria.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
