/*
 * Builds a quick production entry for one product. The product comes either from a typed code, a
 * production order (OS) or a sales order item. On load the fiscal and stock combos are filled from
 * the cadastro DAL, then each user's saved choices from MemoriaDAL are applied, then the input
 * grid gets a bottom summary row. BtBuscar_Click fills the shared insumos list from the chosen
 * origin (technical sheet, composition or OS), adds stock balances and branch cost to each row and
 * shows them. A product chosen through CmCodigoProduto_Leave resets insumos and retornos and
 * rebinds both grids, so inputs listed for an earlier product are dropped. Search dialogs return
 * their pick through the static Comum.PesquisaColuna1.
 */
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Producao;
using NFe.Classes.Informacoes.Detalhe.Tributacao.Estadual;
using Syncfusion.WinForms.DataGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using TortaVio.Pesquisa;

namespace TortaVio.Producao
{
    public partial class FmPcpExpressa : Form
    {
        private TabControl Tab;
        private TabPage TabAbaItens;
        private Button BtSair;
        private Button BtGravar;
        private ToolTip cmTip;
        private ErrorProvider CmErro;
        private Label label1;
        private Label label36;
        private TextBox CmItem;
        private TabPage TabAbaExtrato;
        private Button BtBuscarInsumos;

        /// <summary>
        /// Input rows for the current product and bound to GridInsumos. Several paths replace the
        /// whole list: product change, BtBuscar_Click and the fill helpers. BuscarFichaTecnica
        /// clears it in place instead, so it keeps the same instance.
        /// </summary>
        public IList<PcpOSInsumo> insumos = new List<PcpOSInsumo>();
        /// <summary>
        /// Return rows bound to GridRetornos. They are reset together with insumos whenever a valid
        /// product code is read.
        /// </summary>
        public IList<PcpOSInsumo> retornos = new List<PcpOSInsumo>();
        public IList<PcpOperador> operadores = new List<PcpOperador>();
        public string loteOS = "";

        private Label label33;
        private TextBox CmQuantProduzida;
        private Label label27;
        private TextBox CmCodigoProduto;
        private TabPage TabAbaMemoria;
        private ComboBox CmSerieEntrada;
        private Label label14;
        private ComboBox CmNaturezaBaixa;
        private Label label3;
        private ComboBox CmSerieBaixa;
        private Label label13;
        private Label label11;
        private Label label10;
        private ComboBox CmCFOPEntrada;
        private Label label8;
        private ComboBox CmOperacaoBaixa;
        private Label label4;
        private ComboBox CmNaturezaEntrada;
        private Label label6;
        private ComboBox CmCCustoBaixa;
        private Label label2;
        private ComboBox CmOperacaoEntrada;
        private Label label5;
        private ComboBox CmCCustoEntrada;
        private Label label7;
        private ComboBox CmCFOPBaixa;
        private Label label9;
        private TextBox CmPedido;
        private Label label34;
        private Label label16;
        private Label label18;
        private TextBox TbDiasReserva;
        private Label label19;
        private TextBox CmNomeInsumo;
        private Label label15;
        private TextBox CmCodInsumo;
        private Label CmUnidadeInsumo;
        private Label CmLabelQuantidade;
        private TextBox CmQuantidadeInsumo;
        private TextBox CmOS;
        private Label label20;
        private GroupBox groupBox1;
        private RadioButton CmOrigemOS;
        private RadioButton CmOrigemComposicao;
        private RadioButton CmOrigemFichaTecnica;
        private RadioButton CmOrigemManual;
        private TextBox CmObservacao;
        private Label label21;
        private Label label22;
        private TextBox CmTextoInsumo;
        private Label label23;
        private TextBox CmQuantPlanejada;        
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridInsumos;
        private Label label24;
        private TextBox TbCustoInsumo;
        private Button BtEditarInsumo;
        private Label label25;
        private Button BtGravarMemoria;
        private TabPage TabAbaImagem;
        private Label label35;
        private DataGridView CmImagens;
        private PictureBox CmImagem;
        private Syncfusion.WinForms.Input.SfDateTimeEdit CmData;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbNomeProduto;
        private ComboBox CbFilial;
        private Label label26;
        private TabPage TabAbaRetorno;
        private Label label12;
        private Button BtEditarRetorno;
        private Label label17;
        private TextBox TbCustoRetorno;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridRetornos;
        private Label label28;
        private TextBox CmTextoRetorno;
        private Label label29;
        private TextBox CmNomeRetorno;
        private Label label30;
        private TextBox CmCodRetorno;
        private Label CmUnidadeRetorno;
        private Label label32;
        private TextBox CmQuantidadeRetorno;
        private Label label31;
        private Label label37;
        private TextBox TbReservaMemoria;
        private ListView LvAnotacoes;
        private TabPage TabAbaOperadores;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt LbOperadorVinculado;
        private TextBox TbOperadorVinculado;
        private Label label39;
        private Button BtVincular;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridVinculos;
        /// <summary>
        /// The product last read by CmCodigoProduto_Leave. Its unit Peso and Volume are multiplied
        /// by the produced quantity in CmQuantProduzida_Leave.
        /// </summary>
        private Produto produzido = new Produto();
        private System.ComponentModel.IContainer components = null;
        private Label LbPeso;

