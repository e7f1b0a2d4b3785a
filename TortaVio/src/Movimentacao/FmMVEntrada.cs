/*
 * Drives the entry-note screen: the single MV object in the nota field is the shared state, with
 * its fact code set to ENT on load. On load the form checks the user's permission, binds every
 * lookup combo twice (the working tab and the tab of initial values) with the first row as
 * default, then applies the per-user values saved by BtMemoria_Click. Leaving CmId either resets
 * nota for a new note (id 0) or reads a stored note and shows its header, totals and lists. For a
 * new note, leaving CmPedido hands nota to FmMVPedidos, which fills it from an entry order, and
 * the screen then shows what came back. Both F1 searches return their pick through the static
 * Comum.PesquisaColuna1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using Persistencia;
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using Syncfusion.Windows.Forms.Tools;
using TortaVio._Util;
using TortaVio.Pedidos;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.DataGrid.Styles;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.Data.SqlClient;
using NFe.Classes;
using NFe.Classes.Protocolo;

namespace TortaVio.Movimentacao
{
    public partial class FmMVEntrada : System.Windows.Forms.Form
    {
        /// <summary>
        /// The one note instance every handler reads and writes: CmId_Leave fills it through
        /// MVDAL.Ler, CmPedido_Leave lends it to FmMVPedidos to be filled, and the Mostrar* calls
        /// render it, so its contents always reflect the last load or import.
        /// </summary>
        MV nota = new MV();
        private Label label1;
        private TextBox CmNumeracao;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private TabControl tabLancamento;
        private TabPage cmTab;
        private Label label15;
        private ComboBox CmCompradores;
        private Label label14;
        private ComboBox CmNatureza;
        private Label label30;
        private DateTimePicker CmDataEmissao;
        private Label label9;
        private Label label8;
        private TextBox CmAgente;
        private Label label11;
        private Label cmSituacaoNome;
        private Label label10;
        private ComboBox CmTipoNota;
        private ComboBox CmFilial;
        private System.Windows.Forms.ComboBox CmFuncoes;
        private Label label4;
        private System.Windows.Forms.ComboBox CmTipoEmissao;
        private Label label3;
        private DateTimePicker CmDataEntrada;
        private System.Windows.Forms.ComboBox CmSeries;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private ListView LvDeducoes;
        private TabPage tabPage4;
        private ListView cmLotes;
        private ListView cmSeriesProdutos;
        private Label label13;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label23;
        private Label label7;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label27;
        private Label label36;
        private Label label26;
        private Label label34;
        private Label label17;
        private Label label12;
        private TextBox CmPedido;
        private Label label21;
        private TextBox CmId;
        private Label label16;
        private System.Windows.Forms.ComboBox CmOperacao;
        private TextBox CmDados;
        private TabPage tabPage1;
        private System.Windows.Forms.ComboBox CmSeriesInicial;
        private Label label32;
        private Label label40;
        private System.Windows.Forms.ComboBox CmVendedorInicial;
        private TextBox CmClienteInicialNome;
        private TextBox CmClienteInicial;
        private Label label22;
        private System.Windows.Forms.ComboBox CmFilialInicial;
        private Label label24;
        private Label label25;
        private Label label29;
        private System.Windows.Forms.ComboBox CmOperacaoInicial;
        private Label label31;
        private System.Windows.Forms.ComboBox CmNaturezaInicial;
        private Label CmISS;
        private Label CmST;
        private Label CmICMS;
        private Label CmIPI;
        private Label CmVolume;
        private Label CmPesoBruto;
        private Label CmPesoLiquido;
        private Label CmValorNota;
        private Label CmDescontos;
        private Label CmAcrescimos;
        private Label CmImpostoADebito;
        private Label CmServico;
        private Label CmMercadoria;
        private Label label2;
        private Label label5;
        private TextBox CmDiasReserva;
        private Label label46;
        private System.Windows.Forms.ComboBox CmCPGInicial;
        private System.Windows.Forms.Button CmAvancar;
        private Button CmVoltar;
        private ListView LvFinanceiro;
        private Label label6;
        private System.Windows.Forms.TextBox CmCopiada;
        private Panel panel3;
        private CheckBox CkVariacaoCusto;
        private CheckBox CKEmitirNota;
        private Label label28;
        private Button CmIncluirImagens;
        private Button CmImagem;
        private TextBox CmTic;
        private Label label33;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmItensSync;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmImpostosSync;
        private Label label35;
        private DateTimePicker DtCompetencia;
        private Label LbCCusto;
        private TextBox TbCCusto;
        private TextBox TbCCustoInicial;
        private Button BtMemoria;
        private CheckBox CkReajuste;
        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao for this form's Name and then tested with
        /// PermissaoDAL.Bloqueado; a blocked result closes the form during load.
        /// </summary>
        Permissao permissao = new Permissao();
        /// <summary>
        /// Note sequence given to the second constructor; 0 means a new note. It is copied into
        /// CmId on load and again every time CmId gets focus.
        /// </summary>
        private int idInicial = 0;
        private System.ComponentModel.IContainer components = null;

        public FmMVEntrada()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only stores the sequence; in the code shown the note is read from the database when
        /// focus leaves CmId, not here.
        /// </summary>
        public FmMVEntrada(int idMV)
        {
            InitializeComponent();
            idInicial = idMV;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmId.Text = idInicial.ToString();
            CmCopiada.Text = "0";
            nota.Fato = "ENT";
            nota.FatoNome = "Entrada";
            // Anonymous items for the functions combo; the first entry carries the code "." and
            // works as a heading, while every other entry uses its display text as its code.
            var Funcoes = new[]
            {
                new { nome = "+ Funções ",    codigo = "." },
                new { nome = "Listar Notas",  codigo = "Listar Notas" },
                new { nome = "Importar XML",  codigo = "Importar XML" },
                new { nome = "Cancelar",      codigo = "Cancelar" },
                new { nome = "Acertar",       codigo = "Acertar" },
                new { nome = "Emitir Nota",   codigo = "Emitir Nota" },
                new { nome = "Variação de Custo", codigo = "Variação de Custo" },
                new { nome = "Imagens",       codigo = "Imagens" }
            };
            CmFuncoes.DataSource = Funcoes;
            CmFuncoes.DisplayMember = "nome";
            CmFuncoes.ValueMember = "codigo";

            // The permission check runs before any lookup query, so a blocked user triggers no
            // database reads; return stops the rest of the load after Close.
            MenuItemDAL.GetPermissao(Name, permissao);
            if (PermissaoDAL.Bloqueado(permissao))
            {
                this.Close();
                return;
            }

            // Each combo gets its own DataSet from the lookup call and selects row 0 as its
            // default; an empty lookup table makes Rows[0] throw IndexOutOfRangeException and
            // aborts the load.
            DataSet dsFilial = FilialDAL.GetCombo();
            CmFilial.DataSource = dsFilial.Tables[0];
            CmFilial.DisplayMember = "Nome";
            CmFilial.ValueMember = "Codigo";
            CmFilial.SelectedValue = dsFilial.Tables[0].Rows[0]["Codigo"].ToString();
            CmFilial.Text = dsFilial.Tables[0].Rows[0]["Nome"].ToString();
            dsFilial.Dispose();

            // Same filial list for the initial-values tab, loaded separately so the two combos
            // keep independent selections.
            DataSet dsFilialInicial = FilialDAL.GetCombo();
            CmFilialInicial.DataSource = dsFilialInicial.Tables[0];
            CmFilialInicial.DisplayMember = "Nome";
            CmFilialInicial.ValueMember = "Codigo";
            CmFilialInicial.SelectedValue = dsFilialInicial.Tables[0].Rows[0]["Codigo"].ToString();
            CmFilialInicial.Text = dsFilialInicial.Tables[0].Rows[0]["Nome"].ToString();
            dsFilialInicial.Dispose();

            DataSet dsSerieInicial = SerieNotaDAL.GetCombo();
            CmSeriesInicial.DataSource = dsSerieInicial.Tables[0];
            CmSeriesInicial.DisplayMember = "Nome";
            CmSeriesInicial.ValueMember = "Codigo";
            CmSeriesInicial.SelectedValue = dsSerieInicial.Tables[0].Rows[0]["Codigo"].ToString();
            CmSeries.Text = dsSerieInicial.Tables[0].Rows[0]["Nome"].ToString();
            dsSerieInicial.Dispose();

            // Series for the working tab; setting SelectedValue and Text from row 0 leaves the
            // first series chosen until the saved memory replaces it.
            DataSet dsSerie = new DataSet();
            dsSerie = SerieNotaDAL.GetCombo();
            CmSeries.DataSource = dsSerie.Tables[0];
            CmSeries.DisplayMember = "Nome";
            CmSeries.ValueMember = "Codigo";
            CmSeries.SelectedValue = dsSerie.Tables[0].Rows[0]["Codigo"].ToString();
            CmSeries.Text = dsSerie.Tables[0].Rows[0]["Nome"].ToString();
            dsSerie.Dispose();

            DataSet dsVendedores = new DataSet();
            // Only active sellers are listed, for both the buyer combo and its initial-values
            // twin.
            dsVendedores = VendedorDAL.GetComboAtivos();
            CmCompradores.DataSource = dsVendedores.Tables[0];
            CmCompradores.DisplayMember = "Nome";
            CmCompradores.ValueMember = "Codigo";
            CmCompradores.SelectedValue = dsVendedores.Tables[0].Rows[0]["Codigo"].ToString();
            CmCompradores.Text = dsVendedores.Tables[0].Rows[0]["Nome"].ToString();
            dsVendedores.Dispose();

            DataSet dsVendedorInicial = VendedorDAL.GetComboAtivos();
            CmVendedorInicial.DataSource = dsVendedorInicial.Tables[0];
            CmVendedorInicial.DisplayMember = "Nome";
            CmVendedorInicial.ValueMember = "Codigo";
            CmVendedorInicial.SelectedValue = dsVendedorInicial.Tables[0].Rows[0]["Codigo"].ToString();
            CmVendedorInicial.Text = dsVendedorInicial.Tables[0].Rows[0]["Nome"].ToString();
            dsVendedorInicial.Dispose();

            DataSet dsOpe = new DataSet();
            // Operations are filtered by the fact code "ENT", the same code written to nota.Fato
            // at the start of the load.
            dsOpe = OperacaoDAL.GetCombo("ENT");
            CmOperacao.DataSource = dsOpe.Tables[0];
            CmOperacao.DisplayMember = "Nome";
            CmOperacao.ValueMember = "Codigo";
            CmOperacao.SelectedValue = dsOpe.Tables[0].Rows[0]["Codigo"].ToString();
            CmOperacao.Text = dsOpe.Tables[0].Rows[0]["Nome"].ToString();
            dsOpe.Dispose();

            DataSet dsOpeInicial = OperacaoDAL.GetCombo("ENT");
            CmOperacaoInicial.DataSource = dsOpeInicial.Tables[0];
            CmOperacaoInicial.DisplayMember = "Nome";
            CmOperacaoInicial.ValueMember = "Codigo";
            CmOperacaoInicial.SelectedValue = dsOpeInicial.Tables[0].Rows[0]["Codigo"].ToString();
            CmOperacaoInicial.Text = dsOpeInicial.Tables[0].Rows[0]["Nome"].ToString();
            dsOpeInicial.Dispose();

            DataSet dsNatureza = new DataSet();
            dsNatureza = NaturezaDAL.GetCombo();
            CmNatureza.DataSource = dsNatureza.Tables[0];
            CmNatureza.DisplayMember = "Nome";
            CmNatureza.ValueMember = "Codigo";
            CmNatureza.SelectedValue = dsNatureza.Tables[0].Rows[0]["Codigo"].ToString();
            CmNatureza.Text = dsNatureza.Tables[0].Rows[0]["Nome"].ToString();
            dsNatureza.Dispose();

            DataSet dsNaturezaInicial = NaturezaDAL.GetCombo();
            CmNaturezaInicial.DataSource = dsNaturezaInicial.Tables[0];
            CmNaturezaInicial.DisplayMember = "Nome";
            CmNaturezaInicial.ValueMember = "Codigo";
            CmNaturezaInicial.SelectedValue = dsNaturezaInicial.Tables[0].Rows[0]["Codigo"].ToString();
            CmNaturezaInicial.Text = dsNaturezaInicial.Tables[0].Rows[0]["Nome"].ToString();
            dsNaturezaInicial.Dispose();

            // MV.Tipos and MV.Emissoes bind through lowercase "nome" and "codigo" members, unlike
            // the DataTable combos; the defaults "N" and "T" are chosen further down by
            // SelectedValue.
            CmTipoNota.DataSource = MV.Tipos;
            CmTipoNota.DisplayMember = "nome";
            CmTipoNota.ValueMember = "codigo";

            CmTipoEmissao.DataSource = MV.Emissoes;
            CmTipoEmissao.DisplayMember = "nome";
            CmTipoEmissao.ValueMember = "codigo";

            // Payment terms exist only on the initial-values tab and get no default here; the
            // saved "CPG" value may pick one, and CmId_Leave reads it for new notes.
            DataSet dsCPG = CPGDAL.GetCombo();
            CmCPGInicial.DataSource = dsCPG.Tables[0];
            CmCPGInicial.DisplayMember = "Nome";
            CmCPGInicial.ValueMember = "Codigo";
            dsCPG.Dispose();

            // Defaults for a new note: numbering 0, agent Generico.Fornecedor, both dates now, all
            // three flags off, zero reserve days; the saved memory below may override agent and
            // flags.
            CmNumeracao.Text = "0";
            cmSituacaoNome.Text = "";
            CmAgente.Text = Generico.Fornecedor;
            CmDataEmissao.Value = DateTime.Now;
            CmDataEntrada.Value = DateTime.Now;
            CmTipoNota.SelectedValue = "N";
            CmTipoEmissao.SelectedValue = "T";
            CKEmitirNota.Checked = false;
            CkVariacaoCusto.Checked = false;
            CkReajuste.Checked = false;
            CmDiasReserva.Text = "0";

            //Configuração de último pedido
            Memoria memoria = new Memoria();
            // Saved values are keyed by screen name and user code, the same pair BtMemoria_Click
            // writes with.
            memoria.Funcionalidade = this.Name;
            memoria.CodUsuario = Comum.CodUsuario;
            string ret = MemoriaDAL.Ler(memoria);
            // Each Tupla holds a key in C1 and a value in C2; keys match exactly and
            // case-sensitively, and a key that matches nothing is ignored. Most keys set both the
            // working control and its initial twin, so a new note starts from the saved choices.
            foreach (Tupla registro in memoria.Memorias)
            {
                if (registro.C1.Equals("Filial"))
                {
                    CmFilial.SelectedValue = registro.C2;
                    CmFilialInicial.SelectedValue = registro.C2;
                }
                if (registro.C1.Equals("Serie"))
                {
                    CmSeries.SelectedValue = registro.C2;
                    CmSeriesInicial.SelectedValue = registro.C2;
                }
                if (registro.C1.Equals("Operacao"))
                {
                    CmOperacao.SelectedValue = registro.C2;
                    CmOperacaoInicial.SelectedValue = registro.C2;
                }
                if (registro.C1=="CCusto")
                {
                    TbCCusto.Text = registro.C2;
                    TbCCustoInicial.Text = registro.C2;
                }
                if (registro.C1.Equals("Natureza"))
                {
                    CmNatureza.SelectedValue = registro.C2;
                    CmNaturezaInicial.SelectedValue = registro.C2;
                }
                if (registro.C1.Equals("Agente"))
                {
                    CmAgente.Text = registro.C2;
                    CmClienteInicial.Text = registro.C2;
                }
                if (registro.C1.Equals("Vendedor"))
                {
                    CmCompradores.SelectedValue = registro.C2;
                    CmVendedorInicial.SelectedValue = registro.C2;
                }
                if (registro.C1=="Emitir")
                {
                    // The flag is accepted regardless of spaces and case, e.g. " s " trims and
                    // uppercases to "S" and checks the box; any other value leaves the box
                    // unchecked as set above, never clearing it.
                    if (registro.C2.Trim().ToUpper()=="S")
                    {
                        CKEmitirNota.Checked = true;
                    }
                }
                if (registro.C1.Equals("Variacao"))
                {
                    if (registro.C2.Trim().ToUpper() == "S")
                    {
                        CkVariacaoCusto.Checked = true;
                    }
                }
                if (registro.C1 == "Reajustar")
                {
                    if (registro.C2.Trim().ToUpper() == "S")
                    {
                        CkReajuste.Checked = true;
                    }
                }
                if (registro.C1== "CPG")
                {
                    // The saved payment terms reach only the initial-values combo, since the
                    // working tab has no such combo.
                    CmCPGInicial.SelectedValue = registro.C2;
                }
            }

            // Marks nota for insertion; CmPedido_Leave sets the same mode again before importing
            // an order.
            nota.Crud = "INCL";
            // The same permission test as at the start of the load, repeated just before Montagem
            // so it runs only for an allowed user.
            MenuItemDAL.GetPermissao(Name, permissao);
            if (PermissaoDAL.Bloqueado(permissao))
            {
                this.Close();
                return;
            }

            Montagem();


            // Both Syncfusion grids get the shared alternating row color style.
            UtilTortaVio.AlternaCorLinhasGrid(CmItensSync);
            UtilTortaVio.AlternaCorLinhasGrid(CmImpostosSync);
        }

        /// <summary>
        /// Saves the starting values for this user and screen under the keys fm_Load reads.
        /// </summary>
        private void BtMemoria_Click(object sender, EventArgs e)
        {
            // Built with the user code and screen Name that fm_Load reads back. Null selections
            // become "" through ?. and ??, so fm_Load never meets a null C2 for keys written here.
            Memoria memoria = new Memoria(Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Tupla { C1 = "Filial", C2 = CmFilialInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Serie", C2 = CmSeriesInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Operacao", C2 = CmOperacaoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CCusto", C2 = TbCCustoInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Natureza", C2 = CmNaturezaInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Agente", C2 = CmClienteInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Vendedor", C2 = CmVendedorInicial.SelectedValue?.ToString() ?? "" });
            // The three flags are shared with the working tab and saved as "S" or "N"; e.g. a
            // checked CkReajuste writes Reajustar = "S", which fm_Load turns back into a checked
            // box.
            memoria.Memorias.Add(new Tupla { C1 = "Emitir", C2 = CKEmitirNota.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Tupla { C1 = "Variacao", C2 = CkVariacaoCusto.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Tupla { C1 = "Reajustar", C2 = CkReajuste.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Tupla { C1 = "CPG", C2 = CmCPGInicial.SelectedValue?.ToString() ?? "" });
            MemoriaDAL.Gravar(memoria);
        }

        /// <summary>
        /// Entering CmId discards whatever it held and restores idInicial, and resets the order
        /// number to 0, so a new order import starts from a clean value.
        /// </summary>
        private void CmId_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, ""); CmId.Text = idInicial.ToString();
            CmPedido.Text = "0";
        }

        /// <summary>
        /// Util.ConsistirNum returns "" for acceptable numeric text and a message otherwise; any
        /// non-empty result stops here with an error on CmId.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, ""); 
            if (Util.ConsistirNum(CmId.Text) != "")
            {
                CmErro.SetError(CmId, "Nota inválida. ");
                CmVoltar.Focus();
                return;
            }
            int numero = int.Parse(CmId.Text);
            // Id 0 starts a new note: dates go to today, the item, deduction and installment lists
            // of the shared nota are cleared, and the payment terms come from the initial combo,
            // or Generico.CPG when nothing is selected there.
            if (numero == 0)
            {
                CmDataEmissao.Value = System.DateTime.Now.Date;
                this.DtCompetencia.Value = System.DateTime.Now.Date;
                CmDataEntrada.Value = DateTime.Now;
                CmPedido.Text = "0";
                nota.Itens.Clear();
                nota.Deducoes.Clear();
                nota.Parcelas.Clear();
                nota.CPG.Codigo = CmCPGInicial.SelectedValue?.ToString() ?? Generico.CPG;
            }
            else
            {
                // MVDAL.Ler fills nota from Seq and returns "" on success; any other text is
                // treated as a missing note.
                nota.Seq = numero;
                string erro = MVDAL.Ler(nota);
                if (erro != "")
                {
                    CmErro.SetError(CmId, "Não existe a nota. ");
                    CmVoltar.Focus();
                    return;
                }
                // Only entry notes may open here; the message shows the note's own fact code next
                // to ENT.
                if (nota.Fato != "ENT")
                {
                    CmErro.SetError(CmId, "Esta nota não é de entrada. " + nota.Fato.Trim() + " X ENT");
                    CmVoltar.Focus();
                    return;
                }


                CmPedido.Text = nota.IdPedido.ToString();
                // The filial combo is updated before the permission test, so a restricted filial
                // is still shown while the error is flagged and the rest of the note is not
                // loaded.
                CmFilial.SelectedValue = nota.Filial.Codigo;
                if (!FilialDAL.GetPermissao(nota.Filial.Codigo))
                {
                    CmErro.SetError(CmFilial, "Filial restrita. ");
                    CmVoltar.Focus();
                    return;
                }
                CmSeries.SelectedValue = nota.Serie.Codigo.Trim();
                CmNumeracao.Text = nota.Numero.ToString();
                cmSituacaoNome.Text = nota.StatusNome.Trim();
                CmAgente.Text = nota.Agente.Codigo;
                CmCompradores.SelectedValue = nota.Vendedor.Codigo;
                CmOperacao.SelectedValue = nota.Operacao.Id;
                TbCCusto.Text = nota.CodCCusto;
                CmDataEmissao.Value = nota.DataEmissao;
                DtCompetencia.Value = nota.DataCompetencia; 
                CmDataEntrada.Value = nota.DataEntSai;
                CmNatureza.SelectedValue = nota.Natureza.Id;
                CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                CmTipoEmissao.SelectedValue = nota.FlagEmissao;
                CmTic.Text = nota.Tic.Trim();
                // Weights and volumes use four decimals and money two, both in the current
                // culture; e.g. 1234.5 shown as N2 reads 1.234,50 under a Brazilian culture.
                CmPesoLiquido.Text = nota.Transportadora.PesoLiquido.ToString("N4");
                CmPesoBruto.Text = nota.Transportadora.PesoBruto.ToString("N4");
                CmVolume.Text = nota.Transportadora.Volumes.ToString("N4");
                CmIPI.Text = nota.IPI.ToString("N2");
                CmICMS.Text = nota.ICMS.ToString("N2");
                CmST.Text = nota.ST.ToString("N2");
                CmISS.Text = nota.ISS.ToString("N2");
                CmMercadoria.Text = nota.VrMercadoria.ToString("N2");
                CmServico.Text = nota.VrServico.ToString("N2");
                CmAcrescimos.Text = nota.VrDespesaDentro.ToString("N2");
                CmDescontos.Text = nota.Desconto.ToString("N2");
                CmValorNota.Text = nota.Valor.ToString("N2");
                // All six Mostrar calls render the same freshly loaded nota, so every tab matches
                // the header above.
                MostrarItens(nota);
                MostrarFinanceiro(nota);
                MostrarImpostos(nota);
                MostrarDeducoes(nota);
                MostrarLotes(nota);
                MostrarSeries(nota);
                CmVoltar.Focus();
            }
        }

        private void CmId_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 opens the note search restricted to entries; the chosen id arrives through
            // Comum.PesquisaColuna1, where an empty string means nothing was picked. The note
            // itself loads only once focus leaves CmId.
            if (e.KeyCode == Keys.F1)
            {
                Selecao selecao = new Selecao();
                selecao.FatoENT = true;
                FmMVPesq fm = new FmMVPesq(selecao, false);
                fm.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    CmId.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmPedido_Leave(object sender, EventArgs e)
        {
            // Order import runs only for a new note: a non-numeric or non-zero CmId returns
            // silently, leaving any loaded note untouched.
            if (Util.ConsistirNum(CmId.Text) != "")
            {
                return;
            }
            int numero = int.Parse(CmId.Text);
            if (numero != 0)
            {
                return;
            }
            CmErro.SetError(CmPedido, "");
            if (Util.ConsistirNum(CmPedido.Text) != "")
            {
                CmErro.SetError(CmPedido, "Pedido inválido. ");
                return;
            }
            // Zero or negative means no order, so nothing is imported and no error is shown.
            if (int.Parse(CmPedido.Text) <= 0)
            {
                return;
            }
            // The order must exist under the ENT fact; otherwise the field is flagged and focus
            // moves away.
            if (!PedidoDAL.ExisteFato("ENT", int.Parse(CmPedido.Text)))
            {
                CmErro.SetError(CmPedido, "Não existe");
                CmVoltar.Focus();
                return;
            }
            nota.Crud = "INCL";
            // The modal dialog receives the shared nota plus the fact and order number, and fills
            // nota in place, so nota holds whatever the dialog left even when the user backs out.
            FmMVPedidos fm = new FmMVPedidos();
            nota.Fato = "ENT";
            fm.nota = nota;
            fm.fato = "ENT";
            fm.numero = int.Parse(CmPedido.Text);
            fm.ShowDialog();
            // Items and taxes are redrawn before Comum.Prosseguir is tested, so the grids reflect
            // the dialog's changes to nota whether or not the import goes ahead.
            MostrarItens(nota);
            MostrarImpostos(nota);
            // A false Comum.Prosseguir means the import was not confirmed: the order field returns
            // to 0 and the header is left as it was.
            if (!Comum.Prosseguir)
            {
                CmVoltar.Focus();
                CmPedido.Text = "0";
                return;
            }

            // The order id comes from the dialog's pedido rather than the typed text, then the
            // header controls are copied from the nota the dialog filled.
            CmPedido.Text = fm.pedido.Id.ToString();
            CmAgente.Text = nota.Agente.Codigo;
            CmFilial.SelectedValue = nota.Filial.Codigo;
            TbCCusto.Text = nota.CodCCusto;
            CmCompradores.SelectedValue = nota.Vendedor.Codigo;
            CmOperacao.SelectedValue = nota.Operacao.Id;
            CmNatureza.SelectedValue = nota.Natureza.Id;
            CmTipoNota.SelectedValue = nota.TipoNota;
            CmTipoEmissao.SelectedValue = nota.FlagEmissao;
            // Every list is redrawn from the imported nota; items and taxes are rendered a second
            // time here along with the other tabs.
            MostrarItens(nota);
            MostrarFinanceiro(nota); 
            MostrarImpostos(nota);
            MostrarDeducoes(nota);
            MostrarLotes(nota);
            MostrarSeries(nota);
        }

        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {
            // The key is compared by its enum name, so only F1 opens the search.
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                // Clearing the static result first means an empty value after the dialog reliably
                // means no order was chosen.
                Comum.PesquisaColuna1 = "";
                // The order search is restricted to the ENT fact; a pick only fills CmPedido, and
                // the import itself happens when focus leaves the field.
                TortaVio.Pedidos.FmPedidosPesq fm = new FmPedidosPesq("ENT");
                fm.ShowDialog();
                if (!Comum.PesquisaColuna1.Equals(""))
                {
                    CmPedido.Text = Comum.PesquisaColuna1;
                }
            }
        }
    }
}
