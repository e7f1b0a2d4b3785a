using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Cadastro
{
    public partial class FmCliforCredito : Form
    {
        /// <summary>
        /// Builds the credit screen controls; the form sets KeyPreview so fm_KeyPress sees keys
        /// first.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmCliforCredito));
            label1 = new System.Windows.Forms.Label();
            CmId = new System.Windows.Forms.TextBox();
            cmTip = new System.Windows.Forms.ToolTip(components);
            CmLinhasPedidos = new System.Windows.Forms.TextBox();
            CmLinhasFicha = new System.Windows.Forms.TextBox();
            CmLinhasExtrato = new System.Windows.Forms.TextBox();
            CmErro = new System.Windows.Forms.ErrorProvider(components);
            tabControl1 = new System.Windows.Forms.TabControl();
            cmTab = new System.Windows.Forms.TabPage();
            CmInscricaoMunicipal = new System.Windows.Forms.TextBox();
            label49 = new System.Windows.Forms.Label();
            CmVendedorLista = new System.Windows.Forms.TextBox();
            label99 = new System.Windows.Forms.Label();
            label33 = new System.Windows.Forms.Label();
            cmUltimaCompra = new System.Windows.Forms.DateTimePicker();
            CmAtrasoMedio = new System.Windows.Forms.TextBox();
            label54 = new System.Windows.Forms.Label();
            cmMorAtraso = new System.Windows.Forms.TextBox();
            label53 = new System.Windows.Forms.Label();
            cmFicha = new System.Windows.Forms.TextBox();
            label51 = new System.Windows.Forms.Label();
            cmTexto = new System.Windows.Forms.TextBox();
            label50 = new System.Windows.Forms.Label();
            CmDescIncondicional = new System.Windows.Forms.TextBox();
            label62 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            cmHabilitacaoData = new System.Windows.Forms.DateTimePicker();
            cmHabilitacaoCodigo = new System.Windows.Forms.TextBox();
            label43 = new System.Windows.Forms.Label();
            CmHabilitacaoSituacao = new System.Windows.Forms.ComboBox();
            label42 = new System.Windows.Forms.Label();
            cmQualidade = new System.Windows.Forms.TextBox();
            label41 = new System.Windows.Forms.Label();
            cmCompras = new System.Windows.Forms.TextBox();
            label40 = new System.Windows.Forms.Label();
            CmGrupoPrecos = new System.Windows.Forms.ComboBox();
            label38 = new System.Windows.Forms.Label();
            CmGrupoImposto = new System.Windows.Forms.ComboBox();
            label36 = new System.Windows.Forms.Label();
            CmTerritorio = new System.Windows.Forms.ComboBox();
            CmCarteira = new System.Windows.Forms.ComboBox();
            CmVendedor = new System.Windows.Forms.ComboBox();
            label39 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            label35 = new System.Windows.Forms.Label();
            cmCentralizadoraNome = new System.Windows.Forms.Label();
            label32 = new System.Windows.Forms.Label();
            CmCategoriaCredito = new System.Windows.Forms.ComboBox();
            label31 = new System.Windows.Forms.Label();
            CmPerfil = new System.Windows.Forms.ComboBox();
            CmCentralizadora = new System.Windows.Forms.TextBox();
            CmNomeReduzido = new System.Windows.Forms.TextBox();
            CmNome = new System.Windows.Forms.TextBox();
            cmRenda = new System.Windows.Forms.TextBox();
            label24 = new System.Windows.Forms.Label();
            label20 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            tabPage4 = new System.Windows.Forms.TabPage();
            CmAnotacoes = new System.Windows.Forms.DataGridView();
            tabPage5 = new System.Windows.Forms.TabPage();
            label34 = new System.Windows.Forms.Label();
            CmPedidosComItens = new System.Windows.Forms.CheckBox();
            CmPesquisarPedido = new System.Windows.Forms.Button();
            CmPedidosFechados = new System.Windows.Forms.CheckBox();
            CmPedidosAbertos = new System.Windows.Forms.CheckBox();
            CmPedidos = new System.Windows.Forms.ListView();
            tabPage7 = new System.Windows.Forms.TabPage();
            CmSaldo = new System.Windows.Forms.TextBox();
            CmSaldoTexto = new System.Windows.Forms.Label();
            CmSaldoAAplicar = new System.Windows.Forms.TextBox();
            label92 = new System.Windows.Forms.Label();
            CmVrAplicado = new System.Windows.Forms.TextBox();
            label93 = new System.Windows.Forms.Label();
            CmRemetido = new System.Windows.Forms.TextBox();
            label94 = new System.Windows.Forms.Label();
            CmRecebido = new System.Windows.Forms.TextBox();
            label95 = new System.Windows.Forms.Label();
            label52 = new System.Windows.Forms.Label();
            cmLimiteDisponivel = new System.Windows.Forms.Label();
            label73 = new System.Windows.Forms.Label();
            cmPagarAtraso = new System.Windows.Forms.Label();
            label71 = new System.Windows.Forms.Label();
            cmPagarAberto = new System.Windows.Forms.Label();
            label69 = new System.Windows.Forms.Label();
            cmReceberAtraso = new System.Windows.Forms.Label();
            label67 = new System.Windows.Forms.Label();
            cmReceberAberto = new System.Windows.Forms.Label();
            label65 = new System.Windows.Forms.Label();
            cmMorAtrasoFinanceiro = new System.Windows.Forms.Label();
            label63 = new System.Windows.Forms.Label();
            cmAtrasoMedioFinanceiro = new System.Windows.Forms.Label();
            label61 = new System.Windows.Forms.Label();
            cmNumCompras = new System.Windows.Forms.Label();
            label59 = new System.Windows.Forms.Label();
            cmRendaFinanceira = new System.Windows.Forms.Label();
            label57 = new System.Windows.Forms.Label();
            label56 = new System.Windows.Forms.Label();
            cmAberto = new System.Windows.Forms.CheckBox();
            cmLiquidado = new System.Windows.Forms.CheckBox();
            CmPesquisarFichaFinanceira = new System.Windows.Forms.Button();
            cmFichaFinanceira = new System.Windows.Forms.ListView();
            tabPage8 = new System.Windows.Forms.TabPage();
            label60 = new System.Windows.Forms.Label();
            CmComItens = new System.Windows.Forms.CheckBox();
            CmPesquisarExtrato = new System.Windows.Forms.Button();
            cmExtrato = new System.Windows.Forms.ListView();
            CmSair = new System.Windows.Forms.Button();
            CmGravar = new System.Windows.Forms.Button();
            label4 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            tabControl1.SuspendLayout();
            cmTab.SuspendLayout();
            tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)CmAnotacoes).BeginInit();
            tabPage5.SuspendLayout();
            tabPage7.SuspendLayout();
            tabPage8.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Cascadia Mono", 9.75F);
            label1.Location = new System.Drawing.Point(19, 20);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(104, 17);
            label1.TabIndex = 0;
            label1.Text = "Id do Clifor";
            // 
            // CmId
            // 
            CmId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmId.Font = new System.Drawing.Font("Cascadia Mono", 9.75F);
            CmId.Location = new System.Drawing.Point(127, 17);
            CmId.MaxLength = 16;
            CmId.Name = "CmId";
            CmId.Size = new System.Drawing.Size(121, 23);
            CmId.TabIndex = 1;
            cmTip.SetToolTip(CmId, "Entre com o código\r\n");
            CmId.Enter += CmId_Enter;
            CmId.KeyDown += cmCodigo_KeyDown;
            CmId.Leave += CmId_Leave;
            // 
            // cmTip
            // 
            cmTip.IsBalloon = true;
            cmTip.ShowAlways = true;
            // 
            // CmLinhasPedidos
            // 
            CmLinhasPedidos.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmLinhasPedidos.Location = new System.Drawing.Point(81, 170);
            CmLinhasPedidos.MaxLength = 6;
            CmLinhasPedidos.Name = "CmLinhasPedidos";
            CmLinhasPedidos.Size = new System.Drawing.Size(43, 23);
            CmLinhasPedidos.TabIndex = 69;
            CmLinhasPedidos.TabStop = false;
            CmLinhasPedidos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmTip.SetToolTip(CmLinhasPedidos, "\n");
            // 
            // CmLinhasFicha
            // 
            CmLinhasFicha.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmLinhasFicha.Location = new System.Drawing.Point(127, 102);
            CmLinhasFicha.MaxLength = 6;
            CmLinhasFicha.Name = "CmLinhasFicha";
            CmLinhasFicha.Size = new System.Drawing.Size(43, 23);
            CmLinhasFicha.TabIndex = 60;
            CmLinhasFicha.TabStop = false;
            CmLinhasFicha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmTip.SetToolTip(CmLinhasFicha, "\n");
            // 
            // CmLinhasExtrato
            // 
            CmLinhasExtrato.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmLinhasExtrato.Location = new System.Drawing.Point(72, 110);
            CmLinhasExtrato.MaxLength = 6;
            CmLinhasExtrato.Name = "CmLinhasExtrato";
            CmLinhasExtrato.Size = new System.Drawing.Size(43, 23);
            CmLinhasExtrato.TabIndex = 67;
            CmLinhasExtrato.TabStop = false;
            CmLinhasExtrato.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmTip.SetToolTip(CmLinhasExtrato, "\n");
            // 
            // CmErro
            // 
            CmErro.ContainerControl = this;
            // 
            // tabControl1
            // 
            tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            tabControl1.Controls.Add(cmTab);
            tabControl1.Controls.Add(tabPage4);
            tabControl1.Controls.Add(tabPage5);
            tabControl1.Controls.Add(tabPage7);
            tabControl1.Controls.Add(tabPage8);
            tabControl1.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 9.75F, System.Drawing.FontStyle.Bold);
            tabControl1.Location = new System.Drawing.Point(12, 57);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(911, 580);
            tabControl1.TabIndex = 2;
            tabControl1.TabStop = false;
            // 
            // cmTab
            // 
            cmTab.AutoScrollMargin = new System.Drawing.Size(0, 240);
            cmTab.Controls.Add(CmInscricaoMunicipal);
            cmTab.Controls.Add(label49);
            cmTab.Controls.Add(CmVendedorLista);
            cmTab.Controls.Add(label99);
            cmTab.Controls.Add(label33);
            cmTab.Controls.Add(cmUltimaCompra);
            cmTab.Controls.Add(CmAtrasoMedio);
            cmTab.Controls.Add(label54);
            cmTab.Controls.Add(cmMorAtraso);
            cmTab.Controls.Add(label53);
            cmTab.Controls.Add(cmFicha);
            cmTab.Controls.Add(label51);
            cmTab.Controls.Add(cmTexto);
            cmTab.Controls.Add(label50);
            cmTab.Controls.Add(CmDescIncondicional);
            cmTab.Controls.Add(label62);
            cmTab.Controls.Add(label44);
            cmTab.Controls.Add(cmHabilitacaoData);
            cmTab.Controls.Add(cmHabilitacaoCodigo);
            cmTab.Controls.Add(label43);
            cmTab.Controls.Add(CmHabilitacaoSituacao);
            cmTab.Controls.Add(label42);
            cmTab.Controls.Add(cmQualidade);
            cmTab.Controls.Add(label41);
            cmTab.Controls.Add(cmCompras);
            cmTab.Controls.Add(label40);
            cmTab.Controls.Add(CmGrupoPrecos);
            cmTab.Controls.Add(label38);
            cmTab.Controls.Add(CmGrupoImposto);
            cmTab.Controls.Add(label36);
            cmTab.Controls.Add(CmTerritorio);
            cmTab.Controls.Add(CmCarteira);
            cmTab.Controls.Add(CmVendedor);
            cmTab.Controls.Add(label39);
            cmTab.Controls.Add(label37);
            cmTab.Controls.Add(label35);
            cmTab.Controls.Add(cmCentralizadoraNome);
            cmTab.Controls.Add(label32);
            cmTab.Controls.Add(CmCategoriaCredito);
            cmTab.Controls.Add(label31);
            cmTab.Controls.Add(CmPerfil);
            cmTab.Controls.Add(CmCentralizadora);
            cmTab.Controls.Add(CmNomeReduzido);
            cmTab.Controls.Add(CmNome);
            cmTab.Controls.Add(cmRenda);
            cmTab.Controls.Add(label24);
            cmTab.Controls.Add(label20);
            cmTab.Controls.Add(label3);
            cmTab.Controls.Add(label2);
            cmTab.Location = new System.Drawing.Point(4, 29);
            cmTab.Name = "cmTab";
            cmTab.Padding = new System.Windows.Forms.Padding(3);
            cmTab.Size = new System.Drawing.Size(903, 547);
            cmTab.TabIndex = 0;
            cmTab.Text = "Principal";
            cmTab.UseVisualStyleBackColor = true;
            // 
            // CmInscricaoMunicipal
            // 
            CmInscricaoMunicipal.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmInscricaoMunicipal.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmInscricaoMunicipal.Location = new System.Drawing.Point(127, 276);
            CmInscricaoMunicipal.MaxLength = 14;
            CmInscricaoMunicipal.Name = "CmInscricaoMunicipal";
            CmInscricaoMunicipal.Size = new System.Drawing.Size(119, 20);
            CmInscricaoMunicipal.TabIndex = 22;
            CmInscricaoMunicipal.TabStop = false;
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label49.Location = new System.Drawing.Point(11, 279);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(97, 15);
            label49.TabIndex = 21;
            label49.Text = "Inscr Municipal";
            // 
            // CmVendedorLista
            // 
            CmVendedorLista.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmVendedorLista.Location = new System.Drawing.Point(127, 387);
            CmVendedorLista.MaxLength = 512;
            CmVendedorLista.Name = "CmVendedorLista";
            CmVendedorLista.Size = new System.Drawing.Size(379, 20);
            CmVendedorLista.TabIndex = 122;
            CmVendedorLista.TabStop = false;
            CmVendedorLista.Leave += CmVendedorLista_Leave;
            // 
            // label99
            // 
            label99.AutoSize = true;
            label99.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label99.Location = new System.Drawing.Point(11, 391);
            label99.Name = "label99";
            label99.Size = new System.Drawing.Size(103, 15);
            label99.TabIndex = 121;
            label99.Text = "Lista Vendedores";
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label33.Location = new System.Drawing.Point(615, 199);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(97, 15);
            label33.TabIndex = 39;
            label33.Text = "Data Últ Compra";
            // 
            // cmUltimaCompra
            // 
            cmUltimaCompra.CustomFormat = "";
            cmUltimaCompra.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmUltimaCompra.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            cmUltimaCompra.Location = new System.Drawing.Point(755, 196);
            cmUltimaCompra.Name = "cmUltimaCompra";
            cmUltimaCompra.ShowCheckBox = true;
            cmUltimaCompra.Size = new System.Drawing.Size(128, 20);
            cmUltimaCompra.TabIndex = 40;
            cmUltimaCompra.TabStop = false;
            cmUltimaCompra.ValueChanged += cmUltimaCompra_ValueChanged;
            cmUltimaCompra.Leave += cmUltimaCompra_Leave;
            // 
            // CmAtrasoMedio
            // 
            CmAtrasoMedio.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmAtrasoMedio.Location = new System.Drawing.Point(755, 169);
            CmAtrasoMedio.MaxLength = 6;
            CmAtrasoMedio.Name = "CmAtrasoMedio";
            CmAtrasoMedio.Size = new System.Drawing.Size(128, 20);
            CmAtrasoMedio.TabIndex = 38;
            CmAtrasoMedio.TabStop = false;
            CmAtrasoMedio.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmAtrasoMedio.Leave += cmDiasAtraso_Leave;
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label54.Location = new System.Drawing.Point(615, 172);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(109, 15);
            label54.TabIndex = 37;
            label54.Text = "Dias Atraso Médio";
            // 
            // cmMorAtraso
            // 
            cmMorAtraso.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmMorAtraso.Location = new System.Drawing.Point(755, 142);
            cmMorAtraso.MaxLength = 6;
            cmMorAtraso.Name = "cmMorAtraso";
            cmMorAtraso.Size = new System.Drawing.Size(128, 20);
            cmMorAtraso.TabIndex = 36;
            cmMorAtraso.TabStop = false;
            cmMorAtraso.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmMorAtraso.Leave += cmMorAtraso_Leave;
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label53.Location = new System.Drawing.Point(615, 145);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(109, 15);
            label53.TabIndex = 35;
            label53.Text = "Dias Maior Atraso";
            // 
            // cmFicha
            // 
            cmFicha.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmFicha.Location = new System.Drawing.Point(127, 468);
            cmFicha.MaxLength = 6000;
            cmFicha.Multiline = true;
            cmFicha.Name = "cmFicha";
            cmFicha.Size = new System.Drawing.Size(756, 37);
            cmFicha.TabIndex = 120;
            cmFicha.Leave += cmFicha_Leave;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label51.Location = new System.Drawing.Point(11, 468);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(37, 15);
            label51.TabIndex = 118;
            label51.Text = "Ficha";
            // 
            // cmTexto
            // 
            cmTexto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmTexto.Location = new System.Drawing.Point(127, 426);
            cmTexto.MaxLength = 1800;
            cmTexto.Multiline = true;
            cmTexto.Name = "cmTexto";
            cmTexto.Size = new System.Drawing.Size(756, 37);
            cmTexto.TabIndex = 119;
            cmTexto.Leave += cmTexto_Leave;
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label50.Location = new System.Drawing.Point(11, 435);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(37, 15);
            label50.TabIndex = 118;
            label50.Text = "Texto";
            // 
            // CmDescIncondicional
            // 
            CmDescIncondicional.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmDescIncondicional.Location = new System.Drawing.Point(817, 223);
            CmDescIncondicional.MaxLength = 8;
            CmDescIncondicional.Name = "CmDescIncondicional";
            CmDescIncondicional.Size = new System.Drawing.Size(66, 20);
            CmDescIncondicional.TabIndex = 42;
            CmDescIncondicional.TabStop = false;
            CmDescIncondicional.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescIncondicional.Visible = false;
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label62.Location = new System.Drawing.Point(615, 226);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(151, 15);
            label62.TabIndex = 41;
            label62.Text = "% Desconto Incondicional";
            label62.Visible = false;
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label44.Location = new System.Drawing.Point(11, 354);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(103, 15);
            label44.TabIndex = 27;
            label44.Text = "Data Habilitação";
            label44.Visible = false;
            // 
            // cmHabilitacaoData
            // 
            cmHabilitacaoData.CustomFormat = "";
            cmHabilitacaoData.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmHabilitacaoData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            cmHabilitacaoData.Location = new System.Drawing.Point(127, 351);
            cmHabilitacaoData.Name = "cmHabilitacaoData";
            cmHabilitacaoData.ShowCheckBox = true;
            cmHabilitacaoData.Size = new System.Drawing.Size(119, 20);
            cmHabilitacaoData.TabIndex = 28;
            cmHabilitacaoData.TabStop = false;
            cmHabilitacaoData.Visible = false;
            cmHabilitacaoData.ValueChanged += cmHabilitacaoData_ValueChanged;
            cmHabilitacaoData.Leave += cmHabilitacaoData_Leave;
            // 
            // cmHabilitacaoCodigo
            // 
            cmHabilitacaoCodigo.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmHabilitacaoCodigo.Location = new System.Drawing.Point(127, 327);
            cmHabilitacaoCodigo.MaxLength = 30;
            cmHabilitacaoCodigo.Name = "cmHabilitacaoCodigo";
            cmHabilitacaoCodigo.Size = new System.Drawing.Size(119, 20);
            cmHabilitacaoCodigo.TabIndex = 26;
            cmHabilitacaoCodigo.TabStop = false;
            cmHabilitacaoCodigo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmHabilitacaoCodigo.Visible = false;
            cmHabilitacaoCodigo.Leave += cmHabilitacaoCodigo_Leave;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label43.Location = new System.Drawing.Point(11, 330);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(91, 15);
            label43.TabIndex = 25;
            label43.Text = "Código Habilit";
            label43.Visible = false;
            // 
            // CmHabilitacaoSituacao
            // 
            CmHabilitacaoSituacao.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmHabilitacaoSituacao.DropDownHeight = 250;
            CmHabilitacaoSituacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmHabilitacaoSituacao.DropDownWidth = 250;
            CmHabilitacaoSituacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmHabilitacaoSituacao.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmHabilitacaoSituacao.FormattingEnabled = true;
            CmHabilitacaoSituacao.IntegralHeight = false;
            CmHabilitacaoSituacao.Location = new System.Drawing.Point(127, 300);
            CmHabilitacaoSituacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmHabilitacaoSituacao.Name = "CmHabilitacaoSituacao";
            CmHabilitacaoSituacao.Size = new System.Drawing.Size(397, 23);
            CmHabilitacaoSituacao.TabIndex = 24;
            CmHabilitacaoSituacao.TabStop = false;
            CmHabilitacaoSituacao.Visible = false;
            CmHabilitacaoSituacao.Leave += cmHabilitacaoSituacao_Leave;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label42.Location = new System.Drawing.Point(11, 304);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(91, 15);
            label42.TabIndex = 23;
            label42.Text = "Habilit Fiscal";
            label42.Visible = false;
            // 
            // cmQualidade
            // 
            cmQualidade.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmQualidade.Location = new System.Drawing.Point(755, 117);
            cmQualidade.MaxLength = 4;
            cmQualidade.Name = "cmQualidade";
            cmQualidade.Size = new System.Drawing.Size(128, 20);
            cmQualidade.TabIndex = 34;
            cmQualidade.TabStop = false;
            cmQualidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmQualidade.Leave += cmQualidade_Leave;
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label41.Location = new System.Drawing.Point(615, 120);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(61, 15);
            label41.TabIndex = 33;
            label41.Text = "Qualidade";
            // 
            // cmCompras
            // 
            cmCompras.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmCompras.Location = new System.Drawing.Point(755, 91);
            cmCompras.MaxLength = 6;
            cmCompras.Name = "cmCompras";
            cmCompras.Size = new System.Drawing.Size(128, 20);
            cmCompras.TabIndex = 32;
            cmCompras.TabStop = false;
            cmCompras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmCompras.Leave += cmCompras_Leave;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label40.Location = new System.Drawing.Point(615, 94);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(49, 15);
            label40.TabIndex = 31;
            label40.Text = "Compras";
            // 
            // CmGrupoPrecos
            // 
            CmGrupoPrecos.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmGrupoPrecos.DropDownHeight = 250;
            CmGrupoPrecos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmGrupoPrecos.DropDownWidth = 250;
            CmGrupoPrecos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmGrupoPrecos.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmGrupoPrecos.FormattingEnabled = true;
            CmGrupoPrecos.IntegralHeight = false;
            CmGrupoPrecos.Location = new System.Drawing.Point(127, 249);
            CmGrupoPrecos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmGrupoPrecos.Name = "CmGrupoPrecos";
            CmGrupoPrecos.Size = new System.Drawing.Size(397, 23);
            CmGrupoPrecos.TabIndex = 20;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label38.Location = new System.Drawing.Point(11, 253);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(91, 15);
            label38.TabIndex = 19;
            label38.Text = "Grupo de Preço";
            // 
            // CmGrupoImposto
            // 
            CmGrupoImposto.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmGrupoImposto.DropDownHeight = 250;
            CmGrupoImposto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmGrupoImposto.DropDownWidth = 250;
            CmGrupoImposto.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmGrupoImposto.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmGrupoImposto.FormattingEnabled = true;
            CmGrupoImposto.IntegralHeight = false;
            CmGrupoImposto.Location = new System.Drawing.Point(127, 222);
            CmGrupoImposto.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmGrupoImposto.Name = "CmGrupoImposto";
            CmGrupoImposto.Size = new System.Drawing.Size(397, 23);
            CmGrupoImposto.TabIndex = 18;
            CmGrupoImposto.Leave += CmGrupoImposto_Leave;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label36.Location = new System.Drawing.Point(11, 226);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(85, 15);
            label36.TabIndex = 17;
            label36.Text = "Grupo Imposto";
            // 
            // CmTerritorio
            // 
            CmTerritorio.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmTerritorio.DropDownHeight = 250;
            CmTerritorio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmTerritorio.DropDownWidth = 250;
            CmTerritorio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmTerritorio.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmTerritorio.FormattingEnabled = true;
            CmTerritorio.IntegralHeight = false;
            CmTerritorio.Location = new System.Drawing.Point(127, 195);
            CmTerritorio.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmTerritorio.Name = "CmTerritorio";
            CmTerritorio.Size = new System.Drawing.Size(397, 23);
            CmTerritorio.TabIndex = 16;
            CmTerritorio.Leave += cmTerritorio_Leave;
            // 
            // CmCarteira
            // 
            CmCarteira.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCarteira.DropDownHeight = 250;
            CmCarteira.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCarteira.DropDownWidth = 250;
            CmCarteira.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCarteira.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmCarteira.FormattingEnabled = true;
            CmCarteira.IntegralHeight = false;
            CmCarteira.Location = new System.Drawing.Point(127, 168);
            CmCarteira.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCarteira.Name = "CmCarteira";
            CmCarteira.Size = new System.Drawing.Size(397, 23);
            CmCarteira.TabIndex = 14;
            CmCarteira.Leave += cmCarteira_Leave;
            // 
            // CmVendedor
            // 
            CmVendedor.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmVendedor.DropDownHeight = 250;
            CmVendedor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmVendedor.DropDownWidth = 250;
            CmVendedor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmVendedor.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmVendedor.FormattingEnabled = true;
            CmVendedor.IntegralHeight = false;
            CmVendedor.Location = new System.Drawing.Point(127, 141);
            CmVendedor.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmVendedor.Name = "CmVendedor";
            CmVendedor.Size = new System.Drawing.Size(397, 23);
            CmVendedor.TabIndex = 12;
            CmVendedor.Leave += cmVendedor_Leave;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label39.Location = new System.Drawing.Point(11, 199);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(67, 15);
            label39.TabIndex = 15;
            label39.Text = "Território";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label37.Location = new System.Drawing.Point(11, 172);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(55, 15);
            label37.TabIndex = 13;
            label37.Text = "Carteira";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label35.Location = new System.Drawing.Point(11, 145);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(97, 15);
            label35.TabIndex = 11;
            label35.Text = "Vendedor/Compr.";
            // 
            // cmCentralizadoraNome
            // 
            cmCentralizadoraNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmCentralizadoraNome.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmCentralizadoraNome.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmCentralizadoraNome.Location = new System.Drawing.Point(255, 117);
            cmCentralizadoraNome.Margin = new System.Windows.Forms.Padding(6, 0, 3, 0);
            cmCentralizadoraNome.Name = "cmCentralizadoraNome";
            cmCentralizadoraNome.Size = new System.Drawing.Size(269, 20);
            cmCentralizadoraNome.TabIndex = 10;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label32.Location = new System.Drawing.Point(11, 94);
            label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(49, 15);
            label32.TabIndex = 6;
            label32.Text = "Crédito";
            // 
            // CmCategoriaCredito
            // 
            CmCategoriaCredito.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCategoriaCredito.DropDownHeight = 250;
            CmCategoriaCredito.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCategoriaCredito.DropDownWidth = 250;
            CmCategoriaCredito.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCategoriaCredito.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmCategoriaCredito.FormattingEnabled = true;
            CmCategoriaCredito.IntegralHeight = false;
            CmCategoriaCredito.Location = new System.Drawing.Point(127, 90);
            CmCategoriaCredito.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCategoriaCredito.Name = "CmCategoriaCredito";
            CmCategoriaCredito.Size = new System.Drawing.Size(406, 23);
            CmCategoriaCredito.TabIndex = 7;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label31.Location = new System.Drawing.Point(11, 67);
            label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(43, 15);
            label31.TabIndex = 4;
            label31.Text = "Perfil";
            // 
            // CmPerfil
            // 
            CmPerfil.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmPerfil.DropDownHeight = 250;
            CmPerfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmPerfil.DropDownWidth = 250;
            CmPerfil.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmPerfil.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmPerfil.FormattingEnabled = true;
            CmPerfil.IntegralHeight = false;
            CmPerfil.Location = new System.Drawing.Point(127, 63);
            CmPerfil.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmPerfil.Name = "CmPerfil";
            CmPerfil.Size = new System.Drawing.Size(406, 23);
            CmPerfil.TabIndex = 5;
            CmPerfil.Leave += CmPerfil_Leave;
            // 
            // CmCentralizadora
            // 
            CmCentralizadora.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmCentralizadora.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmCentralizadora.Location = new System.Drawing.Point(127, 117);
            CmCentralizadora.MaxLength = 16;
            CmCentralizadora.Name = "CmCentralizadora";
            CmCentralizadora.Size = new System.Drawing.Size(119, 20);
            CmCentralizadora.TabIndex = 9;
            CmCentralizadora.Enter += CmCentralizadora_Enter;
            CmCentralizadora.KeyDown += cmCentralizadora_KeyDown;
            CmCentralizadora.Leave += cmCentralizadora_Leave;
            // 
            // CmNomeReduzido
            // 
            CmNomeReduzido.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmNomeReduzido.Location = new System.Drawing.Point(127, 39);
            CmNomeReduzido.MaxLength = 25;
            CmNomeReduzido.Name = "CmNomeReduzido";
            CmNomeReduzido.Size = new System.Drawing.Size(157, 20);
            CmNomeReduzido.TabIndex = 3;
            CmNomeReduzido.Leave += cmNomeReduzido_Leave;
            // 
            // CmNome
            // 
            CmNome.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmNome.Location = new System.Drawing.Point(127, 15);
            CmNome.MaxLength = 60;
            CmNome.Name = "CmNome";
            CmNome.Size = new System.Drawing.Size(406, 20);
            CmNome.TabIndex = 1;
            CmNome.Leave += cmNome_Leave;
            // 
            // cmRenda
            // 
            cmRenda.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmRenda.Location = new System.Drawing.Point(755, 64);
            cmRenda.MaxLength = 16;
            cmRenda.Name = "cmRenda";
            cmRenda.Size = new System.Drawing.Size(128, 20);
            cmRenda.TabIndex = 30;
            cmRenda.TabStop = false;
            cmRenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            cmRenda.Leave += cmRenda_Leave;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label24.Location = new System.Drawing.Point(11, 120);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(91, 15);
            label24.TabIndex = 8;
            label24.Text = "Centralizadora";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label20.Location = new System.Drawing.Point(615, 67);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(109, 15);
            label20.TabIndex = 29;
            label20.Text = "Renda/Faturamento";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label3.Location = new System.Drawing.Point(11, 42);
            label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(85, 15);
            label3.TabIndex = 2;
            label3.Text = "Nome Reduzido";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label2.Location = new System.Drawing.Point(11, 18);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(31, 15);
            label2.TabIndex = 0;
            label2.Text = "Nome";
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(CmAnotacoes);
            tabPage4.Location = new System.Drawing.Point(4, 29);
            tabPage4.Name = "tabPage4";
            tabPage4.Padding = new System.Windows.Forms.Padding(3);
            tabPage4.Size = new System.Drawing.Size(903, 547);
            tabPage4.TabIndex = 4;
            tabPage4.Text = "Anotações";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // CmAnotacoes
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            CmAnotacoes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            CmAnotacoes.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            CmAnotacoes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CmAnotacoes.Location = new System.Drawing.Point(3, 3);
            CmAnotacoes.Name = "CmAnotacoes";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmAnotacoes.RowsDefaultCellStyle = dataGridViewCellStyle2;
            CmAnotacoes.Size = new System.Drawing.Size(897, 506);
            CmAnotacoes.StandardTab = true;
            CmAnotacoes.TabIndex = 2;
            CmAnotacoes.CellClick += CmAnotacoes_CellClick;
            CmAnotacoes.CellEnter += CmAnotacoes_CellEnter;
            CmAnotacoes.CellValueChanged += CmAnotacoes_CellValueChanged;
            CmAnotacoes.DataError += Cm_DataError;
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(CmLinhasPedidos);
            tabPage5.Controls.Add(label34);
            tabPage5.Controls.Add(CmPedidosComItens);
            tabPage5.Controls.Add(CmPesquisarPedido);
            tabPage5.Controls.Add(CmPedidosFechados);
            tabPage5.Controls.Add(CmPedidosAbertos);
            tabPage5.Controls.Add(CmPedidos);
            tabPage5.Location = new System.Drawing.Point(4, 29);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new System.Windows.Forms.Padding(3);
            tabPage5.Size = new System.Drawing.Size(903, 547);
            tabPage5.TabIndex = 5;
            tabPage5.Text = "Pedidos";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label34.Location = new System.Drawing.Point(13, 173);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(63, 13);
            label34.TabIndex = 68;
            label34.Text = "Núm Linhas";
            // 
            // CmPedidosComItens
            // 
            CmPedidosComItens.AutoSize = true;
            CmPedidosComItens.Location = new System.Drawing.Point(16, 140);
            CmPedidosComItens.Name = "CmPedidosComItens";
            CmPedidosComItens.Size = new System.Drawing.Size(99, 21);
            CmPedidosComItens.TabIndex = 67;
            CmPedidosComItens.TabStop = false;
            CmPedidosComItens.Text = "Com Itens";
            CmPedidosComItens.UseVisualStyleBackColor = true;
            // 
            // CmPesquisarPedido
            // 
            CmPesquisarPedido.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmPesquisarPedido.Font = new System.Drawing.Font("Cascadia Mono", 9.75F, System.Drawing.FontStyle.Bold);
            CmPesquisarPedido.Image = (System.Drawing.Image)resources.GetObject("CmPesquisarPedido.Image");
            CmPesquisarPedido.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmPesquisarPedido.Location = new System.Drawing.Point(10, 22);
            CmPesquisarPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmPesquisarPedido.Name = "CmPesquisarPedido";
            CmPesquisarPedido.Size = new System.Drawing.Size(114, 46);
            CmPesquisarPedido.TabIndex = 66;
            CmPesquisarPedido.Text = "Buscar Pedidos";
            CmPesquisarPedido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmPesquisarPedido.UseVisualStyleBackColor = true;
            CmPesquisarPedido.Click += MostragemPedido;
            // 
            // CmPedidosFechados
            // 
            CmPedidosFechados.AutoSize = true;
            CmPedidosFechados.Location = new System.Drawing.Point(16, 117);
            CmPedidosFechados.Name = "CmPedidosFechados";
            CmPedidosFechados.Size = new System.Drawing.Size(91, 21);
            CmPedidosFechados.TabIndex = 63;
            CmPedidosFechados.TabStop = false;
            CmPedidosFechados.Text = "Fechados";
            CmPedidosFechados.UseVisualStyleBackColor = true;
            // 
            // CmPedidosAbertos
            // 
            CmPedidosAbertos.AutoSize = true;
            CmPedidosAbertos.Checked = true;
            CmPedidosAbertos.CheckState = System.Windows.Forms.CheckState.Checked;
            CmPedidosAbertos.Location = new System.Drawing.Point(16, 94);
            CmPedidosAbertos.Name = "CmPedidosAbertos";
            CmPedidosAbertos.Size = new System.Drawing.Size(83, 21);
            CmPedidosAbertos.TabIndex = 62;
            CmPedidosAbertos.TabStop = false;
            CmPedidosAbertos.Text = "Abertos";
            CmPedidosAbertos.UseVisualStyleBackColor = true;
            // 
            // CmPedidos
            // 
            CmPedidos.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmPedidos.FullRowSelect = true;
            CmPedidos.GridLines = true;
            CmPedidos.Location = new System.Drawing.Point(133, 6);
            CmPedidos.Name = "CmPedidos";
            CmPedidos.Size = new System.Drawing.Size(770, 517);
            CmPedidos.TabIndex = 61;
            CmPedidos.UseCompatibleStateImageBehavior = false;
            CmPedidos.View = System.Windows.Forms.View.Details;
            // 
            // tabPage7
            // 
            tabPage7.Controls.Add(CmSaldo);
            tabPage7.Controls.Add(CmSaldoTexto);
            tabPage7.Controls.Add(CmSaldoAAplicar);
            tabPage7.Controls.Add(label92);
            tabPage7.Controls.Add(CmVrAplicado);
            tabPage7.Controls.Add(label93);
            tabPage7.Controls.Add(CmRemetido);
            tabPage7.Controls.Add(label94);
            tabPage7.Controls.Add(CmRecebido);
            tabPage7.Controls.Add(label95);
            tabPage7.Controls.Add(label52);
            tabPage7.Controls.Add(CmLinhasFicha);
            tabPage7.Controls.Add(cmLimiteDisponivel);
            tabPage7.Controls.Add(label73);
            tabPage7.Controls.Add(cmPagarAtraso);
            tabPage7.Controls.Add(label71);
            tabPage7.Controls.Add(cmPagarAberto);
            tabPage7.Controls.Add(label69);
            tabPage7.Controls.Add(cmReceberAtraso);
            tabPage7.Controls.Add(label67);
            tabPage7.Controls.Add(cmReceberAberto);
            tabPage7.Controls.Add(label65);
            tabPage7.Controls.Add(cmMorAtrasoFinanceiro);
            tabPage7.Controls.Add(label63);
            tabPage7.Controls.Add(cmAtrasoMedioFinanceiro);
            tabPage7.Controls.Add(label61);
            tabPage7.Controls.Add(cmNumCompras);
            tabPage7.Controls.Add(label59);
            tabPage7.Controls.Add(cmRendaFinanceira);
            tabPage7.Controls.Add(label57);
            tabPage7.Controls.Add(label56);
            tabPage7.Controls.Add(cmAberto);
            tabPage7.Controls.Add(cmLiquidado);
            tabPage7.Controls.Add(CmPesquisarFichaFinanceira);
            tabPage7.Controls.Add(cmFichaFinanceira);
            tabPage7.Location = new System.Drawing.Point(4, 29);
            tabPage7.Name = "tabPage7";
            tabPage7.Padding = new System.Windows.Forms.Padding(3);
            tabPage7.Size = new System.Drawing.Size(903, 547);
            tabPage7.TabIndex = 7;
            tabPage7.Text = "Financeiro";
            tabPage7.UseVisualStyleBackColor = true;
            // 
            // CmSaldo
            // 
            CmSaldo.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 7F, System.Drawing.FontStyle.Bold);
            CmSaldo.Location = new System.Drawing.Point(111, 457);
            CmSaldo.MaxLength = 13;
            CmSaldo.Name = "CmSaldo";
            CmSaldo.Size = new System.Drawing.Size(74, 18);
            CmSaldo.TabIndex = 67;
            CmSaldo.TabStop = false;
            CmSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmSaldoTexto
            // 
            CmSaldoTexto.AutoSize = true;
            CmSaldoTexto.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 8F);
            CmSaldoTexto.Location = new System.Drawing.Point(11, 461);
            CmSaldoTexto.Name = "CmSaldoTexto";
            CmSaldoTexto.Size = new System.Drawing.Size(37, 15);
            CmSaldoTexto.TabIndex = 66;
            CmSaldoTexto.Text = "Saldo";
            // 
            // CmSaldoAAplicar
            // 
            CmSaldoAAplicar.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 7F, System.Drawing.FontStyle.Bold);
            CmSaldoAAplicar.Location = new System.Drawing.Point(111, 501);
            CmSaldoAAplicar.MaxLength = 13;
            CmSaldoAAplicar.Name = "CmSaldoAAplicar";
            CmSaldoAAplicar.Size = new System.Drawing.Size(74, 18);
            CmSaldoAAplicar.TabIndex = 71;
            CmSaldoAAplicar.TabStop = false;
            CmSaldoAAplicar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label92
            // 
            label92.AutoSize = true;
            label92.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 8F);
            label92.Location = new System.Drawing.Point(11, 505);
            label92.Name = "label92";
            label92.Size = new System.Drawing.Size(97, 15);
            label92.TabIndex = 70;
            label92.Text = "Saldo a Aplicar";
            // 
            // CmVrAplicado
            // 
            CmVrAplicado.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 7F, System.Drawing.FontStyle.Bold);
            CmVrAplicado.Location = new System.Drawing.Point(111, 479);
            CmVrAplicado.MaxLength = 13;
            CmVrAplicado.Name = "CmVrAplicado";
            CmVrAplicado.Size = new System.Drawing.Size(74, 18);
            CmVrAplicado.TabIndex = 69;
            CmVrAplicado.TabStop = false;
            CmVrAplicado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label93
            // 
            label93.AutoSize = true;
            label93.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 8F);
            label93.Location = new System.Drawing.Point(11, 483);
            label93.Name = "label93";
            label93.Size = new System.Drawing.Size(91, 15);
            label93.TabIndex = 68;
            label93.Text = "Valor Aplicado";
            // 
            // CmRemetido
            // 
            CmRemetido.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 7F, System.Drawing.FontStyle.Bold);
            CmRemetido.Location = new System.Drawing.Point(111, 435);
            CmRemetido.MaxLength = 13;
            CmRemetido.Name = "CmRemetido";
            CmRemetido.Size = new System.Drawing.Size(74, 18);
            CmRemetido.TabIndex = 65;
            CmRemetido.TabStop = false;
            CmRemetido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label94
            // 
            label94.AutoSize = true;
            label94.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 8F);
            label94.Location = new System.Drawing.Point(11, 439);
            label94.Name = "label94";
            label94.Size = new System.Drawing.Size(91, 15);
            label94.TabIndex = 64;
            label94.Text = "Valor Remetido";
            // 
            // CmRecebido
            // 
            CmRecebido.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 7F, System.Drawing.FontStyle.Bold);
            CmRecebido.Location = new System.Drawing.Point(111, 413);
            CmRecebido.MaxLength = 13;
            CmRecebido.Name = "CmRecebido";
            CmRecebido.Size = new System.Drawing.Size(74, 18);
            CmRecebido.TabIndex = 63;
            CmRecebido.TabStop = false;
            CmRecebido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label95
            // 
            label95.AutoSize = true;
            label95.Font = new System.Drawing.Font("Cascadia Mono SemiBold", 8F);
            label95.Location = new System.Drawing.Point(11, 417);
            label95.Name = "label95";
            label95.Size = new System.Drawing.Size(91, 15);
            label95.TabIndex = 62;
            label95.Text = "Valor Recebido";
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            label52.Location = new System.Drawing.Point(10, 394);
            label52.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(110, 16);
            label52.TabIndex = 61;
            label52.Text = "Conta Corrente";
            // 
            // cmLimiteDisponivel
            // 
            cmLimiteDisponivel.AutoSize = true;
            cmLimiteDisponivel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmLimiteDisponivel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmLimiteDisponivel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmLimiteDisponivel.Location = new System.Drawing.Point(105, 336);
            cmLimiteDisponivel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmLimiteDisponivel.MinimumSize = new System.Drawing.Size(80, 2);
            cmLimiteDisponivel.Name = "cmLimiteDisponivel";
            cmLimiteDisponivel.Size = new System.Drawing.Size(80, 15);
            cmLimiteDisponivel.TabIndex = 59;
            cmLimiteDisponivel.Text = "0,00";
            cmLimiteDisponivel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label73
            // 
            label73.AutoSize = true;
            label73.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label73.Location = new System.Drawing.Point(11, 336);
            label73.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label73.Name = "label73";
            label73.Size = new System.Drawing.Size(88, 13);
            label73.TabIndex = 58;
            label73.Text = "Limite Disponível";
            // 
            // cmPagarAtraso
            // 
            cmPagarAtraso.AutoSize = true;
            cmPagarAtraso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmPagarAtraso.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmPagarAtraso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmPagarAtraso.Location = new System.Drawing.Point(105, 315);
            cmPagarAtraso.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmPagarAtraso.MinimumSize = new System.Drawing.Size(80, 2);
            cmPagarAtraso.Name = "cmPagarAtraso";
            cmPagarAtraso.Size = new System.Drawing.Size(80, 15);
            cmPagarAtraso.TabIndex = 57;
            cmPagarAtraso.Text = "0,00";
            cmPagarAtraso.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label71
            // 
            label71.AutoSize = true;
            label71.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label71.Location = new System.Drawing.Point(11, 315);
            label71.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label71.Name = "label71";
            label71.Size = new System.Drawing.Size(68, 13);
            label71.TabIndex = 56;
            label71.Text = "Pagar Atraso";
            // 
            // cmPagarAberto
            // 
            cmPagarAberto.AutoSize = true;
            cmPagarAberto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmPagarAberto.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmPagarAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmPagarAberto.Location = new System.Drawing.Point(105, 294);
            cmPagarAberto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmPagarAberto.MinimumSize = new System.Drawing.Size(80, 2);
            cmPagarAberto.Name = "cmPagarAberto";
            cmPagarAberto.Size = new System.Drawing.Size(80, 15);
            cmPagarAberto.TabIndex = 55;
            cmPagarAberto.Text = "0,00";
            cmPagarAberto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label69
            // 
            label69.AutoSize = true;
            label69.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label69.Location = new System.Drawing.Point(11, 294);
            label69.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label69.Name = "label69";
            label69.Size = new System.Drawing.Size(69, 13);
            label69.TabIndex = 54;
            label69.Text = "Pagar Aberto";
            // 
            // cmReceberAtraso
            // 
            cmReceberAtraso.AutoSize = true;
            cmReceberAtraso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmReceberAtraso.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmReceberAtraso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmReceberAtraso.Location = new System.Drawing.Point(105, 273);
            cmReceberAtraso.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmReceberAtraso.MinimumSize = new System.Drawing.Size(80, 2);
            cmReceberAtraso.Name = "cmReceberAtraso";
            cmReceberAtraso.Size = new System.Drawing.Size(80, 15);
            cmReceberAtraso.TabIndex = 53;
            cmReceberAtraso.Text = "0,00";
            cmReceberAtraso.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label67
            // 
            label67.AutoSize = true;
            label67.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label67.Location = new System.Drawing.Point(11, 273);
            label67.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label67.Name = "label67";
            label67.Size = new System.Drawing.Size(81, 13);
            label67.TabIndex = 52;
            label67.Text = "Receber Atraso";
            // 
            // cmReceberAberto
            // 
            cmReceberAberto.AutoSize = true;
            cmReceberAberto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmReceberAberto.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmReceberAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmReceberAberto.Location = new System.Drawing.Point(105, 252);
            cmReceberAberto.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmReceberAberto.MinimumSize = new System.Drawing.Size(80, 2);
            cmReceberAberto.Name = "cmReceberAberto";
            cmReceberAberto.Size = new System.Drawing.Size(80, 15);
            cmReceberAberto.TabIndex = 51;
            cmReceberAberto.Text = "0,00";
            cmReceberAberto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label65
            // 
            label65.AutoSize = true;
            label65.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label65.Location = new System.Drawing.Point(11, 252);
            label65.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label65.Name = "label65";
            label65.Size = new System.Drawing.Size(82, 13);
            label65.TabIndex = 50;
            label65.Text = "Receber Aberto";
            // 
            // cmMorAtrasoFinanceiro
            // 
            cmMorAtrasoFinanceiro.AutoSize = true;
            cmMorAtrasoFinanceiro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmMorAtrasoFinanceiro.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmMorAtrasoFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmMorAtrasoFinanceiro.Location = new System.Drawing.Point(105, 231);
            cmMorAtrasoFinanceiro.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmMorAtrasoFinanceiro.MinimumSize = new System.Drawing.Size(80, 2);
            cmMorAtrasoFinanceiro.Name = "cmMorAtrasoFinanceiro";
            cmMorAtrasoFinanceiro.Size = new System.Drawing.Size(80, 15);
            cmMorAtrasoFinanceiro.TabIndex = 49;
            cmMorAtrasoFinanceiro.Text = "0,00";
            cmMorAtrasoFinanceiro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label63.Location = new System.Drawing.Point(11, 231);
            label63.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label63.Name = "label63";
            label63.Size = new System.Drawing.Size(66, 13);
            label63.TabIndex = 48;
            label63.Text = "Maior Atraso";
            // 
            // cmAtrasoMedioFinanceiro
            // 
            cmAtrasoMedioFinanceiro.AutoSize = true;
            cmAtrasoMedioFinanceiro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmAtrasoMedioFinanceiro.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmAtrasoMedioFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmAtrasoMedioFinanceiro.Location = new System.Drawing.Point(105, 210);
            cmAtrasoMedioFinanceiro.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmAtrasoMedioFinanceiro.MinimumSize = new System.Drawing.Size(80, 2);
            cmAtrasoMedioFinanceiro.Name = "cmAtrasoMedioFinanceiro";
            cmAtrasoMedioFinanceiro.Size = new System.Drawing.Size(80, 15);
            cmAtrasoMedioFinanceiro.TabIndex = 47;
            cmAtrasoMedioFinanceiro.Text = "0,00";
            cmAtrasoMedioFinanceiro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label61.Location = new System.Drawing.Point(11, 210);
            label61.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(69, 13);
            label61.TabIndex = 46;
            label61.Text = "Atraso Médio";
            // 
            // cmNumCompras
            // 
            cmNumCompras.AutoSize = true;
            cmNumCompras.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmNumCompras.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmNumCompras.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmNumCompras.Location = new System.Drawing.Point(105, 189);
            cmNumCompras.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmNumCompras.MinimumSize = new System.Drawing.Size(80, 2);
            cmNumCompras.Name = "cmNumCompras";
            cmNumCompras.Size = new System.Drawing.Size(80, 15);
            cmNumCompras.TabIndex = 45;
            cmNumCompras.Text = "0,00";
            cmNumCompras.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label59.Location = new System.Drawing.Point(11, 189);
            label59.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(73, 13);
            label59.TabIndex = 44;
            label59.Text = "Núm Compras";
            // 
            // cmRendaFinanceira
            // 
            cmRendaFinanceira.AutoSize = true;
            cmRendaFinanceira.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            cmRendaFinanceira.FlatStyle = System.Windows.Forms.FlatStyle.System;
            cmRendaFinanceira.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            cmRendaFinanceira.Location = new System.Drawing.Point(105, 168);
            cmRendaFinanceira.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            cmRendaFinanceira.MinimumSize = new System.Drawing.Size(80, 2);
            cmRendaFinanceira.Name = "cmRendaFinanceira";
            cmRendaFinanceira.Size = new System.Drawing.Size(80, 15);
            cmRendaFinanceira.TabIndex = 43;
            cmRendaFinanceira.Text = "0,00";
            cmRendaFinanceira.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label57.Location = new System.Drawing.Point(11, 168);
            label57.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label57.Name = "label57";
            label57.Size = new System.Drawing.Size(39, 13);
            label57.TabIndex = 42;
            label57.Text = "Renda";
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label56.Location = new System.Drawing.Point(17, 107);
            label56.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(89, 13);
            label56.TabIndex = 41;
            label56.Text = "Número de linhas";
            // 
            // cmAberto
            // 
            cmAberto.AutoSize = true;
            cmAberto.Checked = true;
            cmAberto.CheckState = System.Windows.Forms.CheckState.Checked;
            cmAberto.Location = new System.Drawing.Point(20, 67);
            cmAberto.Name = "cmAberto";
            cmAberto.Size = new System.Drawing.Size(75, 21);
            cmAberto.TabIndex = 40;
            cmAberto.TabStop = false;
            cmAberto.Text = "Aberto";
            cmAberto.UseVisualStyleBackColor = true;
            // 
            // cmLiquidado
            // 
            cmLiquidado.AutoSize = true;
            cmLiquidado.Checked = true;
            cmLiquidado.CheckState = System.Windows.Forms.CheckState.Checked;
            cmLiquidado.Location = new System.Drawing.Point(20, 87);
            cmLiquidado.Name = "cmLiquidado";
            cmLiquidado.Size = new System.Drawing.Size(99, 21);
            cmLiquidado.TabIndex = 39;
            cmLiquidado.TabStop = false;
            cmLiquidado.Text = "Liquidado";
            cmLiquidado.UseVisualStyleBackColor = true;
            // 
            // CmPesquisarFichaFinanceira
            // 
            CmPesquisarFichaFinanceira.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmPesquisarFichaFinanceira.Font = new System.Drawing.Font("Cascadia Mono", 9.75F, System.Drawing.FontStyle.Bold);
            CmPesquisarFichaFinanceira.Image = (System.Drawing.Image)resources.GetObject("CmPesquisarFichaFinanceira.Image");
            CmPesquisarFichaFinanceira.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmPesquisarFichaFinanceira.Location = new System.Drawing.Point(10, 9);
            CmPesquisarFichaFinanceira.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmPesquisarFichaFinanceira.Name = "CmPesquisarFichaFinanceira";
            CmPesquisarFichaFinanceira.Size = new System.Drawing.Size(160, 46);
            CmPesquisarFichaFinanceira.TabIndex = 38;
            CmPesquisarFichaFinanceira.Text = "Buscar Ficha";
            CmPesquisarFichaFinanceira.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmPesquisarFichaFinanceira.UseVisualStyleBackColor = true;
            CmPesquisarFichaFinanceira.Click += cmPesquisarFichaFinanceira_Click;
            // 
            // cmFichaFinanceira
            // 
            cmFichaFinanceira.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmFichaFinanceira.FullRowSelect = true;
            cmFichaFinanceira.GridLines = true;
            cmFichaFinanceira.Location = new System.Drawing.Point(216, 4);
            cmFichaFinanceira.Name = "cmFichaFinanceira";
            cmFichaFinanceira.Size = new System.Drawing.Size(681, 521);
            cmFichaFinanceira.TabIndex = 37;
            cmFichaFinanceira.UseCompatibleStateImageBehavior = false;
            cmFichaFinanceira.View = System.Windows.Forms.View.Details;
            // 
            // tabPage8
            // 
            tabPage8.Controls.Add(CmLinhasExtrato);
            tabPage8.Controls.Add(label60);
            tabPage8.Controls.Add(CmComItens);
            tabPage8.Controls.Add(CmPesquisarExtrato);
            tabPage8.Controls.Add(cmExtrato);
            tabPage8.Location = new System.Drawing.Point(4, 29);
            tabPage8.Name = "tabPage8";
            tabPage8.Padding = new System.Windows.Forms.Padding(3);
            tabPage8.Size = new System.Drawing.Size(903, 547);
            tabPage8.TabIndex = 8;
            tabPage8.Text = "Compras";
            tabPage8.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label60.Location = new System.Drawing.Point(4, 113);
            label60.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(63, 13);
            label60.TabIndex = 66;
            label60.Text = "Núm Linhas";
            // 
            // CmComItens
            // 
            CmComItens.AutoSize = true;
            CmComItens.Checked = true;
            CmComItens.CheckState = System.Windows.Forms.CheckState.Checked;
            CmComItens.Location = new System.Drawing.Point(10, 80);
            CmComItens.Name = "CmComItens";
            CmComItens.Size = new System.Drawing.Size(99, 21);
            CmComItens.TabIndex = 65;
            CmComItens.TabStop = false;
            CmComItens.Text = "Com Itens";
            CmComItens.UseVisualStyleBackColor = true;
            // 
            // CmPesquisarExtrato
            // 
            CmPesquisarExtrato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmPesquisarExtrato.Font = new System.Drawing.Font("Cascadia Mono", 9.75F);
            CmPesquisarExtrato.Image = (System.Drawing.Image)resources.GetObject("CmPesquisarExtrato.Image");
            CmPesquisarExtrato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmPesquisarExtrato.Location = new System.Drawing.Point(4, 20);
            CmPesquisarExtrato.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmPesquisarExtrato.Name = "CmPesquisarExtrato";
            CmPesquisarExtrato.Size = new System.Drawing.Size(114, 46);
            CmPesquisarExtrato.TabIndex = 64;
            CmPesquisarExtrato.Text = "Buscar Extrato";
            CmPesquisarExtrato.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmPesquisarExtrato.UseVisualStyleBackColor = true;
            CmPesquisarExtrato.Click += cmPesquisarExtrato_Click;
            // 
            // cmExtrato
            // 
            cmExtrato.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            cmExtrato.FullRowSelect = true;
            cmExtrato.GridLines = true;
            cmExtrato.Location = new System.Drawing.Point(132, 5);
            cmExtrato.Name = "cmExtrato";
            cmExtrato.Size = new System.Drawing.Size(771, 520);
            cmExtrato.TabIndex = 63;
            cmExtrato.UseCompatibleStateImageBehavior = false;
            cmExtrato.View = System.Windows.Forms.View.Details;
            // 
            // CmSair
            // 
            CmSair.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSair.Font = new System.Drawing.Font("Cascadia Mono", 11.25F, System.Drawing.FontStyle.Bold);
            CmSair.Image = Properties.Resources.Sair;
            CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmSair.Location = new System.Drawing.Point(932, 177);
            CmSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSair.Name = "CmSair";
            CmSair.Size = new System.Drawing.Size(125, 68);
            CmSair.TabIndex = 6;
            CmSair.Text = "&Sair";
            CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmSair.UseVisualStyleBackColor = false;
            CmSair.Click += cmSair_Click;
            CmSair.Leave += CmSair_Leave;
            // 
            // CmGravar
            // 
            CmGravar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            CmGravar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmGravar.Font = new System.Drawing.Font("Cascadia Mono", 11.25F, System.Drawing.FontStyle.Bold);
            CmGravar.Image = Properties.Resources.Gravar;
            CmGravar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmGravar.Location = new System.Drawing.Point(932, 76);
            CmGravar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmGravar.Name = "CmGravar";
            CmGravar.Size = new System.Drawing.Size(125, 68);
            CmGravar.TabIndex = 4;
            CmGravar.Text = "&Gravar";
            CmGravar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmGravar.UseVisualStyleBackColor = false;
            CmGravar.Click += CmGravar_Click;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label4.ForeColor = System.Drawing.Color.Red;
            label4.Location = new System.Drawing.Point(937, 152);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(121, 15);
            label4.TabIndex = 32;
            label4.Text = "Gravação inoperante";
            // 
            // FmCliforCredito
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            ClientSize = new System.Drawing.Size(1072, 661);
            Controls.Add(label4);
            Controls.Add(tabControl1);
            Controls.Add(CmId);
            Controls.Add(CmSair);
            Controls.Add(CmGravar);
            Controls.Add(label1);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Name = "FmCliforCredito";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "CliFor - Crédito";
            Load += fm_Load;
            KeyPress += fm_KeyPress;
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            tabControl1.ResumeLayout(false);
            cmTab.ResumeLayout(false);
            cmTab.PerformLayout();
            tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)CmAnotacoes).EndInit();
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            tabPage7.ResumeLayout(false);
            tabPage7.PerformLayout();
            tabPage8.ResumeLayout(false);
            tabPage8.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
