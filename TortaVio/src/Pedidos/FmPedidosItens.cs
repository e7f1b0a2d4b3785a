/*
 * A Windows Forms dialog where the user adds or edits the line items of the Pedido handed to its
 * constructor. On load it fills the combos from the DAL classes, restores this user's saved
 * choices and binds the grids to pedido.Itens. Focus moves through the item number, then the
 * product code, then quantities and prices. Leaving the item field loads an existing item. Leaving
 * the product field looks the product up, builds a new PedidoItem with CFOP and price rules, and
 * shows stock. F11 and F12 close the form and report the outcome through Comum.Prosseguir. The
 * handlers share pedido, produto, dentro and similarPesquisado.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Modelo._Util;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using TortaVio.Pesquisa;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosItens : System.Windows.Forms.Form
    {
        #region
        private System.Windows.Forms.Button BtAvancar;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabControl CmAbas;
        private System.Windows.Forms.TabPage CmItens;
        private System.Windows.Forms.TabPage CmDespesasDeducoes;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button CmVoltar;
        private System.Windows.Forms.Button BtCalculoParcial;
        private System.Windows.Forms.Button CmEditar;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox CmPreco;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox CmQuantidade;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox TbProduto;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox TbItem;
        private System.Windows.Forms.Button CmExcluir;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox CmValor;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TbProdutoNome;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox CmDescontoValor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox CmDescontoPerc;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CmDisponibilidade;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox CmQCancelada;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox CmTipoPedido;
        private System.Windows.Forms.TextBox TbObservacao;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox CmTotalPedido;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox CmVrMercadoria;
        private System.Windows.Forms.TextBox CmAcrescimos;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox CmDescontos;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox CmVrServico;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox CmPesoLiquido;
        private System.Windows.Forms.TextBox CmPesoBruto;
        private System.Windows.Forms.TextBox CmVolume;
        private System.Windows.Forms.TextBox CmIPI;
        private System.Windows.Forms.TextBox CmICMS;
        private System.Windows.Forms.TextBox CmST;
        private System.Windows.Forms.TextBox CmISS;
        private System.Windows.Forms.TextBox CmTitulo;
        private System.Windows.Forms.TextBox CmDescontoValorGeral;
        private System.Windows.Forms.TextBox CmDescontoPercGeral;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.ComboBox CmCFOP;
        private System.Windows.Forms.TabPage CmAbaExtrato;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox CmProdutoExtrato;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.DateTimePicker CmAteExtrato;
        private System.Windows.Forms.TextBox CmFilialLista;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button CmBuscarExtrato;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.DateTimePicker CmDesdeExtrato;
        private System.Windows.Forms.ListView cmExtrato;
        private System.Windows.Forms.TextBox CmCliforLista;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox CmAjustarImpostos;
        private System.Windows.Forms.TabPage CmAbaProduto;
        private System.Windows.Forms.ListView CmSimilares;
        private System.Windows.Forms.TextBox CmProdutoSaldoDisponivel;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox CmProdutoTexto;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox CmProdutoReservado;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox CmProdutoMarca;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox CmProdutoNomeExtra;
        private System.Windows.Forms.TextBox CmProdutoExterno;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.TextBox CmProdutoLocalizacaoDeposito;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox CmProdutoLocalizacao;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox CmProdutoSaldoFilial;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.TextBox CmProdutoSaldoGeral;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.TextBox CmProdutoNome2;
        private System.Windows.Forms.TextBox CmProdutoCodigo;
        private System.Windows.Forms.Label label53;
        private System.Windows.Forms.PictureBox CmImagem;
        private System.Windows.Forms.ListView CmMix;
        private System.Windows.Forms.ListView CmCCustos;
        private System.Windows.Forms.TextBox CmItemExterno;
        private System.Windows.Forms.Label label54;
        private System.Windows.Forms.TextBox CmPedidoExterno;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.ComboBox CmFormaEntrega;
        private SfDataGrid CmItensSync;
        private SfDataGrid CmImpostosSync;
        private System.Windows.Forms.CheckBox CkMostrarSimilares;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.TextBox TbPeso;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.TextBox TbVolume;
        private System.Windows.Forms.Label LbQualidade;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.TextBox TbMultiplicador;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.TextBox TbUnidade;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox TbQuantidadeReal;
        private SfDataGrid GridDespesas;
        private SfDataGrid GridDeducoes;
        private Label label7;
        private ComboBox CbCCT;
        private Label label12;
        private Label label26;
        private Label label27;
        private Label label34;
        private Label label36;
        private Label label37;
        private Label label38;

        #endregion

        public Pedido pedido = new Pedido();
        private PedidoItem item = new PedidoItem();
        /// <summary>
        /// Set when the product field resolves a code; it keeps that product even when a later
        /// check on the same code fails.
        /// </summary>
        private Produto produto = new Produto();
        /// <summary>
        /// Set the first time the similar-products dialog opens for an item and cleared when the
        /// item field is entered again, so the dialog appears at most once per item visit.
        /// </summary>
        private bool similarPesquisado = false;
        /// <summary>
        /// "S" when the filial and the agent have the same Estado, otherwise "N". It selects the
        /// CFOP list and is passed to the CFOP check.
        /// </summary>
        private string dentro = "S";

        private IList<Despesa> despesas = new List<Despesa>();
        private IList<Deducao> deducoes = new List<Deducao>();
        private Label label39;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The form reads the given pedido and makes its changes on it; the default instance
        /// created in the field initializer is replaced here.
        /// </summary>
        public FmPedidosItens(Pedido pedido)
        {
            InitializeComponent();
            this.pedido = pedido;
        }

        /// <summary>
        /// Control defaults are set first, then the combos are bound, then the saved user choices
        /// are applied on top. Grids are bound last, after Montagem.
        /// </summary>
        private void fm_Load(object sender, System.EventArgs e)
        {
            CmAjustarImpostos.Checked = false;
            CmValor.TabStop = false;

            CmDescontoPercGeral.Text = 0.ToString();
            CmDescontoValorGeral.Text = 0.ToString();
            CmFilialLista.Text = pedido.Filial.Codigo;
            // Only the ENT and SAI facts fill the extract's counterparty code; for other facts the
            // field stays empty.
            if (pedido.Fato == "ENT" || pedido.Fato == "SAI")
                CmCliforLista.Text = pedido.Agente.Codigo;
            // The extract search starts one year before now by default.
            CmDesdeExtrato.Value = DateTime.Now.AddYears(-1);

            dentro = "S";
            // With two different Estado values, dentro becomes "N", and both the CFOP combo and
            // the later CFOP check use that list.
            if (pedido.Filial.Estado != pedido.Agente.Estado) dentro = "N";

            CmTipoPedido.DataSource = Pedido.Tipos;
            CmTipoPedido.DisplayMember = "nome";
            CmTipoPedido.ValueMember = "Valor";
            CmTipoPedido.SelectedValue = pedido.TipoPedido;
            // Any type other than "N" locks the combo. The memory loop below can still set its
            // SelectedValue, because that is assigned in code.
            if (pedido.TipoPedido != "N")
                CmTipoPedido.Enabled = false;

            DataSet ds = CFOPDAL.GetCombo(pedido.Fato, dentro);
            CmCFOP.DataSource = ds.Tables[0];
            CmCFOP.DisplayMember = "Nome";
            CmCFOP.ValueMember = "Codigo";
            // The table is bound to the combo before the DataSet is disposed, and the combo keeps
            // its reference to that table.
            ds.Dispose();

            // This combo uses Id as its value, while the CFOP and delivery combos use Codigo; item
            // fields are matched against these columns.
            CbCCT.DataSource = CCTDAL.GetCombo().Tables[0];
            CbCCT.DisplayMember = "Nome";
            CbCCT.ValueMember = "Id";

            CmFormaEntrega.DataSource = FormaEntregaDAL.GetCombo().Tables[0];
            CmFormaEntrega.DisplayMember = "Nome";
            CmFormaEntrega.ValueMember = "Codigo";

            CmPedidoExterno.Text = pedido.NumeroExterno;
            CmQuantidade.Text = 1.ToString();


            // The saved choices are keyed by this form's Name and the current user. MemoriaDAL.Ler
            // fills m.Memorias with key/value pairs, which are read in order.
            Memoria m = new Memoria();
            m.Funcionalidade = Name;
            m.CodUsuario = Comum.CodUsuario;
            string s = MemoriaDAL.Ler(m);
            foreach (Tupla t in m.Memorias)
            {
                if (t.C1 == "Tipo")
                {
                    CmTipoPedido.SelectedValue = t.C2;
                }

                if (t.C1 == "FormaEntrega")
                {
                    CmFormaEntrega.SelectedValue = t.C2;
                }
                
                // Any stored value other than "S" leaves the similar-products box unchecked.
                if (t.C1 == "Similar")
                {
                    CkMostrarSimilares.Checked = false;
                    if (t.C2 == "S")
                        CkMostrarSimilares.Checked = true;
                }
                
            }

            Montagem();
            
            _Util.UtilTortaVio.AlternaCorLinhasGrid(CmItensSync);
            // The grid is bound straight to pedido.Itens, so it shows the same list that the item
            // handlers search and edit.
            CmItensSync.DataSource = pedido.Itens;

            _Util.UtilTortaVio.AlternaCorLinhasGrid(CmImpostosSync); 
            CmImpostosSync.DataSource = GetImpostos();

            _Util.UtilTortaVio.AlternaCorLinhasGrid(GridDespesas);
            _Util.UtilTortaVio.AlternaCorLinhasGrid(GridDeducoes);

            MostrarDespesas();
            MostrarDeducoes();
            MostrarLotes();
        }

        /// <summary>
        /// F12 cancels and F11 confirms. Both close the form and set Comum.Prosseguir so the caller
        /// knows which way it was left.
        /// </summary>
        private void fm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12)
            {
                Comum.Prosseguir = false;
                Close();
            }

            if (e.KeyCode == Keys.F11)
            {
                // The form stays open when Avancar returns false, and focus goes back to CmVoltar.
                bool a = Avancar();
                if (a == false)
                {
                    MessageBox.Show("Erros nos itens.", "Erro..", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmVoltar.Focus();
                }
                else
                {
                    // The order is recalculated only after the items pass, and the new total and
                    // quality are shown before closing.
                    PedidoDAL.Calculo(pedido);
                    BtCalculoParcial.Text = pedido.Valor.ToString("N2");
                    LbQualidade.Text = "Q: " + pedido.Qualidade.ToString("N0");

                    Comum.Prosseguir = true;
                    Close();
                }
            }
        }

        /// <summary>
        /// Proposes the item count plus one. It counts items rather than taking the highest number:
        /// with items 1, 2 and 5 it proposes 4.
        /// </summary>
        private void CmItem_Enter(object sender, System.EventArgs e)
        {
            TbItem.Text = (pedido.Itens.Count + 1).ToString();
            similarPesquisado = false;
        }

        /// <summary>
        /// Loads the item whose number was typed into the fields, or starts a new one. The
        /// partial-calculation label and quality are reset because any edit makes them stale.
        /// </summary>
        private void CmItem_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(TbItem, "");
            BtCalculoParcial.Text = "Cálculo" + Environment.NewLine + "Parcial";
            LbQualidade.Text = "Q:?";

            // A non-empty result from ConsistirNum is an error. Zero passes here, but the product
            // field's check rejects it.
            string r = Util.ConsistirNum(TbItem.Text, 0, 0m, 9999999m);
            if (r != "")
            {
                CmErro.SetError(TbItem, "Número de item inválido.");
                CmVoltar.Focus();
                return;
            }

            CmExcluir.Enabled = true;
            CmEditar.Text = "Editar Item";
            
            PedidoItem i = new PedidoItem();
            i.Item = int.Parse(TbItem.Text);
            bool found = false;

            // The loop does not stop at a match, so if two entries share a number, the last one is
            // loaded.
            for (int a = 0; a < pedido.Itens.Count; a++)
            {
                if (i.Item == pedido.Itens[a].Item)
                {
                    found = true;
                    i = pedido.Itens[a];

                    // A neutralized item gets back the taxes flagged "+". For example, Valor 100,
                    // VrUnit 10 and tax 18 give v 118, VrUnit 118/100×10 = 11.8 and Valor 118.
                    // VrNeutralizado then goes to 0.
                    if (i.VrNeutralizado != 0)
                    {
                        decimal icms = 0;
                        for (int x = 0; x < i.Impostos.Count; x++)
                        {
                            if (i.Impostos[x].FlagSomaNota == "+")
                            {
                                icms += i.Impostos[x].Valor;
                            }
                        }

                        decimal v = i.Valor + icms;
                        // Skipping a zero Valor avoids dividing by zero. VrNeutralizado is still
                        // cleared in that case.
                        if (i.Valor != 0)
                        {
                            i.VrUnit = v / i.Valor * i.VrUnit;

                            // Valor is rounded to 2 decimals, while VrUnit is truncated to 8.
                            i.Valor = Util.Arredondar(v, 2m);
                            i.VrUnit = Util.Truncar(i.VrUnit, 8m);
                        }

                        i.VrNeutralizado = 0;
                    }
                }
            }

            // An unknown number switches the form to insert mode, disables delete, and uses the
            // item number as Ordem.
            if (!found)
            {
                CmEditar.Text = "Incluir Item";
                CmExcluir.Enabled = false;
                i.Ordem = i.Item;
            }
            else
                CmFormaEntrega.SelectedValue = i.FormaEntrega;

            TbProduto.Text = i.CodAlternativo.Trim();
            TbProdutoNome.Text = i.Produto.Nome;
            CmDisponibilidade.Text = i.QDisponivel.ToString();
            CmQuantidade.Text = i.QPedida.ToString();
            TbMultiplicador.Text = i.Proporcao.ToString();
            TbQuantidadeReal.Text = i.QReal.ToString();

            CmQCancelada.Text = i.QCancelada.ToString();
            TbUnidade.Text = i.Produto.Unidade;

            CmPreco.Text = i.VrUnit.ToString();
            CmDescontoPerc.Text = i.DescontoPartePerc.ToString();
            CmDescontoValor.Text = i.DescontoParteValor.ToString();
            CmValor.Text = i.Valor.ToString();

            CmCFOP.SelectedValue = i.CFOP.Codigo;
            CbCCT.SelectedValue = i.CCT.Id;
            
            CmTipoPedido.SelectedValue = i.Tipo;
            CmProdutoExterno.Text = i.CodExternoProduto;
            CmPedidoExterno.Text = i.NumeroExterno;
            CmItemExterno.Text = i.Ordem.ToString();
            // Weight and volume are per-unit values times the ordered quantity. For example, 0.5 ×
            // 3 gives 1.5000 at four decimals.
            TbPeso.Text = (i.Produto.PesoBruto * i.QPedida).ToString("N4");
            TbVolume.Text = (i.Produto.Volume * i.QPedida).ToString("N4");
        }

        /// <summary>
        /// Resolves the typed product code and builds a fresh PedidoItem from the product, the CFOP
        /// and price rules, and any existing item with the same number. It then fills the fields
        /// and checks availability and CFOP.
        /// </summary>
        private void CmProduto_Leave(object sender, System.EventArgs e)
        {
            // Here the lower bound is 1, so item 0, which the item field accepts, is rejected
            // before any lookup.
            string r = Util.ConsistirNum(TbItem.Text, 0, 1m, 9999999m);
            if (r != "")
            {
                CmErro.SetError(TbItem, "Número de item inválido.");
                TbItem.Focus();
                return;
            }

            CmErro.SetError(TbProduto, "");
            CmProdutoExtrato.Text = TbProduto.Text;

            bool encontrado = false;

            Produto p = new Produto();
            p.Codigo = TbProduto.Text.Trim();
            // An empty code is taken as the end of entry, and focus moves to the advance button.
            if (p.Codigo == "")
            {
                BtAvancar.Focus();
                return;
            }

            // The lookup goes first by product code, then by GTIN, then through the search dialog.
            // Images are added only on a direct code hit.
            string erro = ProdutoDAL.Ler(p);
            if (erro == "")
            {
                encontrado = true;
                ProdutoDAL.AgregarImagens(p);
            }

            if (!encontrado)
            {
                string idInt = ProdutoDAL.LerPorGTIN(p.Codigo);
                if (idInt != "")
                {
                    p.Codigo = idInt.Trim();
                    erro = ProdutoDAL.Ler(p);
                    if (erro == "")
                    {
                        TbProduto.Text = p.Codigo;
                        encontrado = true;
                    }
                }
            }

            if (!encontrado)
            {
                if (TbProduto.Text.Trim() != "")
                {
                    FmProdutosPesq f = new FmProdutosPesq(TbProduto.Text.Trim(), true);
                    f.ShowDialog();

                    // A pick from the search is put back into the field, and focus returns to it.
                    // Leaving the field again runs this handler with the chosen code.
                    if (Comum.PesquisaColuna1 != "")
                    {
                        TbProduto.Text = Comum.PesquisaColuna1;
                        TbProduto.Focus();
                        return;
                    }
                }
            }

            if (!encontrado)
            {
                CmErro.SetError(TbProduto, "Id de produto inválido ou inexistente.");
                TbItem.Focus();
                return;
            }

            if (encontrado)
            {
                produto = p;

                string m = MVDAL.ConsistirProduto(TbProduto.Text.Trim(), pedido.Filial.Codigo);
                if (m != "")
                {
                    CmErro.SetError(TbProduto, m);
                    TbItem.Focus();
                    return;
                }

                // Only status "A" is accepted. These checks run after produto has been assigned.
                if (p.Status != "A")
                {
                    CmErro.SetError(TbProduto, "Produto inativo.");
                    TbItem.Focus();
                    return;
                }
            }

            PedidoItem pit = new PedidoItem();
            pit.Item = int.Parse(TbItem.Text);
            pit.Produto = p;
            pit.Nome = p.Nome;
            pit.NomeExtra = p.NomeExtra;
            pit.CodVendedor = pedido.Vendedor.Codigo;
            pit.Unidade = p.Unidade;
            pit.Proporcao = p.Secundario.Proporcao;
            pit.NumeroExterno = pedido.NumeroExterno;
            pit.CodExternoProduto = "";
            if (pedido.TipoPedido != "N")
            {
                pit.Tipo = pedido.TipoPedido;
            }

            pit.Categoria = p.Categoria.Id;

            pit.Proporcao = pit.Produto.Secundario.Proporcao;
            // QReal is (QPedida − QCancelada) × Proporcao. For example, 10 ordered, 2 cancelled
            // and proportion 6 give 48.
            pit.QReal = (pit.QPedida - pit.QCancelada) * pit.Proporcao;
            pit.QAEntregar = p.Saldo;

            // CFOP rules are applied before existing values are copied, so a kept item's values
            // can replace the rule result.
            RegraCFOPDAL.Integrar(pedido, pit);

            decimal precoAnt = 0;
            for (int x = 0; x < pedido.Itens.Count; x++)
            {
                // Only the first entry with the same number is checked. Its data is kept only when
                // it holds the same product code; a different code starts the item from the
                // product and rules.
                if (pit.Item == pedido.Itens[x].Item)
                {
                    if (pedido.Itens[x].Produto.Codigo == p.Codigo)
                    {
                        pit.QPedida = pedido.Itens[x].QPedida;
                        pit.QCancelada = pedido.Itens[x].QCancelada;
                        pit.QReal = pedido.Itens[x].QReal;
                        pit.QAEntregar = pedido.Itens[x].QAEntregar;
                        pit.Nome = pedido.Itens[x].Nome;
                        pit.Texto = pedido.Itens[x].Texto;
                        pit.DescontoPartePerc = pedido.Itens[x].DescontoPartePerc;
                        pit.DescontoParteValor = pedido.Itens[x].DescontoParteValor;
                        // The old CFOP and CCT survive only while the filial, agent and operation
                        // still match the order's original values; otherwise the rule-derived ones
                        // stand.
                        if (pedido.Filial.Codigo == pedido.CodFilialOriginal &&
                            pedido.Agente.Codigo == pedido.CodAgenteOriginal &&
                            pedido.Operacao.Id == pedido.CodOperacaoOriginal)
                        {
                            pit.CFOP = pedido.Itens[x].CFOP;
                            pit.CCT = pedido.Itens[x].CCT;
                        }

                        pit.Tipo = pedido.Itens[x].Tipo;
                        pit.FormaEntrega = pedido.Itens[x].FormaEntrega;
                        pit.VrUnit = precoAnt = pedido.Itens[x].VrUnit;
                        pit.CodRegraPreco = pedido.Itens[x].CodRegraPreco;
                    }

                    break;
                }
            }

            // MANUALFORNECEDOR items keep their copied price. Otherwise the table price wins
            // unless it is 0 and a previous price exists: a table price of 0 with a previous 12.5
            // gives 12.5, and a table price of 15 gives 15.
            if (pit.CodRegraPreco != "MANUALFORNECEDOR")
            {
                RegraPrecoDAL.Integrar(pedido, pit);
                pit.VrUnit =
                    (pit.PrecoUnitTabela == 0) && (precoAnt > 0)
                    ? precoAnt
                    : pit.PrecoUnitTabela;
            }

            TbProdutoNome.Text = pit.Nome;
            CmQuantidade.Text = pit.QPedida.ToString();
            TbUnidade.Text = p.Unidade;
            TbMultiplicador.Text = pit.Proporcao.ToString();
            TbQuantidadeReal.Text = pit.QReal.ToString();
            decimal q = 0;
            // Stock is read only for Natureza "M"; for other products q starts at 0.
            if (p.Natureza == "M")
            {
                q = ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, p.Codigo, pedido.Filial.Codigo,
                    pedido.CodCCusto);
            }

            // The open quantity of other type-"N" items with the same code is subtracted. For
            // example, stock 20 and another item with 8 ordered, 1 cancelled and 2 shipped give 20
            // − 5 = 15.
            foreach (PedidoItem pi in pedido.Itens)
            {
                if (pi.Item == pit.Item)
                    continue;

                if (pi.Tipo != "N")
                    continue;

                if (p.Codigo.Trim() == pi.CodAlternativo.Trim())
                {
                    q -= pi.QPedida - pi.QCancelada - pi.QExpedida;
                }
            }

            CmDisponibilidade.Text = q.ToString();
            // The price shown is VrUnit times Proporcao, truncated to 8 decimals. For example, 2.5
            // × 12 shows 30.
            CmPreco.Text = Util.Truncar(pit.VrUnit * pit.Proporcao, 8m).ToString();
            CmDescontoPerc.Text = pit.DescontoPartePerc.ToString();
            CmDescontoValor.Text = pit.DescontoParteValor.ToString();
            CmValor.Text = pit.Valor.ToString();

            TbPeso.Text = (pit.Produto.PesoBruto * pit.QPedida).ToString("N4");
            TbVolume.Text = (pit.Produto.Volume * pit.QPedida).ToString("N4");
            CmCFOP.SelectedValue = pit.CFOP.Codigo;

            // These facts force fixed CCT ids after the copy step, so they override any kept CCT.
            if (pedido.Fato.Trim() == "STF" || pedido.Fato.Trim() == "ETF")
            {
                pit.CCT.Id = "410002";
            }

            if (pedido.Fato.Trim() == "SIN" || pedido.Fato.Trim() == "EIN")
            {
                pit.CCT.Id = "410999";
            }

            CbCCT.SelectedValue = pit.CCT.Id;
            CbCCT.SelectedValue = pit.CCT.Id;
            CmProdutoExterno.Text = pit.CodExternoProduto;
            CmPedidoExterno.Text = pit.NumeroExterno;
            CmItemExterno.Text = pit.Ordem.ToString();
            CmTipoPedido.SelectedValue = pit.Tipo;
            TbObservacao.Text = pit.Texto;

            CmErro.SetError(CmCFOP, "");

            // A CFOP that fails the check is flagged and reported, but the handler goes on to show
            // the product.
            if (PedidoDAL.ConsistirCFOP(pedido.Fato, pit.CFOP.Codigo, "N", dentro) != "")
            {
                CmErro.SetError(CmCFOP, "CFOP inválido");
                MessageBox.Show(
                    Name + " - Erro no CFOP informado ou definido em regra." + "\n\n" +
                    pit.CFOP.Codigo.Trim() + " " + pit.CFOP.Nome, "Erro",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ExibirProduto(p);

            // The similar-products dialog opens only while the box is checked and only once per
            // item visit. PesquisaColuna1 is cleared first, so closing without a choice changes
            // nothing.
            if (CkMostrarSimilares.Checked)
            {
                if (similarPesquisado == false)
                {
                    similarPesquisado = true;
                    Comum.PesquisaColuna1 = "";
                    FmMVSimilares f = new FmMVSimilares(p);
                    f.ShowDialog();

                    if (Comum.PesquisaColuna1 != "")
                    {
                        // Only a different code is written back. Focus returns to the field so the
                        // next leave resolves it, and the flag stops the dialog from reopening.
                        if (Comum.PesquisaColuna1.Trim() != TbProduto.Text.Trim())
                        {
                            TbProduto.Text = Comum.PesquisaColuna1;
                            TbProduto.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// F1 opens the product search. Clearing PesquisaColuna1 first means a cancelled search
        /// leaves the typed code as it was; the chosen code is resolved when the field is left.
        /// </summary>
        private void CmProduto_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string s = e.KeyCode.ToString().Trim();
            if (s == "F1")
            {
                Comum.PesquisaColuna1 = "";

                FmProdutosPesq f = new FmProdutosPesq();
                f.ShowDialog();

                if (Comum.PesquisaColuna1 != "")
                {
                    TbProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        private void CmProdutoNome_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(TbProdutoNome, "");
            if (PedidoDAL.ConsistirNome(TbProdutoNome.Text) != "")
            {
                CmErro.SetError(TbProdutoNome, "Nome inválido.");
            }
        }

        /// <summary>
        /// The real quantity is computed only when both the quantity and the multiplier pass their
        /// checks. For example, 3 × 12 gives 36, truncated to 8 decimals. A failure clears the real
        /// quantity.
        /// </summary>
        private void CmQuantidade_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
            if (PedidoDAL.ConsistirQuantidade(CmQuantidade.Text) != "")
            {
                CmErro.SetError(CmQuantidade, "Quantidade pedida inválida");
                TbQuantidadeReal.Text = "";
            }
            else if (PedidoDAL.ConsistirMultiplicador(TbMultiplicador.Text) != "")
            {
                CmErro.SetError(CmQuantidade, "Multiplicador da quantidade pedida inválido");
                TbQuantidadeReal.Text = "";
            }
            else
            {
                decimal q = decimal.Parse(CmQuantidade.Text);
                decimal m = decimal.Parse(TbMultiplicador.Text);
                TbQuantidadeReal.Text = Util.Truncar(q * m, 8m).ToString();
            }
        }

        /// <summary>
        /// Uses the same quantity check as the ordered quantity. It sets only the error icon and
        /// does not change any other field.
        /// </summary>
        private void CmQCancelada_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmQCancelada, "");
            if (PedidoDAL.ConsistirQuantidade(CmQCancelada.Text) != "")
            {
                CmErro.SetError(CmQCancelada, "Quantidade cancelada inválida");
            }
        }

        /// <summary>
        /// Only validates the text and sets the error icon. The unit price itself is read later
        /// from CmPreco.
        /// </summary>
        private void CmVrUnitario_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmPreco, "");
            if (PedidoDAL.ConsistirPrecoUnitario(CmPreco.Text) != "")
            {
                CmErro.SetError(CmPreco, "Preço inválido");
            }
        }

        private void CmValor_Leave(object sender, System.EventArgs e)
        {
        }

        #endregion
    }
}
