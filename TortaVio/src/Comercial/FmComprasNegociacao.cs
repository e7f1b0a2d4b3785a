/*
 * Shows a purchase-planning form that, on load, checks the user's permission, fills the
 * order-header combos and restores the user's saved choices, and on search computes per-product
 * sales turnover and restocking quantities. fm_Load sets defaults from Generico and Comum, then
 * overrides them with the Memoria tuples saved for this form and user, then calls Montagem and
 * styles the five grids. BtBuscar_Click runs one SQL query with correlated subqueries for sales,
 * open outgoing and incoming orders and minimums. It turns each row into a ProdutoGiro using the
 * radio-button and lead-time options, and binds the resulting produtos and reposicoes lists to
 * GridProdutos and GridReposicao. The dias and total fields are rewritten by each search.
 */
#pragma warning disable CS8625
using FastReport;
using Modelo;
using Modelo.Cadastro;
using Persistencia;
using Persistencia.Cadastro;
using Persistencia.Comercial;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using Syncfusion.Windows.Forms.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVio._Util;

namespace TortaVio.Comercial
{
    public partial class FmComprasNegociacao : Form
    {
        private System.Windows.Forms.TabControl CmTab;
        private System.Windows.Forms.TabPage CmAbaSelecao;
        private System.Windows.Forms.TabPage tabPageAComprar;
        private System.Windows.Forms.Button CmSair;
        private System.Windows.Forms.Button CmBuscar;
        private System.Windows.Forms.CheckBox CmMostrarAtivos;
        private System.Windows.Forms.CheckBox CmMostrarInativos;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DateTimePicker CmGiroSup;
        private System.Windows.Forms.DateTimePicker CmGiroInf;
        private System.Windows.Forms.TextBox CmPrecoVenda1;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox CmEmbalagem;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox CmUltimaCompraCSTEntrada;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox CmUltimaCompraUnidade;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button CmGerarPedido;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox CmTransportadora;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox CmFornecedorPedido;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.ComboBox CmCCustos;
        private System.Windows.Forms.ComboBox CmTransacao;
        private System.Windows.Forms.ComboBox CmCompradores;
        private System.Windows.Forms.ComboBox CmNaturezas;
        private System.Windows.Forms.ComboBox CmCFOP;
        private System.Windows.Forms.ComboBox CmFilial;
        private System.Windows.Forms.DateTimePicker CmData;
        private System.Windows.Forms.DateTimePicker CmDataEntrega;
        private System.Windows.Forms.Label CmDados;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabPage CmAbaFornecedores;
        private System.Windows.Forms.TabPage TabAbaPropostas;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.TextBox CmPrecoCompra;
        private System.Windows.Forms.Label CmOutrosNome;
        private System.Windows.Forms.TextBox CmOutros;
        private System.Windows.Forms.Label CmCOFINSNome;
        private System.Windows.Forms.TextBox CmCOFINS;
        private System.Windows.Forms.Label CmPISNome;
        private System.Windows.Forms.TextBox CmPIS;
        private System.Windows.Forms.Label CmMVANome;
        private System.Windows.Forms.TextBox CmMVA;
        private System.Windows.Forms.Label CmSTNome;
        private System.Windows.Forms.TextBox CmST;
        private System.Windows.Forms.Label CmICMSNome;
        private System.Windows.Forms.TextBox CmICMS;
        private System.Windows.Forms.Label CmIPINome;
        private System.Windows.Forms.TextBox CmIPI;
        private System.Windows.Forms.Label CmCustoFixoNome;
        private System.Windows.Forms.TextBox CmCustoFixo;
        private System.Windows.Forms.Label CmComissaoNome;
        private System.Windows.Forms.TextBox CmComissao;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox CmPrecoVenda;
        private System.Windows.Forms.TextBox CmImpostoCredito;
        private System.Windows.Forms.TextBox CmMargemLiquida2;
        private System.Windows.Forms.TextBox CmDescontos;
        private System.Windows.Forms.TextBox CmAcrescimos;
        private System.Windows.Forms.TextBox CmImpostoDebito;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label CmTransportadoraNome;
        private System.Windows.Forms.TabPage TabAbaARepor;
        private System.Windows.Forms.GroupBox CmTotais;
        private System.Windows.Forms.RadioButton CmQuantidadePedida;
        private System.Windows.Forms.RadioButton CmSomatorioMix;
        private System.Windows.Forms.RadioButton CmGiroPeriodo;
        private System.Windows.Forms.RadioButton CmMaiorMinimo;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CmDias;
        private System.Windows.Forms.RadioButton CmPrazoProduto;
        private System.Windows.Forms.RadioButton CmPrazoPadrao;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridProdutos;
        private System.Windows.Forms.TextBox CmMarkup;
        private System.Windows.Forms.TextBox CmMargemLiquida;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox CmMargemBruta;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox CmRelEstoqueVenda;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox CmCompraSugerida;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox CmMinimoDefinido;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox CmMinimoSugerido;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox CmEstoqueLiquido;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox CmPedidosASair;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox CmPedidosAChegar;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox CmEstoque;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox CmPeriodoMedia;
        private System.Windows.Forms.TextBox CmPeriodoQuantidade;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox Cm180Media;
        private System.Windows.Forms.TextBox Cm180Quantidade;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox Cm30Media;
        private System.Windows.Forms.TextBox Cm30Quantidade;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox Cm7Media;
        private System.Windows.Forms.TextBox Cm7Quantidade;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox CmHojeMedia;
        private System.Windows.Forms.TextBox CmHojeQuantidade;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox CmUltimaCompraCodigoNoFornecedor;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox CmUltimaCompraFornecedor;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox CmUltimaCompraVrUnitario;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox CmUltimaCompraData;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox CmUltimaCompraQuantidade;
        private System.Windows.Forms.Label label20;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridReposicao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button CmGerarSolicitacoes;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridFornecedores;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridPropostas;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridExtrato;

        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao in fm_Load and then checked with
        /// PermissaoDAL.Bloqueado before anything else is loaded.
        /// </summary>
        Permissao permissao = new Permissao();
        DataSet dsGrid = new DataSet();
        BindingSource bs = new BindingSource();
        DataTable tab = new DataTable();
        /// <summary>
        /// Overwritten on every row of a search with the query's Total column, so after the loop it
        /// holds the last row's value.
        /// </summary>
        decimal total = 0;
        /// <summary>
        /// Whole days in the turnover window, kept at 1 or more because it is the divisor for every
        /// product's daily average.
        /// </summary>
        int dias = 1;
        /// <summary>
        /// Every product from the last search; rebuilt from scratch on each click and bound to
        /// GridProdutos.
        /// </summary>
        IList<ProdutoGiro> produtos = new List<ProdutoGiro>();
        /// <summary>
        /// The subset of produtos with ARepor above zero; the same ProdutoGiro objects are shared
        /// with produtos.
        /// </summary>
        IList<ProdutoGiro> reposicoes = new List<ProdutoGiro>();

