using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVio.Comercial
{
    public partial class FmContratos : Form
    {
        /// <summary>
        /// Builds controls and wires events; BeginInit/SuspendLayout must precede setup,
        /// EndInit/ResumeLayout follow.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FmContratos));
            label1 = new Label();
            CmGravar = new Button();
            CmExcluir = new Button();
            CmSair = new Button();
            CmFuncoes = new ComboBox();
            TbId = new TextBox();
            cmTip = new ToolTip(components);
            CmCliente = new TextBox();
            CmNumeroComplemento = new TextBox();
            CmValorContrato = new TextBox();
            CmValorImplantacao = new TextBox();
            CmNumParcelas = new TextBox();
            CmValorParcela = new TextBox();
            CmIdAditivo = new TextBox();
            CmVrMensalAditivo = new TextBox();
            CmParcelasAditivo = new TextBox();
            CmValorAditivo = new TextBox();
            CmArquivoAnexo = new TextBox();
            CmIdAnexo = new TextBox();
            CmVerbaItem = new TextBox();
            CmVerbaParcela = new TextBox();
            CmErro = new ErrorProvider(components);
            CmTexto = new TextBox();
            label15 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            label6 = new Label();
            CmClienteNome = new Label();
            tabControl1 = new TabControl();
            CmAbaItens = new TabPage();
            label51 = new Label();
            TbOrcamento = new TextBox();
            CmDiaFaturamento = new TextBox();
            label45 = new Label();
            CmCCustoItem = new ComboBox();
            label48 = new Label();
            CmCPG = new ComboBox();
            label46 = new Label();
            CmTextoNotaItem = new TextBox();
            label28 = new Label();
            CmTextoItem = new TextBox();
            label5 = new Label();
            label44 = new Label();
            CmCodMunicipio = new TextBox();
            CmLista = new ListView();
            CmStatusItem = new ComboBox();
            label19 = new Label();
            CmExcluirItem = new Button();
            CmEditarItem = new Button();
            CmCFOP = new ComboBox();
            CmVendedores = new ComboBox();
            label16 = new Label();
            label14 = new Label();
            label8 = new Label();
            CmServicoNome = new TextBox();
            label11 = new Label();
            CmMeses = new TextBox();
            CmUnidade = new Label();
            label12 = new Label();
            CmVrUnitario = new TextBox();
            label13 = new Label();
            CmQuantidade = new TextBox();
            label17 = new Label();
            CmServico = new TextBox();
            label18 = new Label();
            CmItem = new TextBox();
            CmAbaComplementos = new TabPage();
            CmDataCancelamento = new DateTimePicker();
            label30 = new Label();
            label29 = new Label();
            label27 = new Label();
            label26 = new Label();
            label25 = new Label();
            CmDataVigenciaInicial = new DateTimePicker();
            label23 = new Label();
            CmDataVigenciaFinal = new DateTimePicker();
            label22 = new Label();
            CmObjeto = new TextBox();
            label21 = new Label();
            CmDataUltFaturamento = new DateTimePicker();
            label20 = new Label();
            CmDataContrato = new DateTimePicker();
            label24 = new Label();
            label7 = new Label();
            CmAbaAditivos = new TabPage();
            CmStatusAditivo = new ComboBox();
            CmListaAditivos = new ListView();
            CmExcluirAditivo = new Button();
            CmEditarAditivo = new Button();
            CmObservacaoAditivo = new TextBox();
            label39 = new Label();
            label37 = new Label();
            label35 = new Label();
            label36 = new Label();
            label38 = new Label();
            CmDataInicialAditivo = new DateTimePicker();
            label34 = new Label();
            CmDataFinalAditivo = new DateTimePicker();
            label33 = new Label();
            CmDataAditivo = new DateTimePicker();
            label32 = new Label();
            label31 = new Label();
            CmAbaArquivos = new TabPage();
            CmVisualizarArquivo = new Button();
            CmSelecionarArquivo = new Button();
            CmListaAnexos = new ListView();
            CmExcluirAnexo = new Button();
            CmEditarAnexo = new Button();
            CmObservacaoAnexo = new TextBox();
            label40 = new Label();
            label41 = new Label();
            CmDataAnexo = new DateTimePicker();
            label42 = new Label();
            label43 = new Label();
            CmTabNotas = new TabPage();
            CmNotasProprias = new ListView();
            tabPage1 = new TabPage();
            CmNotasTerceiros = new ListView();
            tabPage2 = new TabPage();
            CmResumo = new ListView();
            CmTabFluxo = new TabPage();
            CmFluxo = new ListView();
            CmAbaPrevisoes = new TabPage();
            CmVerbaLista = new ListView();
            label50 = new Label();
            CmVerbaExcluir = new Button();
            CmVerbaEditar = new Button();
            CmVerbaValor = new TextBox();
            label9 = new Label();
            CmVerbaData = new DateTimePicker();
            label10 = new Label();
            label49 = new Label();
            label47 = new Label();
            CmTipo = new ComboBox();
            CmCCusto = new ComboBox();
            CmStatus = new ComboBox();
            CmNatureza = new ComboBox();
            ((ISupportInitialize)CmErro).BeginInit();
            tabControl1.SuspendLayout();
            CmAbaItens.SuspendLayout();
            CmAbaComplementos.SuspendLayout();
            CmAbaAditivos.SuspendLayout();
            CmAbaArquivos.SuspendLayout();
            CmTabNotas.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            CmTabFluxo.SuspendLayout();
            CmAbaPrevisoes.SuspendLayout();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F);
            label1.Location = new Point(6, 18);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(83, 15);
            label1.TabIndex = 0;
            label1.Text = "Id do Contrato";
            // 
            // CmGravar
            // 
            CmGravar.FlatStyle = FlatStyle.Flat;
            CmGravar.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            CmGravar.Image = global::TortaVio.Properties.Resources.Gravar;
            CmGravar.ImageAlign = ContentAlignment.MiddleLeft;
            CmGravar.Location = new Point(376, 590);
            CmGravar.Margin = new Padding(2, 3, 2, 3);
            CmGravar.Name = "CmGravar";
            CmGravar.Size = new Size(127, 65);
            CmGravar.TabIndex = 45;
            CmGravar.Text = "&Gravar";
            CmGravar.TextAlign = ContentAlignment.MiddleRight;
            CmGravar.UseVisualStyleBackColor = true;
            CmGravar.Click += new System.EventHandler(CmGravar_Click);
            // 
            // CmExcluir
            // 
            CmExcluir.FlatStyle = FlatStyle.Flat;
            CmExcluir.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            CmExcluir.Image = global::TortaVio.Properties.Resources.Excluir;
            CmExcluir.ImageAlign = ContentAlignment.MiddleLeft;
            CmExcluir.Location = new Point(505, 590);
            CmExcluir.Margin = new Padding(2, 3, 2, 3);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new Size(127, 65);
            CmExcluir.TabIndex = 46;
            CmExcluir.Text = "&Excluir";
            CmExcluir.TextAlign = ContentAlignment.MiddleRight;
            CmExcluir.UseVisualStyleBackColor = true;
            CmExcluir.Click += new System.EventHandler(CmExcluir_Click);
            // 
            // CmSair
            // 
            CmSair.FlatStyle = FlatStyle.Flat;
            CmSair.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
            CmSair.Image = global::TortaVio.Properties.Resources.Sair;
            CmSair.ImageAlign = ContentAlignment.MiddleLeft;
            CmSair.Location = new Point(634, 590);
            CmSair.Margin = new Padding(2, 3, 2, 3);
            CmSair.Name = "CmSair";
            CmSair.Size = new Size(127, 65);
            CmSair.TabIndex = 47;
            CmSair.Text = "&Sair";
            CmSair.TextAlign = ContentAlignment.MiddleRight;
            CmSair.UseVisualStyleBackColor = true;
            CmSair.Click += new System.EventHandler(CmSair_Click);
            // 
            // CmFuncoes
            // 
            CmFuncoes.BackColor = Color.FromArgb(255, 255, 192);
            CmFuncoes.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFuncoes.DropDownWidth = 250;
            CmFuncoes.FlatStyle = FlatStyle.Flat;
            CmFuncoes.Font = new Font("Microsoft Sans Serif", 9F);
            CmFuncoes.FormattingEnabled = true;
            CmFuncoes.Location = new Point(998, 18);
            CmFuncoes.Margin = new Padding(2, 3, 2, 3);
            CmFuncoes.Name = "CmFuncoes";
            CmFuncoes.Size = new Size(123, 23);
            CmFuncoes.TabIndex = 18;
            CmFuncoes.TabStop = false;
            CmFuncoes.SelectedValueChanged += new System.EventHandler(BtFuncoes_SelectedIndexChanged);
            // 
            // TbId
            // 
            TbId.CharacterCasing = CharacterCasing.Upper;
            TbId.Font = new Font("Microsoft Sans Serif", 9F);
            TbId.Location = new Point(100, 15);
            TbId.MaxLength = 16;
            TbId.Name = "TbId";
            TbId.Size = new Size(66, 21);
            TbId.TabIndex = 1;
            TbId.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(TbId, "\r\n");
            TbId.Enter += new System.EventHandler(CmId_Enter);
            TbId.KeyDown += new KeyEventHandler(CmId_KeyDown);
            TbId.Leave += new System.EventHandler(CmId_Leave);
            // 
            // cmTip
            // 
            cmTip.IsBalloon = true;
            cmTip.ShowAlways = true;
            // 
            // CmCliente
            // 
            CmCliente.CharacterCasing = CharacterCasing.Upper;
            CmCliente.Font = new Font("Microsoft Sans Serif", 9F);
            CmCliente.Location = new Point(100, 48);
            CmCliente.MaxLength = 16;
            CmCliente.Name = "CmCliente";
            CmCliente.Size = new Size(66, 21);
            CmCliente.TabIndex = 3;
            cmTip.SetToolTip(CmCliente, "\r\n");
            CmCliente.KeyDown += new KeyEventHandler(CmCliente_KeyDown);
            CmCliente.Leave += new System.EventHandler(CmCliente_Leave);
            // 
            // CmNumeroComplemento
            // 
            CmNumeroComplemento.Font = new Font("Microsoft Sans Serif", 9F);
            CmNumeroComplemento.Location = new Point(256, 56);
            CmNumeroComplemento.MaxLength = 60;
            CmNumeroComplemento.Name = "CmNumeroComplemento";
            CmNumeroComplemento.Size = new Size(350, 21);
            CmNumeroComplemento.TabIndex = 1;
            cmTip.SetToolTip(CmNumeroComplemento, "\r\n");
            // 
            // CmValorContrato
            // 
            CmValorContrato.CharacterCasing = CharacterCasing.Upper;
            CmValorContrato.Font = new Font("Microsoft Sans Serif", 9F);
            CmValorContrato.Location = new Point(505, 94);
            CmValorContrato.MaxLength = 16;
            CmValorContrato.Name = "CmValorContrato";
            CmValorContrato.Size = new Size(101, 21);
            CmValorContrato.TabIndex = 13;
            CmValorContrato.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmValorContrato, "\r\n");
            // 
            // CmValorImplantacao
            // 
            CmValorImplantacao.CharacterCasing = CharacterCasing.Upper;
            CmValorImplantacao.Font = new Font("Microsoft Sans Serif", 9F);
            CmValorImplantacao.Location = new Point(505, 134);
            CmValorImplantacao.MaxLength = 16;
            CmValorImplantacao.Name = "CmValorImplantacao";
            CmValorImplantacao.Size = new Size(101, 21);
            CmValorImplantacao.TabIndex = 15;
            CmValorImplantacao.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmValorImplantacao, "\r\n");
            // 
            // CmNumParcelas
            // 
            CmNumParcelas.CharacterCasing = CharacterCasing.Upper;
            CmNumParcelas.Font = new Font("Microsoft Sans Serif", 9F);
            CmNumParcelas.Location = new Point(505, 174);
            CmNumParcelas.MaxLength = 16;
            CmNumParcelas.Name = "CmNumParcelas";
            CmNumParcelas.Size = new Size(101, 21);
            CmNumParcelas.TabIndex = 17;
            CmNumParcelas.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmNumParcelas, "\r\n");
            // 
            // CmValorParcela
            // 
            CmValorParcela.CharacterCasing = CharacterCasing.Upper;
            CmValorParcela.Font = new Font("Microsoft Sans Serif", 9F);
            CmValorParcela.Location = new Point(505, 214);
            CmValorParcela.MaxLength = 16;
            CmValorParcela.Name = "CmValorParcela";
            CmValorParcela.Size = new Size(101, 21);
            CmValorParcela.TabIndex = 19;
            CmValorParcela.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmValorParcela, "\r\n");
            // 
            // CmIdAditivo
            // 
            CmIdAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmIdAditivo.Location = new Point(66, 20);
            CmIdAditivo.MaxLength = 40;
            CmIdAditivo.Name = "CmIdAditivo";
            CmIdAditivo.Size = new Size(101, 21);
            CmIdAditivo.TabIndex = 1;
            cmTip.SetToolTip(CmIdAditivo, "\r\n");
            CmIdAditivo.Enter += new System.EventHandler(CmIdAditivo_Enter);
            CmIdAditivo.Leave += new System.EventHandler(CmIdAditivo_Leave);
            // 
            // CmVrMensalAditivo
            // 
            CmVrMensalAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmVrMensalAditivo.Location = new Point(412, 79);
            CmVrMensalAditivo.MaxLength = 16;
            CmVrMensalAditivo.Name = "CmVrMensalAditivo";
            CmVrMensalAditivo.Size = new Size(102, 21);
            CmVrMensalAditivo.TabIndex = 15;
            CmVrMensalAditivo.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmVrMensalAditivo, "\r\n");
            CmVrMensalAditivo.Leave += new System.EventHandler(CmVrMensalAditivo_Leave);
            // 
            // CmParcelasAditivo
            // 
            CmParcelasAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmParcelasAditivo.Location = new Point(268, 79);
            CmParcelasAditivo.MaxLength = 16;
            CmParcelasAditivo.Name = "CmParcelasAditivo";
            CmParcelasAditivo.Size = new Size(49, 21);
            CmParcelasAditivo.TabIndex = 13;
            CmParcelasAditivo.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmParcelasAditivo, "\r\n");
            CmParcelasAditivo.Leave += new System.EventHandler(CmParcelasAditivo_Leave);
            // 
            // CmValorAditivo
            // 
            CmValorAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmValorAditivo.Location = new Point(66, 79);
            CmValorAditivo.MaxLength = 16;
            CmValorAditivo.Name = "CmValorAditivo";
            CmValorAditivo.Size = new Size(101, 21);
            CmValorAditivo.TabIndex = 11;
            CmValorAditivo.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmValorAditivo, "\r\n");
            CmValorAditivo.Leave += new System.EventHandler(CmValorAditivo_Leave);
            // 
            // CmArquivoAnexo
            // 
            CmArquivoAnexo.Font = new Font("Microsoft Sans Serif", 9F);
            CmArquivoAnexo.Location = new Point(68, 45);
            CmArquivoAnexo.MaxLength = 180;
            CmArquivoAnexo.Multiline = true;
            CmArquivoAnexo.Name = "CmArquivoAnexo";
            CmArquivoAnexo.Size = new Size(290, 65);
            CmArquivoAnexo.TabIndex = 5;
            cmTip.SetToolTip(CmArquivoAnexo, "\r\n");
            CmArquivoAnexo.Leave += new System.EventHandler(CmArquivoAnexo_Leave);
            // 
            // CmIdAnexo
            // 
            CmIdAnexo.Font = new Font("Microsoft Sans Serif", 9F);
            CmIdAnexo.Location = new Point(68, 19);
            CmIdAnexo.MaxLength = 40;
            CmIdAnexo.Name = "CmIdAnexo";
            CmIdAnexo.Size = new Size(101, 21);
            CmIdAnexo.TabIndex = 1;
            cmTip.SetToolTip(CmIdAnexo, "\r\n");
            CmIdAnexo.Leave += new System.EventHandler(CmIdAnexo_Leave);
            // 
            // CmVerbaItem
            // 
            CmVerbaItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmVerbaItem.Location = new Point(68, 27);
            CmVerbaItem.MaxLength = 40;
            CmVerbaItem.Name = "CmVerbaItem";
            CmVerbaItem.Size = new Size(53, 21);
            CmVerbaItem.TabIndex = 1;
            CmVerbaItem.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmVerbaItem, "\r\n");
            CmVerbaItem.Leave += new System.EventHandler(CmItemVerba_Leave);
            // 
            // CmVerbaParcela
            // 
            CmVerbaParcela.Font = new Font("Microsoft Sans Serif", 9F);
            CmVerbaParcela.Location = new Point(69, 63);
            CmVerbaParcela.MaxLength = 8;
            CmVerbaParcela.Name = "CmVerbaParcela";
            CmVerbaParcela.Size = new Size(53, 21);
            CmVerbaParcela.TabIndex = 3;
            CmVerbaParcela.TextAlign = HorizontalAlignment.Right;
            cmTip.SetToolTip(CmVerbaParcela, "\r\n");
            CmVerbaParcela.Leave += new System.EventHandler(CmParcelaVerba_Leave);
            // 
            // CmErro
            // 
            CmErro.ContainerControl = this;
            // 
            // CmTexto
            // 
            CmTexto.Font = new Font("Microsoft Sans Serif", 9F);
            CmTexto.Location = new Point(632, 67);
            CmTexto.MaxLength = 6000;
            CmTexto.Multiline = true;
            CmTexto.Name = "CmTexto";
            CmTexto.ScrollBars = ScrollBars.Vertical;
            CmTexto.Size = new Size(481, 73);
            CmTexto.TabIndex = 16;
            CmTexto.Leave += new System.EventHandler(CmTexto_Leave);
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new Font("Microsoft Sans Serif", 9F);
            label15.Location = new Point(6, 85);
            label15.Margin = new Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new Size(31, 15);
            label15.TabIndex = 5;
            label15.Text = "Tipo";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F);
            label2.Location = new Point(634, 49);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(37, 15);
            label2.TabIndex = 15;
            label2.Text = "Texto";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F);
            label3.Location = new Point(6, 121);
            label3.Margin = new Padding(2, 0, 2, 0);
            label3.Name = "label3";
            label3.Size = new Size(41, 15);
            label3.TabIndex = 7;
            label3.Text = "Status";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F);
            label4.Location = new Point(332, 121);
            label4.Margin = new Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new Size(57, 15);
            label4.TabIndex = 11;
            label4.Text = "Natureza";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F);
            label6.Location = new Point(6, 51);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(45, 15);
            label6.TabIndex = 2;
            label6.Text = "Cliente";
            // 
            // CmClienteNome
            // 
            CmClienteNome.AutoSize = true;
            CmClienteNome.Font = new Font("Microsoft Sans Serif", 9F);
            CmClienteNome.ForeColor = SystemColors.HotTrack;
            CmClienteNome.Location = new Point(170, 51);
            CmClienteNome.Margin = new Padding(2, 0, 2, 0);
            CmClienteNome.Name = "CmClienteNome";
            CmClienteNome.Size = new Size(21, 15);
            CmClienteNome.TabIndex = 4;
            CmClienteNome.Text = ">>";
            // 
            // tabControl1
            // 
            tabControl1.Appearance = TabAppearance.Buttons;
            tabControl1.Controls.Add(CmAbaItens);
            tabControl1.Controls.Add(CmAbaComplementos);
            tabControl1.Controls.Add(CmAbaAditivos);
            tabControl1.Controls.Add(CmAbaArquivos);
            tabControl1.Controls.Add(CmTabNotas);
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Controls.Add(CmTabFluxo);
            tabControl1.Controls.Add(CmAbaPrevisoes);
            tabControl1.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            tabControl1.Location = new Point(12, 158);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(1113, 426);
            tabControl1.TabIndex = 17;
            tabControl1.TabStop = false;
            // 
            // CmAbaItens
            // 
            CmAbaItens.Controls.Add(label51);
            CmAbaItens.Controls.Add(TbOrcamento);
            CmAbaItens.Controls.Add(CmDiaFaturamento);
            CmAbaItens.Controls.Add(label45);
            CmAbaItens.Controls.Add(CmCCustoItem);
            CmAbaItens.Controls.Add(label48);
            CmAbaItens.Controls.Add(CmCPG);
            CmAbaItens.Controls.Add(label46);
            CmAbaItens.Controls.Add(CmTextoNotaItem);
            CmAbaItens.Controls.Add(label28);
            CmAbaItens.Controls.Add(CmTextoItem);
            CmAbaItens.Controls.Add(label5);
            CmAbaItens.Controls.Add(label44);
            CmAbaItens.Controls.Add(CmCodMunicipio);
            CmAbaItens.Controls.Add(CmLista);
            CmAbaItens.Controls.Add(CmStatusItem);
            CmAbaItens.Controls.Add(label19);
            CmAbaItens.Controls.Add(CmExcluirItem);
            CmAbaItens.Controls.Add(CmEditarItem);
            CmAbaItens.Controls.Add(CmCFOP);
            CmAbaItens.Controls.Add(CmVendedores);
            CmAbaItens.Controls.Add(label16);
            CmAbaItens.Controls.Add(label14);
            CmAbaItens.Controls.Add(label8);
            CmAbaItens.Controls.Add(CmServicoNome);
            CmAbaItens.Controls.Add(label11);
            CmAbaItens.Controls.Add(CmMeses);
            CmAbaItens.Controls.Add(CmUnidade);
            CmAbaItens.Controls.Add(label12);
            CmAbaItens.Controls.Add(CmVrUnitario);
            CmAbaItens.Controls.Add(label13);
            CmAbaItens.Controls.Add(CmQuantidade);
            CmAbaItens.Controls.Add(label17);
            CmAbaItens.Controls.Add(CmServico);
            CmAbaItens.Controls.Add(label18);
            CmAbaItens.Controls.Add(CmItem);
            CmAbaItens.Location = new Point(4, 30);
            CmAbaItens.Name = "CmAbaItens";
            CmAbaItens.Padding = new Padding(3);
            CmAbaItens.Size = new Size(1105, 392);
            CmAbaItens.TabIndex = 0;
            CmAbaItens.Text = "Itens";
            CmAbaItens.UseVisualStyleBackColor = true;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new Font("Microsoft Sans Serif", 9F);
            label51.Location = new Point(819, 100);
            label51.Margin = new Padding(2, 0, 2, 0);
            label51.Name = "label51";
            label51.Size = new Size(68, 15);
            label51.TabIndex = 34;
            label51.Text = "Orçamento";
            // 
            // TbOrcamento
            // 
            TbOrcamento.BackColor = Color.Cornsilk;
            TbOrcamento.Font = new Font("Microsoft Sans Serif", 9F);
            TbOrcamento.Location = new Point(890, 97);
            TbOrcamento.MaxLength = 7;
            TbOrcamento.Name = "TbOrcamento";
            TbOrcamento.Size = new Size(71, 21);
            TbOrcamento.TabIndex = 35;
            TbOrcamento.TabStop = false;
            TbOrcamento.TextAlign = HorizontalAlignment.Right;
            TbOrcamento.KeyDown += new KeyEventHandler(TbOrcamento_KeyDown);
            TbOrcamento.Leave += new System.EventHandler(TbOrcamento_Leave);
            // 
            // CmDiaFaturamento
            // 
            CmDiaFaturamento.BackColor = Color.Cornsilk;
            CmDiaFaturamento.Font = new Font("Microsoft Sans Serif", 9F);
            CmDiaFaturamento.Location = new Point(136, 97);
            CmDiaFaturamento.MaxLength = 7;
            CmDiaFaturamento.Name = "CmDiaFaturamento";
            CmDiaFaturamento.Size = new Size(38, 21);
            CmDiaFaturamento.TabIndex = 22;
            CmDiaFaturamento.TabStop = false;
            CmDiaFaturamento.TextAlign = HorizontalAlignment.Right;
            CmDiaFaturamento.Leave += new System.EventHandler(CmDiaFaturamento_Leave);
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new Font("Microsoft Sans Serif", 9F);
            label45.Location = new Point(76, 100);
            label45.Margin = new Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new Size(49, 15);
            label45.TabIndex = 21;
            label45.Text = "Dia Fat.";
            // 
            // CmCCustoItem
            // 
            CmCCustoItem.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCCustoItem.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCCustoItem.BackColor = Color.Cornsilk;
            CmCCustoItem.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCCustoItem.FlatStyle = FlatStyle.Popup;
            CmCCustoItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmCCustoItem.FormattingEnabled = true;
            CmCCustoItem.Location = new Point(137, 37);
            CmCCustoItem.Margin = new Padding(2, 3, 2, 3);
            CmCCustoItem.Name = "CmCCustoItem";
            CmCCustoItem.Size = new Size(243, 23);
            CmCCustoItem.TabIndex = 12;
            CmCCustoItem.TabStop = false;
            CmCCustoItem.KeyDown += new KeyEventHandler(CbCCusto_KeyDown);
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.Font = new Font("Microsoft Sans Serif", 9F);
            label48.Location = new Point(76, 40);
            label48.Margin = new Padding(2, 0, 2, 0);
            label48.Name = "label48";
            label48.Size = new Size(49, 15);
            label48.TabIndex = 11;
            label48.Text = "C Custo";
            // 
            // CmCPG
            // 
            CmCPG.BackColor = Color.Cornsilk;
            CmCPG.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCPG.FlatStyle = FlatStyle.Popup;
            CmCPG.Font = new Font("Microsoft Sans Serif", 9F);
            CmCPG.FormattingEnabled = true;
            CmCPG.Location = new Point(478, 97);
            CmCPG.Margin = new Padding(2, 3, 2, 3);
            CmCPG.Name = "CmCPG";
            CmCPG.Size = new Size(304, 23);
            CmCPG.TabIndex = 26;
            CmCPG.TabStop = false;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new Font("Microsoft Sans Serif", 9F);
            label46.Location = new Point(417, 100);
            label46.Margin = new Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new Size(59, 15);
            label46.TabIndex = 25;
            label46.Text = "Condição";
            // 
            // CmTextoNotaItem
            // 
            CmTextoNotaItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmTextoNotaItem.Location = new Point(76, 173);
            CmTextoNotaItem.MaxLength = 6000;
            CmTextoNotaItem.Multiline = true;
            CmTextoNotaItem.Name = "CmTextoNotaItem";
            CmTextoNotaItem.ScrollBars = ScrollBars.Vertical;
            CmTextoNotaItem.Size = new Size(894, 33);
            CmTextoNotaItem.TabIndex = 30;
            CmTextoNotaItem.TabStop = false;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new Font("Microsoft Sans Serif", 9F);
            label28.Location = new Point(9, 173);
            label28.Margin = new Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new Size(56, 15);
            label28.TabIndex = 29;
            label28.Text = "Texto NF";
            // 
            // CmTextoItem
            // 
            CmTextoItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmTextoItem.Location = new Point(76, 136);
            CmTextoItem.MaxLength = 6000;
            CmTextoItem.Multiline = true;
            CmTextoItem.Name = "CmTextoItem";
            CmTextoItem.ScrollBars = ScrollBars.Vertical;
            CmTextoItem.Size = new Size(894, 33);
            CmTextoItem.TabIndex = 28;
            CmTextoItem.TabStop = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9F);
            label5.Location = new Point(9, 136);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(37, 15);
            label5.TabIndex = 27;
            label5.Text = "Texto";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new Font("Microsoft Sans Serif", 9F);
            label44.Location = new Point(826, 70);
            label44.Margin = new Padding(2, 0, 2, 0);
            label44.Name = "label44";
            label44.Size = new Size(61, 15);
            label44.TabIndex = 13;
            label44.Text = "Município";
            // 
            // CmCodMunicipio
            // 
            CmCodMunicipio.BackColor = Color.Cornsilk;
            CmCodMunicipio.Font = new Font("Microsoft Sans Serif", 9F);
            CmCodMunicipio.Location = new Point(890, 67);
            CmCodMunicipio.MaxLength = 7;
            CmCodMunicipio.Name = "CmCodMunicipio";
            CmCodMunicipio.Size = new Size(71, 21);
            CmCodMunicipio.TabIndex = 14;
            CmCodMunicipio.TabStop = false;
            CmCodMunicipio.KeyDown += new KeyEventHandler(CmCodMunicipio_KeyDown);
            CmCodMunicipio.Leave += new System.EventHandler(CmCodMunicipio_Leave);
            // 
            // CmLista
            // 
            CmLista.Font = new Font("Microsoft Sans Serif", 9F);
            CmLista.FullRowSelect = true;
            CmLista.GridLines = true;
            CmLista.HoverSelection = true;
            CmLista.Location = new Point(3, 222);
            CmLista.Margin = new Padding(2);
            CmLista.Name = "CmLista";
            CmLista.Size = new Size(1100, 168);
            CmLista.TabIndex = 31;
            CmLista.TabStop = false;
            CmLista.UseCompatibleStateImageBehavior = false;
            CmLista.View = View.Details;
            CmLista.Click += new System.EventHandler(CmLista_Click);
            // 
            // CmStatusItem
            // 
            CmStatusItem.BackColor = Color.Cornsilk;
            CmStatusItem.DropDownStyle = ComboBoxStyle.DropDownList;
            CmStatusItem.FlatStyle = FlatStyle.Popup;
            CmStatusItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmStatusItem.FormattingEnabled = true;
            CmStatusItem.Location = new Point(890, 37);
            CmStatusItem.Margin = new Padding(2, 3, 2, 3);
            CmStatusItem.Name = "CmStatusItem";
            CmStatusItem.Size = new Size(71, 23);
            CmStatusItem.TabIndex = 16;
            CmStatusItem.TabStop = false;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new Font("Microsoft Sans Serif", 9F);
            label19.Location = new Point(846, 40);
            label19.Margin = new Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new Size(41, 15);
            label19.TabIndex = 15;
            label19.Text = "Status";
            // 
            // CmExcluirItem
            // 
            CmExcluirItem.BackColor = Color.Cornsilk;
            CmExcluirItem.FlatStyle = FlatStyle.Flat;
            CmExcluirItem.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmExcluirItem.ImageAlign = ContentAlignment.MiddleRight;
            CmExcluirItem.Location = new Point(994, 44);
            CmExcluirItem.Margin = new Padding(2, 3, 2, 3);
            CmExcluirItem.Name = "CmExcluirItem";
            CmExcluirItem.Size = new Size(103, 30);
            CmExcluirItem.TabIndex = 42;
            CmExcluirItem.TabStop = false;
            CmExcluirItem.Text = "Excluir Item";
            CmExcluirItem.UseVisualStyleBackColor = false;
            CmExcluirItem.Click += new System.EventHandler(CmExcluirItem_Click);
            // 
            // CmEditarItem
            // 
            CmEditarItem.BackColor = Color.Cornsilk;
            CmEditarItem.FlatStyle = FlatStyle.Flat;
            CmEditarItem.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmEditarItem.ImageAlign = ContentAlignment.MiddleRight;
            CmEditarItem.Location = new Point(994, 10);
            CmEditarItem.Margin = new Padding(2, 3, 2, 3);
            CmEditarItem.Name = "CmEditarItem";
            CmEditarItem.Size = new Size(103, 30);
            CmEditarItem.TabIndex = 41;
            CmEditarItem.Text = "Incluir Item";
            CmEditarItem.UseVisualStyleBackColor = false;
            CmEditarItem.Click += new System.EventHandler(CmEditarItem_Click);
            // 
            // CmCFOP
            // 
            CmCFOP.BackColor = Color.Cornsilk;
            CmCFOP.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCFOP.FlatStyle = FlatStyle.Popup;
            CmCFOP.Font = new Font("Microsoft Sans Serif", 9F);
            CmCFOP.FormattingEnabled = true;
            CmCFOP.Location = new Point(478, 67);
            CmCFOP.Margin = new Padding(2, 3, 2, 3);
            CmCFOP.Name = "CmCFOP";
            CmCFOP.Size = new Size(304, 23);
            CmCFOP.TabIndex = 20;
            CmCFOP.TabStop = false;
            // 
            // CmVendedores
            // 
            CmVendedores.BackColor = Color.Cornsilk;
            CmVendedores.DropDownStyle = ComboBoxStyle.DropDownList;
            CmVendedores.FlatStyle = FlatStyle.Popup;
            CmVendedores.Font = new Font("Microsoft Sans Serif", 9F);
            CmVendedores.FormattingEnabled = true;
            CmVendedores.Location = new Point(137, 67);
            CmVendedores.Margin = new Padding(2, 3, 2, 3);
            CmVendedores.Name = "CmVendedores";
            CmVendedores.Size = new Size(242, 23);
            CmVendedores.TabIndex = 18;
            CmVendedores.TabStop = false;
            CmVendedores.Leave += new System.EventHandler(CmVendedores_Leave);
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new Font("Microsoft Sans Serif", 9F);
            label16.Location = new Point(76, 70);
            label16.Margin = new Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new Size(60, 15);
            label16.TabIndex = 17;
            label16.Text = "Vendedor";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 9F);
            label14.Location = new Point(417, 70);
            label14.Margin = new Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new Size(39, 15);
            label14.TabIndex = 19;
            label14.Text = "CFOP";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F);
            label8.Location = new Point(249, 14);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(41, 15);
            label8.TabIndex = 4;
            label8.Text = "Nome";
            // 
            // CmServicoNome
            // 
            CmServicoNome.BackColor = Color.Cornsilk;
            CmServicoNome.Font = new Font("Microsoft Sans Serif", 9F);
            CmServicoNome.Location = new Point(295, 11);
            CmServicoNome.MaxLength = 120;
            CmServicoNome.Name = "CmServicoNome";
            CmServicoNome.Size = new Size(329, 21);
            CmServicoNome.TabIndex = 5;
            CmServicoNome.Leave += new System.EventHandler(CmServicoNome_Leave);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 9F);
            label11.Location = new Point(183, 100);
            label11.Margin = new Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new Size(44, 15);
            label11.TabIndex = 23;
            label11.Text = "Meses";
            // 
            // CmMeses
            // 
            CmMeses.BackColor = Color.Cornsilk;
            CmMeses.Font = new Font("Microsoft Sans Serif", 9F);
            CmMeses.Location = new Point(230, 97);
            CmMeses.MaxLength = 20;
            CmMeses.Name = "CmMeses";
            CmMeses.Size = new Size(38, 21);
            CmMeses.TabIndex = 24;
            CmMeses.TabStop = false;
            CmMeses.TextAlign = HorizontalAlignment.Right;
            // 
            // CmUnidade
            // 
            CmUnidade.AutoSize = true;
            CmUnidade.Font = new Font("Microsoft Sans Serif", 9F);
            CmUnidade.Location = new Point(785, 13);
            CmUnidade.Margin = new Padding(2, 0, 2, 0);
            CmUnidade.Name = "CmUnidade";
            CmUnidade.Size = new Size(26, 15);
            CmUnidade.TabIndex = 8;
            CmUnidade.Text = "Un.";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Microsoft Sans Serif", 9F);
            label12.Location = new Point(848, 14);
            label12.Margin = new Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new Size(39, 15);
            label12.TabIndex = 9;
            label12.Text = "Preço";
            // 
            // CmVrUnitario
            // 
            CmVrUnitario.BackColor = Color.Cornsilk;
            CmVrUnitario.Font = new Font("Microsoft Sans Serif", 9F);
            CmVrUnitario.Location = new Point(890, 11);
            CmVrUnitario.MaxLength = 20;
            CmVrUnitario.Name = "CmVrUnitario";
            CmVrUnitario.Size = new Size(71, 21);
            CmVrUnitario.TabIndex = 10;
            CmVrUnitario.TextAlign = HorizontalAlignment.Right;
            CmVrUnitario.Leave += new System.EventHandler(CmVrUnitario_Leave);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 9F);
            label13.Location = new Point(635, 15);
            label13.Margin = new Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new Size(71, 15);
            label13.TabIndex = 6;
            label13.Text = "Quantidade";
            // 
            // CmQuantidade
            // 
            CmQuantidade.BackColor = Color.Cornsilk;
            CmQuantidade.Font = new Font("Microsoft Sans Serif", 9F);
            CmQuantidade.Location = new Point(711, 11);
            CmQuantidade.MaxLength = 20;
            CmQuantidade.Name = "CmQuantidade";
            CmQuantidade.Size = new Size(71, 21);
            CmQuantidade.TabIndex = 7;
            CmQuantidade.TextAlign = HorizontalAlignment.Right;
            CmQuantidade.Leave += new System.EventHandler(CmQuantidade_Leave);
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new Font("Microsoft Sans Serif", 9F);
            label17.Location = new Point(76, 14);
            label17.Margin = new Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new Size(46, 15);
            label17.TabIndex = 2;
            label17.Text = "Código";
            // 
            // CmServico
            // 
            CmServico.BackColor = Color.Cornsilk;
            CmServico.CharacterCasing = CharacterCasing.Upper;
            CmServico.Font = new Font("Microsoft Sans Serif", 9F);
            CmServico.Location = new Point(137, 11);
            CmServico.MaxLength = 25;
            CmServico.Name = "CmServico";
            CmServico.Size = new Size(99, 21);
            CmServico.TabIndex = 3;
            CmServico.KeyDown += new KeyEventHandler(CmServico_KeyDown);
            CmServico.Leave += new System.EventHandler(CmServico_Leave);
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new Font("Microsoft Sans Serif", 9F);
            label18.Location = new Point(2, 14);
            label18.Margin = new Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new Size(31, 15);
            label18.TabIndex = 0;
            label18.Text = "Item";
            // 
            // CmItem
            // 
            CmItem.BackColor = Color.Cornsilk;
            CmItem.Font = new Font("Microsoft Sans Serif", 9F);
            CmItem.Location = new Point(33, 11);
            CmItem.MaxLength = 12;
            CmItem.Name = "CmItem";
            CmItem.Size = new Size(32, 21);
            CmItem.TabIndex = 1;
            CmItem.TextAlign = HorizontalAlignment.Right;
            CmItem.Leave += new System.EventHandler(CmItem_Leave);
            // 
            // CmAbaComplementos
            // 
            CmAbaComplementos.Controls.Add(CmDataCancelamento);
            CmAbaComplementos.Controls.Add(label30);
            CmAbaComplementos.Controls.Add(CmValorParcela);
            CmAbaComplementos.Controls.Add(label29);
            CmAbaComplementos.Controls.Add(CmNumParcelas);
            CmAbaComplementos.Controls.Add(label27);
            CmAbaComplementos.Controls.Add(CmValorImplantacao);
            CmAbaComplementos.Controls.Add(label26);
            CmAbaComplementos.Controls.Add(CmValorContrato);
            CmAbaComplementos.Controls.Add(label25);
            CmAbaComplementos.Controls.Add(CmDataVigenciaInicial);
            CmAbaComplementos.Controls.Add(label23);
            CmAbaComplementos.Controls.Add(CmDataVigenciaFinal);
            CmAbaComplementos.Controls.Add(label22);
            CmAbaComplementos.Controls.Add(CmObjeto);
            CmAbaComplementos.Controls.Add(label21);
            CmAbaComplementos.Controls.Add(CmDataUltFaturamento);
            CmAbaComplementos.Controls.Add(label20);
            CmAbaComplementos.Controls.Add(CmDataContrato);
            CmAbaComplementos.Controls.Add(label24);
            CmAbaComplementos.Controls.Add(CmNumeroComplemento);
            CmAbaComplementos.Controls.Add(label7);
            CmAbaComplementos.Location = new Point(4, 30);
            CmAbaComplementos.Name = "CmAbaComplementos";
            CmAbaComplementos.Padding = new Padding(3);
            CmAbaComplementos.Size = new Size(1105, 392);
            CmAbaComplementos.TabIndex = 1;
            CmAbaComplementos.Text = "Complemento";
            CmAbaComplementos.UseVisualStyleBackColor = true;
            // 
            // CmDataCancelamento
            // 
            CmDataCancelamento.CustomFormat = "";
            CmDataCancelamento.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataCancelamento.Format = DateTimePickerFormat.Short;
            CmDataCancelamento.Location = new Point(256, 253);
            CmDataCancelamento.Name = "CmDataCancelamento";
            CmDataCancelamento.Size = new Size(106, 21);
            CmDataCancelamento.TabIndex = 11;
            CmDataCancelamento.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new Font("Microsoft Sans Serif", 9F);
            label30.Location = new Point(160, 258);
            label30.Margin = new Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new Size(87, 15);
            label30.TabIndex = 10;
            label30.Text = "Cancelamento";
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new Font("Microsoft Sans Serif", 9F);
            label29.Location = new Point(416, 217);
            label29.Margin = new Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new Size(80, 15);
            label29.TabIndex = 18;
            label29.Text = "Valor Parcela";
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new Font("Microsoft Sans Serif", 9F);
            label27.Location = new Point(422, 177);
            label27.Margin = new Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new Size(85, 15);
            label27.TabIndex = 16;
            label27.Text = "Núm Parcelas";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new Font("Microsoft Sans Serif", 9F);
            label26.Location = new Point(392, 137);
            label26.Margin = new Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new Size(106, 15);
            label26.TabIndex = 14;
            label26.Text = "Valor Implantação";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new Font("Microsoft Sans Serif", 9F);
            label25.Location = new Point(410, 97);
            label25.Margin = new Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new Size(84, 15);
            label25.TabIndex = 12;
            label25.Text = "Valor Contrato";
            // 
            // CmDataVigenciaInicial
            // 
            CmDataVigenciaInicial.CustomFormat = "";
            CmDataVigenciaInicial.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataVigenciaInicial.Format = DateTimePickerFormat.Short;
            CmDataVigenciaInicial.Location = new Point(256, 173);
            CmDataVigenciaInicial.Name = "CmDataVigenciaInicial";
            CmDataVigenciaInicial.Size = new Size(106, 21);
            CmDataVigenciaInicial.TabIndex = 7;
            CmDataVigenciaInicial.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new Font("Microsoft Sans Serif", 9F);
            label23.Location = new Point(157, 178);
            label23.Margin = new Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new Size(89, 15);
            label23.TabIndex = 6;
            label23.Text = "Vigência Inicial";
            // 
            // CmDataVigenciaFinal
            // 
            CmDataVigenciaFinal.CustomFormat = "";
            CmDataVigenciaFinal.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataVigenciaFinal.Format = DateTimePickerFormat.Short;
            CmDataVigenciaFinal.Location = new Point(256, 213);
            CmDataVigenciaFinal.Name = "CmDataVigenciaFinal";
            CmDataVigenciaFinal.Size = new Size(106, 21);
            CmDataVigenciaFinal.TabIndex = 9;
            CmDataVigenciaFinal.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new Font("Microsoft Sans Serif", 9F);
            label22.Location = new Point(162, 218);
            label22.Margin = new Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new Size(84, 15);
            label22.TabIndex = 8;
            label22.Text = "Vigência Final";
            // 
            // CmObjeto
            // 
            CmObjeto.Font = new Font("Microsoft Sans Serif", 9F);
            CmObjeto.Location = new Point(624, 96);
            CmObjeto.MaxLength = 6000;
            CmObjeto.Multiline = true;
            CmObjeto.Name = "CmObjeto";
            CmObjeto.ScrollBars = ScrollBars.Vertical;
            CmObjeto.Size = new Size(351, 180);
            CmObjeto.TabIndex = 21;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new Font("Microsoft Sans Serif", 9F);
            label21.Location = new Point(624, 59);
            label21.Margin = new Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new Size(43, 15);
            label21.TabIndex = 20;
            label21.Text = "Objeto";
            // 
            // CmDataUltFaturamento
            // 
            CmDataUltFaturamento.CustomFormat = "";
            CmDataUltFaturamento.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataUltFaturamento.Format = DateTimePickerFormat.Short;
            CmDataUltFaturamento.Location = new Point(256, 133);
            CmDataUltFaturamento.Name = "CmDataUltFaturamento";
            CmDataUltFaturamento.Size = new Size(106, 21);
            CmDataUltFaturamento.TabIndex = 5;
            CmDataUltFaturamento.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new Font("Microsoft Sans Serif", 9F);
            label20.Location = new Point(137, 138);
            label20.Margin = new Padding(2, 0, 2, 0);
            label20.Name = "label20";
            label20.Size = new Size(116, 15);
            label20.TabIndex = 4;
            label20.Text = "Último Faturamento";
            // 
            // CmDataContrato
            // 
            CmDataContrato.CustomFormat = "";
            CmDataContrato.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataContrato.Format = DateTimePickerFormat.Short;
            CmDataContrato.Location = new Point(256, 93);
            CmDataContrato.Name = "CmDataContrato";
            CmDataContrato.Size = new Size(106, 21);
            CmDataContrato.TabIndex = 3;
            CmDataContrato.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new Font("Microsoft Sans Serif", 9F);
            label24.Location = new Point(137, 98);
            label24.Margin = new Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new Size(99, 15);
            label24.TabIndex = 2;
            label24.Text = "Data do Contrato";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9F);
            label7.Location = new Point(192, 59);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(52, 15);
            label7.TabIndex = 0;
            label7.Text = "Número";
            // 
            // CmAbaAditivos
            // 
            CmAbaAditivos.Controls.Add(CmStatusAditivo);
            CmAbaAditivos.Controls.Add(CmListaAditivos);
            CmAbaAditivos.Controls.Add(CmExcluirAditivo);
            CmAbaAditivos.Controls.Add(CmEditarAditivo);
            CmAbaAditivos.Controls.Add(CmObservacaoAditivo);
            CmAbaAditivos.Controls.Add(label39);
            CmAbaAditivos.Controls.Add(label37);
            CmAbaAditivos.Controls.Add(CmVrMensalAditivo);
            CmAbaAditivos.Controls.Add(label35);
            CmAbaAditivos.Controls.Add(CmParcelasAditivo);
            CmAbaAditivos.Controls.Add(label36);
            CmAbaAditivos.Controls.Add(CmValorAditivo);
            CmAbaAditivos.Controls.Add(label38);
            CmAbaAditivos.Controls.Add(CmDataInicialAditivo);
            CmAbaAditivos.Controls.Add(label34);
            CmAbaAditivos.Controls.Add(CmDataFinalAditivo);
            CmAbaAditivos.Controls.Add(label33);
            CmAbaAditivos.Controls.Add(CmDataAditivo);
            CmAbaAditivos.Controls.Add(label32);
            CmAbaAditivos.Controls.Add(CmIdAditivo);
            CmAbaAditivos.Controls.Add(label31);
            CmAbaAditivos.Location = new Point(4, 30);
            CmAbaAditivos.Name = "CmAbaAditivos";
            CmAbaAditivos.Padding = new Padding(3);
            CmAbaAditivos.Size = new Size(1105, 392);
            CmAbaAditivos.TabIndex = 2;
            CmAbaAditivos.Text = "Aditivos";
            CmAbaAditivos.UseVisualStyleBackColor = true;
            // 
            // CmStatusAditivo
            // 
            CmStatusAditivo.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmStatusAditivo.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmStatusAditivo.BackColor = Color.Cornsilk;
            CmStatusAditivo.DropDownStyle = ComboBoxStyle.DropDownList;
            CmStatusAditivo.FlatStyle = FlatStyle.Popup;
            CmStatusAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmStatusAditivo.FormattingEnabled = true;
            CmStatusAditivo.Location = new Point(412, 17);
            CmStatusAditivo.Margin = new Padding(2, 3, 2, 3);
            CmStatusAditivo.Name = "CmStatusAditivo";
            CmStatusAditivo.Size = new Size(102, 23);
            CmStatusAditivo.TabIndex = 5;
            CmStatusAditivo.TabStop = false;
            CmStatusAditivo.Leave += new System.EventHandler(CmStatusAditivo_Leave);
            // 
            // CmListaAditivos
            // 
            CmListaAditivos.Font = new Font("Microsoft Sans Serif", 9F);
            CmListaAditivos.FullRowSelect = true;
            CmListaAditivos.GridLines = true;
            CmListaAditivos.Location = new Point(6, 127);
            CmListaAditivos.Margin = new Padding(2);
            CmListaAditivos.Name = "CmListaAditivos";
            CmListaAditivos.Size = new Size(1094, 261);
            CmListaAditivos.TabIndex = 20;
            CmListaAditivos.UseCompatibleStateImageBehavior = false;
            CmListaAditivos.View = View.Details;
            CmListaAditivos.Click += new System.EventHandler(CmListaAditivos_Click);
            // 
            // CmExcluirAditivo
            // 
            CmExcluirAditivo.BackColor = Color.Cornsilk;
            CmExcluirAditivo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmExcluirAditivo.ImageAlign = ContentAlignment.MiddleRight;
            CmExcluirAditivo.Location = new Point(1002, 67);
            CmExcluirAditivo.Margin = new Padding(2, 3, 2, 3);
            CmExcluirAditivo.Name = "CmExcluirAditivo";
            CmExcluirAditivo.Size = new Size(93, 30);
            CmExcluirAditivo.TabIndex = 19;
            CmExcluirAditivo.TabStop = false;
            CmExcluirAditivo.Text = "Excluir Aditivo";
            CmExcluirAditivo.UseVisualStyleBackColor = false;
            CmExcluirAditivo.Click += new System.EventHandler(CmExcluirAditivo_Click);
            // 
            // CmEditarAditivo
            // 
            CmEditarAditivo.BackColor = Color.Cornsilk;
            CmEditarAditivo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmEditarAditivo.ImageAlign = ContentAlignment.MiddleRight;
            CmEditarAditivo.Location = new Point(1002, 20);
            CmEditarAditivo.Margin = new Padding(2, 3, 2, 3);
            CmEditarAditivo.Name = "CmEditarAditivo";
            CmEditarAditivo.Size = new Size(93, 30);
            CmEditarAditivo.TabIndex = 18;
            CmEditarAditivo.Text = "Incluir Aditivo";
            CmEditarAditivo.UseVisualStyleBackColor = false;
            CmEditarAditivo.Click += new System.EventHandler(CmEditarAditivo_Click);
            // 
            // CmObservacaoAditivo
            // 
            CmObservacaoAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmObservacaoAditivo.Location = new Point(530, 32);
            CmObservacaoAditivo.MaxLength = 6000;
            CmObservacaoAditivo.Multiline = true;
            CmObservacaoAditivo.Name = "CmObservacaoAditivo";
            CmObservacaoAditivo.ScrollBars = ScrollBars.Vertical;
            CmObservacaoAditivo.Size = new Size(442, 65);
            CmObservacaoAditivo.TabIndex = 17;
            CmObservacaoAditivo.Leave += new System.EventHandler(CmObservacaoAditivo_Leave);
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new Font("Microsoft Sans Serif", 9F);
            label39.Location = new Point(530, 13);
            label39.Margin = new Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new Size(72, 15);
            label39.TabIndex = 16;
            label39.Text = "Observação";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new Font("Microsoft Sans Serif", 9F);
            label37.Location = new Point(347, 21);
            label37.Margin = new Padding(2, 0, 2, 0);
            label37.Name = "label37";
            label37.Size = new Size(41, 15);
            label37.TabIndex = 4;
            label37.Text = "Status";
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new Font("Microsoft Sans Serif", 9F);
            label35.Location = new Point(347, 82);
            label35.Margin = new Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new Size(62, 15);
            label35.TabIndex = 14;
            label35.Text = "Vr Mensal";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new Font("Microsoft Sans Serif", 9F);
            label36.Location = new Point(176, 82);
            label36.Margin = new Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new Size(85, 15);
            label36.TabIndex = 12;
            label36.Text = "Núm Parcelas";
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new Font("Microsoft Sans Serif", 9F);
            label38.Location = new Point(9, 82);
            label38.Margin = new Padding(2, 0, 2, 0);
            label38.Name = "label38";
            label38.Size = new Size(35, 15);
            label38.TabIndex = 10;
            label38.Text = "Valor";
            // 
            // CmDataInicialAditivo
            // 
            CmDataInicialAditivo.CustomFormat = "";
            CmDataInicialAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataInicialAditivo.Format = DateTimePickerFormat.Short;
            CmDataInicialAditivo.Location = new Point(66, 47);
            CmDataInicialAditivo.Name = "CmDataInicialAditivo";
            CmDataInicialAditivo.Size = new Size(101, 21);
            CmDataInicialAditivo.TabIndex = 7;
            CmDataInicialAditivo.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            CmDataInicialAditivo.Leave += new System.EventHandler(CmDataInicialAditivo_Leave);
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new Font("Microsoft Sans Serif", 9F);
            label34.Location = new Point(9, 50);
            label34.Margin = new Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new Size(54, 15);
            label34.TabIndex = 6;
            label34.Text = "Vigência";
            // 
            // CmDataFinalAditivo
            // 
            CmDataFinalAditivo.CustomFormat = "";
            CmDataFinalAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataFinalAditivo.Format = DateTimePickerFormat.Short;
            CmDataFinalAditivo.Location = new Point(209, 47);
            CmDataFinalAditivo.Name = "CmDataFinalAditivo";
            CmDataFinalAditivo.Size = new Size(106, 21);
            CmDataFinalAditivo.TabIndex = 9;
            CmDataFinalAditivo.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            CmDataFinalAditivo.Leave += new System.EventHandler(CmDataFinalAditivo_Leave);
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new Font("Microsoft Sans Serif", 9F);
            label33.Location = new Point(176, 50);
            label33.Margin = new Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new Size(24, 15);
            label33.TabIndex = 8;
            label33.Text = "até";
            // 
            // CmDataAditivo
            // 
            CmDataAditivo.CustomFormat = "";
            CmDataAditivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataAditivo.Format = DateTimePickerFormat.Short;
            CmDataAditivo.Location = new Point(209, 16);
            CmDataAditivo.Name = "CmDataAditivo";
            CmDataAditivo.Size = new Size(106, 21);
            CmDataAditivo.TabIndex = 3;
            CmDataAditivo.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            CmDataAditivo.Leave += new System.EventHandler(CmDataAditivo_Leave);
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new Font("Microsoft Sans Serif", 9F);
            label32.Location = new Point(176, 20);
            label32.Margin = new Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new Size(33, 15);
            label32.TabIndex = 2;
            label32.Text = "Data";
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new Font("Microsoft Sans Serif", 9F);
            label31.Location = new Point(9, 23);
            label31.Margin = new Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new Size(17, 15);
            label31.TabIndex = 0;
            label31.Text = "Id";
            // 
            // CmAbaArquivos
            // 
            CmAbaArquivos.Controls.Add(CmVisualizarArquivo);
            CmAbaArquivos.Controls.Add(CmSelecionarArquivo);
            CmAbaArquivos.Controls.Add(CmListaAnexos);
            CmAbaArquivos.Controls.Add(CmExcluirAnexo);
            CmAbaArquivos.Controls.Add(CmEditarAnexo);
            CmAbaArquivos.Controls.Add(CmObservacaoAnexo);
            CmAbaArquivos.Controls.Add(label40);
            CmAbaArquivos.Controls.Add(CmArquivoAnexo);
            CmAbaArquivos.Controls.Add(label41);
            CmAbaArquivos.Controls.Add(CmDataAnexo);
            CmAbaArquivos.Controls.Add(label42);
            CmAbaArquivos.Controls.Add(CmIdAnexo);
            CmAbaArquivos.Controls.Add(label43);
            CmAbaArquivos.Location = new Point(4, 30);
            CmAbaArquivos.Name = "CmAbaArquivos";
            CmAbaArquivos.Padding = new Padding(3);
            CmAbaArquivos.Size = new Size(1105, 392);
            CmAbaArquivos.TabIndex = 3;
            CmAbaArquivos.Text = "Anexos";
            CmAbaArquivos.UseVisualStyleBackColor = true;
            // 
            // CmVisualizarArquivo
            // 
            CmVisualizarArquivo.BackColor = Color.Cornsilk;
            CmVisualizarArquivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmVisualizarArquivo.ImageAlign = ContentAlignment.MiddleRight;
            CmVisualizarArquivo.Location = new Point(363, 79);
            CmVisualizarArquivo.Margin = new Padding(2, 3, 2, 3);
            CmVisualizarArquivo.Name = "CmVisualizarArquivo";
            CmVisualizarArquivo.Size = new Size(76, 31);
            CmVisualizarArquivo.TabIndex = 7;
            CmVisualizarArquivo.Text = "Visualizar";
            CmVisualizarArquivo.UseVisualStyleBackColor = false;
            CmVisualizarArquivo.Click += new System.EventHandler(CmVisualizarArquivo_Click);
            // 
            // CmSelecionarArquivo
            // 
            CmSelecionarArquivo.BackColor = Color.Cornsilk;
            CmSelecionarArquivo.Font = new Font("Microsoft Sans Serif", 9F);
            CmSelecionarArquivo.ImageAlign = ContentAlignment.MiddleRight;
            CmSelecionarArquivo.Location = new Point(363, 45);
            CmSelecionarArquivo.Margin = new Padding(2, 3, 2, 3);
            CmSelecionarArquivo.Name = "CmSelecionarArquivo";
            CmSelecionarArquivo.Size = new Size(76, 31);
            CmSelecionarArquivo.TabIndex = 6;
            CmSelecionarArquivo.Text = "Selecionar";
            CmSelecionarArquivo.UseVisualStyleBackColor = false;
            CmSelecionarArquivo.Click += new System.EventHandler(CmSelecionarArquivo_Click);
            // 
            // CmListaAnexos
            // 
            CmListaAnexos.Font = new Font("Microsoft Sans Serif", 9F);
            CmListaAnexos.FullRowSelect = true;
            CmListaAnexos.GridLines = true;
            CmListaAnexos.Location = new Point(6, 137);
            CmListaAnexos.Margin = new Padding(2);
            CmListaAnexos.Name = "CmListaAnexos";
            CmListaAnexos.Size = new Size(1094, 251);
            CmListaAnexos.TabIndex = 12;
            CmListaAnexos.UseCompatibleStateImageBehavior = false;
            CmListaAnexos.View = View.Details;
            CmListaAnexos.Click += new System.EventHandler(CmListaAnexos_Click);
            // 
            // CmExcluirAnexo
            // 
            CmExcluirAnexo.BackColor = Color.Cornsilk;
            CmExcluirAnexo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmExcluirAnexo.ImageAlign = ContentAlignment.MiddleRight;
            CmExcluirAnexo.Location = new Point(1000, 66);
            CmExcluirAnexo.Margin = new Padding(2, 3, 2, 3);
            CmExcluirAnexo.Name = "CmExcluirAnexo";
            CmExcluirAnexo.Size = new Size(93, 30);
            CmExcluirAnexo.TabIndex = 11;
            CmExcluirAnexo.TabStop = false;
            CmExcluirAnexo.Text = "Excluir Anexo";
            CmExcluirAnexo.UseVisualStyleBackColor = false;
            CmExcluirAnexo.Click += new System.EventHandler(CmExcluirAnexo_Click);
            // 
            // CmEditarAnexo
            // 
            CmEditarAnexo.BackColor = Color.Cornsilk;
            CmEditarAnexo.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmEditarAnexo.ImageAlign = ContentAlignment.MiddleRight;
            CmEditarAnexo.Location = new Point(1000, 19);
            CmEditarAnexo.Margin = new Padding(2, 3, 2, 3);
            CmEditarAnexo.Name = "CmEditarAnexo";
            CmEditarAnexo.Size = new Size(93, 30);
            CmEditarAnexo.TabIndex = 10;
            CmEditarAnexo.Text = "Incluir Anexo";
            CmEditarAnexo.UseVisualStyleBackColor = false;
            CmEditarAnexo.Click += new System.EventHandler(CmEditarAnexo_Click);
            // 
            // CmObservacaoAnexo
            // 
            CmObservacaoAnexo.Font = new Font("Microsoft Sans Serif", 9F);
            CmObservacaoAnexo.Location = new Point(532, 19);
            CmObservacaoAnexo.MaxLength = 6000;
            CmObservacaoAnexo.Multiline = true;
            CmObservacaoAnexo.Name = "CmObservacaoAnexo";
            CmObservacaoAnexo.ScrollBars = ScrollBars.Vertical;
            CmObservacaoAnexo.Size = new Size(446, 77);
            CmObservacaoAnexo.TabIndex = 9;
            CmObservacaoAnexo.Leave += new System.EventHandler(CmObservacaoAnexo_Leave);
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new Font("Microsoft Sans Serif", 9F);
            label40.Location = new Point(461, 22);
            label40.Margin = new Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new Size(72, 15);
            label40.TabIndex = 8;
            label40.Text = "Observação";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new Font("Microsoft Sans Serif", 9F);
            label41.Location = new Point(11, 48);
            label41.Margin = new Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new Size(47, 15);
            label41.TabIndex = 4;
            label41.Text = "Arquivo";
            // 
            // CmDataAnexo
            // 
            CmDataAnexo.CustomFormat = "";
            CmDataAnexo.Font = new Font("Microsoft Sans Serif", 9F);
            CmDataAnexo.Format = DateTimePickerFormat.Short;
            CmDataAnexo.Location = new Point(329, 19);
            CmDataAnexo.Name = "CmDataAnexo";
            CmDataAnexo.Size = new Size(106, 21);
            CmDataAnexo.TabIndex = 3;
            CmDataAnexo.ValueChanged += new System.EventHandler(EvPularCamposDataDateTimePicker);
            CmDataAnexo.Leave += new System.EventHandler(CmDataAnexo_Leave);
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new Font("Microsoft Sans Serif", 9F);
            label42.Location = new Point(281, 22);
            label42.Margin = new Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new Size(33, 15);
            label42.TabIndex = 2;
            label42.Text = "Data";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new Font("Microsoft Sans Serif", 9F);
            label43.Location = new Point(11, 22);
            label43.Margin = new Padding(2, 0, 2, 0);
            label43.Name = "label43";
            label43.Size = new Size(17, 15);
            label43.TabIndex = 0;
            label43.Text = "Id";
            // 
            // CmTabNotas
            // 
            CmTabNotas.Controls.Add(CmNotasProprias);
            CmTabNotas.Location = new Point(4, 30);
            CmTabNotas.Name = "CmTabNotas";
            CmTabNotas.Padding = new Padding(3);
            CmTabNotas.Size = new Size(1105, 392);
            CmTabNotas.TabIndex = 4;
            CmTabNotas.Text = "Notas Próprias";
            CmTabNotas.UseVisualStyleBackColor = true;
            // 
            // CmNotasProprias
            // 
            CmNotasProprias.Font = new Font("Cascadia Mono", 8.25F);
            CmNotasProprias.FullRowSelect = true;
            CmNotasProprias.GridLines = true;
            CmNotasProprias.Location = new Point(6, 3);
            CmNotasProprias.Margin = new Padding(2);
            CmNotasProprias.Name = "CmNotasProprias";
            CmNotasProprias.Size = new Size(1094, 385);
            CmNotasProprias.TabIndex = 11;
            CmNotasProprias.UseCompatibleStateImageBehavior = false;
            CmNotasProprias.View = View.Details;
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(CmNotasTerceiros);
            tabPage1.Location = new Point(4, 30);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(1105, 392);
            tabPage1.TabIndex = 5;
            tabPage1.Text = "Notas Terceiros";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // CmNotasTerceiros
            // 
            CmNotasTerceiros.Font = new Font("Cascadia Mono", 8.25F);
            CmNotasTerceiros.FullRowSelect = true;
            CmNotasTerceiros.GridLines = true;
            CmNotasTerceiros.Location = new Point(8, 3);
            CmNotasTerceiros.Margin = new Padding(2);
            CmNotasTerceiros.Name = "CmNotasTerceiros";
            CmNotasTerceiros.Size = new Size(1094, 385);
            CmNotasTerceiros.TabIndex = 12;
            CmNotasTerceiros.UseCompatibleStateImageBehavior = false;
            CmNotasTerceiros.View = View.Details;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(CmResumo);
            tabPage2.Location = new Point(4, 30);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new Padding(3);
            tabPage2.Size = new Size(1105, 392);
            tabPage2.TabIndex = 6;
            tabPage2.Text = "Resumo";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // CmResumo
            // 
            CmResumo.Font = new Font("Cascadia Mono", 8.25F);
            CmResumo.FullRowSelect = true;
            CmResumo.GridLines = true;
            CmResumo.Location = new Point(5, 4);
            CmResumo.Margin = new Padding(2);
            CmResumo.Name = "CmResumo";
            CmResumo.Size = new Size(1094, 384);
            CmResumo.TabIndex = 13;
            CmResumo.UseCompatibleStateImageBehavior = false;
            CmResumo.View = View.Details;
            // 
            // CmTabFluxo
            // 
            CmTabFluxo.Controls.Add(CmFluxo);
            CmTabFluxo.Location = new Point(4, 30);
            CmTabFluxo.Name = "CmTabFluxo";
            CmTabFluxo.Padding = new Padding(3);
            CmTabFluxo.Size = new Size(1105, 392);
            CmTabFluxo.TabIndex = 7;
            CmTabFluxo.Text = "Fluxo";
            CmTabFluxo.UseVisualStyleBackColor = true;
            // 
            // CmFluxo
            // 
            CmFluxo.Font = new Font("Cascadia Mono", 8.25F);
            CmFluxo.FullRowSelect = true;
            CmFluxo.GridLines = true;
            CmFluxo.Location = new Point(5, 5);
            CmFluxo.Margin = new Padding(2);
            CmFluxo.Name = "CmFluxo";
            CmFluxo.Size = new Size(1094, 384);
            CmFluxo.TabIndex = 14;
            CmFluxo.UseCompatibleStateImageBehavior = false;
            CmFluxo.View = View.Details;
            // 
            // CmAbaPrevisoes
            // 
            CmAbaPrevisoes.Controls.Add(CmVerbaLista);
            CmAbaPrevisoes.Controls.Add(CmVerbaParcela);
            CmAbaPrevisoes.Controls.Add(label50);
            CmAbaPrevisoes.Controls.Add(CmVerbaExcluir);
            CmAbaPrevisoes.Controls.Add(CmVerbaEditar);
            CmAbaPrevisoes.Controls.Add(CmVerbaValor);
            CmAbaPrevisoes.Controls.Add(label9);
            CmAbaPrevisoes.Controls.Add(CmVerbaData);
            CmAbaPrevisoes.Controls.Add(label10);
            CmAbaPrevisoes.Controls.Add(CmVerbaItem);
            CmAbaPrevisoes.Controls.Add(label49);
            CmAbaPrevisoes.Location = new Point(4, 30);
            CmAbaPrevisoes.Name = "CmAbaPrevisoes";
            CmAbaPrevisoes.Padding = new Padding(3);
            CmAbaPrevisoes.Size = new Size(1105, 392);
            CmAbaPrevisoes.TabIndex = 8;
            CmAbaPrevisoes.Text = "Verbas";
            CmAbaPrevisoes.UseVisualStyleBackColor = true;
            // 
            // CmVerbaLista
            // 
            CmVerbaLista.Font = new Font("Microsoft Sans Serif", 9F);
            CmVerbaLista.FullRowSelect = true;
            CmVerbaLista.GridLines = true;
            CmVerbaLista.Location = new Point(6, 106);
            CmVerbaLista.Margin = new Padding(2);
            CmVerbaLista.Name = "CmVerbaLista";
            CmVerbaLista.Size = new Size(1094, 282);
            CmVerbaLista.TabIndex = 10;
            CmVerbaLista.UseCompatibleStateImageBehavior = false;
            CmVerbaLista.View = View.Details;
            CmVerbaLista.Click += new System.EventHandler(CmVerbaLista_Click);
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Font = new Font("Microsoft Sans Serif", 9F);
            label50.Location = new Point(12, 66);
            label50.Margin = new Padding(2, 0, 2, 0);
            label50.Name = "label50";
            label50.Size = new Size(49, 15);
            label50.TabIndex = 2;
            label50.Text = "Parcela";
            // 
            // CmVerbaExcluir
            // 
            CmVerbaExcluir.BackColor = Color.Cornsilk;
            CmVerbaExcluir.FlatStyle = FlatStyle.Flat;
            CmVerbaExcluir.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmVerbaExcluir.ImageAlign = ContentAlignment.MiddleRight;
            CmVerbaExcluir.Location = new Point(363, 58);
            CmVerbaExcluir.Margin = new Padding(2, 3, 2, 3);
            CmVerbaExcluir.Name = "CmVerbaExcluir";
            CmVerbaExcluir.Size = new Size(124, 30);
            CmVerbaExcluir.TabIndex = 9;
            CmVerbaExcluir.TabStop = false;
            CmVerbaExcluir.Text = "Excluir Verba";
            CmVerbaExcluir.UseVisualStyleBackColor = false;
            CmVerbaExcluir.Click += new System.EventHandler(CmExcluirVerba_Click);
            // 
            // CmVerbaEditar
            // 
            CmVerbaEditar.BackColor = Color.Cornsilk;
            CmVerbaEditar.FlatStyle = FlatStyle.Flat;
            CmVerbaEditar.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold);
            CmVerbaEditar.ImageAlign = ContentAlignment.MiddleRight;
            CmVerbaEditar.Location = new Point(363, 22);
            CmVerbaEditar.Margin = new Padding(2, 3, 2, 3);
            CmVerbaEditar.Name = "CmVerbaEditar";
            CmVerbaEditar.Size = new Size(124, 30);
            CmVerbaEditar.TabIndex = 8;
            CmVerbaEditar.Text = "Incluir Verba";
            CmVerbaEditar.UseVisualStyleBackColor = false;
            CmVerbaEditar.Click += new System.EventHandler(CmEditarVerba_Click);
            // 
            // CmVerbaValor
            // 
            CmVerbaValor.Font = new Font("Microsoft Sans Serif", 9F);
            CmVerbaValor.Location = new Point(208, 63);
            CmVerbaValor.MaxLength = 20;
            CmVerbaValor.Name = "CmVerbaValor";
            CmVerbaValor.ScrollBars = ScrollBars.Vertical;
            CmVerbaValor.Size = new Size(106, 21);
            CmVerbaValor.TabIndex = 7;
            CmVerbaValor.TextAlign = HorizontalAlignment.Right;
            CmVerbaValor.Leave += new System.EventHandler(CmValorVerba_Leave);
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9F);
            label9.Location = new Point(162, 66);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(35, 15);
            label9.TabIndex = 6;
            label9.Text = "Valor";
            // 
            // CmVerbaData
            // 
            CmVerbaData.CustomFormat = "";
            CmVerbaData.Font = new Font("Microsoft Sans Serif", 9F);
            CmVerbaData.Format = DateTimePickerFormat.Short;
            CmVerbaData.Location = new Point(207, 27);
            CmVerbaData.Name = "CmVerbaData";
            CmVerbaData.Size = new Size(106, 21);
            CmVerbaData.TabIndex = 5;
            CmVerbaData.Leave += new System.EventHandler(CmDataVencimentoVerba_Leave);
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 9F);
            label10.Location = new Point(162, 30);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(33, 15);
            label10.TabIndex = 4;
            label10.Text = "Data";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Font = new Font("Microsoft Sans Serif", 9F);
            label49.Location = new Point(11, 30);
            label49.Margin = new Padding(2, 0, 2, 0);
            label49.Name = "label49";
            label49.Size = new Size(31, 15);
            label49.TabIndex = 0;
            label49.Text = "Item";
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new Font("Microsoft Sans Serif", 9F);
            label47.Location = new Point(332, 85);
            label47.Margin = new Padding(2, 0, 2, 0);
            label47.Name = "label47";
            label47.Size = new Size(49, 15);
            label47.TabIndex = 9;
            label47.Text = "C Custo";
            // 
            // CmTipo
            // 
            CmTipo.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmTipo.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmTipo.BackColor = Color.Beige;
            CmTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipo.FlatStyle = FlatStyle.Popup;
            CmTipo.Font = new Font("Microsoft Sans Serif", 9F);
            CmTipo.FormattingEnabled = true;
            CmTipo.Location = new Point(100, 82);
            CmTipo.Margin = new Padding(2, 3, 2, 3);
            CmTipo.Name = "CmTipo";
            CmTipo.Size = new Size(209, 23);
            CmTipo.TabIndex = 6;
            CmTipo.TabStop = false;
            CmTipo.Leave += new System.EventHandler(CmTipo_Leave);
            // 
            // CmCCusto
            // 
            CmCCusto.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCCusto.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCCusto.BackColor = Color.Beige;
            CmCCusto.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCCusto.FlatStyle = FlatStyle.Popup;
            CmCCusto.Font = new Font("Microsoft Sans Serif", 9F);
            CmCCusto.FormattingEnabled = true;
            CmCCusto.Location = new Point(400, 82);
            CmCCusto.Margin = new Padding(2, 3, 2, 3);
            CmCCusto.Name = "CmCCusto";
            CmCCusto.Size = new Size(209, 23);
            CmCCusto.TabIndex = 10;
            CmCCusto.TabStop = false;
            CmCCusto.Leave += new System.EventHandler(CmCCusto_Leave);
            // 
            // CmStatus
            // 
            CmStatus.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmStatus.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmStatus.BackColor = Color.Beige;
            CmStatus.DropDownStyle = ComboBoxStyle.DropDownList;
            CmStatus.FlatStyle = FlatStyle.Popup;
            CmStatus.Font = new Font("Microsoft Sans Serif", 9F);
            CmStatus.FormattingEnabled = true;
            CmStatus.Location = new Point(100, 113);
            CmStatus.Margin = new Padding(2, 3, 2, 3);
            CmStatus.Name = "CmStatus";
            CmStatus.Size = new Size(209, 23);
            CmStatus.TabIndex = 8;
            CmStatus.TabStop = false;
            CmStatus.Leave += new System.EventHandler(CmStatus_Leave);
            // 
            // CmNatureza
            // 
            CmNatureza.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmNatureza.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmNatureza.BackColor = Color.Beige;
            CmNatureza.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNatureza.FlatStyle = FlatStyle.Popup;
            CmNatureza.Font = new Font("Microsoft Sans Serif", 9F);
            CmNatureza.FormattingEnabled = true;
            CmNatureza.Location = new Point(400, 113);
            CmNatureza.Margin = new Padding(2, 3, 2, 3);
            CmNatureza.Name = "CmNatureza";
            CmNatureza.Size = new Size(209, 23);
            CmNatureza.TabIndex = 12;
            CmNatureza.TabStop = false;
            CmNatureza.Leave += new System.EventHandler(CmNatureza_Leave);
            // 
            // FmContratos
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1137, 661);
            Controls.Add(CmNatureza);
            Controls.Add(CmStatus);
            Controls.Add(CmCCusto);
            Controls.Add(CmTipo);
            Controls.Add(label47);
            Controls.Add(tabControl1);
            Controls.Add(CmClienteNome);
            Controls.Add(CmCliente);
            Controls.Add(label6);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(CmTexto);
            Controls.Add(label15);
            Controls.Add(label2);
            Controls.Add(TbId);
            Controls.Add(CmFuncoes);
            Controls.Add(CmSair);
            Controls.Add(CmExcluir);
            Controls.Add(CmGravar);
            Controls.Add(label1);
            Font = new Font("Microsoft Sans Serif", 8.25F);
            Icon = (Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Margin = new Padding(2, 3, 2, 3);
            Name = "FmContratos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Contratos de Serviço                                      [FmContratos]";
            Load += new System.EventHandler(fm_Load);
            ((ISupportInitialize)CmErro).EndInit();
            tabControl1.ResumeLayout(false);
            CmAbaItens.ResumeLayout(false);
            CmAbaItens.PerformLayout();
            CmAbaComplementos.ResumeLayout(false);
            CmAbaComplementos.PerformLayout();
            CmAbaAditivos.ResumeLayout(false);
            CmAbaAditivos.PerformLayout();
            CmAbaArquivos.ResumeLayout(false);
            CmAbaArquivos.PerformLayout();
            CmTabNotas.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            CmTabFluxo.ResumeLayout(false);
            CmAbaPrevisoes.ResumeLayout(false);
            CmAbaPrevisoes.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
