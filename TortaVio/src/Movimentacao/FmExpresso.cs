/*
 * Declares the fields of a partial Windows Forms form that mixes standard controls with Syncfusion
 * data grids, a date editor and extended text boxes spread over several tab pages. Next to the
 * controls it keeps working state: strings, a decimal and a flag with fixed starting values, an
 * empty table, and one invoice object and one order object. The constructor does nothing but run
 * InitializeComponent. The state fields are therefore usable as soon as the form object exists,
 * while each control field stays null until that call has built it.
 */
using Persistencia;
using Relatorio;
using Servico.Fiscal;
using Syncfusion.WinForms.DataGrid.Styles;
using Modelo.Cadastro;
using System.Data;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        /// <summary>
        /// The permissions object is created with the form, so it exists before any permissions
        /// have been loaded into it.
        /// </summary>
        private Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
        private ToolTip CmTip;
        /// <summary>
        /// These text fields start with set values instead of null, so string comparisons and
        /// concatenations on them are safe before any user input.
        /// </summary>
        private string gerente = "";
        /// <summary>
        /// Starts at zero until a value is assigned.
        /// </summary>
        private decimal variacao = 0;
        /// <summary>
        /// Starts as "S" rather than empty, so any comparison with "S" is true from the start and
        /// stays true until code in the form assigns another value.
        /// </summary>
        private string dentro = "S";
        /// <summary>
        /// Starts false and stays false until code in the form sets it.
        /// </summary>
        private bool similarPesquisado = false;
        /// <summary>
        /// Starts empty, so a check for an empty string treats it as unset until code in the form
        /// assigns a value.
        /// </summary>
        private string vendedorFixo = "";
        /// <summary>
        /// Starts empty, so the first comparison with a real code differs unless that code is also
        /// empty. For example, "" against "123" is unequal.
        /// </summary>
        private string cliforAnterior = "";
        /// <summary>
        /// Starts as "P" rather than empty, so a comparison with "P" holds from the start until the
        /// form assigns another value.
        /// </summary>
        private string tipoFechamento = "P";
        /// <summary>
        /// Starts empty, not null, so it can be compared, trimmed or concatenated before any
        /// product has been stored in it.
        /// </summary>
        private string salvaProduto = "";
        /// <summary>
        /// The error provider marks one control at a time with a message. Setting an empty message
        /// on a control removes its mark.
        /// </summary>
        private ErrorProvider CmErro;
        private TabControl CmTab;
        private TabPage TabAbaItens;
        private TabPage TabAbaCliente;
        private TabPage TabAbaExtratos;
        private TabPage TabAbaProduto;
        private ListView CmAnotacoes;
        private Button CmFecharCupom;
        private Button CmFecharPedido;
        private Button BtLimpar;
        private TextBox TbCliente;
        private Label label11;
        private Label label15;
        private ComboBox CbVendedores;
        private TextBox CmDados;
        private TabPage TabAbaMemoria;
        private Label label6;
        private ComboBox CmCCustos;
        private Label label16;
        private ComboBox CmOperacao;
        private Label label14;

        private ComboBox CmNatureza;
        private ComboBox CmFilial;
        private Label label8;
        private Button BtSair;
        private TextBox CmClienteCEP;
        private TextBox CmClienteCidade;
        private TextBox CmClienteBairro;
        private TextBox CmClienteNumero;
        private Label label28;
        private TextBox CmClienteEndereço;
        private TextBox CmClienteNome;
        private TextBox CmClienteCodigo;
        private Label label24;
        private TextBox CmProdutoReservado;
        private Label label27;
        private TextBox CmProdutoMarca;
        private Label label26;
        private TextBox CmProdutoNomeExtra;
        private TextBox CmProdutoCodigoFornecedor;
        private Label label23;
        private TextBox CmProdutoLocalizacaoDeposito;
        private Label label19;
        private TextBox CmProdutoLocalizacao;
        private Label label18;
        private TextBox CmProdutoSaldoFilial;
        private Label label17;
        private TextBox CmProdutoSaldoGeral;
        private Label label13;
        private TextBox CmProdutoNome2;
        private TextBox CmProdutoCodigo;
        private Label label7;
        private TextBox CmProdutoTexto;
        private Label label29;
        private TextBox CmProdutoSaldoDisponivel;
        private Label label9;
        private Button CmFecharNota;
        private TextBox CmDebitoAtraso;
        private Label label22;
        private TextBox CmSaldoCredito;
        private Label label21;
        private TextBox CmDebitoAberto;
        private Label label12;
        private TextBox CmLimiteCredito;
        private Label label10;
        private TextBox CmClienteInicialNome;
        private TextBox CmClienteInicial;
        private Label label20;
        private TextBox TbObservacaoItem;
        private Label label31;
        private Label label32;
        private ComboBox CmTipoItem;
        private Label label36;
        private TextBox CmValor;
        private Label label37;
        private TextBox CmProdutoNome;
        private Label label40;
        private TextBox CmDisponibilidade;
        private Label CmUnidade;
        private Button CmExcluir;
        private Label label41;
        private TextBox CmPreco;
        private Label label42;
        private TextBox CmQuantidade;
        private Label label43;
        private TextBox CmProduto;
        private Label label44;
        private TextBox CmItem;
        private Button CmEditar;
        private CheckBox CmEmitirBoleto;
        private CheckBox CmEmitirNota;
        private CheckBox CmEmitirPedido;
        private ComboBox CmCFOPItem;
        private Label label30;
        private Label label33;
        private ComboBox CmSerieNFCe;
        private Label label5;
        private ComboBox CmSerieNFe;
        private Label label34;
        private ComboBox CmTransportadora;
        private Button CmFecharServico;
        private Label label35;
        private ComboBox CmSerieNFSe;
        private ComboBox CbCondicao;
        private Label label45;
        private Label label46;
        private ComboBox CmCondicaoInicial;
        private CheckBox CkTabularPreco;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridItens;
        private CheckBox CkMostrarSimilares;
        private TabPage TabAbaGerente;
        private TextBox TbUltimoPedido;
        private GroupBox groupBox1;
        private Label label3;
        private Button BtGerente;
        private TextBox CmSenha;
        private Label label2;
        private TextBox CmOperador;
        private Label label1;
        private Button BtFecharOrcamento;
        private Button TbGravarMemoria;
        private CheckBox CkFechamento;
        /// <summary>
        /// The table is created empty at construction, so code that reads it before any sale
        /// history is loaded finds zero rows instead of a null reference.
        /// </summary>
        private DataTable UltimasVendas = new DataTable();
        /// <summary>
        /// The document objects are created up front, so the form always holds one instance of each
        /// and never needs a null check before its fields are read or set.
        /// </summary>
        private Modelo.Cadastro.MV nota = new MV();
        /// <summary>
        /// The order starts with Fato set to "SAI" and a new, non-null Itens collection, so items
        /// can be added at once without first creating the list.
        /// </summary>
        private Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido { Fato = "SAI", Itens = new() };
        private TabPage TabAbaEntrega;
        private TextBox TbEntregaHorarioEntrega;
        private Label label25;
        private TextBox TbEntregaPontoReferencia;
        private Label label90;
        private TextBox TbEntregaDistrito;
        private Label label88;
        private ComboBox TbEntregaEstado;
        private Label label79;
        private TextBox TbEntregaComplemento;
        private TextBox TbEntregaCodMunicipio;
        private TextBox TbEntregaCidade;
        private TextBox TbEntregaBairro;
        private TextBox TbEntregaLogradouro;
        private TextBox TbEntregaNumero;
        private Label label80;
        private Label label81;
        private Label label82;
        private Label label83;
        private Label label48;
        private TextBox TbEntregaCEP;
        private Label label78;
        private Button BtEntregaGravar;
        private Button BtUltimasEntregas;
        private TextBox TbTaxaEntrega;
        private Label label49;
        private TextBox TbEntregaContato;
        private Label label51;
        private TextBox TbEntregaTelefone;
        private Label label50;
        private Label LbQualidade;
        private Label label52;
        private ComboBox CbCaixaInicial;
        private Label label53;
        private Syncfusion.WinForms.Input.SfDateTimeEdit DtEntrega;
        private ComboBox CbRota;
        private Label label54;
        private TextBox TbVolumeUnit;
        private Label label55;
        private TextBox TbPesoUnit;
        private Label label56;
        private TextBox TbVolumeTotal;
        private Label label57;
        private TextBox TbPesoTotal;
        private Label label58;
        private TabPage TabAbaFaturamento;
        private ListView CmCompras;
        private TabPage TabAbaPedidos;
        private TextBox TbObservacaoPedido;
        private Label label59;
        private Button BtAnexarImagens;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridPedidos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridFinanceiro;
        /// <summary>
        /// The total is shown in a Syncfusion TextBoxExt rather than the plain TextBox used for
        /// most other values, so code that sets it works against that control's API.
        /// </summary>
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbTotal;
        /// <summary>
        /// These two tab pages are declared nullable, unlike the other tabs, so any code that
        /// touches them must allow for their absence.
        /// </summary>
        private TabPage? TabAbaEstoque;
        /// <summary>
        /// These grids are declared without the nullable mark that the tab page above them carries,
        /// so the form relies on InitializeComponent to create them.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridEstoqueCCusto;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridEstoqueFilial;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridSimilares;
        private TextBox TbPrecoMinimo;
        private Label label60;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridUltimasVendas;
        private TextBox TbPedido;
        private Label label4;
        /// <summary>
        /// Like TabAbaEstoque, this kit tab is nullable, but the grid, total box and buttons that
        /// belong with it below are not.
        /// </summary>
        private TabPage? TabAbaKit;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GrKit;
        private Label label61;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbValorKit;
        private Button BtIncorporar;
        private PictureBox ImProdutoMenor;
        private Button BtPesquisarKits;
        private Label label39;
        private ComboBox CbCaixaPIX;
        private Label label62;
        private ComboBox CbCaixaCartao;
        private Label label38;
        private ComboBox CbFormaEntregaInicial;
        private Label label47;
        private ComboBox CbFormaEntrega;
        private Label label63;
        private ComboBox CbVendedoresInicial;
        private CheckBox CkEditarCfop;
        private Label label64;
        private ComboBox CbCCT;
        private Label LbPontuacao;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridTabelasPrecos;
        private CheckBox CkSomarBackOrder;
        private CheckBox CkSomarOrcamento;
        private CheckBox CkSomarNormal;
        /// <summary>
        /// Starts null and is not assigned anywhere in this file, so any code that disposes the
        /// form's components through it must check for null first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FmExpresso()
        {
            // Every control field above stays null until this call creates it, so no control may
            // be used before it returns.
            InitializeComponent();
        }
    }
}
