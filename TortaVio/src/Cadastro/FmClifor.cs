/*
 * Drives an editing form for a CliFor record: the constructor chosen sets either a trimmed code
 * (`codigoRecebido`) or a record to prefill (`recebido` with `cadastroAuto`), and `fm_Load` later
 * reads that state. `fm_Load` fills the lookup combos and computes the suggested next codes. It
 * then applies the user's permissions, possibly closing the form, and restores the user's
 * remembered combo choices. When a record was received it prefills the main tab and, last of all,
 * builds the image and main content. The shared `permissao` object is filled during load and read
 * by the button-state helpers afterwards.
 */
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using System;
using System.Windows.Forms;
using TortaVio._Util;
using  Modelo.Cadastro;
using  SfDataGrid =    Syncfusion.WinForms.DataGrid.SfDataGrid;
using  GridSummaryRow =  Syncfusion.WinForms.DataGrid.GridSummaryRow;
using  GridSummaryColumn=  Syncfusion.WinForms.DataGrid.GridSummaryColumn;
using  GridColumn=   Syncfusion.WinForms.DataGrid.GridColumn;
using  Color  =  System.Drawing.Color;
using  DateTimePattern=    Syncfusion.WinForms.Input.Enums.DateTimePattern;
using  ScrollBars=   System.Windows.Forms.ScrollBars;
using  Font =   System.Drawing.Font;
using  Image =   System.Drawing.Image;
using  RightToLeft=   System.Windows.Forms.RightToLeft;
using  TabPage=  System.Windows.Forms.TabPage;



namespace TortaVio.Cadastro;

public partial class FmClifor : Form
{
    /// <summary>
    /// A single instance is passed to both `GetPermissao` calls in `fm_Load`: first for the credit
    /// functionality, then for this form's `Name`. The credit flag must be read between the two
    /// calls.
    /// </summary>
    readonly Permissao permissao = new();
    private int linhas = 300;
    /// <summary>
    /// Set only by the record constructor, and only when the received name is not blank; it makes
    /// `fm_Load` prefill the main tab from `recebido` and assign a new code.
    /// </summary>
    private bool cadastroAuto = false;
    private  bool inclusao = false;
    /// <summary>
    /// Starts as an empty record and is replaced only by the record constructor. `fm_Load` writes
    /// the newly computed code into its `Codigo`.
    /// </summary>
    private readonly  CliFor recebido = new();
    private CliFor clifor = new();
    /// <summary>
    /// Holds the code from the string constructor, trimmed; `fm_Load` copies it into `TbId` after
    /// the combos are bound. A null argument stays null because of the `?.` operator.
    /// </summary>
    private  string codigoRecebido ="";
    /// <summary>
    /// The "C" value is only an initial default; `fm_Load` overwrites it with
    /// `CliforSecundarioTipoDAL.GetDefault()` before anything else uses it.
    /// </summary>
    private string tipoEnderecoIniciante = "C";

    /// <summary>
    /// Trimmed, `Util.Aproximar`-processed first entry returned by `CliforDAL.GetProximo`, also
    /// shown in `LbProximoMaior`.
    /// </summary>
    private string proximo = "";
    /// <summary>
    /// Becomes true in `fm_Load` when the credit functionality grants any of include, alter, delete
    /// or edit as "S", or when `Comum.UsuarioLiberacao` is "T".
    /// </summary>
    private bool permissaoCredito = false;
    private bool ignora = false;

    private System.ComponentModel.IContainer components = null;

