using Syncfusion.WinForms.DataGrid;
using System.Windows.Forms;

namespace TortaVio.Movimentacao
{
    partial class FmMVEntradaXML
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmMVEntradaXML));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            Syncfusion.Windows.Forms.PdfViewer.MessageBoxSettings messageBoxSettings1 = new Syncfusion.Windows.Forms.PdfViewer.MessageBoxSettings();
            Syncfusion.Windows.PdfViewer.PdfViewerPrinterSettings pdfViewerPrinterSettings1 = new Syncfusion.Windows.PdfViewer.PdfViewerPrinterSettings();
            Syncfusion.Windows.Forms.PdfViewer.TextSearchSettings textSearchSettings1 = new Syncfusion.Windows.Forms.PdfViewer.TextSearchSettings();
            this.cmTip = new System.Windows.Forms.ToolTip(this.components);
            this.CmNumero = new System.Windows.Forms.TextBox();
            this.CmSerie = new System.Windows.Forms.TextBox();
            this.CmErro = new System.Windows.Forms.ErrorProvider(this.components);
            this.CmTab = new System.Windows.Forms.TabControl();
            this.CmAbaNota = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label54 = new System.Windows.Forms.Label();
            this.TbDespesaOutras = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.TbDespesaSeguro = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.TbDespesaFrete = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label28 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.TbDespesaFora = new System.Windows.Forms.TextBox();
            this.CkReajuste = new System.Windows.Forms.CheckBox();
            this.CKImprimirEtiqueta = new System.Windows.Forms.CheckBox();
            this.label67 = new System.Windows.Forms.Label();
            this.DtCompetencia = new System.Windows.Forms.DateTimePicker();
            this.CmFecharPedido = new System.Windows.Forms.CheckBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.CkAjustarImpostos = new System.Windows.Forms.CheckBox();
            this.label56 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.CmPedido = new System.Windows.Forms.TextBox();
            this.CmChave = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.CmId = new System.Windows.Forms.TextBox();
            this.CbFuncoes = new System.Windows.Forms.ComboBox();
            this.CmCalculaST = new System.Windows.Forms.CheckBox();
            this.CmCalculaIPI = new System.Windows.Forms.CheckBox();
            this.CmVariacaoCusto = new System.Windows.Forms.CheckBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.CmAvancar = new System.Windows.Forms.Button();
            this.CmSair = new System.Windows.Forms.Button();
            this.label49 = new System.Windows.Forms.Label();
            this.CmDiasReserva = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.CmTipoNota = new System.Windows.Forms.ComboBox();
            this.CmFilial = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CmDados = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CmCCustos = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CmTipoEmissao = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CmDataEntrada = new System.Windows.Forms.DateTimePicker();
            this.label16 = new System.Windows.Forms.Label();
            this.CmOperacao = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.CmAgente = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CmFornecedorTexto = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.CmDataEmissao = new System.Windows.Forms.DateTimePicker();
            this.label15 = new System.Windows.Forms.Label();
            this.CmVendedores = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.CmNatureza = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CmAbaItens = new System.Windows.Forms.TabPage();
            this.GridImpostos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label68 = new System.Windows.Forms.Label();
            this.CbCCT = new System.Windows.Forms.ComboBox();
            this.label62 = new System.Windows.Forms.Label();
            this.CmItemPedido = new System.Windows.Forms.TextBox();
            this.CmCadastraProdutos = new System.Windows.Forms.Button();
            this.CmMesmoCFOP = new System.Windows.Forms.CheckBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.CmUnidadeLanc = new System.Windows.Forms.ComboBox();
            this.label46 = new System.Windows.Forms.Label();
            this.CmGTIN = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.CmCEST = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CmNCM = new System.Windows.Forms.TextBox();
            this.CmUnidadeInterna = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.CmQuantidaMov = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.TbProporcao = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.CmNome = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.CmCodigo = new System.Windows.Forms.TextBox();
            this.CmCFOP = new System.Windows.Forms.ComboBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.CmValor = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.CmProdutoNome = new System.Windows.Forms.TextBox();
            this.LbUnidade = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.CmVrUnitario = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.CmQuantidade = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.CmProduto = new System.Windows.Forms.TextBox();
            this.label43 = new System.Windows.Forms.Label();
            this.CmItem = new System.Windows.Forms.TextBox();
            this.CmEditarItem = new System.Windows.Forms.Button();
            this.GridItens = new System.Windows.Forms.DataGridView();
            this.CmAbaImpostos = new System.Windows.Forms.TabPage();
            this.GridImpostosGeral = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.CmAbaTotais = new System.Windows.Forms.TabPage();
            this.CmFinanceiroPedido = new System.Windows.Forms.ListView();
            this.CmFinanceiro = new System.Windows.Forms.ListView();
            this.CmDeducoes = new System.Windows.Forms.ListView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.CmMercadoria = new System.Windows.Forms.TextBox();
            this.CmAcrescimos = new System.Windows.Forms.TextBox();
            this.CmDescontos = new System.Windows.Forms.TextBox();
            this.CmImposto = new System.Windows.Forms.TextBox();
            this.CmServico = new System.Windows.Forms.TextBox();
            this.CmValorNota = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.CmPesoLiquido = new System.Windows.Forms.TextBox();
            this.CmIPI = new System.Windows.Forms.TextBox();
            this.CmVolume = new System.Windows.Forms.TextBox();
            this.CmPesoBruto = new System.Windows.Forms.TextBox();
            this.CmICMS = new System.Windows.Forms.TextBox();
            this.CmST = new System.Windows.Forms.TextBox();
            this.CmISS = new System.Windows.Forms.TextBox();
            this.CmAbaLotes = new System.Windows.Forms.TabPage();
            this.cmSeriesProdutos = new System.Windows.Forms.ListView();
            this.cmLotes = new System.Windows.Forms.ListView();
            this.CmAbaPedido = new System.Windows.Forms.TabPage();
            this.CmPedidoOperacao = new System.Windows.Forms.TextBox();
            this.CmPedidoComprador = new System.Windows.Forms.TextBox();
            this.CmPedidoFilial = new System.Windows.Forms.TextBox();
            this.CmPedidoTransportadora = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.CmPedidoObservacao = new System.Windows.Forms.TextBox();
            this.label58 = new System.Windows.Forms.Label();
            this.CmPedidoTextoFiscal = new System.Windows.Forms.TextBox();
            this.label59 = new System.Windows.Forms.Label();
            this.CmPedidoSituacao = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.CmPedidoId = new System.Windows.Forms.TextBox();
            this.CmPedidos = new System.Windows.Forms.DataGridView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CmVinculoPedidoItemTexto = new System.Windows.Forms.Label();
            this.CmVinculoPedidoTexto = new System.Windows.Forms.Label();
            this.CmVinculoNotaItemTexto = new System.Windows.Forms.Label();
            this.CmVincular = new System.Windows.Forms.Button();
            this.label66 = new System.Windows.Forms.Label();
            this.CmVinculoPedidoItem = new System.Windows.Forms.TextBox();
            this.label65 = new System.Windows.Forms.Label();
            this.CmVinculoPedido = new System.Windows.Forms.TextBox();
            this.label63 = new System.Windows.Forms.Label();
            this.CmVinculoNotaItem = new System.Windows.Forms.TextBox();
            this.CmAbaXML = new System.Windows.Forms.TabPage();
            this.CmExibeXML = new System.Windows.Forms.TreeView();
            this.CmAbaDanfe = new System.Windows.Forms.TabPage();
            this.CmExibeDanfe = new Syncfusion.Windows.Forms.PdfViewer.PdfViewerControl();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.CkAdvertencias = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).BeginInit();
            this.CmTab.SuspendLayout();
            this.CmAbaNota.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.CmAbaItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridImpostos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridItens)).BeginInit();
            this.CmAbaImpostos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridImpostosGeral)).BeginInit();
            this.CmAbaTotais.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.CmAbaLotes.SuspendLayout();
            this.CmAbaPedido.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmPedidos)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.CmAbaXML.SuspendLayout();
            this.CmAbaDanfe.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmTip
            // 
            this.cmTip.IsBalloon = true;
            this.cmTip.ShowAlways = true;
            // 
            // CmNumero
            // 
            this.CmNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNumero.Location = new System.Drawing.Point(276, 125);
            this.CmNumero.MaxLength = 8;
            this.CmNumero.Name = "CmNumero";
            this.CmNumero.ReadOnly = true;
            this.CmNumero.Size = new System.Drawing.Size(123, 21);
            this.CmNumero.TabIndex = 11;
            this.CmNumero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cmTip.SetToolTip(this.CmNumero, "Entre com o número do título");
            this.CmNumero.Enter += new System.EventHandler(this.CmNumero_Enter);
            this.CmNumero.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmNumero_KeyDown);
            this.CmNumero.Leave += new System.EventHandler(this.CmNumero_Leave);
            // 
            // CmSerie
            // 
            this.CmSerie.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSerie.Location = new System.Drawing.Point(80, 125);
            this.CmSerie.MaxLength = 8;
            this.CmSerie.Name = "CmSerie";
            this.CmSerie.ReadOnly = true;
            this.CmSerie.Size = new System.Drawing.Size(106, 21);
            this.CmSerie.TabIndex = 49;
            this.CmSerie.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cmTip.SetToolTip(this.CmSerie, "Entre com o número do título");
            // 
            // CmErro
            // 
            this.CmErro.ContainerControl = this;
            // 
            // CmTab
            // 
            this.CmTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.CmTab.Controls.Add(this.CmAbaNota);
            this.CmTab.Controls.Add(this.CmAbaItens);
            this.CmTab.Controls.Add(this.CmAbaImpostos);
            this.CmTab.Controls.Add(this.CmAbaTotais);
            this.CmTab.Controls.Add(this.CmAbaLotes);
            this.CmTab.Controls.Add(this.CmAbaPedido);
            this.CmTab.Controls.Add(this.CmAbaXML);
            this.CmTab.Controls.Add(this.CmAbaDanfe);
            this.CmTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmTab.Location = new System.Drawing.Point(10, 13);
            this.CmTab.Name = "CmTab";
            this.CmTab.SelectedIndex = 0;
            this.CmTab.Size = new System.Drawing.Size(1219, 636);
            this.CmTab.TabIndex = 0;
            this.CmTab.TabStop = false;
            this.CmTab.SelectedIndexChanged += new System.EventHandler(this.CmTab_SelectedIndexChanged);
            // 
            // CmAbaNota
            // 
            this.CmAbaNota.AutoScrollMargin = new System.Drawing.Size(0, 240);
            this.CmAbaNota.Controls.Add(this.CkAdvertencias);
            this.CmAbaNota.Controls.Add(this.panel5);
            this.CmAbaNota.Controls.Add(this.panel3);
            this.CmAbaNota.Controls.Add(this.CmSerie);
            this.CmAbaNota.Controls.Add(this.CkReajuste);
            this.CmAbaNota.Controls.Add(this.CKImprimirEtiqueta);
            this.CmAbaNota.Controls.Add(this.label67);
            this.CmAbaNota.Controls.Add(this.DtCompetencia);
            this.CmAbaNota.Controls.Add(this.CmFecharPedido);
            this.CmAbaNota.Controls.Add(this.panel4);
            this.CmAbaNota.Controls.Add(this.label56);
            this.CmAbaNota.Controls.Add(this.label21);
            this.CmAbaNota.Controls.Add(this.CmPedido);
            this.CmAbaNota.Controls.Add(this.CmChave);
            this.CmAbaNota.Controls.Add(this.label55);
            this.CmAbaNota.Controls.Add(this.CmId);
            this.CmAbaNota.Controls.Add(this.CbFuncoes);
            this.CmAbaNota.Controls.Add(this.CmCalculaST);
            this.CmAbaNota.Controls.Add(this.CmCalculaIPI);
            this.CmAbaNota.Controls.Add(this.CmVariacaoCusto);
            this.CmAbaNota.Controls.Add(this.richTextBox1);
            this.CmAbaNota.Controls.Add(this.CmAvancar);
            this.CmAbaNota.Controls.Add(this.CmSair);
            this.CmAbaNota.Controls.Add(this.label49);
            this.CmAbaNota.Controls.Add(this.CmDiasReserva);
            this.CmAbaNota.Controls.Add(this.label48);
            this.CmAbaNota.Controls.Add(this.CmTipoNota);
            this.CmAbaNota.Controls.Add(this.CmFilial);
            this.CmAbaNota.Controls.Add(this.label9);
            this.CmAbaNota.Controls.Add(this.label8);
            this.CmAbaNota.Controls.Add(this.CmNumero);
            this.CmAbaNota.Controls.Add(this.label1);
            this.CmAbaNota.Controls.Add(this.CmDados);
            this.CmAbaNota.Controls.Add(this.label6);
            this.CmAbaNota.Controls.Add(this.CmCCustos);
            this.CmAbaNota.Controls.Add(this.label4);
            this.CmAbaNota.Controls.Add(this.CmTipoEmissao);
            this.CmAbaNota.Controls.Add(this.label3);
            this.CmAbaNota.Controls.Add(this.CmDataEntrada);
            this.CmAbaNota.Controls.Add(this.label16);
            this.CmAbaNota.Controls.Add(this.CmOperacao);
            this.CmAbaNota.Controls.Add(this.label10);
            this.CmAbaNota.Controls.Add(this.CmAgente);
            this.CmAbaNota.Controls.Add(this.label11);
            this.CmAbaNota.Controls.Add(this.CmFornecedorTexto);
            this.CmAbaNota.Controls.Add(this.label30);
            this.CmAbaNota.Controls.Add(this.CmDataEmissao);
            this.CmAbaNota.Controls.Add(this.label15);
            this.CmAbaNota.Controls.Add(this.CmVendedores);
            this.CmAbaNota.Controls.Add(this.label14);
            this.CmAbaNota.Controls.Add(this.CmNatureza);
            this.CmAbaNota.Controls.Add(this.label2);
            this.CmAbaNota.Location = new System.Drawing.Point(4, 32);
            this.CmAbaNota.Name = "CmAbaNota";
            this.CmAbaNota.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaNota.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaNota.TabIndex = 0;
            this.CmAbaNota.Text = "Nota";
            this.CmAbaNota.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightYellow;
            this.panel5.Controls.Add(this.label54);
            this.panel5.Controls.Add(this.TbDespesaOutras);
            this.panel5.Controls.Add(this.label53);
            this.panel5.Controls.Add(this.TbDespesaSeguro);
            this.panel5.Controls.Add(this.label52);
            this.panel5.Controls.Add(this.label50);
            this.panel5.Controls.Add(this.label51);
            this.panel5.Controls.Add(this.TbDespesaFrete);
            this.panel5.Location = new System.Drawing.Point(1031, 68);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(167, 132);
            this.panel5.TabIndex = 51;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label54.Location = new System.Drawing.Point(12, 99);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(44, 14);
            this.label54.TabIndex = 7;
            this.label54.Text = "Outras";
            // 
            // TbDespesaOutras
            // 
            this.TbDespesaOutras.Enabled = false;
            this.TbDespesaOutras.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.TbDespesaOutras.Location = new System.Drawing.Point(69, 96);
            this.TbDespesaOutras.MaxLength = 15;
            this.TbDespesaOutras.Name = "TbDespesaOutras";
            this.TbDespesaOutras.Size = new System.Drawing.Size(78, 20);
            this.TbDespesaOutras.TabIndex = 6;
            this.TbDespesaOutras.TabStop = false;
            this.TbDespesaOutras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label53.Location = new System.Drawing.Point(12, 72);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(47, 14);
            this.label53.TabIndex = 5;
            this.label53.Text = "Seguro";
            // 
            // TbDespesaSeguro
            // 
            this.TbDespesaSeguro.Enabled = false;
            this.TbDespesaSeguro.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.TbDespesaSeguro.Location = new System.Drawing.Point(69, 69);
            this.TbDespesaSeguro.MaxLength = 15;
            this.TbDespesaSeguro.Name = "TbDespesaSeguro";
            this.TbDespesaSeguro.Size = new System.Drawing.Size(78, 20);
            this.TbDespesaSeguro.TabIndex = 4;
            this.TbDespesaSeguro.TabStop = false;
            this.TbDespesaSeguro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label52.Location = new System.Drawing.Point(12, 45);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(36, 14);
            this.label52.TabIndex = 3;
            this.label52.Text = "Frete";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label50.Location = new System.Drawing.Point(10, 20);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(148, 14);
            this.label50.TabIndex = 1;
            this.label50.Text = "Despesas Dentro da Nota:";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label51.Location = new System.Drawing.Point(-155, 205);
            this.label51.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(72, 13);
            this.label51.TabIndex = 0;
            this.label51.Text = "Valor da Nota";
            // 
            // TbDespesaFrete
            // 
            this.TbDespesaFrete.Enabled = false;
            this.TbDespesaFrete.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.TbDespesaFrete.Location = new System.Drawing.Point(69, 42);
            this.TbDespesaFrete.MaxLength = 15;
            this.TbDespesaFrete.Name = "TbDespesaFrete";
            this.TbDespesaFrete.Size = new System.Drawing.Size(78, 20);
            this.TbDespesaFrete.TabIndex = 2;
            this.TbDespesaFrete.TabStop = false;
            this.TbDespesaFrete.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.LightYellow;
            this.panel3.Controls.Add(this.label28);
            this.panel3.Controls.Add(this.label32);
            this.panel3.Controls.Add(this.TbDespesaFora);
            this.panel3.Location = new System.Drawing.Point(1031, 211);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(167, 90);
            this.panel3.TabIndex = 50;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.label28.Location = new System.Drawing.Point(18, 15);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(125, 14);
            this.label28.TabIndex = 1;
            this.label28.Text = "Despesa Fora da Nota";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label32.Location = new System.Drawing.Point(-155, 205);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(72, 13);
            this.label32.TabIndex = 0;
            this.label32.Text = "Valor da Nota";
            // 
            // TbDespesaFora
            // 
            this.TbDespesaFora.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.TbDespesaFora.Location = new System.Drawing.Point(46, 49);
            this.TbDespesaFora.MaxLength = 15;
            this.TbDespesaFora.Name = "TbDespesaFora";
            this.TbDespesaFora.Size = new System.Drawing.Size(78, 20);
            this.TbDespesaFora.TabIndex = 2;
            this.TbDespesaFora.TabStop = false;
            this.TbDespesaFora.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CkReajuste
            // 
            this.CkReajuste.AutoSize = true;
            this.CkReajuste.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CkReajuste.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.CkReajuste.Location = new System.Drawing.Point(497, 530);
            this.CkReajuste.Name = "CkReajuste";
            this.CkReajuste.Size = new System.Drawing.Size(130, 20);
            this.CkReajuste.TabIndex = 48;
            this.CkReajuste.TabStop = false;
            this.CkReajuste.Text = "Reajustar Preços";
            this.CkReajuste.UseVisualStyleBackColor = true;
            // 
            // CKImprimirEtiqueta
            // 
            this.CKImprimirEtiqueta.AutoSize = true;
            this.CKImprimirEtiqueta.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CKImprimirEtiqueta.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.CKImprimirEtiqueta.Location = new System.Drawing.Point(497, 502);
            this.CKImprimirEtiqueta.Name = "CKImprimirEtiqueta";
            this.CKImprimirEtiqueta.Size = new System.Drawing.Size(132, 20);
            this.CKImprimirEtiqueta.TabIndex = 47;
            this.CKImprimirEtiqueta.TabStop = false;
            this.CKImprimirEtiqueta.Text = "Imprimir Etiquetas";
            this.CKImprimirEtiqueta.UseVisualStyleBackColor = true;
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label67.Location = new System.Drawing.Point(9, 189);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(126, 15);
            this.label67.TabIndex = 14;
            this.label67.Text = "Data de Competência";
            // 
            // DtCompetencia
            // 
            this.DtCompetencia.CustomFormat = "";
            this.DtCompetencia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DtCompetencia.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtCompetencia.Location = new System.Drawing.Point(311, 186);
            this.DtCompetencia.Name = "DtCompetencia";
            this.DtCompetencia.Size = new System.Drawing.Size(88, 21);
            this.DtCompetencia.TabIndex = 15;
            this.DtCompetencia.Leave += new System.EventHandler(this.DtCompetencia_Leave);
            // 
            // CmFecharPedido
            // 
            this.CmFecharPedido.AutoSize = true;
            this.CmFecharPedido.Checked = true;
            this.CmFecharPedido.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmFecharPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CmFecharPedido.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.CmFecharPedido.Location = new System.Drawing.Point(497, 474);
            this.CmFecharPedido.Name = "CmFecharPedido";
            this.CmFecharPedido.Size = new System.Drawing.Size(279, 20);
            this.CmFecharPedido.TabIndex = 42;
            this.CmFecharPedido.TabStop = false;
            this.CmFecharPedido.Text = "Fechar o pedido após a gravação da nota";
            this.CmFecharPedido.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.Beige;
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.CkAjustarImpostos);
            this.panel4.Location = new System.Drawing.Point(1031, 312);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(167, 74);
            this.panel4.TabIndex = 43;
            // 
            // CkAjustarImpostos
            // 
            this.CkAjustarImpostos.AutoSize = true;
            this.CkAjustarImpostos.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CkAjustarImpostos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CkAjustarImpostos.Location = new System.Drawing.Point(10, 10);
            this.CkAjustarImpostos.Name = "CkAjustarImpostos";
            this.CkAjustarImpostos.Size = new System.Drawing.Size(132, 49);
            this.CkAjustarImpostos.TabIndex = 0;
            this.CkAjustarImpostos.TabStop = false;
            this.CkAjustarImpostos.Text = "Ajustar impostos\r\napós entrada\r\ndos itens?  ";
            this.CkAjustarImpostos.UseVisualStyleBackColor = true;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label56.Location = new System.Drawing.Point(9, 43);
            this.label56.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(41, 15);
            this.label56.TabIndex = 2;
            this.label56.Text = "Chave";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label21.Location = new System.Drawing.Point(9, 277);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(190, 15);
            this.label21.TabIndex = 21;
            this.label21.Text = "Pedido de Entrada a ser Atendido";
            // 
            // CmPedido
            // 
            this.CmPedido.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedido.Location = new System.Drawing.Point(312, 273);
            this.CmPedido.MaxLength = 9;
            this.CmPedido.Name = "CmPedido";
            this.CmPedido.Size = new System.Drawing.Size(87, 21);
            this.CmPedido.TabIndex = 22;
            this.CmPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmPedido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmPedido_KeyDown);
            this.CmPedido.Leave += new System.EventHandler(this.CmPedido_Leave);
            // 
            // CmChave
            // 
            this.CmChave.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CmChave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmChave.Location = new System.Drawing.Point(80, 40);
            this.CmChave.MaxLength = 60;
            this.CmChave.Name = "CmChave";
            this.CmChave.Size = new System.Drawing.Size(319, 21);
            this.CmChave.TabIndex = 3;
            this.CmChave.TabStop = false;
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label55.Location = new System.Drawing.Point(9, 17);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(46, 15);
            this.label55.TabIndex = 0;
            this.label55.Text = "Id XML";
            // 
            // CmId
            // 
            this.CmId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmId.Location = new System.Drawing.Point(80, 14);
            this.CmId.MaxLength = 10;
            this.CmId.Name = "CmId";
            this.CmId.Size = new System.Drawing.Size(74, 21);
            this.CmId.TabIndex = 1;
            this.CmId.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmId.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CmId_KeyUp);
            this.CmId.Leave += new System.EventHandler(this.CmId_Leave);
            // 
            // CbFuncoes
            // 
            this.CbFuncoes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CbFuncoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbFuncoes.DropDownWidth = 300;
            this.CbFuncoes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbFuncoes.Font = new System.Drawing.Font("Cascadia Mono", 12F);
            this.CbFuncoes.FormattingEnabled = true;
            this.CbFuncoes.Location = new System.Drawing.Point(1047, 14);
            this.CbFuncoes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CbFuncoes.Name = "CbFuncoes";
            this.CbFuncoes.Size = new System.Drawing.Size(151, 29);
            this.CbFuncoes.TabIndex = 46;
            this.CbFuncoes.TabStop = false;
            this.CbFuncoes.Visible = false;
            this.CbFuncoes.SelectedIndexChanged += new System.EventHandler(this.CmFuncoes_SelectedIndexChanged);
            // 
            // CmCalculaST
            // 
            this.CmCalculaST.AutoSize = true;
            this.CmCalculaST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CmCalculaST.Location = new System.Drawing.Point(497, 418);
            this.CmCalculaST.Name = "CmCalculaST";
            this.CmCalculaST.Size = new System.Drawing.Size(326, 20);
            this.CmCalculaST.TabIndex = 40;
            this.CmCalculaST.TabStop = false;
            this.CmCalculaST.Text = "Calcular ST pela regra quando NÂO existir na nota";
            this.CmCalculaST.UseVisualStyleBackColor = true;
            this.CmCalculaST.Visible = false;
            // 
            // CmCalculaIPI
            // 
            this.CmCalculaIPI.AutoSize = true;
            this.CmCalculaIPI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CmCalculaIPI.Location = new System.Drawing.Point(497, 390);
            this.CmCalculaIPI.Name = "CmCalculaIPI";
            this.CmCalculaIPI.Size = new System.Drawing.Size(323, 20);
            this.CmCalculaIPI.TabIndex = 39;
            this.CmCalculaIPI.TabStop = false;
            this.CmCalculaIPI.Text = "Calcular IPI pela regra quando NÂO existir na nota";
            this.CmCalculaIPI.UseVisualStyleBackColor = true;
            this.CmCalculaIPI.Visible = false;
            // 
            // CmVariacaoCusto
            // 
            this.CmVariacaoCusto.AutoSize = true;
            this.CmVariacaoCusto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CmVariacaoCusto.Location = new System.Drawing.Point(497, 446);
            this.CmVariacaoCusto.Name = "CmVariacaoCusto";
            this.CmVariacaoCusto.Size = new System.Drawing.Size(346, 20);
            this.CmVariacaoCusto.TabIndex = 41;
            this.CmVariacaoCusto.TabStop = false;
            this.CmVariacaoCusto.Text = "Mostrar a variação de custo após a gravação da nota";
            this.CmVariacaoCusto.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBox1.ForeColor = System.Drawing.Color.Red;
            this.richTextBox1.Location = new System.Drawing.Point(9, 445);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Size = new System.Drawing.Size(423, 151);
            this.richTextBox1.TabIndex = 38;
            this.richTextBox1.TabStop = false;
            this.richTextBox1.Text = resources.GetString("richTextBox1.Text");
            // 
            // CmAvancar
            // 
            this.CmAvancar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CmAvancar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmAvancar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.CmAvancar.Image = global::TortaVio.Properties.Resources.Avancar;
            this.CmAvancar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmAvancar.Location = new System.Drawing.Point(1031, 426);
            this.CmAvancar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmAvancar.Name = "CmAvancar";
            this.CmAvancar.Size = new System.Drawing.Size(167, 74);
            this.CmAvancar.TabIndex = 44;
            this.CmAvancar.Text = "F11\r\nAvançar";
            this.CmAvancar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmAvancar.UseVisualStyleBackColor = false;
            this.CmAvancar.Click += new System.EventHandler(this.CmAvancar_Click);
            // 
            // CmSair
            // 
            this.CmSair.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.CmSair.Image = global::TortaVio.Properties.Resources.Sair;
            this.CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmSair.Location = new System.Drawing.Point(1031, 508);
            this.CmSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmSair.Name = "CmSair";
            this.CmSair.Size = new System.Drawing.Size(167, 74);
            this.CmSair.TabIndex = 45;
            this.CmSair.TabStop = false;
            this.CmSair.Text = "Sair";
            this.CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmSair.UseVisualStyleBackColor = false;
            this.CmSair.Click += new System.EventHandler(this.CmSair_Click);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label49.Location = new System.Drawing.Point(366, 250);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(32, 15);
            this.label49.TabIndex = 20;
            this.label49.Text = "Dias";
            // 
            // CmDiasReserva
            // 
            this.CmDiasReserva.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmDiasReserva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDiasReserva.Location = new System.Drawing.Point(312, 247);
            this.CmDiasReserva.MaxLength = 16;
            this.CmDiasReserva.Name = "CmDiasReserva";
            this.CmDiasReserva.Size = new System.Drawing.Size(51, 21);
            this.CmDiasReserva.TabIndex = 19;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label48.Location = new System.Drawing.Point(9, 250);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(125, 15);
            this.label48.TabIndex = 18;
            this.label48.Text = "Reservar Estoque por";
            // 
            // CmTipoNota
            // 
            this.CmTipoNota.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoNota.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoNota.DropDownWidth = 300;
            this.CmTipoNota.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTipoNota.FormattingEnabled = true;
            this.CmTipoNota.Location = new System.Drawing.Point(80, 328);
            this.CmTipoNota.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmTipoNota.Name = "CmTipoNota";
            this.CmTipoNota.Size = new System.Drawing.Size(319, 23);
            this.CmTipoNota.TabIndex = 26;
            this.CmTipoNota.SelectedIndexChanged += new System.EventHandler(this.CmTipoNota_SelectedIndexChanged);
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
            this.CmFilial.Location = new System.Drawing.Point(80, 95);
            this.CmFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmFilial.Name = "CmFilial";
            this.CmFilial.Size = new System.Drawing.Size(319, 23);
            this.CmFilial.TabIndex = 7;
            this.CmFilial.Leave += new System.EventHandler(this.CmFilial_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label9.Location = new System.Drawing.Point(199, 131);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(72, 15);
            this.label9.TabIndex = 10;
            this.label9.Text = "Numeração";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label8.Location = new System.Drawing.Point(9, 99);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 15);
            this.label8.TabIndex = 6;
            this.label8.Text = "Filial";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(9, 128);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "Série";
            // 
            // CmDados
            // 
            this.CmDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDados.Location = new System.Drawing.Point(497, 250);
            this.CmDados.MaxLength = 10000;
            this.CmDados.Multiline = true;
            this.CmDados.Name = "CmDados";
            this.CmDados.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmDados.Size = new System.Drawing.Size(494, 124);
            this.CmDados.TabIndex = 37;
            this.CmDados.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new System.Drawing.Point(7, 420);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(66, 15);
            this.label6.TabIndex = 31;
            this.label6.Text = "C de Custo";
            // 
            // CmCCustos
            // 
            this.CmCCustos.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCCustos.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCCustos.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCCustos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCCustos.DropDownWidth = 300;
            this.CmCCustos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCCustos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCCustos.FormattingEnabled = true;
            this.CmCCustos.Location = new System.Drawing.Point(80, 416);
            this.CmCCustos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCCustos.Name = "CmCCustos";
            this.CmCCustos.Size = new System.Drawing.Size(319, 23);
            this.CmCCustos.TabIndex = 32;
            this.CmCCustos.SelectedIndexChanged += new System.EventHandler(this.CmCCustos_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(7, 390);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 15);
            this.label4.TabIndex = 29;
            this.label4.Text = "Emissão";
            // 
            // CmTipoEmissao
            // 
            this.CmTipoEmissao.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoEmissao.DisplayMember = "None";
            this.CmTipoEmissao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoEmissao.DropDownWidth = 300;
            this.CmTipoEmissao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoEmissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTipoEmissao.FormattingEnabled = true;
            this.CmTipoEmissao.Location = new System.Drawing.Point(80, 386);
            this.CmTipoEmissao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmTipoEmissao.Name = "CmTipoEmissao";
            this.CmTipoEmissao.Size = new System.Drawing.Size(319, 23);
            this.CmTipoEmissao.TabIndex = 30;
            this.CmTipoEmissao.SelectedIndexChanged += new System.EventHandler(this.CmTipoEmissao_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(9, 212);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(135, 15);
            this.label3.TabIndex = 16;
            this.label3.Text = "Data de Entrada Efetiva";
            // 
            // CmDataEntrada
            // 
            this.CmDataEntrada.CustomFormat = "";
            this.CmDataEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDataEntrada.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmDataEntrada.Location = new System.Drawing.Point(311, 209);
            this.CmDataEntrada.Name = "CmDataEntrada";
            this.CmDataEntrada.Size = new System.Drawing.Size(88, 21);
            this.CmDataEntrada.TabIndex = 17;
            this.CmDataEntrada.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label16.Location = new System.Drawing.Point(9, 70);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(61, 15);
            this.label16.TabIndex = 4;
            this.label16.Text = "Operação";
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
            this.CmOperacao.Location = new System.Drawing.Point(80, 66);
            this.CmOperacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOperacao.Name = "CmOperacao";
            this.CmOperacao.Size = new System.Drawing.Size(319, 23);
            this.CmOperacao.TabIndex = 5;
            this.CmOperacao.SelectedIndexChanged += new System.EventHandler(this.CmOperacao_SelectedIndexChanged);
            this.CmOperacao.Leave += new System.EventHandler(this.CmOperacao_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label10.Location = new System.Drawing.Point(7, 332);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 15);
            this.label10.TabIndex = 25;
            this.label10.Text = "Tipo Nota";
            // 
            // CmAgente
            // 
            this.CmAgente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmAgente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAgente.Location = new System.Drawing.Point(497, 39);
            this.CmAgente.MaxLength = 16;
            this.CmAgente.Name = "CmAgente";
            this.CmAgente.Size = new System.Drawing.Size(116, 21);
            this.CmAgente.TabIndex = 34;
            this.CmAgente.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmAgente_KeyDown);
            this.CmAgente.Leave += new System.EventHandler(this.CmAgente_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label11.Location = new System.Drawing.Point(497, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(70, 15);
            this.label11.TabIndex = 33;
            this.label11.Text = "Fornecedor";
            // 
            // CmFornecedorTexto
            // 
            this.CmFornecedorTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFornecedorTexto.Location = new System.Drawing.Point(497, 68);
            this.CmFornecedorTexto.MaxLength = 60;
            this.CmFornecedorTexto.Multiline = true;
            this.CmFornecedorTexto.Name = "CmFornecedorTexto";
            this.CmFornecedorTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmFornecedorTexto.Size = new System.Drawing.Size(494, 128);
            this.CmFornecedorTexto.TabIndex = 35;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label30.Location = new System.Drawing.Point(9, 166);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(147, 15);
            this.label30.TabIndex = 12;
            this.label30.Text = "Data de Emissão da Nota";
            // 
            // CmDataEmissao
            // 
            this.CmDataEmissao.CustomFormat = "";
            this.CmDataEmissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDataEmissao.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmDataEmissao.Location = new System.Drawing.Point(311, 163);
            this.CmDataEmissao.Name = "CmDataEmissao";
            this.CmDataEmissao.Size = new System.Drawing.Size(88, 21);
            this.CmDataEmissao.TabIndex = 13;
            this.CmDataEmissao.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            this.CmDataEmissao.Leave += new System.EventHandler(this.CmEmissao_Leave);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label15.Location = new System.Drawing.Point(6, 303);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(69, 15);
            this.label15.TabIndex = 23;
            this.label15.Text = "Comprador";
            // 
            // CmVendedores
            // 
            this.CmVendedores.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmVendedores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmVendedores.DropDownWidth = 300;
            this.CmVendedores.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmVendedores.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmVendedores.FormattingEnabled = true;
            this.CmVendedores.Location = new System.Drawing.Point(80, 299);
            this.CmVendedores.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmVendedores.Name = "CmVendedores";
            this.CmVendedores.Size = new System.Drawing.Size(319, 23);
            this.CmVendedores.TabIndex = 24;
            this.CmVendedores.SelectedIndexChanged += new System.EventHandler(this.CmVendedores_SelectedIndexChanged);
            this.CmVendedores.Leave += new System.EventHandler(this.CmVendedor_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label14.Location = new System.Drawing.Point(7, 361);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(57, 15);
            this.label14.TabIndex = 27;
            this.label14.Text = "Natureza";
            // 
            // CmNatureza
            // 
            this.CmNatureza.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmNatureza.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmNatureza.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmNatureza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmNatureza.DropDownWidth = 300;
            this.CmNatureza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmNatureza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNatureza.FormattingEnabled = true;
            this.CmNatureza.Location = new System.Drawing.Point(80, 357);
            this.CmNatureza.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmNatureza.Name = "CmNatureza";
            this.CmNatureza.Size = new System.Drawing.Size(319, 23);
            this.CmNatureza.TabIndex = 28;
            this.CmNatureza.SelectedIndexChanged += new System.EventHandler(this.CmNatureza_SelectedIndexChanged);
            this.CmNatureza.Leave += new System.EventHandler(this.CmNatureza_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(497, 231);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(37, 15);
            this.label2.TabIndex = 36;
            this.label2.Text = "Texto";
            // 
            // CmAbaItens
            // 
            this.CmAbaItens.Controls.Add(this.GridImpostos);
            this.CmAbaItens.Controls.Add(this.label68);
            this.CmAbaItens.Controls.Add(this.CbCCT);
            this.CmAbaItens.Controls.Add(this.label62);
            this.CmAbaItens.Controls.Add(this.CmItemPedido);
            this.CmAbaItens.Controls.Add(this.CmCadastraProdutos);
            this.CmAbaItens.Controls.Add(this.CmMesmoCFOP);
            this.CmAbaItens.Controls.Add(this.label47);
            this.CmAbaItens.Controls.Add(this.label35);
            this.CmAbaItens.Controls.Add(this.CmUnidadeLanc);
            this.CmAbaItens.Controls.Add(this.label46);
            this.CmAbaItens.Controls.Add(this.CmGTIN);
            this.CmAbaItens.Controls.Add(this.label45);
            this.CmAbaItens.Controls.Add(this.CmCEST);
            this.CmAbaItens.Controls.Add(this.label5);
            this.CmAbaItens.Controls.Add(this.CmNCM);
            this.CmAbaItens.Controls.Add(this.CmUnidadeInterna);
            this.CmAbaItens.Controls.Add(this.label44);
            this.CmAbaItens.Controls.Add(this.CmQuantidaMov);
            this.CmAbaItens.Controls.Add(this.label33);
            this.CmAbaItens.Controls.Add(this.TbProporcao);
            this.CmAbaItens.Controls.Add(this.label22);
            this.CmAbaItens.Controls.Add(this.CmNome);
            this.CmAbaItens.Controls.Add(this.label31);
            this.CmAbaItens.Controls.Add(this.CmCodigo);
            this.CmAbaItens.Controls.Add(this.CmCFOP);
            this.CmAbaItens.Controls.Add(this.label24);
            this.CmAbaItens.Controls.Add(this.label25);
            this.CmAbaItens.Controls.Add(this.CmValor);
            this.CmAbaItens.Controls.Add(this.label29);
            this.CmAbaItens.Controls.Add(this.CmProdutoNome);
            this.CmAbaItens.Controls.Add(this.LbUnidade);
            this.CmAbaItens.Controls.Add(this.label40);
            this.CmAbaItens.Controls.Add(this.CmVrUnitario);
            this.CmAbaItens.Controls.Add(this.label41);
            this.CmAbaItens.Controls.Add(this.CmQuantidade);
            this.CmAbaItens.Controls.Add(this.label42);
            this.CmAbaItens.Controls.Add(this.CmProduto);
            this.CmAbaItens.Controls.Add(this.label43);
            this.CmAbaItens.Controls.Add(this.CmItem);
            this.CmAbaItens.Controls.Add(this.CmEditarItem);
            this.CmAbaItens.Controls.Add(this.GridItens);
            this.CmAbaItens.Location = new System.Drawing.Point(4, 32);
            this.CmAbaItens.Name = "CmAbaItens";
            this.CmAbaItens.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaItens.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaItens.TabIndex = 2;
            this.CmAbaItens.Text = "Itens";
            this.CmAbaItens.UseVisualStyleBackColor = true;
            // 
            // GridImpostos
            // 
            this.GridImpostos.AccessibleName = "Table";
            this.GridImpostos.AllowEditing = false;
            this.GridImpostos.AllowStandardTab = true;
            this.GridImpostos.AutoGenerateColumns = false;
            this.GridImpostos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridImpostos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridImpostos.FrozenColumnCount = 1;
            this.GridImpostos.HeaderRowHeight = 25;
            this.GridImpostos.Location = new System.Drawing.Point(4, 467);
            this.GridImpostos.Name = "GridImpostos";
            this.GridImpostos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridImpostos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridImpostos.Size = new System.Drawing.Size(1212, 127);
            this.GridImpostos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridImpostos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostos.TabIndex = 83;
            this.GridImpostos.Text = "Grid";
            this.GridImpostos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label68.Location = new System.Drawing.Point(660, 140);
            this.label68.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(30, 15);
            this.label68.TabIndex = 25;
            this.label68.Text = "CCT";
            // 
            // CbCCT
            // 
            this.CbCCT.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CbCCT.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbCCT.BackColor = System.Drawing.Color.Cornsilk;
            this.CbCCT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbCCT.DropDownWidth = 600;
            this.CbCCT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CbCCT.FormattingEnabled = true;
            this.CbCCT.Location = new System.Drawing.Point(693, 136);
            this.CbCCT.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CbCCT.Name = "CbCCT";
            this.CbCCT.Size = new System.Drawing.Size(269, 23);
            this.CbCCT.TabIndex = 25;
            this.CbCCT.TabStop = false;
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label62.Location = new System.Drawing.Point(439, 140);
            this.label62.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(73, 15);
            this.label62.TabIndex = 81;
            this.label62.Text = "Item Pedido";
            // 
            // CmItemPedido
            // 
            this.CmItemPedido.BackColor = System.Drawing.Color.Cornsilk;
            this.CmItemPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmItemPedido.Location = new System.Drawing.Point(516, 137);
            this.CmItemPedido.MaxLength = 20;
            this.CmItemPedido.Name = "CmItemPedido";
            this.CmItemPedido.Size = new System.Drawing.Size(78, 21);
            this.CmItemPedido.TabIndex = 82;
            this.CmItemPedido.TabStop = false;
            this.CmItemPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmCadastraProdutos
            // 
            this.CmCadastraProdutos.BackColor = System.Drawing.Color.Orange;
            this.CmCadastraProdutos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCadastraProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.CmCadastraProdutos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmCadastraProdutos.Location = new System.Drawing.Point(1023, 90);
            this.CmCadastraProdutos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCadastraProdutos.Name = "CmCadastraProdutos";
            this.CmCadastraProdutos.Size = new System.Drawing.Size(182, 77);
            this.CmCadastraProdutos.TabIndex = 80;
            this.CmCadastraProdutos.TabStop = false;
            this.CmCadastraProdutos.Text = "Criar\r\nProduto &\r\nNovo";
            this.CmCadastraProdutos.UseVisualStyleBackColor = false;
            this.CmCadastraProdutos.Click += new System.EventHandler(this.CmCadastraProduto_Click);
            // 
            // CmMesmoCFOP
            // 
            this.CmMesmoCFOP.AutoSize = true;
            this.CmMesmoCFOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmMesmoCFOP.Location = new System.Drawing.Point(693, 81);
            this.CmMesmoCFOP.Name = "CmMesmoCFOP";
            this.CmMesmoCFOP.Size = new System.Drawing.Size(184, 19);
            this.CmMesmoCFOP.TabIndex = 17;
            this.CmMesmoCFOP.Text = "Este CFOP em todos os itens";
            this.CmMesmoCFOP.UseVisualStyleBackColor = true;
            this.CmMesmoCFOP.Click += new System.EventHandler(this.CmAlterarTodos_Click);
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label47.Location = new System.Drawing.Point(8, 199);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(222, 13);
            this.label47.TabIndex = 33;
            this.label47.Text = "* Para editar um item dê um duplo clique nele.";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label35.Location = new System.Drawing.Point(453, 54);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(59, 15);
            this.label35.TabIndex = 13;
            this.label35.Text = "Un. Lanç.";
            // 
            // CmUnidadeLanc
            // 
            this.CmUnidadeLanc.BackColor = System.Drawing.Color.Cornsilk;
            this.CmUnidadeLanc.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmUnidadeLanc.DropDownWidth = 600;
            this.CmUnidadeLanc.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CmUnidadeLanc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUnidadeLanc.FormattingEnabled = true;
            this.CmUnidadeLanc.Location = new System.Drawing.Point(517, 50);
            this.CmUnidadeLanc.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmUnidadeLanc.Name = "CmUnidadeLanc";
            this.CmUnidadeLanc.Size = new System.Drawing.Size(78, 23);
            this.CmUnidadeLanc.TabIndex = 14;
            this.CmUnidadeLanc.TabStop = false;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label46.Location = new System.Drawing.Point(126, 140);
            this.label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(35, 15);
            this.label46.TabIndex = 31;
            this.label46.Text = "GTIN";
            // 
            // CmGTIN
            // 
            this.CmGTIN.BackColor = System.Drawing.Color.Cornsilk;
            this.CmGTIN.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmGTIN.Location = new System.Drawing.Point(164, 137);
            this.CmGTIN.MaxLength = 20;
            this.CmGTIN.Name = "CmGTIN";
            this.CmGTIN.Size = new System.Drawing.Size(253, 21);
            this.CmGTIN.TabIndex = 32;
            this.CmGTIN.TabStop = false;
            this.CmGTIN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmGTIN_KeyDown);
            this.CmGTIN.Leave += new System.EventHandler(this.CmGTIN_Leave);
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label45.Location = new System.Drawing.Point(820, 112);
            this.label45.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(31, 15);
            this.label45.TabIndex = 24;
            this.label45.Text = "Cest";
            // 
            // CmCEST
            // 
            this.CmCEST.BackColor = System.Drawing.Color.Cornsilk;
            this.CmCEST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCEST.Location = new System.Drawing.Point(861, 109);
            this.CmCEST.MaxLength = 20;
            this.CmCEST.Name = "CmCEST";
            this.CmCEST.Size = new System.Drawing.Size(101, 21);
            this.CmCEST.TabIndex = 24;
            this.CmCEST.TabStop = false;
            this.CmCEST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCEST_KeyDown);
            this.CmCEST.Leave += new System.EventHandler(this.CmCEST_Leave);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(651, 112);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(35, 15);
            this.label5.TabIndex = 22;
            this.label5.Text = "NCM";
            // 
            // CmNCM
            // 
            this.CmNCM.BackColor = System.Drawing.Color.Cornsilk;
            this.CmNCM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNCM.Location = new System.Drawing.Point(693, 109);
            this.CmNCM.MaxLength = 20;
            this.CmNCM.Name = "CmNCM";
            this.CmNCM.Size = new System.Drawing.Size(70, 21);
            this.CmNCM.TabIndex = 23;
            this.CmNCM.TabStop = false;
            this.CmNCM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmNCM_KeyDown);
            this.CmNCM.Leave += new System.EventHandler(this.CmNCM_Leave);
            // 
            // CmUnidadeInterna
            // 
            this.CmUnidadeInterna.AutoSize = true;
            this.CmUnidadeInterna.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUnidadeInterna.Location = new System.Drawing.Point(599, 112);
            this.CmUnidadeInterna.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmUnidadeInterna.Name = "CmUnidadeInterna";
            this.CmUnidadeInterna.Size = new System.Drawing.Size(26, 15);
            this.CmUnidadeInterna.TabIndex = 30;
            this.CmUnidadeInterna.Text = "Un.";
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label44.Location = new System.Drawing.Point(446, 112);
            this.label44.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(66, 15);
            this.label44.TabIndex = 28;
            this.label44.Text = "Quant Mov";
            // 
            // CmQuantidaMov
            // 
            this.CmQuantidaMov.BackColor = System.Drawing.Color.Cornsilk;
            this.CmQuantidaMov.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantidaMov.Location = new System.Drawing.Point(516, 109);
            this.CmQuantidaMov.MaxLength = 20;
            this.CmQuantidaMov.Name = "CmQuantidaMov";
            this.CmQuantidaMov.Size = new System.Drawing.Size(78, 21);
            this.CmQuantidaMov.TabIndex = 29;
            this.CmQuantidaMov.TabStop = false;
            this.CmQuantidaMov.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmQuantidaMov.Leave += new System.EventHandler(this.CmQuantidaMov_Leave);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label33.Location = new System.Drawing.Point(448, 84);
            this.label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(64, 15);
            this.label33.TabIndex = 20;
            this.label33.Text = "Proporção";
            // 
            // TbProporcao
            // 
            this.TbProporcao.BackColor = System.Drawing.Color.Cornsilk;
            this.TbProporcao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbProporcao.Location = new System.Drawing.Point(516, 81);
            this.TbProporcao.MaxLength = 20;
            this.TbProporcao.Name = "TbProporcao";
            this.TbProporcao.Size = new System.Drawing.Size(78, 21);
            this.TbProporcao.TabIndex = 21;
            this.TbProporcao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TbProporcao.Leave += new System.EventHandler(this.CmProporcao_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label22.Location = new System.Drawing.Point(82, 112);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(79, 15);
            this.label22.TabIndex = 26;
            this.label22.Text = "Nosso Nome";
            // 
            // CmNome
            // 
            this.CmNome.BackColor = System.Drawing.Color.Cornsilk;
            this.CmNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNome.Location = new System.Drawing.Point(164, 109);
            this.CmNome.MaxLength = 120;
            this.CmNome.Name = "CmNome";
            this.CmNome.Size = new System.Drawing.Size(253, 21);
            this.CmNome.TabIndex = 27;
            this.CmNome.TabStop = false;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label31.Location = new System.Drawing.Point(94, 84);
            this.label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(67, 15);
            this.label31.TabIndex = 18;
            this.label31.Text = "Nosso Cód";
            // 
            // CmCodigo
            // 
            this.CmCodigo.BackColor = System.Drawing.Color.Cornsilk;
            this.CmCodigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCodigo.Location = new System.Drawing.Point(164, 81);
            this.CmCodigo.MaxLength = 25;
            this.CmCodigo.Name = "CmCodigo";
            this.CmCodigo.Size = new System.Drawing.Size(253, 21);
            this.CmCodigo.TabIndex = 19;
            this.CmCodigo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCodigo_KeyDown);
            this.CmCodigo.Leave += new System.EventHandler(this.CmCodigo_Leave);
            // 
            // CmCFOP
            // 
            this.CmCFOP.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCFOP.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCFOP.BackColor = System.Drawing.Color.Cornsilk;
            this.CmCFOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCFOP.DropDownWidth = 600;
            this.CmCFOP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CmCFOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCFOP.FormattingEnabled = true;
            this.CmCFOP.Location = new System.Drawing.Point(693, 50);
            this.CmCFOP.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCFOP.Name = "CmCFOP";
            this.CmCFOP.Size = new System.Drawing.Size(269, 23);
            this.CmCFOP.TabIndex = 16;
            this.CmCFOP.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label24.Location = new System.Drawing.Point(651, 54);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(39, 15);
            this.label24.TabIndex = 15;
            this.label24.Text = "CFOP";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label25.Location = new System.Drawing.Point(820, 25);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(35, 15);
            this.label25.TabIndex = 9;
            this.label25.Text = "Valor";
            // 
            // CmValor
            // 
            this.CmValor.BackColor = System.Drawing.Color.Cornsilk;
            this.CmValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmValor.Location = new System.Drawing.Point(861, 22);
            this.CmValor.MaxLength = 20;
            this.CmValor.Name = "CmValor";
            this.CmValor.ReadOnly = true;
            this.CmValor.Size = new System.Drawing.Size(101, 21);
            this.CmValor.TabIndex = 10;
            this.CmValor.TabStop = false;
            this.CmValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label29.Location = new System.Drawing.Point(62, 54);
            this.label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(99, 15);
            this.label29.TabIndex = 11;
            this.label29.Text = "Nome no Fornec";
            // 
            // CmProdutoNome
            // 
            this.CmProdutoNome.BackColor = System.Drawing.Color.Cornsilk;
            this.CmProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmProdutoNome.Location = new System.Drawing.Point(164, 51);
            this.CmProdutoNome.MaxLength = 120;
            this.CmProdutoNome.Name = "CmProdutoNome";
            this.CmProdutoNome.ReadOnly = true;
            this.CmProdutoNome.Size = new System.Drawing.Size(253, 21);
            this.CmProdutoNome.TabIndex = 12;
            this.CmProdutoNome.TabStop = false;
            // 
            // LbUnidade
            // 
            this.LbUnidade.AutoSize = true;
            this.LbUnidade.BackColor = System.Drawing.SystemColors.Control;
            this.LbUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LbUnidade.ForeColor = System.Drawing.Color.Red;
            this.LbUnidade.Location = new System.Drawing.Point(600, 25);
            this.LbUnidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LbUnidade.Name = "LbUnidade";
            this.LbUnidade.Size = new System.Drawing.Size(29, 15);
            this.LbUnidade.TabIndex = 6;
            this.LbUnidade.Text = "Un.";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label40.Location = new System.Drawing.Point(651, 25);
            this.label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(39, 15);
            this.label40.TabIndex = 7;
            this.label40.Text = "Preço";
            // 
            // CmVrUnitario
            // 
            this.CmVrUnitario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmVrUnitario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmVrUnitario.Location = new System.Drawing.Point(693, 22);
            this.CmVrUnitario.MaxLength = 20;
            this.CmVrUnitario.Name = "CmVrUnitario";
            this.CmVrUnitario.ReadOnly = true;
            this.CmVrUnitario.Size = new System.Drawing.Size(85, 21);
            this.CmVrUnitario.TabIndex = 8;
            this.CmVrUnitario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label41.Location = new System.Drawing.Point(431, 25);
            this.label41.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(81, 15);
            this.label41.TabIndex = 4;
            this.label41.Text = "Quant Fornec";
            // 
            // CmQuantidade
            // 
            this.CmQuantidade.BackColor = System.Drawing.Color.Cornsilk;
            this.CmQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantidade.Location = new System.Drawing.Point(517, 22);
            this.CmQuantidade.MaxLength = 20;
            this.CmQuantidade.Name = "CmQuantidade";
            this.CmQuantidade.ReadOnly = true;
            this.CmQuantidade.Size = new System.Drawing.Size(78, 21);
            this.CmQuantidade.TabIndex = 5;
            this.CmQuantidade.TabStop = false;
            this.CmQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label42.Location = new System.Drawing.Point(86, 25);
            this.label42.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(75, 15);
            this.label42.TabIndex = 2;
            this.label42.Text = "Id no Fornec";
            // 
            // CmProduto
            // 
            this.CmProduto.BackColor = System.Drawing.Color.Cornsilk;
            this.CmProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmProduto.Location = new System.Drawing.Point(164, 22);
            this.CmProduto.MaxLength = 60;
            this.CmProduto.Name = "CmProduto";
            this.CmProduto.ReadOnly = true;
            this.CmProduto.Size = new System.Drawing.Size(253, 21);
            this.CmProduto.TabIndex = 3;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label43.Location = new System.Drawing.Point(9, 4);
            this.label43.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(31, 15);
            this.label43.TabIndex = 0;
            this.label43.Text = "Item";
            // 
            // CmItem
            // 
            this.CmItem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmItem.Location = new System.Drawing.Point(9, 22);
            this.CmItem.MaxLength = 12;
            this.CmItem.Name = "CmItem";
            this.CmItem.Size = new System.Drawing.Size(50, 21);
            this.CmItem.TabIndex = 1;
            this.CmItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmItem.Leave += new System.EventHandler(this.CmItem_Leave);
            // 
            // CmEditarItem
            // 
            this.CmEditarItem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmEditarItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEditarItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.CmEditarItem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmEditarItem.Location = new System.Drawing.Point(1075, 13);
            this.CmEditarItem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEditarItem.Name = "CmEditarItem";
            this.CmEditarItem.Size = new System.Drawing.Size(130, 39);
            this.CmEditarItem.TabIndex = 60;
            this.CmEditarItem.Text = "&Editar Item";
            this.CmEditarItem.UseVisualStyleBackColor = false;
            this.CmEditarItem.Click += new System.EventHandler(this.CmEditarItem_Click);
            // 
            // GridItens
            // 
            this.GridItens.AllowUserToAddRows = false;
            this.GridItens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.GridItens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridItens.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridItens.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GridItens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.GridItens.Location = new System.Drawing.Point(4, 217);
            this.GridItens.Name = "GridItens";
            this.GridItens.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Cascadia Mono", 12F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridItens.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GridItens.RowHeadersVisible = false;
            this.GridItens.RowHeadersWidth = 51;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.GridItens.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.GridItens.RowTemplate.DefaultCellStyle.Format = "N2";
            this.GridItens.RowTemplate.DefaultCellStyle.NullValue = null;
            this.GridItens.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.GridItens.Size = new System.Drawing.Size(1207, 244);
            this.GridItens.TabIndex = 34;
            this.GridItens.TabStop = false;
            this.GridItens.DoubleClick += new System.EventHandler(this.CmItens_DoubleClick);
            // 
            // CmAbaImpostos
            // 
            this.CmAbaImpostos.Controls.Add(this.GridImpostosGeral);
            this.CmAbaImpostos.Location = new System.Drawing.Point(4, 32);
            this.CmAbaImpostos.Name = "CmAbaImpostos";
            this.CmAbaImpostos.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaImpostos.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaImpostos.TabIndex = 3;
            this.CmAbaImpostos.Text = "Impostos";
            this.CmAbaImpostos.UseVisualStyleBackColor = true;
            // 
            // GridImpostosGeral
            // 
            this.GridImpostosGeral.AccessibleName = "Table";
            this.GridImpostosGeral.AllowEditing = false;
            this.GridImpostosGeral.AllowStandardTab = true;
            this.GridImpostosGeral.AutoGenerateColumns = false;
            this.GridImpostosGeral.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridImpostosGeral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridImpostosGeral.FrozenColumnCount = 2;
            this.GridImpostosGeral.HeaderRowHeight = 25;
            this.GridImpostosGeral.Location = new System.Drawing.Point(-1, 7);
            this.GridImpostosGeral.Name = "GridImpostosGeral";
            this.GridImpostosGeral.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridImpostosGeral.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridImpostosGeral.Size = new System.Drawing.Size(1212, 588);
            this.GridImpostosGeral.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridImpostosGeral.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostosGeral.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostosGeral.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostosGeral.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridImpostosGeral.TabIndex = 84;
            this.GridImpostosGeral.Text = "Grid";
            this.GridImpostosGeral.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // CmAbaTotais
            // 
            this.CmAbaTotais.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CmAbaTotais.Controls.Add(this.CmFinanceiroPedido);
            this.CmAbaTotais.Controls.Add(this.CmFinanceiro);
            this.CmAbaTotais.Controls.Add(this.CmDeducoes);
            this.CmAbaTotais.Controls.Add(this.panel2);
            this.CmAbaTotais.Controls.Add(this.panel1);
            this.CmAbaTotais.Location = new System.Drawing.Point(4, 32);
            this.CmAbaTotais.Name = "CmAbaTotais";
            this.CmAbaTotais.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaTotais.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaTotais.TabIndex = 4;
            this.CmAbaTotais.Text = "Totais";
            this.CmAbaTotais.UseVisualStyleBackColor = true;
            // 
            // CmFinanceiroPedido
            // 
            this.CmFinanceiroPedido.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmFinanceiroPedido.FullRowSelect = true;
            this.CmFinanceiroPedido.GridLines = true;
            this.CmFinanceiroPedido.Location = new System.Drawing.Point(509, 308);
            this.CmFinanceiroPedido.Name = "CmFinanceiroPedido";
            this.CmFinanceiroPedido.Size = new System.Drawing.Size(479, 278);
            this.CmFinanceiroPedido.TabIndex = 6;
            this.CmFinanceiroPedido.TabStop = false;
            this.CmFinanceiroPedido.UseCompatibleStateImageBehavior = false;
            this.CmFinanceiroPedido.View = System.Windows.Forms.View.Details;
            // 
            // CmFinanceiro
            // 
            this.CmFinanceiro.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmFinanceiro.FullRowSelect = true;
            this.CmFinanceiro.GridLines = true;
            this.CmFinanceiro.Location = new System.Drawing.Point(12, 307);
            this.CmFinanceiro.Name = "CmFinanceiro";
            this.CmFinanceiro.Size = new System.Drawing.Size(479, 278);
            this.CmFinanceiro.TabIndex = 5;
            this.CmFinanceiro.TabStop = false;
            this.CmFinanceiro.UseCompatibleStateImageBehavior = false;
            this.CmFinanceiro.View = System.Windows.Forms.View.Details;
            // 
            // CmDeducoes
            // 
            this.CmDeducoes.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmDeducoes.FullRowSelect = true;
            this.CmDeducoes.GridLines = true;
            this.CmDeducoes.Location = new System.Drawing.Point(509, 11);
            this.CmDeducoes.Name = "CmDeducoes";
            this.CmDeducoes.Size = new System.Drawing.Size(479, 250);
            this.CmDeducoes.TabIndex = 2;
            this.CmDeducoes.UseCompatibleStateImageBehavior = false;
            this.CmDeducoes.View = System.Windows.Forms.View.Details;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightYellow;
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.label20);
            this.panel2.Controls.Add(this.label23);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.CmMercadoria);
            this.panel2.Controls.Add(this.CmAcrescimos);
            this.panel2.Controls.Add(this.CmDescontos);
            this.panel2.Controls.Add(this.CmImposto);
            this.panel2.Controls.Add(this.CmServico);
            this.panel2.Controls.Add(this.CmValorNota);
            this.panel2.Location = new System.Drawing.Point(260, 11);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 250);
            this.panel2.TabIndex = 1;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label17.Location = new System.Drawing.Point(10, 177);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(85, 15);
            this.label17.TabIndex = 11;
            this.label17.Text = "Valor da Nota";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label13.Location = new System.Drawing.Point(10, 119);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 15);
            this.label13.TabIndex = 7;
            this.label13.Text = "Acréscimos";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label18.Location = new System.Drawing.Point(10, 148);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(61, 15);
            this.label18.TabIndex = 9;
            this.label18.Text = "Descontos";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label19.Location = new System.Drawing.Point(10, 32);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(85, 15);
            this.label19.TabIndex = 1;
            this.label19.Text = "Vr Mercadoria";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label20.Location = new System.Drawing.Point(10, 61);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(67, 15);
            this.label20.TabIndex = 3;
            this.label20.Text = "Vr Serviço";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label23.Location = new System.Drawing.Point(10, 90);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(103, 15);
            this.label23.TabIndex = 5;
            this.label23.Text = "Vr Imposto a Déb";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.Location = new System.Drawing.Point(-155, 205);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(72, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Valor da Nota";
            // 
            // CmMercadoria
            // 
            this.CmMercadoria.Enabled = false;
            this.CmMercadoria.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmMercadoria.Location = new System.Drawing.Point(122, 29);
            this.CmMercadoria.MaxLength = 15;
            this.CmMercadoria.Name = "CmMercadoria";
            this.CmMercadoria.Size = new System.Drawing.Size(97, 20);
            this.CmMercadoria.TabIndex = 2;
            this.CmMercadoria.TabStop = false;
            this.CmMercadoria.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmAcrescimos
            // 
            this.CmAcrescimos.Enabled = false;
            this.CmAcrescimos.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmAcrescimos.Location = new System.Drawing.Point(122, 116);
            this.CmAcrescimos.MaxLength = 60;
            this.CmAcrescimos.Name = "CmAcrescimos";
            this.CmAcrescimos.Size = new System.Drawing.Size(97, 20);
            this.CmAcrescimos.TabIndex = 8;
            this.CmAcrescimos.TabStop = false;
            this.CmAcrescimos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmDescontos
            // 
            this.CmDescontos.Enabled = false;
            this.CmDescontos.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmDescontos.Location = new System.Drawing.Point(122, 145);
            this.CmDescontos.MaxLength = 15;
            this.CmDescontos.Name = "CmDescontos";
            this.CmDescontos.Size = new System.Drawing.Size(97, 20);
            this.CmDescontos.TabIndex = 10;
            this.CmDescontos.TabStop = false;
            this.CmDescontos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmImposto
            // 
            this.CmImposto.Enabled = false;
            this.CmImposto.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmImposto.Location = new System.Drawing.Point(122, 87);
            this.CmImposto.MaxLength = 60;
            this.CmImposto.Name = "CmImposto";
            this.CmImposto.Size = new System.Drawing.Size(97, 20);
            this.CmImposto.TabIndex = 6;
            this.CmImposto.TabStop = false;
            this.CmImposto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmServico
            // 
            this.CmServico.Enabled = false;
            this.CmServico.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmServico.Location = new System.Drawing.Point(122, 58);
            this.CmServico.MaxLength = 15;
            this.CmServico.Name = "CmServico";
            this.CmServico.Size = new System.Drawing.Size(97, 20);
            this.CmServico.TabIndex = 4;
            this.CmServico.TabStop = false;
            this.CmServico.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmValorNota
            // 
            this.CmValorNota.Enabled = false;
            this.CmValorNota.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmValorNota.Location = new System.Drawing.Point(122, 174);
            this.CmValorNota.MaxLength = 10;
            this.CmValorNota.Name = "CmValorNota";
            this.CmValorNota.Size = new System.Drawing.Size(97, 20);
            this.CmValorNota.TabIndex = 12;
            this.CmValorNota.TabStop = false;
            this.CmValorNota.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightYellow;
            this.panel1.Controls.Add(this.label37);
            this.panel1.Controls.Add(this.label38);
            this.panel1.Controls.Add(this.label39);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.label36);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.label34);
            this.panel1.Controls.Add(this.CmPesoLiquido);
            this.panel1.Controls.Add(this.CmIPI);
            this.panel1.Controls.Add(this.CmVolume);
            this.panel1.Controls.Add(this.CmPesoBruto);
            this.panel1.Controls.Add(this.CmICMS);
            this.panel1.Controls.Add(this.CmST);
            this.panel1.Controls.Add(this.CmISS);
            this.panel1.Location = new System.Drawing.Point(8, 11);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 250);
            this.panel1.TabIndex = 0;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label37.Location = new System.Drawing.Point(4, 32);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(97, 15);
            this.label37.TabIndex = 0;
            this.label37.Text = "Peso Líquido Kg";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label38.Location = new System.Drawing.Point(4, 61);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(85, 15);
            this.label38.TabIndex = 2;
            this.label38.Text = "Peso Bruto Kg";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label39.Location = new System.Drawing.Point(4, 90);
            this.label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(61, 15);
            this.label39.TabIndex = 4;
            this.label39.Text = "Volume m3";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label27.Location = new System.Drawing.Point(4, 119);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(25, 15);
            this.label27.TabIndex = 6;
            this.label27.Text = "IPI";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label36.Location = new System.Drawing.Point(4, 148);
            this.label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(31, 15);
            this.label36.TabIndex = 8;
            this.label36.Text = "ICMS";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label26.Location = new System.Drawing.Point(4, 177);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(19, 15);
            this.label26.TabIndex = 10;
            this.label26.Text = "ST";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.label34.Location = new System.Drawing.Point(4, 206);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(25, 15);
            this.label34.TabIndex = 12;
            this.label34.Text = "ISS";
            // 
            // CmPesoLiquido
            // 
            this.CmPesoLiquido.Enabled = false;
            this.CmPesoLiquido.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmPesoLiquido.Location = new System.Drawing.Point(107, 29);
            this.CmPesoLiquido.MaxLength = 15;
            this.CmPesoLiquido.Name = "CmPesoLiquido";
            this.CmPesoLiquido.Size = new System.Drawing.Size(113, 20);
            this.CmPesoLiquido.TabIndex = 1;
            this.CmPesoLiquido.TabStop = false;
            this.CmPesoLiquido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmIPI
            // 
            this.CmIPI.Enabled = false;
            this.CmIPI.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmIPI.Location = new System.Drawing.Point(107, 116);
            this.CmIPI.MaxLength = 60;
            this.CmIPI.Name = "CmIPI";
            this.CmIPI.Size = new System.Drawing.Size(113, 20);
            this.CmIPI.TabIndex = 7;
            this.CmIPI.TabStop = false;
            this.CmIPI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmVolume
            // 
            this.CmVolume.Enabled = false;
            this.CmVolume.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmVolume.Location = new System.Drawing.Point(107, 87);
            this.CmVolume.MaxLength = 60;
            this.CmVolume.Name = "CmVolume";
            this.CmVolume.Size = new System.Drawing.Size(113, 20);
            this.CmVolume.TabIndex = 5;
            this.CmVolume.TabStop = false;
            this.CmVolume.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmPesoBruto
            // 
            this.CmPesoBruto.Enabled = false;
            this.CmPesoBruto.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmPesoBruto.Location = new System.Drawing.Point(107, 58);
            this.CmPesoBruto.MaxLength = 15;
            this.CmPesoBruto.Name = "CmPesoBruto";
            this.CmPesoBruto.Size = new System.Drawing.Size(113, 20);
            this.CmPesoBruto.TabIndex = 3;
            this.CmPesoBruto.TabStop = false;
            this.CmPesoBruto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmICMS
            // 
            this.CmICMS.Enabled = false;
            this.CmICMS.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmICMS.Location = new System.Drawing.Point(107, 145);
            this.CmICMS.MaxLength = 15;
            this.CmICMS.Name = "CmICMS";
            this.CmICMS.Size = new System.Drawing.Size(113, 20);
            this.CmICMS.TabIndex = 9;
            this.CmICMS.TabStop = false;
            this.CmICMS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmST
            // 
            this.CmST.Enabled = false;
            this.CmST.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmST.Location = new System.Drawing.Point(107, 174);
            this.CmST.MaxLength = 15;
            this.CmST.Name = "CmST";
            this.CmST.Size = new System.Drawing.Size(113, 20);
            this.CmST.TabIndex = 11;
            this.CmST.TabStop = false;
            this.CmST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmISS
            // 
            this.CmISS.Enabled = false;
            this.CmISS.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmISS.Location = new System.Drawing.Point(107, 203);
            this.CmISS.MaxLength = 10;
            this.CmISS.Name = "CmISS";
            this.CmISS.Size = new System.Drawing.Size(113, 20);
            this.CmISS.TabIndex = 13;
            this.CmISS.TabStop = false;
            this.CmISS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmAbaLotes
            // 
            this.CmAbaLotes.Controls.Add(this.cmSeriesProdutos);
            this.CmAbaLotes.Controls.Add(this.cmLotes);
            this.CmAbaLotes.Location = new System.Drawing.Point(4, 32);
            this.CmAbaLotes.Name = "CmAbaLotes";
            this.CmAbaLotes.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaLotes.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaLotes.TabIndex = 5;
            this.CmAbaLotes.Text = "Lotes e Séries";
            this.CmAbaLotes.UseVisualStyleBackColor = true;
            // 
            // cmSeriesProdutos
            // 
            this.cmSeriesProdutos.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.cmSeriesProdutos.FullRowSelect = true;
            this.cmSeriesProdutos.GridLines = true;
            this.cmSeriesProdutos.Location = new System.Drawing.Point(623, 17);
            this.cmSeriesProdutos.Name = "cmSeriesProdutos";
            this.cmSeriesProdutos.Size = new System.Drawing.Size(585, 569);
            this.cmSeriesProdutos.TabIndex = 1;
            this.cmSeriesProdutos.UseCompatibleStateImageBehavior = false;
            this.cmSeriesProdutos.View = System.Windows.Forms.View.Details;
            // 
            // cmLotes
            // 
            this.cmLotes.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.cmLotes.FullRowSelect = true;
            this.cmLotes.GridLines = true;
            this.cmLotes.Location = new System.Drawing.Point(6, 17);
            this.cmLotes.Name = "cmLotes";
            this.cmLotes.Size = new System.Drawing.Size(585, 569);
            this.cmLotes.TabIndex = 0;
            this.cmLotes.UseCompatibleStateImageBehavior = false;
            this.cmLotes.View = System.Windows.Forms.View.Details;
            // 
            // CmAbaPedido
            // 
            this.CmAbaPedido.Controls.Add(this.CmPedidoOperacao);
            this.CmAbaPedido.Controls.Add(this.CmPedidoComprador);
            this.CmAbaPedido.Controls.Add(this.CmPedidoFilial);
            this.CmAbaPedido.Controls.Add(this.CmPedidoTransportadora);
            this.CmAbaPedido.Controls.Add(this.label60);
            this.CmAbaPedido.Controls.Add(this.label61);
            this.CmAbaPedido.Controls.Add(this.label64);
            this.CmAbaPedido.Controls.Add(this.CmPedidoObservacao);
            this.CmAbaPedido.Controls.Add(this.label58);
            this.CmAbaPedido.Controls.Add(this.CmPedidoTextoFiscal);
            this.CmAbaPedido.Controls.Add(this.label59);
            this.CmAbaPedido.Controls.Add(this.CmPedidoSituacao);
            this.CmAbaPedido.Controls.Add(this.label12);
            this.CmAbaPedido.Controls.Add(this.label57);
            this.CmAbaPedido.Controls.Add(this.CmPedidoId);
            this.CmAbaPedido.Controls.Add(this.CmPedidos);
            this.CmAbaPedido.Controls.Add(this.groupBox1);
            this.CmAbaPedido.Location = new System.Drawing.Point(4, 32);
            this.CmAbaPedido.Name = "CmAbaPedido";
            this.CmAbaPedido.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaPedido.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaPedido.TabIndex = 6;
            this.CmAbaPedido.Text = "Nota X Pedido";
            this.CmAbaPedido.UseVisualStyleBackColor = true;
            // 
            // CmPedidoOperacao
            // 
            this.CmPedidoOperacao.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoOperacao.Location = new System.Drawing.Point(98, 86);
            this.CmPedidoOperacao.MaxLength = 60;
            this.CmPedidoOperacao.Name = "CmPedidoOperacao";
            this.CmPedidoOperacao.Size = new System.Drawing.Size(201, 20);
            this.CmPedidoOperacao.TabIndex = 60;
            this.CmPedidoOperacao.TabStop = false;
            // 
            // CmPedidoComprador
            // 
            this.CmPedidoComprador.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoComprador.Location = new System.Drawing.Point(98, 60);
            this.CmPedidoComprador.MaxLength = 60;
            this.CmPedidoComprador.Name = "CmPedidoComprador";
            this.CmPedidoComprador.Size = new System.Drawing.Size(201, 20);
            this.CmPedidoComprador.TabIndex = 59;
            this.CmPedidoComprador.TabStop = false;
            // 
            // CmPedidoFilial
            // 
            this.CmPedidoFilial.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoFilial.Location = new System.Drawing.Point(98, 34);
            this.CmPedidoFilial.MaxLength = 60;
            this.CmPedidoFilial.Name = "CmPedidoFilial";
            this.CmPedidoFilial.Size = new System.Drawing.Size(201, 20);
            this.CmPedidoFilial.TabIndex = 58;
            this.CmPedidoFilial.TabStop = false;
            // 
            // CmPedidoTransportadora
            // 
            this.CmPedidoTransportadora.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoTransportadora.Location = new System.Drawing.Point(98, 112);
            this.CmPedidoTransportadora.MaxLength = 1800;
            this.CmPedidoTransportadora.Name = "CmPedidoTransportadora";
            this.CmPedidoTransportadora.Size = new System.Drawing.Size(201, 20);
            this.CmPedidoTransportadora.TabIndex = 57;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label60.Location = new System.Drawing.Point(3, 115);
            this.label60.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(91, 15);
            this.label60.TabIndex = 56;
            this.label60.Text = "Transportadora";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label61.Location = new System.Drawing.Point(39, 89);
            this.label61.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(55, 15);
            this.label61.TabIndex = 50;
            this.label61.Text = "Operação";
            // 
            // label64
            // 
            this.label64.AutoSize = true;
            this.label64.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label64.Location = new System.Drawing.Point(33, 63);
            this.label64.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(61, 15);
            this.label64.TabIndex = 48;
            this.label64.Text = "Comprador";
            // 
            // CmPedidoObservacao
            // 
            this.CmPedidoObservacao.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmPedidoObservacao.Location = new System.Drawing.Point(98, 217);
            this.CmPedidoObservacao.MaxLength = 6000;
            this.CmPedidoObservacao.Multiline = true;
            this.CmPedidoObservacao.Name = "CmPedidoObservacao";
            this.CmPedidoObservacao.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmPedidoObservacao.Size = new System.Drawing.Size(523, 73);
            this.CmPedidoObservacao.TabIndex = 44;
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            this.label58.Location = new System.Drawing.Point(36, 246);
            this.label58.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(58, 15);
            this.label58.TabIndex = 42;
            this.label58.Text = "Observação";
            // 
            // CmPedidoTextoFiscal
            // 
            this.CmPedidoTextoFiscal.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmPedidoTextoFiscal.Location = new System.Drawing.Point(98, 138);
            this.CmPedidoTextoFiscal.MaxLength = 1800;
            this.CmPedidoTextoFiscal.Multiline = true;
            this.CmPedidoTextoFiscal.Name = "CmPedidoTextoFiscal";
            this.CmPedidoTextoFiscal.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmPedidoTextoFiscal.Size = new System.Drawing.Size(523, 73);
            this.CmPedidoTextoFiscal.TabIndex = 43;
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            this.label59.Location = new System.Drawing.Point(35, 167);
            this.label59.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(59, 15);
            this.label59.TabIndex = 41;
            this.label59.Text = "Texto Fiscal";
            // 
            // CmPedidoSituacao
            // 
            this.CmPedidoSituacao.AutoSize = true;
            this.CmPedidoSituacao.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoSituacao.Location = new System.Drawing.Point(187, 31);
            this.CmPedidoSituacao.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmPedidoSituacao.Name = "CmPedidoSituacao";
            this.CmPedidoSituacao.Size = new System.Drawing.Size(55, 15);
            this.CmPedidoSituacao.TabIndex = 40;
            this.CmPedidoSituacao.Text = "Situação";
            this.CmPedidoSituacao.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label12.Location = new System.Drawing.Point(33, 11);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(61, 15);
            this.label12.TabIndex = 36;
            this.label12.Text = "Id Pedido";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label57.Location = new System.Drawing.Point(51, 37);
            this.label57.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(43, 15);
            this.label57.TabIndex = 38;
            this.label57.Text = "Filial";
            // 
            // CmPedidoId
            // 
            this.CmPedidoId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmPedidoId.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidoId.Location = new System.Drawing.Point(98, 8);
            this.CmPedidoId.MaxLength = 60;
            this.CmPedidoId.Name = "CmPedidoId";
            this.CmPedidoId.Size = new System.Drawing.Size(120, 20);
            this.CmPedidoId.TabIndex = 37;
            // 
            // CmPedidos
            // 
            this.CmPedidos.AllowUserToAddRows = false;
            this.CmPedidos.AllowUserToDeleteRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmPedidos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.CmPedidos.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmPedidos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.CmPedidos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmPedidos.Location = new System.Drawing.Point(5, 299);
            this.CmPedidos.Name = "CmPedidos";
            this.CmPedidos.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Cascadia Mono", 12F);
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = null;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmPedidos.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.CmPedidos.RowHeadersVisible = false;
            this.CmPedidos.RowHeadersWidth = 51;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmPedidos.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.CmPedidos.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmPedidos.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmPedidos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.CmPedidos.Size = new System.Drawing.Size(1202, 308);
            this.CmPedidos.TabIndex = 35;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.White;
            this.groupBox1.Controls.Add(this.CmVinculoPedidoItemTexto);
            this.groupBox1.Controls.Add(this.CmVinculoPedidoTexto);
            this.groupBox1.Controls.Add(this.CmVinculoNotaItemTexto);
            this.groupBox1.Controls.Add(this.CmVincular);
            this.groupBox1.Controls.Add(this.label66);
            this.groupBox1.Controls.Add(this.CmVinculoPedidoItem);
            this.groupBox1.Controls.Add(this.label65);
            this.groupBox1.Controls.Add(this.CmVinculoPedido);
            this.groupBox1.Controls.Add(this.label63);
            this.groupBox1.Controls.Add(this.CmVinculoNotaItem);
            this.groupBox1.Location = new System.Drawing.Point(691, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(513, 279);
            this.groupBox1.TabIndex = 89;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Vinculação Nota Pedido";
            // 
            // CmVinculoPedidoItemTexto
            // 
            this.CmVinculoPedidoItemTexto.AutoSize = true;
            this.CmVinculoPedidoItemTexto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoPedidoItemTexto.Location = new System.Drawing.Point(191, 104);
            this.CmVinculoPedidoItemTexto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmVinculoPedidoItemTexto.Name = "CmVinculoPedidoItemTexto";
            this.CmVinculoPedidoItemTexto.Size = new System.Drawing.Size(73, 15);
            this.CmVinculoPedidoItemTexto.TabIndex = 98;
            this.CmVinculoPedidoItemTexto.Text = "Item Pedido";
            // 
            // CmVinculoPedidoTexto
            // 
            this.CmVinculoPedidoTexto.AutoSize = true;
            this.CmVinculoPedidoTexto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoPedidoTexto.Location = new System.Drawing.Point(191, 78);
            this.CmVinculoPedidoTexto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmVinculoPedidoTexto.Name = "CmVinculoPedidoTexto";
            this.CmVinculoPedidoTexto.Size = new System.Drawing.Size(43, 15);
            this.CmVinculoPedidoTexto.TabIndex = 97;
            this.CmVinculoPedidoTexto.Text = "Pedido";
            // 
            // CmVinculoNotaItemTexto
            // 
            this.CmVinculoNotaItemTexto.AutoSize = true;
            this.CmVinculoNotaItemTexto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoNotaItemTexto.Location = new System.Drawing.Point(191, 52);
            this.CmVinculoNotaItemTexto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmVinculoNotaItemTexto.Name = "CmVinculoNotaItemTexto";
            this.CmVinculoNotaItemTexto.Size = new System.Drawing.Size(61, 15);
            this.CmVinculoNotaItemTexto.TabIndex = 96;
            this.CmVinculoNotaItemTexto.Text = "Item Nota";
            // 
            // CmVincular
            // 
            this.CmVincular.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CmVincular.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmVincular.Font = new System.Drawing.Font("Cascadia Mono", 12F);
            this.CmVincular.Image = global::TortaVio.Properties.Resources.Seguro;
            this.CmVincular.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmVincular.Location = new System.Drawing.Point(22, 160);
            this.CmVincular.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmVincular.Name = "CmVincular";
            this.CmVincular.Size = new System.Drawing.Size(155, 74);
            this.CmVincular.TabIndex = 95;
            this.CmVincular.Text = "Vincular";
            this.CmVincular.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmVincular.UseVisualStyleBackColor = false;
            this.CmVincular.Click += new System.EventHandler(this.CmVincular_Click);
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label66.Location = new System.Drawing.Point(22, 104);
            this.label66.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(73, 15);
            this.label66.TabIndex = 93;
            this.label66.Text = "Item Pedido";
            // 
            // CmVinculoPedidoItem
            // 
            this.CmVinculoPedidoItem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmVinculoPedidoItem.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoPedidoItem.Location = new System.Drawing.Point(99, 101);
            this.CmVinculoPedidoItem.MaxLength = 20;
            this.CmVinculoPedidoItem.Name = "CmVinculoPedidoItem";
            this.CmVinculoPedidoItem.Size = new System.Drawing.Size(78, 20);
            this.CmVinculoPedidoItem.TabIndex = 94;
            this.CmVinculoPedidoItem.TabStop = false;
            this.CmVinculoPedidoItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmVinculoPedidoItem.Leave += new System.EventHandler(this.CmVinculoPedidoItem_Leave);
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label65.Location = new System.Drawing.Point(22, 78);
            this.label65.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(43, 15);
            this.label65.TabIndex = 91;
            this.label65.Text = "Pedido";
            // 
            // CmVinculoPedido
            // 
            this.CmVinculoPedido.BackColor = System.Drawing.Color.Cornsilk;
            this.CmVinculoPedido.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoPedido.Location = new System.Drawing.Point(99, 75);
            this.CmVinculoPedido.MaxLength = 20;
            this.CmVinculoPedido.Name = "CmVinculoPedido";
            this.CmVinculoPedido.Size = new System.Drawing.Size(78, 20);
            this.CmVinculoPedido.TabIndex = 92;
            this.CmVinculoPedido.TabStop = false;
            this.CmVinculoPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmVinculoPedido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmVinculoPedido_KeyDown);
            this.CmVinculoPedido.Leave += new System.EventHandler(this.CmVinculoPedido_Leave);
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.label63.Location = new System.Drawing.Point(22, 52);
            this.label63.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(61, 15);
            this.label63.TabIndex = 89;
            this.label63.Text = "Item Nota";
            // 
            // CmVinculoNotaItem
            // 
            this.CmVinculoNotaItem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmVinculoNotaItem.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmVinculoNotaItem.Location = new System.Drawing.Point(99, 49);
            this.CmVinculoNotaItem.MaxLength = 20;
            this.CmVinculoNotaItem.Name = "CmVinculoNotaItem";
            this.CmVinculoNotaItem.Size = new System.Drawing.Size(78, 20);
            this.CmVinculoNotaItem.TabIndex = 90;
            this.CmVinculoNotaItem.TabStop = false;
            this.CmVinculoNotaItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmVinculoNotaItem.Leave += new System.EventHandler(this.CmVinculoNotaItem_Leave);
            // 
            // CmAbaXML
            // 
            this.CmAbaXML.Controls.Add(this.CmExibeXML);
            this.CmAbaXML.Location = new System.Drawing.Point(4, 32);
            this.CmAbaXML.Name = "CmAbaXML";
            this.CmAbaXML.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaXML.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaXML.TabIndex = 7;
            this.CmAbaXML.Text = "XML";
            this.CmAbaXML.UseVisualStyleBackColor = true;
            // 
            // CmExibeXML
            // 
            this.CmExibeXML.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CmExibeXML.Font = new System.Drawing.Font("Cascadia Mono", 8F);
            this.CmExibeXML.Location = new System.Drawing.Point(3, 3);
            this.CmExibeXML.Name = "CmExibeXML";
            this.CmExibeXML.Size = new System.Drawing.Size(1205, 594);
            this.CmExibeXML.TabIndex = 2;
            // 
            // CmAbaDanfe
            // 
            this.CmAbaDanfe.Controls.Add(this.CmExibeDanfe);
            this.CmAbaDanfe.Location = new System.Drawing.Point(4, 32);
            this.CmAbaDanfe.Name = "CmAbaDanfe";
            this.CmAbaDanfe.Padding = new System.Windows.Forms.Padding(3);
            this.CmAbaDanfe.Size = new System.Drawing.Size(1211, 600);
            this.CmAbaDanfe.TabIndex = 8;
            this.CmAbaDanfe.Text = "DANFE";
            this.CmAbaDanfe.UseVisualStyleBackColor = true;
            // 
            // CmExibeDanfe
            // 
            this.CmExibeDanfe.CursorMode = Syncfusion.Windows.Forms.PdfViewer.PdfViewerCursorMode.SelectTool;
            this.CmExibeDanfe.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CmExibeDanfe.EnableContextMenu = true;
            this.CmExibeDanfe.EnableNotificationBar = true;
            this.CmExibeDanfe.HorizontalScrollOffset = 0;
            this.CmExibeDanfe.IsBookmarkEnabled = true;
            this.CmExibeDanfe.IsTextSearchEnabled = true;
            this.CmExibeDanfe.IsTextSelectionEnabled = true;
            this.CmExibeDanfe.Location = new System.Drawing.Point(3, 3);
            messageBoxSettings1.EnableNotification = true;
            this.CmExibeDanfe.MessageBoxSettings = messageBoxSettings1;
            this.CmExibeDanfe.MinimumZoomPercentage = 50;
            this.CmExibeDanfe.Name = "CmExibeDanfe";
            this.CmExibeDanfe.PageBorderThickness = 1;
            pdfViewerPrinterSettings1.Copies = 1;
            pdfViewerPrinterSettings1.PageOrientation = Syncfusion.Windows.PdfViewer.PdfViewerPrintOrientation.Auto;
            pdfViewerPrinterSettings1.PageSize = Syncfusion.Windows.PdfViewer.PdfViewerPrintSize.ActualSize;
            pdfViewerPrinterSettings1.PrintLocation = ((System.Drawing.PointF)(resources.GetObject("pdfViewerPrinterSettings1.PrintLocation")));
            pdfViewerPrinterSettings1.ShowPrintStatusDialog = true;
            this.CmExibeDanfe.PrinterSettings = pdfViewerPrinterSettings1;
            this.CmExibeDanfe.ReferencePath = null;
            this.CmExibeDanfe.ScrollDisplacementValue = 0;
            this.CmExibeDanfe.ShowHorizontalScrollBar = true;
            this.CmExibeDanfe.ShowToolBar = true;
            this.CmExibeDanfe.ShowVerticalScrollBar = true;
            this.CmExibeDanfe.Size = new System.Drawing.Size(1205, 594);
            this.CmExibeDanfe.SpaceBetweenPages = 8;
            this.CmExibeDanfe.TabIndex = 0;
            this.CmExibeDanfe.Text = "pdfViewerControl1";
            textSearchSettings1.CurrentInstanceColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(255)))), ((int)(((byte)(171)))), ((int)(((byte)(64)))));
            textSearchSettings1.HighlightAllInstance = true;
            textSearchSettings1.OtherInstanceColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(254)))), ((int)(((byte)(255)))), ((int)(((byte)(0)))));
            this.CmExibeDanfe.TextSearchSettings = textSearchSettings1;
            this.CmExibeDanfe.ThemeName = "Default";
            this.CmExibeDanfe.VerticalScrollOffset = 0;
            this.CmExibeDanfe.VisualStyle = Syncfusion.Windows.Forms.PdfViewer.VisualStyle.Default;
            this.CmExibeDanfe.ZoomMode = Syncfusion.Windows.Forms.PdfViewer.ZoomMode.Default;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // CkAdvertencias
            // 
            this.CkAdvertencias.AutoSize = true;
            this.CkAdvertencias.Checked = true;
            this.CkAdvertencias.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CkAdvertencias.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.CkAdvertencias.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.CkAdvertencias.Location = new System.Drawing.Point(497, 558);
            this.CkAdvertencias.Name = "CkAdvertencias";
            this.CkAdvertencias.Size = new System.Drawing.Size(105, 20);
            this.CkAdvertencias.TabIndex = 52;
            this.CkAdvertencias.TabStop = false;
            this.CkAdvertencias.Text = "Advertências";
            this.CkAdvertencias.UseVisualStyleBackColor = true;
            // 
            // FmMVEntradaXML
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1230, 661);
            this.Controls.Add(this.CmTab);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "FmMVEntradaXML";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Entrada via XML          [FmMVEntradaXML]";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FmMVEntradaXML_FormClosed);
            this.Load += new System.EventHandler(this.fm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.fm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).EndInit();
            this.CmTab.ResumeLayout(false);
            this.CmAbaNota.ResumeLayout(false);
            this.CmAbaNota.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.CmAbaItens.ResumeLayout(false);
            this.CmAbaItens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridImpostos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridItens)).EndInit();
            this.CmAbaImpostos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridImpostosGeral)).EndInit();
            this.CmAbaTotais.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.CmAbaLotes.ResumeLayout(false);
            this.CmAbaPedido.ResumeLayout(false);
            this.CmAbaPedido.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmPedidos)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.CmAbaXML.ResumeLayout(false);
            this.CmAbaDanfe.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
