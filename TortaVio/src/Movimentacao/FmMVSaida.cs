/*
 * Runs the screen for outgoing notes (Fato "SAI"). A constructor stores a note id or an order id,
 * fm_Load fills the combos, applies the user's saved starting values and calls Montagem, and
 * leaving the id field either prepares a new note or loads an existing one. Two sets of controls
 * exist: the "Inicial" controls hold starting values that BtMemoria_Click saves per user and
 * screen, and the working controls show the current note. The field nota is shared by the handlers
 * and handed to the order dialog. Comum.PesquisaColuna1 and Comum.Prosseguir carry results back
 * from the search and order dialogs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Modelo._Util;
using Modelo.Cadastro;
using TortaVio._Util;
using Syncfusion;
using Syncfusion.Windows.Forms.Tools;
using Persistencia;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    public partial class FmMVSaida : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox CmNumero;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabControl CmTab;
        private System.Windows.Forms.TabPage CmAbaCabecalho;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox CmVendedores;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox CmNatureza;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.DateTimePicker CmDataEmissao;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox CmAgente;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label cmSituacaoNome;
        private System.Windows.Forms.ComboBox CmFilial;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker CmDataSaida;
        private System.Windows.Forms.ComboBox CmSeries;
        private System.Windows.Forms.TabPage CmAbaTotais;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView LvDeducoes;
        private System.Windows.Forms.TabPage CmAbaComplementos;
        private System.Windows.Forms.ListView cmLotes;
        private System.Windows.Forms.ListView cmSeriesProdutos;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox CmPedido;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox CmId;
        private System.Windows.Forms.TextBox CmDados;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox CmOperacao;
        private System.Windows.Forms.TabPage CmAbaMemoria;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox CmTipoEmissao;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox CmTipoNota;
        private System.Windows.Forms.Label CmValorNota;
        private System.Windows.Forms.Label CmDescontos;
        private System.Windows.Forms.Label CmAcrescimos;
        private System.Windows.Forms.Label CmImpostoADebito;
        private System.Windows.Forms.Label CmImpostoACredito;
        private System.Windows.Forms.Label CmServico;
        private System.Windows.Forms.Label CmMercadoria;
        private System.Windows.Forms.Label CmISS;
        private System.Windows.Forms.Label CmST;
        private System.Windows.Forms.Label CmICMS;
        private System.Windows.Forms.Label CmIPI;
        private System.Windows.Forms.Label CmVolume;
        private System.Windows.Forms.Label CmPesoBruto;
        private System.Windows.Forms.Label CmPesoLiquido;
        private System.Windows.Forms.ListView CmFinanceiro;
        private System.Windows.Forms.ListView CmDinamica;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox CmEmitirBoleto;
        private System.Windows.Forms.CheckBox CmEmitirNota;
        private System.Windows.Forms.ComboBox CmFuncoes;
        private System.Windows.Forms.Button CmAvancar;
        private System.Windows.Forms.Button CmVoltar;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CmCopiada;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBox1;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmItensSync;
        private System.Windows.Forms.TabPage TabAbaImpostos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmImpostosSync;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.DateTimePicker DtCompetencia;
        private System.Windows.Forms.TextBox TbUltimoPedido;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label CmDifal;
        private System.Windows.Forms.Label CmFCP;
        private System.Windows.Forms.Label CmCOFINS;
        private System.Windows.Forms.Label CmPIS;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label CmUsuario;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label LbCCusto;
        private System.Windows.Forms.TextBox TbCCusto;
        private System.Windows.Forms.Button BtMemoria;
        private System.Windows.Forms.ComboBox CmCPGInicial;
        private System.Windows.Forms.ComboBox CmSeriesInicial;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox CmVendedorInicial;
        private System.Windows.Forms.TextBox TbClienteInicialNome;
        private System.Windows.Forms.TextBox TbClienteInicial;
        private System.Windows.Forms.TextBox TbCCustoInicialNome;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox CmFilialInicial;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox CmOperacaoInicial;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.ComboBox CmNaturezaInicial;
        private System.Windows.Forms.TextBox TbCCustoInicial;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckBox CkEmitirBoletoInicial;
        private System.Windows.Forms.CheckBox CkEmitirNotaInicial;

        /// <summary>
        /// Working note shared by the handlers; fm_Load marks it as an outgoing note and
        /// CmPedido_Leave passes this same object to the order dialog, then reads its fields back.
        /// </summary>
        MV nota = new MV();
        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao in fm_Load; its Incluir flag must be "S" before a new
        /// note (id 0) can be started.
        /// </summary>
        Permissao permissao = new Permissao();
        /// <summary>
        /// Note id given to the constructor; fm_Load writes it into CmId before calling Montagem,
        /// and 0 means a new note.
        /// </summary>
        int idInicial = 0;
        /// <summary>
        /// Order id taken from the Pedido constructor; fm_Load writes it into CmPedido, and it
        /// stays 0 for the other constructors.
        /// </summary>
        int idPedidoInicial = 0;
        private System.ComponentModel.IContainer components = null;

        public FmMVSaida()
        {
            InitializeComponent();
        }

        public FmMVSaida(int numero)
        {
            InitializeComponent();
            idInicial = numero;
        }

        /// <summary>
        /// Convert.ToInt32 turns a null argument into 0, which the screen treats as a new note, and
        /// throws on text that is not a number.
        /// </summary>
        public FmMVSaida(object numero)
        {
            InitializeComponent();
            idInicial = System.Convert.ToInt32(numero);
        }

        /// <summary>
        /// Only the order's Id is kept; the note itself is still built later from the order through
        /// CmPedido_Leave.
        /// </summary>
        public FmMVSaida(Pedido pedido)
        {
            InitializeComponent();
            idPedidoInicial = pedido.Id;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // Items for the functions combo; the first entry, with value ".", is the neutral
            // choice selected right after binding.
            var comboData = new [] {
                new { nome = "+ Funções ", codigo = "." },
                new { nome = "Importar XML", codigo = "Importar XML" },
                new { nome = "Acertar Nota", codigo = "Acertar Nota" },
                new { nome = "Cancelar Nota", codigo = "Cancelar Nota" },
                new { nome = "Emitir Nota", codigo = "Emitir Nota" },
                new { nome = "Inutilizar Numeração", codigo = "Inutilizar Numeração" },
                new { nome = "Carta de Correção", codigo = "Carta de Correção" },
                new { nome = "Imagens", codigo = "Imagens" },
            };
            CmFuncoes.DataSource = comboData;
            CmFuncoes.DisplayMember = "nome";
            CmFuncoes.ValueMember = "codigo";
            CmFuncoes.SelectedValue = ".";

            // Montagens de combos

            nota.Fato = "SAI";
            nota.FatoNome = "Saída";

            Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);

            // A blocked user gets the form closed from inside Load, and the return stops the combo
            // loading below from running on a closing form.
            if (PermissaoDAL.Bloqueado(permissao))
            {
                this.Close();
                return;
            }

            // Each working combo and its "Inicial" twin get their own DataSet, so the two never
            // share one data source and one selection. Every block picks Rows[0] as the default,
            // so an empty table throws here.
            DataSet dtsFiliais = FilialDAL.GetCombo();
            CmFilial.DataSource = dtsFiliais.Tables[0];
            CmFilial.DisplayMember = "Nome";
            CmFilial.ValueMember = "Codigo";
            CmFilial.SelectedValue = dtsFiliais.Tables[0].Rows[0]["Codigo"].ToString();
            CmFilial.Text = dtsFiliais.Tables[0].Rows[0]["Nome"].ToString();
            dtsFiliais.Dispose();

            DataSet dtsFiliais2 = FilialDAL.GetCombo();
            CmFilialInicial.DataSource = dtsFiliais2.Tables[0];
            CmFilialInicial.DisplayMember = "Nome";
            CmFilialInicial.ValueMember = "Codigo";
            CmFilialInicial.SelectedValue = dtsFiliais2.Tables[0].Rows[0]["Codigo"].ToString();
            CmFilialInicial.Text = dtsFiliais2.Tables[0].Rows[0]["Nome"].ToString();
            dtsFiliais2.Dispose();

            DataSet dtsSeries2 = SerieNotaDAL.GetCombo();
            CmSeriesInicial.DataSource = dtsSeries2.Tables[0];
            CmSeriesInicial.DisplayMember = "Nome";
            CmSeriesInicial.ValueMember = "Codigo";
            CmSeriesInicial.SelectedValue = dtsSeries2.Tables[0].Rows[0]["Codigo"].ToString();
            CmSeries.Text = dtsSeries2.Tables[0].Rows[0]["Nome"].ToString();
            dtsSeries2.Dispose();

            DataSet dtsSeries = SerieNotaDAL.GetCombo();
            CmSeries.DataSource = dtsSeries.Tables[0];
            CmSeries.DisplayMember = "Nome";
            CmSeries.ValueMember = "Codigo";
            CmSeries.SelectedValue = dtsSeries.Tables[0].Rows[0]["Codigo"].ToString();            
            CmSeries.Text = dtsSeries.Tables[0].Rows[0]["Nome"].ToString();
            dtsSeries.Dispose();

            DataSet dtsVendedores2 = VendedorDAL.GetComboAtivos();
            CmVendedorInicial.DataSource = dtsVendedores2.Tables[0];
            CmVendedorInicial.DisplayMember = "Nome";
            CmVendedorInicial.ValueMember = "Codigo";
            CmVendedorInicial.SelectedValue = dtsVendedores2.Tables[0].Rows[0]["Codigo"].ToString();
            CmVendedorInicial.Text = dtsVendedores2.Tables[0].Rows[0]["Nome"].ToString();
            dtsVendedores2.Dispose();

            DataSet dtsVendedores = VendedorDAL.GetComboAtivos();
            CmVendedores.DataSource = dtsVendedores.Tables[0];
            CmVendedores.DisplayMember = "Nome";
            CmVendedores.ValueMember = "Codigo";
            CmVendedores.SelectedValue = dtsVendedores.Tables[0].Rows[0]["Codigo"].ToString();
            CmVendedores.Text = dtsVendedores.Tables[0].Rows[0]["Nome"].ToString();
            dtsVendedores.Dispose();

            // Operations are loaded for Fato "SAI" only, so the operation combos list only
            // outgoing operations.
            DataSet dts = OperacaoDAL.GetCombo("SAI");
            CmOperacaoInicial.DataSource = dts.Tables[0];
            CmOperacaoInicial.DisplayMember = "Nome";
            CmOperacaoInicial.ValueMember = "Codigo";
            CmOperacaoInicial.SelectedValue = dts.Tables[0].Rows[0]["Codigo"].ToString();
            CmOperacaoInicial.Text = dts.Tables[0].Rows[0]["Nome"].ToString();
            dts.Dispose();

            DataSet dtoSAI = OperacaoDAL.GetCombo("SAI");
            CmOperacao.DataSource = dtoSAI.Tables[0];
            CmOperacao.DisplayMember = "Nome";
            CmOperacao.ValueMember = "Codigo";
            // Unlike the other working combos, the operation combo starts on a fixed code instead
            // of the first row; a saved "Operacao" value below replaces it.
            CmOperacao.SelectedValue = "51";
            dtoSAI.Dispose();

            DataSet dtsz = NaturezaDAL.GetCombo();
            CmNaturezaInicial.DataSource = dtsz.Tables[0];
            CmNaturezaInicial.DisplayMember = "Nome";
            CmNaturezaInicial.ValueMember = "Codigo";
            CmNaturezaInicial.SelectedValue = "51";
            dtsz.Dispose();

            DataSet dtst = NaturezaDAL.GetCombo();
            CmNatureza.DataSource = dtst.Tables[0];
            CmNatureza.DisplayMember = "Nome";
            CmNatureza.ValueMember = "Codigo";
            CmNatureza.SelectedValue = dtst.Tables[0].Rows[0]["Codigo"].ToString();
            CmNatureza.Text = dtst.Tables[0].Rows[0]["Nome"].ToString();
            dtst.Dispose();


            DataSet trabalho1 = CCustoDAL.GetArmazenadores("");

            // Montagem das decisões
            CmTipoNota.DataSource = Modelo.Cadastro.MV.Tipos;
            CmTipoNota.DisplayMember = "nome";
            CmTipoNota.ValueMember = "codigo";

            CmTipoEmissao.DataSource = Modelo.Cadastro.MV.Emissoes;
            CmTipoEmissao.DisplayMember = "nome";
            CmTipoEmissao.ValueMember = "codigo";

            // Combos do cabeçalho
            DataSet dtsCPG = Persistencia.Cadastro.CPGDAL.GetCombo();
            CmCPGInicial.DataSource = dtsCPG.Tables[0];
            CmCPGInicial.DisplayMember = "Nome";
            CmCPGInicial.ValueMember = "Codigo";
            dtsCPG.Dispose();


            // Valores iniciais
            CmId.Text = "0";
            CmNumero.Text = "0";
            cmSituacaoNome.Text = "";
            CmAgente.Text = Modelo.Cadastro.Generico.Cliente;
            CmDataEmissao.Value = DateTime.Now.Date;
            CmDataSaida.Value = DateTime.Now;
            CmTipoNota.SelectedValue = "N";
            CmTipoEmissao.SelectedValue = "P";
            CmEmitirNota.Checked = false;
            CmEmitirBoleto.Checked = false;

            // Leitiura da memoria
            Memoria memoria = new Memoria();
            memoria.Funcionalidade = this.Name;
            memoria.CodUsuario = Comum.CodUsuario;
            string ret = Persistencia.Cadastro.MemoriaDAL.Ler(memoria);
            foreach (Tupla t in memoria.Memorias)
            {
                // Most keys set both the working control and its "Inicial" twin, so a new note and
                // the starting-value panel begin with the same choice.
                if (t.C1 == "Filial")
                {
                    CmFilial.SelectedValue = t.C2;
                    CmFilialInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Serie")
                {
                    CmSeries.SelectedValue = t.C2;
                    CmSeriesInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Operacao")
                {
                    CmOperacao.SelectedValue = t.C2;
                    CmOperacaoInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "CCusto")
                {
                    TbCCusto.Text = t.C2;
                    TbCCustoInicial.Text= t.C2;
                }
                if (t.C1 == "Natureza")
                {
                    CmNatureza.SelectedValue = t.C2;
                    CmNaturezaInicial.SelectedValue = t.C2;
                }
                if (t.C1 == "Agente")
                {
                    CmAgente.Text = t.C2;
                    TbClienteInicial.Text = t.C2;
                }                
                if (t.C1 == "Vendedor")
                {
                    CmVendedores.SelectedValue = t.C2;
                    CmVendedorInicial.SelectedValue = t.C2;
                }
                // Only "S" (case and spaces ignored) turns the box on; "N" or any other text
                // leaves it as set above.
                if (t.C1 == "EmitirNota")
                {
                    if (t.C2.Trim().ToUpper() == "S")
                        CmEmitirNota.Checked = true;
                }
                if (t.C1 == "EmitirBoleto")
                {
                    if (t.C2.Trim().ToUpper() == "S")
                        CmEmitirBoleto.Checked = true;
                }
                // The payment condition exists only as a starting value, so only the "Inicial"
                // combo is set.
                if (t.C1 == "CPG")
                {
                    CmCPGInicial.SelectedValue = t.C2;
                }
            }

            // Ler o registro de agente
            Modelo.Cadastro.CliFor cliFor = new Modelo.Cadastro.CliFor();
            cliFor.Codigo = TbClienteInicial.Text;
            ret = Persistencia.Cadastro.CliforDAL.Ler(cliFor);
            TbClienteInicialNome.Text = cliFor.Nome;

            // Ler o registro de CCusto
            Modelo.Cadastro.CCusto cCusto = new Modelo.Cadastro.CCusto();
            cCusto.Codigo = TbCCustoInicial.Text;
            ret = Persistencia.Cadastro.CCustoDAL.Ler(cCusto);
            TbCCustoInicialNome.Text = cCusto.Nome;

            // Comportamento
            nota.Crud = "INCL";
            CmId.Text = this.idInicial.ToString();
            CmCopiada.Text = "0";
            CmPedido.Text = this.idPedidoInicial.ToString();

            ret = "";
            Montagem();

            UtilTortaVio.AlternaCorLinhasGrid(CmItensSync);
            UtilTortaVio.AlternaCorLinhasGrid(CmImpostosSync);
        }

        /// <summary>
        /// F12 closes with Comum.Prosseguir false. F11 calls Confirmar and then closes with
        /// Comum.Prosseguir true, so a caller can tell the two exits apart after the form closes.
        /// </summary>
        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                Comum.Prosseguir = false;
                this.Close();
            }
            if (e.KeyCode == Keys.F11)
            {
                Confirmar();
                Comum.Prosseguir = true;
                this.Close();
            }
        }

        /// <summary>
        /// Clears any earlier id error when the user re-enters the field.
        /// </summary>
        private void CmNota_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, "");
        }

        /// <summary>
        /// Leaving the id field decides the mode. For example, "12a" fails ConsistirNum and shows
        /// "Nota inválida", "0" starts a new note, and "345" loads the note whose Seq is 345. Every
        /// failure puts focus on CmVoltar, and any exception is shown in a message box.
        /// </summary>
        private void CmNota_Leave(object sender, EventArgs e)
        {
            try
            {
                // Switches to the header tab first so the error marks and loaded fields below are
                // on the visible page.
                CmTab.SelectedTab = CmAbaCabecalho;
                CmErro.SetError(CmId, "");
                // ConsistirNum returns an empty string for valid numeric text, and anything else
                // is an error message; int.Parse below relies on this check having passed.
                if (Util.ConsistirNum(CmId.Text) != "")
                {
                    CmErro.SetError(CmId, "Nota inválida. ");
                    CmVoltar.Focus();
                    return;
                }
                int numOS = int.Parse(CmId.Text);
                if (numOS == 0)
                {
                    // A new note needs the include permission read in fm_Load; without "S" nothing
                    // is prepared.
                    if (!permissao.Incluir.Equals("S"))
                    {
                        CmErro.SetError(CmId, "Inclusão não permitida. ");
                        CmVoltar.Focus();
                        return;
                    }

                    CmDataEmissao.Value = DateTime.Now.Date;
                    DtCompetencia.Value = DateTime.Now.Date;
                    CmDataSaida.Value = DateTime.Now;
                    CmDataSaida.Checked = true;

                    // Copies the starting values into the working controls. Natureza falls back to
                    // a fixed code and the seller to Generico.Vendedor when the starting combo has
                    // no selection.
                    CmFilial.SelectedValue = CmFilialInicial.SelectedValue?.ToString();
                    CmSeries.SelectedValue = CmSeriesInicial.SelectedValue?.ToString();
                    CmOperacao.SelectedValue = CmOperacaoInicial.SelectedValue?.ToString();
                    CmNatureza.SelectedValue = CmNaturezaInicial.SelectedValue?.ToString() ?? "51";
                    CmAgente.Text = TbClienteInicial.Text;
                    CmVendedores.SelectedValue = CmVendedorInicial.SelectedValue?.ToString() ?? Modelo.Cadastro.Generico.Vendedor;
                    TbCCusto.Text = TbCCustoInicial.Text;

                    // This local note hides the field and exists only to ask MVDAL for the next
                    // number for the chosen filial, series and Fato. The field note is cleared
                    // through this.nota below.
                    MV nota = new MV();
                    nota.Filial.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
                    nota.Serie.Codigo = CmSeries.SelectedValue?.ToString() ?? "";
                    nota.Fato = "SAI";
                    nota.Numero = 0;

                    // The number shown next is read from nota.Numero after this call, which is set
                    // to 0 just before it.
                    MVDAL.GetProximoNumero(nota);

                    CmNumero.Text = nota.Numero.ToString();

                    // Items, deductions and installments from an earlier note are cleared, and
                    // every grid is redrawn from the empty field note.
                    this.nota.Itens.Clear();
                    this.nota.Deducoes.Clear();
                    this.nota.Parcelas.Clear();
                    MostrarTotais(this.nota);
                    MostrarItens(this.nota);
                    MostrarFinanceiro(this.nota);
                    MostrarImpostos(this.nota);
                    MostrarDeducoes(this.nota);
                    MostrarLotes(this.nota);
                    MostrarSeries(this.nota);
                    MostrarDinamica(this.nota.IdPedido);
                }
                else
                {
                    // Here nota is the field again. Seq selects the record, and Ler returns an
                    // empty string on success or text that is treated as "note not found".
                    nota.Seq = numOS;
                    string ret = MVDAL.Ler(nota);
                    if (ret == "")
                    {
                        // A note of another kind with the same Seq is rejected, so this screen
                        // only edits outgoing notes.
                        if (nota.Fato != "SAI")
                        {
                            CmErro.SetError(CmId, "Não é uma nota de saída. ");
                            CmVoltar.Focus();
                            return;
                        }
                        CmPedido.Text = nota.IdPedido.ToString();
                        CmFilial.SelectedValue = nota.Filial.Codigo;
                        // The filial is shown before the permission check, so a restricted note
                        // leaves its filial visible with the error mark on it.
                        if (!Persistencia.Cadastro.FilialDAL.GetPermissao(nota.Filial.Codigo))
                        {
                            CmErro.SetError(CmFilial, "Filial restrita. ");
                            CmVoltar.Focus();
                            return;
                        }
                        CmSeries.SelectedValue = nota.Serie.Codigo;
                        CmNumero.Text = nota.Numero.ToString();
                        cmSituacaoNome.Text = nota.StatusNome.Trim();
                        CmAgente.Text = nota.Agente.Codigo;
                        CmVendedores.SelectedValue = nota.Vendedor.Codigo;

                        CmOperacao.SelectedValue = nota.Operacao.Id; ;
                        CmDataEmissao.Value = nota.DataEmissao;
                        DtCompetencia.Value = (DateTime)nota.DataCompetencia;
                        // The picker is checked before its Value is set, then unchecked again when
                        // the stored date is 1900-01-01, which this code reads as "no exit date".
                        CmDataSaida.Checked = true;
                        CmDataSaida.Value = nota.DataEntSai;
                        if (DateTime.Compare(new DateTime(1900, 1, 1), nota.DataEntSai) == 0)
                        {
                            CmDataSaida.Checked = false;
                        }
                        CmNatureza.SelectedValue = nota.Natureza.Id;
                        CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                        CmTipoEmissao.SelectedValue = nota.FlagEmissao;

                        MostrarTotais(nota);
                        MostrarItens(nota);
                        MostrarFinanceiro(nota);
                        MostrarImpostos(nota);
                        MostrarDeducoes(nota);
                        MostrarLotes(nota);
                        MostrarSeries(nota);
                    }
                    else
                    {
                        CmErro.SetError(CmNumero, "Não existe a nota. ");
                        CmVoltar.Focus();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura de nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmVoltar.Focus();
            }
        }

        /// <summary>
        /// F1 opens the note search limited to outgoing notes and copies the first result column
        /// into the id; the value is loaded only when the field is left.
        /// </summary>
        private void CmId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Selecao selec = new Selecao();
                selec.FatoSAI = true;
                FmMVPesq tl = new FmMVPesq(selec, false);
                tl.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmId.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Only acts while the id is valid and equal to 0, that is while a new note is being
        /// prepared; in every other case the order field is ignored.
        /// </summary>
        private void CmPedido_Leave(object sender, EventArgs e)
        {
            if (Util.ConsistirNum(CmId.Text) != "")
                return;
            int numOS = int.Parse(CmId.Text);
            if (numOS != 0)
                return;
            CmErro.SetError(CmPedido, "");
            // Same rule as the id: any text ConsistirNum rejects is an invalid order. An order of
            // 0 means no order and does nothing.
            if (Util.ConsistirNum(CmPedido.Text) != "")
            {
                CmErro.SetError(CmPedido, "Pedido inválido. ");
                CmVoltar.Focus();

                return;
            }
            else if (int.Parse(CmPedido.Text) > 0)
            { 
                // The order must exist as an outgoing order before the dialog opens.
                if (!PedidoDAL.ExisteFato("SAI", int.Parse(CmPedido.Text)))
                {
                    CmErro.SetError(CmPedido, "Não existe");
                    CmVoltar.Focus();
                    return;
                }
                else
                {
                    // The dialog gets the shared working note itself, so whatever it fills in is
                    // visible here after ShowDialog returns; Crud and Fato are reset first so it
                    // builds an outgoing note in include mode.
                    nota.Crud = "INCL";
                    FmMVPedidos f = new FmMVPedidos();
                    nota.Fato = "SAI";
                    f.nota = nota;
                    f.fato = "SAI";
                    f.numero = int.Parse(CmPedido.Text);
                    f.ShowDialog();
                    // Items and taxes are redrawn right after the dialog in both outcomes, because
                    // the dialog may already have changed the shared note.
                    MostrarItens(nota);
                    MostrarImpostos(nota);
                    // Comum.Prosseguir false means the dialog was left without confirming, so the
                    // order field goes back to "0".
                    if (!Comum.Prosseguir)
                    {
                        CmVoltar.Focus();

                        CmPedido.Text = "0";
                    }
                    else
                    {
                        // On confirmation, the header is copied from the note the dialog filled,
                        // using the dialog's order id. Unlike loading a saved note, the exit date
                        // picker always stays checked here.
                        CmPedido.Text = f.pedido.Id.ToString();
                        CmFilial.SelectedValue = nota.Filial.Codigo;
                        cmSituacaoNome.Text = nota.StatusNome.Trim();
                        CmAgente.Text = nota.Agente.Codigo;
                        CmDados.Text = nota.Agente.Texto.Trim();
                        CmVendedores.SelectedValue = nota.Vendedor.Codigo;

                        CmOperacao.SelectedValue = nota.Operacao.Id; ;
                        CmDataEmissao.Value = nota.DataEmissao;
                        DtCompetencia.Value = (DateTime)nota.DataCompetencia;
                        CmDataSaida.Value = nota.DataEntSai;
                        CmDataSaida.Checked = true;
                        CmNatureza.SelectedValue = nota.Natureza.Id;
                        CmTipoNota.SelectedValue = nota.TipoNota.Trim();
                        CmTipoEmissao.SelectedValue = nota.FlagEmissao;
                        TbCCusto.Text = nota.CodCCusto;

                        MostrarTotais(nota);
                        MostrarItens(nota);
                        MostrarFinanceiro(nota);
                        MostrarImpostos(nota);
                        MostrarDeducoes(nota);
                        MostrarLotes(nota);
                        MostrarSeries(nota);
                    }
                }
            }
        }

        private void CmSair_Click(object sender, EventArgs e) => Close();

        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }

        /// <summary>
        /// Saves the starting values for this user and screen under the keys fm_Load reads.
        /// </summary>
        private void BtMemoria_Click(object sender, EventArgs e)
        {
            Memoria memoria = new Memoria(Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Tupla { C1 = "Filial", C2 = CmFilialInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Serie", C2 = CmSeriesInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Operacao", C2 = CmOperacaoInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CCusto", C2 = TbCCustoInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Natureza", C2 = CmNaturezaInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Agente", C2 = TbClienteInicial.Text.Trim() });
            memoria.Memorias.Add(new Tupla { C1 = "Vendedor", C2 = CmVendedorInicial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "EmitirNota", C2 = CkEmitirNotaInicial.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Tupla { C1 = "EmitirBoleto", C2 = CkEmitirBoletoInicial.Checked ? "S" : "N" });
            memoria.Memorias.Add(new Tupla { C1 = "CPG", C2 = CmCPGInicial.SelectedValue?.ToString() ?? "" });
            Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);
        }

        /// <summary>
        /// F1 clears the shared search result before opening the client search, so closing it
        /// without choosing leaves the starting client unchanged.
        /// </summary>
        private void CmClienteInicial_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode.ToString().Trim() == "F1")
            {
                Comum.PesquisaColuna1 = "";
                using var frm = new Pesquisa.FmCliforPesq();
                frm.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    TbClienteInicial.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// The code is uppercased and trimmed only for the lookup, not in the text box; the shown
        /// name is whatever Ler leaves in cliFor.Nome, since its return text is not checked.
        /// </summary>
        private void CmClienteInicial_Leave(object sender, EventArgs e)
        {
            Modelo.Cadastro.CliFor cliFor = new Modelo.Cadastro.CliFor();
            cliFor.Codigo = TbClienteInicial.Text.ToUpper().Trim();
            Persistencia.Cadastro.CliforDAL.Ler(cliFor);
            TbClienteInicialNome.Text = cliFor.Nome;
        }

        /// <summary>
        /// Unlike the client lookup, the cost-center code is used exactly as typed, without
        /// trimming or uppercasing.
        /// </summary>
        private void TbCCustoInicial_Leave(object sender, EventArgs e)
        {
            Modelo.Cadastro.CCusto cCusto = new Modelo.Cadastro.CCusto();
            cCusto.Codigo = TbCCustoInicial.Text;
            Persistencia.Cadastro.CCustoDAL.Ler(cCusto);
            TbCCustoInicialNome.Text = cCusto.Nome;
        }
    }
}
