/*
 * Maintains tax rules (RegraImposto) in a tabbed WinForms screen. On load it checks the user's
 * permissions, puts "*" in the list and simulation filter boxes, defines the grid columns and
 * binds the stored rules and tax formulas to Syncfusion grids. Leaving the code box looks the rule
 * up through RegraImpostoDAL.Ler, which returns an empty string on success and fills the object it
 * is given; Exibir copies a found rule into the form and MostrarImposto fills in its tax details.
 * F1 in the code, text and tax boxes opens a modal search form that hands its pick back through
 * the shared static Comum.PesquisaColuna1. Saving checks every field with the DAL's Consistir
 * methods, then updates or inserts depending on whether the code already exists, and both save and
 * delete reload the rule grid afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace TortaVio.Configuracao
{    public partial class FmRegrasImpostos : Form
    {
        /// <summary>
        /// These control fields have no initializers, so each one is null until InitializeComponent
        /// runs in the constructor.
        /// </summary>
        private Label label1;
        private TextBox CmCodigo;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private TextBox CmNome;
        private Label label2;
        private TabControl CmTab;
        private TabPage CmAbaListaRegras;
        private TabPage CmAbaListaFormulas;
        private TabPage CmAbaSimulacao;
        private TabPage CmAbaRegra;
        private Label LbTipoImposto;
        private TextBox TbImposto;
        private Label label71;
        private GroupBox groupBox2;
        private Button CmFormulas;
        private Label CmAliquotaFCP;
        private Button CmExcluir;
        private Label CmDestacaNF;
        private Button CmGravar;
        private Label CmAliquotaSimples;
        private Label CmCodEnquadramentoIPI;
        private Label CmDebCred;
        private Label CmSomaISS;
        private Label CmSomaST;
        private Label CmSomaICMS;
        private Label label60;
        private Label label61;
        private Label label62;
        private Label label68;
        private Label CmPercRedBase;
        private Label label63;
        private Label label65;
        private Label label67;
        private Label label70;
        private Label CmPercAproveitamento;
        private Label CmDifal;
        private Label CmDesoneracao;
        private Label CmAliquotaDifal;
        private Label CmSomaIPI;
        private Label CmSomaReducao;
        private Label label19;
        private Label label20;
        private Label label32;
        private Label label31;
        private Label label37;
        private Label label54;
        private Label label57;
        private Label CmAliquota;
        private Label label55;
        private Label label56;
        private Label label59;
        private Label CmSomaNota;
        private Label CmMVA;
        private Label CmModalidade;
        private Label label69;
        private GroupBox groupBox1;
        /// <summary>
        /// The *Lista boxes hold the rule's filter lists: fm_Load sets each one to "*", Exibir
        /// replaces them with the stored lists, and BtGravar_Click copies them back, trimmed, into
        /// the RegraImposto it saves.
        /// </summary>
        private TextBox CmFatoLista;
        private Label label7;
        private TextBox CmCodTributacaoLista;
        private TextBox CmProdutoLista;
        private TextBox CmGrupoImpostoLista;
        private TextBox CmPerfilAgenteLista;
        private TextBox CmTipoContribuinteLista;
        private TextBox CmOperacaoLista;
        private TextBox CmNaturezaLista;
        private TextBox CmFilialLista;
        private Label label39;
        private Label label35;
        private Label label26;
        private Label label16;
        private Label label18;
        private Label label22;
        private TextBox CmAgenteLista;
        private Label label24;
        private Label label11;
        private Label label5;
        private Button CmSair;
        /// <summary>
        /// CmListaRegras and CmListaRegrasSimuladas get the same columns from Montagem;
        /// CmListaFormulas gets the tax-formula columns.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmListaRegras;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmListaFormulas;
        private TextBox CmCodTexto;
        private Label label10;
        private TextBox CmOrdem;
        private Label label3;
        private Label CmCST;
        private Label label14;
        private TextBox CmId;
        private Label label4;
        private TextBox CmItem;
        private Label label6;
        /// <summary>
        /// These simulation inputs are set to "*" in fm_Load; no other method in this form reads or
        /// writes them.
        /// </summary>
        private TextBox CmEstadoDestinoSim;
        private TextBox CmFatoSim;
        private Label label12;
        private TextBox CmEstadoOrigemSim;
        private TextBox CmDestinacaoSim;
        private TextBox CmOrigemFiscalSim;
        private TextBox CmNCMSim;
        private TextBox CmCESTSim;
        private TextBox CmCFOPSim;
        private TextBox CmCodTributacaoSim;
        private TextBox CmProdutoSim;
        private TextBox CmGrupoImpostoAgenteSim;
        private TextBox CmPerfilAgenteSim;
        private TextBox CmTipoContribuinteSim;
        private TextBox CmOperacaoSim;
        private TextBox CmNaturezaSim;
        private TextBox CmFilialSim;
        private Label label15;
        private Label label17;
        private Label label21;
        private Label label23;
        private Label label25;
        private Label label27;
        private Label label28;
        private Label label29;
        private Label label30;
        private Label label33;
        private Label label36;
        private Label label38;
        private TextBox CmAgenteSim;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label44;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmListaRegrasSimuladas;
        private Button CmSimulacao;
        private TextBox TbCategoriaLista;
        private Label label8;
        private TextBox TbDentroForaLista;
        private Label label46;
        private TextBox CmCSTPISCOFINSLista;
        private Label label9;
        private TextBox CmEstadoDestinoLista;
        private TextBox CmEstadoOrigemLista;
        private TextBox CmDestinacaoLista;
        private TextBox CmOrigemFiscalLista;
        private TextBox CmNCMLista;
        private TextBox CmCESTLista;
        private TextBox CmCFOPLista;
        private Label label13;
        private Label label34;
        private Label label43;
        private Label label45;
        private Label label47;
        private Label label49;
        private Label label53;
        private TextBox TbCCTLista;
        private Label label48;

        /// <summary>
        /// These lists back the rule and formula grids. A reload replaces the list object and
        /// assigns the new one to the grid's DataSource instead of editing the old list in place.
        /// </summary>
        List<Modelo.Configuracao.Imposto> listaImpostos = new List<Modelo.Configuracao.Imposto>();
        List<Modelo.Configuracao.RegraImposto> listaRegras = new List<Modelo.Configuracao.RegraImposto>();

        /// <summary>
        /// GetPermissao fills this object in fm_Load. Its Alterar, Excluir and Incluir flags equal
        /// "S" when the user may do that action, and CmId_Leave reads them to enable the buttons.
        /// </summary>
        Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
        Modelo.Cadastro.MV nota = new Modelo.Cadastro.MV();

        private IContainer components = null;
        
        public FmRegrasImpostos()
        {
            // This call must come first, because every control field above is null until it runs.
            InitializeComponent();
        }        

        /// <summary>
        /// Permissions are checked before anything else, so a blocked user never causes any DAL
        /// table read. After that, each filter box gets its default, the column layouts are built,
        /// and the rule and formula tables are loaded and bound.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            // Consultar permissões do usuário
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);
            // A blocked user gets the form closed right away, before any control is filled or any
            // table is loaded.
            if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
            {
                Close();
                return;
            }

            // Each filter list starts as "*". A rule typed from scratch therefore saves "*" for
            // every list the user leaves untouched, because BtGravar_Click copies these boxes as
            // they stand.
            CmFatoLista.Text = "*";
            CmFilialLista.Text = "*";
            CmDestinacaoLista.Text = "*";
            CmAgenteLista.Text = "*";
            CmPerfilAgenteLista.Text = "*";
            CmOperacaoLista.Text = "*";
            CmTipoContribuinteLista.Text = "*";
            CmNaturezaLista.Text = "*";
            CmGrupoImpostoLista.Text = "*";
            CmCFOPLista.Text = "*";
            CmNCMLista.Text = "*";
            CmCESTLista.Text = "*";
            CmEstadoOrigemLista.Text = "*";
            CmEstadoDestinoLista.Text = "*";
            CmProdutoLista.Text = "*";
            CmCodTributacaoLista.Text = "*";
            CmOrigemFiscalLista.Text = "*";
            CmCSTPISCOFINSLista.Text = "*";
            TbDentroForaLista.Text = "*";
            TbCategoriaLista.Text = "*";
            TbCCTLista.Text = "*";
            CmId.Text = (0).ToString();
            CmItem.Text = (0).ToString();

            CmFatoSim.Text = "*";
            CmFilialSim.Text = "*";
            CmDestinacaoSim.Text = "*";
            CmAgenteSim.Text = "*";
            CmPerfilAgenteSim.Text = "*";
            CmOperacaoSim.Text = "*";
            CmTipoContribuinteSim.Text = "*";
            CmNaturezaSim.Text = "*";
            CmGrupoImpostoAgenteSim.Text = "*";
            CmCFOPSim.Text = "*";
            CmNCMSim.Text = "*";
            CmCESTSim.Text = "*";
            CmEstadoOrigemSim.Text = "*";
            CmEstadoDestinoSim.Text = "*";
            CmProdutoSim.Text = "*";
            CmCodTributacaoSim.Text = "*";
            CmOrigemFiscalSim.Text = "*";

            // Montagem must run before the DataSource assignments below. With AutoGenerateColumns
            // off, the grids show only the columns it adds.
            Montagem();
            listaRegras = Persistencia.Configuracao.RegraImpostoDAL.GetTable();
            CmListaRegras.DataSource = listaRegras;
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(CmListaRegras);
            // The simulated-rules grid gets its alternating row colours here, even though fm_Load
            // binds no data to it.
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(CmListaRegrasSimuladas);

            listaImpostos = Persistencia.Configuracao.ImpostoDAL.GetTable();
            CmListaFormulas.DataSource = listaImpostos;
            TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(CmListaFormulas);
            // MostragemImposto runs last, after both grids are bound.
            MostragemImposto();
        }

        /// <summary>
        /// This handler reads CmCodigo, despite carrying CmId's name, and enables the buttons
        /// according to the lookup result. Example: with Alterar "S" and Excluir "N", an existing
        /// code enables Gravar only. A code that is not found enables Gravar only when Incluir is
        /// "S", even if ConsistirCodigo flagged it, and Excluir stays off because there is nothing
        /// to delete.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            // The old error mark is cleared so that the icon reflects only this lookup.
            CmErro.SetError(CmCodigo,"");
            Modelo.Configuracao.RegraImposto regra = new Modelo.Configuracao.RegraImposto();
            regra.Codigo = CmCodigo.Text.Trim();
            string retorno = Persistencia.Configuracao.RegraImpostoDAL.Ler(regra);
            // An empty result means the code exists and regra now holds the stored values, which
            // Exibir then displays.
            if (retorno == "")
            {
                // Both buttons are switched off first, so that each permission flag alone decides
                // whether its button comes back on.
                CmGravar.Enabled = false;
                CmExcluir.Enabled = false;
                if (permissao.Alterar == "S") CmGravar.Enabled = true;
                if (permissao.Excluir == "S") CmExcluir.Enabled = true;
                Exibir(regra);
            }
            else
            {
                // When the code is not found, ConsistirCodigo returns a message for an unusable
                // code. The error icon only marks the box; it does not stop Gravar from being
                // enabled below.
                if (Persistencia.Configuracao.RegraImpostoDAL.ConsistirCodigo(CmCodigo.Text) != "")
                {
                    CmErro.SetError(CmCodigo, "Código Inválido.");
                }
                CmGravar.Enabled = false;
                CmExcluir.Enabled = false;
                if (permissao.Incluir == "S") CmGravar.Enabled = true;
            }
        }

        /// <summary>
        /// Copies a loaded rule into the editing controls, then its tax settings into the labels.
        /// regra.Imposto must not be null, since it is dereferenced. Every list field is trimmed
        /// before display except FatoLista, which is shown exactly as stored.
        /// </summary>
        private void Exibir(Modelo.Configuracao.RegraImposto regra)
        {            
            CmNome.Text = regra.Nome;
            CmOrdem.Text = regra.Ordem.ToString();
            CmCodTexto.Text = regra.CodTexto;

            TbImposto.Text = regra.Imposto.Codigo;
            // This TipoImposto is shown first. MostrarImposto then overwrites it with the value
            // from a fresh ImpostoDAL read whenever that read succeeds.
            LbTipoImposto.Text = regra.Imposto.TipoImposto;

            CmFatoLista.Text = regra.FatoLista;
            CmFilialLista.Text = regra.FilialLista.Trim();
            CmDestinacaoLista.Text = regra.DestinacaoLista.Trim();
            CmAgenteLista.Text = regra.AgenteLista.Trim();
            CmPerfilAgenteLista.Text = regra.PerfilAgenteLista.Trim();
            CmOperacaoLista.Text = regra.OperacaoLista.Trim();
            CmTipoContribuinteLista.Text = regra.TipoContribuinteLista.Trim();
            CmNaturezaLista.Text = regra.NaturezaLista.Trim();
            CmGrupoImpostoLista.Text = regra.GrupoImpostoLista.Trim();
            CmCFOPLista.Text = regra.CFOPLista.Trim();
            CmNCMLista.Text = regra.NCMLista.Trim();
            CmCESTLista.Text = regra.CestLista.Trim();
            CmEstadoOrigemLista.Text = regra.EstadoOrigemLista.Trim();
            CmEstadoDestinoLista.Text = regra.EstadoDestinoLista.Trim();
            CmProdutoLista.Text = regra.ProdutoLista.Trim();
            CmCodTributacaoLista.Text = regra.CodTributacaoLista.Trim();
            CmOrigemFiscalLista.Text = regra.OrigemFiscalLista.Trim();
            CmCSTPISCOFINSLista.Text = regra.CSTPISCOFINSLista.Trim();
            TbDentroForaLista.Text = regra.FlagDentroForaLista.Trim();
            TbCategoriaLista.Text = regra.CategoriaLista.Trim();
            TbCCTLista.Text = regra.CCTLista.Trim();

            MostrarImposto(regra.Imposto);
        }
    
        /// <summary>
        /// F1 opens the rule search dialog modally. The static Comum.PesquisaColuna1 is cleared on
        /// every key press first, so a value left by an earlier search is not copied in if the user
        /// closes the dialog without picking anything. Comparing KeyCode.ToString() with "F1"
        /// matches only Keys.F1; any other key passes through untouched.
        /// </summary>
        private void CmCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";

            string tecla = (e.KeyCode.ToString()).Trim();
            if (tecla == "F1")
            {
                FmRegrasImpostosPesq pesqSair = new FmRegrasImpostosPesq();
                pesqSair.ShowDialog();
                // Assigning Text raises no Leave event, so the lookup in CmId_Leave does not run
                // as part of this assignment.
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "") CmCodigo.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                return;
            }
        }

        /// <summary>
        /// This follows the same pattern as the other Leave validators: clear the mark, then set it
        /// when the Consistir method returns a non-empty message. Nothing here stops the user from
        /// leaving the box.
        /// </summary>
        private void CmNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNome, "");

            if (Persistencia.Configuracao.RegraImpostoDAL.ConsistirNome(CmNome.Text) != "")
            {
                CmErro.SetError(CmNome, "Nome Inválido.");
            }
        }

        /// <summary>
        /// BtGravar_Click depends on ConsistirOrdem accepting this text before it calls int.Parse
        /// on the same box.
        /// </summary>
        private void CmOrdem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOrdem, "");

            if (Persistencia.Configuracao.RegraImpostoDAL.ConsistirOrdem(CmOrdem.Text) != "")
            {
                CmErro.SetError(CmOrdem, "Ordem Inválida.");
            }
        }

        /// <summary>
        /// This is the same F1 search flow as the code box, here through FmTextosPesq, and the pick
        /// fills CmCodTexto.
        /// </summary>
        private void CmCodTexto_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";

            string tecla = (e.KeyCode.ToString()).Trim();
            if (tecla.Equals("F1"))
            {
                TortaVio.Pesquisa.FmTextosPesq pesqVendedor = new TortaVio.Pesquisa.FmTextosPesq();
                pesqVendedor.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "") CmCodTexto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                return;
            }
        }

        /// <summary>
        /// An invalid text code only marks the box; BtGravar_Click runs ConsistirCodTexto again and
        /// refuses to save.
        /// </summary>
        private void CmCodTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodTexto, "");

            if (Persistencia.Configuracao.RegraImpostoDAL.ConsistirCodTexto(CmCodTexto.Text) != "")
            {
                CmErro.SetError(CmCodTexto, "Código de texto inválido.");
            }
        }
       
        /// <summary>
        /// This is the same F1 search flow, through FmImpostosPesq, and the picked code lands in
        /// TbImposto.
        /// </summary>
        private void CmImposto_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";

            string tecla = (e.KeyCode.ToString()).Trim();
            if (tecla.Equals("F1"))
            {
                FmImpostosPesq pesqVendedor = new FmImpostosPesq();
                pesqVendedor.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "") TbImposto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                return;
            }
        }

        /// <summary>
        /// For a valid tax code, this builds an Imposto holding only that code and lets
        /// MostrarImposto read the rest and fill the labels. For an invalid code, the labels keep
        /// whatever they showed before.
        /// </summary>
        private void CmImposto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbImposto, "");

            if (Persistencia.Configuracao.RegraImpostoDAL.ConsistirImposto(TbImposto.Text) != "")
            {
                CmErro.SetError(TbImposto, "Código de imposto inválido.");
                return;
            }
            else
            {
                Modelo.Configuracao.Imposto imposto = new Modelo.Configuracao.Imposto();
                imposto.Codigo = TbImposto.Text;
                MostrarImposto(imposto);
            }
         }      

        /// <summary>
        /// Saves the rule shown on the form: an update when Ler finds the code, an insert
        /// otherwise. The handler does not check permissao itself; it depends on CmGravar.Enabled,
        /// which is set in CmId_Leave. Any exception inside the try, including one from a DAL call,
        /// ends in the "Falha" message box, and the grid is then not reloaded.
        /// </summary>
        private void BtGravar_Click(object sender, EventArgs e)
        {
            try
            {
                string consistencia = "";
                
                Modelo.Configuracao.RegraImposto regra = new Modelo.Configuracao.RegraImposto();
                regra.Codigo = CmCodigo.Text;
                // Ler decides the mode. For an existing code it also loads the stored rule into
                // this same object, so any property not assigned below, such as the vigência dates
                // shown in the grid, keeps whatever Ler put there when the object goes to Alterar.
                consistencia = Persistencia.Configuracao.RegraImpostoDAL.Ler(regra);
                bool alterando = false;
                if (consistencia == "") alterando = true;
                
                // consistencia is reset, then each validator's message is appended, so the user
                // sees every failure in one box. For example, a bad name plus a bad order show
                // both messages together. The string stays "" only when all five checks return "".
                consistencia = "";
                consistencia += Persistencia.Configuracao.RegraImpostoDAL.ConsistirCodigo(CmCodigo.Text); 
                consistencia += Persistencia.Configuracao.RegraImpostoDAL.ConsistirNome(CmNome.Text); 
                consistencia += Persistencia.Configuracao.RegraImpostoDAL.ConsistirOrdem(CmOrdem.Text);
                consistencia += Persistencia.Configuracao.RegraImpostoDAL.ConsistirCodTexto(CmCodTexto.Text);

                // The tax code is checked after Trim, and it is stored trimmed and upper-cased
                // below.
                consistencia += Persistencia.Configuracao.RegraImpostoDAL.ConsistirImposto(TbImposto.Text.Trim());

                if (consistencia != "")
                {
                    MessageBox.Show("Consistência " + Environment.NewLine + consistencia, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                // Every text value is trimmed before it is assigned, so leading or trailing spaces
                // typed in any box never reach the DAL.
                regra.Codigo = CmCodigo.Text.Trim();
                regra.Nome = CmNome.Text.Trim();
                // int.Parse relies on ConsistirOrdem having accepted the text. Any value it still
                // cannot parse throws, and the catch below handles it.
                regra.Ordem = int.Parse(CmOrdem.Text);
                regra.CodTexto = CmCodTexto.Text.Trim();

                regra.Imposto.Codigo = TbImposto.Text.ToUpper().Trim();

                regra.FatoLista = CmFatoLista.Text.Trim();
                regra.FilialLista = CmFilialLista.Text.Trim();
                regra.DestinacaoLista = CmDestinacaoLista.Text.Trim();
                regra.AgenteLista = CmAgenteLista.Text.Trim();
                regra.PerfilAgenteLista = CmPerfilAgenteLista.Text.Trim();
                regra.OperacaoLista = CmOperacaoLista.Text.Trim();
                regra.TipoContribuinteLista = CmTipoContribuinteLista.Text.Trim();
                regra.NaturezaLista = CmNaturezaLista.Text.Trim();
                regra.GrupoImpostoLista = CmGrupoImpostoLista.Text.Trim();
                regra.OrigemFiscalLista = CmOrigemFiscalLista.Text.Trim();
                regra.CFOPLista = CmCFOPLista.Text.Trim();
                regra.NCMLista = CmNCMLista.Text.Trim();
                regra.CestLista = CmCESTLista.Text.Trim();
                regra.EstadoOrigemLista = CmEstadoOrigemLista.Text.Trim();
                regra.EstadoDestinoLista = CmEstadoDestinoLista.Text.Trim();
                regra.ProdutoLista = CmProdutoLista.Text.Trim();
                regra.CodTributacaoLista = CmCodTributacaoLista.Text.Trim();
                regra.CSTPISCOFINSLista = CmCSTPISCOFINSLista.Text.Trim();
                regra.FlagDentroForaLista = TbDentroForaLista.Text.Trim();
                regra.CategoriaLista = TbCategoriaLista.Text.Trim();
                regra.CCTLista = TbCCTLista.Text.Trim();

                // Alterar and Incluir both return "" on success; any other text is shown after the
                // form name as the error detail.
                if (alterando)
                {
                    consistencia = Persistencia.Configuracao.RegraImpostoDAL.Alterar(regra);
                    if (consistencia == "")
                    {
                        MessageBox.Show("Alterado", "Confirmação", MessageBoxButtons.OK,MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na alteração.\n" + consistencia,  "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    consistencia = Persistencia.Configuracao.RegraImpostoDAL.Incluir(regra);
                    if (consistencia == "")
                    {
                        MessageBox.Show("Incluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na inclusão.\n" + consistencia,"Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                // The grid is reloaded after both success and failure, and the bound list is
                // replaced with a fresh one.
                listaRegras = Persistencia.Configuracao.RegraImpostoDAL.GetTable();
                CmListaRegras.DataSource = listaRegras;
                CmSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na gravação.\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the rule whose code is typed in CmCodigo. It first re-reads the rule to confirm
        /// it exists, then asks for confirmation. Like saving, it relies on the button's Enabled
        /// state for permission, and any exception goes to the "Falha" message box.
        /// </summary>
        private void BtExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                Modelo.Configuracao.RegraImposto regra = new Modelo.Configuracao.RegraImposto();
                regra.Codigo = CmCodigo.Text;
                string consistencia = Persistencia.Configuracao.RegraImpostoDAL.Ler(regra);
                // A non-empty Ler result means there is no such rule, so the method stops before
                // asking for confirmation.
                if (consistencia != "")
                {
                    MessageBox.Show("Não existe a regra.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }
                DialogResult msgResult = MessageBox.Show("Foi solicitada uma exclusão. Confirma?", "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (msgResult == DialogResult.Yes)
                {
                    consistencia = Persistencia.Configuracao.RegraImpostoDAL.Excluir(regra);
                    if (consistencia.Equals(""))
                    {
                        MessageBox.Show("Excluído", "Confirmação", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(this.Name + " - Erro na exclusão.\n" + consistencia, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
                // This runs whether the user answered Yes or No, so a declined delete still
                // refreshes the grid.
                listaRegras = Persistencia.Configuracao.RegraImpostoDAL.GetTable();
                CmListaRegras.DataSource = listaRegras;
                CmSair.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na exclusão.\n" + ex.Message + Environment.NewLine, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Reads the tax by the code already set on imposto. When Ler returns "", its settings are
        /// copied into the display labels; when the read fails, every label keeps its previous
        /// text. Numbers use the default ToString, except PercAgregado, which uses N4 and so always
        /// shows four decimals, for example 40 as 40.0000 under en-US.
        /// </summary>
        private void MostrarImposto(Modelo.Configuracao.Imposto imposto)
        {
            string consistencia = Persistencia.Configuracao.ImpostoDAL.Ler(imposto);
            if (consistencia == "")
            {
                LbTipoImposto.Text = imposto.TipoImposto;
                CmAliquota.Text = imposto.Aliquota.ToString().Trim();
                CmMVA.Text = imposto.PercAgregado.ToString("N4").Trim();
                CmModalidade.Text = imposto.ModalidadeBCNome.Trim();
                CmSomaNota.Text = imposto.FlagSomaNotaNome.Trim();
                CmSomaReducao.Text = imposto.FlagSomaRedNome.Trim();
                CmSomaICMS.Text = imposto.FlagSomaICMSNome.Trim();
                CmSomaIPI.Text = imposto.FlagSomaIPINome.Trim();
                CmSomaISS.Text = imposto.FlagSomaISSNome.Trim();
                CmSomaST.Text = imposto.FlagSomaICMRNome.Trim();
                CmPercRedBase.Text = imposto.PercRedBase.ToString().Trim();
                CmPercAproveitamento.Text = imposto.PercAproveitamento.ToString().Trim();
                CmDebCred.Text = imposto.FlagCredDebNome.Trim();
                CmDestacaNF.Text = imposto.DestacaNFNome.ToString().Trim();
                CmCodEnquadramentoIPI.Text = imposto.CodEnquadramentoIPI.Trim();
                CmDesoneracao.Text = imposto.MotivoDesoneraICMS.Trim();
                CmDifal.Text = imposto.FlagDifal.Trim();
                CmCodEnquadramentoIPI.Text = imposto.CodEnquadramentoIPI.Trim();
                CmCST.Text = imposto.CodCST.Trim();
                // These three rate labels are blanked on every successful read; this method
                // assigns them no value from imposto.
                CmAliquotaDifal.Text = "";
                CmAliquotaFCP.Text = "";
                CmAliquotaSimples.Text = "";
            }
        }               
        /// <summary>
        /// Opens the tax-formula form modally and disposes it afterwards, because a form shown with
        /// ShowDialog is not disposed when it closes. MostragemImposto is called only after the
        /// dialog has returned.
        /// </summary>
        private void CmFormulas_Click(object sender, EventArgs e)
        {
            FmImpostos tela = new FmImpostos();
            tela.ShowDialog();
            tela.Dispose();
            MostragemImposto();
            CmSair.Focus();
        }

        private void CmLista_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Defines the columns of the rule and formula grids once; MappingName follows the bound
        /// RegraImposto and Imposto properties.
        /// </summary>
        private void Montagem()
        {
            // The rule grid and the simulated-rule grid share one column layout. Every call adds
            // the columns again, so a second call would give each grid a duplicate set.
            foreach (Syncfusion.WinForms.DataGrid.SfDataGrid grid in new[] { CmListaRegras, CmListaRegrasSimuladas })
            {
                grid.AutoGenerateColumns = false;
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Codigo", HeaderText = "Código", Width = 80, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Ordem", HeaderText = "Ordem", Width = 60, AllowEditing = false, Format = "N0" });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 250, AllowEditing = false });
                // A dotted MappingName reads a nested property, here the Codigo of the rule's
                // Imposto.
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Imposto.Codigo", HeaderText = "Imposto", Width = 80, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataVigenciaInicial", HeaderText = "Vigência Inicial", Width = 100, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridDateTimeColumn() { MappingName = "DataVigenciaFinal", HeaderText = "Vigência Final", Width = 100, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "FatoLista", HeaderText = "Fatos", Width = 80, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "CFOPLista", HeaderText = "CFOPs", Width = 100, AllowEditing = false });
                grid.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "NCMLista", HeaderText = "NCMs", Width = 100, AllowEditing = false });
            }
            // Turning off auto-generation keeps the bound Imposto properties that have no column
            // here out of view.
            CmListaFormulas.AutoGenerateColumns = false;
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Codigo", HeaderText = "Código", Width = 80, AllowEditing = false });
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "Descricao", HeaderText = "Descrição", Width = 250, AllowEditing = false });
            // The N2 format shows two decimals, so an Aliquota of 18 appears as 18.00 with the
            // current culture's separator.
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "Aliquota", HeaderText = "Alíquota", Width = 80, AllowEditing = false, Format = "N2" });
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PercRedBase", HeaderText = "% Reduz", Width = 80, AllowEditing = false, Format = "N2" });
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridNumericColumn() { MappingName = "PercAgregado", HeaderText = "% MVA", Width = 80, AllowEditing = false, Format = "N2" });
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "TipoImposto", HeaderText = "Tipo", Width = 60, AllowEditing = false });
            CmListaFormulas.Columns.Add(new Syncfusion.WinForms.DataGrid.GridTextColumn() { MappingName = "DestacaNFNome", HeaderText = "Destaca NF", Width = 80, AllowEditing = false });
        }

    }
}
