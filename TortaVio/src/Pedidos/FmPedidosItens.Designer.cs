using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosItens : Form
    {
        /// <summary>
        /// Generated layout; SuspendLayout/BeginInit pairs must stay matched with
        /// ResumeLayout/EndInit below.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            cmTip = new ToolTip(components);
            CmErro = new ErrorProvider(components);
            CmAbas = new TabControl();
            CmItens = new TabPage();
            CmItensSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            CmDespesasDeducoes = new TabPage();
            GridDespesas = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            tabPage3 = new TabPage();
            GridDeducoes = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            tabPage1 = new TabPage();
            panel3 = new Panel();
            CmDescontoValorGeral = new TextBox();
            CmDescontoPercGeral = new TextBox();
            label29 = new Label();
            label40 = new Label();
            panel1 = new Panel();
            CmTotalPedido = new TextBox();
            label21 = new Label();
            CmVrMercadoria = new TextBox();
            CmAcrescimos = new TextBox();
            label13 = new Label();
            CmDescontos = new TextBox();
            label18 = new Label();
            label19 = new Label();
            CmVrServico = new TextBox();
            label20 = new Label();
            CmPesoLiquido = new TextBox();
            CmPesoBruto = new TextBox();
            CmVolume = new TextBox();
            CmIPI = new TextBox();
            CmICMS = new TextBox();
            CmST = new TextBox();
            CmISS = new TextBox();
            CmTitulo = new TextBox();
            CmAbaExtrato = new TabPage();
            CmCliforLista = new TextBox();
            label43 = new Label();
            label42 = new Label();
            CmProdutoExtrato = new TextBox();
            label67 = new Label();
            CmAteExtrato = new DateTimePicker();
            CmFilialLista = new TextBox();
            label41 = new Label();
            CmBuscarExtrato = new Button();
            label84 = new Label();
            CmDesdeExtrato = new DateTimePicker();
            cmExtrato = new ListView();
            tabPage2 = new TabPage();
            CmImpostosSync = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            CmAbaProduto = new TabPage();
            CmItemExterno = new TextBox();
            label54 = new Label();
            CmPedidoExterno = new TextBox();
            label16 = new Label();
            CmCCustos = new ListView();
            CmMix = new ListView();
            CmImagem = new PictureBox();
            CmSimilares = new ListView();
            CmProdutoSaldoDisponivel = new TextBox();
            label44 = new Label();
            CmProdutoTexto = new TextBox();
            label45 = new Label();
            CmProdutoReservado = new TextBox();
            label46 = new Label();
            CmProdutoMarca = new TextBox();
            label47 = new Label();
            CmProdutoNomeExtra = new TextBox();
            CmProdutoExterno = new TextBox();
            label48 = new Label();
            CmProdutoLocalizacaoDeposito = new TextBox();
            label49 = new Label();
            CmProdutoLocalizacao = new TextBox();
            label50 = new Label();
            CmProdutoSaldoFilial = new TextBox();
            label51 = new Label();
            CmProdutoSaldoGeral = new TextBox();
            label52 = new Label();
            CmProdutoNome2 = new TextBox();
            CmProdutoCodigo = new TextBox();
            label53 = new Label();
            BtCalculoParcial = new Button();
            CmVoltar = new Button();
            BtAvancar = new Button();
            CmEditar = new Button();
            label9 = new Label();
            TbItem = new TextBox();
            label1 = new Label();
            TbProduto = new TextBox();
            label2 = new Label();
            CmQuantidade = new TextBox();
            label3 = new Label();
            CmPreco = new TextBox();
            CmExcluir = new Button();
            label4 = new Label();
            CmDisponibilidade = new TextBox();
            label5 = new Label();
            CmDescontoPerc = new TextBox();
            label6 = new Label();
            CmDescontoValor = new TextBox();
            label8 = new Label();
            TbProdutoNome = new TextBox();
            CmValor = new TextBox();
            label10 = new Label();
            label11 = new Label();
            CmQCancelada = new TextBox();
            label14 = new Label();
            label15 = new Label();
            CmTipoPedido = new ComboBox();
            TbObservacao = new TextBox();
            label17 = new Label();
            CmCFOP = new ComboBox();
            panel4 = new Panel();
            CmAjustarImpostos = new CheckBox();
            label22 = new Label();
            CmFormaEntrega = new ComboBox();
            CkMostrarSimilares = new CheckBox();
            label55 = new Label();
            TbVolume = new TextBox();
            label56 = new Label();
            TbPeso = new TextBox();
            LbQualidade = new Label();
            TbUnidade = new TextBox();
            label57 = new Label();
            label58 = new Label();
            TbMultiplicador = new TextBox();
            label59 = new Label();
            TbQuantidadeReal = new TextBox();
            label7 = new Label();
            CbCCT = new ComboBox();
            label12 = new Label();
            label26 = new Label();
            label27 = new Label();
            label34 = new Label();
            label36 = new Label();
            label37 = new Label();
            label38 = new Label();
            label39 = new Label();
            ((ISupportInitialize)CmErro).BeginInit();
            CmAbas.SuspendLayout();
            CmItens.SuspendLayout();
            ((ISupportInitialize)CmItensSync).BeginInit();
            CmDespesasDeducoes.SuspendLayout();
            ((ISupportInitialize)GridDespesas).BeginInit();
            tabPage3.SuspendLayout();
            ((ISupportInitialize)GridDeducoes).BeginInit();
            tabPage1.SuspendLayout();
            panel3.SuspendLayout();
            panel1.SuspendLayout();
            CmAbaExtrato.SuspendLayout();
            tabPage2.SuspendLayout();
            ((ISupportInitialize)CmImpostosSync).BeginInit();
            CmAbaProduto.SuspendLayout();
            ((ISupportInitialize)CmImagem).BeginInit();
            panel4.SuspendLayout();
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
            // CmAbas
            // 
            CmAbas.Appearance = TabAppearance.Buttons;
            CmAbas.Controls.Add(CmItens);
            CmAbas.Controls.Add(CmDespesasDeducoes);
            CmAbas.Controls.Add(tabPage3);
            CmAbas.Controls.Add(tabPage1);
            CmAbas.Controls.Add(CmAbaExtrato);
            CmAbas.Controls.Add(tabPage2);
            CmAbas.Controls.Add(CmAbaProduto);
            CmAbas.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            CmAbas.Location = new Point(2, 234);
            CmAbas.Name = "CmAbas";
            CmAbas.SelectedIndex = 0;
            CmAbas.Size = new Size(1177, 426);
            CmAbas.TabIndex = 33;
            CmAbas.TabStop = false;
            // 
            // CmItens
            // 
            CmItens.AutoScrollMargin = new Size(0, 240);
            CmItens.Controls.Add(CmItensSync);
            CmItens.Location = new Point(4, 30);
            CmItens.Name = "CmItens";
            CmItens.Padding = new Padding(3);
            CmItens.Size = new Size(1169, 392);
            CmItens.TabIndex = 0;
            CmItens.Text = "Itens";
            CmItens.UseVisualStyleBackColor = true;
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
            CmItensSync.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmItensSync.HeaderRowHeight = 25;
            CmItensSync.Location = new Point(5, 3);
            CmItensSync.Name = "CmItensSync";
            CmItensSync.RowHeaderWidth = 20D;
            CmItensSync.RowHeight = 20;
            CmItensSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            CmItensSync.Size = new Size(1160, 386);
            CmItensSync.Style.BorderColor = Color.FromArgb(100, 100, 100);
            CmItensSync.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            CmItensSync.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            CmItensSync.TabIndex = 34;
            CmItensSync.Text = "Grid";
            // 
            // CmDespesasDeducoes
            // 
            CmDespesasDeducoes.Controls.Add(GridDespesas);
            CmDespesasDeducoes.Location = new Point(4, 30);
            CmDespesasDeducoes.Name = "CmDespesasDeducoes";
            CmDespesasDeducoes.Padding = new Padding(3);
            CmDespesasDeducoes.Size = new Size(1169, 392);
            CmDespesasDeducoes.TabIndex = 1;
            CmDespesasDeducoes.Text = "Despesas";
            CmDespesasDeducoes.UseVisualStyleBackColor = true;
            // 
            // GridDespesas
            // 
            GridDespesas.AccessibleName = "Table";
            GridDespesas.AllowDraggingColumns = true;
            GridDespesas.AllowEditing = false;
            GridDespesas.AllowFiltering = true;
            GridDespesas.AllowResizingColumns = true;
            GridDespesas.AllowStandardTab = true;
            GridDespesas.AutoGenerateColumns = false;
            GridDespesas.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridDespesas.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridDespesas.HeaderRowHeight = 25;
            GridDespesas.Location = new Point(4, 5);
            GridDespesas.Name = "GridDespesas";
            GridDespesas.RowHeaderWidth = 20D;
            GridDespesas.RowHeight = 20;
            GridDespesas.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridDespesas.Size = new Size(1160, 382);
            GridDespesas.Style.BorderColor = Color.FromArgb(100, 100, 100);
            GridDespesas.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            GridDespesas.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            GridDespesas.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            GridDespesas.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            GridDespesas.TabIndex = 35;
            GridDespesas.Text = "Grid";
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(GridDeducoes);
            tabPage3.Location = new Point(4, 30);
            tabPage3.Name = "tabPage3";
            tabPage3.Padding = new Padding(3);
            tabPage3.Size = new Size(1169, 392);
            tabPage3.TabIndex = 3;
            tabPage3.Text = "Deduções";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // GridDeducoes
            // 
            GridDeducoes.AccessibleName = "Table";
            GridDeducoes.AllowDraggingColumns = true;
            GridDeducoes.AllowEditing = false;
            GridDeducoes.AllowFiltering = true;
            GridDeducoes.AllowResizingColumns = true;
            GridDeducoes.AllowStandardTab = true;
            GridDeducoes.AutoGenerateColumns = false;
            GridDeducoes.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridDeducoes.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridDeducoes.HeaderRowHeight = 25;
            GridDeducoes.Location = new Point(4, 4);
            GridDeducoes.Name = "GridDeducoes";
            GridDeducoes.RowHeaderWidth = 20D;
            GridDeducoes.RowHeight = 20;
            GridDeducoes.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridDeducoes.Size = new Size(1160, 387);
            GridDeducoes.Style.BorderColor = Color.FromArgb(100, 100, 100);
            GridDeducoes.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            GridDeducoes.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            GridDeducoes.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            GridDeducoes.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            GridDeducoes.TabIndex = 36;
            GridDeducoes.Text = "Grid";
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(panel3);
            tabPage1.Controls.Add(panel1);
            tabPage1.Location = new Point(4, 30);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(1169, 392);
            tabPage1.TabIndex = 4;
            tabPage1.Text = "Totais e Descontos";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            panel3.BackColor = Color.Beige;
            panel3.Controls.Add(CmDescontoValorGeral);
            panel3.Controls.Add(CmDescontoPercGeral);
            panel3.Controls.Add(label29);
            panel3.Controls.Add(label40);
            panel3.Location = new Point(651, 6);
            panel3.Name = "panel3";
            panel3.Size = new Size(514, 384);
            panel3.TabIndex = 129;
            // 
            // CmDescontoValorGeral
            // 
            CmDescontoValorGeral.BackColor = SystemColors.ButtonHighlight;
            CmDescontoValorGeral.Font = new Font("Microsoft Sans Serif", 9F);
            CmDescontoValorGeral.Location = new Point(372, 219);
            CmDescontoValorGeral.MaxLength = 20;
            CmDescontoValorGeral.Name = "CmDescontoValorGeral";
            CmDescontoValorGeral.Size = new Size(103, 21);
            CmDescontoValorGeral.TabIndex = 124;
            CmDescontoValorGeral.TabStop = false;
            CmDescontoValorGeral.TextAlign = HorizontalAlignment.Right;
            CmDescontoValorGeral.Leave += CmDescontoValorGeral_Leave;
            // 
            // CmDescontoPercGeral
            // 
            CmDescontoPercGeral.BackColor = SystemColors.ButtonHighlight;
            CmDescontoPercGeral.Font = new Font("Microsoft Sans Serif", 9F);
            CmDescontoPercGeral.Location = new Point(372, 83);
            CmDescontoPercGeral.MaxLength = 20;
            CmDescontoPercGeral.Name = "CmDescontoPercGeral";
            CmDescontoPercGeral.Size = new Size(103, 21);
            CmDescontoPercGeral.TabIndex = 122;
            CmDescontoPercGeral.TabStop = false;
            CmDescontoPercGeral.TextAlign = HorizontalAlignment.Right;
            CmDescontoPercGeral.Leave += CmDescontoPercGeral_Leave;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label29.Location = new Point(28, 213);
            label29.Margin = new Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new Size(322, 32);
            label29.TabIndex = 120;
            label29.Text = "Desconto em valor a ser rateado entre todos os itens\r\nalém do informado individualmete em cada item.";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label40.Location = new Point(28, 81);
            label40.Margin = new Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new Size(329, 32);
            label40.TabIndex = 119;
            label40.Text = "Desconto em % a ser aplicado em todos os item além\r\ndo informado individualmente em cada item";
            // 
            // panel1
            // 
            panel1.BackColor = Color.Beige;
            panel1.Controls.Add(label12);
            panel1.Controls.Add(label26);
            panel1.Controls.Add(label27);
            panel1.Controls.Add(label34);
            panel1.Controls.Add(label36);
            panel1.Controls.Add(label37);
            panel1.Controls.Add(label38);
            panel1.Controls.Add(label39);
            panel1.Controls.Add(CmTotalPedido);
            panel1.Controls.Add(label21);
            panel1.Controls.Add(CmVrMercadoria);
            panel1.Controls.Add(CmAcrescimos);
            panel1.Controls.Add(label13);
            panel1.Controls.Add(CmDescontos);
            panel1.Controls.Add(label18);
            panel1.Controls.Add(label19);
            panel1.Controls.Add(CmVrServico);
            panel1.Controls.Add(label20);
            panel1.Controls.Add(CmPesoLiquido);
            panel1.Controls.Add(CmPesoBruto);
            panel1.Controls.Add(CmVolume);
            panel1.Controls.Add(CmIPI);
            panel1.Controls.Add(CmICMS);
            panel1.Controls.Add(CmST);
            panel1.Controls.Add(CmISS);
            panel1.Controls.Add(CmTitulo);
            panel1.Location = new Point(5, 6);
            panel1.Name = "panel1";
            panel1.Size = new Size(632, 384);
            panel1.TabIndex = 99;
            // 
            // CmTotalPedido
            // 
            CmTotalPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmTotalPedido.Location = new Point(437, 233);
            CmTotalPedido.MaxLength = 60;
            CmTotalPedido.Name = "CmTotalPedido";
            CmTotalPedido.Size = new Size(97, 22);
            CmTotalPedido.TabIndex = 105;
            CmTotalPedido.TabStop = false;
            CmTotalPedido.TextAlign = HorizontalAlignment.Right;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label21.Location = new Point(381, 236);
            label21.Margin = new Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new Size(51, 16);
            label21.TabIndex = 104;
            label21.Text = "Pedido";
            // 
            // CmVrMercadoria
            // 
            CmVrMercadoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmVrMercadoria.Location = new Point(437, 58);
            CmVrMercadoria.MaxLength = 15;
            CmVrMercadoria.Name = "CmVrMercadoria";
            CmVrMercadoria.Size = new Size(97, 22);
            CmVrMercadoria.TabIndex = 91;
            CmVrMercadoria.TabStop = false;
            CmVrMercadoria.TextAlign = HorizontalAlignment.Right;
            // 
            // CmAcrescimos
            // 
            CmAcrescimos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmAcrescimos.Location = new Point(437, 133);
            CmAcrescimos.MaxLength = 60;
            CmAcrescimos.Name = "CmAcrescimos";
            CmAcrescimos.Size = new Size(97, 22);
            CmAcrescimos.TabIndex = 97;
            CmAcrescimos.TabStop = false;
            CmAcrescimos.TextAlign = HorizontalAlignment.Right;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label13.Location = new Point(354, 136);
            label13.Margin = new Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new Size(78, 16);
            label13.TabIndex = 96;
            label13.Text = "Acréscimos";
            // 
            // CmDescontos
            // 
            CmDescontos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmDescontos.Location = new Point(437, 158);
            CmDescontos.MaxLength = 15;
            CmDescontos.Name = "CmDescontos";
            CmDescontos.Size = new Size(97, 22);
            CmDescontos.TabIndex = 99;
            CmDescontos.TabStop = false;
            CmDescontos.TextAlign = HorizontalAlignment.Right;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label18.Location = new Point(360, 161);
            label18.Margin = new Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new Size(72, 16);
            label18.TabIndex = 98;
            label18.Text = "Descontos";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label19.Location = new Point(340, 61);
            label19.Name = "label19";
            label19.Size = new Size(92, 16);
            label19.TabIndex = 90;
            label19.Text = "Vr Mercadoria";
            // 
            // CmVrServico
            // 
            CmVrServico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmVrServico.Location = new Point(437, 83);
            CmVrServico.MaxLength = 15;
            CmVrServico.Name = "CmVrServico";
            CmVrServico.Size = new Size(97, 22);
            CmVrServico.TabIndex = 93;
            CmVrServico.TabStop = false;
            CmVrServico.TextAlign = HorizontalAlignment.Right;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label20.Location = new Point(363, 86);
            label20.Name = "label20";
            label20.Size = new Size(69, 16);
            label20.TabIndex = 92;
            label20.Text = "Vr Serviço";
            // 
            // CmPesoLiquido
            // 
            CmPesoLiquido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPesoLiquido.Location = new Point(168, 58);
            CmPesoLiquido.MaxLength = 15;
            CmPesoLiquido.Name = "CmPesoLiquido";
            CmPesoLiquido.Size = new Size(98, 22);
            CmPesoLiquido.TabIndex = 89;
            CmPesoLiquido.TabStop = false;
            CmPesoLiquido.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPesoBruto
            // 
            CmPesoBruto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPesoBruto.Location = new Point(168, 83);
            CmPesoBruto.MaxLength = 15;
            CmPesoBruto.Name = "CmPesoBruto";
            CmPesoBruto.Size = new Size(98, 22);
            CmPesoBruto.TabIndex = 88;
            CmPesoBruto.TabStop = false;
            CmPesoBruto.TextAlign = HorizontalAlignment.Right;
            // 
            // CmVolume
            // 
            CmVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmVolume.Location = new Point(168, 108);
            CmVolume.MaxLength = 60;
            CmVolume.Name = "CmVolume";
            CmVolume.Size = new Size(98, 22);
            CmVolume.TabIndex = 87;
            CmVolume.TabStop = false;
            CmVolume.TextAlign = HorizontalAlignment.Right;
            // 
            // CmIPI
            // 
            CmIPI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmIPI.Location = new Point(168, 133);
            CmIPI.MaxLength = 60;
            CmIPI.Name = "CmIPI";
            CmIPI.Size = new Size(98, 22);
            CmIPI.TabIndex = 86;
            CmIPI.TabStop = false;
            CmIPI.TextAlign = HorizontalAlignment.Right;
            // 
            // CmICMS
            // 
            CmICMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmICMS.Location = new Point(168, 158);
            CmICMS.MaxLength = 15;
            CmICMS.Name = "CmICMS";
            CmICMS.Size = new Size(98, 22);
            CmICMS.TabIndex = 85;
            CmICMS.TabStop = false;
            CmICMS.TextAlign = HorizontalAlignment.Right;
            // 
            // CmST
            // 
            CmST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmST.Location = new Point(168, 183);
            CmST.MaxLength = 15;
            CmST.Name = "CmST";
            CmST.Size = new Size(98, 22);
            CmST.TabIndex = 84;
            CmST.TabStop = false;
            CmST.TextAlign = HorizontalAlignment.Right;
            // 
            // CmISS
            // 
            CmISS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmISS.Location = new Point(168, 208);
            CmISS.MaxLength = 10;
            CmISS.Name = "CmISS";
            CmISS.Size = new Size(98, 22);
            CmISS.TabIndex = 83;
            CmISS.TabStop = false;
            CmISS.TextAlign = HorizontalAlignment.Right;
            // 
            // CmTitulo
            // 
            CmTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmTitulo.Location = new Point(168, 233);
            CmTitulo.MaxLength = 10;
            CmTitulo.Name = "CmTitulo";
            CmTitulo.Size = new Size(98, 22);
            CmTitulo.TabIndex = 82;
            CmTitulo.TabStop = false;
            CmTitulo.TextAlign = HorizontalAlignment.Right;
            // 
            // CmAbaExtrato
            // 
            CmAbaExtrato.Controls.Add(CmCliforLista);
            CmAbaExtrato.Controls.Add(label43);
            CmAbaExtrato.Controls.Add(label42);
            CmAbaExtrato.Controls.Add(CmProdutoExtrato);
            CmAbaExtrato.Controls.Add(label67);
            CmAbaExtrato.Controls.Add(CmAteExtrato);
            CmAbaExtrato.Controls.Add(CmFilialLista);
            CmAbaExtrato.Controls.Add(label41);
            CmAbaExtrato.Controls.Add(CmBuscarExtrato);
            CmAbaExtrato.Controls.Add(label84);
            CmAbaExtrato.Controls.Add(CmDesdeExtrato);
            CmAbaExtrato.Controls.Add(cmExtrato);
            CmAbaExtrato.Font = new System.Drawing.Font("Cascadia Mono", 9.75F);
            CmAbaExtrato.Location = new Point(4, 30);
            CmAbaExtrato.Name = "CmAbaExtrato";
            CmAbaExtrato.Padding = new Padding(3);
            CmAbaExtrato.Size = new Size(1169, 392);
            CmAbaExtrato.TabIndex = 5;
            CmAbaExtrato.Text = "Extrato";
            CmAbaExtrato.UseVisualStyleBackColor = true;
            // 
            // CmCliforLista
            // 
            CmCliforLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCliforLista.Location = new Point(64, 94);
            CmCliforLista.Margin = new Padding(4, 3, 4, 3);
            CmCliforLista.MaxLength = 512;
            CmCliforLista.Name = "CmCliforLista";
            CmCliforLista.Size = new Size(102, 21);
            CmCliforLista.TabIndex = 5;
            CmCliforLista.TabStop = false;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label43.Location = new Point(10, 97);
            label43.Margin = new Padding(2, 0, 2, 0);
            label43.Name = "label43";
            label43.Size = new Size(39, 15);
            label43.TabIndex = 4;
            label43.Text = "CliFor";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label42.Location = new Point(10, 27);
            label42.Margin = new Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new Size(50, 15);
            label42.TabIndex = 0;
            label42.Text = "Produto";
            // 
            // CmProdutoExtrato
            // 
            CmProdutoExtrato.BackColor = Color.Cornsilk;
            CmProdutoExtrato.CharacterCasing = CharacterCasing.Upper;
            CmProdutoExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoExtrato.Location = new Point(64, 24);
            CmProdutoExtrato.MaxLength = 25;
            CmProdutoExtrato.Name = "CmProdutoExtrato";
            CmProdutoExtrato.Size = new Size(99, 21);
            CmProdutoExtrato.TabIndex = 1;
            // 
            // label67
            // 
            label67.AutoSize = true;
            label67.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label67.Location = new Point(10, 158);
            label67.Margin = new Padding(2, 0, 2, 0);
            label67.Name = "label67";
            label67.Size = new Size(24, 15);
            label67.TabIndex = 8;
            label67.Text = "Até";
            // 
            // CmAteExtrato
            // 
            CmAteExtrato.CustomFormat = "dd/mm/yyyy";
            CmAteExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmAteExtrato.Format = DateTimePickerFormat.Short;
            CmAteExtrato.Location = new Point(64, 158);
            CmAteExtrato.Margin = new Padding(2);
            CmAteExtrato.Name = "CmAteExtrato";
            CmAteExtrato.Size = new Size(102, 21);
            CmAteExtrato.TabIndex = 9;
            CmAteExtrato.TabStop = false;
            // 
            // CmFilialLista
            // 
            CmFilialLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFilialLista.Location = new Point(64, 59);
            CmFilialLista.Margin = new Padding(4, 3, 4, 3);
            CmFilialLista.MaxLength = 512;
            CmFilialLista.Name = "CmFilialLista";
            CmFilialLista.Size = new Size(102, 21);
            CmFilialLista.TabIndex = 3;
            CmFilialLista.TabStop = false;
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label41.Location = new Point(10, 62);
            label41.Margin = new Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new Size(33, 15);
            label41.TabIndex = 2;
            label41.Text = "Filial";
            // 
            // CmBuscarExtrato
            // 
            CmBuscarExtrato.FlatStyle = FlatStyle.Flat;
            CmBuscarExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            CmBuscarExtrato.Image = Properties.Resources.Pesquisar;
            CmBuscarExtrato.ImageAlign = ContentAlignment.MiddleLeft;
            CmBuscarExtrato.Location = new Point(27, 206);
            CmBuscarExtrato.Margin = new Padding(2);
            CmBuscarExtrato.Name = "CmBuscarExtrato";
            CmBuscarExtrato.Size = new Size(127, 70);
            CmBuscarExtrato.TabIndex = 10;
            CmBuscarExtrato.Text = "Buscar\r\nExtrato";
            CmBuscarExtrato.TextAlign = ContentAlignment.MiddleRight;
            CmBuscarExtrato.UseVisualStyleBackColor = true;
            CmBuscarExtrato.Click += CmBuscarExtrato_Click;
            // 
            // label84
            // 
            label84.AutoSize = true;
            label84.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label84.Location = new Point(10, 137);
            label84.Margin = new Padding(2, 0, 2, 0);
            label84.Name = "label84";
            label84.Size = new Size(23, 15);
            label84.TabIndex = 6;
            label84.Text = "De";
            // 
            // CmDesdeExtrato
            // 
            CmDesdeExtrato.CustomFormat = "dd/mm/yyyy";
            CmDesdeExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDesdeExtrato.Format = DateTimePickerFormat.Short;
            CmDesdeExtrato.Location = new Point(64, 134);
            CmDesdeExtrato.Margin = new Padding(2);
            CmDesdeExtrato.Name = "CmDesdeExtrato";
            CmDesdeExtrato.Size = new Size(102, 21);
            CmDesdeExtrato.TabIndex = 7;
            CmDesdeExtrato.TabStop = false;
            // 
            // cmExtrato
            // 
            cmExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            cmExtrato.FullRowSelect = true;
            cmExtrato.GridLines = true;
            cmExtrato.Location = new Point(180, 4);
            cmExtrato.Margin = new Padding(2);
            cmExtrato.Name = "cmExtrato";
            cmExtrato.Size = new Size(984, 387);
            cmExtrato.TabIndex = 11;
            cmExtrato.UseCompatibleStateImageBehavior = false;
            cmExtrato.View = View.Details;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(CmImpostosSync);
            tabPage2.Location = new Point(4, 30);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1169, 392);
            tabPage2.TabIndex = 6;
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
            CmImpostosSync.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmImpostosSync.HeaderRowHeight = 25;
            CmImpostosSync.Location = new Point(4, 3);
            CmImpostosSync.Name = "CmImpostosSync";
            CmImpostosSync.RowHeaderWidth = 20D;
            CmImpostosSync.RowHeight = 20;
            CmImpostosSync.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            CmImpostosSync.Size = new Size(1160, 390);
            CmImpostosSync.Style.BorderColor = Color.FromArgb(100, 100, 100);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            CmImpostosSync.TabIndex = 103;
            CmImpostosSync.Text = "Grid";
            // 
            // CmAbaProduto
            // 
            CmAbaProduto.Controls.Add(CmItemExterno);
            CmAbaProduto.Controls.Add(label54);
            CmAbaProduto.Controls.Add(CmPedidoExterno);
            CmAbaProduto.Controls.Add(label16);
            CmAbaProduto.Controls.Add(CmCCustos);
            CmAbaProduto.Controls.Add(CmMix);
            CmAbaProduto.Controls.Add(CmImagem);
            CmAbaProduto.Controls.Add(CmSimilares);
            CmAbaProduto.Controls.Add(CmProdutoSaldoDisponivel);
            CmAbaProduto.Controls.Add(label44);
            CmAbaProduto.Controls.Add(CmProdutoTexto);
            CmAbaProduto.Controls.Add(label45);
            CmAbaProduto.Controls.Add(CmProdutoReservado);
            CmAbaProduto.Controls.Add(label46);
            CmAbaProduto.Controls.Add(CmProdutoMarca);
            CmAbaProduto.Controls.Add(label47);
            CmAbaProduto.Controls.Add(CmProdutoNomeExtra);
            CmAbaProduto.Controls.Add(CmProdutoExterno);
            CmAbaProduto.Controls.Add(label48);
            CmAbaProduto.Controls.Add(CmProdutoLocalizacaoDeposito);
            CmAbaProduto.Controls.Add(label49);
            CmAbaProduto.Controls.Add(CmProdutoLocalizacao);
            CmAbaProduto.Controls.Add(label50);
            CmAbaProduto.Controls.Add(CmProdutoSaldoFilial);
            CmAbaProduto.Controls.Add(label51);
            CmAbaProduto.Controls.Add(CmProdutoSaldoGeral);
            CmAbaProduto.Controls.Add(label52);
            CmAbaProduto.Controls.Add(CmProdutoNome2);
            CmAbaProduto.Controls.Add(CmProdutoCodigo);
            CmAbaProduto.Controls.Add(label53);
            CmAbaProduto.Location = new Point(4, 30);
            CmAbaProduto.Name = "CmAbaProduto";
            CmAbaProduto.Padding = new Padding(3);
            CmAbaProduto.Size = new Size(1169, 392);
            CmAbaProduto.TabIndex = 7;
            CmAbaProduto.Text = "Produto";
            CmAbaProduto.UseVisualStyleBackColor = true;
            // 
            // CmItemExterno
            // 
            CmItemExterno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmItemExterno.Location = new Point(1117, 93);
            CmItemExterno.MaxLength = 7;
            CmItemExterno.Name = "CmItemExterno";
            CmItemExterno.Size = new Size(44, 21);
            CmItemExterno.TabIndex = 23;
            CmItemExterno.TabStop = false;
            CmItemExterno.TextAlign = HorizontalAlignment.Right;
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label54.Location = new Point(974, 96);
            label54.Name = "label54";
            label54.Size = new Size(135, 15);
            label54.TabIndex = 22;
            label54.Text = "Item do Pedido Externo";
            // 
            // CmPedidoExterno
            // 
            CmPedidoExterno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPedidoExterno.Location = new Point(782, 93);
            CmPedidoExterno.MaxLength = 25;
            CmPedidoExterno.Name = "CmPedidoExterno";
            CmPedidoExterno.Size = new Size(109, 21);
            CmPedidoExterno.TabIndex = 21;
            CmPedidoExterno.TabStop = false;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label16.Location = new Point(613, 96);
            label16.Name = "label16";
            label16.Size = new Size(133, 15);
            label16.TabIndex = 20;
            label16.Text = "Cód Externo de Pedido";
            // 
            // CmCCustos
            // 
            CmCCustos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCCustos.FullRowSelect = true;
            CmCCustos.GridLines = true;
            CmCCustos.Location = new Point(375, 253);
            CmCCustos.Name = "CmCCustos";
            CmCCustos.Size = new Size(352, 113);
            CmCCustos.TabIndex = 141;
            CmCCustos.TabStop = false;
            CmCCustos.UseCompatibleStateImageBehavior = false;
            CmCCustos.View = View.Details;
            // 
            // CmMix
            // 
            CmMix.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMix.FullRowSelect = true;
            CmMix.GridLines = true;
            CmMix.Location = new Point(375, 142);
            CmMix.Margin = new Padding(2);
            CmMix.Name = "CmMix";
            CmMix.Size = new Size(789, 106);
            CmMix.TabIndex = 26;
            CmMix.UseCompatibleStateImageBehavior = false;
            CmMix.View = View.Details;
            // 
            // CmImagem
            // 
            CmImagem.Location = new Point(8, 24);
            CmImagem.Name = "CmImagem";
            CmImagem.Size = new Size(340, 340);
            CmImagem.TabIndex = 139;
            CmImagem.TabStop = false;
            // 
            // CmSimilares
            // 
            CmSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmSimilares.FullRowSelect = true;
            CmSimilares.GridLines = true;
            CmSimilares.Location = new Point(733, 253);
            CmSimilares.Name = "CmSimilares";
            CmSimilares.Size = new Size(430, 113);
            CmSimilares.TabIndex = 138;
            CmSimilares.TabStop = false;
            CmSimilares.UseCompatibleStateImageBehavior = false;
            CmSimilares.View = View.Details;
            // 
            // CmProdutoSaldoDisponivel
            // 
            CmProdutoSaldoDisponivel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoSaldoDisponivel.Location = new Point(1091, 45);
            CmProdutoSaldoDisponivel.MaxLength = 15;
            CmProdutoSaldoDisponivel.Name = "CmProdutoSaldoDisponivel";
            CmProdutoSaldoDisponivel.Size = new Size(72, 21);
            CmProdutoSaldoDisponivel.TabIndex = 11;
            CmProdutoSaldoDisponivel.TabStop = false;
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label44.Location = new Point(974, 48);
            label44.Name = "label44";
            label44.Size = new Size(99, 15);
            label44.TabIndex = 10;
            label44.Text = "Saldo Disponível";
            // 
            // CmProdutoTexto
            // 
            CmProdutoTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoTexto.Location = new Point(501, 117);
            CmProdutoTexto.MaxLength = 1800;
            CmProdutoTexto.Name = "CmProdutoTexto";
            CmProdutoTexto.Size = new Size(662, 21);
            CmProdutoTexto.TabIndex = 25;
            CmProdutoTexto.TabStop = false;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label45.Location = new Point(375, 120);
            label45.Name = "label45";
            label45.Size = new Size(37, 15);
            label45.TabIndex = 24;
            label45.Text = "Texto";
            // 
            // CmProdutoReservado
            // 
            CmProdutoReservado.CharacterCasing = CharacterCasing.Upper;
            CmProdutoReservado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoReservado.Location = new Point(836, 45);
            CmProdutoReservado.MaxLength = 15;
            CmProdutoReservado.Name = "CmProdutoReservado";
            CmProdutoReservado.Size = new Size(55, 21);
            CmProdutoReservado.TabIndex = 9;
            CmProdutoReservado.TabStop = false;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label46.Location = new Point(774, 48);
            label46.Name = "label46";
            label46.Size = new Size(66, 15);
            label46.TabIndex = 8;
            label46.Text = "Reservado";
            // 
            // CmProdutoMarca
            // 
            CmProdutoMarca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoMarca.Location = new Point(1051, 69);
            CmProdutoMarca.MaxLength = 18;
            CmProdutoMarca.Name = "CmProdutoMarca";
            CmProdutoMarca.Size = new Size(112, 21);
            CmProdutoMarca.TabIndex = 17;
            CmProdutoMarca.TabStop = false;
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label47.Location = new Point(974, 72);
            label47.Name = "label47";
            label47.Size = new Size(42, 15);
            label47.TabIndex = 16;
            label47.Text = "Marca";
            // 
            // CmProdutoNomeExtra
            // 
            CmProdutoNomeExtra.CharacterCasing = CharacterCasing.Upper;
            CmProdutoNomeExtra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoNomeExtra.Location = new Point(897, 21);
            CmProdutoNomeExtra.MaxLength = 120;
            CmProdutoNomeExtra.Name = "CmProdutoNomeExtra";
            CmProdutoNomeExtra.Size = new Size(266, 21);
            CmProdutoNomeExtra.TabIndex = 3;
            CmProdutoNomeExtra.TabStop = false;
            // 
            // CmProdutoExterno
            // 
            CmProdutoExterno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoExterno.Location = new Point(501, 93);
            CmProdutoExterno.MaxLength = 25;
            CmProdutoExterno.Name = "CmProdutoExterno";
            CmProdutoExterno.Size = new Size(75, 21);
            CmProdutoExterno.TabIndex = 19;
            CmProdutoExterno.TabStop = false;
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label48.Location = new Point(375, 96);
            label48.Name = "label48";
            label48.Size = new Size(120, 15);
            label48.TabIndex = 18;
            label48.Text = "Cód Externo Produto";
            // 
            // CmProdutoLocalizacaoDeposito
            // 
            CmProdutoLocalizacaoDeposito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoLocalizacaoDeposito.Location = new Point(782, 69);
            CmProdutoLocalizacaoDeposito.MaxLength = 18;
            CmProdutoLocalizacaoDeposito.Name = "CmProdutoLocalizacaoDeposito";
            CmProdutoLocalizacaoDeposito.Size = new Size(109, 21);
            CmProdutoLocalizacaoDeposito.TabIndex = 15;
            CmProdutoLocalizacaoDeposito.TabStop = false;
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label49.Location = new Point(613, 72);
            label49.Name = "label49";
            label49.Size = new Size(142, 15);
            label49.TabIndex = 14;
            label49.Text = "Localização no Depósito";
            // 
            // CmProdutoLocalizacao
            // 
            CmProdutoLocalizacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoLocalizacao.Location = new Point(501, 69);
            CmProdutoLocalizacao.MaxLength = 18;
            CmProdutoLocalizacao.Name = "CmProdutoLocalizacao";
            CmProdutoLocalizacao.Size = new Size(75, 21);
            CmProdutoLocalizacao.TabIndex = 13;
            CmProdutoLocalizacao.TabStop = false;
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label50.Location = new Point(375, 72);
            label50.Name = "label50";
            label50.Size = new Size(73, 15);
            label50.TabIndex = 12;
            label50.Text = "Localização";
            // 
            // CmProdutoSaldoFilial
            // 
            CmProdutoSaldoFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoSaldoFilial.Location = new Point(712, 45);
            CmProdutoSaldoFilial.MaxLength = 15;
            CmProdutoSaldoFilial.Name = "CmProdutoSaldoFilial";
            CmProdutoSaldoFilial.Size = new Size(55, 21);
            CmProdutoSaldoFilial.TabIndex = 7;
            CmProdutoSaldoFilial.TabStop = false;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label51.Location = new Point(613, 48);
            label51.Name = "label51";
            label51.Size = new Size(85, 15);
            label51.TabIndex = 6;
            label51.Text = "Saldo na Filial";
            // 
            // CmProdutoSaldoGeral
            // 
            CmProdutoSaldoGeral.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoSaldoGeral.Location = new Point(501, 45);
            CmProdutoSaldoGeral.MaxLength = 15;
            CmProdutoSaldoGeral.Name = "CmProdutoSaldoGeral";
            CmProdutoSaldoGeral.Size = new Size(75, 21);
            CmProdutoSaldoGeral.TabIndex = 5;
            CmProdutoSaldoGeral.TabStop = false;
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label52.Location = new Point(375, 48);
            label52.Name = "label52";
            label52.Size = new Size(72, 15);
            label52.TabIndex = 4;
            label52.Text = "Saldo Geral";
            // 
            // CmProdutoNome2
            // 
            CmProdutoNome2.CharacterCasing = CharacterCasing.Upper;
            CmProdutoNome2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoNome2.Location = new Point(584, 21);
            CmProdutoNome2.MaxLength = 120;
            CmProdutoNome2.Name = "CmProdutoNome2";
            CmProdutoNome2.Size = new Size(307, 21);
            CmProdutoNome2.TabIndex = 2;
            CmProdutoNome2.TabStop = false;
            // 
            // CmProdutoCodigo
            // 
            CmProdutoCodigo.CharacterCasing = CharacterCasing.Upper;
            CmProdutoCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmProdutoCodigo.Location = new Point(501, 21);
            CmProdutoCodigo.MaxLength = 25;
            CmProdutoCodigo.Name = "CmProdutoCodigo";
            CmProdutoCodigo.Size = new Size(75, 21);
            CmProdutoCodigo.TabIndex = 1;
            CmProdutoCodigo.TabStop = false;
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label53.Location = new Point(375, 24);
            label53.Name = "label53";
            label53.Size = new Size(50, 15);
            label53.TabIndex = 0;
            label53.Text = "Produto";
            // 
            // BtCalculoParcial
            // 
            BtCalculoParcial.BackColor = SystemColors.ControlLightLight;
            BtCalculoParcial.FlatStyle = FlatStyle.Flat;
            BtCalculoParcial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            BtCalculoParcial.Image = Properties.Resources.Somatorio;
            BtCalculoParcial.ImageAlign = ContentAlignment.MiddleLeft;
            BtCalculoParcial.Location = new Point(171, 160);
            BtCalculoParcial.Margin = new Padding(2, 3, 2, 3);
            BtCalculoParcial.Name = "BtCalculoParcial";
            BtCalculoParcial.Size = new Size(156, 62);
            BtCalculoParcial.TabIndex = 35;
            BtCalculoParcial.TabStop = false;
            BtCalculoParcial.Text = "&Cálculo\r\nParcial";
            BtCalculoParcial.TextAlign = ContentAlignment.MiddleRight;
            BtCalculoParcial.UseVisualStyleBackColor = false;
            BtCalculoParcial.Click += BtCalculoParcial_Click;
            // 
            // CmVoltar
            // 
            CmVoltar.BackColor = SystemColors.ControlLightLight;
            CmVoltar.FlatStyle = FlatStyle.Flat;
            CmVoltar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            CmVoltar.Image = Properties.Resources.Voltar;
            CmVoltar.ImageAlign = ContentAlignment.MiddleLeft;
            CmVoltar.Location = new Point(12, 160);
            CmVoltar.Margin = new Padding(2, 3, 2, 3);
            CmVoltar.Name = "CmVoltar";
            CmVoltar.Size = new Size(156, 62);
            CmVoltar.TabIndex = 34;
            CmVoltar.TabStop = false;
            CmVoltar.Text = "  F12\r\nVoltar";
            CmVoltar.TextAlign = ContentAlignment.MiddleRight;
            CmVoltar.UseVisualStyleBackColor = false;
            CmVoltar.Click += CmVoltar_Click;
            // 
            // BtAvancar
            // 
            BtAvancar.BackColor = SystemColors.ControlLightLight;
            BtAvancar.FlatStyle = FlatStyle.Flat;
            BtAvancar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            BtAvancar.Image = Properties.Resources.Avancar;
            BtAvancar.ImageAlign = ContentAlignment.MiddleRight;
            BtAvancar.Location = new Point(1047, 160);
            BtAvancar.Margin = new Padding(2, 3, 2, 3);
            BtAvancar.Name = "BtAvancar";
            BtAvancar.Size = new Size(126, 62);
            BtAvancar.TabIndex = 36;
            BtAvancar.Text = "F11\r\nAvançar";
            BtAvancar.TextAlign = ContentAlignment.MiddleLeft;
            BtAvancar.UseVisualStyleBackColor = false;
            BtAvancar.Click += CmAvancar_Click;
            // 
            // CmEditar
            // 
            CmEditar.BackColor = Color.Cornsilk;
            CmEditar.FlatStyle = FlatStyle.Flat;
            CmEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            CmEditar.ImageAlign = ContentAlignment.MiddleRight;
            CmEditar.Location = new Point(1047, 7);
            CmEditar.Margin = new Padding(2, 3, 2, 3);
            CmEditar.Name = "CmEditar";
            CmEditar.Size = new Size(126, 30);
            CmEditar.TabIndex = 31;
            CmEditar.Text = "Incluir Item";
            CmEditar.UseVisualStyleBackColor = false;
            CmEditar.Click += CmEditar_Click;
            CmEditar.Enter += CmEditar_Enter;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label9.Location = new Point(1, 15);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(31, 15);
            label9.TabIndex = 0;
            label9.Text = "Item";
            // 
            // TbItem
            // 
            TbItem.BackColor = Color.Cornsilk;
            TbItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbItem.Location = new Point(1, 34);
            TbItem.MaxLength = 12;
            TbItem.Name = "TbItem";
            TbItem.Size = new Size(40, 21);
            TbItem.TabIndex = 1;
            TbItem.TextAlign = HorizontalAlignment.Right;
            TbItem.Enter += CmItem_Enter;
            TbItem.Leave += CmItem_Leave;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label1.Location = new Point(49, 15);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(50, 15);
            label1.TabIndex = 2;
            label1.Text = "Produto";
            // 
            // TbProduto
            // 
            TbProduto.BackColor = Color.Cornsilk;
            TbProduto.CharacterCasing = CharacterCasing.Upper;
            TbProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbProduto.Location = new Point(102, 12);
            TbProduto.MaxLength = 25;
            TbProduto.Name = "TbProduto";
            TbProduto.Size = new Size(133, 21);
            TbProduto.TabIndex = 3;
            TbProduto.KeyDown += CmProduto_KeyDown;
            TbProduto.Leave += CmProduto_Leave;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label2.Location = new Point(448, 15);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(71, 15);
            label2.TabIndex = 4;
            label2.Text = "Quantidade";
            // 
            // CmQuantidade
            // 
            CmQuantidade.BackColor = Color.Cornsilk;
            CmQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmQuantidade.Location = new Point(523, 12);
            CmQuantidade.MaxLength = 20;
            CmQuantidade.Name = "CmQuantidade";
            CmQuantidade.Size = new Size(100, 21);
            CmQuantidade.TabIndex = 5;
            CmQuantidade.TextAlign = HorizontalAlignment.Right;
            CmQuantidade.Leave += CmQuantidade_Leave;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label3.Location = new Point(680, 15);
            label3.Margin = new Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new Size(39, 15);
            label3.TabIndex = 7;
            label3.Text = "Preço";
            // 
            // CmPreco
            // 
            CmPreco.BackColor = Color.Cornsilk;
            CmPreco.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPreco.Location = new Point(726, 12);
            CmPreco.MaxLength = 20;
            CmPreco.Name = "CmPreco";
            CmPreco.Size = new Size(93, 21);
            CmPreco.TabIndex = 8;
            CmPreco.TextAlign = HorizontalAlignment.Right;
            CmPreco.Leave += CmVrUnitario_Leave;
            // 
            // CmExcluir
            // 
            CmExcluir.BackColor = Color.Cornsilk;
            CmExcluir.FlatStyle = FlatStyle.Flat;
            CmExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            CmExcluir.ImageAlign = ContentAlignment.MiddleRight;
            CmExcluir.Location = new Point(1047, 54);
            CmExcluir.Margin = new Padding(2, 3, 2, 3);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new Size(126, 30);
            CmExcluir.TabIndex = 32;
            CmExcluir.TabStop = false;
            CmExcluir.Text = "Excluir Item";
            CmExcluir.UseVisualStyleBackColor = false;
            CmExcluir.Click += CmExcluir_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label4.Location = new Point(455, 107);
            label4.Margin = new Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new Size(64, 15);
            label4.TabIndex = 13;
            label4.Text = "Disponível";
            // 
            // CmDisponibilidade
            // 
            CmDisponibilidade.BackColor = Color.Cornsilk;
            CmDisponibilidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDisponibilidade.Location = new Point(523, 104);
            CmDisponibilidade.MaxLength = 20;
            CmDisponibilidade.Name = "CmDisponibilidade";
            CmDisponibilidade.Size = new Size(100, 21);
            CmDisponibilidade.TabIndex = 14;
            CmDisponibilidade.TabStop = false;
            CmDisponibilidade.TextAlign = HorizontalAlignment.Right;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label5.Location = new Point(646, 38);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(73, 15);
            label5.TabIndex = 19;
            label5.Text = "Desconto %";
            // 
            // CmDescontoPerc
            // 
            CmDescontoPerc.BackColor = Color.Cornsilk;
            CmDescontoPerc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoPerc.Location = new Point(726, 35);
            CmDescontoPerc.MaxLength = 20;
            CmDescontoPerc.Name = "CmDescontoPerc";
            CmDescontoPerc.Size = new Size(93, 21);
            CmDescontoPerc.TabIndex = 20;
            CmDescontoPerc.TabStop = false;
            CmDescontoPerc.TextAlign = HorizontalAlignment.Right;
            CmDescontoPerc.Leave += CmDescontoPerc_Leave;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label6.Location = new Point(650, 62);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(69, 15);
            label6.TabIndex = 21;
            label6.Text = "Desconto $";
            // 
            // CmDescontoValor
            // 
            CmDescontoValor.BackColor = Color.Cornsilk;
            CmDescontoValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDescontoValor.Location = new Point(726, 59);
            CmDescontoValor.MaxLength = 20;
            CmDescontoValor.Name = "CmDescontoValor";
            CmDescontoValor.Size = new Size(93, 21);
            CmDescontoValor.TabIndex = 22;
            CmDescontoValor.TabStop = false;
            CmDescontoValor.TextAlign = HorizontalAlignment.Right;
            CmDescontoValor.Leave += CmDescontoValor_Leave;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label8.Location = new Point(58, 46);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(41, 15);
            label8.TabIndex = 11;
            label8.Text = "Nome";
            // 
            // TbProdutoNome
            // 
            TbProdutoNome.BackColor = Color.Cornsilk;
            TbProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbProdutoNome.Location = new Point(101, 43);
            TbProdutoNome.MaxLength = 120;
            TbProdutoNome.Multiline = true;
            TbProdutoNome.Name = "TbProdutoNome";
            TbProdutoNome.Size = new Size(296, 42);
            TbProdutoNome.TabIndex = 12;
            TbProdutoNome.TabStop = false;
            TbProdutoNome.Leave += CmProdutoNome_Leave;
            // 
            // CmValor
            // 
            CmValor.BackColor = Color.Cornsilk;
            CmValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmValor.Location = new Point(878, 12);
            CmValor.MaxLength = 20;
            CmValor.Name = "CmValor";
            CmValor.Size = new Size(131, 21);
            CmValor.TabIndex = 10;
            CmValor.TextAlign = HorizontalAlignment.Right;
            CmValor.Leave += CmValor_Leave;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label10.Location = new Point(843, 15);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(35, 15);
            label10.TabIndex = 9;
            label10.Text = "Valor";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label11.Location = new Point(441, 130);
            label11.Margin = new Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new Size(78, 15);
            label11.TabIndex = 15;
            label11.Text = "Q Cancelada";
            // 
            // CmQCancelada
            // 
            CmQCancelada.BackColor = Color.Cornsilk;
            CmQCancelada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmQCancelada.Location = new Point(523, 127);
            CmQCancelada.MaxLength = 20;
            CmQCancelada.Name = "CmQCancelada";
            CmQCancelada.Size = new Size(100, 21);
            CmQCancelada.TabIndex = 16;
            CmQCancelada.TabStop = false;
            CmQCancelada.TextAlign = HorizontalAlignment.Right;
            CmQCancelada.Leave += CmQCancelada_Leave;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label14.Location = new Point(655, 84);
            label14.Margin = new Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new Size(64, 15);
            label14.TabIndex = 23;
            label14.Text = "CFOP (F1)";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label15.Location = new Point(688, 130);
            label15.Margin = new Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new Size(31, 15);
            label15.TabIndex = 25;
            label15.Text = "Tipo";
            // 
            // CmTipoPedido
            // 
            CmTipoPedido.BackColor = Color.Cornsilk;
            CmTipoPedido.DisplayMember = "None";
            CmTipoPedido.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipoPedido.FlatStyle = FlatStyle.Flat;
            CmTipoPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTipoPedido.FormattingEnabled = true;
            CmTipoPedido.Location = new Point(726, 126);
            CmTipoPedido.Margin = new Padding(2, 3, 2, 3);
            CmTipoPedido.Name = "CmTipoPedido";
            CmTipoPedido.Size = new Size(283, 23);
            CmTipoPedido.TabIndex = 26;
            CmTipoPedido.TabStop = false;
            CmTipoPedido.Leave += CmTipoPedido_Leave;
            // 
            // TbObservacao
            // 
            TbObservacao.BackColor = Color.Cornsilk;
            TbObservacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbObservacao.Location = new Point(102, 93);
            TbObservacao.MaxLength = 500;
            TbObservacao.Multiline = true;
            TbObservacao.Name = "TbObservacao";
            TbObservacao.Size = new Size(295, 56);
            TbObservacao.TabIndex = 18;
            TbObservacao.TabStop = false;
            TbObservacao.Leave += CmObservacao_Leave;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label17.Location = new Point(62, 93);
            label17.Margin = new Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new Size(37, 15);
            label17.TabIndex = 17;
            label17.Text = "Texto";
            // 
            // CmCFOP
            // 
            CmCFOP.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCFOP.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCFOP.BackColor = Color.Cornsilk;
            CmCFOP.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCFOP.DropDownWidth = 600;
            CmCFOP.FlatStyle = FlatStyle.Popup;
            CmCFOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCFOP.FormattingEnabled = true;
            CmCFOP.Location = new Point(726, 80);
            CmCFOP.Margin = new Padding(2, 3, 2, 3);
            CmCFOP.Name = "CmCFOP";
            CmCFOP.Size = new Size(283, 23);
            CmCFOP.TabIndex = 23;
            CmCFOP.TabStop = false;
            CmCFOP.KeyDown += CmCFOP_KeyDown;
            CmCFOP.Leave += CmCFOP_Leave;
            // 
            // panel4
            // 
            panel4.BackColor = SystemColors.ButtonHighlight;
            panel4.BorderStyle = BorderStyle.FixedSingle;
            panel4.Controls.Add(CmAjustarImpostos);
            panel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            panel4.Location = new Point(330, 160);
            panel4.Name = "panel4";
            panel4.Size = new Size(156, 62);
            panel4.TabIndex = 67;
            // 
            // CmAjustarImpostos
            // 
            CmAjustarImpostos.AutoSize = true;
            CmAjustarImpostos.CheckAlign = ContentAlignment.MiddleRight;
            CmAjustarImpostos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            CmAjustarImpostos.Location = new Point(9, 6);
            CmAjustarImpostos.Name = "CmAjustarImpostos";
            CmAjustarImpostos.Size = new Size(136, 49);
            CmAjustarImpostos.TabIndex = 66;
            CmAjustarImpostos.TabStop = false;
            CmAjustarImpostos.Text = "Ajustar impostos \r\napós entrada \r\ndos itens?  ";
            CmAjustarImpostos.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label22.Location = new Point(613, 158);
            label22.Margin = new Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new Size(106, 15);
            label22.TabIndex = 27;
            label22.Text = "Forma de Entrega";
            // 
            // CmFormaEntrega
            // 
            CmFormaEntrega.BackColor = Color.Cornsilk;
            CmFormaEntrega.DisplayMember = "None";
            CmFormaEntrega.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFormaEntrega.FlatStyle = FlatStyle.Flat;
            CmFormaEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFormaEntrega.FormattingEnabled = true;
            CmFormaEntrega.Location = new Point(726, 154);
            CmFormaEntrega.Margin = new Padding(2, 3, 2, 3);
            CmFormaEntrega.Name = "CmFormaEntrega";
            CmFormaEntrega.Size = new Size(283, 23);
            CmFormaEntrega.TabIndex = 28;
            CmFormaEntrega.TabStop = false;
            // 
            // CkMostrarSimilares
            // 
            CkMostrarSimilares.AutoSize = true;
            CkMostrarSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CkMostrarSimilares.Location = new Point(613, 187);
            CkMostrarSimilares.Name = "CkMostrarSimilares";
            CkMostrarSimilares.Size = new Size(129, 19);
            CkMostrarSimilares.TabIndex = 69;
            CkMostrarSimilares.TabStop = false;
            CkMostrarSimilares.Text = "Mostrar Similares  ";
            CkMostrarSimilares.UseVisualStyleBackColor = true;
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label55.Location = new Point(848, 62);
            label55.Margin = new Padding(2, 0, 2, 0);
            label55.Name = "label55";
            label55.Size = new Size(24, 15);
            label55.TabIndex = 70;
            label55.Text = "Vol";
            // 
            // TbVolume
            // 
            TbVolume.BackColor = Color.Cornsilk;
            TbVolume.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbVolume.Location = new Point(878, 59);
            TbVolume.MaxLength = 20;
            TbVolume.Name = "TbVolume";
            TbVolume.ReadOnly = true;
            TbVolume.Size = new Size(131, 21);
            TbVolume.TabIndex = 71;
            TbVolume.TabStop = false;
            TbVolume.TextAlign = HorizontalAlignment.Right;
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label56.Location = new Point(843, 38);
            label56.Margin = new Padding(2, 0, 2, 0);
            label56.Name = "label56";
            label56.Size = new Size(35, 15);
            label56.TabIndex = 72;
            label56.Text = "Peso";
            // 
            // TbPeso
            // 
            TbPeso.BackColor = Color.Cornsilk;
            TbPeso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbPeso.Location = new Point(878, 35);
            TbPeso.MaxLength = 20;
            TbPeso.Name = "TbPeso";
            TbPeso.ReadOnly = true;
            TbPeso.Size = new Size(131, 21);
            TbPeso.TabIndex = 73;
            TbPeso.TabStop = false;
            TbPeso.TextAlign = HorizontalAlignment.Right;
            // 
            // LbQualidade
            // 
            LbQualidade.AutoSize = true;
            LbQualidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            LbQualidade.Location = new Point(1134, 139);
            LbQualidade.Margin = new Padding(2, 0, 2, 0);
            LbQualidade.Name = "LbQualidade";
            LbQualidade.Size = new Size(26, 15);
            LbQualidade.TabIndex = 74;
            LbQualidade.Text = "Q:?";
            // 
            // TbUnidade
            // 
            TbUnidade.BackColor = Color.Cornsilk;
            TbUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbUnidade.Location = new Point(523, 35);
            TbUnidade.MaxLength = 20;
            TbUnidade.Name = "TbUnidade";
            TbUnidade.ReadOnly = true;
            TbUnidade.Size = new Size(100, 21);
            TbUnidade.TabIndex = 75;
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label57.Location = new Point(465, 38);
            label57.Margin = new Padding(2, 0, 2, 0);
            label57.Name = "label57";
            label57.Size = new Size(54, 15);
            label57.TabIndex = 76;
            label57.Text = "Unidade";
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label58.Location = new Point(441, 61);
            label58.Margin = new Padding(2, 0, 2, 0);
            label58.Name = "label58";
            label58.Size = new Size(78, 15);
            label58.TabIndex = 77;
            label58.Text = "Multiplicador";
            // 
            // TbMultiplicador
            // 
            TbMultiplicador.BackColor = Color.Cornsilk;
            TbMultiplicador.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbMultiplicador.Location = new Point(523, 58);
            TbMultiplicador.MaxLength = 20;
            TbMultiplicador.Name = "TbMultiplicador";
            TbMultiplicador.ReadOnly = true;
            TbMultiplicador.Size = new Size(100, 21);
            TbMultiplicador.TabIndex = 78;
            TbMultiplicador.TabStop = false;
            TbMultiplicador.TextAlign = HorizontalAlignment.Right;
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label59.Location = new Point(447, 84);
            label59.Margin = new Padding(2, 0, 2, 0);
            label59.Name = "label59";
            label59.Size = new Size(72, 15);
            label59.TabIndex = 79;
            label59.Text = "Quant. Real";
            // 
            // TbQuantidadeReal
            // 
            TbQuantidadeReal.BackColor = Color.Cornsilk;
            TbQuantidadeReal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbQuantidadeReal.Location = new Point(523, 81);
            TbQuantidadeReal.MaxLength = 20;
            TbQuantidadeReal.Name = "TbQuantidadeReal";
            TbQuantidadeReal.ReadOnly = true;
            TbQuantidadeReal.Size = new Size(100, 21);
            TbQuantidadeReal.TabIndex = 80;
            TbQuantidadeReal.TabStop = false;
            TbQuantidadeReal.TextAlign = HorizontalAlignment.Right;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label7.Location = new Point(689, 107);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(30, 15);
            label7.TabIndex = 24;
            label7.Text = "CCT";
            // 
            // CbCCT
            // 
            CbCCT.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbCCT.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbCCT.BackColor = Color.Cornsilk;
            CbCCT.DropDownStyle = ComboBoxStyle.DropDownList;
            CbCCT.DropDownWidth = 600;
            CbCCT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CbCCT.FormattingEnabled = true;
            CbCCT.Location = new Point(726, 103);
            CbCCT.Margin = new Padding(2, 3, 2, 3);
            CbCCT.Name = "CbCCT";
            CbCCT.Size = new Size(283, 23);
            CbCCT.TabIndex = 24;
            CbCCT.TabStop = false;
            CbCCT.KeyDown += CmCCT_KeyDown;
            CbCCT.Leave += CbCCT_Leave;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.BackColor = Color.LightYellow;
            label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label12.Location = new Point(113, 237);
            label12.Margin = new Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new Size(40, 16);
            label12.TabIndex = 113;
            label12.Text = "Título";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.BackColor = Color.LightYellow;
            label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label26.Location = new Point(128, 187);
            label26.Margin = new Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new Size(25, 16);
            label26.TabIndex = 111;
            label26.Text = "ST";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.BackColor = Color.LightYellow;
            label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label27.Location = new Point(131, 137);
            label27.Margin = new Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new Size(22, 16);
            label27.TabIndex = 109;
            label27.Text = "IPI";
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.BackColor = Color.LightYellow;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label34.Location = new Point(125, 212);
            label34.Margin = new Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new Size(28, 16);
            label34.TabIndex = 112;
            label34.Text = "ISS";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.BackColor = Color.LightYellow;
            label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label36.Location = new Point(114, 162);
            label36.Margin = new Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new Size(39, 16);
            label36.TabIndex = 110;
            label36.Text = "ICMS";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.BackColor = Color.LightYellow;
            label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label37.Location = new Point(48, 62);
            label37.Name = "label37";
            label37.Size = new Size(105, 16);
            label37.TabIndex = 106;
            label37.Text = "Peso Líquido Kg";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.BackColor = Color.LightYellow;
            label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label38.Location = new Point(61, 87);
            label38.Name = "label38";
            label38.Size = new Size(92, 16);
            label38.TabIndex = 107;
            label38.Text = "Peso Bruto Kg";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.BackColor = Color.LightYellow;
            label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label39.Location = new Point(79, 112);
            label39.Margin = new Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new Size(74, 16);
            label39.TabIndex = 108;
            label39.Text = "Volume m3";
            // 
            // FmPedidosItens
            // 
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1184, 661);
            Controls.Add(label7);
            Controls.Add(CbCCT);
            Controls.Add(label59);
            Controls.Add(TbQuantidadeReal);
            Controls.Add(label58);
            Controls.Add(TbMultiplicador);
            Controls.Add(label57);
            Controls.Add(TbUnidade);
            Controls.Add(LbQualidade);
            Controls.Add(label56);
            Controls.Add(TbPeso);
            Controls.Add(label55);
            Controls.Add(TbVolume);
            Controls.Add(CkMostrarSimilares);
            Controls.Add(label22);
            Controls.Add(CmFormaEntrega);
            Controls.Add(panel4);
            Controls.Add(CmCFOP);
            Controls.Add(TbObservacao);
            Controls.Add(label17);
            Controls.Add(label15);
            Controls.Add(CmTipoPedido);
            Controls.Add(label14);
            Controls.Add(label11);
            Controls.Add(CmQCancelada);
            Controls.Add(label10);
            Controls.Add(CmValor);
            Controls.Add(label8);
            Controls.Add(TbProdutoNome);
            Controls.Add(label6);
            Controls.Add(CmDescontoValor);
            Controls.Add(label5);
            Controls.Add(CmDescontoPerc);
            Controls.Add(label4);
            Controls.Add(CmDisponibilidade);
            Controls.Add(CmExcluir);
            Controls.Add(label3);
            Controls.Add(CmPreco);
            Controls.Add(label2);
            Controls.Add(CmQuantidade);
            Controls.Add(label1);
            Controls.Add(TbProduto);
            Controls.Add(label9);
            Controls.Add(TbItem);
            Controls.Add(CmEditar);
            Controls.Add(BtCalculoParcial);
            Controls.Add(CmVoltar);
            Controls.Add(CmAbas);
            Controls.Add(BtAvancar);
            Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            KeyPreview = true;
            Margin = new Padding(2, 3, 2, 3);
            Name = "FmPedidosItens";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Itens de Pedidos          [FmPedidosItens]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((ISupportInitialize)CmErro).EndInit();
            CmAbas.ResumeLayout(false);
            CmItens.ResumeLayout(false);
            ((ISupportInitialize)CmItensSync).EndInit();
            CmDespesasDeducoes.ResumeLayout(false);
            ((ISupportInitialize)GridDespesas).EndInit();
            tabPage3.ResumeLayout(false);
            ((ISupportInitialize)GridDeducoes).EndInit();
            tabPage1.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            CmAbaExtrato.ResumeLayout(false);
            CmAbaExtrato.PerformLayout();
            tabPage2.ResumeLayout(false);
            ((ISupportInitialize)CmImpostosSync).EndInit();
            CmAbaProduto.ResumeLayout(false);
            CmAbaProduto.PerformLayout();
            ((ISupportInitialize)CmImagem).EndInit();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
