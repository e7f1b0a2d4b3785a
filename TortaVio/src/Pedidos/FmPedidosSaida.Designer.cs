using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosSaida : Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CmId = new TextBox();
            cmTip = new ToolTip(components);
            CmErro = new ErrorProvider(components);
            TabPedido = new TabControl();
            CmTab = new TabPage();
            LbPontuacao = new Label();
            LbCCusto = new Label();
            CmCCusto = new TextBox();
            CmItensSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            label32 = new Label();
            CmImprimir = new CheckBox();
            CmExcluir = new Button();
            BTVoltar = new Button();
            CmAvancar = new Button();
            label6 = new Label();
            CmIntermediador = new ComboBox();
            CmObservacao = new TextBox();
            label1 = new Label();
            CmDados = new TextBox();
            label4 = new Label();
            CmOrigem = new ComboBox();
            label3 = new Label();
            CmDataEntrega = new DateTimePicker();
            label16 = new Label();
            CmOperacao = new ComboBox();
            label10 = new Label();
            CmTipoPedido = new ComboBox();
            TbCliente = new TextBox();
            label11 = new Label();
            CmTextoFiscal = new TextBox();
            label30 = new Label();
            CmData = new DateTimePicker();
            label15 = new Label();
            CmVendedores = new ComboBox();
            label14 = new Label();
            CmNatureza = new ComboBox();
            label2 = new Label();
            tabPage2 = new TabPage();
            CmImpostosSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            tabPage3 = new TabPage();
            CmTempoGravacao = new Label();
            CmTempoLeitura = new Label();
            CmCPGNome = new Label();
            CmFinanceiro = new ListView();
            CmDeducoes = new ListView();
            panel2 = new Panel();
            label43 = new Label();
            TbTaxaEntrega = new TextBox();
            label17 = new Label();
            label13 = new Label();
            label18 = new Label();
            label19 = new Label();
            label20 = new Label();
            label23 = new Label();
            label7 = new Label();
            CmMercadoria = new TextBox();
            CmAcrescimos = new TextBox();
            CmDescontos = new TextBox();
            CmImposto = new TextBox();
            CmServico = new TextBox();
            CmVrPedido = new TextBox();
            panel1 = new Panel();
            label37 = new Label();
            label38 = new Label();
            label39 = new Label();
            label27 = new Label();
            label36 = new Label();
            label26 = new Label();
            label34 = new Label();
            CmPesoLiquido = new TextBox();
            CmIPI = new TextBox();
            CmVolume = new TextBox();
            CmPesoBruto = new TextBox();
            CmICMS = new TextBox();
            CmST = new TextBox();
            CmISS = new TextBox();
            tabPage4 = new TabPage();
            LvAnotacoes = new ListView();
            tabPage5 = new TabPage();
            TbUltimoPedido = new TextBox();
            BtMemoria = new Button();
            label12 = new Label();
            CmTipoInicial = new ComboBox();
            label25 = new Label();
            CmOrigemInicial = new ComboBox();
            label46 = new Label();
            CmCPGInicial = new ComboBox();
            label24 = new Label();
            CmIntermediadorInicial = new ComboBox();
            CmTransportadoraInicialNome = new TextBox();
            CmTransportadoraInicial = new TextBox();
            label5 = new Label();
            label40 = new Label();
            CmVendedorInicial = new ComboBox();
            CmClienteInicialNome = new TextBox();
            CmClienteInicial = new TextBox();
            label29 = new Label();
            CmFilialInicial = new ComboBox();
            label31 = new Label();
            label33 = new Label();
            CmCCustoInicial = new ComboBox();
            label41 = new Label();
            CmOperacaoInicial = new ComboBox();
            label42 = new Label();
            CmNaturezaInicial = new ComboBox();
            label8 = new Label();
            label9 = new Label();
            LbSituacao = new Label();
            CmFuncoes = new ComboBox();
            CmNumeroExterno = new TextBox();
            label22 = new Label();
            CmNumeroInterno = new TextBox();
            label28 = new Label();
            CmFilial = new ComboBox();
            CmTic = new TextBox();
            label35 = new Label();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            TabPedido.SuspendLayout();
            CmTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmItensSync).BeginInit();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmImpostosSync).BeginInit();
            tabPage3.SuspendLayout();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            tabPage4.SuspendLayout();
            tabPage5.SuspendLayout();
            SuspendLayout();
            // 
            // CmId
            // 
            CmId.CharacterCasing = CharacterCasing.Upper;
            CmId.Font = new Font("Microsoft Sans Serif", 9F);
            CmId.Location = new Point(76, 13);
            CmId.MaxLength = 12;
            CmId.Name = "CmId";
            CmId.Size = new Size(117, 21);
            CmId.TabIndex = 1;
            CmId.TextAlign = HorizontalAlignment.Right;
            CmId.Click += CmPedido_Leave;
            CmId.Enter += CmPedido_Enter;
            CmId.KeyDown += CmPedido_KeyDown;
            CmId.Leave += CmPedido_Leave;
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
            // TabPedido
            // 
            TabPedido.Appearance = TabAppearance.Buttons;
            TabPedido.Controls.Add(CmTab);
            TabPedido.Controls.Add(tabPage2);
            TabPedido.Controls.Add(tabPage3);
            TabPedido.Controls.Add(tabPage4);
            TabPedido.Controls.Add(tabPage5);
            TabPedido.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            TabPedido.Location = new Point(10, 79);
            TabPedido.Name = "TabPedido";
            TabPedido.SelectedIndex = 0;
            TabPedido.Size = new Size(1148, 576);
            TabPedido.TabIndex = 12;
            TabPedido.TabStop = false;
            // 
            // CmTab
            // 
            CmTab.AutoScrollMargin = new Size(0, 240);
            CmTab.Controls.Add(LbPontuacao);
            CmTab.Controls.Add(LbCCusto);
            CmTab.Controls.Add(CmCCusto);
            CmTab.Controls.Add(CmItensSync);
            CmTab.Controls.Add(label32);
            CmTab.Controls.Add(CmImprimir);
            CmTab.Controls.Add(CmExcluir);
            CmTab.Controls.Add(BTVoltar);
            CmTab.Controls.Add(CmAvancar);
            CmTab.Controls.Add(label6);
            CmTab.Controls.Add(CmIntermediador);
            CmTab.Controls.Add(CmObservacao);
            CmTab.Controls.Add(label1);
            CmTab.Controls.Add(CmDados);
            CmTab.Controls.Add(label4);
            CmTab.Controls.Add(CmOrigem);
            CmTab.Controls.Add(label3);
            CmTab.Controls.Add(CmDataEntrega);
            CmTab.Controls.Add(label16);
            CmTab.Controls.Add(CmOperacao);
            CmTab.Controls.Add(label10);
            CmTab.Controls.Add(CmTipoPedido);
            CmTab.Controls.Add(TbCliente);
            CmTab.Controls.Add(label11);
            CmTab.Controls.Add(CmTextoFiscal);
            CmTab.Controls.Add(label30);
            CmTab.Controls.Add(CmData);
            CmTab.Controls.Add(label15);
            CmTab.Controls.Add(CmVendedores);
            CmTab.Controls.Add(label14);
            CmTab.Controls.Add(CmNatureza);
            CmTab.Controls.Add(label2);
            CmTab.Location = new Point(4, 32);
            CmTab.Name = "CmTab";
            CmTab.Padding = new Padding(3);
            CmTab.Size = new Size(1140, 540);
            CmTab.TabIndex = 0;
            CmTab.Text = "Pedido";
            CmTab.UseVisualStyleBackColor = true;
            // 
            // LbPontuacao
            // 
            LbPontuacao.AutoSize = true;
            LbPontuacao.Font = new Font("Microsoft Sans Serif", 9F);
            LbPontuacao.Location = new Point(11, 46);
            LbPontuacao.Name = "LbPontuacao";
            LbPontuacao.Size = new Size(69, 15);
            LbPontuacao.TabIndex = 35;
            LbPontuacao.Text = "Pontuação:";
            // 
            // LbCCusto
            // 
            LbCCusto.AutoSize = true;
            LbCCusto.Font = new Font("Microsoft Sans Serif", 9F);
            LbCCusto.Location = new Point(220, 183);
            LbCCusto.Margin = new Padding(2, 0, 2, 0);
            LbCCusto.Name = "LbCCusto";
            LbCCusto.Size = new Size(66, 15);
            LbCCusto.TabIndex = 34;
            LbCCusto.Text = "C de Custo";
            // 
            // CmCCusto
            // 
            CmCCusto.Font = new Font("Microsoft Sans Serif", 9F);
            CmCCusto.Location = new Point(108, 180);
            CmCCusto.MaxLength = 16;
            CmCCusto.Name = "CmCCusto";
            CmCCusto.Size = new Size(105, 21);
            CmCCusto.TabIndex = 12;
            CmCCusto.KeyDown += TbCCusto_KeyDown;
            CmCCusto.Leave += TbCCusto_Leave;
            // 
            // CmItensSync
            // 
            CmItensSync.AccessibleName = "Table";
            CmItensSync.AllowDraggingColumns = true;
            CmItensSync.AllowEditing = false;
            CmItensSync.AllowFiltering = true;
            CmItensSync.AllowResizingColumns = true;
            CmItensSync.AllowStandardTab = true;
            CmItensSync.AutoGenerateColumns = false;
            CmItensSync.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            CmItensSync.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            CmItensSync.HeaderRowHeight = 25;
            CmItensSync.Location = new Point(2, 311);
            CmItensSync.Name = "CmItensSync";
            CmItensSync.RowHeaderWidth = 20D;
            CmItensSync.RowHeight = 20;
            CmItensSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            CmItensSync.Size = new Size(1135, 229);
            CmItensSync.Style.BorderColor = Color.FromArgb(100, 100, 100);
            CmItensSync.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            CmItensSync.TabIndex = 33;
            CmItensSync.Text = "Grid";
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new Font("Microsoft Sans Serif", 9F);
            label32.Location = new Point(11, 180);
            label32.Margin = new Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new Size(66, 15);
            label32.TabIndex = 11;
            label32.Text = "C de Custo";
            // 
            // CmImprimir
            // 
            CmImprimir.AutoSize = true;
            CmImprimir.FlatAppearance.BorderColor = Color.White;
            CmImprimir.FlatStyle = FlatStyle.Flat;
            CmImprimir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            CmImprimir.Location = new Point(884, 147);
            CmImprimir.Margin = new Padding(4, 3, 4, 3);
            CmImprimir.Name = "CmImprimir";
            CmImprimir.Size = new Size(78, 20);
            CmImprimir.TabIndex = 31;
            CmImprimir.TabStop = false;
            CmImprimir.Text = "Imprimir";
            CmImprimir.UseVisualStyleBackColor = true;
            // 
            // CmExcluir
            // 
            CmExcluir.BackColor = SystemColors.ControlLightLight;
            CmExcluir.Enabled = false;
            CmExcluir.FlatStyle = FlatStyle.Flat;
            CmExcluir.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            CmExcluir.Image = Properties.Resources.Excluir;
            CmExcluir.ImageAlign = ContentAlignment.MiddleLeft;
            CmExcluir.Location = new Point(1010, 72);
            CmExcluir.Margin = new Padding(2, 3, 2, 3);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new Size(124, 59);
            CmExcluir.TabIndex = 30;
            CmExcluir.TabStop = false;
            CmExcluir.Text = "E&xcluir";
            CmExcluir.TextAlign = ContentAlignment.MiddleRight;
            CmExcluir.UseVisualStyleBackColor = false;
            CmExcluir.Click += CmExcluir_Click;
            // 
            // BTVoltar
            // 
            BTVoltar.BackColor = SystemColors.ControlLightLight;
            BTVoltar.FlatStyle = FlatStyle.Flat;
            BTVoltar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            BTVoltar.Image = Properties.Resources.Sair;
            BTVoltar.ImageAlign = ContentAlignment.MiddleLeft;
            BTVoltar.Location = new Point(1010, 134);
            BTVoltar.Margin = new Padding(2, 3, 2, 3);
            BTVoltar.Name = "BTVoltar";
            BTVoltar.Size = new Size(124, 59);
            BTVoltar.TabIndex = 32;
            BTVoltar.Text = "&Sair";
            BTVoltar.TextAlign = ContentAlignment.MiddleRight;
            BTVoltar.UseVisualStyleBackColor = false;
            BTVoltar.Click += BtSair_Click;
            // 
            // CmAvancar
            // 
            CmAvancar.BackColor = SystemColors.ControlLightLight;
            CmAvancar.FlatStyle = FlatStyle.Flat;
            CmAvancar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            CmAvancar.Image = Properties.Resources.Avancar;
            CmAvancar.ImageAlign = ContentAlignment.MiddleRight;
            CmAvancar.Location = new Point(1010, 10);
            CmAvancar.Margin = new Padding(2, 3, 2, 3);
            CmAvancar.Name = "CmAvancar";
            CmAvancar.Size = new Size(124, 59);
            CmAvancar.TabIndex = 28;
            CmAvancar.Text = "F11\r\nAvançar";
            CmAvancar.TextAlign = ContentAlignment.MiddleLeft;
            CmAvancar.UseVisualStyleBackColor = false;
            CmAvancar.Click += CmAvancar_Click;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F);
            label6.Location = new Point(538, 180);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(84, 15);
            label6.TabIndex = 23;
            label6.Text = "Intermediador";
            // 
            // CmIntermediador
            // 
            CmIntermediador.BackColor = Color.FromArgb(255, 255, 192);
            CmIntermediador.DisplayMember = "None";
            CmIntermediador.DropDownStyle = ComboBoxStyle.DropDownList;
            CmIntermediador.FlatStyle = FlatStyle.Flat;
            CmIntermediador.Font = new Font("Microsoft Sans Serif", 9F);
            CmIntermediador.FormattingEnabled = true;
            CmIntermediador.Location = new Point(642, 176);
            CmIntermediador.Margin = new Padding(2, 3, 2, 3);
            CmIntermediador.Name = "CmIntermediador";
            CmIntermediador.Size = new Size(194, 23);
            CmIntermediador.TabIndex = 24;
            CmIntermediador.TabStop = false;
            // 
            // CmObservacao
            // 
            CmObservacao.Font = new Font("Microsoft Sans Serif", 9F);
            CmObservacao.Location = new Point(108, 228);
            CmObservacao.MaxLength = 6000;
            CmObservacao.Multiline = true;
            CmObservacao.Name = "CmObservacao";
            CmObservacao.Size = new Size(1026, 65);
            CmObservacao.TabIndex = 26;
            CmObservacao.TabStop = false;
            CmObservacao.Leave += CmObservacao_Leave;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F);
            label1.Location = new Point(10, 228);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(72, 30);
            label1.TabIndex = 25;
            label1.Text = "Observação\r\nInterna\r\n";
            // 
            // CmDados
            // 
            CmDados.Font = new Font("Microsoft Sans Serif", 9F);
            CmDados.Location = new Point(229, 10);
            CmDados.MaxLength = 0;
            CmDados.Multiline = true;
            CmDados.Name = "CmDados";
            CmDados.ScrollBars = ScrollBars.Vertical;
            CmDados.Size = new Size(607, 51);
            CmDados.TabIndex = 2;
            CmDados.TabStop = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F);
            label4.Location = new Point(538, 154);
            label4.Margin = new Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new Size(48, 15);
            label4.TabIndex = 19;
            label4.Text = "Origem";
            // 
            // CmOrigem
            // 
            CmOrigem.BackColor = Color.FromArgb(255, 255, 192);
            CmOrigem.DisplayMember = "None";
            CmOrigem.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOrigem.FlatStyle = FlatStyle.Flat;
            CmOrigem.Font = new Font("Microsoft Sans Serif", 9F);
            CmOrigem.FormattingEnabled = true;
            CmOrigem.Location = new Point(642, 150);
            CmOrigem.Margin = new Padding(2, 3, 2, 3);
            CmOrigem.Name = "CmOrigem";
            CmOrigem.Size = new Size(194, 23);
            CmOrigem.TabIndex = 20;
            CmOrigem.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F);
            label3.Location = new Point(537, 98);
            label3.Name = "label3";
            label3.Size = new Size(117, 15);
            label3.TabIndex = 17;
            label3.Text = "Previsão de Entrega";
            // 
            // CmDataEntrega
            // 
            CmDataEntrega.CustomFormat = "";
            CmDataEntrega.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataEntrega.Format = DateTimePickerFormat.Short;
            CmDataEntrega.Location = new Point(738, 95);
            CmDataEntrega.Name = "CmDataEntrega";
            CmDataEntrega.Size = new Size(98, 21);
            CmDataEntrega.TabIndex = 18;
            CmDataEntrega.ValueChanged += EvPularCamposDataDateTimePicker;
            CmDataEntrega.Leave += CmDataEntrega_Leave;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Microsoft Sans Serif", 9F);
            label16.Location = new Point(11, 98);
            label16.Margin = new Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new Size(61, 15);
            label16.TabIndex = 5;
            label16.Text = "Operação";
            // 
            // CmOperacao
            // 
            CmOperacao.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmOperacao.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmOperacao.BackColor = Color.FromArgb(255, 255, 192);
            CmOperacao.DisplayMember = "None";
            CmOperacao.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOperacao.DropDownWidth = 400;
            CmOperacao.FlatStyle = FlatStyle.Flat;
            CmOperacao.Font = new Font("Microsoft Sans Serif", 9F);
            CmOperacao.FormattingEnabled = true;
            CmOperacao.Location = new Point(108, 94);
            CmOperacao.Margin = new Padding(2, 3, 2, 3);
            CmOperacao.Name = "CmOperacao";
            CmOperacao.Size = new Size(266, 23);
            CmOperacao.TabIndex = 6;
            CmOperacao.Leave += TbOperacao_Leave;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 9F);
            label10.Location = new Point(11, 154);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(90, 15);
            label10.TabIndex = 9;
            label10.Text = "Tipo do Pedido";
            // 
            // CmTipoPedido
            // 
            CmTipoPedido.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmTipoPedido.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmTipoPedido.BackColor = Color.FromArgb(255, 255, 192);
            CmTipoPedido.DisplayMember = "None";
            CmTipoPedido.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipoPedido.DropDownWidth = 400;
            CmTipoPedido.FlatStyle = FlatStyle.Flat;
            CmTipoPedido.Font = new Font("Microsoft Sans Serif", 9F);
            CmTipoPedido.FormattingEnabled = true;
            CmTipoPedido.Location = new Point(108, 150);
            CmTipoPedido.Margin = new Padding(2, 3, 2, 3);
            CmTipoPedido.Name = "CmTipoPedido";
            CmTipoPedido.Size = new Size(266, 23);
            CmTipoPedido.TabIndex = 10;
            // 
            // TbCliente
            // 
            TbCliente.Font = new Font("Microsoft Sans Serif", 9F);
            TbCliente.Location = new Point(108, 11);
            TbCliente.MaxLength = 6;
            TbCliente.Name = "TbCliente";
            TbCliente.Size = new Size(105, 21);
            TbCliente.TabIndex = 1;
            TbCliente.KeyDown += CmAgente_KeyDown;
            TbCliente.Leave += TbCliente_Leave;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 9F);
            label11.Location = new Point(11, 14);
            label11.Name = "label11";
            label11.Size = new Size(45, 15);
            label11.TabIndex = 0;
            label11.Text = "Cliente";
            // 
            // CmTextoFiscal
            // 
            CmTextoFiscal.Font = new Font("Microsoft Sans Serif", 9F);
            CmTextoFiscal.Location = new Point(108, 206);
            CmTextoFiscal.MaxLength = 1800;
            CmTextoFiscal.Name = "CmTextoFiscal";
            CmTextoFiscal.Size = new Size(1026, 21);
            CmTextoFiscal.TabIndex = 14;
            CmTextoFiscal.TabStop = false;
            CmTextoFiscal.Leave += cmTexto_Leave;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new Font("Microsoft Sans Serif", 9F);
            label30.Location = new Point(537, 70);
            label30.Name = "label30";
            label30.Size = new Size(92, 15);
            label30.TabIndex = 15;
            label30.Text = "Data do Pedido";
            // 
            // CmData
            // 
            CmData.CustomFormat = "";
            CmData.Font = new Font("Microsoft Sans Serif", 9F);
            CmData.Format = DateTimePickerFormat.Short;
            CmData.Location = new Point(738, 67);
            CmData.Name = "CmData";
            CmData.Size = new Size(98, 21);
            CmData.TabIndex = 16;
            CmData.ValueChanged += EvPularCamposDataDateTimePicker;
            CmData.Leave += TbData_Leave;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new Font("Microsoft Sans Serif", 9F);
            label15.Location = new Point(11, 70);
            label15.Margin = new Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new Size(60, 15);
            label15.TabIndex = 3;
            label15.Text = "Vendedor";
            // 
            // CmVendedores
            // 
            CmVendedores.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmVendedores.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmVendedores.BackColor = Color.FromArgb(255, 255, 192);
            CmVendedores.DropDownStyle = ComboBoxStyle.DropDownList;
            CmVendedores.DropDownWidth = 400;
            CmVendedores.FlatStyle = FlatStyle.Flat;
            CmVendedores.Font = new Font("Microsoft Sans Serif", 9F);
            CmVendedores.FormattingEnabled = true;
            CmVendedores.Location = new Point(108, 66);
            CmVendedores.Margin = new Padding(2, 3, 2, 3);
            CmVendedores.Name = "CmVendedores";
            CmVendedores.Size = new Size(266, 23);
            CmVendedores.TabIndex = 4;
            CmVendedores.Leave += TbVendedor_Leave;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 9F);
            label14.Location = new Point(11, 126);
            label14.Margin = new Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new Size(57, 15);
            label14.TabIndex = 7;
            label14.Text = "Natureza";
            // 
            // CmNatureza
            // 
            CmNatureza.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmNatureza.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmNatureza.BackColor = Color.FromArgb(255, 255, 192);
            CmNatureza.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNatureza.DropDownWidth = 400;
            CmNatureza.FlatStyle = FlatStyle.Flat;
            CmNatureza.Font = new Font("Microsoft Sans Serif", 9F);
            CmNatureza.FormattingEnabled = true;
            CmNatureza.Location = new Point(108, 122);
            CmNatureza.Margin = new Padding(2, 3, 2, 3);
            CmNatureza.Name = "CmNatureza";
            CmNatureza.Size = new Size(266, 23);
            CmNatureza.TabIndex = 8;
            CmNatureza.Leave += cmNatureza_Leave;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F);
            label2.Location = new Point(11, 209);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(84, 15);
            label2.TabIndex = 13;
            label2.Text = "Texto para NF";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(CmImpostosSync);
            tabPage2.Location = new Point(4, 32);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1140, 540);
            tabPage2.TabIndex = 2;
            tabPage2.Text = "Impostos";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // CmImpostosSync
            // 
            CmImpostosSync.AccessibleName = "Table";
            CmImpostosSync.AllowEditing = false;
            CmImpostosSync.AllowFiltering = true;
            CmImpostosSync.AllowResizingColumns = true;
            CmImpostosSync.AllowStandardTab = true;
            CmImpostosSync.AutoGenerateColumns = false;
            CmImpostosSync.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            CmImpostosSync.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            CmImpostosSync.HeaderRowHeight = 25;
            CmImpostosSync.Location = new Point(0, 4);
            CmImpostosSync.Name = "CmImpostosSync";
            CmImpostosSync.RowHeaderWidth = 20D;
            CmImpostosSync.RowHeight = 20;
            CmImpostosSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            CmImpostosSync.Size = new Size(1140, 536);
            CmImpostosSync.Style.BorderColor = Color.FromArgb(100, 100, 100);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.TabIndex = 105;
            CmImpostosSync.Text = "Grid";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(CmTempoGravacao);
            tabPage3.Controls.Add(CmTempoLeitura);
            tabPage3.Controls.Add(CmCPGNome);
            tabPage3.Controls.Add(CmFinanceiro);
            tabPage3.Controls.Add(CmDeducoes);
            tabPage3.Controls.Add(panel2);
            tabPage3.Controls.Add(panel1);
            tabPage3.Location = new Point(4, 32);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(1140, 540);
            tabPage3.TabIndex = 3;
            tabPage3.Text = "Totais";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // CmTempoGravacao
            // 
            CmTempoGravacao.AutoSize = true;
            CmTempoGravacao.Font = new Font("Cascadia Mono", 9.75F);
            CmTempoGravacao.Location = new Point(9, 353);
            CmTempoGravacao.Margin = new Padding(2, 0, 2, 0);
            CmTempoGravacao.Name = "CmTempoGravacao";
            CmTempoGravacao.Size = new Size(144, 17);
            CmTempoGravacao.TabIndex = 90;
            CmTempoGravacao.Text = "Tempo de Gravação";
            CmTempoGravacao.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmTempoLeitura
            // 
            CmTempoLeitura.AutoSize = true;
            CmTempoLeitura.Font = new Font("Cascadia Mono", 9.75F);
            CmTempoLeitura.Location = new Point(9, 322);
            CmTempoLeitura.Margin = new Padding(2, 0, 2, 0);
            CmTempoLeitura.Name = "CmTempoLeitura";
            CmTempoLeitura.Size = new Size(136, 17);
            CmTempoLeitura.TabIndex = 89;
            CmTempoLeitura.Text = "Tempo de Leitura";
            CmTempoLeitura.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmCPGNome
            // 
            CmCPGNome.AutoSize = true;
            CmCPGNome.Font = new Font("Cascadia Mono", 9.75F);
            CmCPGNome.Location = new Point(9, 291);
            CmCPGNome.Margin = new Padding(2, 0, 2, 0);
            CmCPGNome.Name = "CmCPGNome";
            CmCPGNome.Size = new Size(176, 17);
            CmCPGNome.TabIndex = 88;
            CmCPGNome.Text = "Condição de Pagamento";
            CmCPGNome.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmFinanceiro
            // 
            CmFinanceiro.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmFinanceiro.FullRowSelect = true;
            CmFinanceiro.GridLines = true;
            CmFinanceiro.Location = new Point(443, 264);
            CmFinanceiro.Name = "CmFinanceiro";
            CmFinanceiro.Size = new Size(694, 276);
            CmFinanceiro.TabIndex = 87;
            CmFinanceiro.TabStop = false;
            CmFinanceiro.UseCompatibleStateImageBehavior = false;
            CmFinanceiro.View = View.Details;
            // 
            // CmDeducoes
            // 
            CmDeducoes.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmDeducoes.FullRowSelect = true;
            CmDeducoes.GridLines = true;
            CmDeducoes.Location = new Point(443, 6);
            CmDeducoes.Name = "CmDeducoes";
            CmDeducoes.Size = new Size(694, 250);
            CmDeducoes.TabIndex = 86;
            CmDeducoes.UseCompatibleStateImageBehavior = false;
            CmDeducoes.View = View.Details;
            // 
            // panel2
            // 
            panel2.BackColor = Color.LightYellow;
            panel2.Controls.Add(label43);
            panel2.Controls.Add(TbTaxaEntrega);
            panel2.Controls.Add(label17);
            panel2.Controls.Add(label13);
            panel2.Controls.Add(label18);
            panel2.Controls.Add(label19);
            panel2.Controls.Add(label20);
            panel2.Controls.Add(label23);
            panel2.Controls.Add(label7);
            panel2.Controls.Add(CmMercadoria);
            panel2.Controls.Add(CmAcrescimos);
            panel2.Controls.Add(CmDescontos);
            panel2.Controls.Add(CmImposto);
            panel2.Controls.Add(CmServico);
            panel2.Controls.Add(CmVrPedido);
            panel2.Location = new Point(226, 6);
            panel2.Name = "panel2";
            panel2.Size = new Size(211, 250);
            panel2.TabIndex = 85;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new Font("Microsoft Sans Serif", 8.25F);
            label43.Location = new Point(9, 203);
            label43.Margin = new Padding(2, 0, 2, 0);
            label43.Name = "label43";
            label43.Size = new Size(71, 13);
            label43.TabIndex = 98;
            label43.Text = "Taxa Entrega";
            // 
            // TbTaxaEntrega
            // 
            TbTaxaEntrega.Font = new Font("Microsoft Sans Serif", 8.25F);
            TbTaxaEntrega.Location = new Point(105, 200);
            TbTaxaEntrega.MaxLength = 10;
            TbTaxaEntrega.Name = "TbTaxaEntrega";
            TbTaxaEntrega.Size = new Size(97, 20);
            TbTaxaEntrega.TabIndex = 97;
            TbTaxaEntrega.TabStop = false;
            TbTaxaEntrega.TextAlign = HorizontalAlignment.Right;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Microsoft Sans Serif", 8.25F);
            label17.Location = new Point(10, 173);
            label17.Margin = new Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new Size(68, 13);
            label17.TabIndex = 96;
            label17.Text = "Vr do Pedido";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 8.25F);
            label13.Location = new Point(10, 113);
            label13.Margin = new Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new Size(61, 13);
            label13.TabIndex = 90;
            label13.Text = "Acréscimos";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new Font("Microsoft Sans Serif", 8.25F);
            label18.Location = new Point(10, 143);
            label18.Margin = new Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new Size(58, 13);
            label18.TabIndex = 92;
            label18.Text = "Descontos";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new Font("Microsoft Sans Serif", 8.25F);
            label19.Location = new Point(10, 23);
            label19.Name = "label19";
            label19.Size = new Size(73, 13);
            label19.TabIndex = 84;
            label19.Text = "Vr Mercadoria";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new Font("Microsoft Sans Serif", 8.25F);
            label20.Location = new Point(10, 53);
            label20.Name = "label20";
            label20.Size = new Size(56, 13);
            label20.TabIndex = 86;
            label20.Text = "Vr Serviço";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new Font("Microsoft Sans Serif", 8.25F);
            label23.Location = new Point(10, 83);
            label23.Margin = new Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new Size(76, 13);
            label23.TabIndex = 88;
            label23.Text = "Imposto a Déb";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 8.25F);
            label7.Location = new Point(-155, 205);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(72, 13);
            label7.TabIndex = 3;
            label7.Text = "Valor da Nota";
            // 
            // CmMercadoria
            // 
            CmMercadoria.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmMercadoria.Location = new Point(106, 20);
            CmMercadoria.MaxLength = 15;
            CmMercadoria.Name = "CmMercadoria";
            CmMercadoria.Size = new Size(97, 20);
            CmMercadoria.TabIndex = 85;
            CmMercadoria.TabStop = false;
            CmMercadoria.TextAlign = HorizontalAlignment.Right;
            // 
            // CmAcrescimos
            // 
            CmAcrescimos.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmAcrescimos.Location = new Point(106, 110);
            CmAcrescimos.MaxLength = 60;
            CmAcrescimos.Name = "CmAcrescimos";
            CmAcrescimos.Size = new Size(97, 20);
            CmAcrescimos.TabIndex = 91;
            CmAcrescimos.TabStop = false;
            CmAcrescimos.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDescontos
            // 
            CmDescontos.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmDescontos.Location = new Point(106, 140);
            CmDescontos.MaxLength = 15;
            CmDescontos.Name = "CmDescontos";
            CmDescontos.Size = new Size(97, 20);
            CmDescontos.TabIndex = 93;
            CmDescontos.TabStop = false;
            CmDescontos.TextAlign = HorizontalAlignment.Right;
            // 
            // CmImposto
            // 
            CmImposto.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmImposto.Location = new Point(106, 80);
            CmImposto.MaxLength = 60;
            CmImposto.Name = "CmImposto";
            CmImposto.Size = new Size(97, 20);
            CmImposto.TabIndex = 89;
            CmImposto.TabStop = false;
            CmImposto.TextAlign = HorizontalAlignment.Right;
            // 
            // CmServico
            // 
            CmServico.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmServico.Location = new Point(106, 50);
            CmServico.MaxLength = 15;
            CmServico.Name = "CmServico";
            CmServico.Size = new Size(97, 20);
            CmServico.TabIndex = 87;
            CmServico.TabStop = false;
            CmServico.TextAlign = HorizontalAlignment.Right;
            // 
            // CmVrPedido
            // 
            CmVrPedido.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmVrPedido.Location = new Point(106, 170);
            CmVrPedido.MaxLength = 10;
            CmVrPedido.Name = "CmVrPedido";
            CmVrPedido.Size = new Size(97, 20);
            CmVrPedido.TabIndex = 95;
            CmVrPedido.TabStop = false;
            CmVrPedido.TextAlign = HorizontalAlignment.Right;
            // 
            // panel1
            // 
            panel1.BackColor = Color.LightYellow;
            panel1.Controls.Add(label37);
            panel1.Controls.Add(label38);
            panel1.Controls.Add(label39);
            panel1.Controls.Add(label27);
            panel1.Controls.Add(label36);
            panel1.Controls.Add(label26);
            panel1.Controls.Add(label34);
            panel1.Controls.Add(CmPesoLiquido);
            panel1.Controls.Add(CmIPI);
            panel1.Controls.Add(CmVolume);
            panel1.Controls.Add(CmPesoBruto);
            panel1.Controls.Add(CmICMS);
            panel1.Controls.Add(CmST);
            panel1.Controls.Add(CmISS);
            panel1.Location = new Point(9, 6);
            panel1.Name = "panel1";
            panel1.Size = new Size(211, 250);
            panel1.TabIndex = 84;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new Font("Microsoft Sans Serif", 8.25F);
            label37.Location = new Point(4, 23);
            label37.Name = "label37";
            label37.Size = new Size(86, 13);
            label37.TabIndex = 90;
            label37.Text = "Peso Líquido Kg";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new Font("Microsoft Sans Serif", 8.25F);
            label38.Location = new Point(4, 53);
            label38.Name = "label38";
            label38.Size = new Size(75, 13);
            label38.TabIndex = 91;
            label38.Text = "Peso Bruto Kg";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new Font("Microsoft Sans Serif", 8.25F);
            label39.Location = new Point(4, 83);
            label39.Margin = new Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new Size(59, 13);
            label39.TabIndex = 92;
            label39.Text = "Volume m3";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new Font("Microsoft Sans Serif", 8.25F);
            label27.Location = new Point(4, 113);
            label27.Margin = new Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new Size(20, 13);
            label27.TabIndex = 93;
            label27.Text = "IPI";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new Font("Microsoft Sans Serif", 8.25F);
            label36.Location = new Point(4, 143);
            label36.Margin = new Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new Size(80, 13);
            label36.TabIndex = 94;
            label36.Text = "ICMS / Simples";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new Font("Cascadia Mono", 8.25F);
            label26.Location = new Point(4, 173);
            label26.Margin = new Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new Size(19, 15);
            label26.TabIndex = 95;
            label26.Text = "ST";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new Font("Microsoft Sans Serif", 8.25F);
            label34.Location = new Point(4, 203);
            label34.Margin = new Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new Size(24, 13);
            label34.TabIndex = 96;
            label34.Text = "ISS";
            // 
            // CmPesoLiquido
            // 
            CmPesoLiquido.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmPesoLiquido.Location = new Point(103, 20);
            CmPesoLiquido.MaxLength = 15;
            CmPesoLiquido.Name = "CmPesoLiquido";
            CmPesoLiquido.Size = new Size(100, 20);
            CmPesoLiquido.TabIndex = 82;
            CmPesoLiquido.TabStop = false;
            CmPesoLiquido.TextAlign = HorizontalAlignment.Right;
            // 
            // CmIPI
            // 
            CmIPI.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmIPI.Location = new Point(103, 110);
            CmIPI.MaxLength = 60;
            CmIPI.Name = "CmIPI";
            CmIPI.Size = new Size(100, 20);
            CmIPI.TabIndex = 85;
            CmIPI.TabStop = false;
            CmIPI.TextAlign = HorizontalAlignment.Right;
            // 
            // CmVolume
            // 
            CmVolume.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmVolume.Location = new Point(103, 80);
            CmVolume.MaxLength = 60;
            CmVolume.Name = "CmVolume";
            CmVolume.Size = new Size(100, 20);
            CmVolume.TabIndex = 84;
            CmVolume.TabStop = false;
            CmVolume.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPesoBruto
            // 
            CmPesoBruto.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmPesoBruto.Location = new Point(103, 50);
            CmPesoBruto.MaxLength = 15;
            CmPesoBruto.Name = "CmPesoBruto";
            CmPesoBruto.Size = new Size(100, 20);
            CmPesoBruto.TabIndex = 83;
            CmPesoBruto.TabStop = false;
            CmPesoBruto.TextAlign = HorizontalAlignment.Right;
            // 
            // CmICMS
            // 
            CmICMS.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmICMS.Location = new Point(103, 140);
            CmICMS.MaxLength = 15;
            CmICMS.Name = "CmICMS";
            CmICMS.Size = new Size(100, 20);
            CmICMS.TabIndex = 86;
            CmICMS.TabStop = false;
            CmICMS.TextAlign = HorizontalAlignment.Right;
            // 
            // CmST
            // 
            CmST.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmST.Location = new Point(103, 170);
            CmST.MaxLength = 15;
            CmST.Name = "CmST";
            CmST.Size = new Size(100, 20);
            CmST.TabIndex = 87;
            CmST.TabStop = false;
            CmST.TextAlign = HorizontalAlignment.Right;
            // 
            // CmISS
            // 
            CmISS.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmISS.Location = new Point(103, 200);
            CmISS.MaxLength = 10;
            CmISS.Name = "CmISS";
            CmISS.Size = new Size(100, 20);
            CmISS.TabIndex = 88;
            CmISS.TabStop = false;
            CmISS.TextAlign = HorizontalAlignment.Right;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(LvAnotacoes);
            tabPage4.Location = new Point(4, 32);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new Padding(3);
            tabPage4.Size = new Size(1140, 540);
            tabPage4.TabIndex = 4;
            tabPage4.Text = "Anotações";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // LvAnotacoes
            // 
            LvAnotacoes.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LvAnotacoes.FullRowSelect = true;
            LvAnotacoes.GridLines = true;
            LvAnotacoes.Location = new Point(3, 3);
            LvAnotacoes.Name = "LvAnotacoes";
            LvAnotacoes.Size = new Size(1137, 534);
            LvAnotacoes.TabIndex = 89;
            LvAnotacoes.TabStop = false;
            LvAnotacoes.UseCompatibleStateImageBehavior = false;
            LvAnotacoes.View = View.Details;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(TbUltimoPedido);
            tabPage5.Controls.Add(BtMemoria);
            tabPage5.Controls.Add(label12);
            tabPage5.Controls.Add(CmTipoInicial);
            tabPage5.Controls.Add(label25);
            tabPage5.Controls.Add(CmOrigemInicial);
            tabPage5.Controls.Add(label46);
            tabPage5.Controls.Add(CmCPGInicial);
            tabPage5.Controls.Add(label24);
            tabPage5.Controls.Add(CmIntermediadorInicial);
            tabPage5.Controls.Add(CmTransportadoraInicialNome);
            tabPage5.Controls.Add(CmTransportadoraInicial);
            tabPage5.Controls.Add(label5);
            tabPage5.Controls.Add(label40);
            tabPage5.Controls.Add(CmVendedorInicial);
            tabPage5.Controls.Add(CmClienteInicialNome);
            tabPage5.Controls.Add(CmClienteInicial);
            tabPage5.Controls.Add(label29);
            tabPage5.Controls.Add(CmFilialInicial);
            tabPage5.Controls.Add(label31);
            tabPage5.Controls.Add(label33);
            tabPage5.Controls.Add(CmCCustoInicial);
            tabPage5.Controls.Add(label41);
            tabPage5.Controls.Add(CmOperacaoInicial);
            tabPage5.Controls.Add(label42);
            tabPage5.Controls.Add(CmNaturezaInicial);
            tabPage5.Location = new Point(4, 32);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new Padding(3);
            tabPage5.Size = new Size(1140, 540);
            tabPage5.TabIndex = 6;
            tabPage5.Text = "Memória";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // TbUltimoPedido
            // 
            TbUltimoPedido.BackColor = Color.Cornsilk;
            TbUltimoPedido.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            TbUltimoPedido.Location = new Point(644, 41);
            TbUltimoPedido.MaxLength = 10000;
            TbUltimoPedido.Multiline = true;
            TbUltimoPedido.Name = "TbUltimoPedido";
            TbUltimoPedido.ScrollBars = ScrollBars.Vertical;
            TbUltimoPedido.Size = new Size(487, 444);
            TbUltimoPedido.TabIndex = 128;
            TbUltimoPedido.TabStop = false;
            // 
            // BtMemoria
            // 
            BtMemoria.BackColor = Color.Snow;
            BtMemoria.BackgroundImageLayout = ImageLayout.Center;
            BtMemoria.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            BtMemoria.Image = Properties.Resources.Memoria;
            BtMemoria.ImageAlign = ContentAlignment.TopCenter;
            BtMemoria.Location = new Point(36, 382);
            BtMemoria.Name = "BtMemoria";
            BtMemoria.Size = new Size(81, 68);
            BtMemoria.TabIndex = 127;
            BtMemoria.TabStop = false;
            BtMemoria.Text = "Memória";
            BtMemoria.TextAlign = ContentAlignment.BottomCenter;
            BtMemoria.TextImageRelation = TextImageRelation.ImageAboveText;
            BtMemoria.UseVisualStyleBackColor = false;
            BtMemoria.Click += BtMemoria_Click;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Microsoft Sans Serif", 8.25F);
            label12.Location = new Point(31, 336);
            label12.Margin = new Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new Size(79, 13);
            label12.TabIndex = 125;
            label12.Text = "Tipo de Pedido";
            // 
            // CmTipoInicial
            // 
            CmTipoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmTipoInicial.DisplayMember = "None";
            CmTipoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipoInicial.FlatStyle = FlatStyle.Flat;
            CmTipoInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmTipoInicial.FormattingEnabled = true;
            CmTipoInicial.Location = new Point(123, 332);
            CmTipoInicial.Margin = new Padding(2, 3, 2, 3);
            CmTipoInicial.Name = "CmTipoInicial";
            CmTipoInicial.Size = new Size(412, 21);
            CmTipoInicial.TabIndex = 126;
            CmTipoInicial.TabStop = false;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new Font("Microsoft Sans Serif", 8.25F);
            label25.Location = new Point(70, 306);
            label25.Margin = new Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new Size(40, 13);
            label25.TabIndex = 123;
            label25.Text = "Origem";
            // 
            // CmOrigemInicial
            // 
            CmOrigemInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmOrigemInicial.DisplayMember = "None";
            CmOrigemInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOrigemInicial.FlatStyle = FlatStyle.Flat;
            CmOrigemInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmOrigemInicial.FormattingEnabled = true;
            CmOrigemInicial.Location = new Point(123, 302);
            CmOrigemInicial.Margin = new Padding(2, 3, 2, 3);
            CmOrigemInicial.Name = "CmOrigemInicial";
            CmOrigemInicial.Size = new Size(412, 21);
            CmOrigemInicial.TabIndex = 124;
            CmOrigemInicial.TabStop = false;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new Font("Microsoft Sans Serif", 8.25F);
            label46.Location = new Point(21, 276);
            label46.Margin = new Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new Size(89, 13);
            label46.TabIndex = 121;
            label46.Text = "Cond Pagamento";
            // 
            // CmCPGInicial
            // 
            CmCPGInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmCPGInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCPGInicial.FlatStyle = FlatStyle.Flat;
            CmCPGInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmCPGInicial.FormattingEnabled = true;
            CmCPGInicial.Location = new Point(123, 272);
            CmCPGInicial.Margin = new Padding(2, 3, 2, 3);
            CmCPGInicial.Name = "CmCPGInicial";
            CmCPGInicial.Size = new Size(412, 21);
            CmCPGInicial.TabIndex = 122;
            CmCPGInicial.TabStop = false;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new Font("Microsoft Sans Serif", 8.25F);
            label24.Location = new Point(39, 246);
            label24.Margin = new Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new Size(71, 13);
            label24.TabIndex = 102;
            label24.Text = "Intermediador";
            // 
            // CmIntermediadorInicial
            // 
            CmIntermediadorInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmIntermediadorInicial.DisplayMember = "None";
            CmIntermediadorInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmIntermediadorInicial.FlatStyle = FlatStyle.Flat;
            CmIntermediadorInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmIntermediadorInicial.FormattingEnabled = true;
            CmIntermediadorInicial.Location = new Point(123, 242);
            CmIntermediadorInicial.Margin = new Padding(2, 3, 2, 3);
            CmIntermediadorInicial.Name = "CmIntermediadorInicial";
            CmIntermediadorInicial.Size = new Size(412, 21);
            CmIntermediadorInicial.TabIndex = 103;
            CmIntermediadorInicial.TabStop = false;
            // 
            // CmTransportadoraInicialNome
            // 
            CmTransportadoraInicialNome.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmTransportadoraInicialNome.Location = new Point(202, 215);
            CmTransportadoraInicialNome.MaxLength = 15;
            CmTransportadoraInicialNome.Name = "CmTransportadoraInicialNome";
            CmTransportadoraInicialNome.Size = new Size(333, 20);
            CmTransportadoraInicialNome.TabIndex = 101;
            CmTransportadoraInicialNome.TabStop = false;
            // 
            // CmTransportadoraInicial
            // 
            CmTransportadoraInicial.CharacterCasing = CharacterCasing.Upper;
            CmTransportadoraInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmTransportadoraInicial.Location = new Point(123, 215);
            CmTransportadoraInicial.MaxLength = 15;
            CmTransportadoraInicial.Name = "CmTransportadoraInicial";
            CmTransportadoraInicial.Size = new Size(73, 20);
            CmTransportadoraInicial.TabIndex = 100;
            CmTransportadoraInicial.TabStop = false;
            CmTransportadoraInicial.KeyDown += CmTransportadora_KeyDown;
            CmTransportadoraInicial.Leave += CmTransportadora_Leave;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 8.25F);
            label5.Location = new Point(31, 218);
            label5.Name = "label5";
            label5.Size = new Size(79, 13);
            label5.TabIndex = 99;
            label5.Text = "Transportadora";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new Font("Microsoft Sans Serif", 8.25F);
            label40.Location = new Point(57, 189);
            label40.Margin = new Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new Size(53, 13);
            label40.TabIndex = 93;
            label40.Text = "Vendedor";
            // 
            // CmVendedorInicial
            // 
            CmVendedorInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmVendedorInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmVendedorInicial.FlatStyle = FlatStyle.Flat;
            CmVendedorInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmVendedorInicial.FormattingEnabled = true;
            CmVendedorInicial.Location = new Point(123, 185);
            CmVendedorInicial.Margin = new Padding(2, 3, 2, 3);
            CmVendedorInicial.Name = "CmVendedorInicial";
            CmVendedorInicial.Size = new Size(412, 21);
            CmVendedorInicial.TabIndex = 94;
            CmVendedorInicial.TabStop = false;
            // 
            // CmClienteInicialNome
            // 
            CmClienteInicialNome.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmClienteInicialNome.Location = new Point(202, 38);
            CmClienteInicialNome.MaxLength = 15;
            CmClienteInicialNome.Name = "CmClienteInicialNome";
            CmClienteInicialNome.Size = new Size(333, 20);
            CmClienteInicialNome.TabIndex = 92;
            CmClienteInicialNome.TabStop = false;
            // 
            // CmClienteInicial
            // 
            CmClienteInicial.CharacterCasing = CharacterCasing.Upper;
            CmClienteInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmClienteInicial.Location = new Point(123, 38);
            CmClienteInicial.MaxLength = 15;
            CmClienteInicial.Name = "CmClienteInicial";
            CmClienteInicial.Size = new Size(73, 20);
            CmClienteInicial.TabIndex = 91;
            CmClienteInicial.TabStop = false;
            CmClienteInicial.KeyDown += CmClienteInicial_KeyDown;
            CmClienteInicial.Leave += CmClienteInicial_Leave;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new Font("Microsoft Sans Serif", 8.25F);
            label29.Location = new Point(80, 41);
            label29.Name = "label29";
            label29.Size = new Size(30, 13);
            label29.TabIndex = 90;
            label29.Text = "Clifor";
            // 
            // CmFilialInicial
            // 
            CmFilialInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmFilialInicial.DisplayMember = "None";
            CmFilialInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFilialInicial.FlatStyle = FlatStyle.Flat;
            CmFilialInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmFilialInicial.FormattingEnabled = true;
            CmFilialInicial.Location = new Point(123, 65);
            CmFilialInicial.Margin = new Padding(2, 3, 2, 3);
            CmFilialInicial.Name = "CmFilialInicial";
            CmFilialInicial.Size = new Size(412, 21);
            CmFilialInicial.TabIndex = 89;
            CmFilialInicial.TabStop = false;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new Font("Microsoft Sans Serif", 8.25F);
            label31.Location = new Point(83, 69);
            label31.Margin = new Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new Size(27, 13);
            label31.TabIndex = 88;
            label31.Text = "Filial";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new Font("Microsoft Sans Serif", 8.25F);
            label33.Location = new Point(51, 159);
            label33.Margin = new Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new Size(59, 13);
            label33.TabIndex = 82;
            label33.Text = "C de Custo";
            // 
            // CmCCustoInicial
            // 
            CmCCustoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmCCustoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCCustoInicial.FlatStyle = FlatStyle.Flat;
            CmCCustoInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmCCustoInicial.FormattingEnabled = true;
            CmCCustoInicial.Location = new Point(123, 155);
            CmCCustoInicial.Margin = new Padding(2, 3, 2, 3);
            CmCCustoInicial.Name = "CmCCustoInicial";
            CmCCustoInicial.Size = new Size(412, 21);
            CmCCustoInicial.TabIndex = 83;
            CmCCustoInicial.TabStop = false;
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new Font("Microsoft Sans Serif", 8.25F);
            label41.Location = new Point(56, 129);
            label41.Margin = new Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new Size(54, 13);
            label41.TabIndex = 80;
            label41.Text = "Operação";
            // 
            // CmOperacaoInicial
            // 
            CmOperacaoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmOperacaoInicial.DisplayMember = "None";
            CmOperacaoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOperacaoInicial.FlatStyle = FlatStyle.Flat;
            CmOperacaoInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmOperacaoInicial.FormattingEnabled = true;
            CmOperacaoInicial.Location = new Point(123, 125);
            CmOperacaoInicial.Margin = new Padding(2, 3, 2, 3);
            CmOperacaoInicial.Name = "CmOperacaoInicial";
            CmOperacaoInicial.Size = new Size(412, 21);
            CmOperacaoInicial.TabIndex = 81;
            CmOperacaoInicial.TabStop = false;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new Font("Microsoft Sans Serif", 8.25F);
            label42.Location = new Point(60, 99);
            label42.Margin = new Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new Size(50, 13);
            label42.TabIndex = 84;
            label42.Text = "Natureza";
            // 
            // CmNaturezaInicial
            // 
            CmNaturezaInicial.BackColor = Color.FromArgb(255, 255, 192);
            CmNaturezaInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNaturezaInicial.FlatStyle = FlatStyle.Flat;
            CmNaturezaInicial.Font = new Font("Microsoft Sans Serif", 8.25F);
            CmNaturezaInicial.FormattingEnabled = true;
            CmNaturezaInicial.Location = new Point(123, 95);
            CmNaturezaInicial.Margin = new Padding(2, 3, 2, 3);
            CmNaturezaInicial.Name = "CmNaturezaInicial";
            CmNaturezaInicial.Size = new Size(412, 21);
            CmNaturezaInicial.TabIndex = 85;
            CmNaturezaInicial.TabStop = false;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F);
            label8.Location = new Point(708, 16);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(33, 15);
            label8.TabIndex = 7;
            label8.Text = "Filial";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9F);
            label9.Location = new Point(10, 16);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(59, 15);
            label9.TabIndex = 0;
            label9.Text = "Id Pedido";
            // 
            // LbSituacao
            // 
            LbSituacao.AutoSize = true;
            LbSituacao.Font = new Font("Microsoft Sans Serif", 9F);
            LbSituacao.Location = new Point(76, 41);
            LbSituacao.Margin = new Padding(2, 0, 2, 0);
            LbSituacao.Name = "LbSituacao";
            LbSituacao.Size = new Size(55, 15);
            LbSituacao.TabIndex = 2;
            LbSituacao.Text = "Situação";
            LbSituacao.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmFuncoes
            // 
            CmFuncoes.BackColor = Color.FromArgb(255, 255, 192);
            CmFuncoes.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFuncoes.DropDownWidth = 250;
            CmFuncoes.FlatStyle = FlatStyle.Flat;
            CmFuncoes.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            CmFuncoes.FormattingEnabled = true;
            CmFuncoes.Location = new Point(988, 9);
            CmFuncoes.Margin = new Padding(2, 3, 2, 3);
            CmFuncoes.Name = "CmFuncoes";
            CmFuncoes.Size = new Size(153, 26);
            CmFuncoes.TabIndex = 11;
            CmFuncoes.TabStop = false;
            CmFuncoes.SelectedIndexChanged += cmFuncoes_SelectedIndexChanged;
            CmFuncoes.SelectedValueChanged += cmFuncoes_SelectedIndexChanged;
            // 
            // CmNumeroExterno
            // 
            CmNumeroExterno.Font = new Font("Microsoft Sans Serif", 9F);
            CmNumeroExterno.Location = new Point(495, 41);
            CmNumeroExterno.MaxLength = 15;
            CmNumeroExterno.Name = "CmNumeroExterno";
            CmNumeroExterno.Size = new Size(162, 21);
            CmNumeroExterno.TabIndex = 6;
            CmNumeroExterno.Leave += CmNumeroExterno_Leave;
            CmNumeroExterno.TabStop = false;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new Font("Microsoft Sans Serif", 9F);
            label22.Location = new Point(382, 44);
            label22.Margin = new Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new Size(104, 15);
            label22.TabIndex = 5;
            label22.Text = "Código no Cliente";
            // 
            // CmNumeroInterno
            // 
            CmNumeroInterno.Font = new Font("Microsoft Sans Serif", 9F);
            CmNumeroInterno.Location = new Point(495, 13);
            CmNumeroInterno.MaxLength = 60;
            CmNumeroInterno.Name = "CmNumeroInterno";
            CmNumeroInterno.Size = new Size(162, 21);
            CmNumeroInterno.TabIndex = 4;
            CmNumeroInterno.Leave += CmNumeroInterno_Leave;
            CmNumeroInterno.TabStop = false;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new Font("Microsoft Sans Serif", 9F);
            label28.Location = new Point(382, 16);
            label28.Margin = new Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new Size(87, 15);
            label28.TabIndex = 3;
            label28.Text = "Código Interno";
            // 
            // CmFilial
            // 
            CmFilial.BackColor = Color.FromArgb(255, 255, 192);
            CmFilial.DisplayMember = "None";
            CmFilial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFilial.DropDownWidth = 400;
            CmFilial.FlatStyle = FlatStyle.Flat;
            CmFilial.Font = new Font("Microsoft Sans Serif", 9F);
            CmFilial.FormattingEnabled = true;
            CmFilial.Location = new Point(774, 12);
            CmFilial.Margin = new Padding(2, 3, 2, 3);
            CmFilial.Name = "CmFilial";
            CmFilial.Size = new Size(134, 23);
            CmFilial.TabIndex = 8;
            CmFilial.Enter += CmFilial_Enter;
            CmFilial.Leave += CmFilial_Leave;
            // 
            // CmTic
            // 
            CmTic.Font = new Font("Microsoft Sans Serif", 9F);
            CmTic.Location = new Point(774, 44);
            CmTic.MaxLength = 12;
            CmTic.Name = "CmTic";
            CmTic.Size = new Size(134, 21);
            CmTic.TabIndex = 10;
            CmTic.TabStop = false;
            CmTic.Leave += CmTic_Leave;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new Font("Microsoft Sans Serif", 9F);
            label35.Location = new Point(708, 47);
            label35.Margin = new Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new Size(23, 15);
            label35.TabIndex = 9;
            label35.Text = "Tic";
            // 
            // FmPedidosSaida
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new Size(1165, 661);
            Controls.Add(CmTic);
            Controls.Add(label35);
            Controls.Add(CmFilial);
            Controls.Add(CmNumeroInterno);
            Controls.Add(label28);
            Controls.Add(CmNumeroExterno);
            Controls.Add(label22);
            Controls.Add(CmFuncoes);
            Controls.Add(LbSituacao);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(TabPedido);
            Controls.Add(CmId);
            Font = new Font("Microsoft Sans Serif", 8.25F);
            KeyPreview = true;
            Margin = new Padding(2, 3, 2, 3);
            Name = "FmPedidosSaida";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Pedidos de Saída          [FmPedidosSaida]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            TabPedido.ResumeLayout(false);
            CmTab.ResumeLayout(false);
            CmTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmItensSync).EndInit();
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)CmImpostosSync).EndInit();
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