        public FmPcpExpressa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each combo gets its DataSource, DisplayMember and ValueMember before the saved memory is
        /// applied. SelectedValue can only choose among rows already bound with a ValueMember, so
        /// this order matters.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            CbFilial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CbFilial.DisplayMember = "Nome";
            CbFilial.ValueMember = "Codigo";

            CmSerieBaixa.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
            CmSerieBaixa.DisplayMember = "Nome";
            CmSerieBaixa.ValueMember = "Codigo";

            CmSerieEntrada.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
            CmSerieEntrada.DisplayMember = "Nome";
            CmSerieEntrada.ValueMember = "Codigo";

            CmNaturezaBaixa.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNaturezaBaixa.DisplayMember = "Nome";
            CmNaturezaBaixa.ValueMember = "Codigo";

            CmNaturezaEntrada.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNaturezaEntrada.DisplayMember = "Nome";
            CmNaturezaEntrada.ValueMember = "Codigo";

            // The operation combos start on fixed codes. A saved OperacaoBaixa or OperacaoEntrada
            // entry in the loop below overrides them.
            CmOperacaoBaixa.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo("SIN").Tables[0];
            CmOperacaoBaixa.DisplayMember = "Nome";
            CmOperacaoBaixa.ValueMember = "Codigo";
            CmOperacaoBaixa.SelectedValue = "ConsumoInd";

            CmOperacaoEntrada.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo("EIN").Tables[0];
            CmOperacaoEntrada.DisplayMember = "Nome";
            CmOperacaoEntrada.ValueMember = "Codigo";
            CmOperacaoEntrada.SelectedValue = "Producao";

            CmCCustoBaixa.DataSource = Persistencia.Cadastro.CCustoDAL.GetArmazenadores("").Tables[0];
            CmCCustoBaixa.DisplayMember = "Nome";
            CmCCustoBaixa.ValueMember = "Codigo";

            CmCCustoEntrada.DataSource = Persistencia.Cadastro.CCustoDAL.GetArmazenadores("").Tables[0];
            CmCCustoEntrada.DisplayMember = "Nome";
            CmCCustoEntrada.ValueMember = "Codigo";

            CmCFOPBaixa.DataSource = Persistencia.Cadastro.CFOPDAL.GetCombo("SIN", "S").Tables[0];
            CmCFOPBaixa.DisplayMember = "Nome";
            CmCFOPBaixa.ValueMember = "Codigo";

            CmCFOPEntrada.DataSource = Persistencia.Cadastro.CFOPDAL.GetCombo("EIN", "S").Tables[0];
            CmCFOPEntrada.DisplayMember = "Nome";
            CmCFOPEntrada.ValueMember = "Codigo";

            // Defaults for a new entry are an empty product, order 0 with item 1, quantity 1
            // planned and produced, today's date without time, no reservation days, OS 0 and
            // manual origin.
            CmCodigoProduto.Text = "";
            TbNomeProduto.Text = "";

