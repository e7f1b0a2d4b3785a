using DfeClient;
using Modelo;
using QRCoder;
using Servico;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;
using Syncfusion.WinForms.Input;
using Syncfusion.Windows.Forms.Tools;
using TortaVio.Properties;
using Convert = System.Convert;
using Image = System.Drawing.Image;

namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// Designer layout: BeginInit/SuspendLayout calls must pair with EndInit/ResumeLayout at
        /// the end. KeyPreview lets fm_KeyDown see the F5–F12 keys before the focused control.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CmTip = new System.Windows.Forms.ToolTip(components);
            CmErro = new System.Windows.Forms.ErrorProvider(components);
            CmTab = new System.Windows.Forms.TabControl();
            TabAbaItens = new System.Windows.Forms.TabPage();
            GridItens = new SfDataGrid();
            TabAbaCliente = new System.Windows.Forms.TabPage();
            CmDebitoAtraso = new System.Windows.Forms.TextBox();
            label22 = new System.Windows.Forms.Label();
            CmSaldoCredito = new System.Windows.Forms.TextBox();
            label21 = new System.Windows.Forms.Label();
            CmDebitoAberto = new System.Windows.Forms.TextBox();
            label12 = new System.Windows.Forms.Label();
            CmLimiteCredito = new System.Windows.Forms.TextBox();
            label10 = new System.Windows.Forms.Label();
            CmClienteCEP = new System.Windows.Forms.TextBox();
            CmClienteCidade = new System.Windows.Forms.TextBox();
            CmClienteBairro = new System.Windows.Forms.TextBox();
            CmClienteNumero = new System.Windows.Forms.TextBox();
            label28 = new System.Windows.Forms.Label();
            CmClienteEndereço = new System.Windows.Forms.TextBox();
            CmClienteNome = new System.Windows.Forms.TextBox();
            CmClienteCodigo = new System.Windows.Forms.TextBox();
            label24 = new System.Windows.Forms.Label();
            CmAnotacoes = new System.Windows.Forms.ListView();
            TabAbaExtratos = new System.Windows.Forms.TabPage();
            GridFinanceiro = new SfDataGrid();
            TabAbaFaturamento = new System.Windows.Forms.TabPage();
            CmCompras = new System.Windows.Forms.ListView();
            TabAbaPedidos = new System.Windows.Forms.TabPage();
            GridPedidos = new SfDataGrid();
            TabAbaProduto = new System.Windows.Forms.TabPage();
            GridUltimasVendas = new SfDataGrid();
            TbPrecoMinimo = new System.Windows.Forms.TextBox();
            label60 = new System.Windows.Forms.Label();
            TbVolumeTotal = new System.Windows.Forms.TextBox();
            label57 = new System.Windows.Forms.Label();
            TbPesoTotal = new System.Windows.Forms.TextBox();
            label58 = new System.Windows.Forms.Label();
            TbVolumeUnit = new System.Windows.Forms.TextBox();
            label55 = new System.Windows.Forms.Label();
            TbPesoUnit = new System.Windows.Forms.TextBox();
            label56 = new System.Windows.Forms.Label();
            CmProdutoSaldoDisponivel = new System.Windows.Forms.TextBox();
            label9 = new System.Windows.Forms.Label();
            CmProdutoTexto = new System.Windows.Forms.TextBox();
            label29 = new System.Windows.Forms.Label();
            CmProdutoReservado = new System.Windows.Forms.TextBox();
            label27 = new System.Windows.Forms.Label();
            CmProdutoMarca = new System.Windows.Forms.TextBox();
            label26 = new System.Windows.Forms.Label();
            CmProdutoNomeExtra = new System.Windows.Forms.TextBox();
            CmProdutoCodigoFornecedor = new System.Windows.Forms.TextBox();
            label23 = new System.Windows.Forms.Label();
            CmProdutoLocalizacaoDeposito = new System.Windows.Forms.TextBox();
            label19 = new System.Windows.Forms.Label();
            CmProdutoLocalizacao = new System.Windows.Forms.TextBox();
            label18 = new System.Windows.Forms.Label();
            CmProdutoSaldoFilial = new System.Windows.Forms.TextBox();
            label17 = new System.Windows.Forms.Label();
            CmProdutoSaldoGeral = new System.Windows.Forms.TextBox();
            label13 = new System.Windows.Forms.Label();
            CmProdutoNome2 = new System.Windows.Forms.TextBox();
            CmProdutoCodigo = new System.Windows.Forms.TextBox();
            label7 = new System.Windows.Forms.Label();
            TabAbaEntrega = new System.Windows.Forms.TabPage();
            label47 = new System.Windows.Forms.Label();
            CbFormaEntrega = new System.Windows.Forms.ComboBox();
            BtAnexarImagens = new System.Windows.Forms.Button();
            TbObservacaoPedido = new System.Windows.Forms.TextBox();
            label59 = new System.Windows.Forms.Label();
            CbRota = new System.Windows.Forms.ComboBox();
            label54 = new System.Windows.Forms.Label();
            TbEntregaContato = new System.Windows.Forms.TextBox();
            label51 = new System.Windows.Forms.Label();
            TbEntregaTelefone = new System.Windows.Forms.TextBox();
            label50 = new System.Windows.Forms.Label();
            TbTaxaEntrega = new System.Windows.Forms.TextBox();
            label49 = new System.Windows.Forms.Label();
            BtUltimasEntregas = new System.Windows.Forms.Button();
            TbEntregaHorarioEntrega = new System.Windows.Forms.TextBox();
            label25 = new System.Windows.Forms.Label();
            TbEntregaPontoReferencia = new System.Windows.Forms.TextBox();
            label90 = new System.Windows.Forms.Label();
            TbEntregaDistrito = new System.Windows.Forms.TextBox();
            label88 = new System.Windows.Forms.Label();
            TbEntregaEstado = new System.Windows.Forms.ComboBox();
            label79 = new System.Windows.Forms.Label();
            TbEntregaComplemento = new System.Windows.Forms.TextBox();
            TbEntregaCodMunicipio = new System.Windows.Forms.TextBox();
            TbEntregaCidade = new System.Windows.Forms.TextBox();
            TbEntregaBairro = new System.Windows.Forms.TextBox();
            TbEntregaLogradouro = new System.Windows.Forms.TextBox();
            TbEntregaNumero = new System.Windows.Forms.TextBox();
            label80 = new System.Windows.Forms.Label();
            label81 = new System.Windows.Forms.Label();
            label82 = new System.Windows.Forms.Label();
            label83 = new System.Windows.Forms.Label();
            label48 = new System.Windows.Forms.Label();
            TbEntregaCEP = new System.Windows.Forms.TextBox();
            label78 = new System.Windows.Forms.Label();
            TabAbaEstoque = new System.Windows.Forms.TabPage();
            GridSimilares = new SfDataGrid();
            GridEstoqueCCusto = new SfDataGrid();
            GridEstoqueFilial = new SfDataGrid();
            TabAbaGerente = new System.Windows.Forms.TabPage();
            GridTabelasPrecos = new SfDataGrid();
            groupBox1 = new System.Windows.Forms.GroupBox();
            label3 = new System.Windows.Forms.Label();
            BtGerente = new System.Windows.Forms.Button();
            CmSenha = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            CmOperador = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            TbUltimoPedido = new System.Windows.Forms.TextBox();
            TabAbaKit = new System.Windows.Forms.TabPage();
            BtPesquisarKits = new System.Windows.Forms.Button();
            BtIncorporar = new System.Windows.Forms.Button();
            label61 = new System.Windows.Forms.Label();
            TbValorKit = new TextBoxExt();
            GrKit = new SfDataGrid();
            TabAbaMemoria = new System.Windows.Forms.TabPage();
            CkSomarNormal = new System.Windows.Forms.CheckBox();
            CkSomarOrcamento = new System.Windows.Forms.CheckBox();
            CkSomarBackOrder = new System.Windows.Forms.CheckBox();
            CkEditarCfop = new System.Windows.Forms.CheckBox();
            label63 = new System.Windows.Forms.Label();
            CbVendedoresInicial = new System.Windows.Forms.ComboBox();
            label38 = new System.Windows.Forms.Label();
            CbFormaEntregaInicial = new System.Windows.Forms.ComboBox();
            label62 = new System.Windows.Forms.Label();
            CbCaixaCartao = new System.Windows.Forms.ComboBox();
            label39 = new System.Windows.Forms.Label();
            CbCaixaPIX = new System.Windows.Forms.ComboBox();
            label52 = new System.Windows.Forms.Label();
            CbCaixaInicial = new System.Windows.Forms.ComboBox();
            CkFechamento = new System.Windows.Forms.CheckBox();
            TbGravarMemoria = new System.Windows.Forms.Button();
            CkMostrarSimilares = new System.Windows.Forms.CheckBox();
            CkTabularPreco = new System.Windows.Forms.CheckBox();
            label46 = new System.Windows.Forms.Label();
            CmCondicaoInicial = new System.Windows.Forms.ComboBox();
            label35 = new System.Windows.Forms.Label();
            CmSerieNFSe = new System.Windows.Forms.ComboBox();
            label34 = new System.Windows.Forms.Label();
            CmTransportadora = new System.Windows.Forms.ComboBox();
            label33 = new System.Windows.Forms.Label();
            CmSerieNFCe = new System.Windows.Forms.ComboBox();
            label5 = new System.Windows.Forms.Label();
            CmSerieNFe = new System.Windows.Forms.ComboBox();
            CmEmitirPedido = new System.Windows.Forms.CheckBox();
            CmEmitirBoleto = new System.Windows.Forms.CheckBox();
            CmEmitirNota = new System.Windows.Forms.CheckBox();
            CmClienteInicialNome = new System.Windows.Forms.TextBox();
            CmClienteInicial = new System.Windows.Forms.TextBox();
            label20 = new System.Windows.Forms.Label();
            CmFilial = new System.Windows.Forms.ComboBox();
            label8 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            CmCCustos = new System.Windows.Forms.ComboBox();
            label16 = new System.Windows.Forms.Label();
            CmOperacao = new System.Windows.Forms.ComboBox();
            label14 = new System.Windows.Forms.Label();
            CmNatureza = new System.Windows.Forms.ComboBox();
            BtLimpar = new System.Windows.Forms.Button();
            CmFecharPedido = new System.Windows.Forms.Button();
            CmFecharCupom = new System.Windows.Forms.Button();
            label15 = new System.Windows.Forms.Label();
            CbVendedores = new System.Windows.Forms.ComboBox();
            TbCliente = new System.Windows.Forms.TextBox();
            label11 = new System.Windows.Forms.Label();
            CmDados = new System.Windows.Forms.TextBox();
            BtSair = new System.Windows.Forms.Button();
            CmFecharNota = new System.Windows.Forms.Button();
            TbObservacaoItem = new System.Windows.Forms.TextBox();
            label31 = new System.Windows.Forms.Label();
            label32 = new System.Windows.Forms.Label();
            CmTipoItem = new System.Windows.Forms.ComboBox();
            label36 = new System.Windows.Forms.Label();
            CmValor = new System.Windows.Forms.TextBox();
            label37 = new System.Windows.Forms.Label();
            CmProdutoNome = new System.Windows.Forms.TextBox();
            label40 = new System.Windows.Forms.Label();
            CmDisponibilidade = new System.Windows.Forms.TextBox();
            CmUnidade = new System.Windows.Forms.Label();
            CmExcluir = new System.Windows.Forms.Button();
            label41 = new System.Windows.Forms.Label();
            CmPreco = new System.Windows.Forms.TextBox();
            label42 = new System.Windows.Forms.Label();
            CmQuantidade = new System.Windows.Forms.TextBox();
            label43 = new System.Windows.Forms.Label();
            CmProduto = new System.Windows.Forms.TextBox();
            label44 = new System.Windows.Forms.Label();
            CmItem = new System.Windows.Forms.TextBox();
            CmEditar = new System.Windows.Forms.Button();
            label30 = new System.Windows.Forms.Label();
            CmCFOPItem = new System.Windows.Forms.ComboBox();
            CmFecharServico = new System.Windows.Forms.Button();
            CbCondicao = new System.Windows.Forms.ComboBox();
            label45 = new System.Windows.Forms.Label();
            BtFecharOrcamento = new System.Windows.Forms.Button();
            LbQualidade = new System.Windows.Forms.Label();
            DtEntrega = new SfDateTimeEdit();
            label53 = new System.Windows.Forms.Label();
            TbTotal = new TextBoxExt();
            TbPedido = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            ImProdutoMenor = new System.Windows.Forms.PictureBox();
            label64 = new System.Windows.Forms.Label();
            CbCCT = new System.Windows.Forms.ComboBox();
            LbPontuacao = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            CmTab.SuspendLayout();
            TabAbaItens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridItens).BeginInit();
            TabAbaCliente.SuspendLayout();
            TabAbaExtratos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridFinanceiro).BeginInit();
            TabAbaFaturamento.SuspendLayout();
            TabAbaPedidos.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridPedidos).BeginInit();
            TabAbaProduto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridUltimasVendas).BeginInit();
            TabAbaEntrega.SuspendLayout();
            TabAbaEstoque.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridSimilares).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridEstoqueCCusto).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridEstoqueFilial).BeginInit();
            TabAbaGerente.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridTabelasPrecos).BeginInit();
            groupBox1.SuspendLayout();
            TabAbaKit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TbValorKit).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GrKit).BeginInit();
            TabAbaMemoria.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)TbTotal).BeginInit();
            ((System.ComponentModel.ISupportInitialize)ImProdutoMenor).BeginInit();
            SuspendLayout();
            // 
            // CmTip
            // 
            CmTip.IsBalloon = true;
            CmTip.ShowAlways = true;
            // 
            // CmErro
            // 
            CmErro.ContainerControl = this;
            // 
            // CmTab
            // 
            CmTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            CmTab.Controls.Add(TabAbaItens);
            CmTab.Controls.Add(TabAbaCliente);
            CmTab.Controls.Add(TabAbaExtratos);
            CmTab.Controls.Add(TabAbaFaturamento);
            CmTab.Controls.Add(TabAbaPedidos);
            CmTab.Controls.Add(TabAbaProduto);
            CmTab.Controls.Add(TabAbaEntrega);
            CmTab.Controls.Add(TabAbaEstoque);
            CmTab.Controls.Add(TabAbaGerente);
            CmTab.Controls.Add(TabAbaKit);
            CmTab.Controls.Add(TabAbaMemoria);
            CmTab.Font = new System.Drawing.Font("Cascadia Mono", 11.25F);
            CmTab.Location = new System.Drawing.Point(10, 310);
            CmTab.Name = "CmTab";
            CmTab.SelectedIndex = 0;
            CmTab.Size = new System.Drawing.Size(1022, 349);
            CmTab.TabIndex = 38;
            CmTab.TabStop = false;
            // 
            // TabAbaItens
            // 
            TabAbaItens.AutoScrollMargin = new System.Drawing.Size(0, 240);
            TabAbaItens.Controls.Add(GridItens);
            TabAbaItens.Location = new System.Drawing.Point(4, 32);
            TabAbaItens.Name = "TabAbaItens";
            TabAbaItens.Padding = new System.Windows.Forms.Padding(3);
            TabAbaItens.Size = new System.Drawing.Size(1014, 313);
            TabAbaItens.TabIndex = 0;
            TabAbaItens.Text = "Itens";
            TabAbaItens.UseVisualStyleBackColor = true;
            // 
            // GridItens
            // 
            GridItens.AccessibleName = "Table";
            GridItens.AllowDraggingColumns = true;
            GridItens.AllowEditing = false;
            GridItens.AllowFiltering = true;
            GridItens.AllowResizingColumns = true;
            GridItens.AllowStandardTab = true;
            GridItens.AutoGenerateColumns = false;
            GridItens.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridItens.HeaderRowHeight = 25;
            GridItens.Location = new System.Drawing.Point(5, 3);
            GridItens.Name = "GridItens";
            GridItens.RowHeaderWidth = 20D;
            GridItens.RowHeight = 20;
            GridItens.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridItens.Size = new System.Drawing.Size(1006, 304);
            GridItens.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridItens.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridItens.TabIndex = 0;
            GridItens.Text = "Grid";
            // 
            // TabAbaCliente
            // 
            TabAbaCliente.Controls.Add(CmDebitoAtraso);
            TabAbaCliente.Controls.Add(label22);
            TabAbaCliente.Controls.Add(CmSaldoCredito);
            TabAbaCliente.Controls.Add(label21);
            TabAbaCliente.Controls.Add(CmDebitoAberto);
            TabAbaCliente.Controls.Add(label12);
            TabAbaCliente.Controls.Add(CmLimiteCredito);
            TabAbaCliente.Controls.Add(label10);
            TabAbaCliente.Controls.Add(CmClienteCEP);
            TabAbaCliente.Controls.Add(CmClienteCidade);
            TabAbaCliente.Controls.Add(CmClienteBairro);
            TabAbaCliente.Controls.Add(CmClienteNumero);
            TabAbaCliente.Controls.Add(label28);
            TabAbaCliente.Controls.Add(CmClienteEndereço);
            TabAbaCliente.Controls.Add(CmClienteNome);
            TabAbaCliente.Controls.Add(CmClienteCodigo);
            TabAbaCliente.Controls.Add(label24);
            TabAbaCliente.Controls.Add(CmAnotacoes);
            TabAbaCliente.Location = new System.Drawing.Point(4, 32);
            TabAbaCliente.Name = "TabAbaCliente";
            TabAbaCliente.Padding = new System.Windows.Forms.Padding(3);
            TabAbaCliente.Size = new System.Drawing.Size(1014, 313);
            TabAbaCliente.TabIndex = 2;
            TabAbaCliente.Text = "Cliente";
            TabAbaCliente.UseVisualStyleBackColor = true;
            // 
            // CmDebitoAtraso
            // 
            CmDebitoAtraso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmDebitoAtraso.Location = new System.Drawing.Point(870, 38);
            CmDebitoAtraso.MaxLength = 15;
            CmDebitoAtraso.Name = "CmDebitoAtraso";
            CmDebitoAtraso.Size = new System.Drawing.Size(76, 20);
            CmDebitoAtraso.TabIndex = 32;
            CmDebitoAtraso.TabStop = false;
            CmDebitoAtraso.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label22.Location = new System.Drawing.Point(756, 41);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(88, 13);
            label22.TabIndex = 31;
            label22.Text = "Débito em Atraso";
            // 
            // CmSaldoCredito
            // 
            CmSaldoCredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmSaldoCredito.Location = new System.Drawing.Point(658, 38);
            CmSaldoCredito.MaxLength = 15;
            CmSaldoCredito.Name = "CmSaldoCredito";
            CmSaldoCredito.Size = new System.Drawing.Size(76, 20);
            CmSaldoCredito.TabIndex = 30;
            CmSaldoCredito.TabStop = false;
            CmSaldoCredito.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label21.Location = new System.Drawing.Point(545, 41);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(85, 13);
            label21.TabIndex = 29;
            label21.Text = "Saldo de Crédito";
            // 
            // CmDebitoAberto
            // 
            CmDebitoAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmDebitoAberto.Location = new System.Drawing.Point(870, 14);
            CmDebitoAberto.MaxLength = 15;
            CmDebitoAberto.Name = "CmDebitoAberto";
            CmDebitoAberto.Size = new System.Drawing.Size(76, 20);
            CmDebitoAberto.TabIndex = 28;
            CmDebitoAberto.TabStop = false;
            CmDebitoAberto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label12.Location = new System.Drawing.Point(756, 17);
            label12.Name = "label12";
            label12.Size = new System.Drawing.Size(89, 13);
            label12.TabIndex = 27;
            label12.Text = "Débito em Aberto";
            // 
            // CmLimiteCredito
            // 
            CmLimiteCredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmLimiteCredito.Location = new System.Drawing.Point(658, 14);
            CmLimiteCredito.MaxLength = 15;
            CmLimiteCredito.Name = "CmLimiteCredito";
            CmLimiteCredito.Size = new System.Drawing.Size(76, 20);
            CmLimiteCredito.TabIndex = 26;
            CmLimiteCredito.TabStop = false;
            CmLimiteCredito.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label10.Location = new System.Drawing.Point(545, 17);
            label10.Name = "label10";
            label10.Size = new System.Drawing.Size(85, 13);
            label10.TabIndex = 25;
            label10.Text = "Limite de Crédito";
            // 
            // CmClienteCEP
            // 
            CmClienteCEP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteCEP.Location = new System.Drawing.Point(486, 40);
            CmClienteCEP.MaxLength = 15;
            CmClienteCEP.Name = "CmClienteCEP";
            CmClienteCEP.Size = new System.Drawing.Size(39, 20);
            CmClienteCEP.TabIndex = 15;
            CmClienteCEP.TabStop = false;
            // 
            // CmClienteCidade
            // 
            CmClienteCidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteCidade.Location = new System.Drawing.Point(393, 40);
            CmClienteCidade.MaxLength = 15;
            CmClienteCidade.Name = "CmClienteCidade";
            CmClienteCidade.Size = new System.Drawing.Size(86, 20);
            CmClienteCidade.TabIndex = 13;
            CmClienteCidade.TabStop = false;
            // 
            // CmClienteBairro
            // 
            CmClienteBairro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteBairro.Location = new System.Drawing.Point(323, 40);
            CmClienteBairro.MaxLength = 15;
            CmClienteBairro.Name = "CmClienteBairro";
            CmClienteBairro.Size = new System.Drawing.Size(66, 20);
            CmClienteBairro.TabIndex = 12;
            CmClienteBairro.TabStop = false;
            // 
            // CmClienteNumero
            // 
            CmClienteNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteNumero.Location = new System.Drawing.Point(277, 40);
            CmClienteNumero.MaxLength = 15;
            CmClienteNumero.Name = "CmClienteNumero";
            CmClienteNumero.Size = new System.Drawing.Size(42, 20);
            CmClienteNumero.TabIndex = 11;
            CmClienteNumero.TabStop = false;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label28.Location = new System.Drawing.Point(11, 43);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(53, 13);
            label28.TabIndex = 10;
            label28.Text = "Endereço";
            // 
            // CmClienteEndereço
            // 
            CmClienteEndereço.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteEndereço.Location = new System.Drawing.Point(70, 40);
            CmClienteEndereço.MaxLength = 15;
            CmClienteEndereço.Name = "CmClienteEndereço";
            CmClienteEndereço.Size = new System.Drawing.Size(203, 20);
            CmClienteEndereço.TabIndex = 9;
            CmClienteEndereço.TabStop = false;
            // 
            // CmClienteNome
            // 
            CmClienteNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteNome.Location = new System.Drawing.Point(131, 16);
            CmClienteNome.MaxLength = 15;
            CmClienteNome.Name = "CmClienteNome";
            CmClienteNome.Size = new System.Drawing.Size(240, 20);
            CmClienteNome.TabIndex = 7;
            CmClienteNome.TabStop = false;
            // 
            // CmClienteCodigo
            // 
            CmClienteCodigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmClienteCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteCodigo.Location = new System.Drawing.Point(70, 16);
            CmClienteCodigo.MaxLength = 15;
            CmClienteCodigo.Name = "CmClienteCodigo";
            CmClienteCodigo.Size = new System.Drawing.Size(55, 20);
            CmClienteCodigo.TabIndex = 6;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label24.Location = new System.Drawing.Point(11, 19);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(39, 13);
            label24.TabIndex = 5;
            label24.Text = "Cliente";
            // 
            // CmAnotacoes
            // 
            CmAnotacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmAnotacoes.FullRowSelect = true;
            CmAnotacoes.GridLines = true;
            CmAnotacoes.Location = new System.Drawing.Point(6, 79);
            CmAnotacoes.Name = "CmAnotacoes";
            CmAnotacoes.Size = new System.Drawing.Size(986, 230);
            CmAnotacoes.TabIndex = 1;
            CmAnotacoes.TabStop = false;
            CmAnotacoes.UseCompatibleStateImageBehavior = false;
            CmAnotacoes.View = System.Windows.Forms.View.Details;
            // 
            // TabAbaExtratos
            // 
            TabAbaExtratos.Controls.Add(GridFinanceiro);
            TabAbaExtratos.Location = new System.Drawing.Point(4, 32);
            TabAbaExtratos.Name = "TabAbaExtratos";
            TabAbaExtratos.Padding = new System.Windows.Forms.Padding(3);
            TabAbaExtratos.Size = new System.Drawing.Size(1014, 313);
            TabAbaExtratos.TabIndex = 3;
            TabAbaExtratos.Text = "Financeiro";
            TabAbaExtratos.UseVisualStyleBackColor = true;
            // 
            // GridFinanceiro
            // 
            GridFinanceiro.AccessibleName = "Table";
            GridFinanceiro.AllowDraggingColumns = true;
            GridFinanceiro.AllowEditing = false;
            GridFinanceiro.AllowFiltering = true;
            GridFinanceiro.AllowResizingColumns = true;
            GridFinanceiro.AllowStandardTab = true;
            GridFinanceiro.AutoGenerateColumns = false;
            GridFinanceiro.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridFinanceiro.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridFinanceiro.HeaderRowHeight = 25;
            GridFinanceiro.Location = new System.Drawing.Point(4, 3);
            GridFinanceiro.Name = "GridFinanceiro";
            GridFinanceiro.RowHeaderWidth = 20D;
            GridFinanceiro.RowHeight = 20;
            GridFinanceiro.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridFinanceiro.Size = new System.Drawing.Size(1007, 307);
            GridFinanceiro.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridFinanceiro.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFinanceiro.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFinanceiro.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFinanceiro.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFinanceiro.TabIndex = 93;
            GridFinanceiro.Text = "Grid";
            // 
            // TabAbaFaturamento
            // 
            TabAbaFaturamento.Controls.Add(CmCompras);
            TabAbaFaturamento.Location = new System.Drawing.Point(4, 32);
            TabAbaFaturamento.Name = "TabAbaFaturamento";
            TabAbaFaturamento.Padding = new System.Windows.Forms.Padding(3);
            TabAbaFaturamento.Size = new System.Drawing.Size(1014, 313);
            TabAbaFaturamento.TabIndex = 8;
            TabAbaFaturamento.Text = "Faturamento";
            TabAbaFaturamento.UseVisualStyleBackColor = true;
            // 
            // CmCompras
            // 
            CmCompras.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmCompras.FullRowSelect = true;
            CmCompras.GridLines = true;
            CmCompras.Location = new System.Drawing.Point(2, 3);
            CmCompras.Name = "CmCompras";
            CmCompras.Size = new System.Drawing.Size(990, 306);
            CmCompras.TabIndex = 91;
            CmCompras.TabStop = false;
            CmCompras.UseCompatibleStateImageBehavior = false;
            CmCompras.View = System.Windows.Forms.View.Details;
            // 
            // TabAbaPedidos
            // 
            TabAbaPedidos.Controls.Add(GridPedidos);
            TabAbaPedidos.Location = new System.Drawing.Point(4, 32);
            TabAbaPedidos.Name = "TabAbaPedidos";
            TabAbaPedidos.Padding = new System.Windows.Forms.Padding(3);
            TabAbaPedidos.Size = new System.Drawing.Size(1014, 313);
            TabAbaPedidos.TabIndex = 9;
            TabAbaPedidos.Text = "Pedidos";
            TabAbaPedidos.UseVisualStyleBackColor = true;
            // 
            // GridPedidos
            // 
            GridPedidos.AccessibleName = "Table";
            GridPedidos.AllowDraggingColumns = true;
            GridPedidos.AllowEditing = false;
            GridPedidos.AllowFiltering = true;
            GridPedidos.AllowResizingColumns = true;
            GridPedidos.AllowStandardTab = true;
            GridPedidos.AutoGenerateColumns = false;
            GridPedidos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridPedidos.Font = new System.Drawing.Font("Cascadia Mono", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridPedidos.HeaderRowHeight = 25;
            GridPedidos.Location = new System.Drawing.Point(4, 4);
            GridPedidos.Name = "GridPedidos";
            GridPedidos.RowHeaderWidth = 20D;
            GridPedidos.RowHeight = 20;
            GridPedidos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridPedidos.Size = new System.Drawing.Size(1007, 306);
            GridPedidos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridPedidos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPedidos.TabIndex = 92;
            GridPedidos.Text = "Grid";
            // 
            // TabAbaProduto
            // 
            TabAbaProduto.Controls.Add(GridUltimasVendas);
            TabAbaProduto.Controls.Add(TbPrecoMinimo);
            TabAbaProduto.Controls.Add(label60);
            TabAbaProduto.Controls.Add(TbVolumeTotal);
            TabAbaProduto.Controls.Add(label57);
            TabAbaProduto.Controls.Add(TbPesoTotal);
            TabAbaProduto.Controls.Add(label58);
            TabAbaProduto.Controls.Add(TbVolumeUnit);
            TabAbaProduto.Controls.Add(label55);
            TabAbaProduto.Controls.Add(TbPesoUnit);
            TabAbaProduto.Controls.Add(label56);
            TabAbaProduto.Controls.Add(CmProdutoSaldoDisponivel);
            TabAbaProduto.Controls.Add(label9);
            TabAbaProduto.Controls.Add(CmProdutoTexto);
            TabAbaProduto.Controls.Add(label29);
            TabAbaProduto.Controls.Add(CmProdutoReservado);
            TabAbaProduto.Controls.Add(label27);
            TabAbaProduto.Controls.Add(CmProdutoMarca);
            TabAbaProduto.Controls.Add(label26);
            TabAbaProduto.Controls.Add(CmProdutoNomeExtra);
            TabAbaProduto.Controls.Add(CmProdutoCodigoFornecedor);
            TabAbaProduto.Controls.Add(label23);
            TabAbaProduto.Controls.Add(CmProdutoLocalizacaoDeposito);
            TabAbaProduto.Controls.Add(label19);
            TabAbaProduto.Controls.Add(CmProdutoLocalizacao);
            TabAbaProduto.Controls.Add(label18);
            TabAbaProduto.Controls.Add(CmProdutoSaldoFilial);
            TabAbaProduto.Controls.Add(label17);
            TabAbaProduto.Controls.Add(CmProdutoSaldoGeral);
            TabAbaProduto.Controls.Add(label13);
            TabAbaProduto.Controls.Add(CmProdutoNome2);
            TabAbaProduto.Controls.Add(CmProdutoCodigo);
            TabAbaProduto.Controls.Add(label7);
            TabAbaProduto.Location = new System.Drawing.Point(4, 32);
            TabAbaProduto.Name = "TabAbaProduto";
            TabAbaProduto.Padding = new System.Windows.Forms.Padding(3);
            TabAbaProduto.Size = new System.Drawing.Size(1014, 313);
            TabAbaProduto.TabIndex = 4;
            TabAbaProduto.Text = "Produto";
            TabAbaProduto.UseVisualStyleBackColor = true;
            // 
            // GridUltimasVendas
            // 
            GridUltimasVendas.AccessibleName = "Table";
            GridUltimasVendas.AllowDraggingColumns = true;
            GridUltimasVendas.AllowEditing = false;
            GridUltimasVendas.AllowFiltering = true;
            GridUltimasVendas.AllowResizingColumns = true;
            GridUltimasVendas.AllowStandardTab = true;
            GridUltimasVendas.AutoGenerateColumns = false;
            GridUltimasVendas.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridUltimasVendas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridUltimasVendas.HeaderRowHeight = 25;
            GridUltimasVendas.Location = new System.Drawing.Point(463, 39);
            GridUltimasVendas.Name = "GridUltimasVendas";
            GridUltimasVendas.RowHeaderWidth = 20D;
            GridUltimasVendas.RowHeight = 20;
            GridUltimasVendas.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridUltimasVendas.Size = new System.Drawing.Size(545, 260);
            GridUltimasVendas.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridUltimasVendas.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridUltimasVendas.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridUltimasVendas.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridUltimasVendas.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridUltimasVendas.TabIndex = 132;
            GridUltimasVendas.Text = "Grid";
            // 
            // TbPrecoMinimo
            // 
            TbPrecoMinimo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TbPrecoMinimo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbPrecoMinimo.Location = new System.Drawing.Point(345, 9);
            TbPrecoMinimo.MaxLength = 15;
            TbPrecoMinimo.Name = "TbPrecoMinimo";
            TbPrecoMinimo.Size = new System.Drawing.Size(109, 20);
            TbPrecoMinimo.TabIndex = 129;
            TbPrecoMinimo.TabStop = false;
            TbPrecoMinimo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label60
            // 
            label60.AutoSize = true;
            label60.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label60.Location = new System.Drawing.Point(293, 12);
            label60.Name = "label60";
            label60.Size = new System.Drawing.Size(34, 13);
            label60.TabIndex = 128;
            label60.Text = "PrMin";
            // 
            // TbVolumeTotal
            // 
            TbVolumeTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbVolumeTotal.Location = new System.Drawing.Point(345, 278);
            TbVolumeTotal.MaxLength = 0;
            TbVolumeTotal.Name = "TbVolumeTotal";
            TbVolumeTotal.Size = new System.Drawing.Size(109, 20);
            TbVolumeTotal.TabIndex = 123;
            TbVolumeTotal.TabStop = false;
            TbVolumeTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label57
            // 
            label57.AutoSize = true;
            label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label57.Location = new System.Drawing.Point(262, 281);
            label57.Name = "label57";
            label57.Size = new System.Drawing.Size(69, 13);
            label57.TabIndex = 122;
            label57.Text = "Volume Total";
            // 
            // TbPesoTotal
            // 
            TbPesoTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbPesoTotal.Location = new System.Drawing.Point(345, 252);
            TbPesoTotal.MaxLength = 15;
            TbPesoTotal.Name = "TbPesoTotal";
            TbPesoTotal.Size = new System.Drawing.Size(109, 20);
            TbPesoTotal.TabIndex = 121;
            TbPesoTotal.TabStop = false;
            TbPesoTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label58
            // 
            label58.AutoSize = true;
            label58.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label58.Location = new System.Drawing.Point(269, 255);
            label58.Name = "label58";
            label58.Size = new System.Drawing.Size(58, 13);
            label58.TabIndex = 120;
            label58.Text = "Peso Total";
            // 
            // TbVolumeUnit
            // 
            TbVolumeUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbVolumeUnit.Location = new System.Drawing.Point(81, 278);
            TbVolumeUnit.MaxLength = 0;
            TbVolumeUnit.Name = "TbVolumeUnit";
            TbVolumeUnit.Size = new System.Drawing.Size(109, 20);
            TbVolumeUnit.TabIndex = 119;
            TbVolumeUnit.TabStop = false;
            TbVolumeUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label55.Location = new System.Drawing.Point(14, 281);
            label55.Name = "label55";
            label55.Size = new System.Drawing.Size(64, 13);
            label55.TabIndex = 118;
            label55.Text = "Volume Unit";
            // 
            // TbPesoUnit
            // 
            TbPesoUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbPesoUnit.Location = new System.Drawing.Point(81, 252);
            TbPesoUnit.MaxLength = 15;
            TbPesoUnit.Name = "TbPesoUnit";
            TbPesoUnit.Size = new System.Drawing.Size(109, 20);
            TbPesoUnit.TabIndex = 117;
            TbPesoUnit.TabStop = false;
            TbPesoUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label56.Location = new System.Drawing.Point(25, 255);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(53, 13);
            label56.TabIndex = 116;
            label56.Text = "Peso Unit";
            // 
            // CmProdutoSaldoDisponivel
            // 
            CmProdutoSaldoDisponivel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoSaldoDisponivel.Location = new System.Drawing.Point(345, 111);
            CmProdutoSaldoDisponivel.MaxLength = 15;
            CmProdutoSaldoDisponivel.Name = "CmProdutoSaldoDisponivel";
            CmProdutoSaldoDisponivel.Size = new System.Drawing.Size(109, 20);
            CmProdutoSaldoDisponivel.TabIndex = 114;
            CmProdutoSaldoDisponivel.TabStop = false;
            CmProdutoSaldoDisponivel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label9.Location = new System.Drawing.Point(278, 114);
            label9.Name = "label9";
            label9.Size = new System.Drawing.Size(61, 13);
            label9.TabIndex = 113;
            label9.Text = " Disponível";
            // 
            // CmProdutoTexto
            // 
            CmProdutoTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoTexto.Location = new System.Drawing.Point(82, 201);
            CmProdutoTexto.MaxLength = 0;
            CmProdutoTexto.Name = "CmProdutoTexto";
            CmProdutoTexto.Size = new System.Drawing.Size(372, 20);
            CmProdutoTexto.TabIndex = 112;
            CmProdutoTexto.TabStop = false;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label29.Location = new System.Drawing.Point(44, 204);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(34, 13);
            label29.TabIndex = 111;
            label29.Text = "Texto";
            // 
            // CmProdutoReservado
            // 
            CmProdutoReservado.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProdutoReservado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoReservado.Location = new System.Drawing.Point(345, 87);
            CmProdutoReservado.MaxLength = 15;
            CmProdutoReservado.Name = "CmProdutoReservado";
            CmProdutoReservado.Size = new System.Drawing.Size(109, 20);
            CmProdutoReservado.TabIndex = 110;
            CmProdutoReservado.TabStop = false;
            CmProdutoReservado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label27.Location = new System.Drawing.Point(280, 90);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(59, 13);
            label27.TabIndex = 109;
            label27.Text = "Reservado";
            // 
            // CmProdutoMarca
            // 
            CmProdutoMarca.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoMarca.Location = new System.Drawing.Point(345, 177);
            CmProdutoMarca.MaxLength = 0;
            CmProdutoMarca.Name = "CmProdutoMarca";
            CmProdutoMarca.Size = new System.Drawing.Size(109, 20);
            CmProdutoMarca.TabIndex = 108;
            CmProdutoMarca.TabStop = false;
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label26.Location = new System.Drawing.Point(302, 180);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(37, 13);
            label26.TabIndex = 107;
            label26.Text = "Marca";
            // 
            // CmProdutoNomeExtra
            // 
            CmProdutoNomeExtra.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProdutoNomeExtra.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoNomeExtra.Location = new System.Drawing.Point(82, 63);
            CmProdutoNomeExtra.MaxLength = 120;
            CmProdutoNomeExtra.Name = "CmProdutoNomeExtra";
            CmProdutoNomeExtra.Size = new System.Drawing.Size(372, 20);
            CmProdutoNomeExtra.TabIndex = 106;
            CmProdutoNomeExtra.TabStop = false;
            // 
            // CmProdutoCodigoFornecedor
            // 
            CmProdutoCodigoFornecedor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoCodigoFornecedor.Location = new System.Drawing.Point(82, 177);
            CmProdutoCodigoFornecedor.MaxLength = 15;
            CmProdutoCodigoFornecedor.Name = "CmProdutoCodigoFornecedor";
            CmProdutoCodigoFornecedor.Size = new System.Drawing.Size(109, 20);
            CmProdutoCodigoFornecedor.TabIndex = 104;
            CmProdutoCodigoFornecedor.TabStop = false;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label23.Location = new System.Drawing.Point(13, 180);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(65, 13);
            label23.TabIndex = 103;
            label23.Text = "Cód  Fornec";
            // 
            // CmProdutoLocalizacaoDeposito
            // 
            CmProdutoLocalizacaoDeposito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoLocalizacaoDeposito.Location = new System.Drawing.Point(345, 153);
            CmProdutoLocalizacaoDeposito.MaxLength = 15;
            CmProdutoLocalizacaoDeposito.Name = "CmProdutoLocalizacaoDeposito";
            CmProdutoLocalizacaoDeposito.Size = new System.Drawing.Size(109, 20);
            CmProdutoLocalizacaoDeposito.TabIndex = 100;
            CmProdutoLocalizacaoDeposito.TabStop = false;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label19.Location = new System.Drawing.Point(215, 156);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(124, 13);
            label19.TabIndex = 99;
            label19.Text = "Localização no Depósito";
            // 
            // CmProdutoLocalizacao
            // 
            CmProdutoLocalizacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoLocalizacao.Location = new System.Drawing.Point(82, 153);
            CmProdutoLocalizacao.MaxLength = 15;
            CmProdutoLocalizacao.Name = "CmProdutoLocalizacao";
            CmProdutoLocalizacao.Size = new System.Drawing.Size(109, 20);
            CmProdutoLocalizacao.TabIndex = 98;
            CmProdutoLocalizacao.TabStop = false;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label18.Location = new System.Drawing.Point(14, 156);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(64, 13);
            label18.TabIndex = 97;
            label18.Text = "Localização";
            // 
            // CmProdutoSaldoFilial
            // 
            CmProdutoSaldoFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoSaldoFilial.Location = new System.Drawing.Point(83, 113);
            CmProdutoSaldoFilial.MaxLength = 15;
            CmProdutoSaldoFilial.Name = "CmProdutoSaldoFilial";
            CmProdutoSaldoFilial.Size = new System.Drawing.Size(109, 20);
            CmProdutoSaldoFilial.TabIndex = 96;
            CmProdutoSaldoFilial.TabStop = false;
            CmProdutoSaldoFilial.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label17.Location = new System.Drawing.Point(6, 116);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(72, 13);
            label17.TabIndex = 95;
            label17.Text = "Saldo na Filial";
            // 
            // CmProdutoSaldoGeral
            // 
            CmProdutoSaldoGeral.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoSaldoGeral.Location = new System.Drawing.Point(82, 87);
            CmProdutoSaldoGeral.MaxLength = 15;
            CmProdutoSaldoGeral.Name = "CmProdutoSaldoGeral";
            CmProdutoSaldoGeral.Size = new System.Drawing.Size(109, 20);
            CmProdutoSaldoGeral.TabIndex = 94;
            CmProdutoSaldoGeral.TabStop = false;
            CmProdutoSaldoGeral.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label13.Location = new System.Drawing.Point(16, 90);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(62, 13);
            label13.TabIndex = 93;
            label13.Text = "Saldo Geral";
            // 
            // CmProdutoNome2
            // 
            CmProdutoNome2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProdutoNome2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoNome2.Location = new System.Drawing.Point(82, 39);
            CmProdutoNome2.MaxLength = 120;
            CmProdutoNome2.Name = "CmProdutoNome2";
            CmProdutoNome2.Size = new System.Drawing.Size(372, 20);
            CmProdutoNome2.TabIndex = 92;
            CmProdutoNome2.TabStop = false;
            // 
            // CmProdutoCodigo
            // 
            CmProdutoCodigo.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProdutoCodigo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoCodigo.Location = new System.Drawing.Point(82, 13);
            CmProdutoCodigo.MaxLength = 25;
            CmProdutoCodigo.Name = "CmProdutoCodigo";
            CmProdutoCodigo.Size = new System.Drawing.Size(109, 20);
            CmProdutoCodigo.TabIndex = 90;
            CmProdutoCodigo.Leave += CmProdutoCodigo_Leave;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label7.Location = new System.Drawing.Point(34, 16);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(44, 13);
            label7.TabIndex = 89;
            label7.Text = "Produto";
            // 
            // TabAbaEntrega
            // 
            TabAbaEntrega.Controls.Add(label47);
            TabAbaEntrega.Controls.Add(CbFormaEntrega);
            TabAbaEntrega.Controls.Add(BtAnexarImagens);
            TabAbaEntrega.Controls.Add(TbObservacaoPedido);
            TabAbaEntrega.Controls.Add(label59);
            TabAbaEntrega.Controls.Add(CbRota);
            TabAbaEntrega.Controls.Add(label54);
            TabAbaEntrega.Controls.Add(TbEntregaContato);
            TabAbaEntrega.Controls.Add(label51);
            TabAbaEntrega.Controls.Add(TbEntregaTelefone);
            TabAbaEntrega.Controls.Add(label50);
            TabAbaEntrega.Controls.Add(TbTaxaEntrega);
            TabAbaEntrega.Controls.Add(label49);
            TabAbaEntrega.Controls.Add(BtUltimasEntregas);
            TabAbaEntrega.Controls.Add(TbEntregaHorarioEntrega);
            TabAbaEntrega.Controls.Add(label25);
            TabAbaEntrega.Controls.Add(TbEntregaPontoReferencia);
            TabAbaEntrega.Controls.Add(label90);
            TabAbaEntrega.Controls.Add(TbEntregaDistrito);
            TabAbaEntrega.Controls.Add(label88);
            TabAbaEntrega.Controls.Add(TbEntregaEstado);
            TabAbaEntrega.Controls.Add(label79);
            TabAbaEntrega.Controls.Add(TbEntregaComplemento);
            TabAbaEntrega.Controls.Add(TbEntregaCodMunicipio);
            TabAbaEntrega.Controls.Add(TbEntregaCidade);
            TabAbaEntrega.Controls.Add(TbEntregaBairro);
            TabAbaEntrega.Controls.Add(TbEntregaLogradouro);
            TabAbaEntrega.Controls.Add(TbEntregaNumero);
            TabAbaEntrega.Controls.Add(label80);
            TabAbaEntrega.Controls.Add(label81);
            TabAbaEntrega.Controls.Add(label82);
            TabAbaEntrega.Controls.Add(label83);
            TabAbaEntrega.Controls.Add(label48);
            TabAbaEntrega.Controls.Add(TbEntregaCEP);
            TabAbaEntrega.Controls.Add(label78);
            TabAbaEntrega.Location = new System.Drawing.Point(4, 32);
            TabAbaEntrega.Name = "TabAbaEntrega";
            TabAbaEntrega.Padding = new System.Windows.Forms.Padding(3);
            TabAbaEntrega.Size = new System.Drawing.Size(1014, 313);
            TabAbaEntrega.TabIndex = 7;
            TabAbaEntrega.Text = "Entrega";
            TabAbaEntrega.UseVisualStyleBackColor = true;
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label47.Location = new System.Drawing.Point(727, 140);
            label47.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(91, 13);
            label47.TabIndex = 55;
            label47.Text = "Forma de Entrega";
            // 
            // CbFormaEntrega
            // 
            CbFormaEntrega.BackColor = System.Drawing.Color.Cornsilk;
            CbFormaEntrega.DisplayMember = "None";
            CbFormaEntrega.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbFormaEntrega.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbFormaEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbFormaEntrega.FormattingEnabled = true;
            CbFormaEntrega.Location = new System.Drawing.Point(727, 156);
            CbFormaEntrega.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbFormaEntrega.Name = "CbFormaEntrega";
            CbFormaEntrega.Size = new System.Drawing.Size(260, 21);
            CbFormaEntrega.TabIndex = 56;
            CbFormaEntrega.TabStop = false;
            // 
            // BtAnexarImagens
            // 
            BtAnexarImagens.BackColor = System.Drawing.SystemColors.ControlLightLight;
            BtAnexarImagens.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtAnexarImagens.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            BtAnexarImagens.Image = Resources.Imagem;
            BtAnexarImagens.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtAnexarImagens.Location = new System.Drawing.Point(730, 228);
            BtAnexarImagens.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtAnexarImagens.Name = "BtAnexarImagens";
            BtAnexarImagens.Size = new System.Drawing.Size(128, 78);
            BtAnexarImagens.TabIndex = 54;
            BtAnexarImagens.TabStop = false;
            BtAnexarImagens.Text = "Anexar\r\nImagens\r\n[Em Obras]";
            BtAnexarImagens.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtAnexarImagens.UseVisualStyleBackColor = false;
            // 
            // TbObservacaoPedido
            // 
            TbObservacaoPedido.BackColor = System.Drawing.Color.Cornsilk;
            TbObservacaoPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbObservacaoPedido.Location = new System.Drawing.Point(131, 229);
            TbObservacaoPedido.MaxLength = 6000;
            TbObservacaoPedido.Multiline = true;
            TbObservacaoPedido.Name = "TbObservacaoPedido";
            TbObservacaoPedido.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TbObservacaoPedido.Size = new System.Drawing.Size(527, 78);
            TbObservacaoPedido.TabIndex = 53;
            TbObservacaoPedido.TabStop = false;
            // 
            // label59
            // 
            label59.AutoSize = true;
            label59.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label59.Location = new System.Drawing.Point(58, 229);
            label59.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label59.Name = "label59";
            label59.Size = new System.Drawing.Size(65, 13);
            label59.TabIndex = 52;
            label59.Text = "Observação";
            // 
            // CbRota
            // 
            CbRota.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbRota.DisplayMember = "None";
            CbRota.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbRota.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbRota.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbRota.FormattingEnabled = true;
            CbRota.Location = new System.Drawing.Point(727, 104);
            CbRota.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbRota.Name = "CbRota";
            CbRota.Size = new System.Drawing.Size(263, 21);
            CbRota.TabIndex = 51;
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.BackColor = System.Drawing.SystemColors.Control;
            label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label54.Location = new System.Drawing.Point(727, 82);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(30, 13);
            label54.TabIndex = 50;
            label54.Text = "Rota";
            // 
            // TbEntregaContato
            // 
            TbEntregaContato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaContato.Location = new System.Drawing.Point(131, 202);
            TbEntregaContato.MaxLength = 512;
            TbEntregaContato.Name = "TbEntregaContato";
            TbEntregaContato.Size = new System.Drawing.Size(317, 20);
            TbEntregaContato.TabIndex = 49;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.BackColor = System.Drawing.SystemColors.Control;
            label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label51.Location = new System.Drawing.Point(79, 205);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(44, 13);
            label51.TabIndex = 48;
            label51.Text = "Contato";
            // 
            // TbEntregaTelefone
            // 
            TbEntregaTelefone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaTelefone.Location = new System.Drawing.Point(515, 202);
            TbEntregaTelefone.MaxLength = 48;
            TbEntregaTelefone.Name = "TbEntregaTelefone";
            TbEntregaTelefone.Size = new System.Drawing.Size(143, 20);
            TbEntregaTelefone.TabIndex = 47;
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.BackColor = System.Drawing.SystemColors.Control;
            label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label50.Location = new System.Drawing.Point(454, 205);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(49, 13);
            label50.TabIndex = 46;
            label50.Text = "Telefone";
            // 
            // TbTaxaEntrega
            // 
            TbTaxaEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbTaxaEntrega.Location = new System.Drawing.Point(727, 33);
            TbTaxaEntrega.MaxLength = 12;
            TbTaxaEntrega.Name = "TbTaxaEntrega";
            TbTaxaEntrega.Size = new System.Drawing.Size(97, 20);
            TbTaxaEntrega.TabIndex = 45;
            TbTaxaEntrega.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TbTaxaEntrega.Leave += TbTaxaEntrega_Leave;
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.BackColor = System.Drawing.SystemColors.Control;
            label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label49.Location = new System.Drawing.Point(727, 14);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(86, 13);
            label49.TabIndex = 44;
            label49.Text = "Taxa de Entrega";
            // 
            // BtUltimasEntregas
            // 
            BtUltimasEntregas.BackColor = System.Drawing.SystemColors.ControlLightLight;
            BtUltimasEntregas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtUltimasEntregas.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            BtUltimasEntregas.Image = Resources.Pesquisar;
            BtUltimasEntregas.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtUltimasEntregas.Location = new System.Drawing.Point(862, 228);
            BtUltimasEntregas.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtUltimasEntregas.Name = "BtUltimasEntregas";
            BtUltimasEntregas.Size = new System.Drawing.Size(128, 78);
            BtUltimasEntregas.TabIndex = 42;
            BtUltimasEntregas.TabStop = false;
            BtUltimasEntregas.Text = "Buscar\r\nÚltimas\r\nEntregas";
            BtUltimasEntregas.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtUltimasEntregas.UseVisualStyleBackColor = false;
            BtUltimasEntregas.Click += BtUltimasEntregas_Click;
            // 
            // TbEntregaHorarioEntrega
            // 
            TbEntregaHorarioEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaHorarioEntrega.Location = new System.Drawing.Point(131, 177);
            TbEntregaHorarioEntrega.MaxLength = 60;
            TbEntregaHorarioEntrega.Name = "TbEntregaHorarioEntrega";
            TbEntregaHorarioEntrega.Size = new System.Drawing.Size(529, 20);
            TbEntregaHorarioEntrega.TabIndex = 41;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.BackColor = System.Drawing.SystemColors.Control;
            label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label25.Location = new System.Drawing.Point(27, 180);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(96, 13);
            label25.TabIndex = 40;
            label25.Text = "Horário de Entrega";
            // 
            // TbEntregaPontoReferencia
            // 
            TbEntregaPontoReferencia.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaPontoReferencia.Location = new System.Drawing.Point(131, 153);
            TbEntregaPontoReferencia.MaxLength = 60;
            TbEntregaPontoReferencia.Name = "TbEntregaPontoReferencia";
            TbEntregaPontoReferencia.Size = new System.Drawing.Size(529, 20);
            TbEntregaPontoReferencia.TabIndex = 39;
            // 
            // label90
            // 
            label90.AutoSize = true;
            label90.BackColor = System.Drawing.SystemColors.Control;
            label90.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label90.Location = new System.Drawing.Point(18, 156);
            label90.Name = "label90";
            label90.Size = new System.Drawing.Size(105, 13);
            label90.TabIndex = 38;
            label90.Text = "Ponto de Referência";
            // 
            // TbEntregaDistrito
            // 
            TbEntregaDistrito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaDistrito.Location = new System.Drawing.Point(131, 129);
            TbEntregaDistrito.MaxLength = 60;
            TbEntregaDistrito.Name = "TbEntregaDistrito";
            TbEntregaDistrito.Size = new System.Drawing.Size(529, 20);
            TbEntregaDistrito.TabIndex = 37;
            // 
            // label88
            // 
            label88.AutoSize = true;
            label88.BackColor = System.Drawing.SystemColors.Control;
            label88.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label88.Location = new System.Drawing.Point(84, 132);
            label88.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label88.Name = "label88";
            label88.Size = new System.Drawing.Size(39, 13);
            label88.TabIndex = 36;
            label88.Text = "Distrito";
            // 
            // TbEntregaEstado
            // 
            TbEntregaEstado.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            TbEntregaEstado.DisplayMember = "None";
            TbEntregaEstado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            TbEntregaEstado.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            TbEntregaEstado.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaEstado.FormattingEnabled = true;
            TbEntregaEstado.Location = new System.Drawing.Point(556, 104);
            TbEntregaEstado.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            TbEntregaEstado.Name = "TbEntregaEstado";
            TbEntregaEstado.Size = new System.Drawing.Size(104, 21);
            TbEntregaEstado.TabIndex = 35;
            // 
            // label79
            // 
            label79.AutoSize = true;
            label79.BackColor = System.Drawing.SystemColors.Control;
            label79.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label79.Location = new System.Drawing.Point(500, 108);
            label79.Name = "label79";
            label79.Size = new System.Drawing.Size(40, 13);
            label79.TabIndex = 34;
            label79.Text = "Estado";
            // 
            // TbEntregaComplemento
            // 
            TbEntregaComplemento.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaComplemento.Location = new System.Drawing.Point(131, 57);
            TbEntregaComplemento.MaxLength = 60;
            TbEntregaComplemento.Name = "TbEntregaComplemento";
            TbEntregaComplemento.Size = new System.Drawing.Size(351, 20);
            TbEntregaComplemento.TabIndex = 28;
            // 
            // TbEntregaCodMunicipio
            // 
            TbEntregaCodMunicipio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaCodMunicipio.Location = new System.Drawing.Point(131, 105);
            TbEntregaCodMunicipio.MaxLength = 7;
            TbEntregaCodMunicipio.Name = "TbEntregaCodMunicipio";
            TbEntregaCodMunicipio.Size = new System.Drawing.Size(93, 20);
            TbEntregaCodMunicipio.TabIndex = 32;
            TbEntregaCodMunicipio.KeyDown += TbEntregaCodigoMunicipio_KeyDown;
            TbEntregaCodMunicipio.Leave += TbEntregaCodigoMunicipio_Leave;
            // 
            // TbEntregaCidade
            // 
            TbEntregaCidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaCidade.Location = new System.Drawing.Point(230, 105);
            TbEntregaCidade.MaxLength = 35;
            TbEntregaCidade.Name = "TbEntregaCidade";
            TbEntregaCidade.Size = new System.Drawing.Size(252, 20);
            TbEntregaCidade.TabIndex = 33;
            TbEntregaCidade.TabStop = false;
            // 
            // TbEntregaBairro
            // 
            TbEntregaBairro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaBairro.Location = new System.Drawing.Point(131, 81);
            TbEntregaBairro.MaxLength = 35;
            TbEntregaBairro.Name = "TbEntregaBairro";
            TbEntregaBairro.Size = new System.Drawing.Size(351, 20);
            TbEntregaBairro.TabIndex = 30;
            // 
            // TbEntregaLogradouro
            // 
            TbEntregaLogradouro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaLogradouro.Location = new System.Drawing.Point(131, 33);
            TbEntregaLogradouro.MaxLength = 60;
            TbEntregaLogradouro.Name = "TbEntregaLogradouro";
            TbEntregaLogradouro.Size = new System.Drawing.Size(351, 20);
            TbEntregaLogradouro.TabIndex = 24;
            // 
            // TbEntregaNumero
            // 
            TbEntregaNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaNumero.Location = new System.Drawing.Point(556, 33);
            TbEntregaNumero.MaxLength = 5;
            TbEntregaNumero.Name = "TbEntregaNumero";
            TbEntregaNumero.Size = new System.Drawing.Size(102, 20);
            TbEntregaNumero.TabIndex = 26;
            TbEntregaNumero.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label80
            // 
            label80.AutoSize = true;
            label80.BackColor = System.Drawing.SystemColors.Control;
            label80.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label80.Location = new System.Drawing.Point(500, 36);
            label80.Name = "label80";
            label80.Size = new System.Drawing.Size(44, 13);
            label80.TabIndex = 25;
            label80.Text = "Número";
            // 
            // label81
            // 
            label81.AutoSize = true;
            label81.BackColor = System.Drawing.SystemColors.Control;
            label81.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label81.Location = new System.Drawing.Point(52, 60);
            label81.Name = "label81";
            label81.Size = new System.Drawing.Size(71, 13);
            label81.TabIndex = 27;
            label81.Text = "Complemento";
            // 
            // label82
            // 
            label82.AutoSize = true;
            label82.BackColor = System.Drawing.SystemColors.Control;
            label82.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label82.Location = new System.Drawing.Point(69, 108);
            label82.Name = "label82";
            label82.Size = new System.Drawing.Size(54, 13);
            label82.TabIndex = 31;
            label82.Text = "Município";
            // 
            // label83
            // 
            label83.AutoSize = true;
            label83.BackColor = System.Drawing.SystemColors.Control;
            label83.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label83.Location = new System.Drawing.Point(89, 84);
            label83.Name = "label83";
            label83.Size = new System.Drawing.Size(34, 13);
            label83.TabIndex = 29;
            label83.Text = "Bairro";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.BackColor = System.Drawing.SystemColors.Control;
            label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label48.Location = new System.Drawing.Point(62, 36);
            label48.Name = "label48";
            label48.Size = new System.Drawing.Size(61, 13);
            label48.TabIndex = 23;
            label48.Text = "Logradouro";
            // 
            // TbEntregaCEP
            // 
            TbEntregaCEP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbEntregaCEP.Location = new System.Drawing.Point(131, 9);
            TbEntregaCEP.MaxLength = 8;
            TbEntregaCEP.Name = "TbEntregaCEP";
            TbEntregaCEP.Size = new System.Drawing.Size(101, 20);
            TbEntregaCEP.TabIndex = 22;
            TbEntregaCEP.KeyDown += TbEntregaCEP_KeyDown;
            TbEntregaCEP.Leave += TbEntregaCEP_Leave;
            // 
            // label78
            // 
            label78.AutoSize = true;
            label78.BackColor = System.Drawing.SystemColors.Control;
            label78.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label78.Location = new System.Drawing.Point(95, 12);
            label78.Name = "label78";
            label78.Size = new System.Drawing.Size(28, 13);
            label78.TabIndex = 21;
            label78.Text = "CEP";
            // 
            // TabAbaEstoque
            // 
            TabAbaEstoque.Controls.Add(GridSimilares);
            TabAbaEstoque.Controls.Add(GridEstoqueCCusto);
            TabAbaEstoque.Controls.Add(GridEstoqueFilial);
            TabAbaEstoque.Location = new System.Drawing.Point(4, 32);
            TabAbaEstoque.Name = "TabAbaEstoque";
            TabAbaEstoque.Padding = new System.Windows.Forms.Padding(3);
            TabAbaEstoque.Size = new System.Drawing.Size(1014, 313);
            TabAbaEstoque.TabIndex = 10;
            TabAbaEstoque.Text = "Estoque";
            TabAbaEstoque.UseVisualStyleBackColor = true;
            // 
            // GridSimilares
            // 
            GridSimilares.AccessibleName = "Table";
            GridSimilares.AllowDraggingColumns = true;
            GridSimilares.AllowEditing = false;
            GridSimilares.AllowFiltering = true;
            GridSimilares.AllowResizingColumns = true;
            GridSimilares.AllowStandardTab = true;
            GridSimilares.AutoGenerateColumns = false;
            GridSimilares.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridSimilares.HeaderRowHeight = 25;
            GridSimilares.Location = new System.Drawing.Point(517, 3);
            GridSimilares.Name = "GridSimilares";
            GridSimilares.RowHeaderWidth = 20D;
            GridSimilares.RowHeight = 20;
            GridSimilares.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridSimilares.Size = new System.Drawing.Size(491, 307);
            GridSimilares.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridSimilares.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridSimilares.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridSimilares.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridSimilares.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridSimilares.TabIndex = 98;
            GridSimilares.Text = "Grid";
            // 
            // GridEstoqueCCusto
            // 
            GridEstoqueCCusto.AccessibleName = "Table";
            GridEstoqueCCusto.AllowDraggingColumns = true;
            GridEstoqueCCusto.AllowEditing = false;
            GridEstoqueCCusto.AllowFiltering = true;
            GridEstoqueCCusto.AllowResizingColumns = true;
            GridEstoqueCCusto.AllowStandardTab = true;
            GridEstoqueCCusto.AutoGenerateColumns = false;
            GridEstoqueCCusto.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridEstoqueCCusto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridEstoqueCCusto.HeaderRowHeight = 25;
            GridEstoqueCCusto.Location = new System.Drawing.Point(232, 3);
            GridEstoqueCCusto.Name = "GridEstoqueCCusto";
            GridEstoqueCCusto.RowHeaderWidth = 20D;
            GridEstoqueCCusto.RowHeight = 20;
            GridEstoqueCCusto.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridEstoqueCCusto.Size = new System.Drawing.Size(279, 307);
            GridEstoqueCCusto.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridEstoqueCCusto.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueCCusto.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueCCusto.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueCCusto.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueCCusto.TabIndex = 97;
            GridEstoqueCCusto.Text = "Grid";
            // 
            // GridEstoqueFilial
            // 
            GridEstoqueFilial.AccessibleName = "Table";
            GridEstoqueFilial.AllowDraggingColumns = true;
            GridEstoqueFilial.AllowEditing = false;
            GridEstoqueFilial.AllowFiltering = true;
            GridEstoqueFilial.AllowResizingColumns = true;
            GridEstoqueFilial.AllowStandardTab = true;
            GridEstoqueFilial.AutoGenerateColumns = false;
            GridEstoqueFilial.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridEstoqueFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridEstoqueFilial.HeaderRowHeight = 25;
            GridEstoqueFilial.Location = new System.Drawing.Point(4, 3);
            GridEstoqueFilial.Name = "GridEstoqueFilial";
            GridEstoqueFilial.RowHeaderWidth = 20D;
            GridEstoqueFilial.RowHeight = 20;
            GridEstoqueFilial.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridEstoqueFilial.Size = new System.Drawing.Size(223, 307);
            GridEstoqueFilial.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridEstoqueFilial.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueFilial.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueFilial.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueFilial.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridEstoqueFilial.TabIndex = 96;
            GridEstoqueFilial.Text = "Grid";
            // 
            // TabAbaGerente
            // 
            TabAbaGerente.Controls.Add(GridTabelasPrecos);
            TabAbaGerente.Controls.Add(groupBox1);
            TabAbaGerente.Controls.Add(TbUltimoPedido);
            TabAbaGerente.Location = new System.Drawing.Point(4, 32);
            TabAbaGerente.Name = "TabAbaGerente";
            TabAbaGerente.Padding = new System.Windows.Forms.Padding(3);
            TabAbaGerente.Size = new System.Drawing.Size(1014, 313);
            TabAbaGerente.TabIndex = 6;
            TabAbaGerente.Text = "Gerente";
            TabAbaGerente.UseVisualStyleBackColor = true;
            // 
            // GridTabelasPrecos
            // 
            GridTabelasPrecos.AccessibleName = "Table";
            GridTabelasPrecos.AllowDraggingColumns = true;
            GridTabelasPrecos.AllowEditing = false;
            GridTabelasPrecos.AllowFiltering = true;
            GridTabelasPrecos.AllowResizingColumns = true;
            GridTabelasPrecos.AllowStandardTab = true;
            GridTabelasPrecos.AutoGenerateColumns = false;
            GridTabelasPrecos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridTabelasPrecos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            GridTabelasPrecos.HeaderRowHeight = 25;
            GridTabelasPrecos.Location = new System.Drawing.Point(384, 4);
            GridTabelasPrecos.Name = "GridTabelasPrecos";
            GridTabelasPrecos.RowHeaderWidth = 20D;
            GridTabelasPrecos.RowHeight = 20;
            GridTabelasPrecos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridTabelasPrecos.Size = new System.Drawing.Size(357, 303);
            GridTabelasPrecos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridTabelasPrecos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridTabelasPrecos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridTabelasPrecos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridTabelasPrecos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridTabelasPrecos.TabIndex = 134;
            GridTabelasPrecos.Text = "Grid";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(BtGerente);
            groupBox1.Controls.Add(CmSenha);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(CmOperador);
            groupBox1.Controls.Add(label1);
            groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            groupBox1.Location = new System.Drawing.Point(770, 5);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(238, 302);
            groupBox1.TabIndex = 31;
            groupBox1.TabStop = false;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            label3.Location = new System.Drawing.Point(15, 211);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(182, 52);
            label3.TabIndex = 5;
            label3.Text = "Se a senha do gerente estiver \r\nhabilitada, ela será usada na \r\ndefinição de preços, prazos \r\ne descontos.";
            // 
            // BtGerente
            // 
            BtGerente.BackColor = System.Drawing.SystemColors.ControlLightLight;
            BtGerente.BackgroundImage = Resources.Seguro;
            BtGerente.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            BtGerente.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            BtGerente.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            BtGerente.Location = new System.Drawing.Point(15, 121);
            BtGerente.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtGerente.Name = "BtGerente";
            BtGerente.Size = new System.Drawing.Size(182, 60);
            BtGerente.TabIndex = 4;
            BtGerente.Text = "Habilitar Senha de Gerente";
            BtGerente.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtGerente.UseVisualStyleBackColor = false;
            BtGerente.Click += BtGerente_Click;
            // 
            // CmSenha
            // 
            CmSenha.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmSenha.Location = new System.Drawing.Point(175, 70);
            CmSenha.MaxLength = 8;
            CmSenha.Name = "CmSenha";
            CmSenha.PasswordChar = '*';
            CmSenha.Size = new System.Drawing.Size(55, 20);
            CmSenha.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label2.Location = new System.Drawing.Point(22, 73);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(103, 15);
            label2.TabIndex = 2;
            label2.Text = "Senha do Gerente";
            // 
            // CmOperador
            // 
            CmOperador.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            CmOperador.Location = new System.Drawing.Point(175, 39);
            CmOperador.MaxLength = 4;
            CmOperador.Name = "CmOperador";
            CmOperador.Size = new System.Drawing.Size(55, 20);
            CmOperador.TabIndex = 1;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            label1.Location = new System.Drawing.Point(22, 42);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(151, 15);
            label1.TabIndex = 0;
            label1.Text = "Id de Usuário do Gerente";
            // 
            // TbUltimoPedido
            // 
            TbUltimoPedido.BackColor = System.Drawing.Color.Cornsilk;
            TbUltimoPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            TbUltimoPedido.Location = new System.Drawing.Point(6, 4);
            TbUltimoPedido.MaxLength = 10000;
            TbUltimoPedido.Multiline = true;
            TbUltimoPedido.Name = "TbUltimoPedido";
            TbUltimoPedido.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            TbUltimoPedido.Size = new System.Drawing.Size(357, 303);
            TbUltimoPedido.TabIndex = 11;
            TbUltimoPedido.TabStop = false;
            // 
            // TabAbaKit
            // 
            TabAbaKit.Controls.Add(BtPesquisarKits);
            TabAbaKit.Controls.Add(BtIncorporar);
            TabAbaKit.Controls.Add(label61);
            TabAbaKit.Controls.Add(TbValorKit);
            TabAbaKit.Controls.Add(GrKit);
            TabAbaKit.Location = new System.Drawing.Point(4, 32);
            TabAbaKit.Name = "TabAbaKit";
            TabAbaKit.Padding = new System.Windows.Forms.Padding(3);
            TabAbaKit.Size = new System.Drawing.Size(1014, 313);
            TabAbaKit.TabIndex = 11;
            TabAbaKit.Text = "Kit";
            TabAbaKit.UseVisualStyleBackColor = true;
            // 
            // BtPesquisarKits
            // 
            BtPesquisarKits.BackColor = System.Drawing.Color.LightYellow;
            BtPesquisarKits.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtPesquisarKits.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            BtPesquisarKits.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtPesquisarKits.Location = new System.Drawing.Point(881, 244);
            BtPesquisarKits.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtPesquisarKits.Name = "BtPesquisarKits";
            BtPesquisarKits.Size = new System.Drawing.Size(123, 55);
            BtPesquisarKits.TabIndex = 53;
            BtPesquisarKits.TabStop = false;
            BtPesquisarKits.Text = "Pesquisar\r\nKits";
            BtPesquisarKits.UseVisualStyleBackColor = false;
            BtPesquisarKits.Click += BtPesquisarKits_Click;
            // 
            // BtIncorporar
            // 
            BtIncorporar.BackColor = System.Drawing.Color.LightYellow;
            BtIncorporar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtIncorporar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            BtIncorporar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtIncorporar.Location = new System.Drawing.Point(881, 182);
            BtIncorporar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtIncorporar.Name = "BtIncorporar";
            BtIncorporar.Size = new System.Drawing.Size(123, 55);
            BtIncorporar.TabIndex = 52;
            BtIncorporar.TabStop = false;
            BtIncorporar.Text = "Incorporar Kit\r\naos Itens";
            BtIncorporar.UseVisualStyleBackColor = false;
            BtIncorporar.Click += BtIncorporar_Click;
            // 
            // label61
            // 
            label61.AutoSize = true;
            label61.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label61.Location = new System.Drawing.Point(907, 133);
            label61.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label61.Name = "label61";
            label61.Size = new System.Drawing.Size(61, 13);
            label61.TabIndex = 51;
            label61.Text = "Valor do Kit";
            // 
            // TbValorKit
            // 
            TbValorKit.BackColor = System.Drawing.Color.LightBlue;
            TbValorKit.BeforeTouchSize = new System.Drawing.Size(475, 22);
            TbValorKit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TbValorKit.CornerRadius = 4;
            TbValorKit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            TbValorKit.Location = new System.Drawing.Point(881, 153);
            TbValorKit.MinimumSize = new System.Drawing.Size(20, 16);
            TbValorKit.Name = "TbValorKit";
            TbValorKit.ReadOnly = true;
            TbValorKit.Size = new System.Drawing.Size(123, 22);
            TbValorKit.TabIndex = 50;
            TbValorKit.TabStop = false;
            TbValorKit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GrKit
            // 
            GrKit.AccessibleName = "Table";
            GrKit.AllowDraggingColumns = true;
            GrKit.AllowEditing = false;
            GrKit.AllowStandardTab = true;
            GrKit.AutoGenerateColumns = false;
            GrKit.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GrKit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GrKit.HeaderRowHeight = 25;
            GrKit.Location = new System.Drawing.Point(1, 0);
            GrKit.Name = "GrKit";
            GrKit.NewItemPlaceholderPosition = Syncfusion.Data.NewItemPlaceholderPosition.AtBeginning;
            GrKit.ShowRowHeaderErrorIcon = false;
            GrKit.Size = new System.Drawing.Size(862, 305);
            GrKit.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GrKit.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GrKit.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GrKit.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GrKit.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GrKit.TabIndex = 23;
            GrKit.Text = "Grid";
            GrKit.ValidationMode = Syncfusion.WinForms.DataGrid.Enums.GridValidationMode.InView;
            // 
            // TabAbaMemoria
            // 
            TabAbaMemoria.Controls.Add(CkSomarNormal);
            TabAbaMemoria.Controls.Add(CkSomarOrcamento);
            TabAbaMemoria.Controls.Add(CkSomarBackOrder);
            TabAbaMemoria.Controls.Add(CkEditarCfop);
            TabAbaMemoria.Controls.Add(label63);
            TabAbaMemoria.Controls.Add(CbVendedoresInicial);
            TabAbaMemoria.Controls.Add(label38);
            TabAbaMemoria.Controls.Add(CbFormaEntregaInicial);
            TabAbaMemoria.Controls.Add(label62);
            TabAbaMemoria.Controls.Add(CbCaixaCartao);
            TabAbaMemoria.Controls.Add(label39);
            TabAbaMemoria.Controls.Add(CbCaixaPIX);
            TabAbaMemoria.Controls.Add(label52);
            TabAbaMemoria.Controls.Add(CbCaixaInicial);
            TabAbaMemoria.Controls.Add(CkFechamento);
            TabAbaMemoria.Controls.Add(TbGravarMemoria);
            TabAbaMemoria.Controls.Add(CkMostrarSimilares);
            TabAbaMemoria.Controls.Add(CkTabularPreco);
            TabAbaMemoria.Controls.Add(label46);
            TabAbaMemoria.Controls.Add(CmCondicaoInicial);
            TabAbaMemoria.Controls.Add(label35);
            TabAbaMemoria.Controls.Add(CmSerieNFSe);
            TabAbaMemoria.Controls.Add(label34);
            TabAbaMemoria.Controls.Add(CmTransportadora);
            TabAbaMemoria.Controls.Add(label33);
            TabAbaMemoria.Controls.Add(CmSerieNFCe);
            TabAbaMemoria.Controls.Add(label5);
            TabAbaMemoria.Controls.Add(CmSerieNFe);
            TabAbaMemoria.Controls.Add(CmEmitirPedido);
            TabAbaMemoria.Controls.Add(CmEmitirBoleto);
            TabAbaMemoria.Controls.Add(CmEmitirNota);
            TabAbaMemoria.Controls.Add(CmClienteInicialNome);
            TabAbaMemoria.Controls.Add(CmClienteInicial);
            TabAbaMemoria.Controls.Add(label20);
            TabAbaMemoria.Controls.Add(CmFilial);
            TabAbaMemoria.Controls.Add(label8);
            TabAbaMemoria.Controls.Add(label6);
            TabAbaMemoria.Controls.Add(CmCCustos);
            TabAbaMemoria.Controls.Add(label16);
            TabAbaMemoria.Controls.Add(CmOperacao);
            TabAbaMemoria.Controls.Add(label14);
            TabAbaMemoria.Controls.Add(CmNatureza);
            TabAbaMemoria.Location = new System.Drawing.Point(4, 32);
            TabAbaMemoria.Name = "TabAbaMemoria";
            TabAbaMemoria.Padding = new System.Windows.Forms.Padding(3);
            TabAbaMemoria.Size = new System.Drawing.Size(1014, 313);
            TabAbaMemoria.TabIndex = 5;
            TabAbaMemoria.Text = "Memória";
            TabAbaMemoria.UseVisualStyleBackColor = true;
            // 
            // CkSomarNormal
            // 
            CkSomarNormal.AutoSize = true;
            CkSomarNormal.Checked = true;
            CkSomarNormal.CheckState = System.Windows.Forms.CheckState.Checked;
            CkSomarNormal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkSomarNormal.Location = new System.Drawing.Point(553, 231);
            CkSomarNormal.Name = "CkSomarNormal";
            CkSomarNormal.Size = new System.Drawing.Size(157, 17);
            CkSomarNormal.TabIndex = 42;
            CkSomarNormal.TabStop = false;
            CkSomarNormal.Text = "Somar Itens do Tipo Normal";
            CkSomarNormal.UseVisualStyleBackColor = true;
            CkSomarNormal.CheckedChanged += CkSomarBackOrder_CheckedChanged;
            // 
            // CkSomarOrcamento
            // 
            CkSomarOrcamento.AutoSize = true;
            CkSomarOrcamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkSomarOrcamento.Location = new System.Drawing.Point(553, 280);
            CkSomarOrcamento.Name = "CkSomarOrcamento";
            CkSomarOrcamento.Size = new System.Drawing.Size(176, 17);
            CkSomarOrcamento.TabIndex = 41;
            CkSomarOrcamento.TabStop = false;
            CkSomarOrcamento.Text = "Somar Itens do Tipo Orçamento";
            CkSomarOrcamento.UseVisualStyleBackColor = true;
            CkSomarOrcamento.CheckedChanged += CkSomarBackOrder_CheckedChanged;
            // 
            // CkSomarBackOrder
            // 
            CkSomarBackOrder.AutoSize = true;
            CkSomarBackOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkSomarBackOrder.Location = new System.Drawing.Point(553, 257);
            CkSomarBackOrder.Name = "CkSomarBackOrder";
            CkSomarBackOrder.Size = new System.Drawing.Size(175, 17);
            CkSomarBackOrder.TabIndex = 40;
            CkSomarBackOrder.TabStop = false;
            CkSomarBackOrder.Text = "Somar Itens do Tipo BackOrder";
            CkSomarBackOrder.UseVisualStyleBackColor = true;
            CkSomarBackOrder.CheckedChanged += CkSomarBackOrder_CheckedChanged;
            // 
            // CkEditarCfop
            // 
            CkEditarCfop.AutoSize = true;
            CkEditarCfop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkEditarCfop.Location = new System.Drawing.Point(553, 194);
            CkEditarCfop.Name = "CkEditarCfop";
            CkEditarCfop.Size = new System.Drawing.Size(200, 17);
            CkEditarCfop.TabIndex = 39;
            CkEditarCfop.TabStop = false;
            CkEditarCfop.Text = "Permitir Alterar o CFOP Manualmente";
            CkEditarCfop.UseVisualStyleBackColor = true;
            CkEditarCfop.CheckedChanged += CkEditarCfop_CheckedChanged;
            // 
            // label63
            // 
            label63.AutoSize = true;
            label63.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label63.Location = new System.Drawing.Point(552, 91);
            label63.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label63.Name = "label63";
            label63.Size = new System.Drawing.Size(53, 13);
            label63.TabIndex = 37;
            label63.Text = "Vendedor";
            // 
            // CbVendedoresInicial
            // 
            CbVendedoresInicial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbVendedoresInicial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbVendedoresInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbVendedoresInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbVendedoresInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbVendedoresInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbVendedoresInicial.FormattingEnabled = true;
            CbVendedoresInicial.Location = new System.Drawing.Point(654, 87);
            CbVendedoresInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbVendedoresInicial.Name = "CbVendedoresInicial";
            CbVendedoresInicial.Size = new System.Drawing.Size(342, 21);
            CbVendedoresInicial.TabIndex = 38;
            CbVendedoresInicial.TabStop = false;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label38.Location = new System.Drawing.Point(552, 65);
            label38.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(91, 13);
            label38.TabIndex = 35;
            label38.Text = "Forma de Entrega";
            // 
            // CbFormaEntregaInicial
            // 
            CbFormaEntregaInicial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbFormaEntregaInicial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbFormaEntregaInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbFormaEntregaInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbFormaEntregaInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbFormaEntregaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbFormaEntregaInicial.FormattingEnabled = true;
            CbFormaEntregaInicial.Location = new System.Drawing.Point(654, 61);
            CbFormaEntregaInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbFormaEntregaInicial.Name = "CbFormaEntregaInicial";
            CbFormaEntregaInicial.Size = new System.Drawing.Size(342, 21);
            CbFormaEntregaInicial.TabIndex = 36;
            CbFormaEntregaInicial.TabStop = false;
            // 
            // label62
            // 
            label62.AutoSize = true;
            label62.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label62.Location = new System.Drawing.Point(553, 168);
            label62.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label62.Name = "label62";
            label62.Size = new System.Drawing.Size(91, 13);
            label62.TabIndex = 25;
            label62.Text = "Caixa para Cartão";
            // 
            // CbCaixaCartao
            // 
            CbCaixaCartao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCaixaCartao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCaixaCartao.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbCaixaCartao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCaixaCartao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbCaixaCartao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbCaixaCartao.FormattingEnabled = true;
            CbCaixaCartao.Location = new System.Drawing.Point(654, 164);
            CbCaixaCartao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCaixaCartao.Name = "CbCaixaCartao";
            CbCaixaCartao.Size = new System.Drawing.Size(342, 21);
            CbCaixaCartao.TabIndex = 26;
            CbCaixaCartao.TabStop = false;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label39.Location = new System.Drawing.Point(553, 143);
            label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(77, 13);
            label39.TabIndex = 23;
            label39.Text = "Caixa para PIX";
            // 
            // CbCaixaPIX
            // 
            CbCaixaPIX.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCaixaPIX.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCaixaPIX.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbCaixaPIX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCaixaPIX.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbCaixaPIX.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbCaixaPIX.FormattingEnabled = true;
            CbCaixaPIX.Location = new System.Drawing.Point(654, 139);
            CbCaixaPIX.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCaixaPIX.Name = "CbCaixaPIX";
            CbCaixaPIX.Size = new System.Drawing.Size(342, 21);
            CbCaixaPIX.TabIndex = 24;
            CbCaixaPIX.TabStop = false;
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label52.Location = new System.Drawing.Point(553, 118);
            label52.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(33, 13);
            label52.TabIndex = 21;
            label52.Text = "Caixa";
            // 
            // CbCaixaInicial
            // 
            CbCaixaInicial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCaixaInicial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCaixaInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbCaixaInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCaixaInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbCaixaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbCaixaInicial.FormattingEnabled = true;
            CbCaixaInicial.Location = new System.Drawing.Point(654, 113);
            CbCaixaInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCaixaInicial.Name = "CbCaixaInicial";
            CbCaixaInicial.Size = new System.Drawing.Size(342, 21);
            CbCaixaInicial.TabIndex = 22;
            CbCaixaInicial.TabStop = false;
            // 
            // CkFechamento
            // 
            CkFechamento.AutoSize = true;
            CkFechamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkFechamento.Location = new System.Drawing.Point(309, 231);
            CkFechamento.Name = "CkFechamento";
            CkFechamento.Size = new System.Drawing.Size(124, 17);
            CkFechamento.TabIndex = 30;
            CkFechamento.TabStop = false;
            CkFechamento.Text = "Chamar Fechamento";
            CkFechamento.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CkFechamento.UseVisualStyleBackColor = true;
            // 
            // TbGravarMemoria
            // 
            TbGravarMemoria.BackColor = System.Drawing.Color.Snow;
            TbGravarMemoria.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            TbGravarMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            TbGravarMemoria.Image = Resources.Memoria;
            TbGravarMemoria.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            TbGravarMemoria.Location = new System.Drawing.Point(894, 234);
            TbGravarMemoria.Name = "TbGravarMemoria";
            TbGravarMemoria.Size = new System.Drawing.Size(107, 68);
            TbGravarMemoria.TabIndex = 34;
            TbGravarMemoria.TabStop = false;
            TbGravarMemoria.Text = "Memorizar";
            TbGravarMemoria.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            TbGravarMemoria.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            TbGravarMemoria.UseVisualStyleBackColor = false;
            TbGravarMemoria.Click += BtGravarMemoria_Click;
            // 
            // CkMostrarSimilares
            // 
            CkMostrarSimilares.AutoSize = true;
            CkMostrarSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkMostrarSimilares.Location = new System.Drawing.Point(309, 280);
            CkMostrarSimilares.Name = "CkMostrarSimilares";
            CkMostrarSimilares.Size = new System.Drawing.Size(111, 17);
            CkMostrarSimilares.TabIndex = 32;
            CkMostrarSimilares.TabStop = false;
            CkMostrarSimilares.Text = "Mostrar Similares  ";
            CkMostrarSimilares.UseVisualStyleBackColor = true;
            // 
            // CkTabularPreco
            // 
            CkTabularPreco.AutoSize = true;
            CkTabularPreco.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CkTabularPreco.Location = new System.Drawing.Point(309, 257);
            CkTabularPreco.Name = "CkTabularPreco";
            CkTabularPreco.Size = new System.Drawing.Size(132, 17);
            CkTabularPreco.TabIndex = 31;
            CkTabularPreco.TabStop = false;
            CkTabularPreco.Text = "Tabular Preço Unitário";
            CkTabularPreco.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CkTabularPreco.UseVisualStyleBackColor = true;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label46.Location = new System.Drawing.Point(552, 39);
            label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(52, 13);
            label46.TabIndex = 19;
            label46.Text = "Condição";
            // 
            // CmCondicaoInicial
            // 
            CmCondicaoInicial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmCondicaoInicial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmCondicaoInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCondicaoInicial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCondicaoInicial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCondicaoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmCondicaoInicial.FormattingEnabled = true;
            CmCondicaoInicial.Location = new System.Drawing.Point(654, 35);
            CmCondicaoInicial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCondicaoInicial.Name = "CmCondicaoInicial";
            CmCondicaoInicial.Size = new System.Drawing.Size(342, 21);
            CmCondicaoInicial.TabIndex = 20;
            CmCondicaoInicial.TabStop = false;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label35.Location = new System.Drawing.Point(7, 196);
            label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(70, 13);
            label35.TabIndex = 15;
            label35.Text = "Série Serviço";
            // 
            // CmSerieNFSe
            // 
            CmSerieNFSe.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmSerieNFSe.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmSerieNFSe.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmSerieNFSe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmSerieNFSe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSerieNFSe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmSerieNFSe.FormattingEnabled = true;
            CmSerieNFSe.Location = new System.Drawing.Point(109, 192);
            CmSerieNFSe.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSerieNFSe.Name = "CmSerieNFSe";
            CmSerieNFSe.Size = new System.Drawing.Size(342, 21);
            CmSerieNFSe.TabIndex = 16;
            CmSerieNFSe.TabStop = false;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label34.Location = new System.Drawing.Point(552, 14);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(79, 13);
            label34.TabIndex = 17;
            label34.Text = "Transportadora";
            // 
            // CmTransportadora
            // 
            CmTransportadora.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmTransportadora.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmTransportadora.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmTransportadora.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmTransportadora.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmTransportadora.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmTransportadora.FormattingEnabled = true;
            CmTransportadora.Location = new System.Drawing.Point(654, 10);
            CmTransportadora.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmTransportadora.Name = "CmTransportadora";
            CmTransportadora.Size = new System.Drawing.Size(342, 21);
            CmTransportadora.TabIndex = 18;
            CmTransportadora.TabStop = false;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label33.Location = new System.Drawing.Point(7, 171);
            label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(67, 13);
            label33.TabIndex = 13;
            label33.Text = "Série Cupom";
            // 
            // CmSerieNFCe
            // 
            CmSerieNFCe.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmSerieNFCe.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmSerieNFCe.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmSerieNFCe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmSerieNFCe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSerieNFCe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmSerieNFCe.FormattingEnabled = true;
            CmSerieNFCe.Location = new System.Drawing.Point(109, 167);
            CmSerieNFCe.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSerieNFCe.Name = "CmSerieNFCe";
            CmSerieNFCe.Size = new System.Drawing.Size(342, 21);
            CmSerieNFCe.TabIndex = 14;
            CmSerieNFCe.TabStop = false;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label5.Location = new System.Drawing.Point(7, 146);
            label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(54, 13);
            label5.TabIndex = 11;
            label5.Text = "Série NFe";
            // 
            // CmSerieNFe
            // 
            CmSerieNFe.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmSerieNFe.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmSerieNFe.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmSerieNFe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmSerieNFe.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSerieNFe.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmSerieNFe.FormattingEnabled = true;
            CmSerieNFe.Location = new System.Drawing.Point(109, 142);
            CmSerieNFe.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSerieNFe.Name = "CmSerieNFe";
            CmSerieNFe.Size = new System.Drawing.Size(342, 21);
            CmSerieNFe.TabIndex = 12;
            CmSerieNFe.TabStop = false;
            // 
            // CmEmitirPedido
            // 
            CmEmitirPedido.AutoSize = true;
            CmEmitirPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmEmitirPedido.Location = new System.Drawing.Point(111, 279);
            CmEmitirPedido.Name = "CmEmitirPedido";
            CmEmitirPedido.Size = new System.Drawing.Size(87, 17);
            CmEmitirPedido.TabIndex = 29;
            CmEmitirPedido.TabStop = false;
            CmEmitirPedido.Text = "Emitir Pedido";
            CmEmitirPedido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEmitirPedido.UseVisualStyleBackColor = true;
            // 
            // CmEmitirBoleto
            // 
            CmEmitirBoleto.AutoSize = true;
            CmEmitirBoleto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmEmitirBoleto.Location = new System.Drawing.Point(111, 256);
            CmEmitirBoleto.Name = "CmEmitirBoleto";
            CmEmitirBoleto.Size = new System.Drawing.Size(84, 17);
            CmEmitirBoleto.TabIndex = 28;
            CmEmitirBoleto.TabStop = false;
            CmEmitirBoleto.Text = "Emitir Boleto";
            CmEmitirBoleto.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEmitirBoleto.UseVisualStyleBackColor = true;
            // 
            // CmEmitirNota
            // 
            CmEmitirNota.AutoSize = true;
            CmEmitirNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmEmitirNota.Location = new System.Drawing.Point(111, 230);
            CmEmitirNota.Name = "CmEmitirNota";
            CmEmitirNota.Size = new System.Drawing.Size(77, 17);
            CmEmitirNota.TabIndex = 27;
            CmEmitirNota.TabStop = false;
            CmEmitirNota.Text = "Emitir Nota";
            CmEmitirNota.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEmitirNota.UseVisualStyleBackColor = true;
            // 
            // CmClienteInicialNome
            // 
            CmClienteInicialNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteInicialNome.Location = new System.Drawing.Point(178, 9);
            CmClienteInicialNome.MaxLength = 15;
            CmClienteInicialNome.Name = "CmClienteInicialNome";
            CmClienteInicialNome.Size = new System.Drawing.Size(273, 20);
            CmClienteInicialNome.TabIndex = 2;
            CmClienteInicialNome.TabStop = false;
            // 
            // CmClienteInicial
            // 
            CmClienteInicial.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmClienteInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmClienteInicial.Location = new System.Drawing.Point(110, 9);
            CmClienteInicial.MaxLength = 15;
            CmClienteInicial.Name = "CmClienteInicial";
            CmClienteInicial.Size = new System.Drawing.Size(55, 20);
            CmClienteInicial.TabIndex = 1;
            CmClienteInicial.TabStop = false;
            CmClienteInicial.Leave += CmClienteInicial_Leave;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label20.Location = new System.Drawing.Point(7, 12);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(69, 13);
            label20.TabIndex = 0;
            label20.Text = "Cliente Inicial";
            // 
            // CmFilial
            // 
            CmFilial.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmFilial.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmFilial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmFilial.DisplayMember = "None";
            CmFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmFilial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmFilial.FormattingEnabled = true;
            CmFilial.Location = new System.Drawing.Point(109, 38);
            CmFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFilial.Name = "CmFilial";
            CmFilial.Size = new System.Drawing.Size(342, 21);
            CmFilial.TabIndex = 4;
            CmFilial.TabStop = false;
            CmFilial.SelectedIndexChanged += CmFilial_SelectedIndexChanged;
            CmFilial.Leave += CmFilial_Leave;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label8.Location = new System.Drawing.Point(7, 42);
            label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(27, 13);
            label8.TabIndex = 3;
            label8.Text = "Filial";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label6.Location = new System.Drawing.Point(7, 67);
            label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(59, 13);
            label6.TabIndex = 5;
            label6.Text = "C de Custo";
            // 
            // CmCCustos
            // 
            CmCCustos.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmCCustos.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmCCustos.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCCustos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCCustos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCCustos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmCCustos.FormattingEnabled = true;
            CmCCustos.Location = new System.Drawing.Point(109, 63);
            CmCCustos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCCustos.Name = "CmCCustos";
            CmCCustos.Size = new System.Drawing.Size(342, 21);
            CmCCustos.TabIndex = 6;
            CmCCustos.TabStop = false;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label16.Location = new System.Drawing.Point(7, 93);
            label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(54, 13);
            label16.TabIndex = 7;
            label16.Text = "Operação";
            // 
            // CmOperacao
            // 
            CmOperacao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmOperacao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmOperacao.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmOperacao.DisplayMember = "None";
            CmOperacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmOperacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmOperacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmOperacao.FormattingEnabled = true;
            CmOperacao.Location = new System.Drawing.Point(109, 89);
            CmOperacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmOperacao.Name = "CmOperacao";
            CmOperacao.Size = new System.Drawing.Size(342, 21);
            CmOperacao.TabIndex = 8;
            CmOperacao.TabStop = false;
            CmOperacao.SelectedIndexChanged += CmOperacao_SelectedIndexChanged;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label14.Location = new System.Drawing.Point(7, 118);
            label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(50, 13);
            label14.TabIndex = 9;
            label14.Text = "Natureza";
            // 
            // CmNatureza
            // 
            CmNatureza.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmNatureza.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmNatureza.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmNatureza.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmNatureza.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmNatureza.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmNatureza.FormattingEnabled = true;
            CmNatureza.Location = new System.Drawing.Point(109, 114);
            CmNatureza.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmNatureza.Name = "CmNatureza";
            CmNatureza.Size = new System.Drawing.Size(342, 21);
            CmNatureza.TabIndex = 10;
            CmNatureza.TabStop = false;
            CmNatureza.SelectedIndexChanged += CmNatureza_SelectedIndexChanged;
            // 
            // BtLimpar
            // 
            BtLimpar.BackColor = System.Drawing.Color.Cornsilk;
            BtLimpar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtLimpar.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            BtLimpar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtLimpar.Location = new System.Drawing.Point(933, 196);
            BtLimpar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtLimpar.Name = "BtLimpar";
            BtLimpar.Size = new System.Drawing.Size(105, 30);
            BtLimpar.TabIndex = 40;
            BtLimpar.TabStop = false;
            BtLimpar.Text = "F5 Limpar";
            BtLimpar.UseVisualStyleBackColor = false;
            BtLimpar.Click += CmLimpar_Click;
            // 
            // CmFecharPedido
            // 
            CmFecharPedido.BackColor = System.Drawing.Color.LightYellow;
            CmFecharPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            CmFecharPedido.Image = Resources.Start;
            CmFecharPedido.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmFecharPedido.Location = new System.Drawing.Point(1049, 302);
            CmFecharPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFecharPedido.Name = "CmFecharPedido";
            CmFecharPedido.Size = new System.Drawing.Size(123, 55);
            CmFecharPedido.TabIndex = 43;
            CmFecharPedido.TabStop = false;
            CmFecharPedido.Text = "F6\r\nPedido";
            CmFecharPedido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmFecharPedido.UseVisualStyleBackColor = false;
            CmFecharPedido.Click += CmFecharPedido_Click;
            // 
            // CmFecharCupom
            // 
            CmFecharCupom.BackColor = System.Drawing.Color.LightYellow;
            CmFecharCupom.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            CmFecharCupom.Image = Resources.Start;
            CmFecharCupom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmFecharCupom.Location = new System.Drawing.Point(1049, 538);
            CmFecharCupom.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFecharCupom.Name = "CmFecharCupom";
            CmFecharCupom.Size = new System.Drawing.Size(123, 55);
            CmFecharCupom.TabIndex = 47;
            CmFecharCupom.TabStop = false;
            CmFecharCupom.Text = "F10\r\nCupom";
            CmFecharCupom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmFecharCupom.UseVisualStyleBackColor = false;
            CmFecharCupom.Click += CmFecharCupom_Click;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label15.Location = new System.Drawing.Point(15, 61);
            label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(53, 13);
            label15.TabIndex = 1;
            label15.Text = "Vendedor";
            // 
            // CbVendedores
            // 
            CbVendedores.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbVendedores.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbVendedores.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbVendedores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbVendedores.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbVendedores.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbVendedores.FormattingEnabled = true;
            CbVendedores.Location = new System.Drawing.Point(78, 57);
            CbVendedores.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbVendedores.Name = "CbVendedores";
            CbVendedores.Size = new System.Drawing.Size(299, 21);
            CbVendedores.TabIndex = 1;
            CbVendedores.TabStop = false;
            CbVendedores.SelectedIndexChanged += CmVendedores_SelectedIndexChanged;
            // 
            // TbCliente
            // 
            TbCliente.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TbCliente.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbCliente.Location = new System.Drawing.Point(455, 10);
            TbCliente.MaxLength = 15;
            TbCliente.Name = "TbCliente";
            TbCliente.Size = new System.Drawing.Size(111, 20);
            TbCliente.TabIndex = 3;
            TbCliente.KeyDown += CmCliente_KeyDown;
            TbCliente.Leave += CmCliente_Leave;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label11.Location = new System.Drawing.Point(403, 13);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(39, 13);
            label11.TabIndex = 2;
            label11.Text = "Cliente";
            // 
            // CmDados
            // 
            CmDados.BackColor = System.Drawing.Color.White;
            CmDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmDados.Location = new System.Drawing.Point(455, 36);
            CmDados.MaxLength = 10000;
            CmDados.Multiline = true;
            CmDados.Name = "CmDados";
            CmDados.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            CmDados.Size = new System.Drawing.Size(714, 76);
            CmDados.TabIndex = 4;
            CmDados.TabStop = false;
            // 
            // BtSair
            // 
            BtSair.BackColor = System.Drawing.Color.LightYellow;
            BtSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtSair.Image = Resources.Sair;
            BtSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtSair.Location = new System.Drawing.Point(1049, 597);
            BtSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtSair.Name = "BtSair";
            BtSair.Size = new System.Drawing.Size(123, 55);
            BtSair.TabIndex = 48;
            BtSair.Text = "F12\r\nSair";
            BtSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtSair.UseVisualStyleBackColor = false;
            BtSair.Click += BtSair_Click;
            // 
            // CmFecharNota
            // 
            CmFecharNota.BackColor = System.Drawing.Color.LightYellow;
            CmFecharNota.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            CmFecharNota.Image = Resources.Start;
            CmFecharNota.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmFecharNota.Location = new System.Drawing.Point(1049, 479);
            CmFecharNota.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFecharNota.Name = "CmFecharNota";
            CmFecharNota.Size = new System.Drawing.Size(123, 55);
            CmFecharNota.TabIndex = 46;
            CmFecharNota.TabStop = false;
            CmFecharNota.Text = "F9\r\nNFe";
            CmFecharNota.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmFecharNota.UseVisualStyleBackColor = false;
            CmFecharNota.Click += CmFecharNota_Click;
            // 
            // TbObservacaoItem
            // 
            TbObservacaoItem.BackColor = System.Drawing.Color.Cornsilk;
            TbObservacaoItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbObservacaoItem.Location = new System.Drawing.Point(125, 179);
            TbObservacaoItem.MaxLength = 500;
            TbObservacaoItem.Multiline = true;
            TbObservacaoItem.Name = "TbObservacaoItem";
            TbObservacaoItem.Size = new System.Drawing.Size(405, 48);
            TbObservacaoItem.TabIndex = 24;
            TbObservacaoItem.TabStop = false;
            // 
            // label31
            // 
            label31.AutoSize = true;
            label31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label31.Location = new System.Drawing.Point(50, 179);
            label31.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label31.Name = "label31";
            label31.Size = new System.Drawing.Size(72, 13);
            label31.TabIndex = 23;
            label31.Text = "Texto do Item";
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label32.Location = new System.Drawing.Point(593, 183);
            label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(28, 13);
            label32.TabIndex = 27;
            label32.Text = "Tipo";
            // 
            // CmTipoItem
            // 
            CmTipoItem.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmTipoItem.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmTipoItem.BackColor = System.Drawing.Color.Cornsilk;
            CmTipoItem.DisplayMember = "None";
            CmTipoItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmTipoItem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmTipoItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmTipoItem.FormattingEnabled = true;
            CmTipoItem.Location = new System.Drawing.Point(626, 179);
            CmTipoItem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmTipoItem.Name = "CmTipoItem";
            CmTipoItem.Size = new System.Drawing.Size(97, 21);
            CmTipoItem.TabIndex = 28;
            CmTipoItem.TabStop = false;
            CmTipoItem.Leave += CmTipoPedido_Leave;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label36.Location = new System.Drawing.Point(771, 158);
            label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(31, 13);
            label36.TabIndex = 15;
            label36.Text = "Valor";
            // 
            // CmValor
            // 
            CmValor.BackColor = System.Drawing.Color.Cornsilk;
            CmValor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmValor.Location = new System.Drawing.Point(805, 154);
            CmValor.MaxLength = 20;
            CmValor.Name = "CmValor";
            CmValor.Size = new System.Drawing.Size(107, 20);
            CmValor.TabIndex = 16;
            CmValor.TabStop = false;
            CmValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label37.Location = new System.Drawing.Point(87, 158);
            label37.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(35, 13);
            label37.TabIndex = 17;
            label37.Text = "Nome";
            // 
            // CmProdutoNome
            // 
            CmProdutoNome.BackColor = System.Drawing.Color.Cornsilk;
            CmProdutoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProdutoNome.Location = new System.Drawing.Point(124, 154);
            CmProdutoNome.MaxLength = 120;
            CmProdutoNome.Name = "CmProdutoNome";
            CmProdutoNome.Size = new System.Drawing.Size(406, 20);
            CmProdutoNome.TabIndex = 18;
            CmProdutoNome.TabStop = false;
            CmProdutoNome.Leave += CmProdutoNome_Leave;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label40.Location = new System.Drawing.Point(563, 158);
            label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(58, 13);
            label40.TabIndex = 19;
            label40.Text = "Disponível";
            // 
            // CmDisponibilidade
            // 
            CmDisponibilidade.BackColor = System.Drawing.Color.Cornsilk;
            CmDisponibilidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmDisponibilidade.Location = new System.Drawing.Point(626, 154);
            CmDisponibilidade.MaxLength = 20;
            CmDisponibilidade.Name = "CmDisponibilidade";
            CmDisponibilidade.Size = new System.Drawing.Size(97, 20);
            CmDisponibilidade.TabIndex = 20;
            CmDisponibilidade.TabStop = false;
            CmDisponibilidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmUnidade
            // 
            CmUnidade.AutoSize = true;
            CmUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmUnidade.Location = new System.Drawing.Point(728, 132);
            CmUnidade.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmUnidade.Name = "CmUnidade";
            CmUnidade.Size = new System.Drawing.Size(24, 13);
            CmUnidade.TabIndex = 12;
            CmUnidade.Text = "Un.";
            // 
            // CmExcluir
            // 
            CmExcluir.BackColor = System.Drawing.Color.Cornsilk;
            CmExcluir.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            CmExcluir.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmExcluir.Location = new System.Drawing.Point(933, 160);
            CmExcluir.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new System.Drawing.Size(105, 30);
            CmExcluir.TabIndex = 37;
            CmExcluir.TabStop = false;
            CmExcluir.Text = "Excluir Item";
            CmExcluir.UseVisualStyleBackColor = false;
            CmExcluir.Click += BtExcluir_Click;
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label41.Location = new System.Drawing.Point(767, 132);
            label41.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(35, 13);
            label41.TabIndex = 13;
            label41.Text = "Preço";
            // 
            // CmPreco
            // 
            CmPreco.BackColor = System.Drawing.Color.Cornsilk;
            CmPreco.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmPreco.Location = new System.Drawing.Point(805, 129);
            CmPreco.MaxLength = 20;
            CmPreco.Name = "CmPreco";
            CmPreco.Size = new System.Drawing.Size(107, 20);
            CmPreco.TabIndex = 14;
            CmPreco.TabStop = false;
            CmPreco.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmPreco.Leave += CmPreco_Leave;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label42.Location = new System.Drawing.Point(563, 132);
            label42.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(62, 13);
            label42.TabIndex = 10;
            label42.Text = "Quantidade";
            // 
            // CmQuantidade
            // 
            CmQuantidade.BackColor = System.Drawing.Color.Cornsilk;
            CmQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmQuantidade.Location = new System.Drawing.Point(626, 129);
            CmQuantidade.MaxLength = 20;
            CmQuantidade.Name = "CmQuantidade";
            CmQuantidade.Size = new System.Drawing.Size(97, 20);
            CmQuantidade.TabIndex = 11;
            CmQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmQuantidade.Leave += CmQuantidade_Leave;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label43.Location = new System.Drawing.Point(78, 132);
            label43.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(44, 13);
            label43.TabIndex = 8;
            label43.Text = "Produto";
            // 
            // CmProduto
            // 
            CmProduto.BackColor = System.Drawing.Color.Cornsilk;
            CmProduto.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            CmProduto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmProduto.Location = new System.Drawing.Point(125, 129);
            CmProduto.MaxLength = 512;
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new System.Drawing.Size(405, 20);
            CmProduto.TabIndex = 9;
            CmProduto.KeyDown += CmProduto_KeyDown;
            CmProduto.Leave += CmProduto_Leave;
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label44.Location = new System.Drawing.Point(-57, 124);
            label44.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(27, 13);
            label44.TabIndex = 33;
            label44.Text = "Item";
            // 
            // CmItem
            // 
            CmItem.BackColor = System.Drawing.Color.Cornsilk;
            CmItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmItem.Location = new System.Drawing.Point(15, 129);
            CmItem.MaxLength = 12;
            CmItem.Name = "CmItem";
            CmItem.Size = new System.Drawing.Size(52, 20);
            CmItem.TabIndex = 7;
            CmItem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmItem.Enter += CmItem_Enter;
            CmItem.Leave += CmItem_Leave;
            // 
            // CmEditar
            // 
            CmEditar.BackColor = System.Drawing.Color.Cornsilk;
            CmEditar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            CmEditar.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmEditar.Location = new System.Drawing.Point(933, 124);
            CmEditar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmEditar.Name = "CmEditar";
            CmEditar.Size = new System.Drawing.Size(105, 30);
            CmEditar.TabIndex = 36;
            CmEditar.Text = "Incluir Item";
            CmEditar.UseVisualStyleBackColor = false;
            CmEditar.Click += BtEditar_Click;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label30.Location = new System.Drawing.Point(586, 210);
            label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(35, 13);
            label30.TabIndex = 29;
            label30.Text = "CFOP";
            // 
            // CmCFOPItem
            // 
            CmCFOPItem.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CmCFOPItem.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CmCFOPItem.BackColor = System.Drawing.Color.Cornsilk;
            CmCFOPItem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCFOPItem.DropDownWidth = 400;
            CmCFOPItem.Enabled = false;
            CmCFOPItem.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            CmCFOPItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmCFOPItem.FormattingEnabled = true;
            CmCFOPItem.Location = new System.Drawing.Point(626, 205);
            CmCFOPItem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCFOPItem.Name = "CmCFOPItem";
            CmCFOPItem.Size = new System.Drawing.Size(286, 21);
            CmCFOPItem.TabIndex = 29;
            CmCFOPItem.TabStop = false;
            // 
            // CmFecharServico
            // 
            CmFecharServico.BackColor = System.Drawing.Color.LightYellow;
            CmFecharServico.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            CmFecharServico.Image = Resources.Start;
            CmFecharServico.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmFecharServico.Location = new System.Drawing.Point(1049, 420);
            CmFecharServico.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFecharServico.Name = "CmFecharServico";
            CmFecharServico.Size = new System.Drawing.Size(123, 55);
            CmFecharServico.TabIndex = 45;
            CmFecharServico.TabStop = false;
            CmFecharServico.Text = "F8\r\nServiço";
            CmFecharServico.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmFecharServico.UseVisualStyleBackColor = false;
            CmFecharServico.Click += CmFecharServico_Click;
            // 
            // CbCondicao
            // 
            CbCondicao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCondicao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCondicao.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CbCondicao.DisplayMember = "None";
            CbCondicao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCondicao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CbCondicao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CbCondicao.FormattingEnabled = true;
            CbCondicao.Location = new System.Drawing.Point(78, 89);
            CbCondicao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCondicao.Name = "CbCondicao";
            CbCondicao.Size = new System.Drawing.Size(299, 21);
            CbCondicao.TabIndex = 6;
            CbCondicao.TabStop = false;
            CbCondicao.SelectionChangeCommitted += CmNegociacao_SelectedIndexChanged;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label45.Location = new System.Drawing.Point(15, 93);
            label45.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(52, 13);
            label45.TabIndex = 5;
            label45.Text = "Condição";
            // 
            // BtFecharOrcamento
            // 
            BtFecharOrcamento.BackColor = System.Drawing.Color.LightYellow;
            BtFecharOrcamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            BtFecharOrcamento.Image = Resources.Start;
            BtFecharOrcamento.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            BtFecharOrcamento.Location = new System.Drawing.Point(1049, 361);
            BtFecharOrcamento.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            BtFecharOrcamento.Name = "BtFecharOrcamento";
            BtFecharOrcamento.Size = new System.Drawing.Size(123, 55);
            BtFecharOrcamento.TabIndex = 44;
            BtFecharOrcamento.TabStop = false;
            BtFecharOrcamento.Text = "F7\r\nOrçamento";
            BtFecharOrcamento.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            BtFecharOrcamento.UseVisualStyleBackColor = false;
            BtFecharOrcamento.Click += BtFecharOrcamento_Click;
            // 
            // LbQualidade
            // 
            LbQualidade.AutoSize = true;
            LbQualidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            LbQualidade.Location = new System.Drawing.Point(1135, 12);
            LbQualidade.Name = "LbQualidade";
            LbQualidade.Size = new System.Drawing.Size(30, 13);
            LbQualidade.TabIndex = 39;
            LbQualidade.Text = "Q:00";
            // 
            // DtEntrega
            // 
            DtEntrega.DateTimeEditingMode = Syncfusion.WinForms.Input.Enums.DateTimeEditingMode.Mask;
            DtEntrega.DateTimeIcon = null;
            DtEntrega.DateTimePattern = Syncfusion.WinForms.Input.Enums.DateTimePattern.Custom;
            DtEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            DtEntrega.Format = "dd/MM/yyyy";
            DtEntrega.Location = new System.Drawing.Point(125, 233);
            DtEntrega.Margin = new System.Windows.Forms.Padding(2);
            DtEntrega.Name = "DtEntrega";
            DtEntrega.Size = new System.Drawing.Size(116, 21);
            DtEntrega.TabIndex = 34;
            DtEntrega.TabStop = false;
            DtEntrega.ToolTipText = "";
            DtEntrega.Value = new System.DateTime(2024, 11, 1, 0, 0, 0, 0);
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label53.Location = new System.Drawing.Point(37, 237);
            label53.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(85, 13);
            label53.TabIndex = 33;
            label53.Text = "Data de Entrega";
            // 
            // TbTotal
            // 
            TbTotal.BackColor = System.Drawing.Color.LightBlue;
            TbTotal.BeforeTouchSize = new System.Drawing.Size(475, 22);
            TbTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            TbTotal.CornerRadius = 4;
            TbTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            TbTotal.Location = new System.Drawing.Point(563, 263);
            TbTotal.MinimumSize = new System.Drawing.Size(20, 16);
            TbTotal.Name = "TbTotal";
            TbTotal.ReadOnly = true;
            TbTotal.Size = new System.Drawing.Size(475, 22);
            TbTotal.TabIndex = 49;
            TbTotal.TabStop = false;
            TbTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TbPedido
            // 
            TbPedido.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TbPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            TbPedido.Location = new System.Drawing.Point(78, 25);
            TbPedido.MaxLength = 12;
            TbPedido.Name = "TbPedido";
            TbPedido.Size = new System.Drawing.Size(83, 20);
            TbPedido.TabIndex = 0;
            TbPedido.TabStop = false;
            TbPedido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TbPedido.KeyDown += CmPedido_KeyDown;
            TbPedido.Leave += CmPedido_Leave;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label4.Location = new System.Drawing.Point(15, 28);
            label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(40, 13);
            label4.TabIndex = 0;
            label4.Text = "Pedido";
            // 
            // ImProdutoMenor
            // 
            ImProdutoMenor.ErrorImage = Resources.BolaAzul;
            ImProdutoMenor.Image = Resources.Funcoes;
            ImProdutoMenor.InitialImage = null;
            ImProdutoMenor.Location = new System.Drawing.Point(1058, 127);
            ImProdutoMenor.Name = "ImProdutoMenor";
            ImProdutoMenor.Size = new System.Drawing.Size(111, 111);
            ImProdutoMenor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            ImProdutoMenor.TabIndex = 89;
            ImProdutoMenor.TabStop = false;
            ImProdutoMenor.Click += ImProdutoMenor_Click;
            // 
            // label64
            // 
            label64.AutoSize = true;
            label64.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label64.Location = new System.Drawing.Point(591, 236);
            label64.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label64.Name = "label64";
            label64.Size = new System.Drawing.Size(30, 15);
            label64.TabIndex = 30;
            label64.Text = "CCT";
            // 
            // CbCCT
            // 
            CbCCT.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            CbCCT.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            CbCCT.BackColor = System.Drawing.Color.Cornsilk;
            CbCCT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CbCCT.DropDownWidth = 600;
            CbCCT.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CbCCT.FormattingEnabled = true;
            CbCCT.Location = new System.Drawing.Point(626, 232);
            CbCCT.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CbCCT.Name = "CbCCT";
            CbCCT.Size = new System.Drawing.Size(286, 23);
            CbCCT.TabIndex = 30;
            CbCCT.TabStop = false;
            CbCCT.KeyDown += CbCCT_KeyDown;
            // 
            // LbPontuacao
            // 
            LbPontuacao.AutoSize = true;
            LbPontuacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            LbPontuacao.Location = new System.Drawing.Point(573, 14);
            LbPontuacao.Name = "LbPontuacao";
            LbPontuacao.Size = new System.Drawing.Size(62, 13);
            LbPontuacao.TabIndex = 90;
            LbPontuacao.Text = "Pontuação:";
            // 
            // FmExpresso
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(1184, 661);
            Controls.Add(LbPontuacao);
            Controls.Add(label64);
            Controls.Add(CbCCT);
            Controls.Add(ImProdutoMenor);
            Controls.Add(label4);
            Controls.Add(TbPedido);
            Controls.Add(TbTotal);
            Controls.Add(label53);
            Controls.Add(DtEntrega);
            Controls.Add(LbQualidade);
            Controls.Add(BtFecharOrcamento);
            Controls.Add(label45);
            Controls.Add(CbCondicao);
            Controls.Add(CmFecharServico);
            Controls.Add(CmCFOPItem);
            Controls.Add(label30);
            Controls.Add(TbObservacaoItem);
            Controls.Add(label31);
            Controls.Add(label32);
            Controls.Add(CmTipoItem);
            Controls.Add(label36);
            Controls.Add(CmValor);
            Controls.Add(label37);
            Controls.Add(CmProdutoNome);
            Controls.Add(label40);
            Controls.Add(CmDisponibilidade);
            Controls.Add(CmUnidade);
            Controls.Add(CmExcluir);
            Controls.Add(label41);
            Controls.Add(CmPreco);
            Controls.Add(label42);
            Controls.Add(CmQuantidade);
            Controls.Add(label43);
            Controls.Add(CmProduto);
            Controls.Add(label44);
            Controls.Add(CmItem);
            Controls.Add(CmEditar);
            Controls.Add(CmFecharNota);
            Controls.Add(BtSair);
            Controls.Add(CmDados);
            Controls.Add(TbCliente);
            Controls.Add(label11);
            Controls.Add(label15);
            Controls.Add(CbVendedores);
            Controls.Add(CmFecharCupom);
            Controls.Add(CmFecharPedido);
            Controls.Add(BtLimpar);
            Controls.Add(CmTab);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Name = "FmExpresso";
            ShowIcon = false; 
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Expresso          [FmExpresso]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            CmTab.ResumeLayout(false);
            TabAbaItens.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridItens).EndInit();
            TabAbaCliente.ResumeLayout(false);
            TabAbaCliente.PerformLayout();
            TabAbaExtratos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridFinanceiro).EndInit();
            TabAbaFaturamento.ResumeLayout(false);
            TabAbaPedidos.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridPedidos).EndInit();
            TabAbaProduto.ResumeLayout(false);
            TabAbaProduto.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridUltimasVendas).EndInit();
            TabAbaEntrega.ResumeLayout(false);
            TabAbaEntrega.PerformLayout();
            TabAbaEstoque.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridSimilares).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridEstoqueCCusto).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridEstoqueFilial).EndInit();
            TabAbaGerente.ResumeLayout(false);
            TabAbaGerente.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridTabelasPrecos).EndInit();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            TabAbaKit.ResumeLayout(false);
            TabAbaKit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TbValorKit).EndInit();
            ((System.ComponentModel.ISupportInitialize)GrKit).EndInit();
            TabAbaMemoria.ResumeLayout(false);
            TabAbaMemoria.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TbTotal).EndInit();
            ((System.ComponentModel.ISupportInitialize)ImProdutoMenor).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