    private Label label1;
    private TextBox TbId;
    private ToolTip cmTip;
    private ErrorProvider CmErro;
    private TabControl tabControl1;
    private TabPage TabAbaPrincipal;
    private TextBox cmFiliacao;
    private TextBox TbCEP;
    private Label label13;
    private Label label12;
    private TextBox cmEnderecoComplemento;
    private TextBox TbTelefonePrincipal;
    private TextBox CmCentralizadora;
    private TextBox TbCodMunicipio;
    private TextBox TbBairro;
    private TextBox CmEndereco;
    private TextBox cmInscEst;
    private TextBox CmNomeReduzido;
    private TextBox TbNome;
    private TextBox CmCNPJ;
    private TextBox TbEnderecoNumero;
    private TextBox cmRenda;
    private Label label24;
    private Label label23;
    private Label label21;
    private Label label20;
    private Label label18;
    private Label label17;
    private Label label16;
    private Label label14;
    private ComboBox CmStatus;
    private Label label10;
    private Label label9;
    private Label label6;
    private Label label5;
    private Label label3;
    private Label label2;
    private Label label32;
    private ComboBox CmCategoriaCredito;
    private Label label31;
    private ComboBox CmPerfil;
    private Label label29;
    private DateTimePicker CmDataInclusao;
    private Label label28;
    private DateTimePicker cmDataNascimento;
    private Label label27;
    private ComboBox CmEssencia;
    private Label label26;
    private ComboBox CmTipoContribuinte;
    private TextBox CmEMail;
    private Label label25;
    private TextBox cmHorarioEntrega;
    private TextBox cmDistrito;
    private Label label48;
    private TextBox cmReferencia;
    private Label label47;
    private TextBox cmEMailFinanceiro;
    private Label label46;
    private TextBox cmEMailNFe;
    private Label label45;
    private Label label44;
    private DateTimePicker cmHabilitacaoData;
    private TextBox cmQualidade;
    private Label label41;
    private TextBox cmCompras;
    private Label label40;
    private ComboBox CmGrupoPrecos;
    private Label label38;
    private ComboBox CmGrupoImposto;
    private Label label36;
    private ComboBox CmTerritorio;
    private ComboBox CmCarteira;
    private ComboBox CmVendedor;
    private Label label39;
    private Label label37;
    private Label label35;
    private TextBox cmFicha;
    private Label label51;
    private TextBox cmTexto;
    private Label label50;
    private TextBox cmContato;
    private Label label11;
    private TextBox CmAtrasoMedio;
    private Label label54;
    private TextBox cmMorAtraso;
    private Label label53;
    private ComboBox CmEstado;
    private Label label33;
    private DateTimePicker cmUltimaCompra;
    private TabPage TabAbaEnderecos;
    private TabPage TabAbaAnotacoes;
    private TabPage TabAbaPedidos;
    private Button CmPesquisarPedido;
    private CheckBox CmPedidosFechados;
    private CheckBox CmPedidosAbertos;
    private CheckBox CmPedidosComItens;
    private TextBox CmPercRedBasePCC;
    private Label label72;
    private TextBox CmPercRedBaseCSLL;
    private Label label70;
    private TextBox CmPercRedBaseCOFINS;
    private Label label68;
    private TextBox CmPercRedBasePIS;
    private Label label66;
    private TextBox CmPercRedBaseISS;
    private Label label64;
    private TextBox CmDescIncondicional;
    private Label label62;
    private TabPage TabAbaContatos;
    private ComboBox cmFuncoes;
    private TextBox CmLinhasPedidos;
    private Label label34;
    private TextBox CmEMailSecundario;
    private Label label90;
    private TextBox CmContatoSecundario;
    private Label label89;
    private TextBox CmTelefoneSecundario;
    private Label label88;
    private TextBox CmHorarioEntregaSecundario;
    private Label label86;
    private TextBox CmPontoReferenciaSecundario;
    private Label label85;
    private ComboBox CmEstadoSecundario;
    private TextBox TbCEPEndereco;
    private Label label78;
    private Label label79;
    private TextBox CmComplementoSecundario;
    private TextBox CmMunicipioSecundario;
    private TextBox CmMunicipioNomeSecundario;
    private TextBox CmBairroSecundario;
    private TextBox CmEnderecoSecundario;
    private TextBox CmNumeroSecundario;
    private Label label80;
    private Label label81;
    private Label label82;
    private Label label83;
    private Label label84;
    private TextBox CmNomeSecundario;
    private TextBox CmCNPJSecundario;
    private Label label75;
    private Label label76;
    private ComboBox CbClasseEndereco;
    private Label label77;
    private TextBox TbIdEndereco;
    private Label label58;
    private Button TbExcluirEndereco;
    private Button BtEditarEndereco;
    private ComboBox CmPais;
    private Label label96;
    private TextBox CmVendedorLista;
    private Label label99;
    private Label label98;
    private TextBox CmInscricaoMunicipal;
    private Label label49;
    private TabPage TabAbaFinanceiro;
    private Label CmSaldoTexto;
    private Label label92;
    private Label label93;
    private Label label94;
    private Label label95;
    private Label label52;
    private TextBox CmLinhasFicha;
    private Label label73;
    private Label label71;
    private Label label69;
    private Label label67;
    private Label label65;
    private Label label63;
    private Label label61;
    private Label label59;
    private Label label57;
    private Label label56;
    private CheckBox cmAberto;
    private CheckBox cmLiquidado;
    private Button BtPesquisarFichaFinanceira;
    private TabPage TabAbaCompras;
    private TextBox CmLinhasExtrato;
    private Label label60;
    private CheckBox CmComItens;
    private Button CmPesquisarExtrato;
    private Label LbMunicipio;
    private ListView CmSecundarios;
    private Label CmUltimaEdicao;
    private CheckBox CmDeducaoPISCOFINS;
    private CheckBox CmDeducaoISS;
    private Label LbProximoMaior;
    private Label label4;
    private TextBox CmContatoTexto;
    private Button CmExcluirContato;
    private Button CmEditarContato;
    private TextBox CmContatoEMail;
    private Label label19;
    private TextBox CmContatoTelefone;
    private Label label22;
    private Label label30;
    private ComboBox CmContatoTipo;
    private TextBox CmContatoNome;
    private Label label55;
    private TextBox CmContatoId;
    private Label label91;
    private TextBox TbContatoCargo;
    private Label label100;
    private ListView CmContatosLista;
    private Label label101;
    private TextBox CmTextoAnotacao;
    private Button CmExcluirAnotacao;
    private Button CmEditarAnotacao;
    private TextBox CmIdAnotacao;
    private Label label102;
    private Label label103;
    private DateTimePicker CmDataAnotacao;
    private ListView CmAnotacoes;
    private TabPage CmAbaImagens;
    private Label label87;
    private Button CmExcluirImagem;
    private Button CmEditarImagem;
    private TextBox CmNomeImagem;
    private Label label105;
    private TextBox CmIdImagem;
    private DataGridView CmImagens;
    private PictureBox CmImagem;
    private SfDataGrid GrFinanceiro;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbCentralizadoraNome;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbNumCompras;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbAtrasoMedioFinanceiro;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMorAtrasoFinanceiro;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbReceberAberto;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbReceberAtraso;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPagarAberto;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPagarAtraso;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbLimiteDisponivel;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbRendaFinanceira;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbRecebido;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbRemetido;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSaldo;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbVrAplicado;
    private Syncfusion.Windows.Forms.Tools.TextBoxExt TbSaldoAAplicar;
    private Button CmPesquisarCnpj;
    private SfDataGrid GridExtrato;
    private SfDataGrid GridPedidos;
    private TabControl tabControl2;
    private TabPage AbaLancamentos;
    private SfDataGrid GridAdiantamentos;
    private TabPage AbaPedidos;
    private SfDataGrid GridPedidosAdiantamentos;
    private Label LbProximoUltimo;
    private Label label8;
    private TextBox TbTelefoneOutros;
    private Label label7;
    private Label label15;
    private TextBox TbTelefoneWhatsApp;
    private Button BtSair;
    private Button BtExcluir;
    private Button BtGravar;

