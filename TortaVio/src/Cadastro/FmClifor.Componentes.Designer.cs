namespace TortaVio.Cadastro
{
    public partial class FmClifor : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.TbId = new System.Windows.Forms.TextBox();
            this.cmTip = new System.Windows.Forms.ToolTip(this.components);
            this.CmLinhasPedidos = new System.Windows.Forms.TextBox();
            this.CmLinhasFicha = new System.Windows.Forms.TextBox();
            this.CmLinhasExtrato = new System.Windows.Forms.TextBox();
            this.TbIdEndereco = new System.Windows.Forms.TextBox();
            this.CmErro = new System.Windows.Forms.ErrorProvider(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TabAbaPrincipal = new System.Windows.Forms.TabPage();
            this.BtSair = new System.Windows.Forms.Button();
            this.BtExcluir = new System.Windows.Forms.Button();
            this.BtGravar = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.TbTelefoneWhatsApp = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.TbTelefoneOutros = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.CmPesquisarCnpj = new System.Windows.Forms.Button();
            this.TbCentralizadoraNome = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.CmDeducaoISS = new System.Windows.Forms.CheckBox();
            this.CmDeducaoPISCOFINS = new System.Windows.Forms.CheckBox();
            this.LbMunicipio = new System.Windows.Forms.Label();
            this.CmInscricaoMunicipal = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.CmVendedorLista = new System.Windows.Forms.TextBox();
            this.label99 = new System.Windows.Forms.Label();
            this.CmPais = new System.Windows.Forms.ComboBox();
            this.label96 = new System.Windows.Forms.Label();
            this.CmPercRedBasePCC = new System.Windows.Forms.TextBox();
            this.label72 = new System.Windows.Forms.Label();
            this.CmPercRedBaseCSLL = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.cmUltimaCompra = new System.Windows.Forms.DateTimePicker();
            this.label70 = new System.Windows.Forms.Label();
            this.CmEstado = new System.Windows.Forms.ComboBox();
            this.CmPercRedBaseCOFINS = new System.Windows.Forms.TextBox();
            this.CmAtrasoMedio = new System.Windows.Forms.TextBox();
            this.label68 = new System.Windows.Forms.Label();
            this.label54 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.CmPercRedBasePIS = new System.Windows.Forms.TextBox();
            this.cmMorAtraso = new System.Windows.Forms.TextBox();
            this.CmTipoContribuinte = new System.Windows.Forms.ComboBox();
            this.label66 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.cmFicha = new System.Windows.Forms.TextBox();
            this.CmPercRedBaseISS = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.cmTexto = new System.Windows.Forms.TextBox();
            this.label64 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.cmContato = new System.Windows.Forms.TextBox();
            this.CmDescIncondicional = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label98 = new System.Windows.Forms.Label();
            this.cmHorarioEntrega = new System.Windows.Forms.TextBox();
            this.cmDistrito = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.cmReferencia = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.cmEMailFinanceiro = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.cmEMailNFe = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.cmHabilitacaoData = new System.Windows.Forms.DateTimePicker();
            this.cmQualidade = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.cmCompras = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.CmGrupoPrecos = new System.Windows.Forms.ComboBox();
            this.label38 = new System.Windows.Forms.Label();
            this.CmGrupoImposto = new System.Windows.Forms.ComboBox();
            this.label36 = new System.Windows.Forms.Label();
            this.CmTerritorio = new System.Windows.Forms.ComboBox();
            this.CmCarteira = new System.Windows.Forms.ComboBox();
            this.CmVendedor = new System.Windows.Forms.ComboBox();
            this.label39 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.CmCategoriaCredito = new System.Windows.Forms.ComboBox();
            this.label31 = new System.Windows.Forms.Label();
            this.CmPerfil = new System.Windows.Forms.ComboBox();
            this.label29 = new System.Windows.Forms.Label();
            this.CmDataInclusao = new System.Windows.Forms.DateTimePicker();
            this.label28 = new System.Windows.Forms.Label();
            this.cmDataNascimento = new System.Windows.Forms.DateTimePicker();
            this.label27 = new System.Windows.Forms.Label();
            this.CmEssencia = new System.Windows.Forms.ComboBox();
            this.CmEMail = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.cmFiliacao = new System.Windows.Forms.TextBox();
            this.TbCEP = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.cmEnderecoComplemento = new System.Windows.Forms.TextBox();
            this.TbTelefonePrincipal = new System.Windows.Forms.TextBox();
            this.CmCentralizadora = new System.Windows.Forms.TextBox();
            this.TbCodMunicipio = new System.Windows.Forms.TextBox();
            this.TbBairro = new System.Windows.Forms.TextBox();
            this.CmEndereco = new System.Windows.Forms.TextBox();
            this.cmInscEst = new System.Windows.Forms.TextBox();
            this.CmNomeReduzido = new System.Windows.Forms.TextBox();
            this.TbNome = new System.Windows.Forms.TextBox();
            this.CmCNPJ = new System.Windows.Forms.TextBox();
            this.TbEnderecoNumero = new System.Windows.Forms.TextBox();
            this.cmRenda = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.CmStatus = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TabAbaPedidos = new System.Windows.Forms.TabPage();
            this.GridPedidos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label34 = new System.Windows.Forms.Label();
            this.CmPedidosComItens = new System.Windows.Forms.CheckBox();
            this.CmPesquisarPedido = new System.Windows.Forms.Button();
            this.CmPedidosFechados = new System.Windows.Forms.CheckBox();
            this.CmPedidosAbertos = new System.Windows.Forms.CheckBox();
            this.TabAbaContatos = new System.Windows.Forms.TabPage();
            this.CmContatosLista = new System.Windows.Forms.ListView();
            this.TbContatoCargo = new System.Windows.Forms.TextBox();
            this.label100 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.CmContatoTexto = new System.Windows.Forms.TextBox();
            this.CmExcluirContato = new System.Windows.Forms.Button();
            this.CmEditarContato = new System.Windows.Forms.Button();
            this.CmContatoEMail = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.CmContatoTelefone = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.CmContatoTipo = new System.Windows.Forms.ComboBox();
            this.CmContatoNome = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.CmContatoId = new System.Windows.Forms.TextBox();
            this.label91 = new System.Windows.Forms.Label();
            this.TabAbaFinanceiro = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.AbaLancamentos = new System.Windows.Forms.TabPage();
            this.GridAdiantamentos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.AbaPedidos = new System.Windows.Forms.TabPage();
            this.GridPedidosAdiantamentos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.TbRecebido = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbRemetido = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbSaldo = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbVrAplicado = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbSaldoAAplicar = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbNumCompras = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbAtrasoMedioFinanceiro = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbMorAtrasoFinanceiro = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbReceberAberto = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbReceberAtraso = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbPagarAberto = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbPagarAtraso = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbLimiteDisponivel = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.TbRendaFinanceira = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.GrFinanceiro = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.CmSaldoTexto = new System.Windows.Forms.Label();
            this.label92 = new System.Windows.Forms.Label();
            this.label93 = new System.Windows.Forms.Label();
            this.label94 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.cmAberto = new System.Windows.Forms.CheckBox();
            this.cmLiquidado = new System.Windows.Forms.CheckBox();
            this.BtPesquisarFichaFinanceira = new System.Windows.Forms.Button();
            this.TabAbaCompras = new System.Windows.Forms.TabPage();
            this.GridExtrato = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            this.label60 = new System.Windows.Forms.Label();
            this.CmComItens = new System.Windows.Forms.CheckBox();
            this.CmPesquisarExtrato = new System.Windows.Forms.Button();
            this.TabAbaEnderecos = new System.Windows.Forms.TabPage();
            this.CmSecundarios = new System.Windows.Forms.ListView();
            this.TbExcluirEndereco = new System.Windows.Forms.Button();
            this.BtEditarEndereco = new System.Windows.Forms.Button();
            this.CmEMailSecundario = new System.Windows.Forms.TextBox();
            this.label90 = new System.Windows.Forms.Label();
            this.CmContatoSecundario = new System.Windows.Forms.TextBox();
            this.label89 = new System.Windows.Forms.Label();
            this.CmTelefoneSecundario = new System.Windows.Forms.TextBox();
            this.label88 = new System.Windows.Forms.Label();
            this.CmHorarioEntregaSecundario = new System.Windows.Forms.TextBox();
            this.label86 = new System.Windows.Forms.Label();
            this.CmPontoReferenciaSecundario = new System.Windows.Forms.TextBox();
            this.label85 = new System.Windows.Forms.Label();
            this.CmEstadoSecundario = new System.Windows.Forms.ComboBox();
            this.TbCEPEndereco = new System.Windows.Forms.TextBox();
            this.label78 = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.CmComplementoSecundario = new System.Windows.Forms.TextBox();
            this.CmMunicipioSecundario = new System.Windows.Forms.TextBox();
            this.CmMunicipioNomeSecundario = new System.Windows.Forms.TextBox();
            this.CmBairroSecundario = new System.Windows.Forms.TextBox();
            this.CmEnderecoSecundario = new System.Windows.Forms.TextBox();
            this.CmNumeroSecundario = new System.Windows.Forms.TextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.CmNomeSecundario = new System.Windows.Forms.TextBox();
            this.CmCNPJSecundario = new System.Windows.Forms.TextBox();
            this.label75 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.CbClasseEndereco = new System.Windows.Forms.ComboBox();
            this.label77 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.TabAbaAnotacoes = new System.Windows.Forms.TabPage();
            this.CmAnotacoes = new System.Windows.Forms.ListView();
            this.label103 = new System.Windows.Forms.Label();
            this.CmDataAnotacao = new System.Windows.Forms.DateTimePicker();
            this.label101 = new System.Windows.Forms.Label();
            this.CmTextoAnotacao = new System.Windows.Forms.TextBox();
            this.CmExcluirAnotacao = new System.Windows.Forms.Button();
            this.CmEditarAnotacao = new System.Windows.Forms.Button();
            this.CmIdAnotacao = new System.Windows.Forms.TextBox();
            this.label102 = new System.Windows.Forms.Label();
            this.CmUltimaEdicao = new System.Windows.Forms.Label();
            this.CmAbaImagens = new System.Windows.Forms.TabPage();
            this.label87 = new System.Windows.Forms.Label();
            this.CmExcluirImagem = new System.Windows.Forms.Button();
            this.CmEditarImagem = new System.Windows.Forms.Button();
            this.CmNomeImagem = new System.Windows.Forms.TextBox();
            this.label105 = new System.Windows.Forms.Label();
            this.CmIdImagem = new System.Windows.Forms.TextBox();
            this.CmImagens = new System.Windows.Forms.DataGridView();
            this.CmImagem = new System.Windows.Forms.PictureBox();
            this.cmFuncoes = new System.Windows.Forms.ComboBox();
            this.LbProximoMaior = new System.Windows.Forms.Label();
            this.LbProximoUltimo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.CmErro)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.TabAbaPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TbCentralizadoraNome)).BeginInit();
            this.TabAbaPedidos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridPedidos)).BeginInit();
            this.TabAbaContatos.SuspendLayout();
            this.TabAbaFinanceiro.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.AbaLancamentos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridAdiantamentos)).BeginInit();
            this.AbaPedidos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridPedidosAdiantamentos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbRecebido)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbRemetido)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbSaldo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbVrAplicado)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbSaldoAAplicar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbNumCompras)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbAtrasoMedioFinanceiro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbMorAtrasoFinanceiro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbReceberAberto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbReceberAtraso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbPagarAberto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbPagarAtraso)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbLimiteDisponivel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TbRendaFinanceira)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GrFinanceiro)).BeginInit();
            this.TabAbaCompras.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridExtrato)).BeginInit();
            this.TabAbaEnderecos.SuspendLayout();
            this.TabAbaAnotacoes.SuspendLayout();
            this.CmAbaImagens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagens)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CmImagem)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.label1.Location = new System.Drawing.Point(19, 20);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(84, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Id do CliFor";
            // 
            // TbId
            // 
            this.TbId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TbId.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.TbId.Location = new System.Drawing.Point(127, 17);
            this.TbId.MaxLength = 16;
            this.TbId.Name = "TbId";
            this.TbId.Size = new System.Drawing.Size(153, 24);
            this.TbId.TabIndex = 1;
            this.TbId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TbId_KeyDown);
            this.TbId.Leave += new System.EventHandler(this.TbId_Leave);
            // 
            // cmTip
            // 
            this.cmTip.IsBalloon = true;
            this.cmTip.ShowAlways = true;
            // 
            // CmLinhasPedidos
            // 
            this.CmLinhasPedidos.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmLinhasPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmLinhasPedidos.Location = new System.Drawing.Point(81, 170);
            this.CmLinhasPedidos.MaxLength = 6;
            this.CmLinhasPedidos.Name = "CmLinhasPedidos";
            this.CmLinhasPedidos.Size = new System.Drawing.Size(43, 21);
            this.CmLinhasPedidos.TabIndex = 69;
            this.CmLinhasPedidos.TabStop = false;
            this.CmLinhasPedidos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cmTip.SetToolTip(this.CmLinhasPedidos, "\n");
            // 
            // CmLinhasFicha
            // 
            this.CmLinhasFicha.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmLinhasFicha.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmLinhasFicha.Location = new System.Drawing.Point(127, 102);
            this.CmLinhasFicha.MaxLength = 6;
            this.CmLinhasFicha.Name = "CmLinhasFicha";
            this.CmLinhasFicha.Size = new System.Drawing.Size(43, 21);
            this.CmLinhasFicha.TabIndex = 60;
            this.CmLinhasFicha.TabStop = false;
            this.CmLinhasFicha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cmTip.SetToolTip(this.CmLinhasFicha, "\n");
            // 
            // CmLinhasExtrato
            // 
            this.CmLinhasExtrato.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmLinhasExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmLinhasExtrato.Location = new System.Drawing.Point(83, 110);
            this.CmLinhasExtrato.MaxLength = 6;
            this.CmLinhasExtrato.Name = "CmLinhasExtrato";
            this.CmLinhasExtrato.Size = new System.Drawing.Size(32, 21);
            this.CmLinhasExtrato.TabIndex = 67;
            this.CmLinhasExtrato.TabStop = false;
            this.CmLinhasExtrato.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cmTip.SetToolTip(this.CmLinhasExtrato, "\n");
            // 
            // TbIdEndereco
            // 
            this.TbIdEndereco.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TbIdEndereco.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbIdEndereco.Location = new System.Drawing.Point(114, 26);
            this.TbIdEndereco.MaxLength = 16;
            this.TbIdEndereco.Name = "TbIdEndereco";
            this.TbIdEndereco.Size = new System.Drawing.Size(131, 21);
            this.TbIdEndereco.TabIndex = 1;
            this.TbIdEndereco.Leave += new System.EventHandler(this.TbIdEndereco_Leave);
            // 
            // CmErro
            // 
            this.CmErro.ContainerControl = this;
            // 
            // tabControl1
            // 
            this.tabControl1.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            this.tabControl1.Controls.Add(this.TabAbaPrincipal);
            this.tabControl1.Controls.Add(this.TabAbaPedidos);
            this.tabControl1.Controls.Add(this.TabAbaContatos);
            this.tabControl1.Controls.Add(this.TabAbaFinanceiro);
            this.tabControl1.Controls.Add(this.TabAbaCompras);
            this.tabControl1.Controls.Add(this.TabAbaEnderecos);
            this.tabControl1.Controls.Add(this.TabAbaAnotacoes);
            this.tabControl1.Controls.Add(this.CmAbaImagens);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(12, 57);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1163, 592);
            this.tabControl1.TabIndex = 3;
            this.tabControl1.TabStop = false;
            // 
            // TabAbaPrincipal
            // 
            this.TabAbaPrincipal.AutoScrollMargin = new System.Drawing.Size(0, 240);
            this.TabAbaPrincipal.Controls.Add(this.BtSair);
            this.TabAbaPrincipal.Controls.Add(this.BtExcluir);
            this.TabAbaPrincipal.Controls.Add(this.BtGravar);
            this.TabAbaPrincipal.Controls.Add(this.label15);
            this.TabAbaPrincipal.Controls.Add(this.TbTelefoneWhatsApp);
            this.TabAbaPrincipal.Controls.Add(this.label8);
            this.TabAbaPrincipal.Controls.Add(this.TbTelefoneOutros);
            this.TabAbaPrincipal.Controls.Add(this.label7);
            this.TabAbaPrincipal.Controls.Add(this.CmPesquisarCnpj);
            this.TabAbaPrincipal.Controls.Add(this.TbCentralizadoraNome);
            this.TabAbaPrincipal.Controls.Add(this.CmDeducaoISS);
            this.TabAbaPrincipal.Controls.Add(this.CmDeducaoPISCOFINS);
            this.TabAbaPrincipal.Controls.Add(this.LbMunicipio);
            this.TabAbaPrincipal.Controls.Add(this.CmInscricaoMunicipal);
            this.TabAbaPrincipal.Controls.Add(this.label49);
            this.TabAbaPrincipal.Controls.Add(this.CmVendedorLista);
            this.TabAbaPrincipal.Controls.Add(this.label99);
            this.TabAbaPrincipal.Controls.Add(this.CmPais);
            this.TabAbaPrincipal.Controls.Add(this.label96);
            this.TabAbaPrincipal.Controls.Add(this.CmPercRedBasePCC);
            this.TabAbaPrincipal.Controls.Add(this.label72);
            this.TabAbaPrincipal.Controls.Add(this.CmPercRedBaseCSLL);
            this.TabAbaPrincipal.Controls.Add(this.label33);
            this.TabAbaPrincipal.Controls.Add(this.cmUltimaCompra);
            this.TabAbaPrincipal.Controls.Add(this.label70);
            this.TabAbaPrincipal.Controls.Add(this.CmEstado);
            this.TabAbaPrincipal.Controls.Add(this.CmPercRedBaseCOFINS);
            this.TabAbaPrincipal.Controls.Add(this.CmAtrasoMedio);
            this.TabAbaPrincipal.Controls.Add(this.label68);
            this.TabAbaPrincipal.Controls.Add(this.label54);
            this.TabAbaPrincipal.Controls.Add(this.label26);
            this.TabAbaPrincipal.Controls.Add(this.CmPercRedBasePIS);
            this.TabAbaPrincipal.Controls.Add(this.cmMorAtraso);
            this.TabAbaPrincipal.Controls.Add(this.CmTipoContribuinte);
            this.TabAbaPrincipal.Controls.Add(this.label66);
            this.TabAbaPrincipal.Controls.Add(this.label53);
            this.TabAbaPrincipal.Controls.Add(this.cmFicha);
            this.TabAbaPrincipal.Controls.Add(this.CmPercRedBaseISS);
            this.TabAbaPrincipal.Controls.Add(this.label51);
            this.TabAbaPrincipal.Controls.Add(this.cmTexto);
            this.TabAbaPrincipal.Controls.Add(this.label64);
            this.TabAbaPrincipal.Controls.Add(this.label50);
            this.TabAbaPrincipal.Controls.Add(this.cmContato);
            this.TabAbaPrincipal.Controls.Add(this.CmDescIncondicional);
            this.TabAbaPrincipal.Controls.Add(this.label62);
            this.TabAbaPrincipal.Controls.Add(this.label11);
            this.TabAbaPrincipal.Controls.Add(this.label98);
            this.TabAbaPrincipal.Controls.Add(this.cmHorarioEntrega);
            this.TabAbaPrincipal.Controls.Add(this.cmDistrito);
            this.TabAbaPrincipal.Controls.Add(this.label48);
            this.TabAbaPrincipal.Controls.Add(this.cmReferencia);
            this.TabAbaPrincipal.Controls.Add(this.label47);
            this.TabAbaPrincipal.Controls.Add(this.cmEMailFinanceiro);
            this.TabAbaPrincipal.Controls.Add(this.label46);
            this.TabAbaPrincipal.Controls.Add(this.cmEMailNFe);
            this.TabAbaPrincipal.Controls.Add(this.label45);
            this.TabAbaPrincipal.Controls.Add(this.label44);
            this.TabAbaPrincipal.Controls.Add(this.cmHabilitacaoData);
            this.TabAbaPrincipal.Controls.Add(this.cmQualidade);
            this.TabAbaPrincipal.Controls.Add(this.label41);
            this.TabAbaPrincipal.Controls.Add(this.cmCompras);
            this.TabAbaPrincipal.Controls.Add(this.label40);
            this.TabAbaPrincipal.Controls.Add(this.CmGrupoPrecos);
            this.TabAbaPrincipal.Controls.Add(this.label38);
            this.TabAbaPrincipal.Controls.Add(this.CmGrupoImposto);
            this.TabAbaPrincipal.Controls.Add(this.label36);
            this.TabAbaPrincipal.Controls.Add(this.CmTerritorio);
            this.TabAbaPrincipal.Controls.Add(this.CmCarteira);
            this.TabAbaPrincipal.Controls.Add(this.CmVendedor);
            this.TabAbaPrincipal.Controls.Add(this.label39);
            this.TabAbaPrincipal.Controls.Add(this.label37);
            this.TabAbaPrincipal.Controls.Add(this.label35);
            this.TabAbaPrincipal.Controls.Add(this.label32);
            this.TabAbaPrincipal.Controls.Add(this.CmCategoriaCredito);
            this.TabAbaPrincipal.Controls.Add(this.label31);
            this.TabAbaPrincipal.Controls.Add(this.CmPerfil);
            this.TabAbaPrincipal.Controls.Add(this.label29);
            this.TabAbaPrincipal.Controls.Add(this.CmDataInclusao);
            this.TabAbaPrincipal.Controls.Add(this.label28);
            this.TabAbaPrincipal.Controls.Add(this.cmDataNascimento);
            this.TabAbaPrincipal.Controls.Add(this.label27);
            this.TabAbaPrincipal.Controls.Add(this.CmEssencia);
            this.TabAbaPrincipal.Controls.Add(this.CmEMail);
            this.TabAbaPrincipal.Controls.Add(this.label25);
            this.TabAbaPrincipal.Controls.Add(this.cmFiliacao);
            this.TabAbaPrincipal.Controls.Add(this.TbCEP);
            this.TabAbaPrincipal.Controls.Add(this.label13);
            this.TabAbaPrincipal.Controls.Add(this.label12);
            this.TabAbaPrincipal.Controls.Add(this.cmEnderecoComplemento);
            this.TabAbaPrincipal.Controls.Add(this.TbTelefonePrincipal);
            this.TabAbaPrincipal.Controls.Add(this.CmCentralizadora);
            this.TabAbaPrincipal.Controls.Add(this.TbCodMunicipio);
            this.TabAbaPrincipal.Controls.Add(this.TbBairro);
            this.TabAbaPrincipal.Controls.Add(this.CmEndereco);
            this.TabAbaPrincipal.Controls.Add(this.cmInscEst);
            this.TabAbaPrincipal.Controls.Add(this.CmNomeReduzido);
            this.TabAbaPrincipal.Controls.Add(this.TbNome);
            this.TabAbaPrincipal.Controls.Add(this.CmCNPJ);
            this.TabAbaPrincipal.Controls.Add(this.TbEnderecoNumero);
            this.TabAbaPrincipal.Controls.Add(this.cmRenda);
            this.TabAbaPrincipal.Controls.Add(this.label24);
            this.TabAbaPrincipal.Controls.Add(this.label23);
            this.TabAbaPrincipal.Controls.Add(this.label21);
            this.TabAbaPrincipal.Controls.Add(this.label20);
            this.TabAbaPrincipal.Controls.Add(this.label18);
            this.TabAbaPrincipal.Controls.Add(this.label17);
            this.TabAbaPrincipal.Controls.Add(this.label16);
            this.TabAbaPrincipal.Controls.Add(this.label14);
            this.TabAbaPrincipal.Controls.Add(this.CmStatus);
            this.TabAbaPrincipal.Controls.Add(this.label10);
            this.TabAbaPrincipal.Controls.Add(this.label9);
            this.TabAbaPrincipal.Controls.Add(this.label6);
            this.TabAbaPrincipal.Controls.Add(this.label5);
            this.TabAbaPrincipal.Controls.Add(this.label3);
            this.TabAbaPrincipal.Controls.Add(this.label2);
            this.TabAbaPrincipal.Location = new System.Drawing.Point(4, 28);
            this.TabAbaPrincipal.Name = "TabAbaPrincipal";
            this.TabAbaPrincipal.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaPrincipal.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaPrincipal.TabIndex = 0;
            this.TabAbaPrincipal.Text = "Principal";
            this.TabAbaPrincipal.UseVisualStyleBackColor = true;
            // 
            // BtSair
            // 
            this.BtSair.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtSair.Image = TortaVio.Properties.Resources.Sair;
            this.BtSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtSair.Location = new System.Drawing.Point(1022, 478);
            this.BtSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtSair.Name = "BtSair";
            this.BtSair.Size = new System.Drawing.Size(125, 68);
            this.BtSair.TabIndex = 130;
            this.BtSair.Text = "&Sair";
            this.BtSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtSair.UseVisualStyleBackColor = false;
            this.BtSair.Click += new System.EventHandler(this.BtSair_Click);
            // 
            // BtExcluir
            // 
            this.BtExcluir.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtExcluir.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtExcluir.Image = TortaVio.Properties.Resources.Excluir;
            this.BtExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtExcluir.Location = new System.Drawing.Point(1022, 405);
            this.BtExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtExcluir.Name = "BtExcluir";
            this.BtExcluir.Size = new System.Drawing.Size(125, 68);
            this.BtExcluir.TabIndex = 129;
            this.BtExcluir.Text = "E&xcluir";
            this.BtExcluir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtExcluir.UseVisualStyleBackColor = false;
            this.BtExcluir.Click += new System.EventHandler(this.BtExcluir_Click);
            // 
            // BtGravar
            // 
            this.BtGravar.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.BtGravar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGravar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtGravar.Image = TortaVio.Properties.Resources.Gravar;
            this.BtGravar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtGravar.Location = new System.Drawing.Point(1022, 332);
            this.BtGravar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtGravar.Name = "BtGravar";
            this.BtGravar.Size = new System.Drawing.Size(125, 68);
            this.BtGravar.TabIndex = 128;
            this.BtGravar.Text = "&Gravar";
            this.BtGravar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtGravar.UseVisualStyleBackColor = false;
            this.BtGravar.Click += new System.EventHandler(this.BtGravar_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label15.Location = new System.Drawing.Point(335, 310);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(57, 13);
            this.label15.TabIndex = 32;
            this.label15.Text = "WhatsApp";
            // 
            // TbTelefoneWhatsApp
            // 
            this.TbTelefoneWhatsApp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.TbTelefoneWhatsApp.Location = new System.Drawing.Point(395, 306);
            this.TbTelefoneWhatsApp.MaxLength = 14;
            this.TbTelefoneWhatsApp.Name = "TbTelefoneWhatsApp";
            this.TbTelefoneWhatsApp.Size = new System.Drawing.Size(117, 20);
            this.TbTelefoneWhatsApp.TabIndex = 33;
            this.TbTelefoneWhatsApp.Leave += new System.EventHandler(this.TbTelefoneWhatsApp_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label8.Location = new System.Drawing.Point(92, 307);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "Principal:";
            // 
            // TbTelefoneOutros
            // 
            this.TbTelefoneOutros.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.TbTelefoneOutros.Location = new System.Drawing.Point(148, 332);
            this.TbTelefoneOutros.MaxLength = 48;
            this.TbTelefoneOutros.Name = "TbTelefoneOutros";
            this.TbTelefoneOutros.Size = new System.Drawing.Size(364, 20);
            this.TbTelefoneOutros.TabIndex = 35;
            this.TbTelefoneOutros.Leave += new System.EventHandler(this.TbTelefoneOutros_Leave);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label7.Location = new System.Drawing.Point(92, 335);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 13);
            this.label7.TabIndex = 34;
            this.label7.Text = "Outros:";
            // 
            // CmPesquisarCnpj
            // 
            this.CmPesquisarCnpj.BackgroundImage = TortaVio.Properties.Resources.Pesquisar;
            this.CmPesquisarCnpj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.CmPesquisarCnpj.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmPesquisarCnpj.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmPesquisarCnpj.Location = new System.Drawing.Point(242, 94);
            this.CmPesquisarCnpj.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmPesquisarCnpj.Name = "CmPesquisarCnpj";
            this.CmPesquisarCnpj.Size = new System.Drawing.Size(20, 20);
            this.CmPesquisarCnpj.TabIndex = 6;
            this.CmPesquisarCnpj.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.CmPesquisarCnpj.UseVisualStyleBackColor = true;
            this.CmPesquisarCnpj.Click += new System.EventHandler(this.CmPesquisarCnpj_Click);
            // 
            // TbCentralizadoraNome
            // 
            this.TbCentralizadoraNome.BackColor = System.Drawing.Color.White;
            this.TbCentralizadoraNome.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbCentralizadoraNome.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbCentralizadoraNome.CornerRadius = 4;
            this.TbCentralizadoraNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.TbCentralizadoraNome.Location = new System.Drawing.Point(777, 15);
            this.TbCentralizadoraNome.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbCentralizadoraNome.Name = "TbCentralizadoraNome";
            this.TbCentralizadoraNome.ReadOnly = true;
            this.TbCentralizadoraNome.Size = new System.Drawing.Size(237, 20);
            this.TbCentralizadoraNome.TabIndex = 71;
            this.TbCentralizadoraNome.TabStop = false;
            // 
            // CmDeducaoISS
            // 
            this.CmDeducaoISS.AutoSize = true;
            this.CmDeducaoISS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmDeducaoISS.Location = new System.Drawing.Point(531, 331);
            this.CmDeducaoISS.Name = "CmDeducaoISS";
            this.CmDeducaoISS.Size = new System.Drawing.Size(105, 17);
            this.CmDeducaoISS.TabIndex = 127;
            this.CmDeducaoISS.TabStop = false;
            this.CmDeducaoISS.Text = "Dedução de ISS";
            this.CmDeducaoISS.UseVisualStyleBackColor = true;
            // 
            // CmDeducaoPISCOFINS
            // 
            this.CmDeducaoPISCOFINS.AutoSize = true;
            this.CmDeducaoPISCOFINS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmDeducaoPISCOFINS.Location = new System.Drawing.Point(531, 308);
            this.CmDeducaoPISCOFINS.Name = "CmDeducaoPISCOFINS";
            this.CmDeducaoPISCOFINS.Size = new System.Drawing.Size(203, 17);
            this.CmDeducaoPISCOFINS.TabIndex = 126;
            this.CmDeducaoPISCOFINS.TabStop = false;
            this.CmDeducaoPISCOFINS.Text = "Dedução de PIS/COFINS de Serviço";
            this.CmDeducaoPISCOFINS.UseVisualStyleBackColor = true;
            // 
            // LbMunicipio
            // 
            this.LbMunicipio.AutoSize = true;
            this.LbMunicipio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LbMunicipio.Location = new System.Drawing.Point(154, 430);
            this.LbMunicipio.Name = "LbMunicipio";
            this.LbMunicipio.Size = new System.Drawing.Size(40, 13);
            this.LbMunicipio.TabIndex = 125;
            this.LbMunicipio.Text = "Cidade";
            // 
            // CmInscricaoMunicipal
            // 
            this.CmInscricaoMunicipal.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmInscricaoMunicipal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmInscricaoMunicipal.Location = new System.Drawing.Point(635, 176);
            this.CmInscricaoMunicipal.MaxLength = 14;
            this.CmInscricaoMunicipal.Name = "CmInscricaoMunicipal";
            this.CmInscricaoMunicipal.Size = new System.Drawing.Size(119, 20);
            this.CmInscricaoMunicipal.TabIndex = 124;
            this.CmInscricaoMunicipal.TabStop = false;
            this.CmInscricaoMunicipal.Leave += new System.EventHandler(this.CmInscricaoMunicipal_Leave);
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label49.Location = new System.Drawing.Point(531, 180);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(78, 13);
            this.label49.TabIndex = 123;
            this.label49.Text = "Inscr Municipal";
            // 
            // CmVendedorLista
            // 
            this.CmVendedorLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmVendedorLista.Location = new System.Drawing.Point(635, 361);
            this.CmVendedorLista.MaxLength = 512;
            this.CmVendedorLista.Name = "CmVendedorLista";
            this.CmVendedorLista.Size = new System.Drawing.Size(379, 20);
            this.CmVendedorLista.TabIndex = 122;
            this.CmVendedorLista.TabStop = false;
            this.CmVendedorLista.Leave += new System.EventHandler(this.CmVendedorLista_Leave);
            // 
            // label99
            // 
            this.label99.AutoSize = true;
            this.label99.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label99.Location = new System.Drawing.Point(531, 365);
            this.label99.Name = "label99";
            this.label99.Size = new System.Drawing.Size(89, 13);
            this.label99.TabIndex = 121;
            this.label99.Text = "Lista Vendedores";
            // 
            // CmPais
            // 
            this.CmPais.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmPais.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmPais.BackColor = System.Drawing.Color.Beige;
            this.CmPais.DisplayMember = "None";
            this.CmPais.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmPais.DropDownWidth = 250;
            this.CmPais.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmPais.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmPais.FormattingEnabled = true;
            this.CmPais.Location = new System.Drawing.Point(436, 426);
            this.CmPais.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmPais.Name = "CmPais";
            this.CmPais.Size = new System.Drawing.Size(76, 21);
            this.CmPais.TabIndex = 66;
            // 
            // label96
            // 
            this.label96.AutoSize = true;
            this.label96.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label96.Location = new System.Drawing.Point(408, 430);
            this.label96.Name = "label96";
            this.label96.Size = new System.Drawing.Size(29, 13);
            this.label96.TabIndex = 65;
            this.label96.Text = "País";
            // 
            // CmPercRedBasePCC
            // 
            this.CmPercRedBasePCC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmPercRedBasePCC.Location = new System.Drawing.Point(948, 325);
            this.CmPercRedBasePCC.MaxLength = 8;
            this.CmPercRedBasePCC.Name = "CmPercRedBasePCC";
            this.CmPercRedBasePCC.Size = new System.Drawing.Size(66, 20);
            this.CmPercRedBasePCC.TabIndex = 111;
            this.CmPercRedBasePCC.TabStop = false;
            this.CmPercRedBasePCC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label72
            // 
            this.label72.AutoSize = true;
            this.label72.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label72.Location = new System.Drawing.Point(777, 328);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(113, 13);
            this.label72.TabIndex = 110;
            this.label72.Text = "% Redução Base PCC";
            // 
            // CmPercRedBaseCSLL
            // 
            this.CmPercRedBaseCSLL.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmPercRedBaseCSLL.Location = new System.Drawing.Point(948, 302);
            this.CmPercRedBaseCSLL.MaxLength = 8;
            this.CmPercRedBaseCSLL.Name = "CmPercRedBaseCSLL";
            this.CmPercRedBaseCSLL.Size = new System.Drawing.Size(66, 20);
            this.CmPercRedBaseCSLL.TabIndex = 109;
            this.CmPercRedBaseCSLL.TabStop = false;
            this.CmPercRedBaseCSLL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label33.Location = new System.Drawing.Point(777, 180);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(85, 13);
            this.label33.TabIndex = 92;
            this.label33.Text = "Data Últ Compra";
            // 
            // cmUltimaCompra
            // 
            this.cmUltimaCompra.CustomFormat = "";
            this.cmUltimaCompra.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmUltimaCompra.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.cmUltimaCompra.Location = new System.Drawing.Point(886, 176);
            this.cmUltimaCompra.Name = "cmUltimaCompra";
            this.cmUltimaCompra.ShowCheckBox = true;
            this.cmUltimaCompra.Size = new System.Drawing.Size(128, 20);
            this.cmUltimaCompra.TabIndex = 93;
            this.cmUltimaCompra.TabStop = false;
            this.cmUltimaCompra.ValueChanged += new System.EventHandler(this.cmUltimaCompra_ValueChanged);
            this.cmUltimaCompra.Leave += new System.EventHandler(this.cmUltimaCompra_Leave);
            // 
            // label70
            // 
            this.label70.AutoSize = true;
            this.label70.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label70.Location = new System.Drawing.Point(777, 305);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(118, 13);
            this.label70.TabIndex = 108;
            this.label70.Text = "% Redução Base CSLL";
            // 
            // CmEstado
            // 
            this.CmEstado.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmEstado.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmEstado.BackColor = System.Drawing.Color.Beige;
            this.CmEstado.DisplayMember = "None";
            this.CmEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmEstado.DropDownWidth = 250;
            this.CmEstado.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEstado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmEstado.FormattingEnabled = true;
            this.CmEstado.Location = new System.Drawing.Point(352, 426);
            this.CmEstado.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEstado.Name = "CmEstado";
            this.CmEstado.Size = new System.Drawing.Size(51, 21);
            this.CmEstado.TabIndex = 64;
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
            this.InitializeComponentPart5();
        }
    }
}
