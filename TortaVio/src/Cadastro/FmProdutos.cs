/*
 * Declares the product registration form: the controls for its tabs (main data, secondary units,
 * initial values, images, price simulation, stock statement, tax rates, stock, similar items) and
 * the state fields they work with. Every constructor calls InitializeComponent first. Then one
 * constructor keeps a trimmed product code, another copies values from a received product into the
 * controls, and the parameterless one does nothing more. Lists for secondary units, images and
 * price tables start empty, and the image-edit fields start at a neutral position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {
        /// <summary>
        /// Control fields run from here down to BtBuscarQualidade. Every constructor calls
        /// InitializeComponent before its own body, and the Produto constructor writes straight
        /// into CmNome, CmGTIN and others, so that call must stay first.
        /// </summary>
        private Label label1;
        private TextBox CmCodigo;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private TabControl TabTab;
        private TabPage TabAbaCadastro;
        private TextBox CmFornecedor;
        private TextBox CmNomeExtra;
        private TextBox CmNome;
        private TextBox cmQPorEmbalagem;
        private TextBox CmPrecoVenda1;
        private Label label24;
        private Label label20;
        private Label label15;
        private ComboBox CmNatureza;
        private Label label14;
        private ComboBox CmStatus;
        private Label label5;
        private Label label4;
        private ComboBox CbUnidade;
        private Label label3;
        private Label label2;
        private Label CmFornecedorNome;
        private Label label26;
        private ComboBox CmCategoria;
        private TextBox CmPrecoVenda3;
        private Label label41;
        private TextBox CmPrecoVenda2;
        private Label label40;
        private ComboBox CmTipo;
        private Label label37;
        private TextBox CmTexto;
        private Label label50;
        private TextBox CmPrecoVenda4;
        private Label label53;
        private TabPage TabAbaSecundarios;
        private Label label7;
        private TextBox CmGTIN;
        private Label label17;
        private TextBox CmDiasValidade;
        private Label label16;
        private TextBox CmPrazoEntrega;
        private Label label13;
        private TextBox CmFracao;
        private Label label12;
        private TextBox TbVolume;
        private Label label11;
        private TextBox cmPesoBruto;
        private Label label10;
        private TextBox cmPeso;
        private Label label9;
        private DataGridView GridCodigos;
        private DataGridView CmMix;
        private ComboBox CmMarca;
        private ComboBox CmFuncoes;
        private Label label6;
        private GroupBox cmControles;
        private CheckBox cmEstocavel;
        private CheckBox cmSerie;
        private CheckBox cmPecas;
        private CheckBox cmLote;
        private ComboBox CmOrigemFiscal;
        private Label label22;
        private ComboBox CmIsencaoST;
        private TextBox TbOrgaoFiscalizador;
        private Label label27;
        private Label label31;
        private TextBox CmNatRecPISCOFINS;
        private Label label44;
        private TextBox CmCodFiscalServico;
        private Label label43;
        private TextBox CmCest;
        private Label label8;
        private TextBox CmNCM;
        private Label label28;
        private TextBox CmCodExcecaoIPI;
        private Label label39;
        private Button CmPesquisaProdutoGtin;
        private TabPage TabAbaMemoria;
        private Label label54;
        /// <summary>
        /// Controls with the Inicial suffix pair by name with controls on the main and secondary
        /// tabs, such as CmOrigemFiscal and CmNCM. Keep each pair in step when a field is added or
        /// renamed.
        /// </summary>
        private ComboBox CmOrigemFiscalInicial;
        private Label label18;
        private ComboBox CmIsencaoSTInicial;
        private TextBox CmOrgaoFiscalizadorInicial;
        private Label label19;
        private Label label21;
        private TextBox CmNatRecPISCOFINSInicial;
        private Label label23;
        private TextBox CmCodFiscalServicoInicial;
        private Label label25;
        private TextBox CmCodEnquadramentoIPIInicial;
        private Label label32;
        private TextBox CmCestInicial;
        private Label label33;
        private TextBox CmNCMInicial;
        private Label label34;
        private TextBox CmCodExcecaoIPIInicial;
        private Label label42;
        private ComboBox CmCodTributacaoInicial;
        private Label label45;
        private ComboBox CmMarcaInicial;
        private Label label46;
        private ComboBox CmTipoInicial;
        private ComboBox CmGruposPrecoInicial;
        private Label label47;
        private Label label48;
        private ComboBox CmCategoriaInicial;
        private TextBox CmFornecedorInicial;
        private Label label49;
        private Label label51;
        private ComboBox CmNaturezaInicial;
        private Label label52;
        private ComboBox CmUnidadeInicial;
        private TextBox CmProfundidadeSecundario;
        private TextBox CmNomeSecundario;
        private TextBox CmLarguraSecundario;
        private Button CmExcluirSecundario;
        private TextBox CmProporcaoSecundario;
        private Label label55;
        private TextBox CmCodigoSecundario;
        private Button CmEditarSecundario;
        private Label label59;
        private Label label58;
        private ComboBox CmUnidadeSecundario;
        private Label label57;
        private ComboBox CmTipoSecundario;
        private Label label56;
        private Label label64;
        private Label label63;
        private Label label62;
        private TextBox CmAlturaSecundario;
        private CheckBox CmVaiParaPDV;
        private CheckBox CmVaiParaEComm;
        private CheckBox CmVaiParaMobile;
        private TabPage TabAbaImagens;
        private PictureBox CmImagem;
        private ComboBox CmCodTributacao;
        private Label label66;
        private TabPage TabAbaSimulacao;
        private GroupBox groupBox3;
        private GroupBox groupBox1;
        private TextBox CmMargem4;
        private TextBox CmMargem3;
        private TextBox CmMargem2;
        private TextBox CmMargem1;
        private Label label68;
        private Label label69;
        private Label label70;
        private Label label74;
        private GroupBox groupBox4;
        private TextBox CmDespesa9;
        private TextBox CmDespesa9Texto;
        private TextBox CmDespesa8;
        private TextBox CmDespesa8Texto;
        private TextBox CmDespesa7;
        private TextBox CmDespesa7Texto;
        private TextBox CmDespesa6;
        private TextBox CmDespesa6Texto;
        private TextBox CmDespesa5;
        private TextBox CmDespesa4;
        private TextBox CmDespesa3;
        private TextBox CmDespesa2;
        private Label label73;
        private TextBox CmDespesa1;
        private TextBox CmDespesa5Texto;
        private TextBox CmDespesa4Texto;
        private TextBox CmDespesa3Texto;
        private TextBox CmDespesa1Texto;
        private TextBox CmDespesa2Texto;
        private TextBox CmDiasValidadeInicial;
        private Label label83;
        private TextBox CmPrazoEntregaInicial;
        private Label label88;
        private TextBox CmFracaoInicial;
        /// <summary>
        /// Unlike its neighbours CmFracaoInicial and CmDiasValidadeInicial, this member is a Label,
        /// not a TextBox, so code that treats the Inicial fields as editable text boxes must not
        /// include it.
        /// </summary>
        private Label CmCasasDecimaisInicial;
        private TextBox CmFiliaisRestritasLista;
        private Label label90;
        private TabPage TabAbaCodigos;
        private Label label67;
        private DateTimePicker CmAteExtrato;
        private TextBox CmFilialLista;
        private Label label36;
        private CheckBox CmInterna;
        private Button CmBuscarExtrato;
        private Label label84;
        private DateTimePicker CmDesdeExtrato;
        private CheckBox CmEntrada;
        private CheckBox CmSaida;
        private TabPage TabAbaAliquotas;
        private ListView CmAliquotas;
        private Button CmExcluirImagem;
        private Button CmEditarImagem;
        private Label label60;
        private ComboBox CmTipoImagem;
        private TextBox CmNomeImagem;
        private Label label38;
        private TextBox CmIdImagem;
        private DataGridView CmImagens;
        private ComboBox CmGruposPreco;
        private Label label29;
        private Label LbProximoMaior;
        private Label CmNCMAliquota;
        private Label label30;
        private TabPage TabAbaEstoque;
        private DataGridView CmEstoqueLotes;
        private DataGridView CmEstoqueCCustos;
        private Label label35;
        private TabPage TabAbaSimilares;
        private TextBox CmCSTPISCOFINSEntrada;
        private Label label61;
        private TextBox CmCSTPISCOFINSSaida;
        private Label label65;
        private ComboBox CmCodTributacaoPDV;
        private Label label91;
        private ComboBox CmCodTributacaoPDVInicial;
        private Label label92;
        private TextBox CmCSTSaidaInicial;
        private Label label93;
        private TextBox CmCSTEntradaInicial;
        private Label label94;
        /// <summary>
        /// The secondary-unit weight and volume boxes use the extended TextBoxExt type, while the
        /// main-tab weight fields (cmPeso, cmPesoBruto, TbVolume) are plain TextBoxes.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSecundarioPesoBruto;
        private Label label95;
        private Label label97;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSecundarioVolume;
        private Label label96;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSecundarioPesoLiquido;
        private Button BtSimular;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmDespesaTotal;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmPreco4Simulado;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmPreco3Simulado;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmPreco2Simulado;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmPreco1Simulado;
        private GroupBox groupBox6;
        private TextBox CmMargemX;
        private TextBox CmPrecoX;
        private Label label75;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbCustoBase;
        private TextBox CmPMZ;
        private Label label86;
        private TextBox textBox1;
        private Label label77;
        private Label label76;
        private Label label72;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSimulacaoCustoMedio;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSimulacaoUltimoCusto;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSimulacaoUltPrecoCompra;
        private Button BtAnalisePreco;
        private Button BtIdeiaSimulacao;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSimulacaoFilial;
        private Label label71;
        private Label label78;
        private Button BtGravarMemoria;
        /// <summary>
        /// The statement and similar-item grids are SfDataGrid controls, whereas GridCodigos,
        /// CmMix, CmImagens and the stock grids are standard DataGridViews, so code that fills them
        /// goes through different APIs.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridExtrato;
        private TextBox CmResumoEntradaSaida;
        private TextBox TbABC;
        private Label label81;
        private Label LbProximoUltimo;
        private Button CmSair;
        private Button CmExcluir;
        private Button CmGravar;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridSimilares;
        private Button BtSimilares;
        private Button BtTabelasPrecos;
        private TextBox TbSugestaoMarkup;
        private TextBox CmMarkup;
        private Label label79;
        private TextBox CmMargem;
        private Label label87;
        private TextBox TbSugestaoMargem;
        private Label LbMetodo;
        private Label label85;
        private Label label89;
        private Label label82;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridTabelasPrecos;
        private Button BtBuscarQualidade;

        /// <summary>
        /// A single DataSet is created with the form and kept for its whole lifetime, so any tables
        /// loaded into it stay until the form is discarded.
        /// </summary>
        DataSet ds = new DataSet();
        /// <summary>
        /// The permission object is built when the form is built, so it exists even before the form
        /// loads.
        /// </summary>
        Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();

        /// <summary>
        /// Holds the product code passed to the string constructor. The other two constructors
        /// leave it empty.
        /// </summary>
        private string _codigoProduto = "";

        /// <summary>
        /// Public and created empty, so outside code can read this list or add to it without a null
        /// check right after construction.
        /// </summary>
        public List<Modelo.Cadastro.ProdutoSecundario> secundarios = new List<Modelo.Cadastro.ProdutoSecundario>();

        /// <summary>
        /// Public list of product images. It is separate from listaImagensProduto below, and
        /// nothing in these declarations links the two.
        /// </summary>
        public List<Modelo.Cadastro.ProdutoImagem> imagens = new List<Modelo.Cadastro.ProdutoImagem>();

        /// <summary>
        /// Starts as a fresh, empty product. The constructor that takes a Produto does not store
        /// its argument here; it copies values into the controls instead.
        /// </summary>
        Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();

        /// <summary>
        /// Container field that starts as null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds only the controls. _codigoProduto stays empty and the controls keep whatever
        /// InitializeComponent sets.
        /// </summary>
        public FmProdutos()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Trims the given code, and a null argument becomes an empty string through the
        /// null-conditional and coalescing operators. For example, "  0042 " is stored as "0042",
        /// and null is stored as "".
        /// </summary>
        public FmProdutos(string codigoProduto)
        {
            InitializeComponent();
            _codigoProduto = codigoProduto?.Trim() ?? "";
        }

        /// <summary>
        /// Prefills the form from an existing product, copying name, extra name, GTIN, unit, first
        /// sale price and NCM code into their controls. Reading recebido.NCM.Codigo needs both
        /// recebido and its NCM to be non-null, or a NullReferenceException is thrown here. Other
        /// fields of the argument are not copied.
        /// </summary>
        public FmProdutos(Modelo.Cadastro.Produto recebido)
        {
            InitializeComponent();
            CmNome.Text = recebido.Nome;
            CmNomeExtra.Text = recebido.NomeExtra;
            CmGTIN.Text = recebido.GTIN;
            CbUnidade.Text = recebido.Unidade;
            // PrecoVenda1 is turned into text with the default ToString, so the number is
            // formatted for the current culture.
            CmPrecoVenda1.Text = recebido.PrecoVenda1.ToString();
            CmNCM.Text = recebido.NCM.Codigo;

            // CmPrecoX starts as the text "0" only in this constructor. The other two constructors
            // leave it as set by InitializeComponent.
            CmPrecoX.Text = 0.ToString();
        }

        /// <summary>
        /// A second image list, created empty and private, kept apart from the public imagens list
        /// above.
        /// </summary>
        List<Modelo.Cadastro.ProdutoImagem> listaImagensProduto = new List<Modelo.Cadastro.ProdutoImagem>();

        /// <summary>
        /// Tracks the image being edited and its position. The index starts at 0, which is also the
        /// position of the first item in a list, so the index alone does not show whether an edit
        /// is under way.
        /// </summary>
        Modelo.Cadastro.ProdutoImagem produtoImagemEditando = new Modelo.Cadastro.ProdutoImagem();
        int indiceProdutoImagemEditando = 0;

        /// <summary>
        /// Starts false for each new form.
        /// </summary>
        bool editouImagem = false;

        /// <summary>
        /// Decimal totals that start at zero for each form instance. Nothing resets them here, so
        /// code that adds to them is responsible for clearing them before a new total.
        /// </summary>
        decimal totalEntrada = 0;
        decimal totalSaida = 0;

        /// <summary>
        /// Starts as an empty string for each new form.
        /// </summary>
        private string proximo = "";

        /// <summary>
        /// Declared as IList but created as an empty List, so it accepts any IList implementation
        /// later while starting out empty rather than null.
        /// </summary>
        IList<Modelo.Cadastro.TabelaPreco> precos = new List<Modelo.Cadastro.TabelaPreco>();
    }
}