            CmPedido.Text = 0.    ToString();
            CmItem.Text = 1.ToString();

            CmQuantPlanejada.Text = (1).ToString();
            CmQuantProduzida.Text = (1).ToString();
            CmData.Value = DateTime.Now.Date;

            TbDiasReserva.Text = 0.ToString();
            TbReservaMemoria.Text = 0.ToString();

            CmOS.Text = 0.ToString();

            CmOrigemManual.Checked = true;

            // Preferences are stored per form Name and per user. The status string returned by Ler
            // is not consulted, so the loop only applies whatever ended up in m.Memorias.
            Memoria m = new Memoria();
            m.Funcionalidade = Name;
            m.CodUsuario = Comum.CodUsuario;
            string s = Persistencia.Cadastro.MemoriaDAL.Ler(m);

            // Each tuple holds a key in C1 and a value in C2. Keys not listed here are ignored. If
            // a key repeats, the later tuple wins because each match simply overwrites the
            // control.
            foreach (Tupla t in m.Memorias)
            {
                if (t.C1 == "NaturezaBaixa")
                {
                    CmNaturezaBaixa.SelectedValue = t.C2;
                }
                if (t.C1 == "NaturezaEntrada")
                {
                    CmNaturezaEntrada.SelectedValue = t.C2;
                }
                if (t.C1 == "OperacaoBaixa")
                {
                    CmOperacaoBaixa.SelectedValue = t.C2;
                }
                if (t.C1 == "OperacaoEntrada")
                {
                    CmOperacaoEntrada.SelectedValue = t.C2;
                }
                if (t.C1 == "CCustoBaixa")
                {
                    CmCCustoBaixa.SelectedValue = t.C2;
                }
                if (t.C1 == "CCustoEntrada")
                {
                    CmCCustoEntrada.SelectedValue = t.C2;
                }
                if (t.C1 == "CFOPBaixa")
                {
                    CmCFOPBaixa.SelectedValue = t.C2;
                }
                if (t.C1 == "CFOPEntrada")
                {
                    CmCFOPEntrada.SelectedValue = t.C2;
                }
                if (t.C1 == "Filial")
                {
                    CbFilial.SelectedValue = t.C2;
                }
                if (t.C1 == "SerieBaixa")
                {
                    CmSerieBaixa.SelectedValue = t.C2;
                }
                if (t.C1 == "SerieEntrada")
                {
                    CmSerieEntrada.SelectedValue = t.C2;
                }
                // The same Reserva value fills both the reservation days box and TbReservaMemoria.
                if (t.C1 == "Reserva")
                {
                    TbDiasReserva.Text = t.C2;
                }

                if (t.C1 == "Reserva")
                {
                    TbReservaMemoria.Text = t.C2;
                }

                // Only the values M, E, C and OS, after trimming, select a radio button. Any other
                // value leaves the manual origin checked from the defaults above.
                if (t.C1 == "Origem")
                {
                    if (t.C2.Trim() == "M") CmOrigemManual.Checked = true;
                    if (t.C2.Trim() == "E") CmOrigemFichaTecnica.Checked = true;
                    if (t.C2.Trim() == "C") CmOrigemComposicao.Checked = true;
                    if (t.C2.Trim() == "OS") CmOrigemOS.Checked = true;
                }
            }

            // MontaTabelas runs only after the memory has been applied and before the summary row
            // is added to GridInsumos.
            MontaTabelas();           

            // The summary row is attached only to GridInsumos. GridRetornos gets no summary here.
            SfDataGrid grid = GridInsumos;

            // Cria uma instância de GridTableSummaryRow
            var tableSummaryRow = new GridTableSummaryRow();
            tableSummaryRow.Name = "Itens";
            tableSummaryRow.ShowSummaryInRow = false;
            tableSummaryRow.Position = Syncfusion.WinForms.DataGrid.Enums.VerticalPosition.Bottom;

