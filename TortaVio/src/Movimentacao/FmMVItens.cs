/*
 * Lets the user add and edit the items of one movement document (`MV`), along with its taxes,
 * expenses, deductions, lots and series. `fm_Load` fills the lookup combos, works out the in-state
 * flag `dentro` and recalculates the document with `MVDAL.CalculoParcial` before showing its
 * totals and lists. Item entry runs through the focus handlers in tab order. `CmItem` picks or
 * proposes an item number, and `CmProduto` resolves the product, its price, availability, CFOP and
 * CCT. Each data field checks its text with an `MVDAL.Consisti*` call and flags problems on
 * `CmErro`, and `Editar` saves the item. Lookup dialogs opened with F1 hand their choice back
 * through `Comum.PesquisaColuna1`, and `Comum.Prosseguir` is cleared when the form is abandoned
 * with F12.
 */
using Modelo;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Pesquisa;
using System;
using System.Data;
using System.Windows.Forms;
using TortaVio.Configuracao;
using TortaVio._Util;

namespace TortaVio.Movimentacao
{
    public partial class FmMVItens : Form
    {
        /// <summary>
        /// Document being edited. The second constructor replaces it. `fm_Load` reads its `Filial`,
        /// `Agente`, `Fato`, `Vendedor` and `Itens`, so these must be filled before the form is
        /// shown.
        /// </summary>
        public MV nota = new MV();
        MVItem item = new MVItem();
        public string fato = "SAI";
        /// <summary>
        /// In-state flag, "S" or "N". `fm_Load` recomputes it, then uses it to filter the CFOP
        /// combo, and every CFOP check in this form passes it along.
        /// </summary>
        public string dentro = "S";
        /// <summary>
        /// True only after F10, false after F11 and on load; set just before `Avanco` runs.
        /// </summary>
        private Boolean ajusteImpostos = false;
        #region
        private Button CmAvancar;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private TabControl tabLancamento;
        private TabPage CmItens;
        private TabPage CmDespesasDeducoes;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TextBox textBox1;
        private Label label7;
        private TextBox textBox2;
        private Label label12;
        private TabPage tabPage4;
        private Button CmVoltar;
        private Button CmCalcular;
        private DataGridView CmDespesas;
        private TextBox CmTexto;
        private Label label17;
        private Label label14;
        private Label label10;
        private TextBox CmValor;
        private TextBox CmProdutoNome;
        private Label label6;
        private TextBox CmDescontoValor;
        private Label label5;
        private TextBox CmDescontoPerc;
        private Label label4;
        private TextBox CmDisponibilidade;
        private Button CmExcluir;
        private Label label3;
        private TextBox CmVrUnitario;
        private Label label2;
        private TextBox CmQuantidade;
        private Label label1;
        private TextBox CmProduto;
        private Label label9;
        private TextBox CmItem;
        private Button CmEditar;
        private ComboBox CmDespesaCodigo;
        private Label label15;
        private ComboBox CmDespesaDentroFora;
        private Label label21;
        private Button CmDespesaEditar;
        private TextBox CmDespesaTexto;
        private Label label25;
        private Label label24;
        private TextBox CmDespesaValor;
        private Label label32;
        private Label label28;
        private ComboBox CmDeducaoTipoReceita;
        private Label label30;
        private Button CmDeducaoEditar;
        private Label CmDeducaoBaseCaption;
        private ComboBox CmDeducaoOperacao;
        private Label CmO;
        private ComboBox CmDeducaoCodigo;
        private Label label31;
        private DataGridView CmDeducoes;
        private Panel panel2;
        private Panel panel1;
        private TabPage tabPage1;
        private ListView cmSeriesProdutos;
        private ListView cmLotes;
        private TextBox CmDeducaoValor;
        private TextBox CmDeducaoAliquota;
        private TextBox CmDeducaoBase;
        private ComboBox CmCFOP;
        private Label label22;
        private TextBox CmDescontoValorGeral;
        private Label label29;
        private TextBox CmDescontoPercGeral;
        private Panel panel3;
        private Label CmValorNota;
        private Label CmDescontos;
        private Label CmAcrescimos;
        private Label CmImpostoADebito;
        private Label CmImpostoACredito;
        private Label CmServico;
        private Label CmMercadoria;
        private Label CmISS;
        private Label CmST;
        private Label CmICMS;
        private Label CmIPI;
        private Label CmVolume;
        private Label CmPesoBruto;
        private Label label33;
        private Label label35;
        private Label label40;
        private Label label41;
        private Label label42;
        private Label label43;
        private Label label44;
        private Label CmPesoLiquido;
        private Label label26;
        private Label label27;
        private Label label34;
        private Label label36;
        private Label label37;
        private Label label38;
        private Label label39;
        private Label label13;
        private Label label11;
        private Label label19;
        private Label label18;
        private Button CmAjustar;
        private Label label23;
        private Button CmBuscar;
        private Label label20;
        private TextBox CmQuantidadeComposta;
        private TextBox CmProdutoComposto;
        private Label label16;
        private Label CmProdutoCompostoNome;
        private GroupBox groupBox1;
        private RadioButton CmOrigemComposicao;
        private RadioButton CmOrigemEngenharia;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmImpostosSync;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridItens;
        private Label label45;
        private TextBox CmUnidade;
        private Label label47;
        private TextBox TbQuantidadeReal;
        private Label label46;
        private TextBox TbMultiplicador;
        private ComboBox CbCCT;
        private System.ComponentModel.IContainer components = null;
        private Label label8;
        #endregion
        /// <summary>
        /// Designer constructor; leaves `nota` as the fresh `MV` from its initializer.
        /// </summary>
        public FmMVItens()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Keeps the given document as `nota`, so `fm_Load` works on the caller's data instead of
        /// an empty `MV`.
        /// </summary>
        public FmMVItens(MV nota)
        {
            InitializeComponent();
            this.nota = nota;
        }
        /// <summary>
        /// Order matters here: the combos are bound first, `dentro` is computed before the CFOP
        /// combo is filtered with it, and `CalculoParcial` runs before `Montagem` and the
        /// `Mostrar*` calls so the displayed totals match the current items.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            this.ajusteImpostos = false;
            // General discount starts at zero on every load; nothing is read back from the
            // document here.
            CmDescontoPercGeral.Text = 0.ToString();
            CmDescontoValorGeral.Text = 0.ToString();
            DataSet ds = new DataSet();
            ds = DespesaDAL.GetCombo();
            CmDespesaCodigo.DataSource = ds.Tables[0];
            CmDespesaCodigo.DisplayMember = "Nome";
            CmDespesaCodigo.ValueMember = "Codigo";
            // Preselects the first expense row. Indexing `Rows[0]` assumes `DespesaDAL.GetCombo`
            // returns at least one row.
            CmDespesaCodigo.SelectedValue = ds.Tables[0].Rows[0][ "Codigo"].ToString();
            CmDespesaCodigo.Text = ds.Tables[0].Rows[0][ "Nome"].ToString();
            ds.Dispose();
            CmDespesaDentroFora.DataSource = MVDespesa.FlagsDentroFora;
            CmDespesaDentroFora.DisplayMember = "nome";
            CmDespesaDentroFora.ValueMember = "codigo";
            CmDeducaoCodigo.DataSource = Deducao.Tipos;
            CmDeducaoCodigo.ValueMember = "C1";
            CmDeducaoCodigo.DisplayMember = "C2";
            CmDeducaoOperacao.DataSource = Deducao.Operacoes;
            CmDeducaoOperacao.ValueMember = "C1";
            CmDeducaoOperacao.DisplayMember = "C2";
            CmDespesaValor.Text = 0.ToString();
            CmDeducaoBase.Text = 0.ToString();
            CmDeducaoAliquota.Text = 0.ToString();
            CmDeducaoBase.Text = 0.ToString();
            CmDeducaoTipoReceita.DataSource = ReceitaTipoDAL.GetTable();
            CmDeducaoTipoReceita.DisplayMember = "Nome";
            CmDeducaoTipoReceita.ValueMember = "Codigo";
            // Defaults to out-of-state and becomes "S" when the branch and agent states match
            // after trimming (for example "SP" and "SP "), or when the fact is SIN or EIN,
            // whatever the states.
            dentro = "N";
            if (this.nota.Filial.Estado.Trim() == this.nota.Agente.Estado.Trim())
            {
                dentro = "S";
            }
            if (this.nota.Fato.Trim() == "SIN")
            {
                dentro = "S";
            }
            if (this.nota.Fato.Trim() == "EIN")
            {
                dentro = "S";
            }
            // CFOP choices depend on both the fact and `dentro`; the first row is preselected, so
            // at least one row is assumed here as well.
            DataSet ds2 = CFOPDAL.GetCombo(this.nota.Fato, dentro);
            CmCFOP.DataSource = ds2.Tables[0];
            CmCFOP.DisplayMember = "Nome";
            CmCFOP.ValueMember = "Codigo";
            CmCFOP.SelectedValue = ds2.Tables[0].Rows[0][ "Codigo"].ToString();
            CmCFOP.Text = ds2.Tables[0].Rows[0][ "Nome"].ToString();
            ds2.Dispose();
            CbCCT.DataSource = CCTDAL.GetCombo().Tables[0];
            CbCCT.DisplayMember = "Nome";
            CbCCT.ValueMember = "Id";
            // Recalculates the document before anything is displayed.
            MVDAL.CalculoParcial(this.nota);
            Montagem();
            UtilTortaVio.AlternaCorLinhasGrid(CmImpostosSync);
            UtilTortaVio.AlternaCorLinhasGrid(GridItens);
            MostrarTotais(nota);
            MostrarItens();
            MostrarImpostos();
            MostrarDespesas();
            MostrarDeducoes();
            MostrarLotes();
            MostrarSeries();
        }
        /// <summary>
        /// F12 clears `Comum.Prosseguir` before closing, so the caller can tell the user backed
        /// out. F10 and F11 both advance and differ only in the `ajusteImpostos` flag they set
        /// first.
        /// </summary>
        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                Comum.Prosseguir = false;
                base.Close();
            }
            if (e.KeyCode == Keys.F10)
            {
                this.ajusteImpostos = true;
                this.Avanco();
            }
            if (e.KeyCode == Keys.F11)
            {
                this.ajusteImpostos = false;
                this.Avanco();
            }
        }
        /// <summary>
        /// Proposes the number after the current item count on entry; with 3 items the field shows
        /// "4".
        /// </summary>
        private void CmItem_Enter(object sender, EventArgs e)
        {
            CmItem.Text = (this.nota.Itens.Count + 1).ToString();
        }
        /// <summary>
        /// The number must pass the 1 to 9999999 range check or focus moves to `CmVoltar`. A valid
        /// number loads the matching item for editing, or a blank item carrying the seller code for
        /// a new one.
        /// </summary>
        private void CmItem_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmItem, "");
            if (Util.ConsistirNum(this.CmItem.Text, 0, 1M, 9999999M) != "")
            {
                this.CmErro.SetError(this.CmItem, "Número de item inválido.");
                this.CmVoltar.Focus();
                return;
            }
            this.CmExcluir.Enabled = false;
            MVItem mVItem = new MVItem();
            mVItem.Item = int.Parse(this.CmItem.Text);
            this.CmEditar.Text = "Incluir Item";
            mVItem.CodVendedor = nota.Vendedor.Codigo;
            // The loop does not stop at a match, so if two items shared a number the last one
            // would be shown; a match also turns the button into "Editar Item" and enables delete.
            for (int i = 0; i < this.nota.Itens.Count; i++)
            {
                if (mVItem.Item == this.nota.Itens[i].Item)
                {
                    this.CmEditar.Text = "Editar Item";
                    this.CmExcluir.Enabled = true;
                    mVItem = this.nota.Itens[i];
                }
            }
            this.CmProduto.Text = mVItem.CodSecundario;
            this.CmProdutoNome.Text = mVItem.Nome;
            this.CmQuantidade.Text = mVItem.Quantidade.ToString();
            this.CmUnidade.Text = mVItem.Produto.Unidade;
            TbMultiplicador.Text = mVItem.Proporcao.ToString();
            TbQuantidadeReal.Text = mVItem.QuantidadeReal.ToString();
            this.CmVrUnitario.Text = mVItem.VrUnit.ToString();
            this.CmDescontoPerc.Text = mVItem.DescontoPartePerc.ToString();
            this.CmDescontoValor.Text = mVItem.DescontoParteValor.ToString();
            this.CmValor.Text = mVItem.Valor.ToString();
            this.CmTexto.Text = mVItem.Texto.Trim();
        }
        /// <summary>
        /// Resolves the typed code to a product and builds the item from it, so that every later
        /// field shows rule-based prices, availability, CFOP and CCT. Any failure sets an error and
        /// moves focus back to `CmItem`.
        /// </summary>
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            bool produto_encontrado = false;
            // The item number is checked again because the user can reach this field without
            // leaving `CmItem` validly.
            if (Util.ConsistirNum(this.CmItem.Text, 0, 1M, 9999999M) != "")
            {
                this.CmErro.SetError(this.CmItem, "Número de item inválido.");
                this.CmItem.Focus();
                return;
            }
            this.CmErro.SetError(this.CmProduto, "");
            Produto produto = new Produto();
            produto.Codigo = CmProduto.Text.Trim();
            // A blank code just returns to the item field, without an error.
            if (produto.Codigo == "")
            {
                this.CmItem.Focus();
                return;
            }
            string msg = "";
            // `ProdutoDAL.Ler` fills `produto` in place; an empty message is treated as found.
            msg = ProdutoDAL.Ler(produto);
            if (msg == "")
            {
                produto_encontrado = true;
            }
            if (produto_encontrado == false)
            {
                // Fallback: the text is tried as a GTIN. A non-empty result is a product code,
                // which replaces the typed text in the field once it reads successfully.
                string prodGTIN = ProdutoDAL.LerPorGTIN(produto.Codigo);
                if (prodGTIN != "")
                {
                    produto.Codigo = prodGTIN.Trim();
                    msg = ProdutoDAL.Ler(produto);
                    if (msg == "")
                    {
                        this.CmProduto.Text = produto.Codigo;
                        produto_encontrado = true;
                    }
                }
            }
            if (produto_encontrado == false)
            {
                // Offers a search seeded with the typed text. If the dialog leaves a code in
                // `Comum.PesquisaColuna1`, the code is written to the field and focus returns
                // there, so this handler runs again with that code on the next leave.
                if (CmProduto.Text.Trim() != "")
                {
                    string text = "Não existe produto com este código." + Environment.NewLine;
                    text = text + "Pesquisar por " + CmProduto.Text.Trim() + " no cadastro de produtos?";
                    DialogResult dialogResult = MessageBox.Show(text, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        FmProdutosPesq fmProdutosPesq = new FmProdutosPesq(CmProduto.Text.Trim(), true);
                        fmProdutosPesq.ShowDialog();
                        if (Comum.PesquisaColuna1.Equals("") == false)
                        {
                            this.CmProduto.Text = Comum.PesquisaColuna1;
                            this.CmProduto.Focus();
                            return;
                        }
                    }
                }
            }
            if (produto_encontrado == false)
            {
                this.CmErro.SetError(this.CmProduto, "Código de produto inválido ou inexistente.");
                this.CmItem.Focus();
                return;
            }
            // A found product still fails if `ConsistirProduto` reports a branch restriction, or
            // if its status is not "A".
            if (produto_encontrado == true)
            {
                if (MVDAL.ConsistirProduto(CmProduto.Text.Trim(), this.nota.Filial.Codigo).Equals("") == false)
                {
                    this.CmErro.SetError(this.CmProduto, "Produto com restrição de filial.");
                    this.CmItem.Focus();
                    return;
                }
                if (produto.Status != "A")
                {
                    this.CmErro.SetError(this.CmProduto, "Produto inativo.");
                    this.CmItem.Focus();
                    return;
                }
            }
            // Starts a new item of quantity 1 priced by `RegraPrecoDAL.Integrar`. The table,
            // minimum and maximum prices are then scaled by the secondary code's proportion; a
            // table price of 10 with proportion 12 becomes 120.
            MVItem mVItem = new MVItem();
            mVItem.CodSecundario = CmProduto.Text.Trim();
            mVItem.Item = int.Parse(this.CmItem.Text);
            mVItem.Produto = produto;
            mVItem.Nome = produto.Nome;
            mVItem.NomeExtra = produto.NomeExtra;
            mVItem.Unidade = produto.Unidade;
            mVItem.Quantidade = 1M;
            RegraPrecoDAL.Integrar(this.nota, mVItem);
            mVItem.PrecoUnitTabela *= produto.Secundario.Proporcao;
            mVItem.PrecoUnitTabelaMin *= produto.Secundario.Proporcao;
            mVItem.PrecoUnitTabelaMax *= produto.Secundario.Proporcao;
            mVItem.VrUnit = mVItem.PrecoUnitTabela;
            int num = int.Parse(this.CmItem.Text);
            // Only the first item with this number is looked at. If it has the same secondary
            // code, it is reused and repriced, which keeps its quantity and discounts. A different
            // code leaves the fresh item in place, so the product is replaced.
            for (int i = 0; i < this.nota.Itens.Count; i++)
            {
                if (num == this.nota.Itens[i].Item)
                {
                    if (mVItem.CodSecundario == this.nota.Itens[i].CodSecundario)
                    {
                        mVItem = this.nota.Itens[i];
                        RegraPrecoDAL.Integrar(this.nota, mVItem);
                        mVItem.PrecoUnitTabela *= produto.Secundario.Proporcao;
                        mVItem.PrecoUnitTabelaMin *= produto.Secundario.Proporcao;
                        mVItem.PrecoUnitTabelaMax *= produto.Secundario.Proporcao;
                    }
                    break;
                }
            }
            // Real quantity is quantity times proportion: quantity 3 with proportion 12 gives 36.
            mVItem.Proporcao = mVItem.Produto.Secundario.Proporcao;
            mVItem.QuantidadeReal = mVItem.Quantidade * mVItem.Proporcao;
            this.CmProdutoNome.Text = mVItem.Produto.Nome.Trim();
            this.CmQuantidade.Text = mVItem.Quantidade.ToString();
            TbMultiplicador.Text = mVItem.Proporcao.ToString();
            TbQuantidadeReal.Text = mVItem.QuantidadeReal.ToString();
            this.CmUnidade.Text = produto.Unidade.Trim();
            decimal disp = 0M;
            // Availability is computed only for nature "M"; any other nature shows 0. The stock
            // figure is truncated by the product's `Multiplo`. Other lines of the same product in
            // this document are then subtracted, so 50 in stock with another line using 12 shows
            // 38.
            if (produto.Natureza == "M")
            {
                disp = Persistencia.Cadastro.ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, produto.Codigo, this.nota.Filial.Codigo, nota.CodCCusto);
                disp = Util.Truncar(disp, produto.Multiplo);
                foreach (var it in nota.Itens)
                {
                    if (it.Item != mVItem.Item)
                    {
                        if (produto.Codigo.Trim() == it.Produto.Codigo.Trim())
                        {
                            disp -= it.QuantidadeReal;
                        }
                    }
                }
            }
            this.CmDisponibilidade.Text = disp.ToString();
            // Truncates the discount toward zero at two decimals: 12.345 becomes 12.34.
            mVItem.Desconto = decimal.Truncate(mVItem.Desconto * 100M) / 100M;
            this.CmVrUnitario.Text = Util.Truncar(mVItem.VrUnit, 8).ToString();
            this.CmDescontoPerc.Text = mVItem.DescontoPartePerc.ToString();
            this.CmDescontoValor.Text = mVItem.DescontoParteValor.ToString();
            this.CmValor.Text = mVItem.Valor.ToString();
            // A grade-controlled product needs a grade code on its secondary code. Only the error
            // mark is set here; processing continues.
            if (produto.Grade == "S")
            {
                if (produto.Secundario.CodGrade == "")
                {
                    this.CmErro.SetError(this.CmProduto, "Produto com controle de grade. Falta especificação de grade. Código inválido.");
                }
            }
            // `RegraCFOPDAL.Integrar` decides the item's CFOP and the combo follows it. A CFOP
            // that fails `PedidoDAL.ConsistirCFOP` is flagged and reported in a message box, but
            // the item is kept as built.
            RegraCFOPDAL.Integrar(this.nota, mVItem);
            this.CmCFOP.SelectedValue = mVItem.CFOP.Codigo;
            this.CmErro.SetError(this.CmCFOP, "");
            if (PedidoDAL.ConsistirCFOP(this.nota.Fato, mVItem.CFOP.Codigo, "N", dentro).Equals("") == false)
            {
                this.CmErro.SetError(this.CmCFOP, "CFOP inválido");
                MessageBox.Show(this.Name + " - Erro no CFOP informado ou definido em regra." + "\n\n" + mVItem.CFOP.Codigo.Trim() + " " + mVItem.CFOP.Nome, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            // Facts STF/ETF and SIN/EIN force fixed CCT ids; for other facts the item's CCT id is
            // left as it was, and the combo shows it.
            if (this.nota.Fato.Trim() == "STF" || this.nota.Fato.Trim() == "ETF")
            {
                mVItem.CCT.Id = "410002";
            }
            if (this.nota.Fato.Trim() == "SIN" || this.nota.Fato.Trim() == "EIN")
            {
                mVItem.CCT.Id = "410999";
            }
            CbCCT.SelectedValue = mVItem.CCT.Id;
        }
        /// <summary>
        /// Clears the shared result before opening the search, so an earlier dialog's choice is not
        /// taken as this one's.
        /// </summary>
        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                FmProdutosPesq fmProdutosPesq = new FmProdutosPesq();
                fmProdutosPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }
        private void CmProdutoNome_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmProdutoNome, "");
            if (MVDAL.ConsistirNome(this.CmProdutoNome.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmProdutoNome, "Nome inválido.");
            }
        }
        /// <summary>
        /// An invalid quantity clears the real quantity. An invalid multiplier is reset to 1, and
        /// the method returns without recomputing. Otherwise the real quantity is quantity times
        /// multiplier, truncated with precision 8: 2.5 × 12 gives 30.
        /// </summary>
        private void CmQuantidade_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmQuantidade, "");
            if (MVDAL.ConsistirQuantidade(this.CmQuantidade.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmQuantidade, "Quantidade inválida");
                TbQuantidadeReal.Text = "";
                return;
            }
            if (MVDAL.ConsistirMultiplicador(this.TbMultiplicador.Text).Equals("") == false)
            {
                this.TbMultiplicador.Text = 1.ToString();
                return;
            }
            decimal num = decimal.Parse(this.CmQuantidade.Text);
            decimal num2 = decimal.Parse(this.TbMultiplicador.Text);
            this.TbQuantidadeReal.Text = Util.Truncar(num * num2, 8).ToString();
        }
        /// <summary>
        /// Only marks the error; the text stays and nothing else is recalculated here.
        /// </summary>
        private void CmVrUnitario_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmVrUnitario, "");
            if (MVDAL.ConsistirPrecoUnitario(this.CmVrUnitario.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmVrUnitario, "Valor unitário inválido");
            }
        }
        private void CmDescontoPerc_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmDescontoPerc, "");
            if (MVDAL.ConsistirDescontoPerc(this.CmDescontoPerc.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmDescontoPerc, "Desconto percentual inválido");
            }
        }
        private void CmDescontoValor_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmDescontoValor, "");
            if (MVDAL.ConsistirDescontoValor(this.CmDescontoValor.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmDescontoValor, "Desconto em valor inválido");
            }
        }
        /// <summary>
        /// With no selection, `SelectedValue` is null, and an empty code is checked instead, using
        /// the fact and `dentro` from load.
        /// </summary>
        private void CmCFOP_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmCFOP, "");
            string cFOP = this.CmCFOP.SelectedValue?.ToString() ?? "";
            if (MVDAL.ConsistirCFOP(this.nota.Fato, cFOP, dentro).Equals("") == false)
            {
                this.CmErro.SetError(this.CmCFOP, "CFOP inválido");
            }
        }
        /// <summary>
        /// F1 search for CFOP; a chosen code is applied by value, so it only takes effect if the
        /// combo's bound table contains it.
        /// </summary>
        private void CmCFOP_KeyDown(object sender, KeyEventArgs e)
        {
            string key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                Comum.PesquisaColuna1 = "";
                FmCFOPPesq fmCFOPPesq = new FmCFOPPesq();
                fmCFOPPesq.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmCFOP.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }
        /// <summary>
        /// Checks the selected CCT id, with an empty id when nothing is selected, and only sets or
        /// clears the error mark.
        /// </summary>
        private void CbCCT_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CbCCT, "");
            string cFOP = CbCCT.SelectedValue?.ToString() ?? "";
            if (MVDAL.ConsistirCCT(cFOP) != "")
            {
                CmErro.SetError(CbCCT, "CCT inválido");
            }
        }
        /// <summary>
        /// Same F1 pattern as the other lookups: clear the shared result, show the dialog, apply a
        /// non-empty choice by value.
        /// </summary>
        private void CbCCT_KeyDown(object sender, KeyEventArgs e)
        {
            string key = e.KeyCode.ToString().Trim();
            if(key=="F1")
            {
                Comum.PesquisaColuna1 = "";
                FmCCTPesq fm = new FmCCTPesq();
                fm.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CbCCT.SelectedValue = Comum.PesquisaColuna1;
                }
            }
        }
        /// <summary>
        /// The item text is checked only for the error mark; it does not block saving here.
        /// </summary>
        private void CmTexto_Leave(object sender, EventArgs e)
        {
            this.CmErro.SetError(this.CmTexto, "");
            if (MVDAL.ConsistirTextoItem(this.CmTexto.Text).Equals("") == false)
            {
                this.CmErro.SetError(this.CmTexto, "Texto inválido");
            }
        }
        private void CmEditar_Click(object sender, EventArgs e)
        {
            this.Editar();
        }
        /// <summary>
        /// An invalid item number sends focus back to `CmItem` and stops here. An invalid CFOP is
        /// only marked, so the automatic save below can still run with it.
        /// </summary>
        private void CmEditar_Enter(object sender, EventArgs e)
        {
            if (Util.ConsistirNum(this.CmItem.Text, 0, 1M, 9999999M) != "")
            {
                this.CmErro.SetError(this.CmItem, "Número de item inválido.");
                this.CmItem.Focus();
                return;
            }
            if (MVDAL.ConsistirCFOP(this.nota.Fato, this.CmCFOP.SelectedValue?.ToString() ?? "", dentro).Equals("") == false)
            {
                this.CmErro.SetError(this.CmCFOP, "CFOP inválido");
            }
            // Tabbing onto the button with a number past the last item saves the new item straight
            // away. Existing items need an explicit click; a mouse click leaves the edit to its Click.
            if (int.Parse(this.CmItem.Text) > this.nota.Itens.Count && MouseButtons == MouseButtons.None)
            {
                this.Editar();
            }
        }
    }
}