        public FmComprasNegociacao()
        {
            InitializeComponent();
        }

        public FmComprasNegociacao(object ob)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles form load: it closes at once for a blocked user, and otherwise fills combos,
        /// applies defaults and then saved per-user values, so the saved values win. Any failure
        /// before Montagem is rethrown with the form name added.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            try
            {
                MenuItemDAL.GetPermissao(Name, permissao);
                // Returning right after Close keeps a blocked user's form from going on to query
                // lookup data and bind grids.
                if (PermissaoDAL.Bloqueado(permissao))
                {
                    Close();
                    return;
                }

                // Default turnover window runs from six months back to tomorrow, so notes issued
                // today still fall inside the BETWEEN once both ends are cut to day-only yyyyMMdd
                // strings.
                CmGiroInf.Value = DateTime.Now.AddMonths(-6);
                CmGiroSup.Value = DateTime.Now.AddDays(1);
                // The tax credit/debit and surcharge/discount boxes start at zero so they hold
                // numeric text from the outset.
                CmImpostoCredito.Text = 0.ToString();
                CmImpostoDebito.Text = 0.ToString();
                CmAcrescimos.Text = 0.ToString();
                CmDescontos.Text = 0.ToString();

                DataSet ds = new DataSet();

                ds = FilialDAL.GetCombo();
                // Each combo binds to the first table of its DataSet, showing Nome and storing
                // Codigo, so SelectedValue assignments below must use Codigo values.
                CmFilial.DataSource = ds.Tables[0];
                CmFilial.DisplayMember = "Nome";
                CmFilial.ValueMember = "Codigo";
                ds.Dispose();

                DataSet ds1 = new DataSet();
                ds1 = VendedorDAL.GetCombo();
                CmCompradores.DataSource = ds1.Tables[0];
                CmCompradores.DisplayMember = "Nome";
                CmCompradores.ValueMember = "Codigo";
                ds1.Dispose();

                DataSet ds2 = new DataSet();
                ds2 = OperacaoDAL.GetCombo();
                CmTransacao.DataSource = ds2.Tables[0];
                CmTransacao.DisplayMember = "Nome";
                CmTransacao.ValueMember = "Codigo";
                ds2.Dispose();

                DataSet ds3 = new DataSet();
                ds3 = NaturezaDAL.GetCombo();
                CmNaturezas.DataSource = ds3.Tables[0];
                CmNaturezas.DisplayMember = "Nome";
                CmNaturezas.ValueMember = "Codigo";
                ds3.Dispose();

                DataSet ds4 = new DataSet();
                // The two string arguments are passed through to CFOPDAL.GetCombo unchanged.
                ds4 = CFOPDAL.GetCombo("EF", "S");
                CmCFOP.DataSource = ds4.Tables[0];
                CmCFOP.DisplayMember = "Nome";
                CmCFOP.ValueMember = "Codigo";
                // Selects the configured CFOP; when that setting is empty, the first row's code is
                // used instead, which throws if the table has no rows and is then rethrown by the
                // catch below.
                CmCFOP.SelectedValue = Generico.CfopEntDentro;
                if (Generico.CfopEntDentro == "")
                    CmCFOP.SelectedValue = ds4.Tables[0].Rows[0]["Codigo"].ToString(); ;
                ds4.Dispose();

                DataSet dr5 = new DataSet();
                dr5 = CCustoDAL.GetCombo();
                CmCCustos.DataSource = dr5.Tables[0];
                CmCCustos.DisplayMember = "Nome";
                CmCCustos.ValueMember = "Codigo";
                // Same fallback as the CFOP combo: the configured cost centre, or the first listed
                // one when the setting is empty.
                CmCCustos.SelectedValue = Generico.CCusto;
                if (Generico.CCusto == "")
                    CmCCustos.SelectedValue = dr5.Tables[0].Rows[0]["Codigo"].ToString();
                dr5.Dispose();

                // Default header values from Comum and Generico; any matching key in the saved
                // memory further down replaces them.
                CmFilial.SelectedValue = Comum.CodFilial;
                CmFornecedorPedido.Text = Generico.Fornecedor;
                CmCompradores.SelectedValue = Generico.Vendedor;
                CmTransacao.SelectedValue = Generico.Operacao;
                CmData.Value = DateTime.Today.Date;
                CmDataEntrega.Value = DateTime.Today.Date;

                CmTransportadora.Text = Generico.Transportadora;

                // Saved choices are looked up by this form's Name and the current user code;
                // MemoriaDAL.Ler fills memoria.Memorias.
                Memoria memoria = new Memoria();
                memoria.Funcionalidade = Name;
                memoria.CodUsuario = Comum.CodUsuario;
                string ret = MemoriaDAL.Ler(memoria);
                // Each tuple is a key in C1 and a value in C2. Keys are checked independently,
                // unknown keys are ignored, and a repeated key leaves the last value in place.
                foreach (Tupla tupla in memoria.Memorias)
                {
                    if (tupla.C1 == "Filial")
                    {
                        CmFilial.SelectedValue = tupla.C2;
                    }
                    if (tupla.C1 == "Fornecedor")
                    {
                        CmFornecedorPedido.Text = tupla.C2;
                    }
                    if (tupla.C1 == "Operacao")
                    {
                        CmTransacao.SelectedValue = tupla.C2;
                    }
                    if (tupla.C1 == "CCusto")
                    {
                        CmCCustos.SelectedValue = tupla.C2;
                    }
                    if (tupla.C1 == "Comprador")
                    {
                        CmCompradores.SelectedValue = tupla.C2;
                    }
                    if (tupla.C1 == "Transportadora")
                    {
                        CmTransportadora.Text = tupla.C2;
                    }
                    if (tupla.C1 == "CFOP")
                    {
                        CmCFOP.SelectedValue = tupla.C2;
                    }
                    if (tupla.C1 == "Natureza")
                    {
                        CmNaturezas.SelectedValue = tupla.C2;
                    }
                    // Restores which minimum-stock rule was last chosen: MM, GP, SM or QP select
                    // the matching radio button. Any other value leaves the designer default.
                    if (tupla.C1 == "Minimo")
                    {
                        if (tupla.C2 == "MM")
                        {
                            CmMaiorMinimo.Checked = true;
                        }
                        if (tupla.C2 == "GP")
                        {
                            CmGiroPeriodo.Checked = true;
                        }
                        if (tupla.C2 == "SM")
                        {
                            CmSomatorioMix.Checked = true;
                        }
                        if (tupla.C2 == "QP")
                        {
                            CmQuantidadePedida.Checked = true;
                        }
                    }
                    // Restores the lead-time source: PPR uses each product's own PrazoEntrega and
                    // PPA uses the days typed in CmDias.
                    if (tupla.C1 == "Prazo")
                    {
                        if (tupla.C2 == "PPR")
                        {
                            CmPrazoProduto.Checked = true;
                        }
                        if (tupla.C2 == "PPA")
                        {
                            CmPrazoPadrao.Checked = true;
                        }
                    }
                    // The saved day count is copied as raw text; it is only checked with
                    // ConsistirNum when a search runs.
                    if (tupla.C1 == "PrazoPadrao")
                    {
                        CmDias.Text = tupla.C2;
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is wrapped with the form name and rethrown, so a failed
                // load does not reach Montagem or the grid setup.
                throw new Exception(Name + " - Falha na carga inicial. \n" + ex.Message);
            }

            // Montagem and the grid styling run outside the try, so their exceptions reach the
            // caller without the form-name wrapper.
            Montagem();
            UtilTortaVio.AlternaCorLinhasGrid(GridProdutos);
            UtilTortaVio.AlternaCorLinhasGrid(GridReposicao);
            UtilTortaVio.AlternaCorLinhasGrid(GridFornecedores);
            UtilTortaVio.AlternaCorLinhasGrid(GridPropostas);
            UtilTortaVio.AlternaCorLinhasGrid(GridExtrato);

            // Puts the selection on the first row of both product grids before the first search.
            GridProdutos.SelectedIndex = 0;
            GridReposicao.SelectedIndex = 0;

            CmTab.SelectedTab = CmAbaSelecao;
        }

        /// <summary>
        /// Recomputes turnover and restocking for all products. It reads the window dates and
        /// option controls, queries once, derives each product's figures in memory and then rebinds
        /// both grids. On failure it only shows a message, and the grids keep their previous lists.
        /// </summary>
        private void BtBuscar_Click(object sender, EventArgs e)
        {
            // New lists on each search keep earlier results out. The grids stay bound to the old
            // lists until the rebinding at the end, so a failed search leaves them unchanged.
            produtos = new List<ProdutoGiro>();
            reposicoes = new List<ProdutoGiro>();

            string sql = "";
            try
            {
                // The day count is truncated to whole days, for example a window of 10.7 days
                // gives 10. A zero or inverted window is raised to 1 so the averages below never
                // divide by zero.
                TimeSpan diferenca = CmGiroSup.Value.Subtract(CmGiroInf.Value);
                dias = (int)diferenca.TotalDays;
                if (dias < 1) dias = 1;

                sql = "";

                // One row per product, with name, brand, category, supplier, available quantity,
                // sale price, summed branch balance, unit, ABC curve, status and lead time, plus
                // the computed columns below.
                sql += " select ";
                sql += " Produtos.Codigo as Codigo, ";
                sql += " Produtos.Nome as ProdutoNome, ";
                sql += " Produtos.NomeExtra as ProdutoNomeExtra, ";
                sql += " ProdutosMarcas.Nome as Marca, ";
                sql += " ProdutosCategorias.Nome as Categoria, ";
                sql += " (RTRIM(Clifor.NomeReduzido) + ' ' + RTRIM(Clifor.Codigo)) as Fornecedor, ";
                sql += " coalesce((select Disponivel ";
                sql += "    from ProdutosDisponiveis ";
                sql += "   where Produtos.Codigo = ProdutosDisponiveis.Produto), 0) as Disponivel, ";
                sql += "  Produtos.PrecoVenda1 as Preco, ";
                sql += "  (select coalesce(sum(ProdutosFiliais.Saldo), 0) ";
                sql += "     from ProdutosFiliais ";
                sql += "    where ProdutosFiliais.Produto = Produtos.Codigo ";
                sql += "   ) as Saldo,  ";
                sql += " Produtos.Unidade as Unid, ";
                sql += " Produtos.CurvaABC as ABC, ";
                sql += " (select top 1 Clifor.Nome from Clifor where Clifor.Codigo = Produtos.Fornecedor) as FornecedorNome,  ";
                sql += " Produtos.Status as Status, ";
                sql += " Produtos.PrazoEntrega as PrazoEntrega, ";
                //Giro
                sql += " (select coalesce(sum(MVItens.Quantidade * MVItens.Proporcao), 0) ";
                sql += "    from MV, MVItens ";
                sql += "   where Produtos.Codigo = MVItens.Produto ";
                sql += "     and MVItens.SeqNota = MV.Seq ";
                sql += "     and MV.Status       = 'N' ";
                sql += "     and MV.TipoNota     <> 'S' ";
                sql += "     and MV.Fato         in ('SAI', 'SIN') ";
                // Both window ends are inserted into the SQL as yyyyMMdd literals, so times of day
                // are dropped.
                sql += "     and MV.DataEmissao between '" + CmGiroInf.Value.ToString("yyyyMMdd") + "' and '" + CmGiroSup.Value.ToString("yyyyMMdd") + "' ";
                sql += " ) as Giro, ";
                //ASair
                sql += " (select coalesce(sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao), 0) ";
                sql += "    from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                sql += "   where Produtos.Codigo = PedidosItens.Produto ";
                sql += "     and PedidosItens.Pedido    = Pedidos.Numero ";
                sql += "     and PedidosItens.Tipo      in ('N', 'B') ";
                sql += "     and Pedidos.Status         = 'A' ";
                sql += "     and Pedidos.Fato           in ('SAI', 'SIN') ";
                sql += "     and Pedidos.Data           >= '" + CmGiroInf.Value.ToString("yyyyMMdd") + "'  ";
                sql += " ) as ASair, ";
                //AChegar
                sql += " (select coalesce(sum((PedidosItens.QPedida - PedidosItens.QExpedida - PedidosItens.QCancelada) * PedidosItens.Proporcao), 0) ";
                sql += "    from Pedidos (ReadUncommitted), PedidosItens (ReadUncommitted) ";
                sql += "   where Produtos.Codigo        = PedidosItens.Produto ";
                sql += "     and PedidosItens.Pedido    = Pedidos.Numero ";
                sql += "     and PedidosItens.Tipo      = 'N' ";
                sql += "     and Pedidos.Status         = 'A' ";
                sql += "     and Pedidos.Fato           = 'ENT' ";
                sql += " ) as AChegar, ";
                //Total
                sql += " (select sum(Produtos.Saldo * Produtos.CustoMedio) ";
                sql += "    from Produtos (ReadUncommitted) ";
                sql += "   where Produtos.Natureza     = 'M' ";
                sql += "     and Produtos.Tipo         <> 'IMO' ";
                sql += " ) as Total, ";
                //Minimo
                sql += " (select coalesce(sum(ProdutosFiliais.QMinima), 0) ";
                sql += "    from ProdutosFiliais (ReadUncommitted) ";
                sql += "   where Produtos.Codigo = ProdutosFiliais.Produto ";
                sql += " ) as Minimo ";

                // These are inner joins, so a product appears only if its Marca, Categoria and
                // Fornecedor codes all match existing rows.
                sql += " from Produtos (ReadUncommitted), ";
                sql += "      Clifor (ReadUncommitted), ";
                sql += "      ProdutosMarcas (ReadUncommitted), ";
                sql += "      ProdutosCategorias (ReadUncommitted) ";
                sql += " where  Produtos.Natureza         = 'M' ";
                sql += "    and Produtos.Tipo             <> 'IMO' ";
                sql += "    and ProdutosMarcas.Codigo     = Produtos.Marca ";
                sql += "    and ProdutosCategorias.Codigo = Produtos.Categoria ";
                sql += "    and Clifor.Codigo             = Produtos.Fornecedor ";
                sql += " order by Produtos.Codigo ";

                DataSet ds = new DataSet();
                ds.Clear();
                // PesquisaDAL.Pesquisar fills ds with the query result; the loop below reads only
                // its first table.
                PesquisaDAL.Pesquisar(sql, ds, null);

                decimal Estoque = 0;
                decimal EstoqueDisponivel = 0;

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    DataRow r = ds.Tables[0].Rows[i];

                    ProdutoGiro p = new ProdutoGiro();

                    // Copies the display columns into the product model. Categoria goes into both
                    // IdCategoria and NomeCategoria, and the brand name goes into CodMarca.
                    p.Produto.Codigo = r["Codigo"]?.ToString() ?? "";
                    p.Produto.Nome = r["ProdutoNome"]?.ToString() ?? "";
                    p.Produto.NomeExtra = r["ProdutoNomeExtra"]?.ToString() ?? "";
                    p.Produto.CodMarca = r["Marca"]?.ToString() ?? "";
                    p.Preco = decimal.Parse(r["Preco"]?.ToString() ?? "0");
                    p.Saldo = decimal.Parse(r["Saldo"]?.ToString() ?? "0");
                    p.Produto.Unidade = r["Unid"]?.ToString() ?? "";
                    p.IdCategoria = r["Categoria"]?.ToString() ?? "";
                    p.NomeCategoria = r["Categoria"]?.ToString() ?? "";
                    p.Produto.CodMarca = r["Marca"]?.ToString() ?? "";
                    p.CurvaABC = r["ABC"]?.ToString() ?? "";
                    p.Fornecedor.Nome = r["Fornecedor"]?.ToString() ?? "";
                    p.Status = r["Status"]?.ToString() ?? "";
                    // PrazoEntrega is read twice: as a decimal into GiroPrazo and as an int into
                    // PrazoEntrega, which the options below may change.
                    p.GiroPrazo = decimal.Parse(r["PrazoEntrega"]?.ToString() ?? "0");

                    p.Giro = decimal.Parse(r["Giro"]?.ToString() ?? "0");
                    p.AChegar = decimal.Parse(r["AChegar"]?.ToString() ?? "0");
                    p.ASair = decimal.Parse(r["ASair"]?.ToString() ?? "0");
                    // The form-wide total is replaced on each row rather than added to.
                    total = decimal.Parse(r["Total"]?.ToString() ?? "0");
                    p.Minimo = decimal.Parse(r["Minimo"]?.ToString() ?? "0");
                    p.PrazoEntrega = int.Parse(r["PrazoEntrega"]?.ToString() ?? "0");
                    // Stock value is the branch balance times sale price, not times cost.
                    p.Valor = p.Saldo * p.Preco;
                    p.Disponivel = decimal.Parse(r["Disponivel"]?.ToString() ?? "0");

                    //Dias da entrega
                    if (CmPrazoPadrao.Checked)
                    {
                        if (Modelo._Util.Util.ConsistirNum(CmDias.Text, 0) == "")
                        {
                            p.PrazoEntrega = int.Parse(CmDias.Text);
                        }
                    }
                    // A zero lead time becomes 1, so the minimum and the restock amount below
                    // always include at least one day of demand.
                    if (p.PrazoEntrega == 0)
                        p.PrazoEntrega = 1;

                    // Daily average over the window and its 30-day equivalent; for example Giro 90
                    // over dias 30 gives Media 3 and Media30 90.
                    p.Media = p.Giro / dias;
                    p.Media30 = p.Giro / dias * 30;

                    // Projected availability is current available quantity plus incoming open
                    // orders minus outgoing open orders.
                    p.Disponivel = p.Disponivel + p.AChegar - p.ASair;

                    // Coverage in days; it stays 0 for a product with no sales so that no division
                    // by zero happens. For example Disponivel 30 with Media 3 gives Duracao 10.
                    p.Duracao = 0;
                    if (p.Media > 0)
                        p.Duracao = p.Disponivel / p.Media;

                    // From here on Giro holds the daily average rather than the window total, and
                    // that is what the grids show.
                    p.Giro = p.Media;

                    decimal Minimo = 0;
                    // Demand over the lead time; for example Media 3 with PrazoEntrega 5 gives 15.
                    Minimo = p.Giro * p.PrazoEntrega;


                    // Minimum rule: MaiorMinimo keeps the larger of the stored branch minimum and
                    // lead-time demand, GiroPeriodo uses lead-time demand, and QuantidadePedida
                    // uses the outgoing open quantity. With SomatorioMix checked none of these
                    // branches runs, so the summed QMinima stays.
                    if (CmMaiorMinimo.Checked)
                    {
                        if (Minimo > p.Minimo)
                            p.Minimo = Minimo;
                    }
                    if (CmGiroPeriodo.Checked)
                    {
                        p.Minimo = Minimo;
                    }
                    if (CmQuantidadePedida.Checked)
                    {
                        p.Minimo = p.ASair;
                    }


                    // A negative balance counts as a shortfall: its absolute value is added to the
                    // restock amount and usable stock is taken as zero. For example Saldo -4 gives
                    // Estoque 4 and EstoqueDisponivel 0.
                    Estoque = 0;
                    EstoqueDisponivel = p.Saldo;

                    if (p.Saldo < 0)
                    {
                        Estoque = decimal.Negate(p.Saldo);
                        EstoqueDisponivel = 0;
                    }

                    // The target is the minimum plus lead-time demand plus any shortfall, and it
                    // is compared with the branch balance Saldo, not the projected Disponivel. For
                    // example Minimo 15, PrazoEntrega 5, Media 3 and Saldo 10 give 15 + 15 + 0 =
                    // 30, which is more than 10, so ARepor is 20.
                    p.ARepor = p.Minimo + p.PrazoEntrega * p.Media + Estoque;

                    // When stock covers the target, nothing is restocked and the excess is stock
                    // minus lead-time demand, floored at zero. For example Saldo 50 against target
                    // 30 gives ARepor 0 and Excesso 50 - 15 = 35.
                    p.Excesso = 0;
                    if (p.ARepor > EstoqueDisponivel)
                    {
                        p.ARepor = p.ARepor - EstoqueDisponivel;
                    }
                    else
                    {
                        p.ARepor = 0;
                        p.Excesso = EstoqueDisponivel - p.Media * p.PrazoEntrega;
                        if (p.Excesso < 0) p.Excesso = 0;
                    }

                    // Every product goes to the full list; only those with a positive restock
                    // amount also go to the restock list.
                    produtos.Add(p);

                    if (p.ARepor > 0)
                    {
                        reposicoes.Add(p);
                    }
                }

                // Setting DataSource to null first makes each grid drop its previous list before
                // it binds the new one.
                GridProdutos.DataSource = null;
                GridProdutos.DataSource = produtos;
                GridReposicao.DataSource = null;
                GridReposicao.DataSource = reposicoes;
            }
            catch (Exception ex)
            {
                // Errors are shown and not rethrown, so the form stays open with the grids still
                // showing the previous search.
                MessageBox.Show(Name + " - Falha na busca de produtos.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