            // Cria e configura a primeira coluna de resumo
            var summaryColumn1 = new GridSummaryColumn();
            // Each MappingName must match a property path on the PcpOSInsumo rows, here the nested
            // Produto.Codigo. Otherwise the aggregate has nothing to count or sum.
            summaryColumn1.Name = "Produto.Codigo";
            summaryColumn1.SummaryType = Syncfusion.Data.SummaryType.CountAggregate;
            summaryColumn1.Format = "{Count}";
            summaryColumn1.MappingName = "Produto.Codigo";

            // Cria e configura a segunda coluna de resumo
            var summaryColumn2 = new GridSummaryColumn();
            summaryColumn2.Name = "CustoPrevisto";
            summaryColumn2.SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate;
            summaryColumn2.Format = "{Sum}";
            summaryColumn2.MappingName = "CustoPrevisto";

            // Cria e configura a terceira coluna de resumo
            var summaryColumn3 = new GridSummaryColumn();
            summaryColumn3.Name = "Peso";
            summaryColumn3.SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate;
            summaryColumn3.Format = "{Sum}";
            summaryColumn3.MappingName = "Peso";

            // Adiciona as colunas de resumo à GridSummaryRow
            tableSummaryRow.SummaryColumns.Add(summaryColumn1);
            tableSummaryRow.SummaryColumns.Add(summaryColumn2);
            tableSummaryRow.SummaryColumns.Add(summaryColumn3);

            // Adiciona a linha de resumo à grade
            grid.TableSummaryRows.Add(tableSummaryRow);

        }