    /// <summary>
    /// Opens the form with no received code or record, so `fm_Load` leaves `TbId` with an empty
    /// code and skips the prefill.
    /// </summary>
    public FmClifor()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Opens the form for a given code. Trailing and leading spaces are dropped, so " 123 " is
    /// shown in `TbId` as "123".
    /// </summary>
    public FmClifor(string codigo)
    {
        InitializeComponent();
        codigoRecebido = codigo?.Trim();
    }

    /// <summary>
    /// `Recebido` and its `Nome` must be non-null, since `Trim` is called on the name. A blank
    /// name, such as "   ", leaves `cadastroAuto` false and `recebido` empty, so the form then
    /// behaves like the parameterless constructor.
    /// </summary>
    public FmClifor( CliFor Recebido)
    {
        if (Recebido.Nome.Trim() != "")
        {
            cadastroAuto = true;
            recebido = Recebido;
        }
        InitializeComponent();
    }


    /// <summary>
    /// Order matters here: the combos must be bound before `SelectedValue` is set from defaults,
    /// memory or the received record. Permissions are checked before any remembered values are
    /// applied. The prefill runs after the remembered values, so it wins for the fields both set.
    /// </summary>
    private void fm_Load(object sender, EventArgs e)
    {
        // Entries sit at fixed indexes 0 to 7. Index 0 is a placeholder caption that is selected
        // initially, so no real function starts out chosen.
        cmFuncoes.Items.Insert(0, "+ Funções");
        cmFuncoes.Items.Insert(1, "Perfis de Clifor");
        cmFuncoes.Items.Insert(2, "Tipos de Contatos");
        cmFuncoes.Items.Insert(3, "Avaliações");
        cmFuncoes.Items.Insert(4, "Consulta Cadastro");
        cmFuncoes.Items.Insert(5, "Imagens");
        cmFuncoes.Items.Insert(6, "Tipos de Secundário");
        cmFuncoes.Items.Insert(7, "Crédito");
        cmFuncoes.SelectedItem = "+ Funções";

        tipoEnderecoIniciante =  CliforSecundarioTipoDAL.GetDefault();

        // The ficha, pedidos and extrato searches all start with a limit of 300 rows, shown as
        // text the user can change.
        CmLinhasFicha.Text = 300.ToString();
        CmLinhasPedidos.Text = 300.ToString();
        CmLinhasExtrato.Text = 300.ToString();

        // This runs before `TbId` receives `codigoRecebido` further down, so the lookup uses
        // whatever `TbId` holds at that moment. Element 0 is trimmed without a null check, while
        // element 1 is defaulted to "" first. For example, a null second entry makes the label
        // read "Próximo Último: " followed by the `Aproximar` result of "".
        var prox = CliforDAL.GetProximo(TbId.Text);
        proximo = Util.Aproximar(prox[0].Trim()).Trim();
        LbProximoMaior.Text = "Próximo Maior:  " + proximo;
        prox[1] ??= "";
        LbProximoUltimo.Text = "Próximo Último: " + Util.Aproximar(prox[1].Trim()).Trim();

        // The list items expose `C1` as the stored value and `C2` as the visible text. The same
        // pattern is used for the status, essence and contributor-type combos.
        CbClasseEndereco.DataSource =  Endereco.Tipos;
        CbClasseEndereco.ValueMember = "C1";
        CbClasseEndereco.DisplayMember = "C2";

        CmStatus.DataSource =  CliFor.Statuss;
        CmStatus.ValueMember = "C1";
        CmStatus.DisplayMember = "C2";
        CmEssencia.DataSource =  CliFor.Essencias;
        CmEssencia.ValueMember = "C1";
        CmEssencia.DisplayMember = "C2";
        CmTipoContribuinte.DataSource =  CliFor.TiposContribuintes;
        CmTipoContribuinte.ValueMember = "C1";
        CmTipoContribuinte.DisplayMember = "C2";

        // Each lookup returns a set of tables. Only `Tables[0]` is bound, with `Codigo` as the
        // value and `Nome` as the text, and the container is disposed once the binding is set.
        var territorios = TerritorioDAL.GetCombo();
        CmTerritorio.DataSource = territorios.Tables[0];
        CmTerritorio.DisplayMember = "Nome";
        CmTerritorio.ValueMember = "Codigo";
        territorios.Dispose();

        var estados = EstadoDAL.GetCombo();
        CmEstado.DataSource = estados.Tables[0];
        CmEstado.DisplayMember = "Nome";
        CmEstado.ValueMember = "Codigo";
        estados.Dispose();

        var paiss = PaisDAL.GetCombo();
        CmPais.DataSource = paiss.Tables[0];
        CmPais.DisplayMember = "Nome";
        CmPais.ValueMember = "Codigo";
        paiss.Dispose();

        // A second, separate query feeds the secondary-address state combo. On one form, two
        // combos bound to the same table would share a currency position and move together. This
        // combo also displays `Codigo` rather than `Nome`.
        var estadoSecundarios = EstadoDAL.GetCombo();
        CmEstadoSecundario.DataSource = estadoSecundarios.Tables[0];
        CmEstadoSecundario.DisplayMember = "Codigo";
        CmEstadoSecundario.ValueMember = "Codigo";
        estadoSecundarios.Dispose();

        var grupoImposto = GrupoImpostoDAL.GetCombo();
        CmGrupoImposto.DataSource = grupoImposto.Tables[0];
        CmGrupoImposto.DisplayMember = "Nome";
        CmGrupoImposto.ValueMember = "Codigo";
        grupoImposto.Dispose();

        // Unlike the other lookups, the result is bound directly rather than through `Tables[0]`,
        // and it is not disposed.
        CmGrupoPrecos.DataSource =  GrupoPrecoDAL.GetCombo();
        CmGrupoPrecos.DisplayMember = "Nome";
        CmGrupoPrecos.ValueMember = "Codigo";

        var catCreditos = CatCreditoDAL.GetCombo();
        CmCategoriaCredito.DataSource = catCreditos.Tables[0];
        CmCategoriaCredito.DisplayMember = "Nome";
        CmCategoriaCredito.ValueMember = "Codigo";
        catCreditos.Dispose();

        var vendedors = VendedorDAL.GetCombo();
        CmVendedor.DataSource = vendedors.Tables[0];
        CmVendedor.DisplayMember = "Nome";
        CmVendedor.ValueMember = "Codigo";
        vendedors.Dispose();

        var carteiras = CarteiraDAL.GetCombo();
        CmCarteira.DataSource = carteiras.Tables[0];
        CmCarteira.DisplayMember = "Nome";
        CmCarteira.ValueMember = "Codigo";
        carteiras.Dispose();

        var perfils = CliforPerfilDAL.GetCombo();
        CmPerfil.DataSource = perfils.Tables[0];
        CmPerfil.DisplayMember = "Nome";
        CmPerfil.ValueMember = "Codigo";
        perfils.Dispose();

        var contatoTipos = CliforContatoTipoDAL.GetCombo();
        CmContatoTipo.DataSource = contatoTipos.Tables[0];
        CmContatoTipo.DisplayMember = "Nome";
        CmContatoTipo.ValueMember = "Codigo";
        contatoTipos.Dispose();

        // The received code is shown only now, after the next-code labels were computed; a null
        // code from the string constructor ends up here as well.
        TbId.Text = codigoRecebido;
        // Numeric fields start at zero so that a new record shows valid numbers before any data is
        // loaded. The remembered values below do not touch these fields.
        cmRenda.Text = 0.ToString();
        cmCompras.Text = 0.ToString();
        cmQualidade.Text = 0.ToString();
        CmAtrasoMedio.Text = 0.ToString();
        cmMorAtraso.Text = 0.ToString();
        CmDescIncondicional.Text = 0.ToString();
        CmDescIncondicional.Text = 0.ToString();
        CmPercRedBaseISS.Text = 0.ToString();
        CmPercRedBasePIS.Text = 0.ToString();
        CmPercRedBaseCOFINS.Text = 0.ToString();
        CmPercRedBaseCSLL.Text = 0.ToString();
        CmPercRedBasePCC.Text = 0.ToString();

        // "BRASIL" must match a `Codigo` value in the country table for the selection to take
        // effect.
        CmPais.SelectedValue = "BRASIL";
        // The credit flag is computed from the first permission lookup, before `permissao` is
        // reused for the form's own permissions. The release flag "T" grants credit access
        // regardless of those permissions.
        permissaoCredito = false;
        MenuItemDAL.GetPermissao("FmCliforCredito", permissao);
        if (permissao.Incluir == "S" || permissao.Alterar == "S" || permissao.Excluir == "S" ||
            permissao.Editar == "S")
        {
            permissaoCredito = true;
        }

        if (Comum.UsuarioLiberacao == "T")
        {
            permissaoCredito = true;
        }

        // When the form's own permissions are blocked, the form closes at once. Memory, prefill,
        // images and grid styling are then all skipped.
        MenuItemDAL.GetPermissao(Name, permissao);
        if (PermissaoDAL.Bloqueado(permissao))
        {
            Close();
            return;
        }

        // The remembered values are keyed by this form's `Name` and the current user, and are
        // returned in `memoria.Memorias` as key (`C1`) and value (`C2`) pairs.
        var memoria = new Memoria();
        memoria.Funcionalidade = Name;
        memoria.CodUsuario = Comum.CodUsuario;
        var json = MemoriaDAL.Ler(memoria);

        // Each pair sets at most one control, and pairs with unknown keys are ignored. If a key
        // repeats, the later pair overwrites the earlier one. Both "Tipo" and "Perfil" target
        // `CmPerfil`, so whichever of them comes last decides the profile.
        foreach (var reg in memoria.Memorias)
        {
            if (reg.C1 == "TipoContribuinte")
            {
                CmTipoContribuinte.SelectedValue = reg.C2;
            }

            if (reg.C1 == "CategoriaCredito")
            {
                CmCategoriaCredito.SelectedValue = reg.C2;
            }

            if (reg.C1 == "Vendedor")
            {
                CmVendedor.SelectedValue = reg.C2;
            }

            if (reg.C1 == "Carteira")
            {
                CmCarteira.SelectedValue = reg.C2;
            }

            if (reg.C1 == "Territorio")
            {
                CmTerritorio.SelectedValue = reg.C2;
            }

            if (reg.C1 == "GrupoImpostos")
            {
                CmGrupoImposto.SelectedValue = reg.C2;
            }

            if (reg.C1 == "GrupoPrecos")
            {
                CmGrupoPrecos.SelectedValue = reg.C2;
            }

            if (reg.C1 == "CodigoMunicipio")
            {
                TbCodMunicipio.Text = reg.C2;
            }

            if (reg.C1 == "Estado")
            {
                CmEstado.SelectedValue = reg.C2;
            }

            if (reg.C1 == "Tipo")
            {
                CmPerfil.SelectedValue = reg.C2;
            }

            if (reg.C1 == "Perfil")
            {
                CmPerfil.SelectedValue = reg.C2;
            }
        }

        // A new code is computed from `TbId`, which is still "" here because the record
        // constructor leaves `codigoRecebido` empty. That code is written to `TbId`, to
        // `recebido.Codigo` and to `CmCentralizadora`, so the record centralizes on itself.
        if (cadastroAuto)
        {
            // The address object collects street, district, city, state and country through
            // chained assignments, so each value reaches both the screen control and the object
            // passed to `GravaCep`.
            var endereco = new CEP();
            var prox1 = CliforDAL.GetProximo(TbId.Text);
            TbId.Text = Util.Aproximar(prox1[0]);
            recebido.Codigo = TbId.Text;
            CmCentralizadora.Text = recebido.Codigo;
            TbNome.Text = recebido.Nome;
            CmNomeReduzido.Text = recebido.NomeReduzido;
            CmCNPJ.Text = recebido.CNPJ;
            cmInscEst.Text = recebido.InscricaoEstadual;
            // The contributor type and the state given here override any remembered values applied
            // above, because they are set later.
            CmTipoContribuinte.SelectedValue = recebido.TipoContribuinte;
            CmEndereco.Text = endereco.Logradouro = recebido.Secundario.Logradouro;
            TbEnderecoNumero.Text = recebido.Secundario.Numero.ToString();
            cmEnderecoComplemento.Text = recebido.Secundario.Complemento;
            TbBairro.Text = endereco.Bairro = recebido.Secundario.Bairro;
            TbCodMunicipio.Text = recebido.Secundario.CodigoMunicipio;
            LbMunicipio.Text = endereco.Cidade = recebido.Secundario.Cidade;
            CmEstado.SelectedValue = endereco.Estado = recebido.Secundario.Estado;
            // The country is forced to "BRASIL" whatever the received record holds. `CEP` and the
            // phone values are read from `recebido.Secundario` without null checks, so that record
            // must be complete.
            CmPais.SelectedValue = endereco.Pais = "BRASIL";
            TbCEP.Text = recebido.Secundario.CEP.Trim();
            TbTelefonePrincipal.Text = recebido.Secundario.TelefonePrincipal.ToString();
            TbTelefoneWhatsApp.Text = recebido.Secundario.TelefoneWhatsApp.ToString();
            TbTelefoneOutros.Text = recebido.Secundario.TelefoneOutros.ToString();
            CmEssencia.SelectedValue = recebido.Essencia;

            // Focus goes to the name field before the address is saved through `GravaCep`. The
            // address passed there carries only street, district, city, state and country, not the
            // postal code.
            TbNome.Focus();
            GravaCep(endereco);
        }

        // Both calls run in every mode once the form is not blocked, so they see either the
        // received code, the prefilled record or empty fields.
        MontagemImagens();
        Montagem();

        // The same alternating row colours are applied to all five data grids once, after their
        // content has been built.
        UtilTortaVio.AlternaCorLinhasGrid(GrFinanceiro);
        UtilTortaVio.AlternaCorLinhasGrid(GridAdiantamentos);
        UtilTortaVio.AlternaCorLinhasGrid(GridPedidosAdiantamentos);
        UtilTortaVio.AlternaCorLinhasGrid(GridExtrato);
        UtilTortaVio.AlternaCorLinhasGrid(GridPedidos);
    }

    /// <summary>
    /// Saving is enabled by the alter permission ("S"), not by an include flag, and deleting by the
    /// delete permission. It sets exactly the same state as `DefineBotoesEditar`.
    /// </summary>
    private void DefineBotoesIncluir()
    {
        BtGravar.Enabled = permissao.Alterar == "S";
        BtExcluir.Enabled = permissao.Excluir == "S";
    }

    /// <summary>
    /// Uses the same rule as `DefineBotoesIncluir`, reading `permissao` as last filled in
    /// `fm_Load`, which is the form's own permission and not the credit one.
    /// </summary>
    private void DefineBotoesEditar()
    {
        BtGravar.Enabled = permissao.Alterar == "S";
        BtExcluir.Enabled = permissao.Excluir == "S";
    }
}
