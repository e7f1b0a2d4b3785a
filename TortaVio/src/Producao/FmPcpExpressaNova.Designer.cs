using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Producao
{
    /// <summary> 
    /// PRODUÇÃO EXPRESSA ...
    /// </summary>
    partial class FmPcpExpressaNova
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            Tab = new TabControl();
            TabAbaItens = new TabPage();
            label25 = new Label();
            BtEditarInsumo = new Button();
            label24 = new Label();
            TbCustoInsumo = new TextBox();
            GridInsumos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            label22 = new Label();
            CmTextoInsumo = new TextBox();
            label19 = new Label();
            CmNomeInsumo = new TextBox();
            label15 = new Label();
            CmCodInsumo = new TextBox();
            CmUnidadeInsumo = new Label();
            CmLabelQuantidade = new Label();
            CmQuantidadeInsumo = new TextBox();
            TabAbaRetorno = new TabPage();
            label12 = new Label();
            BtEditarRetorno = new Button();
            label17 = new Label();
            TbCustoRetorno = new TextBox();
            GridRetornos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            label28 = new Label();
            CmTextoRetorno = new TextBox();
            label29 = new Label();
            CmNomeRetorno = new TextBox();
            label30 = new Label();
            CmCodRetorno = new TextBox();
            CmUnidadeRetorno = new Label();
            label32 = new Label();
            CmQuantidadeRetorno = new TextBox();
            TabAbaExtrato = new TabPage();
            LvAnotacoes = new ListView();
            TabAbaImagem = new TabPage();
            label35 = new Label();
            CmImagens = new DataGridView();
            CmImagem = new PictureBox();
            TabAbaOperadores = new TabPage();
            GridVinculos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            LbOperadorVinculado = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            TbOperadorVinculado = new TextBox();
            label39 = new Label();
            BtVincular = new Button();
            TabAbaMemoria = new TabPage();
            label31 = new Label();
            label37 = new Label();
            TbReservaMemoria = new TextBox();
            BtGravarMemoria = new Button();
            CmSerieEntrada = new ComboBox();
            label14 = new Label();
            CmSerieBaixa = new ComboBox();
            label13 = new Label();
            label11 = new Label();
            label10 = new Label();
            CmCFOPEntrada = new ComboBox();
            label8 = new Label();
            CmCFOPBaixa = new ComboBox();
            label9 = new Label();
            CmOperacaoEntrada = new ComboBox();
            label5 = new Label();
            CmNaturezaEntrada = new ComboBox();
            label6 = new Label();
            CmCCustoEntrada = new ComboBox();
            label7 = new Label();
            CmOperacaoBaixa = new ComboBox();
            label4 = new Label();
            CmNaturezaBaixa = new ComboBox();
            label3 = new Label();
            CmCCustoBaixa = new ComboBox();
            label2 = new Label();
            cmTip = new ToolTip(this.components);
            CmErro = new ErrorProvider(this.components);
            BtSair = new Button();
            BtGravar = new Button();
            label1 = new Label();
            label36 = new Label();
            CmItem = new TextBox();
            label33 = new Label();
            CmQuantProduzida = new TextBox();
            label27 = new Label();
            CmCodigoProduto = new TextBox();
            BtBuscarInsumos = new Button();
            CmPedido = new TextBox();
            label34 = new Label();
            label16 = new Label();
            label18 = new Label();
            TbDiasReserva = new TextBox();
            groupBox1 = new GroupBox();
            CmOrigemOS = new RadioButton();
            CmOrigemComposicao = new RadioButton();
            CmOrigemFichaTecnica = new RadioButton();
            CmOrigemManual = new RadioButton();
            CmOS = new TextBox();
            label20 = new Label();
            CmObservacao = new TextBox();
            label21 = new Label();
            label23 = new Label();
            CmQuantPlanejada = new TextBox();
            CmData = new Syncfusion.WinForms.Input.SfDateTimeEdit();
            TbNomeProduto = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            CbFilial = new ComboBox();
            label26 = new Label();
            LbPeso = new Label();
            Grid = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            Tab.SuspendLayout();
            TabAbaItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridInsumos).BeginInit();
            TabAbaRetorno.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridRetornos).BeginInit();
            TabAbaExtrato.SuspendLayout();
            TabAbaImagem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmImagens).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CmImagem).BeginInit();
            TabAbaOperadores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridVinculos).BeginInit();
            ((System.ComponentModel.ISupportInitialize)LbOperadorVinculado).BeginInit();
            TabAbaMemoria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TbNomeProduto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
            SuspendLayout();
            // 
            // Tab
            // 
            Tab.Appearance = TabAppearance.Buttons;
            Tab.Controls.Add(TabAbaItens);
            Tab.Controls.Add(TabAbaRetorno);
            Tab.Controls.Add(TabAbaExtrato);
            Tab.Controls.Add(TabAbaImagem);
            Tab.Controls.Add(TabAbaOperadores);
            Tab.Controls.Add(TabAbaMemoria);
            Tab.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            Tab.Location = new Point(2, 291);
            Tab.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Tab.Name = "Tab";
            Tab.SelectedIndex = 0;
            Tab.Size = new Size(1164, 487);
            Tab.TabIndex = 22;
            Tab.TabStop = false;
            // 
            // TabAbaItens
            // 
            TabAbaItens.Controls.Add(Grid);
            TabAbaItens.Controls.Add(label25);
            TabAbaItens.Controls.Add(BtEditarInsumo);
            TabAbaItens.Controls.Add(label24);
            TabAbaItens.Controls.Add(TbCustoInsumo);
            TabAbaItens.Controls.Add(GridInsumos);
            TabAbaItens.Controls.Add(label22);
            TabAbaItens.Controls.Add(CmTextoInsumo);
            TabAbaItens.Controls.Add(label19);
            TabAbaItens.Controls.Add(CmNomeInsumo);
            TabAbaItens.Controls.Add(label15);
            TabAbaItens.Controls.Add(CmCodInsumo);
            TabAbaItens.Controls.Add(CmUnidadeInsumo);
            TabAbaItens.Controls.Add(CmLabelQuantidade);
            TabAbaItens.Controls.Add(CmQuantidadeInsumo);
            TabAbaItens.Location = new Point(4, 30);
            TabAbaItens.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            TabAbaItens.Name = "TabAbaItens";
            TabAbaItens.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            TabAbaItens.Size = new Size(1156, 453);
            TabAbaItens.TabIndex = 0;
            TabAbaItens.Text = "Insumos";
            TabAbaItens.UseVisualStyleBackColor = true;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new Font("Microsoft Sans Serif", 9F);
            label25.Location = new Point(169, 30);
            label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new Size(41, 15);
            label25.TabIndex = 2;
            label25.Text = "Nome";
            // 
            // BtEditarInsumo
            // 
            BtEditarInsumo.BackColor = Color.Beige;
            BtEditarInsumo.FlatStyle = FlatStyle.Flat;
            BtEditarInsumo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            BtEditarInsumo.ImageAlign = ContentAlignment.MiddleLeft;
            BtEditarInsumo.Location = new Point(880, 30);
            BtEditarInsumo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtEditarInsumo.Name = "BtEditarInsumo";
            BtEditarInsumo.Size = new Size(77, 40);
            BtEditarInsumo.TabIndex = 24;
            BtEditarInsumo.Text = "Editar";
            BtEditarInsumo.UseVisualStyleBackColor = false;
            BtEditarInsumo.Click += BtEditarInsumo_Click;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new Font("Microsoft Sans Serif", 9F);
            label24.Location = new Point(9, 56);
            label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new Size(38, 15);
            label24.TabIndex = 6;
            label24.Text = "Custo";
            // 
            // TbCustoInsumo
            // 
            TbCustoInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            TbCustoInsumo.Location = new Point(54, 53);
            TbCustoInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbCustoInsumo.MaxLength = 16;
            TbCustoInsumo.Name = "TbCustoInsumo";
            TbCustoInsumo.Size = new Size(110, 21);
            TbCustoInsumo.TabIndex = 7;
            TbCustoInsumo.TextAlign = HorizontalAlignment.Right;

            // ──────────────────────────────────────────────────────────────────────
            // GRID INSUMOS (SYNCFUSION)
            // ──────────────────────────────────────────────────────────────────────
            GridInsumos.AccessibleName = "Table";
            GridInsumos.AllowDraggingColumns = true;
            GridInsumos.AllowEditing = false;
            GridInsumos.AllowFiltering = true;
            GridInsumos.AllowStandardTab = true;
            GridInsumos.AutoGenerateColumns = false;
            GridInsumos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridInsumos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GridInsumos.HeaderRowHeight = 25;
            GridInsumos.Location = new Point(3, 289);
            GridInsumos.Name = "GridInsumos";
            GridInsumos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            GridInsumos.ShowRowHeaderErrorIcon = false;
            GridInsumos.Size = new Size(1148, 152);
            GridInsumos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridInsumos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridInsumos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridInsumos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridInsumos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridInsumos.TabIndex = 50;
            GridInsumos.Text = "Grid";
            GridInsumos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;

            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new Font("Microsoft Sans Serif", 9F);
            label22.Location = new Point(168, 55);
            label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new Size(37, 15);
            label22.TabIndex = 8;
            label22.Text = "Texto";
            // 
            // CmTextoInsumo
            // 
            CmTextoInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            CmTextoInsumo.Location = new Point(216, 52);
            CmTextoInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmTextoInsumo.MaxLength = 160;
            CmTextoInsumo.Name = "CmTextoInsumo";
            CmTextoInsumo.Size = new Size(570, 21);
            CmTextoInsumo.TabIndex = 9;
            cmTip.SetToolTip(CmTextoInsumo, "\r\n");
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new Font("Microsoft Sans Serif", 9F);
            label19.Location = new Point(1029, 33);
            label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new Size(119, 30);
            label19.TabIndex = 6;
            label19.Text = "[Zere a quantidade \r\npara excluir da lista] ";
            label19.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmNomeInsumo
            // 
            CmNomeInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            CmNomeInsumo.Location = new Point(216, 27);
            CmNomeInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmNomeInsumo.MaxLength = 60;
            CmNomeInsumo.Name = "CmNomeInsumo";
            CmNomeInsumo.Size = new Size(390, 21);
            CmNomeInsumo.TabIndex = 3;
            CmNomeInsumo.TabStop = false;
            cmTip.SetToolTip(CmNomeInsumo, "\r\n");
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new Font("Microsoft Sans Serif", 9F);
            label15.Location = new Point(3, 30);
            label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new Size(50, 15);
            label15.TabIndex = 0;
            label15.Text = "Produto";
            // 
            // CmCodInsumo
            // 
            CmCodInsumo.CharacterCasing = CharacterCasing.Upper;
            CmCodInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            CmCodInsumo.Location = new Point(54, 27);
            CmCodInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmCodInsumo.MaxLength = 25;
            CmCodInsumo.Name = "CmCodInsumo";
            CmCodInsumo.Size = new Size(110, 21);
            CmCodInsumo.TabIndex = 1;
            CmCodInsumo.KeyDown += CmProdutoInsumo_KeyDown;
            CmCodInsumo.Leave += CmCodInsumo_Leave;
            // 
            // CmUnidadeInsumo
            // 
            CmUnidadeInsumo.AutoSize = true;
            CmUnidadeInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            CmUnidadeInsumo.Location = new Point(791, 30);
            CmUnidadeInsumo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmUnidadeInsumo.Name = "CmUnidadeInsumo";
            CmUnidadeInsumo.Size = new Size(37, 15);
            CmUnidadeInsumo.TabIndex = 10;
            CmUnidadeInsumo.Text = "UNID";
            CmUnidadeInsumo.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // CmLabelQuantidade
            // 
            CmLabelQuantidade.AutoSize = true;
            CmLabelQuantidade.Font = new Font("Microsoft Sans Serif", 9F);
            CmLabelQuantidade.Location = new Point(613, 30);
            CmLabelQuantidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmLabelQuantidade.Name = "CmLabelQuantidade";
            CmLabelQuantidade.Size = new Size(71, 15);
            CmLabelQuantidade.TabIndex = 4;
            CmLabelQuantidade.Text = "Quantidade";
            // 
            // CmQuantidadeInsumo
            // 
            CmQuantidadeInsumo.Font = new Font("Microsoft Sans Serif", 9F);
            CmQuantidadeInsumo.Location = new Point(685, 27);
            CmQuantidadeInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmQuantidadeInsumo.MaxLength = 16;
            CmQuantidadeInsumo.Name = "CmQuantidadeInsumo";
            CmQuantidadeInsumo.Size = new Size(101, 21);
            CmQuantidadeInsumo.TabIndex = 5;
            CmQuantidadeInsumo.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeInsumo.Leave += CmQuantidadeInsumo_Leave;
            // 
            // TabAbaRetorno
            // 
            TabAbaRetorno.Controls.Add(label12);
            TabAbaRetorno.Controls.Add(BtEditarRetorno);
            TabAbaRetorno.Controls.Add(label17);
            TabAbaRetorno.Controls.Add(TbCustoRetorno);
            TabAbaRetorno.Controls.Add(GridRetornos);
            TabAbaRetorno.Controls.Add(label28);
            TabAbaRetorno.Controls.Add(CmTextoRetorno);
            TabAbaRetorno.Controls.Add(label29);
            TabAbaRetorno.Controls.Add(CmNomeRetorno);
            TabAbaRetorno.Controls.Add(label30);
            TabAbaRetorno.Controls.Add(CmCodRetorno);
            TabAbaRetorno.Controls.Add(CmUnidadeRetorno);
            TabAbaRetorno.Controls.Add(label32);
            TabAbaRetorno.Controls.Add(CmQuantidadeRetorno);
            TabAbaRetorno.Location = new Point(4, 30);
            TabAbaRetorno.Name = "TabAbaRetorno";
            TabAbaRetorno.Padding = new System.Windows.Forms.Padding(3);
            TabAbaRetorno.Size = new Size(1156, 330);
            TabAbaRetorno.TabIndex = 4;
            TabAbaRetorno.Text = "Itens a Retornar";
            TabAbaRetorno.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Microsoft Sans Serif", 9F);
            label12.Location = new Point(170, 11);
            label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new Size(41, 15);
            label12.TabIndex = 2;
            label12.Text = "Nome";
            // 
            // BtEditarRetorno
            // 
            BtEditarRetorno.BackColor = Color.Beige;
            BtEditarRetorno.FlatStyle = FlatStyle.Flat;
            BtEditarRetorno.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            BtEditarRetorno.ImageAlign = ContentAlignment.MiddleLeft;
            BtEditarRetorno.Location = new Point(881, 11);
            BtEditarRetorno.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtEditarRetorno.Name = "BtEditarRetorno";
            BtEditarRetorno.Size = new Size(77, 40);
            BtEditarRetorno.TabIndex = 11;
            BtEditarRetorno.Text = "&Editar";
            BtEditarRetorno.UseVisualStyleBackColor = false;
            BtEditarRetorno.Click += BtEditarRetorno_Click;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Microsoft Sans Serif", 9F);
            label17.Location = new Point(10, 37);
            label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new Size(38, 15);
            label17.TabIndex = 7;
            label17.Text = "Custo";
            // 
            // TbCustoRetorno
            // 
            TbCustoRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            TbCustoRetorno.Location = new Point(55, 34);
            TbCustoRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TbCustoRetorno.MaxLength = 16;
            TbCustoRetorno.Name = "TbCustoRetorno";
            TbCustoRetorno.Size = new Size(110, 21);
            TbCustoRetorno.TabIndex = 8;
            TbCustoRetorno.TextAlign = HorizontalAlignment.Right;
            // 
            // GridRetornos
            // 
            GridRetornos.AccessibleName = "Table";
            GridRetornos.AllowDraggingColumns = true;
            GridRetornos.AllowEditing = false;
            GridRetornos.AllowFiltering = true;
            GridRetornos.AllowStandardTab = true;
            GridRetornos.AutoGenerateColumns = false;
            GridRetornos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridRetornos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GridRetornos.HeaderRowHeight = 25;
            GridRetornos.Location = new Point(3, 71);
            GridRetornos.Name = "GridRetornos";
            GridRetornos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            GridRetornos.ShowRowHeaderErrorIcon = false;
            GridRetornos.Size = new Size(1147, 251);
            GridRetornos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridRetornos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridRetornos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridRetornos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridRetornos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridRetornos.TabIndex = 13;
            GridRetornos.Text = "Grid";
            GridRetornos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;

            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new Font("Microsoft Sans Serif", 9F);
            label28.Location = new Point(169, 36);
            label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new Size(37, 15);
            label28.TabIndex = 9;
            label28.Text = "Texto";
            // 
            // CmTextoRetorno
            // 
            CmTextoRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            CmTextoRetorno.Location = new Point(217, 33);
            CmTextoRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmTextoRetorno.MaxLength = 160;
            CmTextoRetorno.Name = "CmTextoRetorno";
            CmTextoRetorno.Size = new Size(570, 21);
            CmTextoRetorno.TabIndex = 10;
            cmTip.SetToolTip(CmTextoRetorno, "\r\n");
            CmQuantidadeRetorno.Leave += CmQuantidadeRetorno_Leave;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new Font("Microsoft Sans Serif", 9F);
            label29.Location = new Point(1026, 14);
            label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new Size(119, 30);
            label29.TabIndex = 12;
            label29.Text = "[Zere a quantidade \r\npara excluir da lista] ";
            label29.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // CmNomeRetorno
            // 
            CmNomeRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            CmNomeRetorno.Location = new Point(217, 8);
            CmNomeRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmNomeRetorno.MaxLength = 60;
            CmNomeRetorno.Name = "CmNomeRetorno";
            CmNomeRetorno.Size = new Size(390, 21);
            CmNomeRetorno.TabIndex = 3;
            CmNomeRetorno.TabStop = false;
            cmTip.SetToolTip(CmNomeRetorno, "\r\n");
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new Font("Microsoft Sans Serif", 9F);
            label30.Location = new Point(4, 11);
            label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new Size(50, 15);
            label30.TabIndex = 0;
            label30.Text = "Produto";
            // 
            // CmCodRetorno
            // 
            CmCodRetorno.CharacterCasing = CharacterCasing.Upper;
            CmCodRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            CmCodRetorno.Location = new Point(55, 8);
            CmCodRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmCodRetorno.MaxLength = 25;
            CmCodRetorno.Name = "CmCodRetorno";
            CmCodRetorno.Size = new Size(110, 21);
            CmCodRetorno.TabIndex = 1;
            CmCodRetorno.KeyDown += CmProdutoRetorno_KeyDown;
            CmCodRetorno.Leave += CmCodRetorno_Leave;
            // 
            // CmUnidadeRetorno
            // 
            CmUnidadeRetorno.AutoSize = true;
            CmUnidadeRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            CmUnidadeRetorno.Location = new Point(792, 11);
            CmUnidadeRetorno.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmUnidadeRetorno.Name = "CmUnidadeRetorno";
            CmUnidadeRetorno.Size = new Size(37, 15);
            CmUnidadeRetorno.TabIndex = 6;
            CmUnidadeRetorno.Text = "UNID";
            CmUnidadeRetorno.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new Font("Microsoft Sans Serif", 9F);
            label32.Location = new Point(614, 11);
            label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new Size(71, 15);
            label32.TabIndex = 4;
            label32.Text = "Quantidade";
            // 
            // CmQuantidadeRetorno
            // 
            CmQuantidadeRetorno.Font = new Font("Microsoft Sans Serif", 9F);
            CmQuantidadeRetorno.Location = new Point(686, 8);
            CmQuantidadeRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            CmQuantidadeRetorno.MaxLength = 16;
            CmQuantidadeRetorno.Name = "CmQuantidadeRetorno";
            CmQuantidadeRetorno.Size = new Size(101, 21);
            CmQuantidadeRetorno.TabIndex = 5;
            CmQuantidadeRetorno.TextAlign = HorizontalAlignment.Right;
            // 
            // TabAbaExtrato
            // 
            TabAbaExtrato.Controls.Add(LvAnotacoes);
            TabAbaExtrato.Location = new Point(4, 30);
            TabAbaExtrato.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TabAbaExtrato.Name = "TabAbaExtrato";
            TabAbaExtrato.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            TabAbaExtrato.Size = new Size(1156, 330);
            TabAbaExtrato.TabIndex = 1;
            TabAbaExtrato.Text = "Anotações";
            TabAbaExtrato.UseVisualStyleBackColor = true;
            // 
            // LvAnotacoes
            // 
            LvAnotacoes.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            LvAnotacoes.FullRowSelect = true;
            LvAnotacoes.GridLines = true;
            LvAnotacoes.Location = new Point(4, 4);
            LvAnotacoes.Name = "LvAnotacoes";
            LvAnotacoes.Size = new Size(1149, 326);
            LvAnotacoes.TabIndex = 90;
            LvAnotacoes.TabStop = false;
            LvAnotacoes.UseCompatibleStateImageBehavior = false;
            LvAnotacoes.View = View.Details;
            // 
            // TabAbaImagem
            // 
            TabAbaImagem.Controls.Add(label35);
            TabAbaImagem.Controls.Add(CmImagens);
            TabAbaImagem.Controls.Add(CmImagem);
            TabAbaImagem.Location = new Point(4, 30);
            TabAbaImagem.Name = "TabAbaImagem";
            TabAbaImagem.Padding = new System.Windows.Forms.Padding(3);
            TabAbaImagem.Size = new Size(1156, 330);
            TabAbaImagem.TabIndex = 3;
            TabAbaImagem.Text = "Imagem";
            TabAbaImagem.UseVisualStyleBackColor = true;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label35.Location = new Point(687, 285);
            label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new Size(311, 36);
            label35.TabIndex = 21;
            label35.Text = "As imagens devem ser cadastradas em \r\nNúcleo > Configurações > Tabelas > Imagens";
            // 
            // CmImagens
            // 
            CmImagens.AllowUserToAddRows = false;
            CmImagens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            CmImagens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            CmImagens.BackgroundColor = SystemColors.ButtonFace;
            CmImagens.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CmImagens.Location = new Point(610, 5);
            CmImagens.Margin = new System.Windows.Forms.Padding(2);
            CmImagens.Name = "CmImagens";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            CmImagens.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            CmImagens.RowHeadersVisible = false;
            CmImagens.RowHeadersWidth = 51;
            CmImagens.RowTemplate.DefaultCellStyle.Format = "N2";
            CmImagens.RowTemplate.DefaultCellStyle.NullValue = null;
            CmImagens.Size = new Size(486, 260);
            CmImagens.StandardTab = true;
            CmImagens.TabIndex = 19;
            CmImagens.TabStop = false;
            // 
            // CmImagem
            // 
            CmImagem.BackgroundImageLayout = ImageLayout.Zoom;
            CmImagem.BorderStyle = BorderStyle.FixedSingle;
            CmImagem.InitialImage = TortaVio.Properties.Resources.icons8_galeria_de_imagens_96;
            CmImagem.Location = new Point(3, 3);
            CmImagem.Name = "CmImagem";
            CmImagem.Size = new Size(583, 322);
            CmImagem.TabIndex = 20;
            CmImagem.TabStop = false;
            // 
            // TabAbaOperadores
            // 
            TabAbaOperadores.Controls.Add(GridVinculos);
            TabAbaOperadores.Controls.Add(LbOperadorVinculado);
            TabAbaOperadores.Controls.Add(TbOperadorVinculado);
            TabAbaOperadores.Controls.Add(label39);
            TabAbaOperadores.Controls.Add(BtVincular);
            TabAbaOperadores.Location = new Point(4, 30);
            TabAbaOperadores.Name = "TabAbaOperadores";
            TabAbaOperadores.Padding = new System.Windows.Forms.Padding(3);
            TabAbaOperadores.Size = new Size(1156, 330);
            TabAbaOperadores.TabIndex = 5;
            TabAbaOperadores.Text = "Operadores";
            TabAbaOperadores.UseVisualStyleBackColor = true;
            // 
            // GridVinculos
            // 
            GridVinculos.AccessibleName = "Table";
            GridVinculos.AllowDraggingColumns = true;
            GridVinculos.AllowEditing = false;
            GridVinculos.AllowFiltering = true;
            GridVinculos.AllowStandardTab = true;
            GridVinculos.AutoGenerateColumns = false;
            GridVinculos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridVinculos.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            GridVinculos.HeaderRowHeight = 25;
            GridVinculos.Location = new Point(633, 73);
            GridVinculos.Name = "GridVinculos";
            GridVinculos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            GridVinculos.ShowRowHeaderErrorIcon = false;
            GridVinculos.Size = new Size(508, 228);
            GridVinculos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridVinculos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridVinculos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridVinculos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridVinculos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridVinculos.TabIndex = 4;
            GridVinculos.Text = "Grid";
            GridVinculos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;


            // 
            // LbOperadorVinculado
            // 
            LbOperadorVinculado.BackColor = Color.White;
            LbOperadorVinculado.BeforeTouchSize = new Size(407, 21);
            LbOperadorVinculado.BorderStyle = BorderStyle.FixedSingle;
            LbOperadorVinculado.CornerRadius = 4;
            LbOperadorVinculado.Font = new Font("Microsoft Sans Serif", 9F);
            LbOperadorVinculado.Location = new Point(78, 100);
            LbOperadorVinculado.MinimumSize = new Size(20, 16);
            LbOperadorVinculado.Name = "LbOperadorVinculado";
            LbOperadorVinculado.ReadOnly = true;
            LbOperadorVinculado.Size = new Size(374, 21);
            LbOperadorVinculado.TabIndex = 2;
            LbOperadorVinculado.TabStop = false;
            // 
            // TbOperadorVinculado
            // 
            TbOperadorVinculado.Font = new Font("Microsoft Sans Serif", 9F);
            TbOperadorVinculado.Location = new Point(78, 73);
            TbOperadorVinculado.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            TbOperadorVinculado.MaxLength = 8;
            TbOperadorVinculado.Name = "TbOperadorVinculado";
            TbOperadorVinculado.Size = new Size(98, 21);
            TbOperadorVinculado.TabIndex = 1;
            TbOperadorVinculado.KeyDown += TbOperadorVinculado_KeyDown;
            TbOperadorVinculado.Leave += TbOperadorVinculado_Leave;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new Font("Microsoft Sans Serif", 9F);
            label39.Location = new Point(14, 76);
            label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new Size(59, 15);
            label39.TabIndex = 0;
            label39.Text = "Operador";
            // 
            // BtVincular
            // 
            BtVincular.FlatStyle = FlatStyle.Flat;
            BtVincular.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            BtVincular.Image = TortaVio.Properties.Resources.Gravar;
            BtVincular.ImageAlign = ContentAlignment.MiddleLeft;
            BtVincular.Location = new Point(78, 188);
            BtVincular.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtVincular.Name = "BtVincular";
            BtVincular.Size = new Size(144, 65);
            BtVincular.TabIndex = 3;
            BtVincular.Text = "&Vincular";
            BtVincular.TextAlign = ContentAlignment.MiddleRight;
            BtVincular.UseVisualStyleBackColor = true;
            BtVincular.Click += BtVincular_Click;
            // 
            // TabAbaMemoria
            // 
            TabAbaMemoria.Controls.Add(label31);
            TabAbaMemoria.Controls.Add(label37);
            TabAbaMemoria.Controls.Add(TbReservaMemoria);
            TabAbaMemoria.Controls.Add(BtGravarMemoria);
            TabAbaMemoria.Controls.Add(CmSerieEntrada);
            TabAbaMemoria.Controls.Add(label14);
            TabAbaMemoria.Controls.Add(CmSerieBaixa);
            TabAbaMemoria.Controls.Add(label13);
            TabAbaMemoria.Controls.Add(label11);
            TabAbaMemoria.Controls.Add(label10);
            TabAbaMemoria.Controls.Add(CmCFOPEntrada);
            TabAbaMemoria.Controls.Add(label8);
            TabAbaMemoria.Controls.Add(CmCFOPBaixa);
            TabAbaMemoria.Controls.Add(label9);
            TabAbaMemoria.Controls.Add(CmOperacaoEntrada);
            TabAbaMemoria.Controls.Add(label5);
            TabAbaMemoria.Controls.Add(CmNaturezaEntrada);
            TabAbaMemoria.Controls.Add(label6);
            TabAbaMemoria.Controls.Add(CmCCustoEntrada);
            TabAbaMemoria.Controls.Add(label7);
            TabAbaMemoria.Controls.Add(CmOperacaoBaixa);
            TabAbaMemoria.Controls.Add(label4);
            TabAbaMemoria.Controls.Add(CmNaturezaBaixa);
            TabAbaMemoria.Controls.Add(label3);
            TabAbaMemoria.Controls.Add(CmCCustoBaixa);
            TabAbaMemoria.Controls.Add(label2);
            TabAbaMemoria.Location = new Point(4, 30);
            TabAbaMemoria.Name = "TabAbaMemoria";
            TabAbaMemoria.Padding = new System.Windows.Forms.Padding(3);
            TabAbaMemoria.Size = new Size(1156, 330);
            TabAbaMemoria.TabIndex = 2;
            TabAbaMemoria.Text = "Memória";
            TabAbaMemoria.UseVisualStyleBackColor = true;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new Font("Microsoft Sans Serif", 9F);
            label31.Location = new Point(690, 292);
            label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new Size(30, 15);
            label31.TabIndex = 61;
            label31.Text = "dias";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new Font("Microsoft Sans Serif", 9F);
            label37.Location = new Point(468, 292);
            label37.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label37.Name = "label37";
            label37.Size = new Size(77, 15);
            label37.TabIndex = 59;
            label37.Text = "Reservar por";
            // 
            // TbReservaMemoria
            // 
            TbReservaMemoria.Font = new Font("Microsoft Sans Serif", 9F);
            TbReservaMemoria.Location = new Point(604, 289);
            TbReservaMemoria.MaxLength = 4;
            TbReservaMemoria.Name = "TbReservaMemoria";
            TbReservaMemoria.Size = new Size(83, 21);
            TbReservaMemoria.TabIndex = 60;
            TbReservaMemoria.TabStop = false;
            TbReservaMemoria.TextAlign = HorizontalAlignment.Right;
            // 
            // BtGravarMemoria
            // 
            BtGravarMemoria.BackColor = SystemColors.ControlLightLight;
            BtGravarMemoria.FlatStyle = FlatStyle.Flat;
            BtGravarMemoria.Font = new Font("Microsoft Sans Serif", 9F);
            BtGravarMemoria.Image = TortaVio.Properties.Resources.Memoria;
            BtGravarMemoria.ImageAlign = ContentAlignment.TopCenter;
            BtGravarMemoria.Location = new Point(1003, 226);
            BtGravarMemoria.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtGravarMemoria.Name = "BtGravarMemoria";
            BtGravarMemoria.Size = new Size(74, 63);
            BtGravarMemoria.TabIndex = 58;
            BtGravarMemoria.TabStop = false;
            BtGravarMemoria.Text = "Memória";
            BtGravarMemoria.TextAlign = ContentAlignment.BottomCenter;
            BtGravarMemoria.UseVisualStyleBackColor = false;
            BtGravarMemoria.Click += BtGravarMemoria_Click;
            // 
            // CmSerieEntrada
            // 
            CmSerieEntrada.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmSerieEntrada.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmSerieEntrada.BackColor = Color.FromArgb(255, 255, 192);
            CmSerieEntrada.DropDownStyle = ComboBoxStyle.DropDownList;
            CmSerieEntrada.FlatStyle = FlatStyle.Flat;
            CmSerieEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            CmSerieEntrada.FormattingEnabled = true;
            CmSerieEntrada.Location = new Point(604, 249);
            CmSerieEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSerieEntrada.Name = "CmSerieEntrada";
            CmSerieEntrada.Size = new Size(277, 23);
            CmSerieEntrada.TabIndex = 57;
            CmSerieEntrada.TabStop = false;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 9F);
            label14.Location = new Point(468, 252);
            label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new Size(99, 15);
            label14.TabIndex = 56;
            label14.Text = "Série da Entrada";
            // 
            // CmSerieBaixa
            // 
            CmSerieBaixa.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmSerieBaixa.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmSerieBaixa.BackColor = Color.FromArgb(255, 255, 192);
            CmSerieBaixa.DropDownStyle = ComboBoxStyle.DropDownList;
            CmSerieBaixa.FlatStyle = FlatStyle.Flat;
            CmSerieBaixa.Font = new Font("Microsoft Sans Serif", 9F);
            CmSerieBaixa.FormattingEnabled = true;
            CmSerieBaixa.Location = new Point(133, 249);
            CmSerieBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSerieBaixa.Name = "CmSerieBaixa";
            CmSerieBaixa.Size = new Size(277, 23);
            CmSerieBaixa.TabIndex = 55;
            CmSerieBaixa.TabStop = false;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 9F);
            label13.Location = new Point(15, 252);
            label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new Size(87, 15);
            label13.TabIndex = 54;
            label13.Text = "Série da Baixa";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label11.Location = new Point(468, 47);
            label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new Size(129, 18);
            label11.TabIndex = 51;
            label11.Text = "Nota de Produção";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label10.Location = new Point(15, 47);
            label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(134, 18);
            label10.TabIndex = 50;
            label10.Text = "Nota de Consumo ";
            // 
            // CmCFOPEntrada
            // 
            CmCFOPEntrada.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCFOPEntrada.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCFOPEntrada.BackColor = Color.FromArgb(255, 255, 192);
            CmCFOPEntrada.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCFOPEntrada.FlatStyle = FlatStyle.Flat;
            CmCFOPEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            CmCFOPEntrada.FormattingEnabled = true;
            CmCFOPEntrada.Location = new Point(604, 204);
            CmCFOPEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCFOPEntrada.Name = "CmCFOPEntrada";
            CmCFOPEntrada.Size = new Size(277, 23);
            CmCFOPEntrada.TabIndex = 49;
            CmCFOPEntrada.TabStop = false;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F);
            label8.Location = new Point(468, 208);
            label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(102, 15);
            label8.TabIndex = 48;
            label8.Text = "CFOP da Entrada";
            // 
            // CmCFOPBaixa
            // 
            CmCFOPBaixa.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCFOPBaixa.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCFOPBaixa.BackColor = Color.FromArgb(255, 255, 192);
            CmCFOPBaixa.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCFOPBaixa.FlatStyle = FlatStyle.Flat;
            CmCFOPBaixa.Font = new Font("Microsoft Sans Serif", 9F);
            CmCFOPBaixa.FormattingEnabled = true;
            CmCFOPBaixa.Location = new Point(133, 204);
            CmCFOPBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCFOPBaixa.Name = "CmCFOPBaixa";
            CmCFOPBaixa.Size = new Size(277, 23);
            CmCFOPBaixa.TabIndex = 47;
            CmCFOPBaixa.TabStop = false;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9F);
            label9.Location = new Point(15, 208);
            label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(90, 15);
            label9.TabIndex = 46;
            label9.Text = "CFOP da Baixa";
            // 
            // CmOperacaoEntrada
            // 
            CmOperacaoEntrada.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmOperacaoEntrada.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmOperacaoEntrada.BackColor = Color.FromArgb(255, 255, 192);
            CmOperacaoEntrada.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOperacaoEntrada.FlatStyle = FlatStyle.Flat;
            CmOperacaoEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            CmOperacaoEntrada.FormattingEnabled = true;
            CmOperacaoEntrada.Location = new Point(604, 167);
            CmOperacaoEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmOperacaoEntrada.Name = "CmOperacaoEntrada";
            CmOperacaoEntrada.Size = new Size(277, 23);
            CmOperacaoEntrada.TabIndex = 45;
            CmOperacaoEntrada.TabStop = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9F);
            label5.Location = new Point(468, 172);
            label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(124, 15);
            label5.TabIndex = 44;
            label5.Text = "Operação da Entrada";
            // 
            // CmNaturezaEntrada
            // 
            CmNaturezaEntrada.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmNaturezaEntrada.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmNaturezaEntrada.BackColor = Color.FromArgb(255, 255, 192);
            CmNaturezaEntrada.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNaturezaEntrada.FlatStyle = FlatStyle.Flat;
            CmNaturezaEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            CmNaturezaEntrada.FormattingEnabled = true;
            CmNaturezaEntrada.Location = new Point(604, 135);
            CmNaturezaEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmNaturezaEntrada.Name = "CmNaturezaEntrada";
            CmNaturezaEntrada.Size = new Size(277, 23);
            CmNaturezaEntrada.TabIndex = 43;
            CmNaturezaEntrada.TabStop = false;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F);
            label6.Location = new Point(468, 139);
            label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(120, 15);
            label6.TabIndex = 42;
            label6.Text = "Natureza da Entrada";
            // 
            // CmCCustoEntrada
            // 
            CmCCustoEntrada.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCCustoEntrada.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCCustoEntrada.BackColor = Color.FromArgb(255, 255, 192);
            CmCCustoEntrada.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCCustoEntrada.FlatStyle = FlatStyle.Flat;
            CmCCustoEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            CmCCustoEntrada.FormattingEnabled = true;
            CmCCustoEntrada.Location = new Point(604, 103);
            CmCCustoEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCCustoEntrada.Name = "CmCCustoEntrada";
            CmCCustoEntrada.Size = new Size(277, 23);
            CmCCustoEntrada.TabIndex = 41;
            CmCCustoEntrada.TabStop = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9F);
            label7.Location = new Point(468, 107);
            label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(112, 15);
            label7.TabIndex = 40;
            label7.Text = "C Custo da Entrada";
            // 
            // CmOperacaoBaixa
            // 
            CmOperacaoBaixa.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmOperacaoBaixa.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmOperacaoBaixa.BackColor = Color.FromArgb(255, 255, 192);
            CmOperacaoBaixa.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOperacaoBaixa.FlatStyle = FlatStyle.Flat;
            CmOperacaoBaixa.Font = new Font("Microsoft Sans Serif", 9F);
            CmOperacaoBaixa.FormattingEnabled = true;
            CmOperacaoBaixa.Location = new Point(133, 167);
            CmOperacaoBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmOperacaoBaixa.Name = "CmOperacaoBaixa";
            CmOperacaoBaixa.Size = new Size(277, 23);
            CmOperacaoBaixa.TabIndex = 39;
            CmOperacaoBaixa.TabStop = false;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F);
            label4.Location = new Point(15, 171);
            label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new Size(112, 15);
            label4.TabIndex = 38;
            label4.Text = "Operação da Baixa";
            // 
            // CmNaturezaBaixa
            // 
            CmNaturezaBaixa.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmNaturezaBaixa.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmNaturezaBaixa.BackColor = Color.FromArgb(255, 255, 192);
            CmNaturezaBaixa.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNaturezaBaixa.FlatStyle = FlatStyle.Flat;
            CmNaturezaBaixa.Font = new Font("Microsoft Sans Serif", 9F);
            CmNaturezaBaixa.FormattingEnabled = true;
            CmNaturezaBaixa.Location = new Point(133, 135);
            CmNaturezaBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmNaturezaBaixa.Name = "CmNaturezaBaixa";
            CmNaturezaBaixa.Size = new Size(277, 23);
            CmNaturezaBaixa.TabIndex = 37;
            CmNaturezaBaixa.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F);
            label3.Location = new Point(15, 139);
            label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new Size(108, 15);
            label3.TabIndex = 36;
            label3.Text = "Natureza da Baixa";
            // 
            // CmCCustoBaixa
            // 
            CmCCustoBaixa.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCCustoBaixa.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCCustoBaixa.BackColor = Color.FromArgb(255, 255, 192);
            CmCCustoBaixa.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCCustoBaixa.FlatStyle = FlatStyle.Flat;
            CmCCustoBaixa.Font = new Font("Microsoft Sans Serif", 9F);
            CmCCustoBaixa.FormattingEnabled = true;
            CmCCustoBaixa.Location = new Point(133, 103);
            CmCCustoBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCCustoBaixa.Name = "CmCCustoBaixa";
            CmCCustoBaixa.Size = new Size(277, 23);
            CmCCustoBaixa.TabIndex = 35;
            CmCCustoBaixa.TabStop = false;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F);
            label2.Location = new Point(15, 107);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(100, 15);
            label2.TabIndex = 34;
            label2.Text = "C Custo da Baixa";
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
            // BtSair
            // 
            BtSair.BackColor = SystemColors.ControlLightLight;
            BtSair.FlatStyle = FlatStyle.Flat;
            BtSair.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            BtSair.Image = TortaVio.Properties.Resources.Sair;
            BtSair.ImageAlign = ContentAlignment.MiddleLeft;
            BtSair.Location = new Point(1017, 167);
            BtSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtSair.Name = "BtSair";
            BtSair.Size = new Size(149, 72);
            BtSair.TabIndex = 50;
            BtSair.Text = "&Sair";
            BtSair.TextAlign = ContentAlignment.MiddleRight;
            BtSair.UseVisualStyleBackColor = false;
            BtSair.Click += BtSair_Click;
            // 
            // BtGravar
            // 
            BtGravar.BackColor = SystemColors.ControlLightLight;
            BtGravar.FlatStyle = FlatStyle.Flat;
            BtGravar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            BtGravar.Image = TortaVio.Properties.Resources.Gravar;
            BtGravar.ImageAlign = ContentAlignment.MiddleLeft;
            BtGravar.Location = new Point(1017, 89);
            BtGravar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtGravar.Name = "BtGravar";
            BtGravar.Size = new Size(149, 72);
            BtGravar.TabIndex = 40;
            BtGravar.Text = "&Gravar";
            BtGravar.TextAlign = ContentAlignment.MiddleRight;
            BtGravar.UseVisualStyleBackColor = false;
            BtGravar.Click += CmGravacao_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F);
            label1.Location = new Point(285, 92);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(104, 15);
            label1.TabIndex = 3;
            label1.Text = "Pedido do Cliente";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new Font("Microsoft Sans Serif", 9F);
            label36.Location = new Point(505, 92);
            label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new Size(31, 15);
            label36.TabIndex = 5;
            label36.Text = "Item";
            // 
            // CmItem
            // 
            CmItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmItem.Location = new Point(541, 89);
            CmItem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmItem.MaxLength = 4;
            CmItem.Name = "CmItem";
            CmItem.Size = new Size(46, 21);
            CmItem.TabIndex = 6;
            CmItem.TabStop = false;
            CmItem.TextAlign = HorizontalAlignment.Right;
            CmItem.Leave += CmItem_Leave;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new Font("Microsoft Sans Serif", 9F);
            label33.Location = new Point(284, 174);
            label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new Size(99, 15);
            label33.TabIndex = 12;
            label33.Text = "Quant Produzida";
            // 
            // CmQuantProduzida
            // 
            CmQuantProduzida.Font = new Font("Microsoft Sans Serif", 9F);
            CmQuantProduzida.Location = new Point(401, 171);
            CmQuantProduzida.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmQuantProduzida.MaxLength = 16;
            CmQuantProduzida.Name = "CmQuantProduzida";
            CmQuantProduzida.Size = new Size(98, 21);
            CmQuantProduzida.TabIndex = 13;
            CmQuantProduzida.TextAlign = HorizontalAlignment.Right;
            CmQuantProduzida.Leave += CmQuantProduzida_Leave;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new Font("Microsoft Sans Serif", 9F);
            label27.Location = new Point(284, 120);
            label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new Size(95, 15);
            label27.TabIndex = 7;
            label27.Text = "Cód. do Produto";
            // 
            // CmCodigoProduto
            // 
            CmCodigoProduto.CharacterCasing = CharacterCasing.Upper;
            CmCodigoProduto.Font = new Font("Microsoft Sans Serif", 9F);
            CmCodigoProduto.Location = new Point(401, 117);
            CmCodigoProduto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCodigoProduto.MaxLength = 25;
            CmCodigoProduto.Name = "CmCodigoProduto";
            CmCodigoProduto.Size = new Size(98, 21);
            CmCodigoProduto.TabIndex = 8;
            CmCodigoProduto.KeyDown += CmCodigoProduto_KeyDown;
            CmCodigoProduto.Leave += CmCodigoProduto_Leave;
            // 
            // BtBuscarInsumos
            // 
            BtBuscarInsumos.BackColor = SystemColors.ControlLightLight;
            BtBuscarInsumos.FlatStyle = FlatStyle.Flat;
            BtBuscarInsumos.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            BtBuscarInsumos.Image = TortaVio.Properties.Resources.Importar;
            BtBuscarInsumos.ImageAlign = ContentAlignment.MiddleLeft;
            BtBuscarInsumos.Location = new Point(1017, 12);
            BtBuscarInsumos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtBuscarInsumos.Name = "BtBuscarInsumos";
            BtBuscarInsumos.Size = new Size(149, 72);
            BtBuscarInsumos.TabIndex = 21;
            BtBuscarInsumos.Text = "&Buscar\r\nInsumos";
            BtBuscarInsumos.TextAlign = ContentAlignment.MiddleRight;
            BtBuscarInsumos.UseVisualStyleBackColor = false;
            BtBuscarInsumos.Click += BtBuscar_Click;
            // 
            // CmPedido
            // 
            CmPedido.Font = new Font("Microsoft Sans Serif", 9F);
            CmPedido.Location = new Point(402, 89);
            CmPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmPedido.MaxLength = 16;
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(98, 21);
            CmPedido.TabIndex = 4;
            CmPedido.TextAlign = HorizontalAlignment.Right;
            CmPedido.KeyDown += CmPedido_KeyDown;
            CmPedido.Leave += CmPedido_Leave;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new Font("Microsoft Sans Serif", 9F);
            label34.Location = new Point(747, 147);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new Size(33, 15);
            label34.TabIndex = 16;
            label34.Text = "Data";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Microsoft Sans Serif", 9F);
            label16.Location = new Point(915, 174);
            label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new Size(30, 15);
            label16.TabIndex = 20;
            label16.Text = "dias";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new Font("Microsoft Sans Serif", 9F);
            label18.Location = new Point(747, 174);
            label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new Size(77, 15);
            label18.TabIndex = 18;
            label18.Text = "Reservar por";
            // 
            // TbDiasReserva
            // 
            TbDiasReserva.Font = new Font("Microsoft Sans Serif", 9F);
            TbDiasReserva.Location = new Point(830, 171);
            TbDiasReserva.MaxLength = 4;
            TbDiasReserva.Name = "TbDiasReserva";
            TbDiasReserva.Size = new Size(83, 21);
            TbDiasReserva.TabIndex = 19;
            TbDiasReserva.TabStop = false;
            TbDiasReserva.TextAlign = HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(CmOrigemOS);
            groupBox1.Controls.Add(CmOrigemComposicao);
            groupBox1.Controls.Add(CmOrigemFichaTecnica);
            groupBox1.Controls.Add(CmOrigemManual);
            groupBox1.FlatStyle = FlatStyle.Flat;
            groupBox1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            groupBox1.Location = new Point(12, 27);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(199, 230);
            groupBox1.TabIndex = 0;
            groupBox1.TabStop = false;
            groupBox1.Text = "Origem dos Insumos";
            // 
            // CmOrigemOS
            // 
            CmOrigemOS.AutoSize = true;
            CmOrigemOS.FlatStyle = FlatStyle.Flat;
            CmOrigemOS.Location = new Point(9, 192);
            CmOrigemOS.Name = "CmOrigemOS";
            CmOrigemOS.Size = new Size(161, 22);
            CmOrigemOS.TabIndex = 3;
            CmOrigemOS.Text = "Ordem de Serviço";
            CmOrigemOS.UseVisualStyleBackColor = true;
            // 
            // CmOrigemComposicao
            // 
            CmOrigemComposicao.AutoSize = true;
            CmOrigemComposicao.FlatStyle = FlatStyle.Flat;
            CmOrigemComposicao.Location = new Point(9, 141);
            CmOrigemComposicao.Name = "CmOrigemComposicao";
            CmOrigemComposicao.Size = new Size(121, 22);
            CmOrigemComposicao.TabIndex = 2;
            CmOrigemComposicao.Text = "Composição";
            CmOrigemComposicao.UseVisualStyleBackColor = true;
            // 
            // CmOrigemFichaTecnica
            // 
            CmOrigemFichaTecnica.AutoSize = true;
            CmOrigemFichaTecnica.FlatStyle = FlatStyle.Flat;
            CmOrigemFichaTecnica.Location = new Point(9, 90);
            CmOrigemFichaTecnica.Name = "CmOrigemFichaTecnica";
            CmOrigemFichaTecnica.Size = new Size(130, 22);
            CmOrigemFichaTecnica.TabIndex = 1;
            CmOrigemFichaTecnica.Text = "Ficha Técnica";
            CmOrigemFichaTecnica.UseVisualStyleBackColor = true;
            // 
            // CmOrigemManual
            // 
            CmOrigemManual.AutoSize = true;
            CmOrigemManual.Checked = true;
            CmOrigemManual.FlatStyle = FlatStyle.Flat;
            CmOrigemManual.Location = new Point(9, 39);
            CmOrigemManual.Name = "CmOrigemManual";
            CmOrigemManual.Size = new Size(79, 22);
            CmOrigemManual.TabIndex = 0;
            CmOrigemManual.TabStop = true;
            CmOrigemManual.Text = "Manual";
            CmOrigemManual.UseVisualStyleBackColor = true;
            // 
            // CmOS
            // 
            CmOS.Font = new Font("Microsoft Sans Serif", 9F);
            CmOS.Location = new Point(401, 60);
            CmOS.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmOS.MaxLength = 23;
            CmOS.Name = "CmOS";
            CmOS.Size = new Size(98, 21);
            CmOS.TabIndex = 2;
            CmOS.TextAlign = HorizontalAlignment.Right;
            CmOS.KeyDown += CmOS_KeyDown;
            CmOS.Leave += CmOS_Leave;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new Font("Microsoft Sans Serif", 9F);
            label20.Location = new Point(284, 63);
            label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label20.Name = "label20";
            label20.Size = new Size(105, 15);
            label20.TabIndex = 1;
            label20.Text = "Ordem de Serviço";
            // 
            // CmObservacao
            // 
            CmObservacao.Font = new Font("Microsoft Sans Serif", 9F);
            CmObservacao.Location = new Point(401, 205);
            CmObservacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmObservacao.MaxLength = 4000;
            CmObservacao.Multiline = true;
            CmObservacao.Name = "CmObservacao";
            CmObservacao.ScrollBars = ScrollBars.Vertical;
            CmObservacao.Size = new Size(512, 52);
            CmObservacao.TabIndex = 15;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new Font("Microsoft Sans Serif", 9F);
            label21.Location = new Point(284, 203);
            label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new Size(72, 15);
            label21.TabIndex = 14;
            label21.Text = "Observação";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new Font("Microsoft Sans Serif", 9F);
            label23.Location = new Point(284, 147);
            label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new Size(99, 15);
            label23.TabIndex = 10;
            label23.Text = "Quant Planejada";
            // 
            // CmQuantPlanejada
            // 
            CmQuantPlanejada.Font = new Font("Microsoft Sans Serif", 9F);
            CmQuantPlanejada.Location = new Point(401, 144);
            CmQuantPlanejada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmQuantPlanejada.MaxLength = 16;
            CmQuantPlanejada.Name = "CmQuantPlanejada";
            CmQuantPlanejada.Size = new Size(98, 21);
            CmQuantPlanejada.TabIndex = 11;
            CmQuantPlanejada.TextAlign = HorizontalAlignment.Right;
            CmQuantPlanejada.Leave += CmQuantPlanejada_Leave;
            // 
            // CmData
            // 
            CmData.DateTimeEditingMode = Syncfusion.WinForms.Input.Enums.DateTimeEditingMode.Mask;
            CmData.DateTimeIcon = null;
            CmData.DateTimePattern = Syncfusion.WinForms.Input.Enums.DateTimePattern.Custom;
            CmData.Font = new Font("Microsoft Sans Serif", 9F);
            CmData.Format = "dd/MM/yyyy";
            CmData.Location = new Point(830, 143);
            CmData.Margin = new System.Windows.Forms.Padding(2);
            CmData.Name = "CmData";
            CmData.ShowDropDown = false;
            CmData.Size = new Size(83, 23);
            CmData.TabIndex = 17;
            CmData.TabStop = false;
            CmData.ToolTipText = "";
            CmData.Value = new DateTime(2024, 11, 1, 0, 0, 0, 0);
            // 
            // TbNomeProduto
            // 
            TbNomeProduto.BackColor = Color.White;
            TbNomeProduto.BeforeTouchSize = new System.Drawing.Size(407, 21);
            TbNomeProduto.BorderStyle = BorderStyle.FixedSingle;
            TbNomeProduto.CornerRadius = 4;
            TbNomeProduto.Font = new Font("Microsoft Sans Serif", 9F);
            TbNomeProduto.Location = new Point(506, 118);
            TbNomeProduto.MinimumSize = new System.Drawing.Size(20, 16);
            TbNomeProduto.Name = "TbNomeProduto";
            TbNomeProduto.ReadOnly = true;
            TbNomeProduto.Size = new Size(407, 21);
            TbNomeProduto.TabIndex = 9;
            // 
            // CbFilial
            // 
            CbFilial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbFilial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbFilial.BackColor = Color.FromArgb(255, 255, 192);
            CbFilial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbFilial.FlatStyle = FlatStyle.Flat;
            CbFilial.Font = new Font("Microsoft Sans Serif", 9F);
            CbFilial.FormattingEnabled = true;
            CbFilial.Location = new Point(403, 28);
            CbFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbFilial.Name = "CbFilial";
            CbFilial.Size = new Size(277, 23);
            CbFilial.TabIndex = 53;
            CbFilial.TabStop = false;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new Font("Microsoft Sans Serif", 9F);
            label26.Location = new Point(284, 32);
            label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new Size(33, 15);
            label26.TabIndex = 52;
            label26.Text = "Filial";
            // 
            // LbPeso
            // 
            LbPeso.AutoSize = true;
            LbPeso.Font = new Font("Microsoft Sans Serif", 9F);
            LbPeso.Location = new Point(509, 173);
            LbPeso.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            LbPeso.Name = "LbPeso";
            LbPeso.Size = new Size(90, 15);
            LbPeso.TabIndex = 54;
            LbPeso.Text = "Peso e Volume";

            // ──────────────────────────────────────────────────────────────────────
            // GRID PRINCIPAL (SYNCFUSION)
            // ──────────────────────────────────────────────────────────────────────
            Grid.AccessibleName = "Table";
            Grid.AddNewRowPosition = Syncfusion.WinForms.DataGrid.Enums.RowPosition.Bottom;
            Grid.AddNewRowText = "Clique aqui para incluir";
            Grid.AllowDeleting = true;
            Grid.AllowStandardTab = true;
            Grid.AutoGenerateColumns = false;
            Grid.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            Grid.Font = new Font("Microsoft Sans Serif", 9F);
            Grid.HeaderRowHeight = 25;
            Grid.Location = new Point(9, 97);
            Grid.Name = "Grid";
            Grid.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            Grid.ShowRowHeader = true;
            Grid.Size = new Size(1139, 171);
            Grid.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            Grid.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            Grid.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            Grid.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            Grid.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            Grid.TabIndex = 51;
            Grid.Text = "Grid";
            Grid.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;

            // 
            // FmPcpExpressaNova
            // 
            AutoScaleDimensions = new SizeF(7F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1183, 790);
            Controls.Add(LbPeso);
            Controls.Add(CbFilial);
            Controls.Add(label26);
            Controls.Add(TbNomeProduto);
            Controls.Add(CmData);
            Controls.Add(label23);
            Controls.Add(CmQuantPlanejada);
            Controls.Add(CmObservacao);
            Controls.Add(label21);
            Controls.Add(CmOS);
            Controls.Add(label20);
            Controls.Add(groupBox1);
            Controls.Add(label16);
            Controls.Add(label18);
            Controls.Add(TbDiasReserva);
            Controls.Add(label34);
            Controls.Add(CmPedido);
            Controls.Add(BtBuscarInsumos);
            Controls.Add(label33);
            Controls.Add(CmQuantProduzida);
            Controls.Add(label27);
            Controls.Add(CmCodigoProduto);
            Controls.Add(label36);
            Controls.Add(CmItem);
            Controls.Add(label1);
            Controls.Add(BtSair);
            Controls.Add(BtGravar);
            Controls.Add(Tab);
            Font = new Font("Cascadia Mono", 9F);
            Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            Name = "FmPcpExpressaNova";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Produção Expressa          [FmPcpExpressa]";
            Load += fm_Load;
            Tab.ResumeLayout(false);
            TabAbaItens.ResumeLayout(false);
            TabAbaItens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridInsumos).EndInit();
            TabAbaRetorno.ResumeLayout(false);
            TabAbaRetorno.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridRetornos).EndInit();
            TabAbaExtrato.ResumeLayout(false);
            TabAbaImagem.ResumeLayout(false);
            TabAbaImagem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmImagens).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmImagem).EndInit();
            TabAbaOperadores.ResumeLayout(false);
            TabAbaOperadores.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridVinculos).EndInit();
            ((System.ComponentModel.ISupportInitialize)LbOperadorVinculado).EndInit();
            TabAbaMemoria.ResumeLayout(false);
            TabAbaMemoria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TbNomeProduto).EndInit();
            ((System.ComponentModel.ISupportInitialize)Grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