        /// <summary>
        /// The OS number must pass ConsistirNum with upper bound 999999 before anything is read.
        /// The OS is loaded only when the OS origin is checked.
        /// </summary>
        private void CmOS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOS, "");
            if (Util.ConsistirNum(CmOS.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(this.CmOS, "Número da OS  inválido.");
                return;
            }
            if (CmOrigemOS.Checked)
            {
                CmErro.SetError(this.CmOS, "");
                PcpOS o = new PcpOS();
                o.Id = int.Parse(CmOS.Text);
                // The "no such OS" error appears only when Ler returns a message and the Id is not
                // 0. For OS 0 no error is shown.
                string s = Persistencia.Producao.PcpOSDAL.Ler(o);
                if (s != "")
                {
                    if (o.Id != 0)
                    {
                        CmErro.SetError(this.CmOS, "Não existe OS com este número.");
                    }
                }

                // Whatever o holds after the read is copied into the product code and into both
                // quantity boxes. The planned quantity therefore starts equal to the produced one.
                CmCodigoProduto.Text = o.Produto.Codigo;
                CmQuantPlanejada.Text = o.Quantidade.ToString();
                CmQuantProduzida.Text = o.Quantidade.ToString();
            }

        }

        /// <summary>
        /// Comum.PesquisaColuna1 is cleared on every key press, so a search closed without a pick
        /// leaves it empty and CmOS untouched.
        /// </summary>
        private void CmOS_KeyDown(object sender, KeyEventArgs e)
        {
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
				TortaVio.Pesquisa.FmPcpOSPesq f = new TortaVio.Pesquisa.FmPcpOSPesq();
                f.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmOS.Text = Comum.PesquisaColuna1;
                }
            }

        }

        /// <summary>
        /// An empty string from ProdutoDAL.Ler means the product was found. Any other text is
        /// treated as not found.
        /// </summary>
        private void CmCodigoProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodigoProduto, "");
            Boolean encontrado = false;
            produzido = new Produto();
            produzido.Codigo = CmCodigoProduto.Text.Trim();
            // produzido is replaced before the read, so after a failed lookup it no longer holds
            // the previous product.
            string s = Persistencia.Cadastro.ProdutoDAL.Ler(produzido);

            if (s == "")
            {
                encontrado = true;
                TbNomeProduto.Text = produzido.Nome;
                // N2 formats with two decimals in the current culture's separators. Peso 1.5 shows
                // as 1.50 or 1,50 depending on the culture.
                LbPeso.Text = "Peso: " + produzido.Peso.ToString("N2") + " Volume: " + produzido.Volume.ToString("N2");
            }

            if (!encontrado)
            {
                // For an unknown non-empty code, a product search opens pre-filtered by the typed
                // text. When a code comes back, focus returns to the box so that leaving it again
                // runs this method on the chosen code.
                if (CmCodigoProduto.Text.Trim() != "")
                {
                    TortaVio.Pesquisa.FmProdutosPesq ff = new TortaVio.Pesquisa.FmProdutosPesq(CmCodigoProduto.Text.Trim(), true);
                    ff.ShowDialog();
                    if (Comum.PesquisaColuna1 != "")
                    {
                        CmCodigoProduto.Text = Comum.PesquisaColuna1;
                        CmCodigoProduto.Focus();
                        return;
                    }
                }
            }

            // An empty code opens no search and only gets the error mark.
            if (!encontrado)
            {
                CmErro.SetError(CmCodigoProduto, "Produto inválido.");
            }

            // A found product discards earlier inputs and returns by binding fresh empty lists to
            // both grids.
            if (encontrado)
            {
                insumos = new List<PcpOSInsumo>();
                retornos = new List<PcpOSInsumo>();
                GridInsumos.DataSource = insumos;
                GridRetornos.DataSource = retornos;
            }

        }

        /// <summary>
        /// F1 opens the product search, and a pick comes back through Comum.PesquisaColuna1.
        /// Setting Text does not raise Leave, so the product is read only when focus leaves the
        /// box.
        /// </summary>
        private void CmCodigoProduto_KeyDown(object sender, KeyEventArgs e)
        {
            string tt = e.KeyCode.ToString().Trim();
            if (tt == "F1")
            {
                Comum.PesquisaColuna1 = "";

                TortaVio.Pesquisa.FmProdutosPesq f = new TortaVio.Pesquisa.FmProdutosPesq();
                f.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmCodigoProduto.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// ConsistirQuantidade returns an empty string for a valid quantity. This method only marks
        /// the field and does not change it.
        /// </summary>
        private void CmQuantPlanejada_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantPlanejada, "");
            string r = Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (r != "")
            {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
            }       

        }

        /// <summary>
        /// On a valid quantity, the weight label shows totals for the produced quantity. For
        /// example, 3 units of a product with Peso 1.5 and Volume 0.2 show Peso 4.50 and Volume
        /// 0.60.
        /// </summary>
        private void CmQuantProduzida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantProduzida, "");
            string r = Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantProduzida.Text);
            if (r != "")
            {
                CmErro.SetError(CmQuantProduzida, "Quantidade produzida inválida.");
            }
            else
            {
                decimal q = decimal.Parse(CmQuantProduzida.Text);
                LbPeso.Text = "Peso: " + (q * produzido.Peso).ToString("N2") + " Volume: " + (q * produzido.Volume).ToString("N2");
            }
        }

        /// <summary>
        /// The order search is opened with the "SAI" argument. As with the other searches, the pick
        /// returns in Comum.PesquisaColuna1, which is cleared first.
        /// </summary>
        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {
            string tt = e.KeyCode.ToString().Trim();
            if (tt == "F1")
            {
                Comum.PesquisaColuna1 = "";

                TortaVio.Pedidos.FmPedidosPesq f = new TortaVio.Pedidos.FmPedidosPesq("SAI");
                f.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    CmPedido.Text = Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// A blank order number is treated as 0. Any Id below 1 means no order is linked, and the
        /// method returns without reading or marking anything.
        /// </summary>
        private void CmPedido_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPedido, "");
            if (CmPedido.Text.Trim() == "") CmPedido.Text = 0.ToString();
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(this.CmPedido, "Número do pedido Inválido.");
            }
            else
            {
                Pedido pedido = new Pedido();
                pedido.Id = int.Parse(CmPedido.Text.Trim());
                if (pedido.Id < 1)
                {
                    return;
                }
                string ss = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                if (ss != "")
                {
                    CmErro.SetError(this.CmPedido, "Pedido Inválido.");
                } else
                {
                    CmItem.Text = 1.ToString();
                    MostraImagens(pedido);
                    MostrarAnotacoes(pedido);

                    CmItem.Focus();
                }
            }

        }

        /// <summary>
        /// The order is read again here instead of being kept from CmPedido_Leave. Its status must
        /// be "A" and the item number must pass ConsistirNum from 1 to 999999 before it is looked
        /// up.
        /// </summary>
        private void CmItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmItem, "");
            if (CmPedido.Text.Trim() == "") CmPedido.Text = 0.ToString();
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(this.CmPedido, "Id do pedido Inválido.");
            }
            else
            {
                Pedido pedido = new Pedido();
                pedido.Id = int.Parse(CmPedido.Text.Trim());
                if (pedido.Id < 1)
                {
                    return;
                }
                string ss = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                if (ss != "")
                {
                    CmErro.SetError(this.CmPedido, "Pedido Inválido.");
                }
                else
                {
                    if (Util.ConsistirNum(CmItem.Text, 0, 1, 999999) != "")
                    {
                        CmErro.SetError(this.CmItem, "Número do item Inválido.");
                    } else
                    {
                        if (pedido.Status != "A")
                        {
                            CmErro.SetError(this.CmItem, "O pedido não esta aberto");
                        }
                        else
                        {
                            decimal item = decimal.Parse(CmItem.Text);
                            // The item number is first compared against the number of items, and
                            // then matched by Item value. If no item matches, the product and
                            // quantity boxes keep their previous contents.
                            if (item > pedido.Itens.Count)
                            {
                                CmErro.SetError(this.CmPedido, "Número de item inválido - Não existe no pedido.");
                            }
                            else
                            {
                                foreach (PedidoItem pp in pedido.Itens)
                                {
                                    if (pp.Item == item)
                                    {
                                        // Setting these Text values does not raise
                                        // CmCodigoProduto_Leave. produzido, the weight label and
                                        // the cleared grids are not refreshed until that box is
                                        // visited.
                                        CmCodigoProduto.Text = pp.Produto.CodigoPrincipal;
                                        // The planned quantity is what is still open on the item.
                                        // For example, 10 ordered minus 2 cancelled minus 3
                                        // shipped gives 5, and the produced quantity gets the same
                                        // value.
                                        CmQuantPlanejada.Text = (pp.QPedida - pp.QCancelada - pp.QExpedida).ToString();
                                        CmQuantProduzida.Text = (pp.QPedida - pp.QCancelada - pp.QExpedida).ToString();
                                        TbNomeProduto.Text = pp.Produto.Nome;
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Validates the planned quantity, fills insumos from the checked origin, adds balances and
        /// branch cost to each row and finally calls Mostragem.
        /// </summary>
        private void BtBuscar_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantPlanejada, "");
            // The list is replaced before validation, so an invalid or non-positive quantity ends
            // the method with insumos empty.
            insumos = new List<PcpOSInsumo>();

            string r = Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (r != "")
            {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
                BtSair.Focus();
                return;
            }

            decimal quantidade = decimal.Parse(CmQuantPlanejada.Text);
            if (quantidade <= 0) return;

            if (quantidade == 0) quantidade = 1;

            // With the manual origin nothing is loaded, and focus goes to the input code box for
            // typing rows.
            if (CmOrigemManual.Checked)
            {
                CmCodInsumo.Focus();
            }
            if (CmOrigemFichaTecnica.Checked)
            {
                // If the technical sheet yields no inputs, the product's composition is tried
                // instead.
                BuscarFichaTecnica();
                if (insumos.Count < 1)
                {
                    BuscarComposicao();
                }
                BtGravar.Focus();

            }
            if (CmOrigemComposicao.Checked)
            {
                BuscarComposicao();
            }

            if (CmOrigemOS.Checked)
            {
                r = BuscarOS();
            }

            // Focus ends on BtGravar unless r holds a message, which only BuscarOS can put there
            // at this point; then focus goes to BtSair.
            BtGravar.Focus();
            if (r != "")
            {
                BtSair.Focus();
            }

            // The count is taken once before the loop. For each row, AgregarSaldos messages are
            // appended to r and the branch cost is fetched for the row's Produto.
            int ct = insumos.Count;
            for (int i = 0; i < ct; i++)
            {
                r += Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(insumos[i].Produto);
                // With no branch selected, SelectedValue is null and an empty branch code is
                // passed.
                string codFilial = CbFilial.SelectedValue?.ToString() ?? "";
                Persistencia.Cadastro.ProdutoDAL.GetCustoFilial(insumos[i].Produto, codFilial);
            }
            Mostragem();
        }

        /// <summary>
        /// Clears insumos and fills it from the product's engineering record. The planned quantity
        /// is checked again here because this method can run on its own.
        /// </summary>
        private void BuscarFichaTecnica()
        {
            CmErro.SetError(CmQuantPlanejada, "");
            insumos.Clear();

            string r = Persistencia.Cadastro.PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (r != "")
            {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
                return;
            }
            decimal quantidade = decimal.Parse(CmQuantPlanejada.Text);
            // A zero or negative planned quantity leaves insumos empty.
            if (quantidade <= 0) return;
            if (quantidade == 0) quantidade = 1;

            PcpEngenharia eng = new PcpEngenharia();
            eng.CodProduto = CmCodigoProduto.Text.Trim();
            r = Persistencia.Producao.PcpEngenhariaDAL.Ler(eng, false);
            if (r == "")
            {
                // The scale factor is the planned quantity over the engineering batch size,
                // truncated to 8 decimals. For example, planned 50 over Quantitativo 20 gives 2.5.
                // A Quantitativo of zero makes this decimal division throw DivideByZeroException.
                decimal q = Util.Truncar(quantidade / eng.Quantitativo, 8);
                foreach (PcpEngenhariaFase ef in eng.Fases)
                {
                    foreach (PcpEngenhariaInsumo ei in ef.Insumos)
                    {
                        Boolean achou = false;
                        // Only inputs whose Origem is "E" are taken. Other inputs in each phase
                        // are skipped.
                        if (ei.Origem == "E")
                        {
                            foreach (PcpOSInsumo it in insumos)
                            {
                                // An input code already in the list, for example one used in two
                                // phases, is merged into that row by adding the scaled quantity.
                                // Each addition is rounded separately with the product's Multiplo.
                                if (ei.CodProdutoUsado == it.Produto.Codigo)
                                {
                                    it.QuantidadeConsumidaPrevista = it.QuantidadeConsumidaPrevista + Util.Arredondar(ei.Quantidade * q, it.Produto.Multiplo);
                                    // The real consumption starts equal to the planned one, for
                                    // merged items as for new items below.
                                    it.QuantidadeConsumidaReal = it.QuantidadeConsumidaReal + Util.Arredondar(ei.Quantidade * q, it.Produto.Multiplo);
                                    achou = true;
                                }
                            }
                            if (achou)
                            {
                                continue;
                            }

                            // The product is read first so that Multiplo and Peso come from the
                            // cadastro. Name, unit and average cost are then overwritten with the
                            // engineering record's values.
                            PcpOSInsumo item = new PcpOSInsumo();
                            item.Produto.Codigo = ei.CodProdutoUsado;
                            r = Persistencia.Cadastro.ProdutoDAL.Ler(item.Produto);
                            item.Produto.Nome = ei.NomeProdutoUsado;
                            item.Produto.Unidade = ei.UnidadeProdutoUsado;
                            item.Produto.CustoMedio = ei.CustoMedio;
                            // For example, 0.3 per batch times the factor 2.5 gives 0.75, which is
                            // then rounded by Util.Arredondar with the product's Multiplo.
                            item.QuantidadeConsumidaPrevista = Util.Arredondar(ei.Quantidade * q, item.Produto.Multiplo);
                            item.QuantidadeConsumidaReal = item.QuantidadeConsumidaPrevista;
                            // The row weight is the planned consumption times the unit Peso.
                            item.Peso = item.QuantidadeConsumidaPrevista * item.Produto.Peso;
                            insumos.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Closes the form without saving; nothing in this handler writes entered data.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e) => Close();
    }
}
