/*
 * Prepares and runs a Windows Forms screen that sets the selection criteria for a replenishment
 * calculation over ProdutoGiro items, then shows the results on its tabs. On load it fills every
 * criterion with a default and checks the user's permission. If the user may proceed, it overlays
 * the values saved for this user and form, then calls Montagem, styles the six grids, and focuses
 * the Calcular button. The Calcular click runs Calculo, switches to the replenishment tab, and
 * totals the kilograms in the solicitacoes list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using Modelo;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using static TortaVio._Util.UtilTortaVio;

namespace TortaVio.Comercial
{
    public partial class FmMapaCompras : Form
    {
        private TabControl CmTab;
        private TabPage TabAbaCriterios;
        private TabPage TabAbaMapaReposicao;
        private DateTimePicker CmDataSup;
        private DateTimePicker CmDataInf;
        private Label label23;
        private Label label24;
        private TextBox TbFiliaisLista;
        private Label label1;
        private GroupBox CmTotais;
        private RadioButton CmQuantidadePedida;
        private RadioButton CmSomatorioMix;
        private RadioButton CmGiroPeriodo;
        private RadioButton CmMaiorMinimo;
        private GroupBox groupBox3;
        private Label label10;
        private TextBox CmDias;
        private RadioButton CmPrazoProduto;
        private RadioButton CmPrazoPadrao;
        private DateTimePicker CmDataAnterior;
        private Label label9;
        private TabPage TabAbaSolicitacoes;
        private Button CmGerarSolicitacoes;
        private Button BtImprimir;
        private Button BtCalcular;
        private Button BtSair;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridReposicao;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmSolicitacoes;
        private Button BtDoc;
        private GroupBox groupBox1;
        private Label label2;
        private TextBox TbCategoriasLista;
        private GroupBox groupBox2;
        private Label label3;
        private TextBox textBox2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private Button BtMemoria;
        private TabPage TabAbaAbastecimento;
        private Label label8;
        private Label label7;
        private Button BtTransferencia;
        private Button BtBuscarAbastecimento;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridTransferencia;
        private CheckBox CkSimilares;
        private ComboBox CbFilialAAbastecer;
        private ComboBox CbFilialCD;
        private Label label11;
        private TabPage TabAbaCompras;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridComprasMensais;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridCompras;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridGiro;
        private GroupBox groupBox5;
        private Label label21;
        private Label label22;
        private Label label25;
        private Label label27;
        private Label label31;
        private Label label32;
        private Label label17;
        private Label label18;
        private Label label19;
        private Label label20;
        private Label label16;
        private Label label15;
        private Label label14;
        private Label label13;
        private Label label12;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMarkup;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMinimoSugerido;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMinimoDefinido;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbCompraSugerida;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbRelEstoqueVenda;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMargemBruta;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbMargemLiquida;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPreco1;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPreco2;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPreco3;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbEstoqueLiquido;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPedidosASair;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPedidosAChegar;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbEstoque;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbPreco4;
        private GroupBox groupBox6;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt CmDespesaTotal;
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
        private Label label51;
        private TextBox CmPrecoVendaReverso;
        private Label label66;
        private TextBox CmPrecoCompraReverso;
        private GroupBox groupBox4;
        private Label label26;
        private TextBox TbFatorA;
        private Label label6;
        private TextBox TbFatorB;
        private GroupBox groupBox7;
        private Label label4;
        private TextBox textBox1;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private Label label5;
        private TextBox TbFatorC;
        private ErrorProvider CmErro;
        private TextBox TbEnderecosLista;
        private Label label28;
        private TextBox TbTiposLista;
        private Label label29;
        private TextBox TbFatosLista;
        private Label label30;
        private CheckBox CKSolicitacaoEmPeso;
        private Label label33;
        private TextBox CmTotalKG;

        private decimal total = 0;

        private int dias = 1;

        /// <summary>
        /// State shared by the form's methods. Each list starts empty, so code that reads one
        /// before any calculation sees zero items and does not hit a null reference.
        /// </summary>
        Permissao permissao = new Permissao();
        IList<ProdutoGiro> reposicoes = new List<ProdutoGiro>();
        IList<ProdutoGiro> solicitacoes = new List<ProdutoGiro>();
        IList<ProdutoGiro> listaTransf = new List<ProdutoGiro>();

        private IContainer components = null;

        /// <summary>
        /// InitializeComponent has to create the controls before fm_Load runs, because fm_Load
        /// writes to them directly.
        /// </summary>
        public FmMapaCompras()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The steps run in a fixed order: defaults, combo binding, permission check, saved values,
        /// then Montagem. Montagem and the grid styling are reached only when the permission check
        /// does not close the form.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            // Defaults go in first. Any matching saved entry read later replaces them, and a key
            // with no saved entry keeps its default.
            TbFiliaisLista.Text = "*";
            TbCategoriasLista.Text = "*";
            TbTiposLista.Text = "REV,MAP";
            TbFatosLista.Text = "SAI,SIN";
            TbEnderecosLista.Text = "*";

            // The analysis window defaults to the last 90 days. For example, loading on day D
            // gives D minus 90 as the lower bound and D as the upper bound.
            CmDataInf.Value = DateTime.Today.AddDays(-90);
            CmDataSup.Value = DateTime.Today;

            // The 90-day-back default stands unless RegraNegocio.RetemEstoque is positive. In that
            // case the date becomes today plus that many days, cast to int. For example, a value
            // of 15 gives the date 15 days after today.
            CmDataAnterior.Value = DateTime.Today.AddDays(-90);
            if (RegraNegocio.RetemEstoque > 0)
                CmDataAnterior.Value = DateTime.Today.AddDays((int)RegraNegocio.RetemEstoque);

            CmDias.Text = 30.ToString();

            CkSimilares.Checked = false;
            // The nine expense fields, the reverse prices, markup, margins and the three factors
            // start at "0". Code that parses them then gets a number, not an empty string.
            CmDespesa1.Text = 0.ToString();
            CmDespesa2.Text = 0.ToString();
            CmDespesa3.Text = 0.ToString();
            CmDespesa4.Text = 0.ToString();
            CmDespesa5.Text = 0.ToString();
            CmDespesa6.Text = 0.ToString();
            CmDespesa7.Text = 0.ToString();
            CmDespesa8.Text = 0.ToString();
            CmDespesa9.Text = 0.ToString();
            CmPrecoVendaReverso.Text = 0.ToString();
            CmPrecoCompraReverso.Text = 0.ToString();
            TbMarkup.Text = 0.ToString();

            TbMargemLiquida.Text = 0.ToString();
            TbMargemBruta.Text = 0.ToString();

            TbFatorA.Text = 0.ToString();
            TbFatorB.Text = 0.ToString();
            TbFatorC.Text = 0.ToString();

            // Each branch combo shows the Nome column and returns the Codigo column as its
            // SelectedValue.
            CbFilialAAbastecer.DataSource = FilialDAL.GetCombo().Tables[0];
            CbFilialAAbastecer.DisplayMember = "Nome";
            CbFilialAAbastecer.ValueMember = "Codigo";

            // CbFilialCD is bound to the table from its own GetCombo call, not the one already
            // given to CbFilialAAbastecer. Two combos bound to one table through the form's
            // BindingContext share a position, so a choice in one would move the other.
            CbFilialCD.DataSource = FilialDAL.GetCombo().Tables[0];
            CbFilialCD.DisplayMember = "Nome";
            CbFilialCD.ValueMember = "Codigo";

            // GetPermissao fills the permissao object keyed by the form's Name. When
            // PermissaoDAL.Bloqueado reports it blocked, the form closes and nothing after this
            // point runs.
            MenuItemDAL.GetPermissao(Name, permissao);
            if (PermissaoDAL.Bloqueado(permissao))
                Close();
            else
            {
                // Saved values are looked up by the form's Name and the current user's code, so
                // each user gets their own stored criteria for this screen. The values are read
                // from memoria.Memorias after Ler has filled it, not from the returned string.
                Memoria memoria = new Memoria();
                memoria.Funcionalidade = Name;
                memoria.CodUsuario = Comum.CodUsuario;
                string xml = MemoriaDAL.Ler(memoria);

                // Each Tupla pairs a key (C1) with a value (C2). Keys not listed here are ignored.
                // If a key appears more than once, the last entry wins because each match simply
                // overwrites the control.
                foreach (Tupla parametro in memoria.Memorias)
                {
                    if (parametro.C1 == "FatorA")
                        TbFatorA.Text = parametro.C2;

                    if (parametro.C1 == "FatorB")
                        TbFatorB.Text = parametro.C2;

                    if (parametro.C1 == "FatorC")
                        TbFatorC.Text = parametro.C2;

                    // Only the codes MM, GP, SM and QP select a minimum rule. Any other value
                    // leaves the radio buttons as they were. Radio buttons sharing the CmTotais
                    // group uncheck one another, so checking one clears the rest.
                    if (parametro.C1 == "Minimo")
                    {
                        if (parametro.C2 == "MM")
                            CmMaiorMinimo.Checked = true;
                        if (parametro.C2 == "GP")
                            CmGiroPeriodo.Checked = true;
                        if (parametro.C2 == "SM")
                            CmSomatorioMix.Checked = true;
                        if (parametro.C2 == "QP")
                            CmQuantidadePedida.Checked = true;
                    }

                    // PPR selects the product's own lead time and PPA the standard one. An
                    // unrecognised code changes neither button.
                    if (parametro.C1 == "PrazoPadrao")
                    {
                        if (parametro.C2 == "PPR")
                            CmPrazoProduto.Checked = true;
                        if (parametro.C2 == "PPA")
                            CmPrazoPadrao.Checked = true;
                    }

                    if (parametro.C1 == "Filiais")
                        TbFiliaisLista.Text = parametro.C2;

                    if (parametro.C1 == "Categorias")
                        TbCategoriasLista.Text = parametro.C2;

                    if (parametro.C1 == "Tipos")
                        TbTiposLista.Text = parametro.C2;

                    if (parametro.C1 == "Fatos")
                        TbFatosLista.Text = parametro.C2;

                    if (parametro.C1 == "Enderecos")
                        TbEnderecosLista.Text = parametro.C2;

                    // Only "S" turns the similar-products option on. Any other stored value leaves
                    // it at the false set above.
                    if (parametro.C1 == "Similares")
                    {
                        if (parametro.C2 == "S")
                            CkSimilares.Checked = true;

                    }
                }

                // Montagem runs after the saved values are applied, so it sees the restored
                // criteria in the controls.
                Montagem();

                AlternaCorLinhasGrid(GridReposicao);
                AlternaCorLinhasGrid(CmSolicitacoes);
                AlternaCorLinhasGrid(GridTransferencia);
                AlternaCorLinhasGrid(GridCompras);
                AlternaCorLinhasGrid(GridComprasMensais);
                AlternaCorLinhasGrid(GridGiro);

                GridReposicao.SelectedIndex = 0;

                BtCalcular.Focus();
            }
        }

        /// <summary>
        /// After Calculo finishes, the view jumps to the replenishment tab and the kilogram total
        /// is refreshed.
        /// </summary>
        private void CmCalcular_Click(object sender, EventArgs e)
        {
            Calculo();
            CmTab.SelectedTab = TabAbaMapaReposicao;

            // The sum is taken after Calculo returns, so it reads whatever solicitacoes holds at
            // that moment. An empty list gives 0, shown as "0.00" (or "0,00" under a comma-decimal
            // culture). AReporKg values of 12.5 and 3.25 give 15.75, shown as "15.75". Because the
            // N2 format adds group separators, 1234.5 shows as "1,234.50" under en-US.
            decimal totalKG = solicitacoes.Sum(x => x.AReporKg);
            CmTotalKG.Text = totalKG.ToString("N2");
        }
    }
}
