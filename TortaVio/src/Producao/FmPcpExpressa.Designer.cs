using System;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Producao
{
    public partial class FmPcpExpressa : Form
    {
        #region Interface
        /// <summary>
        /// Builds the controls; Suspend/BeginInit calls must stay paired with their Resume/EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.Tab = new System.Windows.Forms.TabControl();
            this.TabAbaItens = new System.Windows.Forms.TabPage();
            this.label25 = new System.Windows.Forms.Label();
            this.BtEditarInsumo = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.TbCustoInsumo = new System.Windows.Forms.TextBox();
            this.GridInsumos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label22 = new System.Windows.Forms.Label();
            this.CmTextoInsumo = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.CmNomeInsumo = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.CmCodInsumo = new System.Windows.Forms.TextBox();
            this.CmUnidadeInsumo = new System.Windows.Forms.Label();
            this.CmLabelQuantidade = new System.Windows.Forms.Label();
            this.CmQuantidadeInsumo = new System.Windows.Forms.TextBox();
            this.TabAbaRetorno = new System.Windows.Forms.TabPage();
            this.label12 = new System.Windows.Forms.Label();
            this.BtEditarRetorno = new System.Windows.Forms.Button();
            this.label17 = new System.Windows.Forms.Label();
            this.TbCustoRetorno = new System.Windows.Forms.TextBox();
            this.GridRetornos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label28 = new System.Windows.Forms.Label();
            this.CmTextoRetorno = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.CmNomeRetorno = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.CmCodRetorno = new System.Windows.Forms.TextBox();
            this.CmUnidadeRetorno = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.CmQuantidadeRetorno = new System.Windows.Forms.TextBox();
            this.TabAbaExtrato = new System.Windows.Forms.TabPage();
            this.LvAnotacoes = new System.Windows.Forms.ListView();
            this.TabAbaImagem = new System.Windows.Forms.TabPage();
            this.label35 = new System.Windows.Forms.Label();
            this.CmImagens = new System.Windows.Forms.DataGridView();
            this.CmImagem = new System.Windows.Forms.PictureBox();
            this.TabAbaOperadores = new System.Windows.Forms.TabPage();
            this.GridVinculos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.LbOperadorVinculado = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbOperadorVinculado = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.BtVincular = new System.Windows.Forms.Button();
            this.TabAbaMemoria = new System.Windows.Forms.TabPage();
            this.label31 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.TbReservaMemoria = new System.Windows.Forms.TextBox();
            this.BtGravarMemoria = new System.Windows.Forms.Button();
            this.CmSerieEntrada = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.CmSerieBaixa = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.CmCFOPEntrada = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.CmCFOPBaixa = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.CmOperacaoEntrada = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.CmNaturezaEntrada = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CmCCustoEntrada = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.CmOperacaoBaixa = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CmNaturezaBaixa = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CmCCustoBaixa = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmTip = new System.Windows.Forms.ToolTip(this.components);
            this.CmErro = new System.Windows.Forms.ErrorProvider(this.components);
            this.BtSair = new System.Windows.Forms.Button();
            this.BtGravar = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.CmItem = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.CmQuantProduzida = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.CmCodigoProduto = new System.Windows.Forms.TextBox();
            this.BtBuscarInsumos = new System.Windows.Forms.Button();
            this.CmPedido = new System.Windows.Forms.TextBox();
            this.label34 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.TbDiasReserva = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CmOrigemOS = new System.Windows.Forms.RadioButton();
            this.CmOrigemComposicao = new System.Windows.Forms.RadioButton();
            this.CmOrigemFichaTecnica = new System.Windows.Forms.RadioButton();
            this.CmOrigemManual = new System.Windows.Forms.RadioButton();
            this.CmOS = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.CmObservacao = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.CmQuantPlanejada = new System.Windows.Forms.TextBox();
            this.CmData = new Syncfusion.WinForms.Input.SfDateTimeEdit();
            this.TbNomeProduto = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.CbFilial = new System.Windows.Forms.ComboBox();
            this.label26 = new System.Windows.Forms.Label();
            this.LbPeso = new System.Windows.Forms.Label();
            this.Tab.SuspendLayout();
            this.TabAbaItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridInsumos)).BeginInit();
            this.TabAbaRetorno.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridRetornos)).BeginInit();
            this.TabAbaExtrato.SuspendLayout();
            this.TabAbaImagem.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagens)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagem)).BeginInit();
            this.TabAbaOperadores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridVinculos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LbOperadorVinculado)).BeginInit();
            this.TabAbaMemoria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TbNomeProduto)).BeginInit();

            this.SuspendLayout();
            // 
            // Tab
            // 
            this.Tab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.Tab.Controls.Add(this.TabAbaItens);
            this.Tab.Controls.Add(this.TabAbaRetorno);
            this.Tab.Controls.Add(this.TabAbaExtrato);
            this.Tab.Controls.Add(this.TabAbaImagem);
            this.Tab.Controls.Add(this.TabAbaOperadores);
            this.Tab.Controls.Add(this.TabAbaMemoria);
            this.Tab.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Tab.Location = new System.Drawing.Point(2, 291);
            this.Tab.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Tab.Name = "Tab";
            this.Tab.SelectedIndex = 0;
            this.Tab.Size = new System.Drawing.Size(1164, 364);
            this.Tab.TabIndex = 22;
            this.Tab.TabStop = false;
            // 
            // TabAbaItens
            // 
            this.TabAbaItens.Controls.Add(this.label25);
            this.TabAbaItens.Controls.Add(this.BtEditarInsumo);
            this.TabAbaItens.Controls.Add(this.label24);
            this.TabAbaItens.Controls.Add(this.TbCustoInsumo);
            this.TabAbaItens.Controls.Add(this.GridInsumos);
            this.TabAbaItens.Controls.Add(this.label22);
            this.TabAbaItens.Controls.Add(this.CmTextoInsumo);
            this.TabAbaItens.Controls.Add(this.label19);
            this.TabAbaItens.Controls.Add(this.CmNomeInsumo);
            this.TabAbaItens.Controls.Add(this.label15);
            this.TabAbaItens.Controls.Add(this.CmCodInsumo);
            this.TabAbaItens.Controls.Add(this.CmUnidadeInsumo);
            this.TabAbaItens.Controls.Add(this.CmLabelQuantidade);
            this.TabAbaItens.Controls.Add(this.CmQuantidadeInsumo);
            this.TabAbaItens.Location = new System.Drawing.Point(4, 30);
            this.TabAbaItens.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.TabAbaItens.Name = "TabAbaItens";
            this.TabAbaItens.Padding = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.TabAbaItens.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaItens.TabIndex = 0;
            this.TabAbaItens.Text = "Insumos";
            this.TabAbaItens.UseVisualStyleBackColor = true;

            #region Insumos
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label25.Location = new System.Drawing.Point(169, 30);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(41, 15);
            this.label25.TabIndex = 2;
            this.label25.Text = "Nome";
            // 
            // BtEditarInsumo
            // 
            this.BtEditarInsumo.BackColor = System.Drawing.Color.Beige;
            this.BtEditarInsumo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtEditarInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtEditarInsumo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtEditarInsumo.Location = new System.Drawing.Point(880, 30);
            this.BtEditarInsumo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtEditarInsumo.Name = "BtEditarInsumo";
            this.BtEditarInsumo.Size = new System.Drawing.Size(77, 40);
            this.BtEditarInsumo.TabIndex = 24;
            this.BtEditarInsumo.Text = "Editar";
            this.BtEditarInsumo.UseVisualStyleBackColor = false;
            this.BtEditarInsumo.Click += new System.EventHandler(this.BtEditarInsumo_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label24.Location = new System.Drawing.Point(9, 56);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(38, 15);
            this.label24.TabIndex = 6;
            this.label24.Text = "Custo";
            // 
            // TbCustoInsumo
            // 
            this.TbCustoInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCustoInsumo.Location = new System.Drawing.Point(54, 53);
            this.TbCustoInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.TbCustoInsumo.MaxLength = 16;
            this.TbCustoInsumo.Name = "TbCustoInsumo";
            this.TbCustoInsumo.Size = new System.Drawing.Size(110, 21);
            this.TbCustoInsumo.TabIndex = 7;
            this.TbCustoInsumo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GridInsumos
            // 
            this.GridInsumos.AccessibleName = "Table";
            this.GridInsumos.AllowDraggingColumns = true;
            this.GridInsumos.AllowEditing = false;
            this.GridInsumos.AllowFiltering = true;
            this.GridInsumos.AllowStandardTab = true;
            this.GridInsumos.AutoGenerateColumns = false;
            this.GridInsumos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridInsumos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridInsumos.HeaderRowHeight = 25;
            this.GridInsumos.Location = new System.Drawing.Point(3, 102);
            this.GridInsumos.Name = "GridInsumos";
            this.GridInsumos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridInsumos.ShowRowHeaderErrorIcon = false;
            this.GridInsumos.Size = new System.Drawing.Size(1148, 224);
            this.GridInsumos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridInsumos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridInsumos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridInsumos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridInsumos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridInsumos.TabIndex = 50;
            this.GridInsumos.Text = "Grid";
            this.GridInsumos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label22.Location = new System.Drawing.Point(168, 55);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(37, 15);
            this.label22.TabIndex = 8;
            this.label22.Text = "Texto";
            // 
            // CmTextoInsumo
            // 
            this.CmTextoInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTextoInsumo.Location = new System.Drawing.Point(216, 52);
            this.CmTextoInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmTextoInsumo.MaxLength = 160;
            this.CmTextoInsumo.Name = "CmTextoInsumo";
            this.CmTextoInsumo.Size = new System.Drawing.Size(570, 21);
            this.CmTextoInsumo.TabIndex = 9;
            this.cmTip.SetToolTip(this.CmTextoInsumo, "\r\n");
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label19.Location = new System.Drawing.Point(1029, 33);
            this.label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(119, 30);
            this.label19.TabIndex = 6;
            this.label19.Text = "[Zere a quantidade \r\npara excluir da lista] ";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmNomeInsumo
            // 
            this.CmNomeInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNomeInsumo.Location = new System.Drawing.Point(216, 27);
            this.CmNomeInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmNomeInsumo.MaxLength = 60;
            this.CmNomeInsumo.Name = "CmNomeInsumo";
            this.CmNomeInsumo.Size = new System.Drawing.Size(390, 21);
            this.CmNomeInsumo.TabIndex = 3;
            this.CmNomeInsumo.TabStop = false;
            this.cmTip.SetToolTip(this.CmNomeInsumo, "\r\n");
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label15.Location = new System.Drawing.Point(3, 30);
            this.label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(50, 15);
            this.label15.TabIndex = 0;
            this.label15.Text = "Produto";
            // 
            // CmCodInsumo
            // 
            this.CmCodInsumo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCodInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCodInsumo.Location = new System.Drawing.Point(54, 27);
            this.CmCodInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmCodInsumo.MaxLength = 25;
            this.CmCodInsumo.Name = "CmCodInsumo";
            this.CmCodInsumo.Size = new System.Drawing.Size(110, 21);
            this.CmCodInsumo.TabIndex = 1;
            this.CmCodInsumo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmProdutoInsumo_KeyDown);
            this.CmCodInsumo.Leave += new System.EventHandler(this.CmCodInsumo_Leave);
            // 
            // CmUnidadeInsumo
            // 
            this.CmUnidadeInsumo.AutoSize = true;
            this.CmUnidadeInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUnidadeInsumo.Location = new System.Drawing.Point(791, 30);
            this.CmUnidadeInsumo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmUnidadeInsumo.Name = "CmUnidadeInsumo";
            this.CmUnidadeInsumo.Size = new System.Drawing.Size(37, 15);
            this.CmUnidadeInsumo.TabIndex = 10;
            this.CmUnidadeInsumo.Text = "UNID";
            this.CmUnidadeInsumo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // CmLabelQuantidade
            // 
            this.CmLabelQuantidade.AutoSize = true;
            this.CmLabelQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmLabelQuantidade.Location = new System.Drawing.Point(613, 30);
            this.CmLabelQuantidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmLabelQuantidade.Name = "CmLabelQuantidade";
            this.CmLabelQuantidade.Size = new System.Drawing.Size(71, 15);
            this.CmLabelQuantidade.TabIndex = 4;
            this.CmLabelQuantidade.Text = "Quantidade";
            // 
            // CmQuantidadeInsumo
            // 
            this.CmQuantidadeInsumo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantidadeInsumo.Location = new System.Drawing.Point(685, 27);
            this.CmQuantidadeInsumo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmQuantidadeInsumo.MaxLength = 16;
            this.CmQuantidadeInsumo.Name = "CmQuantidadeInsumo";
            this.CmQuantidadeInsumo.Size = new System.Drawing.Size(101, 21);
            this.CmQuantidadeInsumo.TabIndex = 5;
            this.CmQuantidadeInsumo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmQuantidadeInsumo.Leave += new System.EventHandler(this.CmQuantidadeInsumo_Leave);
            #endregion
            // 
            // TabAbaRetorno
            // 
            this.TabAbaRetorno.Controls.Add(this.label12);
            this.TabAbaRetorno.Controls.Add(this.BtEditarRetorno);
            this.TabAbaRetorno.Controls.Add(this.label17);
            this.TabAbaRetorno.Controls.Add(this.TbCustoRetorno);
            this.TabAbaRetorno.Controls.Add(this.GridRetornos);
            this.TabAbaRetorno.Controls.Add(this.label28);
            this.TabAbaRetorno.Controls.Add(this.CmTextoRetorno);
            this.TabAbaRetorno.Controls.Add(this.label29);
            this.TabAbaRetorno.Controls.Add(this.CmNomeRetorno);
            this.TabAbaRetorno.Controls.Add(this.label30);
            this.TabAbaRetorno.Controls.Add(this.CmCodRetorno);
            this.TabAbaRetorno.Controls.Add(this.CmUnidadeRetorno);
            this.TabAbaRetorno.Controls.Add(this.label32);
            this.TabAbaRetorno.Controls.Add(this.CmQuantidadeRetorno);
            this.TabAbaRetorno.Location = new System.Drawing.Point(4, 30);
            this.TabAbaRetorno.Name = "TabAbaRetorno";
            this.TabAbaRetorno.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaRetorno.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaRetorno.TabIndex = 4;
            this.TabAbaRetorno.Text = "Itens a Retornar";
            this.TabAbaRetorno.UseVisualStyleBackColor = true;
            #region Itens a Retornar
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label12.Location = new System.Drawing.Point(170, 11);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 15);
            this.label12.TabIndex = 2;
            this.label12.Text = "Nome";
            // 
            // BtEditarRetorno
            // 
            this.BtEditarRetorno.BackColor = System.Drawing.Color.Beige;
            this.BtEditarRetorno.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtEditarRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtEditarRetorno.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtEditarRetorno.Location = new System.Drawing.Point(881, 11);
            this.BtEditarRetorno.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtEditarRetorno.Name = "BtEditarRetorno";
            this.BtEditarRetorno.Size = new System.Drawing.Size(77, 40);
            this.BtEditarRetorno.TabIndex = 11;
            this.BtEditarRetorno.Text = "&Editar";
            this.BtEditarRetorno.UseVisualStyleBackColor = false;
            this.BtEditarRetorno.Click += new System.EventHandler(this.BtEditarRetorno_Click);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label17.Location = new System.Drawing.Point(10, 37);
            this.label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(38, 15);
            this.label17.TabIndex = 7;
            this.label17.Text = "Custo";
            // 
            // TbCustoRetorno
            // 
            this.TbCustoRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCustoRetorno.Location = new System.Drawing.Point(55, 34);
            this.TbCustoRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.TbCustoRetorno.MaxLength = 16;
            this.TbCustoRetorno.Name = "TbCustoRetorno";
            this.TbCustoRetorno.Size = new System.Drawing.Size(110, 21);
            this.TbCustoRetorno.TabIndex = 8;
            this.TbCustoRetorno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GridRetornos
            // 
            this.GridRetornos.AccessibleName = "Table";
            this.GridRetornos.AllowDraggingColumns = true;
            this.GridRetornos.AllowEditing = false;
            this.GridRetornos.AllowFiltering = true;
            this.GridRetornos.AllowStandardTab = true;
            this.GridRetornos.AutoGenerateColumns = false;
            this.GridRetornos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridRetornos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridRetornos.HeaderRowHeight = 25;
            this.GridRetornos.Location = new System.Drawing.Point(3, 71);
            this.GridRetornos.Name = "GridRetornos";
            this.GridRetornos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridRetornos.ShowRowHeaderErrorIcon = false;
            this.GridRetornos.Size = new System.Drawing.Size(1147, 251);
            this.GridRetornos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridRetornos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridRetornos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridRetornos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridRetornos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridRetornos.TabIndex = 13;
            this.GridRetornos.Text = "Grid";
            this.GridRetornos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label28.Location = new System.Drawing.Point(169, 36);
            this.label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(37, 15);
            this.label28.TabIndex = 9;
            this.label28.Text = "Texto";
            // 
            // CmTextoRetorno
            // 
            this.CmTextoRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTextoRetorno.Location = new System.Drawing.Point(217, 33);
            this.CmTextoRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmTextoRetorno.MaxLength = 160;
            this.CmTextoRetorno.Name = "CmTextoRetorno";
            this.CmTextoRetorno.Size = new System.Drawing.Size(570, 21);
            this.CmTextoRetorno.TabIndex = 10;
            this.cmTip.SetToolTip(this.CmTextoRetorno, "\r\n");
            this.CmQuantidadeRetorno.Leave += new System.EventHandler(this.CmQuantidadeRetorno_Leave);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label29.Location = new System.Drawing.Point(1026, 14);
            this.label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(119, 30);
            this.label29.TabIndex = 12;
            this.label29.Text = "[Zere a quantidade \r\npara excluir da lista] ";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmNomeRetorno
            // 
            this.CmNomeRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNomeRetorno.Location = new System.Drawing.Point(217, 8);
            this.CmNomeRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmNomeRetorno.MaxLength = 60;
            this.CmNomeRetorno.Name = "CmNomeRetorno";
            this.CmNomeRetorno.Size = new System.Drawing.Size(390, 21);
            this.CmNomeRetorno.TabIndex = 3;
            this.CmNomeRetorno.TabStop = false;
            this.cmTip.SetToolTip(this.CmNomeRetorno, "\r\n");
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label30.Location = new System.Drawing.Point(4, 11);
            this.label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(50, 15);
            this.label30.TabIndex = 0;
            this.label30.Text = "Produto";
            // 
            // CmCodRetorno
            // 
            this.CmCodRetorno.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCodRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCodRetorno.Location = new System.Drawing.Point(55, 8);
            this.CmCodRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmCodRetorno.MaxLength = 25;
            this.CmCodRetorno.Name = "CmCodRetorno";
            this.CmCodRetorno.Size = new System.Drawing.Size(110, 21);
            this.CmCodRetorno.TabIndex = 1;
            this.CmCodRetorno.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmProdutoRetorno_KeyDown);
            this.CmCodRetorno.Leave += new System.EventHandler(this.CmCodRetorno_Leave);
            // 
            // CmUnidadeRetorno
            // 
            this.CmUnidadeRetorno.AutoSize = true;
            this.CmUnidadeRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUnidadeRetorno.Location = new System.Drawing.Point(792, 11);
            this.CmUnidadeRetorno.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmUnidadeRetorno.Name = "CmUnidadeRetorno";
            this.CmUnidadeRetorno.Size = new System.Drawing.Size(37, 15);
            this.CmUnidadeRetorno.TabIndex = 6;
            this.CmUnidadeRetorno.Text = "UNID";
            this.CmUnidadeRetorno.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label32.Location = new System.Drawing.Point(614, 11);
            this.label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(71, 15);
            this.label32.TabIndex = 4;
            this.label32.Text = "Quantidade";
            // 
            // CmQuantidadeRetorno
            // 
            this.CmQuantidadeRetorno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantidadeRetorno.Location = new System.Drawing.Point(686, 8);
            this.CmQuantidadeRetorno.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmQuantidadeRetorno.MaxLength = 16;
            this.CmQuantidadeRetorno.Name = "CmQuantidadeRetorno";
            this.CmQuantidadeRetorno.Size = new System.Drawing.Size(101, 21);
            this.CmQuantidadeRetorno.TabIndex = 5;
            this.CmQuantidadeRetorno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            #endregion
            // 
            // TabAbaExtrato
            // 
            this.TabAbaExtrato.Controls.Add(this.LvAnotacoes);
            this.TabAbaExtrato.Location = new System.Drawing.Point(4, 30);
            this.TabAbaExtrato.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.TabAbaExtrato.Name = "TabAbaExtrato";
            this.TabAbaExtrato.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.TabAbaExtrato.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaExtrato.TabIndex = 1;
            this.TabAbaExtrato.Text = "Anotações";
            this.TabAbaExtrato.UseVisualStyleBackColor = true;
            #region Anotações
            // 
            // LvAnotacoes
            // 
            this.LvAnotacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LvAnotacoes.FullRowSelect = true;
            this.LvAnotacoes.GridLines = true;
            this.LvAnotacoes.Location = new System.Drawing.Point(4, 4);
            this.LvAnotacoes.Name = "LvAnotacoes";
            this.LvAnotacoes.Size = new System.Drawing.Size(1149, 326);
            this.LvAnotacoes.TabIndex = 90;
            this.LvAnotacoes.TabStop = false;
            this.LvAnotacoes.UseCompatibleStateImageBehavior = false;
            this.LvAnotacoes.View = System.Windows.Forms.View.Details;
            #endregion
            // 
            // TabAbaImagem
            // 
            this.TabAbaImagem.Controls.Add(this.label35);
            this.TabAbaImagem.Controls.Add(this.CmImagens);
            this.TabAbaImagem.Controls.Add(this.CmImagem);
            this.TabAbaImagem.Location = new System.Drawing.Point(4, 30);
            this.TabAbaImagem.Name = "TabAbaImagem";
            this.TabAbaImagem.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaImagem.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaImagem.TabIndex = 3;
            this.TabAbaImagem.Text = "Imagem";
            this.TabAbaImagem.UseVisualStyleBackColor = true;
            #region Imagens
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.Location = new System.Drawing.Point(687, 285);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(311, 36);
            this.label35.TabIndex = 21;
            this.label35.Text = "As imagens devem ser cadastradas em \r\nNúcleo > Configurações > Tabelas > Imagens";
            // 
            // CmImagens
            // 
            this.CmImagens.AllowUserToAddRows = false;
            this.CmImagens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmImagens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.CmImagens.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.CmImagens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmImagens.Location = new System.Drawing.Point(610, 5);
            this.CmImagens.Margin = new System.Windows.Forms.Padding(2);
            this.CmImagens.Name = "CmImagens";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmImagens.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.CmImagens.RowHeadersVisible = false;
            this.CmImagens.RowHeadersWidth = 51;
            this.CmImagens.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmImagens.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmImagens.Size = new System.Drawing.Size(486, 260);
            this.CmImagens.StandardTab = true;
            this.CmImagens.TabIndex = 19;
            this.CmImagens.TabStop = false;
            // 
            // CmImagem
            // 
            this.CmImagem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CmImagem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CmImagem.InitialImage = global::TortaVio.Properties.Resources.icons8_galeria_de_imagens_96;
            this.CmImagem.Location = new System.Drawing.Point(3, 3);
            this.CmImagem.Name = "CmImagem";
            this.CmImagem.Size = new System.Drawing.Size(583, 322);
            this.CmImagem.TabIndex = 20;
            this.CmImagem.TabStop = false;
            #endregion
            // 
            // TabAbaOperadores
            // 
            this.TabAbaOperadores.Controls.Add(this.GridVinculos);
            this.TabAbaOperadores.Controls.Add(this.LbOperadorVinculado);
            this.TabAbaOperadores.Controls.Add(this.TbOperadorVinculado);
            this.TabAbaOperadores.Controls.Add(this.label39);
            this.TabAbaOperadores.Controls.Add(this.BtVincular);
            this.TabAbaOperadores.Location = new System.Drawing.Point(4, 30);
            this.TabAbaOperadores.Name = "TabAbaOperadores";
            this.TabAbaOperadores.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaOperadores.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaOperadores.TabIndex = 5;
            this.TabAbaOperadores.Text = "Operadores";
            this.TabAbaOperadores.UseVisualStyleBackColor = true;
            #region Operadores
            // 
            // GridVinculos
            // 
            this.GridVinculos.AccessibleName = "Table";
            this.GridVinculos.AllowDraggingColumns = true;
            this.GridVinculos.AllowEditing = false;
            this.GridVinculos.AllowFiltering = true;
            this.GridVinculos.AllowStandardTab = true;
            this.GridVinculos.AutoGenerateColumns = false;
            this.GridVinculos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridVinculos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridVinculos.HeaderRowHeight = 25;
            this.GridVinculos.Location = new System.Drawing.Point(633, 73);
            this.GridVinculos.Name = "GridVinculos";
            this.GridVinculos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridVinculos.ShowRowHeaderErrorIcon = false;
            this.GridVinculos.Size = new System.Drawing.Size(508, 228);
            this.GridVinculos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridVinculos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridVinculos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridVinculos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridVinculos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridVinculos.TabIndex = 4;
            this.GridVinculos.Text = "Grid";
            this.GridVinculos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // LbOperadorVinculado
            // 
            this.LbOperadorVinculado.BackColor = System.Drawing.Color.White;
            this.LbOperadorVinculado.BeforeTouchSize = new System.Drawing.Size(407, 21);
            this.LbOperadorVinculado.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LbOperadorVinculado.CornerRadius = 4;
            this.LbOperadorVinculado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LbOperadorVinculado.Location = new System.Drawing.Point(78, 100);
            this.LbOperadorVinculado.MinimumSize = new System.Drawing.Size(20, 16);
            this.LbOperadorVinculado.Name = "LbOperadorVinculado";
            this.LbOperadorVinculado.ReadOnly = true;
            this.LbOperadorVinculado.Size = new System.Drawing.Size(374, 21);
            this.LbOperadorVinculado.TabIndex = 2;
            this.LbOperadorVinculado.TabStop = false;
            // 
            // TbOperadorVinculado
            // 
            this.TbOperadorVinculado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbOperadorVinculado.Location = new System.Drawing.Point(78, 73);
            this.TbOperadorVinculado.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.TbOperadorVinculado.MaxLength = 8;
            this.TbOperadorVinculado.Name = "TbOperadorVinculado";
            this.TbOperadorVinculado.Size = new System.Drawing.Size(98, 21);
            this.TbOperadorVinculado.TabIndex = 1;
            this.TbOperadorVinculado.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbOperadorVinculado_KeyDown);
            this.TbOperadorVinculado.Leave += new System.EventHandler(this.TbOperadorVinculado_Leave);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label39.Location = new System.Drawing.Point(14, 76);
            this.label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(59, 15);
            this.label39.TabIndex = 0;
            this.label39.Text = "Operador";
            // 
            // BtVincular
            // 
            this.BtVincular.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtVincular.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtVincular.Image = global::TortaVio.Properties.Resources.Gravar;
            this.BtVincular.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtVincular.Location = new System.Drawing.Point(78, 188);
            this.BtVincular.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtVincular.Name = "BtVincular";
            this.BtVincular.Size = new System.Drawing.Size(144, 65);
            this.BtVincular.TabIndex = 3;
            this.BtVincular.Text = "&Vincular";
            this.BtVincular.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtVincular.UseVisualStyleBackColor = true;
            this.BtVincular.Click += new System.EventHandler(this.BtVincular_Click);
            #endregion
            // 
            // TabAbaMemoria
            // 
            this.TabAbaMemoria.Controls.Add(this.label31);
            this.TabAbaMemoria.Controls.Add(this.label37);
            this.TabAbaMemoria.Controls.Add(this.TbReservaMemoria);
            this.TabAbaMemoria.Controls.Add(this.BtGravarMemoria);
            this.TabAbaMemoria.Controls.Add(this.CmSerieEntrada);
            this.TabAbaMemoria.Controls.Add(this.label14);
            this.TabAbaMemoria.Controls.Add(this.CmSerieBaixa);
            this.TabAbaMemoria.Controls.Add(this.label13);
            this.TabAbaMemoria.Controls.Add(this.label11);
            this.TabAbaMemoria.Controls.Add(this.label10);
            this.TabAbaMemoria.Controls.Add(this.CmCFOPEntrada);
            this.TabAbaMemoria.Controls.Add(this.label8);
            this.TabAbaMemoria.Controls.Add(this.CmCFOPBaixa);
            this.TabAbaMemoria.Controls.Add(this.label9);
            this.TabAbaMemoria.Controls.Add(this.CmOperacaoEntrada);
            this.TabAbaMemoria.Controls.Add(this.label5);
            this.TabAbaMemoria.Controls.Add(this.CmNaturezaEntrada);
            this.TabAbaMemoria.Controls.Add(this.label6);
            this.TabAbaMemoria.Controls.Add(this.CmCCustoEntrada);
            this.TabAbaMemoria.Controls.Add(this.label7);
            this.TabAbaMemoria.Controls.Add(this.CmOperacaoBaixa);
            this.TabAbaMemoria.Controls.Add(this.label4);
            this.TabAbaMemoria.Controls.Add(this.CmNaturezaBaixa);
            this.TabAbaMemoria.Controls.Add(this.label3);
            this.TabAbaMemoria.Controls.Add(this.CmCCustoBaixa);
            this.TabAbaMemoria.Controls.Add(this.label2);
            this.TabAbaMemoria.Location = new System.Drawing.Point(4, 30);
            this.TabAbaMemoria.Name = "TabAbaMemoria";
            this.TabAbaMemoria.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaMemoria.Size = new System.Drawing.Size(1156, 330);
            this.TabAbaMemoria.TabIndex = 2;
            this.TabAbaMemoria.Text = "Memória";
            this.TabAbaMemoria.UseVisualStyleBackColor = true;
            #region Memória
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label31.Location = new System.Drawing.Point(690, 292);
            this.label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(30, 15);
            this.label31.TabIndex = 61;
            this.label31.Text = "dias";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label37.Location = new System.Drawing.Point(468, 292);
            this.label37.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(77, 15);
            this.label37.TabIndex = 59;
            this.label37.Text = "Reservar por";
            // 
            // TbReservaMemoria
            // 
            this.TbReservaMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbReservaMemoria.Location = new System.Drawing.Point(604, 289);
            this.TbReservaMemoria.MaxLength = 4;
            this.TbReservaMemoria.Name = "TbReservaMemoria";
            this.TbReservaMemoria.Size = new System.Drawing.Size(83, 21);
            this.TbReservaMemoria.TabIndex = 60;
            this.TbReservaMemoria.TabStop = false;
            this.TbReservaMemoria.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // BtGravarMemoria
            // 
            this.BtGravarMemoria.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtGravarMemoria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGravarMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.BtGravarMemoria.Image = global::TortaVio.Properties.Resources.Memoria;
            this.BtGravarMemoria.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.BtGravarMemoria.Location = new System.Drawing.Point(1003, 226);
            this.BtGravarMemoria.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtGravarMemoria.Name = "BtGravarMemoria";
            this.BtGravarMemoria.Size = new System.Drawing.Size(74, 63);
            this.BtGravarMemoria.TabIndex = 58;
            this.BtGravarMemoria.TabStop = false;
            this.BtGravarMemoria.Text = "Memória";
            this.BtGravarMemoria.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.BtGravarMemoria.UseVisualStyleBackColor = false;
            this.BtGravarMemoria.Click += new System.EventHandler(this.BtGravarMemoria_Click);
            // 
            // CmSerieEntrada
            // 
            this.CmSerieEntrada.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmSerieEntrada.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmSerieEntrada.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmSerieEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmSerieEntrada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSerieEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSerieEntrada.FormattingEnabled = true;
            this.CmSerieEntrada.Location = new System.Drawing.Point(604, 249);
            this.CmSerieEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmSerieEntrada.Name = "CmSerieEntrada";
            this.CmSerieEntrada.Size = new System.Drawing.Size(277, 23);
            this.CmSerieEntrada.TabIndex = 57;
            this.CmSerieEntrada.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label14.Location = new System.Drawing.Point(468, 252);
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(99, 15);
            this.label14.TabIndex = 56;
            this.label14.Text = "Série da Entrada";
            // 
            // CmSerieBaixa
            // 
            this.CmSerieBaixa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmSerieBaixa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmSerieBaixa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmSerieBaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmSerieBaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSerieBaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSerieBaixa.FormattingEnabled = true;
            this.CmSerieBaixa.Location = new System.Drawing.Point(133, 249);
            this.CmSerieBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmSerieBaixa.Name = "CmSerieBaixa";
            this.CmSerieBaixa.Size = new System.Drawing.Size(277, 23);
            this.CmSerieBaixa.TabIndex = 55;
            this.CmSerieBaixa.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label13.Location = new System.Drawing.Point(15, 252);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 15);
            this.label13.TabIndex = 54;
            this.label13.Text = "Série da Baixa";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(468, 47);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(129, 18);
            this.label11.TabIndex = 51;
            this.label11.Text = "Nota de Produção";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(15, 47);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(134, 18);
            this.label10.TabIndex = 50;
            this.label10.Text = "Nota de Consumo ";
            // 
            // CmCFOPEntrada
            // 
            this.CmCFOPEntrada.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCFOPEntrada.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCFOPEntrada.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCFOPEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCFOPEntrada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCFOPEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCFOPEntrada.FormattingEnabled = true;
            this.CmCFOPEntrada.Location = new System.Drawing.Point(604, 204);
            this.CmCFOPEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCFOPEntrada.Name = "CmCFOPEntrada";
            this.CmCFOPEntrada.Size = new System.Drawing.Size(277, 23);
            this.CmCFOPEntrada.TabIndex = 49;
            this.CmCFOPEntrada.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label8.Location = new System.Drawing.Point(468, 208);
            this.label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(102, 15);
            this.label8.TabIndex = 48;
            this.label8.Text = "CFOP da Entrada";
            // 
            // CmCFOPBaixa
            // 
            this.CmCFOPBaixa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCFOPBaixa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCFOPBaixa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCFOPBaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCFOPBaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCFOPBaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCFOPBaixa.FormattingEnabled = true;
            this.CmCFOPBaixa.Location = new System.Drawing.Point(133, 204);
            this.CmCFOPBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCFOPBaixa.Name = "CmCFOPBaixa";
            this.CmCFOPBaixa.Size = new System.Drawing.Size(277, 23);
            this.CmCFOPBaixa.TabIndex = 47;
            this.CmCFOPBaixa.TabStop = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label9.Location = new System.Drawing.Point(15, 208);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(90, 15);
            this.label9.TabIndex = 46;
            this.label9.Text = "CFOP da Baixa";
            // 
            // CmOperacaoEntrada
            // 
            this.CmOperacaoEntrada.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmOperacaoEntrada.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmOperacaoEntrada.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmOperacaoEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmOperacaoEntrada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOperacaoEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmOperacaoEntrada.FormattingEnabled = true;
            this.CmOperacaoEntrada.Location = new System.Drawing.Point(604, 167);
            this.CmOperacaoEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOperacaoEntrada.Name = "CmOperacaoEntrada";
            this.CmOperacaoEntrada.Size = new System.Drawing.Size(277, 23);
            this.CmOperacaoEntrada.TabIndex = 45;
            this.CmOperacaoEntrada.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new System.Drawing.Point(468, 172);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(124, 15);
            this.label5.TabIndex = 44;
            this.label5.Text = "Operação da Entrada";
            // 
            // CmNaturezaEntrada
            // 
            this.CmNaturezaEntrada.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmNaturezaEntrada.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmNaturezaEntrada.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmNaturezaEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmNaturezaEntrada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmNaturezaEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNaturezaEntrada.FormattingEnabled = true;
            this.CmNaturezaEntrada.Location = new System.Drawing.Point(604, 135);
            this.CmNaturezaEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmNaturezaEntrada.Name = "CmNaturezaEntrada";
            this.CmNaturezaEntrada.Size = new System.Drawing.Size(277, 23);
            this.CmNaturezaEntrada.TabIndex = 43;
            this.CmNaturezaEntrada.TabStop = false;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new System.Drawing.Point(468, 139);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(120, 15);
            this.label6.TabIndex = 42;
            this.label6.Text = "Natureza da Entrada";
            // 
            // CmCCustoEntrada
            // 
            this.CmCCustoEntrada.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCCustoEntrada.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCCustoEntrada.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCCustoEntrada.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCCustoEntrada.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCCustoEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCCustoEntrada.FormattingEnabled = true;
            this.CmCCustoEntrada.Location = new System.Drawing.Point(604, 103);
            this.CmCCustoEntrada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCCustoEntrada.Name = "CmCCustoEntrada";
            this.CmCCustoEntrada.Size = new System.Drawing.Size(277, 23);
            this.CmCCustoEntrada.TabIndex = 41;
            this.CmCCustoEntrada.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label7.Location = new System.Drawing.Point(468, 107);
            this.label7.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(112, 15);
            this.label7.TabIndex = 40;
            this.label7.Text = "C Custo da Entrada";
            // 
            // CmOperacaoBaixa
            // 
            this.CmOperacaoBaixa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmOperacaoBaixa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmOperacaoBaixa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmOperacaoBaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmOperacaoBaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOperacaoBaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmOperacaoBaixa.FormattingEnabled = true;
            this.CmOperacaoBaixa.Location = new System.Drawing.Point(133, 167);
            this.CmOperacaoBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOperacaoBaixa.Name = "CmOperacaoBaixa";
            this.CmOperacaoBaixa.Size = new System.Drawing.Size(277, 23);
            this.CmOperacaoBaixa.TabIndex = 39;
            this.CmOperacaoBaixa.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(15, 171);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(112, 15);
            this.label4.TabIndex = 38;
            this.label4.Text = "Operação da Baixa";
            // 
            // CmNaturezaBaixa
            // 
            this.CmNaturezaBaixa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmNaturezaBaixa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmNaturezaBaixa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmNaturezaBaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmNaturezaBaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmNaturezaBaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNaturezaBaixa.FormattingEnabled = true;
            this.CmNaturezaBaixa.Location = new System.Drawing.Point(133, 135);
            this.CmNaturezaBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmNaturezaBaixa.Name = "CmNaturezaBaixa";
            this.CmNaturezaBaixa.Size = new System.Drawing.Size(277, 23);
            this.CmNaturezaBaixa.TabIndex = 37;
            this.CmNaturezaBaixa.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(15, 139);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(108, 15);
            this.label3.TabIndex = 36;
            this.label3.Text = "Natureza da Baixa";
            // 
            // CmCCustoBaixa
            // 
            this.CmCCustoBaixa.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmCCustoBaixa.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmCCustoBaixa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmCCustoBaixa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmCCustoBaixa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmCCustoBaixa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCCustoBaixa.FormattingEnabled = true;
            this.CmCCustoBaixa.Location = new System.Drawing.Point(133, 103);
            this.CmCCustoBaixa.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCCustoBaixa.Name = "CmCCustoBaixa";
            this.CmCCustoBaixa.Size = new System.Drawing.Size(277, 23);
            this.CmCCustoBaixa.TabIndex = 35;
            this.CmCCustoBaixa.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(15, 107);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 15);
            this.label2.TabIndex = 34;
            this.label2.Text = "C Custo da Baixa";
            #endregion
            // 
            // cmTip
            // 
            this.cmTip.IsBalloon = true;
            this.cmTip.ShowAlways = true;
            // 
            // CmErro
            // 
            this.CmErro.ContainerControl = this;
            // 
            // BtSair
            // 
            this.BtSair.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtSair.Image = global::TortaVio.Properties.Resources.Sair;
            this.BtSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtSair.Location = new System.Drawing.Point(1017, 167);
            this.BtSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtSair.Name = "BtSair";
            this.BtSair.Size = new System.Drawing.Size(149, 72);
            this.BtSair.TabIndex = 50;
            this.BtSair.Text = "&Sair";
            this.BtSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtSair.UseVisualStyleBackColor = false;
            this.BtSair.Click += new System.EventHandler(this.BtSair_Click);
            // 
            // BtGravar
            // 
            this.BtGravar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtGravar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGravar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtGravar.Image = global::TortaVio.Properties.Resources.Gravar;
            this.BtGravar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtGravar.Location = new System.Drawing.Point(1017, 89);
            this.BtGravar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtGravar.Name = "BtGravar";
            this.BtGravar.Size = new System.Drawing.Size(149, 72);
            this.BtGravar.TabIndex = 40;
            this.BtGravar.Text = "&Gravar";
            this.BtGravar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtGravar.UseVisualStyleBackColor = false;
            this.BtGravar.Click += new System.EventHandler(this.CmGravacao_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new System.Drawing.Point(285, 92);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "Pedido do Cliente";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label36.Location = new System.Drawing.Point(505, 92);
            this.label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(31, 15);
            this.label36.TabIndex = 5;
            this.label36.Text = "Item";
            // 
            // CmItem
            // 
            this.CmItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmItem.Location = new System.Drawing.Point(541, 89);
            this.CmItem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmItem.MaxLength = 4;
            this.CmItem.Name = "CmItem";
            this.CmItem.Size = new System.Drawing.Size(46, 21);
            this.CmItem.TabIndex = 6;
            this.CmItem.TabStop = false;
            this.CmItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmItem.Leave += new System.EventHandler(this.CmItem_Leave);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label33.Location = new System.Drawing.Point(284, 174);
            this.label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(99, 15);
            this.label33.TabIndex = 12;
            this.label33.Text = "Quant Produzida";
            // 
            // CmQuantProduzida
            // 
            this.CmQuantProduzida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantProduzida.Location = new System.Drawing.Point(401, 171);
            this.CmQuantProduzida.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmQuantProduzida.MaxLength = 16;
            this.CmQuantProduzida.Name = "CmQuantProduzida";
            this.CmQuantProduzida.Size = new System.Drawing.Size(98, 21);
            this.CmQuantProduzida.TabIndex = 13;
            this.CmQuantProduzida.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmQuantProduzida.Leave += new System.EventHandler(this.CmQuantProduzida_Leave);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label27.Location = new System.Drawing.Point(284, 120);
            this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(95, 15);
            this.label27.TabIndex = 7;
            this.label27.Text = "Cód. do Produto";
            // 
            // CmCodigoProduto
            // 
            this.CmCodigoProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCodigoProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCodigoProduto.Location = new System.Drawing.Point(401, 117);
            this.CmCodigoProduto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmCodigoProduto.MaxLength = 25;
            this.CmCodigoProduto.Name = "CmCodigoProduto";
            this.CmCodigoProduto.Size = new System.Drawing.Size(98, 21);
            this.CmCodigoProduto.TabIndex = 8;
            this.CmCodigoProduto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmCodigoProduto_KeyDown);
            this.CmCodigoProduto.Leave += new System.EventHandler(this.CmCodigoProduto_Leave);
            // 
            // BtBuscarInsumos
            // 
            this.BtBuscarInsumos.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtBuscarInsumos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtBuscarInsumos.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtBuscarInsumos.Image = global::TortaVio.Properties.Resources.Importar;
            this.BtBuscarInsumos.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtBuscarInsumos.Location = new System.Drawing.Point(1017, 12);
            this.BtBuscarInsumos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtBuscarInsumos.Name = "BtBuscarInsumos";
            this.BtBuscarInsumos.Size = new System.Drawing.Size(149, 72);
            this.BtBuscarInsumos.TabIndex = 21;
            this.BtBuscarInsumos.Text = "&Buscar\r\nInsumos";
            this.BtBuscarInsumos.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtBuscarInsumos.UseVisualStyleBackColor = false;
            this.BtBuscarInsumos.Click += new System.EventHandler(this.BtBuscar_Click);
            // 
            // CmPedido
            // 
            this.CmPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedido.Location = new System.Drawing.Point(402, 89);
            this.CmPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmPedido.MaxLength = 16;
            this.CmPedido.Name = "CmPedido";
            this.CmPedido.Size = new System.Drawing.Size(98, 21);
            this.CmPedido.TabIndex = 4;
            this.CmPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmPedido.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmPedido_KeyDown);
            this.CmPedido.Leave += new System.EventHandler(this.CmPedido_Leave);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label34.Location = new System.Drawing.Point(747, 147);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(33, 15);
            this.label34.TabIndex = 16;
            this.label34.Text = "Data";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label16.Location = new System.Drawing.Point(915, 174);
            this.label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(30, 15);
            this.label16.TabIndex = 20;
            this.label16.Text = "dias";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label18.Location = new System.Drawing.Point(747, 174);
            this.label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(77, 15);
            this.label18.TabIndex = 18;
            this.label18.Text = "Reservar por";
            // 
            // TbDiasReserva
            // 
            this.TbDiasReserva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbDiasReserva.Location = new System.Drawing.Point(830, 171);
            this.TbDiasReserva.MaxLength = 4;
            this.TbDiasReserva.Name = "TbDiasReserva";
            this.TbDiasReserva.Size = new System.Drawing.Size(83, 21);
            this.TbDiasReserva.TabIndex = 19;
            this.TbDiasReserva.TabStop = false;
            this.TbDiasReserva.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CmOrigemOS);
            this.groupBox1.Controls.Add(this.CmOrigemComposicao);
            this.groupBox1.Controls.Add(this.CmOrigemFichaTecnica);
            this.groupBox1.Controls.Add(this.CmOrigemManual);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(199, 230);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Origem dos Insumos";
            // 
            // CmOrigemOS
            // 
            this.CmOrigemOS.AutoSize = true;
            this.CmOrigemOS.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOrigemOS.Location = new System.Drawing.Point(9, 192);
            this.CmOrigemOS.Name = "CmOrigemOS";
            this.CmOrigemOS.Size = new System.Drawing.Size(161, 22);
            this.CmOrigemOS.TabIndex = 3;
            this.CmOrigemOS.Text = "Ordem de Serviço";
            this.CmOrigemOS.UseVisualStyleBackColor = true;
            // 
            // CmOrigemComposicao
            // 
            this.CmOrigemComposicao.AutoSize = true;
            this.CmOrigemComposicao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOrigemComposicao.Location = new System.Drawing.Point(9, 141);
            this.CmOrigemComposicao.Name = "CmOrigemComposicao";
            this.CmOrigemComposicao.Size = new System.Drawing.Size(121, 22);
            this.CmOrigemComposicao.TabIndex = 2;
            this.CmOrigemComposicao.Text = "Composição";
            this.CmOrigemComposicao.UseVisualStyleBackColor = true;
            // 
            // CmOrigemFichaTecnica
            // 
            this.CmOrigemFichaTecnica.AutoSize = true;
            this.CmOrigemFichaTecnica.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOrigemFichaTecnica.Location = new System.Drawing.Point(9, 90);
            this.CmOrigemFichaTecnica.Name = "CmOrigemFichaTecnica";
            this.CmOrigemFichaTecnica.Size = new System.Drawing.Size(130, 22);
            this.CmOrigemFichaTecnica.TabIndex = 1;
            this.CmOrigemFichaTecnica.Text = "Ficha Técnica";
            this.CmOrigemFichaTecnica.UseVisualStyleBackColor = true;
            // 
            // CmOrigemManual
            // 
            this.CmOrigemManual.AutoSize = true;
            this.CmOrigemManual.Checked = true;
            this.CmOrigemManual.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmOrigemManual.Location = new System.Drawing.Point(9, 39);
            this.CmOrigemManual.Name = "CmOrigemManual";
            this.CmOrigemManual.Size = new System.Drawing.Size(79, 22);
            this.CmOrigemManual.TabIndex = 0;
            this.CmOrigemManual.TabStop = true;
            this.CmOrigemManual.Text = "Manual";
            this.CmOrigemManual.UseVisualStyleBackColor = true;

            // 
            // CmOS
            // 
            this.CmOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmOS.Location = new System.Drawing.Point(401, 60);
            this.CmOS.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmOS.MaxLength = 23;
            this.CmOS.Name = "CmOS";
            this.CmOS.Size = new System.Drawing.Size(98, 21);
            this.CmOS.TabIndex = 2;
            this.CmOS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmOS.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmOS_KeyDown);
            this.CmOS.Leave += new System.EventHandler(this.CmOS_Leave);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label20.Location = new System.Drawing.Point(284, 63);
            this.label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(105, 15);
            this.label20.TabIndex = 1;
            this.label20.Text = "Ordem de Serviço";
            // 
            // CmObservacao
            // 
            this.CmObservacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmObservacao.Location = new System.Drawing.Point(401, 205);
            this.CmObservacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmObservacao.MaxLength = 4000;
            this.CmObservacao.Multiline = true;
            this.CmObservacao.Name = "CmObservacao";
            this.CmObservacao.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmObservacao.Size = new System.Drawing.Size(512, 52);
            this.CmObservacao.TabIndex = 15;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label21.Location = new System.Drawing.Point(284, 203);
            this.label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(72, 15);
            this.label21.TabIndex = 14;
            this.label21.Text = "Observação";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label23.Location = new System.Drawing.Point(284, 147);
            this.label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(99, 15);
            this.label23.TabIndex = 10;
            this.label23.Text = "Quant Planejada";
            // 
            // CmQuantPlanejada
            // 
            this.CmQuantPlanejada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmQuantPlanejada.Location = new System.Drawing.Point(401, 144);
            this.CmQuantPlanejada.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmQuantPlanejada.MaxLength = 16;
            this.CmQuantPlanejada.Name = "CmQuantPlanejada";
            this.CmQuantPlanejada.Size = new System.Drawing.Size(98, 21);
            this.CmQuantPlanejada.TabIndex = 11;
            this.CmQuantPlanejada.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmQuantPlanejada.Leave += new System.EventHandler(this.CmQuantPlanejada_Leave);
            // 
            // CmData
            // 
            this.CmData.DateTimeEditingMode = Syncfusion.WinForms.Input.Enums.DateTimeEditingMode.Mask;
            this.CmData.DateTimeIcon = null;
            this.CmData.DateTimePattern = Syncfusion.WinForms.Input.Enums.DateTimePattern.Custom;
            this.CmData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmData.Format = "dd/MM/yyyy";
            this.CmData.Location = new System.Drawing.Point(830, 143);
            this.CmData.Margin = new System.Windows.Forms.Padding(2);
            this.CmData.Name = "CmData";
            this.CmData.ShowDropDown = false;
            this.CmData.Size = new System.Drawing.Size(83, 23);
            this.CmData.TabIndex = 17;
            this.CmData.TabStop = false;
            this.CmData.ToolTipText = "";
            this.CmData.Value = new System.DateTime(2024, 11, 1, 0, 0, 0, 0);
            // 
            // TbNomeProduto
            // 
            this.TbNomeProduto.BackColor = System.Drawing.Color.White;
            this.TbNomeProduto.BeforeTouchSize = new System.Drawing.Size(407, 21);
            this.TbNomeProduto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbNomeProduto.CornerRadius = 4;
            this.TbNomeProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbNomeProduto.Location = new System.Drawing.Point(506, 118);
            this.TbNomeProduto.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbNomeProduto.Name = "TbNomeProduto";
            this.TbNomeProduto.ReadOnly = true;
            this.TbNomeProduto.Size = new System.Drawing.Size(407, 21);
            this.TbNomeProduto.TabIndex = 9;
            // 
            // CbFilial
            // 
            this.CbFilial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CbFilial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbFilial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CbFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbFilial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CbFilial.FormattingEnabled = true;
            this.CbFilial.Location = new System.Drawing.Point(403, 28);
            this.CbFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CbFilial.Name = "CbFilial";
            this.CbFilial.Size = new System.Drawing.Size(277, 23);
            this.CbFilial.TabIndex = 53;
            this.CbFilial.TabStop = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label26.Location = new System.Drawing.Point(284, 32);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(33, 15);
            this.label26.TabIndex = 52;
            this.label26.Text = "Filial";
            // 
            // LbPeso
            // 
            this.LbPeso.AutoSize = true;
            this.LbPeso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.LbPeso.Location = new System.Drawing.Point(509, 173);
            this.LbPeso.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.LbPeso.Name = "LbPeso";
            this.LbPeso.Size = new System.Drawing.Size(90, 15);
            this.LbPeso.TabIndex = 54;
            this.LbPeso.Text = "Peso e Volume";
            // 
            // FmPcpExpressa
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1183, 661);
            this.Controls.Add(this.LbPeso);
            this.Controls.Add(this.CbFilial);
            this.Controls.Add(this.label26);
            this.Controls.Add(this.TbNomeProduto);
            this.Controls.Add(this.CmData);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.CmQuantPlanejada);
            this.Controls.Add(this.CmObservacao);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.CmOS);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.TbDiasReserva);
            this.Controls.Add(this.label34);
            this.Controls.Add(this.CmPedido);
            this.Controls.Add(this.BtBuscarInsumos);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.CmQuantProduzida);
            this.Controls.Add(this.label27);
            this.Controls.Add(this.CmCodigoProduto);
            this.Controls.Add(this.label36);
            this.Controls.Add(this.CmItem);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtSair);
            this.Controls.Add(this.BtGravar);
            this.Controls.Add(this.Tab);
            this.Font = new System.Drawing.Font("Cascadia Mono", 9F);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "FmPcpExpressa";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Produção Expressa          [FmPcpExpressa]";
            this.Load += new System.EventHandler(this.fm_Load);
            this.Tab.ResumeLayout(false);
            this.TabAbaItens.ResumeLayout(false);
            this.TabAbaItens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridInsumos)).EndInit();
            this.TabAbaRetorno.ResumeLayout(false);
            this.TabAbaRetorno.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridRetornos)).EndInit();
            this.TabAbaExtrato.ResumeLayout(false);
            this.TabAbaImagem.ResumeLayout(false);
            this.TabAbaImagem.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagens)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagem)).EndInit();
            this.TabAbaOperadores.ResumeLayout(false);
            this.TabAbaOperadores.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridVinculos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LbOperadorVinculado)).EndInit();
            this.TabAbaMemoria.ResumeLayout(false);
            this.TabAbaMemoria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TbNomeProduto)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
