using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Movimentacao
{
    public partial class FmMVAcertos : Form
    {
        /// <summary>
        /// KeyPreview lets fm_KeyDown and fm_KeyPress see keys before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.label1 = new Label();
            this.cmTip = new ToolTip(this.components);
            this.CmErro = new ErrorProvider(this.components);
            this.tabLancamento = new TabControl();
            this.cmTab = new TabPage();
            this.CmDataEntrada = new DateTimePicker();
            this.label12 = new Label();
            this.DtCompetencia = new DateTimePicker();
            this.CmChaveNFe = new TextBox();
            this.label37 = new Label();
            this.CmTextoLivroFiscal = new TextBox();
            this.label24 = new Label();
            this.label11 = new Label();
            this.CmTextoComplementar = new TextBox();
            this.label6 = new Label();
            this.CmCCustos = new ComboBox();
            this.label3 = new Label();
            this.CmNumero = new TextBox();
            this.CmSubserie = new TextBox();
            this.label16 = new Label();
            this.CmOperacao = new ComboBox();
            this.label22 = new Label();
            this.CmSerie = new ComboBox();
            this.CmEspecie = new ComboBox();
            this.label21 = new Label();
            this.CmTextoFisco = new TextBox();
            this.label30 = new Label();
            this.CmDataEmissao = new DateTimePicker();
            this.label9 = new Label();
            this.label15 = new Label();
            this.CmVendedores = new ComboBox();
            this.label14 = new Label();
            this.CmNatureza = new ComboBox();
            this.label2 = new Label();
            this.tabPage1 = new TabPage();
            this.CmAlterarItem = new Button();
            this.CmCFOPEditar = new Button();
            this.label5 = new Label();
            this.CmUnidade = new ComboBox();
            this.label44 = new Label();
            this.CmQuantidade = new TextBox();
            this.CmNome = new TextBox();
            this.label38 = new Label();
            this.CmCodigo = new TextBox();
            this.CmCFOP = new ComboBox();
            this.label39 = new Label();
            this.label40 = new Label();
            this.CmValor = new TextBox();
            this.label41 = new Label();
            this.CmVrUnitario = new TextBox();
            this.label43 = new Label();
            this.CmItem = new TextBox();
            this.CmItens = new DataGridView();
            this.tabPage2 = new TabPage();
            this.CmTranspTipo = new ComboBox();
            this.label26 = new Label();
            this.CmTranspVia = new ComboBox();
            this.CmPesoBruto = new TextBox();
            this.label27 = new Label();
            this.CmPesoLiquido = new TextBox();
            this.label25 = new Label();
            this.CmTranspNumeracaoVolume = new TextBox();
            this.label7 = new Label();
            this.CmTranspMarcaVolume = new TextBox();
            this.label13 = new Label();
            this.CmTranspNumeroVolumes = new TextBox();
            this.label17 = new Label();
            this.CmTranspEspecieVolumes = new TextBox();
            this.label18 = new Label();
            this.label19 = new Label();
            this.CmTranspMunicipio = new TextBox();
            this.CmTranspEndereco = new TextBox();
            this.CmTranspPlaca = new TextBox();
            this.CmTranspNome = new TextBox();
            this.CmTransportadora = new TextBox();
            this.CmTranspEstado = new ComboBox();
            this.CmTranspInscricao = new TextBox();
            this.CmTranspCNPJ = new TextBox();
            this.CmTranspDataEntrega = new DateTimePicker();
            this.label20 = new Label();
            this.label28 = new Label();
            this.label29 = new Label();
            this.label31 = new Label();
            this.label32 = new Label();
            this.label33 = new Label();
            this.label34 = new Label();
            this.label35 = new Label();
            this.label36 = new Label();
            this.tabPage3 = new TabPage();
            this.CbRota = new ComboBox();
            this.label54 = new Label();
            this.TbEntregaHorarioEntrega = new TextBox();
            this.label42 = new Label();
            this.TbEntregaPontoReferencia = new TextBox();
            this.label90 = new Label();
            this.TbEntregaDistrito = new TextBox();
            this.label88 = new Label();
            this.TbEntregaEstado = new ComboBox();
            this.TbEntregaCEP = new TextBox();
            this.label78 = new Label();
            this.label79 = new Label();
            this.TbEntregaComplemento = new TextBox();
            this.TbEntregaCodMunicipio = new TextBox();
            this.TbEntregaCidade = new TextBox();
            this.TbEntregaBairro = new TextBox();
            this.TbEntregaLogradouro = new TextBox();
            this.TbEntregaNumero = new TextBox();
            this.label80 = new Label();
            this.label81 = new Label();
            this.label82 = new Label();
            this.label83 = new Label();
            this.label84 = new Label();
            this.label4 = new Label();
            this.CmTipoEmissao = new ComboBox();
            this.label10 = new Label();
            this.CmTipoNota = new ComboBox();
            this.label8 = new Label();
            this.cmSit = new Label();
            this.BtSair = new Button();
            this.CmFatoCaption = new Label();
            this.BtAcertarNota = new Button();
            this.CmFilial = new TextBox();
            this.CmId = new TextBox();
            this.CmFato = new TextBox();
            this.CmSituacao = new TextBox();
            this.label23 = new Label();
            this.BtAjustarServico = new Button();
            this.BtExcluir = new Button();
            this.CmAgente = new TextBox();
            this.CmTipoAgente = new Label();
            this.BtAjustarImpostos = new Button();
            this.BtRecalculoCM = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).BeginInit();
            this.tabLancamento.SuspendLayout();
            this.cmTab.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmItens)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 9F);
            this.label1.Location = new Point(12, 30);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(36, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Série";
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
            // tabLancamento
            // 
            this.tabLancamento.Appearance = TabAppearance.Buttons;
            this.tabLancamento.Controls.Add(this.cmTab);
            this.tabLancamento.Controls.Add(this.tabPage1);
            this.tabLancamento.Controls.Add(this.tabPage2);
            this.tabLancamento.Controls.Add(this.tabPage3);
            this.tabLancamento.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.tabLancamento.Location = new Point(10, 148);
            this.tabLancamento.Name = "tabLancamento";
            this.tabLancamento.SelectedIndex = 0;
            this.tabLancamento.Size = new Size(981, 418);
            this.tabLancamento.TabIndex = 18;
            this.tabLancamento.TabStop = false;
            // 
            // cmTab
            // 
            this.cmTab.AutoScrollMargin = new Size(0, 240);
            this.cmTab.Controls.Add(this.CmDataEntrada);
            this.cmTab.Controls.Add(this.label12);
            this.cmTab.Controls.Add(this.DtCompetencia);
            this.cmTab.Controls.Add(this.CmChaveNFe);
            this.cmTab.Controls.Add(this.label37);
            this.cmTab.Controls.Add(this.CmTextoLivroFiscal);
            this.cmTab.Controls.Add(this.label24);
            this.cmTab.Controls.Add(this.label11);
            this.cmTab.Controls.Add(this.CmTextoComplementar);
            this.cmTab.Controls.Add(this.label6);
            this.cmTab.Controls.Add(this.CmCCustos);
            this.cmTab.Controls.Add(this.label3);
            this.cmTab.Controls.Add(this.CmNumero);
            this.cmTab.Controls.Add(this.CmSubserie);
            this.cmTab.Controls.Add(this.label16);
            this.cmTab.Controls.Add(this.CmOperacao);
            this.cmTab.Controls.Add(this.label22);
            this.cmTab.Controls.Add(this.CmSerie);
            this.cmTab.Controls.Add(this.CmEspecie);
            this.cmTab.Controls.Add(this.label21);
            this.cmTab.Controls.Add(this.CmTextoFisco);
            this.cmTab.Controls.Add(this.label30);
            this.cmTab.Controls.Add(this.CmDataEmissao);
            this.cmTab.Controls.Add(this.label1);
            this.cmTab.Controls.Add(this.label9);
            this.cmTab.Controls.Add(this.label15);
            this.cmTab.Controls.Add(this.CmVendedores);
            this.cmTab.Controls.Add(this.label14);
            this.cmTab.Controls.Add(this.CmNatureza);
            this.cmTab.Controls.Add(this.label2);
            this.cmTab.Location = new Point(4, 30);
            this.cmTab.Name = "cmTab";
            this.cmTab.Padding = new Padding(3);
            this.cmTab.Size = new Size(973, 384);
            this.cmTab.TabIndex = 0;
            this.cmTab.Text = "Nota";
            this.cmTab.UseVisualStyleBackColor = true;
            // 
            // CmDataEntrada
            // 
            this.CmDataEntrada.CustomFormat = "dd/MM/yyyy HH:mm";
            this.CmDataEntrada.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmDataEntrada.Format = DateTimePickerFormat.Custom;
            this.CmDataEntrada.Location = new Point(821, 81);
            this.CmDataEntrada.Name = "CmDataEntrada";
            this.CmDataEntrada.ShowCheckBox = true;
            this.CmDataEntrada.Size = new Size(135, 21);
            this.CmDataEntrada.TabIndex = 21;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Microsoft Sans Serif", 9F);
            this.label12.Location = new Point(721, 58);
            this.label12.Name = "label12";
            this.label12.Size = new Size(80, 15);
            this.label12.TabIndex = 18;
            this.label12.Text = "Competência";
            // 
            // DtCompetencia
            // 
            this.DtCompetencia.CustomFormat = "";
            this.DtCompetencia.Font = new Font("Microsoft Sans Serif", 9F);
            this.DtCompetencia.Format = DateTimePickerFormat.Short;
            this.DtCompetencia.Location = new Point(861, 55);
            this.DtCompetencia.Name = "DtCompetencia";
            this.DtCompetencia.Size = new Size(95, 21);
            this.DtCompetencia.TabIndex = 19;
            this.DtCompetencia.Leave += new System.EventHandler(this.DtCompetencia_Leave);
            // 
            // CmChaveNFe
            // 
            this.CmChaveNFe.CharacterCasing = CharacterCasing.Upper;
            this.CmChaveNFe.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmChaveNFe.Location = new Point(138, 283);
            this.CmChaveNFe.MaxLength = 50;
            this.CmChaveNFe.Name = "CmChaveNFe";
            this.CmChaveNFe.Size = new Size(334, 21);
            this.CmChaveNFe.TabIndex = 29;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new Font("Microsoft Sans Serif", 9F);
            this.label37.Location = new Point(12, 239);
            this.label37.Margin = new Padding(2, 0, 2, 0);
            this.label37.Name = "label37";
            this.label37.Size = new Size(101, 15);
            this.label37.TabIndex = 26;
            this.label37.Text = "Texto Livro Fiscal";
            // 
            // CmTextoLivroFiscal
            // 
            this.CmTextoLivroFiscal.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTextoLivroFiscal.Location = new Point(138, 239);
            this.CmTextoLivroFiscal.MaxLength = 180;
            this.CmTextoLivroFiscal.Multiline = true;
            this.CmTextoLivroFiscal.Name = "CmTextoLivroFiscal";
            this.CmTextoLivroFiscal.ScrollBars = ScrollBars.Vertical;
            this.CmTextoLivroFiscal.Size = new Size(818, 36);
            this.CmTextoLivroFiscal.TabIndex = 27;
            this.CmTextoLivroFiscal.TabStop = false;
            this.CmTextoLivroFiscal.Leave += new System.EventHandler(this.CmTextoLivroFiscal_Leave);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new Font("Microsoft Sans Serif", 9F);
            this.label24.Location = new Point(12, 287);
            this.label24.Margin = new Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new Size(67, 15);
            this.label24.TabIndex = 28;
            this.label24.Text = "Chave NFe";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 9F);
            this.label11.Location = new Point(12, 206);
            this.label11.Margin = new Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new Size(122, 15);
            this.label11.TabIndex = 24;
            this.label11.Text = "Texto Complementar";
            // 
            // CmTextoComplementar
            // 
            this.CmTextoComplementar.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTextoComplementar.Location = new Point(138, 198);
            this.CmTextoComplementar.MaxLength = 5000;
            this.CmTextoComplementar.Multiline = true;
            this.CmTextoComplementar.Name = "CmTextoComplementar";
            this.CmTextoComplementar.ScrollBars = ScrollBars.Vertical;
            this.CmTextoComplementar.Size = new Size(818, 36);
            this.CmTextoComplementar.TabIndex = 25;
            this.CmTextoComplementar.TabStop = false;
            this.CmTextoComplementar.Leave += new System.EventHandler(this.CmTextoComplementar_Leave);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 9F);
            this.label6.Location = new Point(308, 84);
            this.label6.Margin = new Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new Size(66, 15);
            this.label6.TabIndex = 12;
            this.label6.Text = "C de Custo";
            // 
            // CmCCustos
            // 
            this.CmCCustos.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.CmCCustos.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.CmCCustos.BackColor = Color.FromArgb(255, 255, 192);
            this.CmCCustos.DropDownHeight = 300;
            this.CmCCustos.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmCCustos.DropDownWidth = 300;
            this.CmCCustos.FlatStyle = FlatStyle.Flat;
            this.CmCCustos.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmCCustos.FormattingEnabled = true;
            this.CmCCustos.IntegralHeight = false;
            this.CmCCustos.Location = new Point(443, 80);
            this.CmCCustos.Margin = new Padding(2, 3, 2, 3);
            this.CmCCustos.Name = "CmCCustos";
            this.CmCCustos.Size = new Size(208, 23);
            this.CmCCustos.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new Point(721, 84);
            this.label3.Name = "label3";
            this.label3.Size = new Size(66, 15);
            this.label3.TabIndex = 20;
            this.label3.Text = "Ent / Saída";
            // 
            // CmNumero
            // 
            this.CmNumero.CharacterCasing = CharacterCasing.Upper;
            this.CmNumero.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmNumero.Location = new Point(141, 81);
            this.CmNumero.MaxLength = 16;
            this.CmNumero.Name = "CmNumero";
            this.CmNumero.Size = new Size(70, 21);
            this.CmNumero.TabIndex = 5;
            this.CmNumero.TextAlign = HorizontalAlignment.Right;
            // 
            // CmSubserie
            // 
            this.CmSubserie.CharacterCasing = CharacterCasing.Upper;
            this.CmSubserie.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmSubserie.Location = new Point(141, 55);
            this.CmSubserie.MaxLength = 16;
            this.CmSubserie.Name = "CmSubserie";
            this.CmSubserie.Size = new Size(70, 21);
            this.CmSubserie.TabIndex = 3;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new Font("Microsoft Sans Serif", 9F);
            this.label16.Location = new Point(308, 58);
            this.label16.Margin = new Padding(2, 0, 2, 0);
            this.label16.Name = "label16";
            this.label16.Size = new Size(61, 15);
            this.label16.TabIndex = 10;
            this.label16.Text = "Operação";
            // 
            // CmOperacao
            // 
            this.CmOperacao.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.CmOperacao.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.CmOperacao.BackColor = Color.FromArgb(255, 255, 192);
            this.CmOperacao.DisplayMember = "None";
            this.CmOperacao.DropDownHeight = 300;
            this.CmOperacao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmOperacao.DropDownWidth = 300;
            this.CmOperacao.FlatStyle = FlatStyle.Flat;
            this.CmOperacao.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmOperacao.FormattingEnabled = true;
            this.CmOperacao.IntegralHeight = false;
            this.CmOperacao.Location = new Point(443, 54);
            this.CmOperacao.Margin = new Padding(2, 3, 2, 3);
            this.CmOperacao.Name = "CmOperacao";
            this.CmOperacao.Size = new Size(208, 23);
            this.CmOperacao.TabIndex = 11;
            this.CmOperacao.Leave += new System.EventHandler(this.CmOperacao_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new Font("Microsoft Sans Serif", 9F);
            this.label22.Location = new Point(12, 58);
            this.label22.Margin = new Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new Size(56, 15);
            this.label22.TabIndex = 2;
            this.label22.Text = "Subsérie";
            // 
            // CmSerie
            // 
            this.CmSerie.BackColor = Color.FromArgb(255, 255, 192);
            this.CmSerie.DisplayMember = "None";
            this.CmSerie.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmSerie.FlatStyle = FlatStyle.Flat;
            this.CmSerie.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmSerie.FormattingEnabled = true;
            this.CmSerie.Location = new Point(141, 26);
            this.CmSerie.Margin = new Padding(2, 3, 2, 3);
            this.CmSerie.Name = "CmSerie";
            this.CmSerie.Size = new Size(110, 23);
            this.CmSerie.TabIndex = 1;
            // 
            // CmEspecie
            // 
            this.CmEspecie.BackColor = Color.FromArgb(255, 255, 192);
            this.CmEspecie.DisplayMember = "None";
            this.CmEspecie.DropDownHeight = 300;
            this.CmEspecie.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmEspecie.FlatStyle = FlatStyle.Flat;
            this.CmEspecie.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmEspecie.FormattingEnabled = true;
            this.CmEspecie.IntegralHeight = false;
            this.CmEspecie.Location = new Point(141, 104);
            this.CmEspecie.Margin = new Padding(2, 3, 2, 3);
            this.CmEspecie.Name = "CmEspecie";
            this.CmEspecie.Size = new Size(110, 23);
            this.CmEspecie.TabIndex = 7;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new Font("Microsoft Sans Serif", 9F);
            this.label21.Location = new Point(12, 108);
            this.label21.Margin = new Padding(2, 0, 2, 0);
            this.label21.Name = "label21";
            this.label21.Size = new Size(51, 15);
            this.label21.TabIndex = 6;
            this.label21.Text = "Espécie";
            // 
            // CmTextoFisco
            // 
            this.CmTextoFisco.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTextoFisco.Location = new Point(138, 157);
            this.CmTextoFisco.MaxLength = 2000;
            this.CmTextoFisco.Multiline = true;
            this.CmTextoFisco.Name = "CmTextoFisco";
            this.CmTextoFisco.ScrollBars = ScrollBars.Vertical;
            this.CmTextoFisco.Size = new Size(818, 36);
            this.CmTextoFisco.TabIndex = 23;
            this.CmTextoFisco.Leave += new System.EventHandler(this.CmTextoFisco_Leave);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new Font("Microsoft Sans Serif", 9F);
            this.label30.Location = new Point(721, 30);
            this.label30.Name = "label30";
            this.label30.Size = new Size(55, 15);
            this.label30.TabIndex = 16;
            this.label30.Text = "Emissão";
            // 
            // CmDataEmissao
            // 
            this.CmDataEmissao.CustomFormat = "";
            this.CmDataEmissao.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmDataEmissao.Format = DateTimePickerFormat.Short;
            this.CmDataEmissao.Location = new Point(861, 27);
            this.CmDataEmissao.Name = "CmDataEmissao";
            this.CmDataEmissao.Size = new Size(95, 21);
            this.CmDataEmissao.TabIndex = 17;
            this.CmDataEmissao.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            this.CmDataEmissao.Leave += new System.EventHandler(this.cmEmissao_Leave);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Microsoft Sans Serif", 9F);
            this.label9.Location = new Point(12, 84);
            this.label9.Margin = new Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new Size(72, 15);
            this.label9.TabIndex = 4;
            this.label9.Text = "Numeração";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Microsoft Sans Serif", 9F);
            this.label15.Location = new Point(308, 30);
            this.label15.Margin = new Padding(2, 0, 2, 0);
            this.label15.Name = "label15";
            this.label15.Size = new Size(131, 15);
            this.label15.TabIndex = 8;
            this.label15.Text = "Vendedor / Comprador";
            // 
            // CmVendedores
            // 
            this.CmVendedores.BackColor = Color.FromArgb(255, 255, 192);
            this.CmVendedores.DropDownHeight = 300;
            this.CmVendedores.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmVendedores.DropDownWidth = 300;
            this.CmVendedores.FlatStyle = FlatStyle.Flat;
            this.CmVendedores.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmVendedores.FormattingEnabled = true;
            this.CmVendedores.IntegralHeight = false;
            this.CmVendedores.Location = new Point(443, 26);
            this.CmVendedores.Margin = new Padding(2, 3, 2, 3);
            this.CmVendedores.Name = "CmVendedores";
            this.CmVendedores.Size = new Size(208, 23);
            this.CmVendedores.TabIndex = 9;
            this.CmVendedores.Leave += new System.EventHandler(this.cmVendedor_Leave);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Microsoft Sans Serif", 9F);
            this.label14.Location = new Point(311, 108);
            this.label14.Margin = new Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new Size(57, 15);
            this.label14.TabIndex = 14;
            this.label14.Text = "Natureza";
            // 
            // CmNatureza
            // 
            this.CmNatureza.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.CmNatureza.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.CmNatureza.BackColor = Color.FromArgb(255, 255, 192);
            this.CmNatureza.DropDownHeight = 300;
            this.CmNatureza.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmNatureza.DropDownWidth = 300;
            this.CmNatureza.FlatStyle = FlatStyle.Flat;
            this.CmNatureza.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmNatureza.FormattingEnabled = true;
            this.CmNatureza.IntegralHeight = false;
            this.CmNatureza.Location = new Point(443, 104);
            this.CmNatureza.Margin = new Padding(2, 3, 2, 3);
            this.CmNatureza.Name = "CmNatureza";
            this.CmNatureza.Size = new Size(208, 23);
            this.CmNatureza.TabIndex = 15;
            this.CmNatureza.Leave += new System.EventHandler(this.cmNatureza_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new Point(12, 165);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(107, 15);
            this.label2.TabIndex = 22;
            this.label2.Text = "Texto para o Fisco";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.CmAlterarItem);
            this.tabPage1.Controls.Add(this.CmCFOPEditar);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.CmUnidade);
            this.tabPage1.Controls.Add(this.label44);
            this.tabPage1.Controls.Add(this.CmQuantidade);
            this.tabPage1.Controls.Add(this.CmNome);
            this.tabPage1.Controls.Add(this.label38);
            this.tabPage1.Controls.Add(this.CmCodigo);
            this.tabPage1.Controls.Add(this.CmCFOP);
            this.tabPage1.Controls.Add(this.label39);
            this.tabPage1.Controls.Add(this.label40);
            this.tabPage1.Controls.Add(this.CmValor);
            this.tabPage1.Controls.Add(this.label41);
            this.tabPage1.Controls.Add(this.CmVrUnitario);
            this.tabPage1.Controls.Add(this.label43);
            this.tabPage1.Controls.Add(this.CmItem);
            this.tabPage1.Controls.Add(this.CmItens);
            this.tabPage1.Location = new Point(4, 30);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(973, 384);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Itens";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // CmAlterarItem
            // 
            this.CmAlterarItem.BackColor = Color.Cornsilk;
            this.CmAlterarItem.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.CmAlterarItem.ImageAlign = ContentAlignment.MiddleRight;
            this.CmAlterarItem.Location = new Point(850, 15);
            this.CmAlterarItem.Margin = new Padding(2, 3, 2, 3);
            this.CmAlterarItem.Name = "CmAlterarItem";
            this.CmAlterarItem.Size = new Size(112, 48);
            this.CmAlterarItem.TabIndex = 56;
            this.CmAlterarItem.Text = "Alterar Item";
            this.CmAlterarItem.UseVisualStyleBackColor = false;
            this.CmAlterarItem.Click += new System.EventHandler(this.CmAlterarItem_Click);
            // 
            // CmCFOPEditar
            // 
            this.CmCFOPEditar.BackColor = Color.Cornsilk;
            this.CmCFOPEditar.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.CmCFOPEditar.ImageAlign = ContentAlignment.MiddleRight;
            this.CmCFOPEditar.Location = new Point(421, 69);
            this.CmCFOPEditar.Margin = new Padding(2, 3, 2, 3);
            this.CmCFOPEditar.Name = "CmCFOPEditar";
            this.CmCFOPEditar.Size = new Size(155, 23);
            this.CmCFOPEditar.TabIndex = 15;
            this.CmCFOPEditar.Text = "Alterar Todos";
            this.CmCFOPEditar.UseVisualStyleBackColor = false;
            this.CmCFOPEditar.Click += new System.EventHandler(this.CmCFOPEditar_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 9F);
            this.label5.Location = new Point(589, 15);
            this.label5.Margin = new Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(59, 15);
            this.label5.TabIndex = 5;
            this.label5.Text = "Un. Lanç.";
            // 
            // CmUnidade
            // 
            this.CmUnidade.BackColor = Color.Cornsilk;
            this.CmUnidade.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmUnidade.DropDownWidth = 600;
            this.CmUnidade.Enabled = false;
            this.CmUnidade.FlatStyle = FlatStyle.Popup;
            this.CmUnidade.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmUnidade.FormattingEnabled = true;
            this.CmUnidade.Location = new Point(660, 12);
            this.CmUnidade.Margin = new Padding(2, 3, 2, 3);
            this.CmUnidade.Name = "CmUnidade";
            this.CmUnidade.Size = new Size(100, 23);
            this.CmUnidade.TabIndex = 6;
            this.CmUnidade.TabStop = false;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new Font("Microsoft Sans Serif", 9F);
            this.label44.Location = new Point(94, 47);
            this.label44.Margin = new Padding(2, 0, 2, 0);
            this.label44.Name = "label44";
            this.label44.Size = new Size(66, 15);
            this.label44.TabIndex = 7;
            this.label44.Text = "Quant Mov";
            // 
            // CmQuantidade
            // 
            this.CmQuantidade.BackColor = Color.Cornsilk;
            this.CmQuantidade.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmQuantidade.Location = new Point(162, 43);
            this.CmQuantidade.MaxLength = 20;
            this.CmQuantidade.Name = "CmQuantidade";
            this.CmQuantidade.ReadOnly = true;
            this.CmQuantidade.Size = new Size(99, 21);
            this.CmQuantidade.TabIndex = 8;
            this.CmQuantidade.TabStop = false;
            this.CmQuantidade.TextAlign = HorizontalAlignment.Right;
            // 
            // CmNome
            // 
            this.CmNome.BackColor = Color.Cornsilk;
            this.CmNome.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmNome.Location = new Point(267, 17);
            this.CmNome.MaxLength = 60;
            this.CmNome.Name = "CmNome";
            this.CmNome.ReadOnly = true;
            this.CmNome.Size = new Size(309, 21);
            this.CmNome.TabIndex = 4;
            this.CmNome.TabStop = false;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new Font("Microsoft Sans Serif", 9F);
            this.label38.Location = new Point(94, 20);
            this.label38.Margin = new Padding(2, 0, 2, 0);
            this.label38.Name = "label38";
            this.label38.Size = new Size(67, 15);
            this.label38.TabIndex = 2;
            this.label38.Text = "Nosso Cód";
            // 
            // CmCodigo
            // 
            this.CmCodigo.BackColor = Color.Cornsilk;
            this.CmCodigo.CharacterCasing = CharacterCasing.Upper;
            this.CmCodigo.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmCodigo.Location = new Point(162, 17);
            this.CmCodigo.MaxLength = 25;
            this.CmCodigo.Name = "CmCodigo";
            this.CmCodigo.ReadOnly = true;
            this.CmCodigo.Size = new Size(99, 21);
            this.CmCodigo.TabIndex = 3;
            // 
            // CmCFOP
            // 
            this.CmCFOP.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.CmCFOP.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.CmCFOP.BackColor = Color.Cornsilk;
            this.CmCFOP.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmCFOP.DropDownWidth = 600;
            this.CmCFOP.FlatStyle = FlatStyle.Popup;
            this.CmCFOP.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmCFOP.FormattingEnabled = true;
            this.CmCFOP.Location = new Point(162, 69);
            this.CmCFOP.Margin = new Padding(2, 3, 2, 3);
            this.CmCFOP.Name = "CmCFOP";
            this.CmCFOP.Size = new Size(255, 23);
            this.CmCFOP.TabIndex = 14;
            this.CmCFOP.TabStop = false;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new Font("Microsoft Sans Serif", 9F);
            this.label39.Location = new Point(96, 73);
            this.label39.Margin = new Padding(2, 0, 2, 0);
            this.label39.Name = "label39";
            this.label39.Size = new Size(39, 15);
            this.label39.TabIndex = 13;
            this.label39.Text = "CFOP";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new Font("Microsoft Sans Serif", 9F);
            this.label40.Location = new Point(438, 47);
            this.label40.Margin = new Padding(2, 0, 2, 0);
            this.label40.Name = "label40";
            this.label40.Size = new Size(35, 15);
            this.label40.TabIndex = 11;
            this.label40.Text = "Valor";
            // 
            // CmValor
            // 
            this.CmValor.BackColor = Color.Cornsilk;
            this.CmValor.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmValor.Location = new Point(475, 43);
            this.CmValor.MaxLength = 20;
            this.CmValor.Name = "CmValor";
            this.CmValor.ReadOnly = true;
            this.CmValor.Size = new Size(101, 21);
            this.CmValor.TabIndex = 12;
            this.CmValor.TabStop = false;
            this.CmValor.TextAlign = HorizontalAlignment.Right;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new Font("Microsoft Sans Serif", 9F);
            this.label41.Location = new Point(267, 47);
            this.label41.Margin = new Padding(2, 0, 2, 0);
            this.label41.Name = "label41";
            this.label41.Size = new Size(39, 15);
            this.label41.TabIndex = 9;
            this.label41.Text = "Preço";
            // 
            // CmVrUnitario
            // 
            this.CmVrUnitario.BackColor = Color.Cornsilk;
            this.CmVrUnitario.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmVrUnitario.Location = new Point(308, 43);
            this.CmVrUnitario.MaxLength = 20;
            this.CmVrUnitario.Name = "CmVrUnitario";
            this.CmVrUnitario.ReadOnly = true;
            this.CmVrUnitario.Size = new Size(109, 21);
            this.CmVrUnitario.TabIndex = 10;
            this.CmVrUnitario.TabStop = false;
            this.CmVrUnitario.TextAlign = HorizontalAlignment.Right;
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Font = new Font("Microsoft Sans Serif", 9F);
            this.label43.Location = new Point(5, 18);
            this.label43.Margin = new Padding(2, 0, 2, 0);
            this.label43.Name = "label43";
            this.label43.Size = new Size(31, 15);
            this.label43.TabIndex = 0;
            this.label43.Text = "Item";
            // 
            // CmItem
            // 
            this.CmItem.BackColor = Color.Cornsilk;
            this.CmItem.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmItem.Location = new Point(38, 15);
            this.CmItem.MaxLength = 12;
            this.CmItem.Name = "CmItem";
            this.CmItem.Size = new Size(40, 21);
            this.CmItem.TabIndex = 1;
            this.CmItem.TextAlign = HorizontalAlignment.Right;
            this.CmItem.Leave += new System.EventHandler(this.CmItem_Leave);
            // 
            // CmItens
            // 
            this.CmItens.AllowUserToAddRows = false;
            this.CmItens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = Color.FromArgb(192, 255, 192);
            this.CmItens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.CmItens.BackgroundColor = SystemColors.ButtonFace;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.CmItens.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.CmItens.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Window;
            dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
            this.CmItens.DefaultCellStyle = dataGridViewCellStyle3;
            this.CmItens.Location = new Point(3, 111);
            this.CmItens.Name = "CmItens";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.BackColor = SystemColors.Control;
            dataGridViewCellStyle4.Font = new Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle4.Format = "N0";
            dataGridViewCellStyle4.NullValue = null;
            dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
            this.CmItens.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.CmItens.RowHeadersVisible = false;
            this.CmItens.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmItens.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmItens.Size = new Size(966, 267);
            this.CmItens.StandardTab = true;
            this.CmItens.TabIndex = 16;
            this.CmItens.TabStop = false;
            this.CmItens.DoubleClick += new System.EventHandler(this.CmItens_DoubleClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.CmTranspTipo);
            this.tabPage2.Controls.Add(this.label26);
            this.tabPage2.Controls.Add(this.CmTranspVia);
            this.tabPage2.Controls.Add(this.CmPesoBruto);
            this.tabPage2.Controls.Add(this.label27);
            this.tabPage2.Controls.Add(this.CmPesoLiquido);
            this.tabPage2.Controls.Add(this.label25);
            this.tabPage2.Controls.Add(this.CmTranspNumeracaoVolume);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.CmTranspMarcaVolume);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.CmTranspNumeroVolumes);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.CmTranspEspecieVolumes);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.CmTranspMunicipio);
            this.tabPage2.Controls.Add(this.CmTranspEndereco);
            this.tabPage2.Controls.Add(this.CmTranspPlaca);
            this.tabPage2.Controls.Add(this.CmTranspNome);
            this.tabPage2.Controls.Add(this.CmTransportadora);
            this.tabPage2.Controls.Add(this.CmTranspEstado);
            this.tabPage2.Controls.Add(this.CmTranspInscricao);
            this.tabPage2.Controls.Add(this.CmTranspCNPJ);
            this.tabPage2.Controls.Add(this.CmTranspDataEntrega);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label28);
            this.tabPage2.Controls.Add(this.label29);
            this.tabPage2.Controls.Add(this.label31);
            this.tabPage2.Controls.Add(this.label32);
            this.tabPage2.Controls.Add(this.label33);
            this.tabPage2.Controls.Add(this.label34);
            this.tabPage2.Controls.Add(this.label35);
            this.tabPage2.Controls.Add(this.label36);
            this.tabPage2.Location = new Point(4, 30);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(973, 384);
            this.tabPage2.TabIndex = 2;
            this.tabPage2.Text = "Transportadora";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // CmTranspTipo
            // 
            this.CmTranspTipo.BackColor = Color.FromArgb(255, 255, 192);
            this.CmTranspTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmTranspTipo.FlatStyle = FlatStyle.Flat;
            this.CmTranspTipo.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspTipo.FormattingEnabled = true;
            this.CmTranspTipo.Location = new Point(653, 69);
            this.CmTranspTipo.Margin = new Padding(2, 3, 2, 3);
            this.CmTranspTipo.Name = "CmTranspTipo";
            this.CmTranspTipo.Size = new Size(112, 23);
            this.CmTranspTipo.TabIndex = 23;
            this.CmTranspTipo.TabStop = false;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new Font("Microsoft Sans Serif", 9F);
            this.label26.Location = new Point(532, 279);
            this.label26.Margin = new Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new Size(119, 15);
            this.label26.TabIndex = 34;
            this.label26.Text = "Espécie de Volumes";
            // 
            // CmTranspVia
            // 
            this.CmTranspVia.BackColor = Color.FromArgb(255, 255, 192);
            this.CmTranspVia.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmTranspVia.FlatStyle = FlatStyle.Flat;
            this.CmTranspVia.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspVia.FormattingEnabled = true;
            this.CmTranspVia.Location = new Point(653, 40);
            this.CmTranspVia.Margin = new Padding(2, 3, 2, 3);
            this.CmTranspVia.Name = "CmTranspVia";
            this.CmTranspVia.Size = new Size(112, 23);
            this.CmTranspVia.TabIndex = 21;
            this.CmTranspVia.TabStop = false;
            // 
            // CmPesoBruto
            // 
            this.CmPesoBruto.CharacterCasing = CharacterCasing.Upper;
            this.CmPesoBruto.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmPesoBruto.Location = new Point(653, 158);
            this.CmPesoBruto.MaxLength = 16;
            this.CmPesoBruto.Name = "CmPesoBruto";
            this.CmPesoBruto.Size = new Size(112, 21);
            this.CmPesoBruto.TabIndex = 27;
            this.CmPesoBruto.TextAlign = HorizontalAlignment.Right;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new Font("Microsoft Sans Serif", 9F);
            this.label27.Location = new Point(532, 250);
            this.label27.Margin = new Padding(2, 0, 2, 0);
            this.label27.Name = "label27";
            this.label27.Size = new Size(120, 15);
            this.label27.TabIndex = 32;
            this.label27.Text = "Número de Volumes";
            // 
            // CmPesoLiquido
            // 
            this.CmPesoLiquido.CharacterCasing = CharacterCasing.Upper;
            this.CmPesoLiquido.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmPesoLiquido.Location = new Point(653, 128);
            this.CmPesoLiquido.MaxLength = 16;
            this.CmPesoLiquido.Name = "CmPesoLiquido";
            this.CmPesoLiquido.Size = new Size(112, 21);
            this.CmPesoLiquido.TabIndex = 25;
            this.CmPesoLiquido.TextAlign = HorizontalAlignment.Right;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new Font("Microsoft Sans Serif", 9F);
            this.label25.Location = new Point(529, 73);
            this.label25.Margin = new Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new Size(79, 15);
            this.label25.TabIndex = 22;
            this.label25.Text = "Tipo de Frete";
            // 
            // CmTranspNumeracaoVolume
            // 
            this.CmTranspNumeracaoVolume.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspNumeracaoVolume.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspNumeracaoVolume.Location = new Point(653, 218);
            this.CmTranspNumeracaoVolume.MaxLength = 16;
            this.CmTranspNumeracaoVolume.Name = "CmTranspNumeracaoVolume";
            this.CmTranspNumeracaoVolume.Size = new Size(112, 21);
            this.CmTranspNumeracaoVolume.TabIndex = 31;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 9F);
            this.label7.Location = new Point(529, 44);
            this.label7.Margin = new Padding(2, 0, 2, 0);
            this.label7.Name = "label7";
            this.label7.Size = new Size(103, 15);
            this.label7.TabIndex = 20;
            this.label7.Text = "Via de Transporte";
            // 
            // CmTranspMarcaVolume
            // 
            this.CmTranspMarcaVolume.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspMarcaVolume.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspMarcaVolume.Location = new Point(653, 189);
            this.CmTranspMarcaVolume.MaxLength = 16;
            this.CmTranspMarcaVolume.Name = "CmTranspMarcaVolume";
            this.CmTranspMarcaVolume.Size = new Size(112, 21);
            this.CmTranspMarcaVolume.TabIndex = 29;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Microsoft Sans Serif", 9F);
            this.label13.Location = new Point(532, 161);
            this.label13.Margin = new Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.label13.Size = new Size(70, 15);
            this.label13.TabIndex = 26;
            this.label13.Text = "Peso  Bruto";
            // 
            // CmTranspNumeroVolumes
            // 
            this.CmTranspNumeroVolumes.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspNumeroVolumes.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspNumeroVolumes.Location = new Point(653, 247);
            this.CmTranspNumeroVolumes.MaxLength = 16;
            this.CmTranspNumeroVolumes.Name = "CmTranspNumeroVolumes";
            this.CmTranspNumeroVolumes.Size = new Size(112, 21);
            this.CmTranspNumeroVolumes.TabIndex = 33;
            this.CmTranspNumeroVolumes.TextAlign = HorizontalAlignment.Right;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Microsoft Sans Serif", 9F);
            this.label17.Location = new Point(532, 131);
            this.label17.Margin = new Padding(2, 0, 2, 0);
            this.label17.Name = "label17";
            this.label17.Size = new Size(79, 15);
            this.label17.TabIndex = 24;
            this.label17.Text = "Peso Líquido";
            // 
            // CmTranspEspecieVolumes
            // 
            this.CmTranspEspecieVolumes.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspEspecieVolumes.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspEspecieVolumes.Location = new Point(653, 276);
            this.CmTranspEspecieVolumes.MaxLength = 16;
            this.CmTranspEspecieVolumes.Name = "CmTranspEspecieVolumes";
            this.CmTranspEspecieVolumes.Size = new Size(112, 21);
            this.CmTranspEspecieVolumes.TabIndex = 35;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Microsoft Sans Serif", 9F);
            this.label18.Location = new Point(532, 221);
            this.label18.Margin = new Padding(2, 0, 2, 0);
            this.label18.Name = "label18";
            this.label18.Size = new Size(117, 15);
            this.label18.TabIndex = 30;
            this.label18.Text = "Numeração Volume";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new Font("Microsoft Sans Serif", 9F);
            this.label19.Location = new Point(532, 192);
            this.label19.Margin = new Padding(2, 0, 2, 0);
            this.label19.Name = "label19";
            this.label19.Size = new Size(104, 15);
            this.label19.TabIndex = 28;
            this.label19.Text = "Marca do Volume";
            // 
            // CmTranspMunicipio
            // 
            this.CmTranspMunicipio.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspMunicipio.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspMunicipio.Location = new Point(307, 128);
            this.CmTranspMunicipio.MaxLength = 16;
            this.CmTranspMunicipio.Name = "CmTranspMunicipio";
            this.CmTranspMunicipio.Size = new Size(192, 21);
            this.CmTranspMunicipio.TabIndex = 9;
            this.CmTranspMunicipio.KeyDown += new KeyEventHandler(this.CmTranspMunicipio_KeyDown);
            this.CmTranspMunicipio.Leave += new System.EventHandler(this.CmTranspMunicipio_Leave);
            // 
            // CmTranspEndereco
            // 
            this.CmTranspEndereco.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspEndereco.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspEndereco.Location = new Point(307, 99);
            this.CmTranspEndereco.MaxLength = 60;
            this.CmTranspEndereco.Name = "CmTranspEndereco";
            this.CmTranspEndereco.Size = new Size(458, 21);
            this.CmTranspEndereco.TabIndex = 7;
            // 
            // CmTranspPlaca
            // 
            this.CmTranspPlaca.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspPlaca.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspPlaca.Location = new Point(307, 70);
            this.CmTranspPlaca.MaxLength = 10;
            this.CmTranspPlaca.Name = "CmTranspPlaca";
            this.CmTranspPlaca.Size = new Size(76, 21);
            this.CmTranspPlaca.TabIndex = 5;
            // 
            // CmTranspNome
            // 
            this.CmTranspNome.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspNome.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspNome.Location = new Point(307, 41);
            this.CmTranspNome.MaxLength = 16;
            this.CmTranspNome.Name = "CmTranspNome";
            this.CmTranspNome.Size = new Size(192, 21);
            this.CmTranspNome.TabIndex = 3;
            // 
            // CmTransportadora
            // 
            this.CmTransportadora.CharacterCasing = CharacterCasing.Upper;
            this.CmTransportadora.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTransportadora.Location = new Point(112, 41);
            this.CmTransportadora.MaxLength = 16;
            this.CmTransportadora.Name = "CmTransportadora";
            this.CmTransportadora.Size = new Size(44, 21);
            this.CmTransportadora.TabIndex = 1;
            this.CmTransportadora.KeyDown += new KeyEventHandler(this.CmTransportadora_KeyDown);
            this.CmTransportadora.Leave += new System.EventHandler(this.CmTransportadora_Leave);
            // 
            // CmTranspEstado
            // 
            this.CmTranspEstado.BackColor = Color.FromArgb(255, 255, 192);
            this.CmTranspEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmTranspEstado.FlatStyle = FlatStyle.Flat;
            this.CmTranspEstado.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspEstado.FormattingEnabled = true;
            this.CmTranspEstado.Location = new Point(307, 157);
            this.CmTranspEstado.Margin = new Padding(2, 3, 2, 3);
            this.CmTranspEstado.Name = "CmTranspEstado";
            this.CmTranspEstado.Size = new Size(112, 23);
            this.CmTranspEstado.TabIndex = 11;
            this.CmTranspEstado.TabStop = false;
            // 
            // CmTranspInscricao
            // 
            this.CmTranspInscricao.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspInscricao.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspInscricao.Location = new Point(307, 247);
            this.CmTranspInscricao.MaxLength = 16;
            this.CmTranspInscricao.Name = "CmTranspInscricao";
            this.CmTranspInscricao.Size = new Size(95, 21);
            this.CmTranspInscricao.TabIndex = 17;
            // 
            // CmTranspCNPJ
            // 
            this.CmTranspCNPJ.CharacterCasing = CharacterCasing.Upper;
            this.CmTranspCNPJ.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspCNPJ.Location = new Point(307, 218);
            this.CmTranspCNPJ.MaxLength = 16;
            this.CmTranspCNPJ.Name = "CmTranspCNPJ";
            this.CmTranspCNPJ.Size = new Size(95, 21);
            this.CmTranspCNPJ.TabIndex = 15;
            // 
            // CmTranspDataEntrega
            // 
            this.CmTranspDataEntrega.CustomFormat = "";
            this.CmTranspDataEntrega.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTranspDataEntrega.Format = DateTimePickerFormat.Short;
            this.CmTranspDataEntrega.Location = new Point(307, 276);
            this.CmTranspDataEntrega.Name = "CmTranspDataEntrega";
            this.CmTranspDataEntrega.Size = new Size(95, 21);
            this.CmTranspDataEntrega.TabIndex = 19;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new Font("Microsoft Sans Serif", 9F);
            this.label20.Location = new Point(186, 279);
            this.label20.Margin = new Padding(2, 0, 2, 0);
            this.label20.Name = "label20";
            this.label20.Size = new Size(117, 15);
            this.label20.TabIndex = 18;
            this.label20.Text = "Previsão de Entrega";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new Font("Microsoft Sans Serif", 9F);
            this.label28.Location = new Point(186, 250);
            this.label28.Margin = new Padding(2, 0, 2, 0);
            this.label28.Name = "label28";
            this.label28.Size = new Size(56, 15);
            this.label28.TabIndex = 16;
            this.label28.Text = "Inscrição";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new Font("Microsoft Sans Serif", 9F);
            this.label29.Location = new Point(186, 221);
            this.label29.Margin = new Padding(2, 0, 2, 0);
            this.label29.Name = "label29";
            this.label29.Size = new Size(38, 15);
            this.label29.TabIndex = 14;
            this.label29.Text = "CNPJ";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new Font("Microsoft Sans Serif", 9F);
            this.label31.Location = new Point(186, 161);
            this.label31.Margin = new Padding(2, 0, 2, 0);
            this.label31.Name = "label31";
            this.label31.Size = new Size(45, 15);
            this.label31.TabIndex = 10;
            this.label31.Text = "Estado";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new Font("Microsoft Sans Serif", 9F);
            this.label32.Location = new Point(186, 131);
            this.label32.Margin = new Padding(2, 0, 2, 0);
            this.label32.Name = "label32";
            this.label32.Size = new Size(61, 15);
            this.label32.TabIndex = 8;
            this.label32.Text = "Município";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new Font("Microsoft Sans Serif", 9F);
            this.label33.Location = new Point(186, 102);
            this.label33.Margin = new Padding(2, 0, 2, 0);
            this.label33.Name = "label33";
            this.label33.Size = new Size(60, 15);
            this.label33.TabIndex = 6;
            this.label33.Text = "Endereço";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new Font("Microsoft Sans Serif", 9F);
            this.label34.Location = new Point(186, 73);
            this.label34.Margin = new Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new Size(38, 15);
            this.label34.TabIndex = 4;
            this.label34.Text = "Placa";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new Font("Microsoft Sans Serif", 9F);
            this.label35.Location = new Point(186, 44);
            this.label35.Margin = new Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new Size(41, 15);
            this.label35.TabIndex = 2;
            this.label35.Text = "Nome";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new Font("Microsoft Sans Serif", 9F);
            this.label36.Location = new Point(16, 44);
            this.label36.Margin = new Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new Size(91, 15);
            this.label36.TabIndex = 0;
            this.label36.Text = "Transportadora";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.CbRota);
            this.tabPage3.Controls.Add(this.label54);
            this.tabPage3.Controls.Add(this.TbEntregaHorarioEntrega);
            this.tabPage3.Controls.Add(this.label42);
            this.tabPage3.Controls.Add(this.TbEntregaPontoReferencia);
            this.tabPage3.Controls.Add(this.label90);
            this.tabPage3.Controls.Add(this.TbEntregaDistrito);
            this.tabPage3.Controls.Add(this.label88);
            this.tabPage3.Controls.Add(this.TbEntregaEstado);
            this.tabPage3.Controls.Add(this.TbEntregaCEP);
            this.tabPage3.Controls.Add(this.label78);
            this.tabPage3.Controls.Add(this.label79);
            this.tabPage3.Controls.Add(this.TbEntregaComplemento);
            this.tabPage3.Controls.Add(this.TbEntregaCodMunicipio);
            this.tabPage3.Controls.Add(this.TbEntregaCidade);
            this.tabPage3.Controls.Add(this.TbEntregaBairro);
            this.tabPage3.Controls.Add(this.TbEntregaLogradouro);
            this.tabPage3.Controls.Add(this.TbEntregaNumero);
            this.tabPage3.Controls.Add(this.label80);
            this.tabPage3.Controls.Add(this.label81);
            this.tabPage3.Controls.Add(this.label82);
            this.tabPage3.Controls.Add(this.label83);
            this.tabPage3.Controls.Add(this.label84);
            this.tabPage3.Location = new Point(4, 30);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(973, 384);
            this.tabPage3.TabIndex = 4;
            this.tabPage3.Text = "Endereço Entrega";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // CbRota
            // 
            this.CbRota.BackColor = Color.FromArgb(255, 255, 192);
            this.CbRota.DisplayMember = "None";
            this.CbRota.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CbRota.FlatStyle = FlatStyle.Flat;
            this.CbRota.Font = new Font("Microsoft Sans Serif", 9F);
            this.CbRota.FormattingEnabled = true;
            this.CbRota.Location = new Point(151, 241);
            this.CbRota.Margin = new Padding(2, 3, 2, 3);
            this.CbRota.Name = "CbRota";
            this.CbRota.Size = new Size(477, 23);
            this.CbRota.TabIndex = 45;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.BackColor = SystemColors.Control;
            this.label54.Font = new Font("Microsoft Sans Serif", 9F);
            this.label54.Location = new Point(97, 245);
            this.label54.Name = "label54";
            this.label54.Size = new Size(33, 15);
            this.label54.TabIndex = 44;
            this.label54.Text = "Rota";
            // 
            // TbEntregaHorarioEntrega
            // 
            this.TbEntregaHorarioEntrega.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaHorarioEntrega.Location = new Point(151, 204);
            this.TbEntregaHorarioEntrega.MaxLength = 60;
            this.TbEntregaHorarioEntrega.Name = "TbEntregaHorarioEntrega";
            this.TbEntregaHorarioEntrega.Size = new Size(477, 21);
            this.TbEntregaHorarioEntrega.TabIndex = 43;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new Font("Microsoft Sans Serif", 9F);
            this.label42.Location = new Point(19, 207);
            this.label42.Name = "label42";
            this.label42.Size = new Size(111, 15);
            this.label42.TabIndex = 42;
            this.label42.Text = "Horário de Entrega";
            // 
            // TbEntregaPontoReferencia
            // 
            this.TbEntregaPontoReferencia.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaPontoReferencia.Location = new Point(151, 183);
            this.TbEntregaPontoReferencia.MaxLength = 60;
            this.TbEntregaPontoReferencia.Name = "TbEntregaPontoReferencia";
            this.TbEntregaPontoReferencia.Size = new Size(477, 21);
            this.TbEntregaPontoReferencia.TabIndex = 41;
            // 
            // label90
            // 
            this.label90.AutoSize = true;
            this.label90.Font = new Font("Microsoft Sans Serif", 9F);
            this.label90.Location = new Point(11, 186);
            this.label90.Name = "label90";
            this.label90.Size = new Size(119, 15);
            this.label90.TabIndex = 40;
            this.label90.Text = "Ponto de Referência";
            // 
            // TbEntregaDistrito
            // 
            this.TbEntregaDistrito.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaDistrito.Location = new Point(151, 162);
            this.TbEntregaDistrito.MaxLength = 60;
            this.TbEntregaDistrito.Name = "TbEntregaDistrito";
            this.TbEntregaDistrito.Size = new Size(477, 21);
            this.TbEntregaDistrito.TabIndex = 39;
            // 
            // label88
            // 
            this.label88.AutoSize = true;
            this.label88.Font = new Font("Microsoft Sans Serif", 9F);
            this.label88.Location = new Point(85, 165);
            this.label88.Margin = new Padding(2, 0, 2, 0);
            this.label88.Name = "label88";
            this.label88.Size = new Size(45, 15);
            this.label88.TabIndex = 38;
            this.label88.Text = "Distrito";
            // 
            // TbEntregaEstado
            // 
            this.TbEntregaEstado.BackColor = Color.FromArgb(255, 255, 192);
            this.TbEntregaEstado.DisplayMember = "None";
            this.TbEntregaEstado.DropDownStyle = ComboBoxStyle.DropDownList;
            this.TbEntregaEstado.FlatStyle = FlatStyle.Flat;
            this.TbEntregaEstado.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaEstado.FormattingEnabled = true;
            this.TbEntregaEstado.Location = new Point(576, 130);
            this.TbEntregaEstado.Margin = new Padding(2, 3, 2, 3);
            this.TbEntregaEstado.Name = "TbEntregaEstado";
            this.TbEntregaEstado.Size = new Size(52, 23);
            this.TbEntregaEstado.TabIndex = 37;
            // 
            // TbEntregaCEP
            // 
            this.TbEntregaCEP.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaCEP.Location = new Point(151, 47);
            this.TbEntregaCEP.MaxLength = 8;
            this.TbEntregaCEP.Name = "TbEntregaCEP";
            this.TbEntregaCEP.Size = new Size(69, 21);
            this.TbEntregaCEP.TabIndex = 24;
            this.TbEntregaCEP.KeyDown += new KeyEventHandler(this.TbEntregaCEP_KeyDown);
            this.TbEntregaCEP.Leave += new System.EventHandler(this.TbEntregaCEP_Leave);
            // 
            // label78
            // 
            this.label78.AutoSize = true;
            this.label78.Font = new Font("Microsoft Sans Serif", 9F);
            this.label78.Location = new Point(99, 50);
            this.label78.Name = "label78";
            this.label78.Size = new Size(31, 15);
            this.label78.TabIndex = 23;
            this.label78.Text = "CEP";
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Font = new Font("Microsoft Sans Serif", 9F);
            this.label79.Location = new Point(525, 134);
            this.label79.Name = "label79";
            this.label79.Size = new Size(45, 15);
            this.label79.TabIndex = 36;
            this.label79.Text = "Estado";
            // 
            // TbEntregaComplemento
            // 
            this.TbEntregaComplemento.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaComplemento.Location = new Point(151, 89);
            this.TbEntregaComplemento.MaxLength = 60;
            this.TbEntregaComplemento.Name = "TbEntregaComplemento";
            this.TbEntregaComplemento.Size = new Size(351, 21);
            this.TbEntregaComplemento.TabIndex = 30;
            // 
            // TbEntregaCodMunicipio
            // 
            this.TbEntregaCodMunicipio.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaCodMunicipio.Location = new Point(151, 131);
            this.TbEntregaCodMunicipio.MaxLength = 7;
            this.TbEntregaCodMunicipio.Name = "TbEntregaCodMunicipio";
            this.TbEntregaCodMunicipio.Size = new Size(93, 21);
            this.TbEntregaCodMunicipio.TabIndex = 34;
            this.TbEntregaCodMunicipio.KeyDown += new KeyEventHandler(this.TbEntregaCodMunicipio_KeyDown);
            this.TbEntregaCodMunicipio.Leave += new System.EventHandler(this.TbEntregaCodMunicipio_Leave);
            // 
            // TbEntregaCidade
            // 
            this.TbEntregaCidade.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaCidade.Location = new Point(250, 131);
            this.TbEntregaCidade.MaxLength = 35;
            this.TbEntregaCidade.Name = "TbEntregaCidade";
            this.TbEntregaCidade.Size = new Size(252, 21);
            this.TbEntregaCidade.TabIndex = 35;
            this.TbEntregaCidade.TabStop = false;
            // 
            // TbEntregaBairro
            // 
            this.TbEntregaBairro.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaBairro.Location = new Point(151, 110);
            this.TbEntregaBairro.MaxLength = 35;
            this.TbEntregaBairro.Name = "TbEntregaBairro";
            this.TbEntregaBairro.Size = new Size(351, 21);
            this.TbEntregaBairro.TabIndex = 32;
            // 
            // TbEntregaLogradouro
            // 
            this.TbEntregaLogradouro.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaLogradouro.Location = new Point(151, 68);
            this.TbEntregaLogradouro.MaxLength = 60;
            this.TbEntregaLogradouro.Name = "TbEntregaLogradouro";
            this.TbEntregaLogradouro.Size = new Size(351, 21);
            this.TbEntregaLogradouro.TabIndex = 26;
            // 
            // TbEntregaNumero
            // 
            this.TbEntregaNumero.Font = new Font("Microsoft Sans Serif", 9F);
            this.TbEntregaNumero.Location = new Point(576, 68);
            this.TbEntregaNumero.MaxLength = 5;
            this.TbEntregaNumero.Name = "TbEntregaNumero";
            this.TbEntregaNumero.Size = new Size(52, 21);
            this.TbEntregaNumero.TabIndex = 28;
            this.TbEntregaNumero.TextAlign = HorizontalAlignment.Right;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Font = new Font("Microsoft Sans Serif", 9F);
            this.label80.Location = new Point(525, 71);
            this.label80.Name = "label80";
            this.label80.Size = new Size(52, 15);
            this.label80.TabIndex = 27;
            this.label80.Text = "Número";
            // 
            // label81
            // 
            this.label81.AutoSize = true;
            this.label81.Font = new Font("Microsoft Sans Serif", 9F);
            this.label81.Location = new Point(45, 92);
            this.label81.Name = "label81";
            this.label81.Size = new Size(85, 15);
            this.label81.TabIndex = 29;
            this.label81.Text = "Complemento";
            // 
            // label82
            // 
            this.label82.AutoSize = true;
            this.label82.Font = new Font("Microsoft Sans Serif", 9F);
            this.label82.Location = new Point(69, 134);
            this.label82.Name = "label82";
            this.label82.Size = new Size(61, 15);
            this.label82.TabIndex = 33;
            this.label82.Text = "Município";
            // 
            // label83
            // 
            this.label83.AutoSize = true;
            this.label83.Font = new Font("Microsoft Sans Serif", 9F);
            this.label83.Location = new Point(90, 113);
            this.label83.Name = "label83";
            this.label83.Size = new Size(40, 15);
            this.label83.TabIndex = 31;
            this.label83.Text = "Bairro";
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Font = new Font("Microsoft Sans Serif", 9F);
            this.label84.Location = new Point(59, 71);
            this.label84.Name = "label84";
            this.label84.Size = new Size(71, 15);
            this.label84.TabIndex = 25;
            this.label84.Text = "Logradouro";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new Point(354, 98);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(99, 15);
            this.label4.TabIndex = 18;
            this.label4.Text = "Tipo de Emissão";
            // 
            // CmTipoEmissao
            // 
            this.CmTipoEmissao.BackColor = Color.FromArgb(255, 255, 192);
            this.CmTipoEmissao.DisplayMember = "None";
            this.CmTipoEmissao.DropDownHeight = 300;
            this.CmTipoEmissao.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmTipoEmissao.Enabled = false;
            this.CmTipoEmissao.FlatStyle = FlatStyle.Flat;
            this.CmTipoEmissao.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTipoEmissao.FormattingEnabled = true;
            this.CmTipoEmissao.IntegralHeight = false;
            this.CmTipoEmissao.Location = new Point(455, 93);
            this.CmTipoEmissao.Margin = new Padding(2, 3, 2, 3);
            this.CmTipoEmissao.Name = "CmTipoEmissao";
            this.CmTipoEmissao.Size = new Size(208, 23);
            this.CmTipoEmissao.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 9F);
            this.label10.Location = new Point(354, 62);
            this.label10.Margin = new Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new Size(77, 15);
            this.label10.TabIndex = 16;
            this.label10.Text = "Tipo da Nota";
            // 
            // CmTipoNota
            // 
            this.CmTipoNota.BackColor = Color.FromArgb(255, 255, 192);
            this.CmTipoNota.DisplayMember = "None";
            this.CmTipoNota.DropDownHeight = 300;
            this.CmTipoNota.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmTipoNota.Enabled = false;
            this.CmTipoNota.FlatStyle = FlatStyle.Flat;
            this.CmTipoNota.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTipoNota.FormattingEnabled = true;
            this.CmTipoNota.IntegralHeight = false;
            this.CmTipoNota.Location = new Point(455, 54);
            this.CmTipoNota.Margin = new Padding(2, 3, 2, 3);
            this.CmTipoNota.Name = "CmTipoNota";
            this.CmTipoNota.Size = new Size(208, 23);
            this.CmTipoNota.TabIndex = 17;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 9F);
            this.label8.Location = new Point(11, 51);
            this.label8.Margin = new Padding(2, 0, 2, 0);
            this.label8.Name = "label8";
            this.label8.Size = new Size(33, 15);
            this.label8.TabIndex = 2;
            this.label8.Text = "Filial";
            // 
            // cmSit
            // 
            this.cmSit.AutoSize = true;
            this.cmSit.Font = new Font("Microsoft Sans Serif", 9F);
            this.cmSit.Location = new Point(11, 101);
            this.cmSit.Margin = new Padding(2, 0, 2, 0);
            this.cmSit.Name = "cmSit";
            this.cmSit.Size = new Size(55, 15);
            this.cmSit.TabIndex = 6;
            this.cmSit.Text = "Situação";
            this.cmSit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // BtSair
            // 
            this.BtSair.BackColor = SystemColors.ControlLightLight;
            this.BtSair.FlatStyle = FlatStyle.Flat;
            this.BtSair.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtSair.Image = global::TortaVio.Properties.Resources.Sair;
            this.BtSair.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtSair.Location = new Point(1017, 495);
            this.BtSair.Margin = new Padding(2, 3, 2, 3);
            this.BtSair.Name = "BtSair";
            this.BtSair.Size = new Size(156, 65);
            this.BtSair.TabIndex = 23;
            this.BtSair.Text = "&Sair";
            this.BtSair.TextAlign = ContentAlignment.MiddleRight;
            this.BtSair.UseVisualStyleBackColor = false;
            this.BtSair.Click += new System.EventHandler(this.BtSair_Click);
            // 
            // CmFatoCaption
            // 
            this.CmFatoCaption.AutoSize = true;
            this.CmFatoCaption.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmFatoCaption.Location = new Point(11, 76);
            this.CmFatoCaption.Margin = new Padding(2, 0, 2, 0);
            this.CmFatoCaption.Name = "CmFatoCaption";
            this.CmFatoCaption.Size = new Size(31, 15);
            this.CmFatoCaption.TabIndex = 4;
            this.CmFatoCaption.Text = "Fato";
            this.CmFatoCaption.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // BtAcertarNota
            // 
            this.BtAcertarNota.BackColor = SystemColors.ControlLightLight;
            this.BtAcertarNota.FlatStyle = FlatStyle.Flat;
            this.BtAcertarNota.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtAcertarNota.Image = global::TortaVio.Properties.Resources.Gravar;
            this.BtAcertarNota.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtAcertarNota.Location = new Point(1017, 426);
            this.BtAcertarNota.Margin = new Padding(2, 3, 2, 3);
            this.BtAcertarNota.Name = "BtAcertarNota";
            this.BtAcertarNota.Size = new Size(156, 65);
            this.BtAcertarNota.TabIndex = 22;
            this.BtAcertarNota.Text = "&Gravar \r\nAcertos";
            this.BtAcertarNota.TextAlign = ContentAlignment.MiddleRight;
            this.BtAcertarNota.UseVisualStyleBackColor = false;
            this.BtAcertarNota.Click += new System.EventHandler(this.CmAcertarNota_Click);
            // 
            // CmFilial
            // 
            this.CmFilial.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmFilial.Location = new Point(82, 48);
            this.CmFilial.MaxLength = 256;
            this.CmFilial.Name = "CmFilial";
            this.CmFilial.ReadOnly = true;
            this.CmFilial.Size = new Size(183, 21);
            this.CmFilial.TabIndex = 3;
            this.CmFilial.TabStop = false;
            // 
            // CmId
            // 
            this.CmId.CharacterCasing = CharacterCasing.Upper;
            this.CmId.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmId.Location = new Point(82, 23);
            this.CmId.MaxLength = 6;
            this.CmId.Name = "CmId";
            this.CmId.Size = new Size(77, 21);
            this.CmId.TabIndex = 1;
            this.CmId.TextAlign = HorizontalAlignment.Right;
            this.CmId.KeyDown += new KeyEventHandler(this.CmId_KeyDown);
            this.CmId.Leave += new System.EventHandler(this.CmNota_Leave);
            // 
            // CmFato
            // 
            this.CmFato.CharacterCasing = CharacterCasing.Upper;
            this.CmFato.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmFato.Location = new Point(82, 73);
            this.CmFato.MaxLength = 256;
            this.CmFato.Name = "CmFato";
            this.CmFato.ReadOnly = true;
            this.CmFato.Size = new Size(183, 21);
            this.CmFato.TabIndex = 5;
            this.CmFato.TabStop = false;
            // 
            // CmSituacao
            // 
            this.CmSituacao.CharacterCasing = CharacterCasing.Upper;
            this.CmSituacao.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmSituacao.Location = new Point(82, 98);
            this.CmSituacao.MaxLength = 16;
            this.CmSituacao.Name = "CmSituacao";
            this.CmSituacao.ReadOnly = true;
            this.CmSituacao.Size = new Size(183, 21);
            this.CmSituacao.TabIndex = 7;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new Font("Microsoft Sans Serif", 9F);
            this.label23.Location = new Point(11, 26);
            this.label23.Margin = new Padding(2, 0, 2, 0);
            this.label23.Name = "label23";
            this.label23.Size = new Size(63, 15);
            this.label23.TabIndex = 0;
            this.label23.Text = "Id da Nota";
            // 
            // BtAjustarServico
            // 
            this.BtAjustarServico.BackColor = SystemColors.ControlLightLight;
            this.BtAjustarServico.Enabled = false;
            this.BtAjustarServico.FlatStyle = FlatStyle.Flat;
            this.BtAjustarServico.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtAjustarServico.Image = global::TortaVio.Properties.Resources.Start;
            this.BtAjustarServico.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtAjustarServico.Location = new Point(1017, 219);
            this.BtAjustarServico.Margin = new Padding(2, 3, 2, 3);
            this.BtAjustarServico.Name = "BtAjustarServico";
            this.BtAjustarServico.Size = new Size(156, 65);
            this.BtAjustarServico.TabIndex = 19;
            this.BtAjustarServico.TabStop = false;
            this.BtAjustarServico.Text = "&Ajustar\r\nServiços";
            this.BtAjustarServico.TextAlign = ContentAlignment.MiddleRight;
            this.BtAjustarServico.UseVisualStyleBackColor = false;
            this.BtAjustarServico.Click += new System.EventHandler(this.BtAjustarServico_Click);
            // 
            // BtExcluir
            // 
            this.BtExcluir.BackColor = SystemColors.ControlLightLight;
            this.BtExcluir.Enabled = false;
            this.BtExcluir.FlatStyle = FlatStyle.Flat;
            this.BtExcluir.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtExcluir.Image = global::TortaVio.Properties.Resources.Excluir;
            this.BtExcluir.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtExcluir.Location = new Point(1017, 150);
            this.BtExcluir.Margin = new Padding(2, 3, 2, 3);
            this.BtExcluir.Name = "BtExcluir";
            this.BtExcluir.Size = new Size(156, 65);
            this.BtExcluir.TabIndex = 20;
            this.BtExcluir.TabStop = false;
            this.BtExcluir.Text = "&Excluir\r\nou Cancelar\r\nNota";
            this.BtExcluir.TextAlign = ContentAlignment.MiddleRight;
            this.BtExcluir.UseVisualStyleBackColor = false;
            this.BtExcluir.Click += new System.EventHandler(this.BtExcluir_Click);
            // 
            // CmAgente
            // 
            this.CmAgente.CharacterCasing = CharacterCasing.Upper;
            this.CmAgente.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmAgente.Location = new Point(455, 23);
            this.CmAgente.MaxLength = 16;
            this.CmAgente.Name = "CmAgente";
            this.CmAgente.Size = new Size(414, 21);
            this.CmAgente.TabIndex = 17;
            // 
            // CmTipoAgente
            // 
            this.CmTipoAgente.AutoSize = true;
            this.CmTipoAgente.Font = new Font("Microsoft Sans Serif", 9F);
            this.CmTipoAgente.Location = new Point(354, 23);
            this.CmTipoAgente.Name = "CmTipoAgente";
            this.CmTipoAgente.Size = new Size(45, 15);
            this.CmTipoAgente.TabIndex = 16;
            this.CmTipoAgente.Text = "Agente";
            // 
            // BtAjustarImpostos
            // 
            this.BtAjustarImpostos.BackColor = SystemColors.ControlLightLight;
            this.BtAjustarImpostos.Enabled = false;
            this.BtAjustarImpostos.FlatStyle = FlatStyle.Flat;
            this.BtAjustarImpostos.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtAjustarImpostos.Image = global::TortaVio.Properties.Resources.Start;
            this.BtAjustarImpostos.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtAjustarImpostos.Location = new Point(1017, 288);
            this.BtAjustarImpostos.Margin = new Padding(2, 3, 2, 3);
            this.BtAjustarImpostos.Name = "BtAjustarImpostos";
            this.BtAjustarImpostos.Size = new Size(156, 65);
            this.BtAjustarImpostos.TabIndex = 24;
            this.BtAjustarImpostos.TabStop = false;
            this.BtAjustarImpostos.Text = "Ajustar\r\nImpostos";
            this.BtAjustarImpostos.TextAlign = ContentAlignment.MiddleRight;
            this.BtAjustarImpostos.UseVisualStyleBackColor = false;
            this.BtAjustarImpostos.Click += new System.EventHandler(this.BtAjustes_Click);
            // 
            // BtRecalculoCM
            // 
            this.BtRecalculoCM.BackColor = SystemColors.ControlLightLight;
            this.BtRecalculoCM.FlatStyle = FlatStyle.Flat;
            this.BtRecalculoCM.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            this.BtRecalculoCM.Image = global::TortaVio.Properties.Resources.Start;
            this.BtRecalculoCM.ImageAlign = ContentAlignment.MiddleLeft;
            this.BtRecalculoCM.Location = new Point(1017, 357);
            this.BtRecalculoCM.Margin = new Padding(2, 3, 2, 3);
            this.BtRecalculoCM.Name = "BtRecalculoCM";
            this.BtRecalculoCM.Size = new Size(156, 65);
            this.BtRecalculoCM.TabIndex = 25;
            this.BtRecalculoCM.TabStop = false;
            this.BtRecalculoCM.Text = "Recálculo\r\nC Médio";
            this.BtRecalculoCM.TextAlign = ContentAlignment.MiddleRight;
            this.BtRecalculoCM.UseVisualStyleBackColor = false;
            this.BtRecalculoCM.Click += new System.EventHandler(this.BtRecalculoCM_Click);
            // 
            // FmMVAcertos
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new Size(1184, 578);
            this.Controls.Add(this.BtRecalculoCM);
            this.Controls.Add(this.BtAjustarImpostos);
            this.Controls.Add(this.CmAgente);
            this.Controls.Add(this.CmTipoAgente);
            this.Controls.Add(this.BtExcluir);
            this.Controls.Add(this.BtAjustarServico);
            this.Controls.Add(this.label23);
            this.Controls.Add(this.CmSituacao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.CmFato);
            this.Controls.Add(this.CmTipoEmissao);
            this.Controls.Add(this.CmId);
            this.Controls.Add(this.CmFilial);
            this.Controls.Add(this.BtAcertarNota);
            this.Controls.Add(this.CmFatoCaption);
            this.Controls.Add(this.cmSit);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.tabLancamento);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.BtSair);
            this.Controls.Add(this.CmTipoNota);
            this.Font = new Font("Microsoft Sans Serif", 8.25F);
            this.KeyPreview = true;
            this.Margin = new Padding(2, 3, 2, 3);
            this.Name = "FmMVAcertos";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Acerto de Nota          [FmMVAcertos]";
            this.Load += new System.EventHandler(this.fm_Load);
            this.KeyDown += new KeyEventHandler(this.fm_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.fm_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).EndInit();
            this.tabLancamento.ResumeLayout(false);
            this.cmTab.ResumeLayout(false);
            this.cmTab.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmItens)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
