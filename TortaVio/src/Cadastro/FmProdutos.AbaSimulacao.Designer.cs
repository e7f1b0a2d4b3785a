using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos
    {
        private void InitializeComponentPart4()  // Ajustes de layout e métodos de Eventos
        {
            BtBuscarQualidade.Location = new Point(997, 342);
            BtBuscarQualidade.Margin = new System.Windows.Forms.Padding(2);
            BtBuscarQualidade.Name = "BtBuscarQualidade";
            BtBuscarQualidade.Size = new Size(153, 78);
            BtBuscarQualidade.TabIndex = 130;
            BtBuscarQualidade.Text = "Buscar\r\nAcréscimos\r\nna Qualidade";
            BtBuscarQualidade.TextAlign = ContentAlignment.MiddleRight;
            BtBuscarQualidade.UseVisualStyleBackColor = false;
            BtBuscarQualidade.Click += BtBuscarQualidade_Click;
            // 
            // GridTabelasPrecos
            // 
            this.GridTabelasPrecos.AccessibleName = "Table";
            this.GridTabelasPrecos.AddNewRowText = "Clique aqui para incluir";
            this.GridTabelasPrecos.AllowStandardTab = true;
            this.GridTabelasPrecos.AutoGenerateColumns = false;
            this.GridTabelasPrecos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridTabelasPrecos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridTabelasPrecos.HeaderRowHeight = 25;
            this.GridTabelasPrecos.Location = new System.Drawing.Point(13, 346);
            this.GridTabelasPrecos.Name = "GridTabelasPrecos";
            this.GridTabelasPrecos.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            this.GridTabelasPrecos.Size = new System.Drawing.Size(704, 161);
            this.GridTabelasPrecos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridTabelasPrecos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridTabelasPrecos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridTabelasPrecos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridTabelasPrecos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridTabelasPrecos.TabIndex = 129;
            this.GridTabelasPrecos.Text = "Grid";
            this.GridTabelasPrecos.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // BtTabelasPrecos
            // 
            BtTabelasPrecos.BackColor = System.Drawing.SystemColors.ButtonFace;
            BtTabelasPrecos.FlatStyle = FlatStyle.Flat;
            BtTabelasPrecos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            BtTabelasPrecos.ImageAlign = ContentAlignment.TopCenter;
            BtTabelasPrecos.Location = new Point(728, 346);
            BtTabelasPrecos.Margin = new System.Windows.Forms.Padding(2);
            BtTabelasPrecos.Name = "BtTabelasPrecos";
            BtTabelasPrecos.Size = new Size(124, 161);
            BtTabelasPrecos.TabIndex = 128;
            BtTabelasPrecos.Text = "Atualizar\r\nPreços";
            BtTabelasPrecos.UseVisualStyleBackColor = false;
            BtTabelasPrecos.Click += BtAtualizarPrecos_Click;
            // 
            // label78
            // 
            label78.AutoSize = true;
            label78.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label78.Location = new Point(282, 269);
            label78.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label78.Name = "label78";
            label78.Size = new Size(201, 15);
            label78.TabIndex = 126;
            label78.Text = "(Em branco para Custo Base Geral)";
            // 
            // TbSimulacaoFilial
            // 
            TbSimulacaoFilial.BackColor = System.Drawing.Color.White;
            TbSimulacaoFilial.BeforeTouchSize = new Size(99, 21);
            TbSimulacaoFilial.BorderStyle = BorderStyle.FixedSingle;
            TbSimulacaoFilial.CornerRadius = 4;
            TbSimulacaoFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbSimulacaoFilial.Location = new Point(170, 266);
            TbSimulacaoFilial.MaxLength = 16;
            TbSimulacaoFilial.MinimumSize = new Size(20, 16);
            TbSimulacaoFilial.Name = "TbSimulacaoFilial";
            TbSimulacaoFilial.Size = new Size(99, 21);
            TbSimulacaoFilial.TabIndex = 124;
            TbSimulacaoFilial.TabStop = false;
            this.TbSimulacaoFilial.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbSimulacaoFilial_KeyDown);
            this.TbSimulacaoFilial.Leave += new System.EventHandler(this.TbSimulacaoFilial_Leave);
            // 
            // label71
            // 
            label71.AutoSize = true;
            label71.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label71.Location = new Point(9, 269);
            label71.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label71.Name = "label71";
            label71.Size = new Size(156, 15);
            label71.TabIndex = 125;
            label71.Text = "Buscar Custo Base da Filial";
            // 
            // BtIdeiaSimulacao
            // 
            BtIdeiaSimulacao.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtIdeiaSimulacao.BackColor = System.Drawing.SystemColors.Control;
            BtIdeiaSimulacao.BackgroundImageLayout = ImageLayout.None;
            BtIdeiaSimulacao.Cursor = Cursors.Hand;
            BtIdeiaSimulacao.FlatAppearance.BorderSize = 0;
            BtIdeiaSimulacao.FlatStyle = FlatStyle.Flat;
            BtIdeiaSimulacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            BtIdeiaSimulacao.ForeColor = System.Drawing.SystemColors.Control;
            BtIdeiaSimulacao.Image = Properties.Resources.Ideia;
            BtIdeiaSimulacao.ImageAlign = ContentAlignment.TopCenter;
            BtIdeiaSimulacao.Location = new Point(936, 453);
            BtIdeiaSimulacao.Name = "BtIdeiaSimulacao";
            BtIdeiaSimulacao.Size = new Size(59, 63);
            BtIdeiaSimulacao.TabIndex = 123;
            BtIdeiaSimulacao.TabStop = false;
            BtIdeiaSimulacao.Text = "Doc";
            BtIdeiaSimulacao.TextAlign = ContentAlignment.BottomCenter;
            BtIdeiaSimulacao.UseVisualStyleBackColor = false;
            BtIdeiaSimulacao.Click += BtBulaSimulacao_Click;
            // 
            // BtAnalisePreco
            // 
            BtAnalisePreco.BackColor = System.Drawing.SystemColors.ButtonFace;
            BtAnalisePreco.FlatStyle = FlatStyle.Flat;
            BtAnalisePreco.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtAnalisePreco.Image = Properties.Resources.AlterarV;
            BtAnalisePreco.ImageAlign = ContentAlignment.MiddleLeft;
            BtAnalisePreco.Location = new Point(997, 424);
            BtAnalisePreco.Margin = new System.Windows.Forms.Padding(2);
            BtAnalisePreco.Name = "BtAnalisePreco";
            BtAnalisePreco.Size = new Size(153, 78);
            BtAnalisePreco.TabIndex = 120;
            BtAnalisePreco.Text = "Análise\r\nde\r\nPreços";
            BtAnalisePreco.TextAlign = ContentAlignment.MiddleRight;
            BtAnalisePreco.UseVisualStyleBackColor = false;
            BtAnalisePreco.Click += BtAnalisePreco_Click;
            // 
            // label77
            // 
            label77.AutoSize = true;
            label77.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label77.Location = new Point(13, 105);
            label77.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label77.Name = "label77";
            label77.Size = new Size(76, 15);
            label77.TabIndex = 117;
            label77.Text = "Custo Médio";
            // 
            // label76
            // 
            label76.AutoSize = true;
            label76.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label76.Location = new Point(13, 154);
            label76.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label76.Name = "label76";
            label76.Size = new Size(77, 15);
            label76.TabIndex = 116;
            label76.Text = "Último Custo";
            // 
            // label72
            // 
            label72.AutoSize = true;
            label72.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label72.Location = new Point(13, 205);
            label72.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label72.Name = "label72";
            label72.Size = new Size(104, 15);
            label72.TabIndex = 115;
            label72.Text = "Últ Preço Compra";
            // 
            // TbSimulacaoCustoMedio
            // 
            TbSimulacaoCustoMedio.BackColor = System.Drawing.Color.White;
            TbSimulacaoCustoMedio.BeforeTouchSize = new Size(99, 21);
            TbSimulacaoCustoMedio.BorderStyle = BorderStyle.FixedSingle;
            TbSimulacaoCustoMedio.CornerRadius = 4;
            TbSimulacaoCustoMedio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbSimulacaoCustoMedio.Location = new Point(13, 123);
            TbSimulacaoCustoMedio.MinimumSize = new Size(20, 16);
            TbSimulacaoCustoMedio.Name = "TbSimulacaoCustoMedio";
            TbSimulacaoCustoMedio.ReadOnly = true;
            TbSimulacaoCustoMedio.Size = new Size(136, 21);
            TbSimulacaoCustoMedio.TabIndex = 114;
            TbSimulacaoCustoMedio.TabStop = false;
            TbSimulacaoCustoMedio.TextAlign = HorizontalAlignment.Right;
            // 
            // TbSimulacaoUltimoCusto
            // 
            TbSimulacaoUltimoCusto.BackColor = System.Drawing.Color.White;
            TbSimulacaoUltimoCusto.BeforeTouchSize = new Size(99, 21);
            TbSimulacaoUltimoCusto.BorderStyle = BorderStyle.FixedSingle;
            TbSimulacaoUltimoCusto.CornerRadius = 4;
            TbSimulacaoUltimoCusto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbSimulacaoUltimoCusto.Location = new Point(13, 170);
            TbSimulacaoUltimoCusto.MinimumSize = new Size(20, 16);
            TbSimulacaoUltimoCusto.Name = "TbSimulacaoUltimoCusto";
            TbSimulacaoUltimoCusto.ReadOnly = true;
            TbSimulacaoUltimoCusto.Size = new Size(136, 21);
            TbSimulacaoUltimoCusto.TabIndex = 113;
            TbSimulacaoUltimoCusto.TabStop = false;
            TbSimulacaoUltimoCusto.TextAlign = HorizontalAlignment.Right;
            // 
            // TbSimulacaoUltPrecoCompra
            // 
            TbSimulacaoUltPrecoCompra.BackColor = System.Drawing.Color.White;
            TbSimulacaoUltPrecoCompra.BeforeTouchSize = new Size(99, 21);
            TbSimulacaoUltPrecoCompra.BorderStyle = BorderStyle.FixedSingle;
            TbSimulacaoUltPrecoCompra.CornerRadius = 4;
            TbSimulacaoUltPrecoCompra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            TbSimulacaoUltPrecoCompra.Location = new Point(13, 222);
            TbSimulacaoUltPrecoCompra.MinimumSize = new Size(20, 16);
            TbSimulacaoUltPrecoCompra.Name = "TbSimulacaoUltPrecoCompra";
            TbSimulacaoUltPrecoCompra.ReadOnly = true;
            TbSimulacaoUltPrecoCompra.Size = new Size(136, 21);
            TbSimulacaoUltPrecoCompra.TabIndex = 112;
            TbSimulacaoUltPrecoCompra.TabStop = false;
            TbSimulacaoUltPrecoCompra.TextAlign = HorizontalAlignment.Right;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(TbCustoBase);
            groupBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox6.Location = new Point(7, 17);
            groupBox6.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            groupBox6.Name = "groupBox6";
            groupBox6.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            groupBox6.Size = new Size(173, 77);
            groupBox6.TabIndex = 63;
            groupBox6.TabStop = false;
            groupBox6.Text = "Custo Base ";
            // 
            // TbCustoBase
            // 
            TbCustoBase.BackColor = System.Drawing.Color.Beige;
            TbCustoBase.BeforeTouchSize = new Size(99, 21);
            TbCustoBase.BorderStyle = BorderStyle.FixedSingle;
            TbCustoBase.CornerRadius = 4;
            TbCustoBase.Font = new System.Drawing.Font("Cascadia Mono", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            TbCustoBase.Location = new Point(5, 33);
            TbCustoBase.MinimumSize = new Size(20, 16);
            TbCustoBase.Name = "TbCustoBase";
            TbCustoBase.Size = new Size(136, 21);
            TbCustoBase.TabIndex = 111;
            TbCustoBase.TabStop = false;
            TbCustoBase.TextAlign = HorizontalAlignment.Right;
            // 
            // BtSimular
            // 
            BtSimular.BackColor = System.Drawing.SystemColors.ButtonFace;
            BtSimular.FlatStyle = FlatStyle.Flat;
            BtSimular.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtSimular.Image = Properties.Resources.financeiro1;
            BtSimular.ImageAlign = ContentAlignment.MiddleLeft;
            BtSimular.Location = new Point(997, 260);
            BtSimular.Margin = new System.Windows.Forms.Padding(2);
            BtSimular.Name = "BtSimular";
            BtSimular.Size = new Size(153, 78);
            BtSimular.TabIndex = 62;
            BtSimular.Text = "Simular";
            BtSimular.TextAlign = ContentAlignment.MiddleRight;
            BtSimular.UseVisualStyleBackColor = false;
            BtSimular.Click += BtSimular_Click;
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(label85);
            groupBox3.Controls.Add(label89);
            groupBox3.Controls.Add(label82);
            groupBox3.Controls.Add(TbSugestaoMarkup);
            groupBox3.Controls.Add(CmMarkup);
            groupBox3.Controls.Add(label79);
            groupBox3.Controls.Add(CmMargem);
            groupBox3.Controls.Add(label87);
            groupBox3.Controls.Add(TbSugestaoMargem);
            groupBox3.Controls.Add(LbMetodo);
            groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            groupBox3.Location = new Point(881, 15);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(274, 176);
            groupBox3.TabIndex = 61;
            groupBox3.TabStop = false;
            groupBox3.Text = "Sugestões";
            // 
            // label85
            // 
            label85.AutoSize = true;
            label85.Location = new Point(150, 106);
            label85.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label85.Name = "label85";
            label85.Size = new Size(92, 15);
            label85.TabIndex = 98;
            label85.Text = "Preço Sugerido";
            // 
            // label89
            // 
            label89.AutoSize = true;
            label89.Location = new Point(116, 127);
            label89.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label89.Name = "label89";
            label89.Size = new Size(28, 15);
            label89.TabIndex = 97;
            label89.Text = "==>";
            // 
            // label82
            // 
            label82.AutoSize = true;
            label82.Location = new Point(150, 27);
            label82.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label82.Name = "label82";
            label82.Size = new Size(92, 15);
            label82.TabIndex = 96;
            label82.Text = "Preço Sugerido";
            // 
            // TbSugestaoMarkup
            // 
            TbSugestaoMarkup.Location = new Point(148, 124);
            TbSugestaoMarkup.Margin = new System.Windows.Forms.Padding(2);
            TbSugestaoMarkup.MaxLength = 15;
            TbSugestaoMarkup.Name = "TbSugestaoMarkup";
            TbSugestaoMarkup.Size = new Size(107, 21);
            TbSugestaoMarkup.TabIndex = 93;
            TbSugestaoMarkup.TextAlign = HorizontalAlignment.Right;
            // 
            // CmMarkup
            // 
            CmMarkup.BackColor = System.Drawing.Color.Khaki;
            CmMarkup.Location = new Point(23, 124);
            CmMarkup.MaxLength = 6;
            CmMarkup.Name = "CmMarkup";
            CmMarkup.Size = new Size(88, 21);
            CmMarkup.TabIndex = 95;
            CmMarkup.TextAlign = HorizontalAlignment.Right;
            // 
            // label79
            // 
            label79.AutoSize = true;
            label79.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label79.Location = new Point(23, 105);
            label79.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label79.Name = "label79";
            label79.Size = new Size(86, 16);
            label79.TabIndex = 94;
            label79.Text = "% de Markup";
            // 
            // CmMargem
            // 
            CmMargem.BackColor = System.Drawing.Color.Khaki;
            CmMargem.Location = new Point(23, 50);
            CmMargem.MaxLength = 6;
            CmMargem.Name = "CmMargem";
            CmMargem.Size = new Size(88, 21);
            CmMargem.TabIndex = 91;
            CmMargem.TextAlign = HorizontalAlignment.Right;
            // 
            // label87
            // 
            label87.AutoSize = true;
            label87.Location = new Point(116, 53);
            label87.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label87.Name = "label87";
            label87.Size = new Size(28, 15);
            label87.TabIndex = 88;
            label87.Text = "==>";
            // 
            // TbSugestaoMargem
            // 
            TbSugestaoMargem.Location = new Point(150, 50);
            TbSugestaoMargem.Margin = new System.Windows.Forms.Padding(2);
            TbSugestaoMargem.MaxLength = 15;
            TbSugestaoMargem.Name = "TbSugestaoMargem";
            TbSugestaoMargem.Size = new Size(107, 21);
            TbSugestaoMargem.TabIndex = 89;
            TbSugestaoMargem.TextAlign = HorizontalAlignment.Right;
            // 
            // LbMetodo
            // 
            LbMetodo.AutoSize = true;
            LbMetodo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            LbMetodo.Location = new Point(20, 27);
            LbMetodo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            LbMetodo.Name = "LbMetodo";
            LbMetodo.Size = new Size(91, 16);
            LbMetodo.TabIndex = 90;
            LbMetodo.Text = "% de Margem";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(textBox1);
            groupBox1.Controls.Add(CmPMZ);
            groupBox1.Controls.Add(label86);
            groupBox1.Controls.Add(CmMargemX);
            groupBox1.Controls.Add(CmPrecoX);
            groupBox1.Controls.Add(label75);
            groupBox1.Controls.Add(CmPreco4Simulado);
            groupBox1.Controls.Add(CmPreco3Simulado);
            groupBox1.Controls.Add(CmPreco2Simulado);
            groupBox1.Controls.Add(CmPreco1Simulado);
            groupBox1.Controls.Add(CmMargem4);
            groupBox1.Controls.Add(CmMargem3);
            groupBox1.Controls.Add(CmMargem2);
            groupBox1.Controls.Add(CmMargem1);
            groupBox1.Controls.Add(label68);
            groupBox1.Controls.Add(label69);
            groupBox1.Controls.Add(label70);
            groupBox1.Controls.Add(label74);
            groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBox1.Location = new Point(187, 14);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(367, 247);
            groupBox1.TabIndex = 60;
            groupBox1.TabStop = false;
            groupBox1.Text = "Margens Líquidas";
            // 
            // textBox1
            // 
            textBox1.BackColor = System.Drawing.Color.White;
            textBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            textBox1.Location = new Point(260, 191);
            textBox1.Margin = new System.Windows.Forms.Padding(2);
            textBox1.MaxLength = 15;
            textBox1.Name = "textBox1";
            textBox1.ReadOnly = true;
            textBox1.Size = new Size(90, 21);
            textBox1.TabIndex = 115;
            textBox1.Text = "0,0000";
            textBox1.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPMZ
            // 
            CmPMZ.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPMZ.Location = new Point(139, 191);
            CmPMZ.Margin = new System.Windows.Forms.Padding(2);
            CmPMZ.MaxLength = 15;
            CmPMZ.Name = "CmPMZ";
            CmPMZ.Size = new Size(113, 21);
            CmPMZ.TabIndex = 114;
            CmPMZ.TextAlign = HorizontalAlignment.Right;
            // 
            // label86
            // 
            label86.AutoSize = true;
            label86.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label86.Location = new Point(22, 194);
            label86.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label86.Name = "label86";
            label86.Size = new Size(93, 15);
            label86.TabIndex = 113;
            label86.Text = "P Margem Zero";
            // 
            // CmMargemX
            // 
            CmMargemX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMargemX.Location = new Point(259, 151);
            CmMargemX.Margin = new System.Windows.Forms.Padding(2);
            CmMargemX.MaxLength = 15;
            CmMargemX.Name = "CmMargemX";
            CmMargemX.Size = new Size(90, 21);
            CmMargemX.TabIndex = 112;
            CmMargemX.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPrecoX
            // 
            CmPrecoX.BackColor = System.Drawing.Color.Khaki;
            CmPrecoX.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPrecoX.ForeColor = System.Drawing.SystemColors.ControlText;
            CmPrecoX.Location = new Point(139, 151);
            CmPrecoX.Margin = new System.Windows.Forms.Padding(2);
            CmPrecoX.MaxLength = 15;
            CmPrecoX.Name = "CmPrecoX";
            CmPrecoX.Size = new Size(113, 21);
            CmPrecoX.TabIndex = 111;
            CmPrecoX.TextAlign = HorizontalAlignment.Right;
            // 
            // label75
            // 
            label75.AutoSize = true;
            label75.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label75.Location = new Point(22, 154);
            label75.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label75.Name = "label75";
            label75.Size = new Size(70, 15);
            label75.TabIndex = 110;
            label75.Text = "Novo Preço";
            // 
            // CmPreco4Simulado
            // 
            CmPreco4Simulado.BackColor = System.Drawing.Color.White;
            CmPreco4Simulado.BeforeTouchSize = new Size(99, 21);
            CmPreco4Simulado.BorderStyle = BorderStyle.FixedSingle;
            CmPreco4Simulado.CornerRadius = 4;
            CmPreco4Simulado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPreco4Simulado.Location = new Point(139, 111);
            CmPreco4Simulado.MinimumSize = new Size(20, 16);
            CmPreco4Simulado.Name = "CmPreco4Simulado";
            CmPreco4Simulado.ReadOnly = true;
            CmPreco4Simulado.Size = new Size(113, 21);
            CmPreco4Simulado.TabIndex = 106;
            CmPreco4Simulado.TabStop = false;
            CmPreco4Simulado.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPreco3Simulado
            // 
            CmPreco3Simulado.BackColor = System.Drawing.Color.White;
            CmPreco3Simulado.BeforeTouchSize = new Size(99, 21);
            CmPreco3Simulado.BorderStyle = BorderStyle.FixedSingle;
            CmPreco3Simulado.CornerRadius = 4;
            CmPreco3Simulado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPreco3Simulado.Location = new Point(139, 84);
            CmPreco3Simulado.MinimumSize = new Size(20, 16);
            CmPreco3Simulado.Name = "CmPreco3Simulado";
            CmPreco3Simulado.ReadOnly = true;
            CmPreco3Simulado.Size = new Size(113, 21);
            CmPreco3Simulado.TabIndex = 107;
            CmPreco3Simulado.TabStop = false;
            CmPreco3Simulado.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPreco2Simulado
            // 
            CmPreco2Simulado.BackColor = System.Drawing.Color.White;
            CmPreco2Simulado.BeforeTouchSize = new Size(99, 21);
            CmPreco2Simulado.BorderStyle = BorderStyle.FixedSingle;
            CmPreco2Simulado.CornerRadius = 4;
            CmPreco2Simulado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPreco2Simulado.Location = new Point(139, 57);
            CmPreco2Simulado.MinimumSize = new Size(20, 16);
            CmPreco2Simulado.Name = "CmPreco2Simulado";
            CmPreco2Simulado.ReadOnly = true;
            CmPreco2Simulado.Size = new Size(113, 21);
            CmPreco2Simulado.TabIndex = 108;
            CmPreco2Simulado.TabStop = false;
            CmPreco2Simulado.TextAlign = HorizontalAlignment.Right;
            // 
            // CmPreco1Simulado
            // 
            CmPreco1Simulado.BackColor = System.Drawing.Color.White;
            CmPreco1Simulado.BeforeTouchSize = new Size(99, 21);
            CmPreco1Simulado.BorderStyle = BorderStyle.FixedSingle;
            CmPreco1Simulado.CornerRadius = 4;
            CmPreco1Simulado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPreco1Simulado.Location = new Point(139, 30);
            CmPreco1Simulado.MinimumSize = new Size(20, 16);
            CmPreco1Simulado.Name = "CmPreco1Simulado";
            CmPreco1Simulado.ReadOnly = true;
            CmPreco1Simulado.Size = new Size(113, 21);
            CmPreco1Simulado.TabIndex = 109;
            CmPreco1Simulado.TabStop = false;
            CmPreco1Simulado.TextAlign = HorizontalAlignment.Right;
            // 
            // CmMargem4
            // 
            CmMargem4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMargem4.Location = new Point(259, 111);
            CmMargem4.Margin = new System.Windows.Forms.Padding(2);
            CmMargem4.MaxLength = 15;
            CmMargem4.Name = "CmMargem4";
            CmMargem4.Size = new Size(90, 21);
            CmMargem4.TabIndex = 75;
            CmMargem4.TextAlign = HorizontalAlignment.Right;
            // 
            // CmMargem3
            // 
            CmMargem3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMargem3.Location = new Point(259, 84);
            CmMargem3.Margin = new System.Windows.Forms.Padding(2);
            CmMargem3.MaxLength = 15;
            CmMargem3.Name = "CmMargem3";
            CmMargem3.Size = new Size(90, 21);
            CmMargem3.TabIndex = 74;
            CmMargem3.TextAlign = HorizontalAlignment.Right;
            // 
            // CmMargem2
            // 
            CmMargem2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMargem2.Location = new Point(259, 57);
            CmMargem2.Margin = new System.Windows.Forms.Padding(2);
            CmMargem2.MaxLength = 15;
            CmMargem2.Name = "CmMargem2";
            CmMargem2.Size = new Size(90, 21);
            CmMargem2.TabIndex = 73;
            CmMargem2.TextAlign = HorizontalAlignment.Right;
            // 
            // CmMargem1
            // 
            CmMargem1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMargem1.Location = new Point(259, 30);
            CmMargem1.Margin = new System.Windows.Forms.Padding(2);
            CmMargem1.MaxLength = 15;
            CmMargem1.Name = "CmMargem1";
            CmMargem1.Size = new Size(90, 21);
            CmMargem1.TabIndex = 72;
            CmMargem1.TextAlign = HorizontalAlignment.Right;
            // 
            // label68
            // 
            label68.AutoSize = true;
            label68.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label68.Location = new Point(22, 114);
            label68.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label68.Name = "label68";
            label68.Size = new Size(49, 15);
            label68.TabIndex = 66;
            label68.Text = "Preço 4";
            // 
            // label69
            // 
            label69.AutoSize = true;
            label69.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label69.Location = new Point(22, 87);
            label69.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label69.Name = "label69";
            label69.Size = new Size(49, 15);
            label69.TabIndex = 64;
            label69.Text = "Preço 3";
            // 
            // label70
            // 
            label70.AutoSize = true;
            label70.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label70.Location = new Point(22, 60);
            label70.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label70.Name = "label70";
            label70.Size = new Size(49, 15);
            label70.TabIndex = 62;
            label70.Text = "Preço 2";
            // 
            // label74
            // 
            label74.AutoSize = true;
            label74.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label74.Location = new Point(22, 33);
            label74.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label74.Name = "label74";
            label74.Size = new Size(49, 15);
            label74.TabIndex = 60;
            label74.Text = "Preço 1";
            // 
            // groupBox4
            // 
            groupBox4.Controls.Add(CmDespesaTotal);
            groupBox4.Controls.Add(CmDespesa9);
            groupBox4.Controls.Add(CmDespesa9Texto);
            groupBox4.Controls.Add(CmDespesa8);
            groupBox4.Controls.Add(CmDespesa8Texto);
            groupBox4.Controls.Add(CmDespesa7);
            groupBox4.Controls.Add(CmDespesa7Texto);
            groupBox4.Controls.Add(CmDespesa6);
            groupBox4.Controls.Add(CmDespesa6Texto);
            groupBox4.Controls.Add(CmDespesa5);
            groupBox4.Controls.Add(CmDespesa4);
            groupBox4.Controls.Add(CmDespesa3);
            groupBox4.Controls.Add(CmDespesa2);
            groupBox4.Controls.Add(label73);
            groupBox4.Controls.Add(CmDespesa1);
            groupBox4.Controls.Add(CmDespesa5Texto);
            groupBox4.Controls.Add(CmDespesa4Texto);
            groupBox4.Controls.Add(CmDespesa3Texto);
            groupBox4.Controls.Add(CmDespesa1Texto);
            groupBox4.Controls.Add(CmDespesa2Texto);
            groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            groupBox4.Location = new Point(561, 15);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(291, 320);
            groupBox4.TabIndex = 43;
            groupBox4.TabStop = false;
            groupBox4.Text = "Acréscimos ao Custo";
            // 
            // CmDespesaTotal
            // 
            CmDespesaTotal.BackColor = System.Drawing.Color.White;
            CmDespesaTotal.BeforeTouchSize = new Size(99, 21);
            CmDespesaTotal.BorderStyle = BorderStyle.FixedSingle;
            CmDespesaTotal.CornerRadius = 4;
            CmDespesaTotal.Location = new Point(167, 280);
            CmDespesaTotal.MaxLength = 10;
            CmDespesaTotal.MinimumSize = new Size(20, 16);
            CmDespesaTotal.Name = "CmDespesaTotal";
            CmDespesaTotal.ReadOnly = true;
            CmDespesaTotal.Size = new Size(99, 21);
            CmDespesaTotal.TabIndex = 63;
            CmDespesaTotal.TabStop = false;
            CmDespesaTotal.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa9
            // 
            CmDespesa9.BackColor = System.Drawing.Color.OldLace;
            CmDespesa9.Location = new Point(179, 245);
            CmDespesa9.MaxLength = 10;
            CmDespesa9.Name = "CmDespesa9";
            CmDespesa9.Size = new Size(87, 21);
            CmDespesa9.TabIndex = 104;
            CmDespesa9.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa9Texto
            // 
            CmDespesa9Texto.Location = new Point(26, 245);
            CmDespesa9Texto.MaxLength = 16;
            CmDespesa9Texto.Name = "CmDespesa9Texto";
            CmDespesa9Texto.Size = new Size(130, 21);
            CmDespesa9Texto.TabIndex = 103;
            CmDespesa9Texto.Text = "Outros";
            // 
            // CmDespesa8
            // 
            CmDespesa8.BackColor = System.Drawing.Color.OldLace;
            CmDespesa8.Location = new Point(179, 219);
            CmDespesa8.MaxLength = 10;
            CmDespesa8.Name = "CmDespesa8";
            CmDespesa8.Size = new Size(87, 21);
            CmDespesa8.TabIndex = 102;
            CmDespesa8.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa8Texto
            // 
            CmDespesa8Texto.Location = new Point(26, 219);
            CmDespesa8Texto.MaxLength = 16;
            CmDespesa8Texto.Name = "CmDespesa8Texto";
            CmDespesa8Texto.Size = new Size(130, 21);
            CmDespesa8Texto.TabIndex = 101;
            CmDespesa8Texto.Text = "COFINS";
            // 
            // CmDespesa7
            // 
            CmDespesa7.BackColor = System.Drawing.Color.OldLace;
            CmDespesa7.Location = new Point(179, 193);
            CmDespesa7.MaxLength = 10;
            CmDespesa7.Name = "CmDespesa7";
            CmDespesa7.Size = new Size(87, 21);
            CmDespesa7.TabIndex = 100;
            CmDespesa7.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa7Texto
            // 
            CmDespesa7Texto.Location = new Point(26, 193);
            CmDespesa7Texto.MaxLength = 16;
            CmDespesa7Texto.Name = "CmDespesa7Texto";
            CmDespesa7Texto.Size = new Size(130, 21);
            CmDespesa7Texto.TabIndex = 99;
            CmDespesa7Texto.Text = "PIS";
            // 
            // CmDespesa6
            // 
            CmDespesa6.BackColor = System.Drawing.Color.OldLace;
            CmDespesa6.Location = new Point(179, 167);
            CmDespesa6.MaxLength = 10;
            CmDespesa6.Name = "CmDespesa6";
            CmDespesa6.Size = new Size(87, 21);
            CmDespesa6.TabIndex = 98;
            CmDespesa6.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa6Texto
            // 
            CmDespesa6Texto.Location = new Point(26, 167);
            CmDespesa6Texto.MaxLength = 16;
            CmDespesa6Texto.Name = "CmDespesa6Texto";
            CmDespesa6Texto.Size = new Size(130, 21);
            CmDespesa6Texto.TabIndex = 97;
            CmDespesa6Texto.Text = "MVA";
            // 
            // CmDespesa5
            // 
            CmDespesa5.BackColor = System.Drawing.Color.OldLace;
            CmDespesa5.Location = new Point(179, 141);
            CmDespesa5.MaxLength = 10;
            CmDespesa5.Name = "CmDespesa5";
            CmDespesa5.Size = new Size(87, 21);
            CmDespesa5.TabIndex = 96;
            CmDespesa5.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa4
            // 
            CmDespesa4.BackColor = System.Drawing.Color.OldLace;
            CmDespesa4.Location = new Point(179, 115);
            CmDespesa4.MaxLength = 10;
            CmDespesa4.Name = "CmDespesa4";
            CmDespesa4.Size = new Size(87, 21);
            CmDespesa4.TabIndex = 95;
            CmDespesa4.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa3
            // 
            CmDespesa3.BackColor = System.Drawing.Color.OldLace;
            CmDespesa3.Location = new Point(179, 89);
            CmDespesa3.MaxLength = 10;
            CmDespesa3.Name = "CmDespesa3";
            CmDespesa3.Size = new Size(87, 21);
            CmDespesa3.TabIndex = 94;
            CmDespesa3.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa2
            // 
            CmDespesa2.BackColor = System.Drawing.Color.OldLace;
            CmDespesa2.Location = new Point(179, 63);
            CmDespesa2.MaxLength = 10;
            CmDespesa2.Name = "CmDespesa2";
            CmDespesa2.Size = new Size(87, 21);
            CmDespesa2.TabIndex = 93;
            CmDespesa2.TextAlign = HorizontalAlignment.Right;
            // 
            // label73
            // 
            label73.AutoSize = true;
            label73.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label73.Location = new Point(26, 284);
            label73.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label73.Name = "label73";
            label73.Size = new Size(106, 16);
            label73.TabIndex = 105;
            label73.Text = "Total Perc Acréscimo";
            // 
            // CmDespesa1
            // 
            CmDespesa1.BackColor = System.Drawing.Color.OldLace;
            CmDespesa1.Location = new Point(179, 37);
            CmDespesa1.MaxLength = 10;
            CmDespesa1.Name = "CmDespesa1";
            CmDespesa1.Size = new Size(87, 21);
            CmDespesa1.TabIndex = 92;
            CmDespesa1.TextAlign = HorizontalAlignment.Right;
            // 
            // CmDespesa5Texto
            // 
            CmDespesa5Texto.Location = new Point(26, 141);
            CmDespesa5Texto.MaxLength = 16;
            CmDespesa5Texto.Name = "CmDespesa5Texto";
            CmDespesa5Texto.Size = new Size(130, 21);
            CmDespesa5Texto.TabIndex = 91;
            CmDespesa5Texto.Text = "ST";
            // 
            // CmDespesa4Texto
            // 
            CmDespesa4Texto.Location = new Point(26, 115);
            CmDespesa4Texto.MaxLength = 16;
            CmDespesa4Texto.Name = "CmDespesa4Texto";
            CmDespesa4Texto.Size = new Size(130, 21);
            CmDespesa4Texto.TabIndex = 90;
            CmDespesa4Texto.Text = "ICMS";
            // 
            // CmDespesa3Texto
            // 
            CmDespesa3Texto.Location = new Point(26, 89);
            CmDespesa3Texto.MaxLength = 16;
            CmDespesa3Texto.Name = "CmDespesa3Texto";
            CmDespesa3Texto.Size = new Size(130, 21);
            CmDespesa3Texto.TabIndex = 89;
            CmDespesa3Texto.Text = "IPI";
            // 
            // CmDespesa1Texto
            // 
            CmDespesa1Texto.Location = new Point(26, 37);
            CmDespesa1Texto.MaxLength = 16;
            CmDespesa1Texto.Name = "CmDespesa1Texto";
            CmDespesa1Texto.Size = new Size(130, 21);
            CmDespesa1Texto.TabIndex = 87;
            CmDespesa1Texto.Text = "Comissão";
            // 
            // CmDespesa2Texto
            // 
            CmDespesa2Texto.Location = new Point(26, 63);
            CmDespesa2Texto.MaxLength = 16;
            CmDespesa2Texto.Name = "CmDespesa2Texto";
            CmDespesa2Texto.Size = new Size(130, 21);
            CmDespesa2Texto.TabIndex = 88;
            CmDespesa2Texto.Text = "Custo Fixo";
            // 
            // TabAbaMemoria
            // 
            TabAbaMemoria.Controls.Add(BtGravarMemoria);
            TabAbaMemoria.Controls.Add(CmCSTSaidaInicial);
            TabAbaMemoria.Controls.Add(label93);
            TabAbaMemoria.Controls.Add(CmCSTEntradaInicial);
            TabAbaMemoria.Controls.Add(label94);
            TabAbaMemoria.Controls.Add(CmCodTributacaoPDVInicial);
            TabAbaMemoria.Controls.Add(label92);
            TabAbaMemoria.Controls.Add(CmDiasValidadeInicial);
        }
    }
}
