/*
 * Records an express production run in a WinForms form. The user picks the produced product by
 * typing it, searching with F1, or taking it from a work order or a sales order item, then gives
 * planned and produced quantities and the branch, series, nature, operation, cost center and CFOP
 * for the consumption side and the entry side. On load the combos are filled from DAL queries, and
 * then values remembered for this form name and user override the defaults. BtBuscar_Click refills
 * the shared insumos list from the chosen origin, adds balances and branch cost for each input,
 * and calls Mostragem. Leave handlers validate their field and report problems through the error
 * provider without holding focus.
 */
namespace TortaVio.Producao
{
    using Modelo;
	using Modelo.Cadastro;
    using Modelo.Producao;
    using Persistencia.Cadastro;
    using Persistencia.Producao;
    using Syncfusion.WinForms.Input.Enums;
    using Syncfusion.WinForms.Input;
    using Syncfusion.WinForms.DataGrid;
    using Syncfusion.WinForms.DataGrid.Enums;
    using Syncfusion.Windows.Forms;
    using Syncfusion.Data;
    using FastReport;
    using FastReport.Export.Pdf;
    using QRCoder;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Modelo._Util;

    public partial class FmPcpExpressaNova : Form
	{
        private System.Windows.Forms.TabControl Tab;
        private System.Windows.Forms.TabPage TabAbaItens;
        private System.Windows.Forms.Button BtSair;
        private System.Windows.Forms.Button BtGravar;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.TextBox CmItem;
        private System.Windows.Forms.TabPage TabAbaExtrato;
        private System.Windows.Forms.Button BtBuscarInsumos;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox CmQuantProduzida;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox CmCodigoProduto;
        private System.Windows.Forms.TabPage TabAbaMemoria;
        private System.Windows.Forms.ComboBox CmSerieEntrada;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox CmSerieBaixa;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox CmCFOPEntrada;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox CmCFOPBaixa;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox CmOperacaoEntrada;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox CmNaturezaEntrada;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CmCCustoEntrada;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox CmOperacaoBaixa;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox CmNaturezaBaixa;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox CmCCustoBaixa;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox CmPedido;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox TbDiasReserva;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox CmNomeInsumo;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox CmCodInsumo;
        private System.Windows.Forms.Label CmUnidadeInsumo;
        private System.Windows.Forms.Label CmLabelQuantidade;
        private System.Windows.Forms.TextBox CmQuantidadeInsumo;
        private System.Windows.Forms.TextBox CmOS;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton CmOrigemOS;
        private System.Windows.Forms.RadioButton CmOrigemComposicao;
        private System.Windows.Forms.RadioButton CmOrigemFichaTecnica;
        private System.Windows.Forms.RadioButton CmOrigemManual;
        private System.Windows.Forms.TextBox CmObservacao;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox CmTextoInsumo;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox CmQuantPlanejada;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridInsumos;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox TbCustoInsumo;
        private System.Windows.Forms.Button BtEditarInsumo;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Button BtGravarMemoria;
        private System.Windows.Forms.TabPage TabAbaImagem;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.DataGridView CmImagens;
        private System.Windows.Forms.PictureBox CmImagem;
        private Syncfusion.WinForms.Input.SfDateTimeEdit CmData;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt TbNomeProduto;
        private System.Windows.Forms.ComboBox CbFilial;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TabPage TabAbaRetorno;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button BtEditarRetorno;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox TbCustoRetorno;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridRetornos;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox CmTextoRetorno;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox CmNomeRetorno;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox CmCodRetorno;
        private System.Windows.Forms.Label CmUnidadeRetorno;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox CmQuantidadeRetorno;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox TbReservaMemoria;
        private System.Windows.Forms.ListView LvAnotacoes;
        private System.Windows.Forms.TabPage TabAbaOperadores;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt LbOperadorVinculado;
        private System.Windows.Forms.TextBox TbOperadorVinculado;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Button BtVincular;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridVinculos;
        private System.Windows.Forms.Label LbPeso;
        private Syncfusion.WinForms.DataGrid.SfDataGrid Grid;

		/// <summary>
		/// Inputs consumed by the run. CmCodigoProduto_Leave and BtBuscar_Click replace this list
		/// with a new instance, so a reference taken earlier keeps pointing at the old list.
		/// </summary>
		public IList<PcpOSInsumo> insumos = new List<PcpOSInsumo>();
		/// <summary>
		/// Returned items. Like insumos, this list is replaced with a new one and rebound to its
		/// grid whenever a valid product is entered.
		/// </summary>
		public IList<PcpOSInsumo> retornos = new List<PcpOSInsumo>();
		public IList<PcpOperador> operadores = new List<PcpOperador>();
		public string loteOS = "";
		/// <summary>
		/// Product last read in CmCodigoProduto_Leave. Its Peso and Volume drive the weight label
		/// in CmQuantProduzida_Leave. It starts as an empty Produto, so that handler has an object
		/// to read before any product is entered.
		/// </summary>
		private Produto produzido = new Produto();
        private System.ComponentModel.IContainer components = null;

        #region codigo
        public FmPcpExpressaNova()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// The order of steps matters. Combos get their data sources first, then hard-coded
		/// defaults are set, then remembered values are applied, so a remembered choice replaces a
		/// default.
		/// </summary>
		private void fm_Load(object sender, EventArgs e)
		{
			CbFilial.DataSource = FilialDAL.GetCombo().Tables[0];
			CbFilial.DisplayMember = "Nome";
			CbFilial.ValueMember = "Codigo";
			CmSerieBaixa.DataSource = SerieNotaDAL.GetCombo().Tables[0];
			CmSerieBaixa.DisplayMember = "Nome";
			CmSerieBaixa.ValueMember = "Codigo";
			CmSerieEntrada.DataSource = SerieNotaDAL.GetCombo().Tables[0];
			CmSerieEntrada.DisplayMember = "Nome";
			CmSerieEntrada.ValueMember = "Codigo";
			CmNaturezaBaixa.DataSource = NaturezaDAL.GetCombo().Tables[0];
			CmNaturezaBaixa.DisplayMember = "Nome";
			CmNaturezaBaixa.ValueMember = "Codigo";
			CmNaturezaEntrada.DataSource = NaturezaDAL.GetCombo().Tables[0];
			CmNaturezaEntrada.DisplayMember = "Nome";
			CmNaturezaEntrada.ValueMember = "Codigo";
			// "ConsumoInd" and "Producao" are only the starting selections for the two operation
			// combos. A remembered OperacaoBaixa or OperacaoEntrada value replaces them in the
			// loop below.
			CmOperacaoBaixa.DataSource = OperacaoDAL.GetCombo("SIN").Tables[0];
			CmOperacaoBaixa.DisplayMember = "Nome";
			CmOperacaoBaixa.ValueMember = "Codigo";
			CmOperacaoBaixa.SelectedValue = "ConsumoInd";
			CmOperacaoEntrada.DataSource = OperacaoDAL.GetCombo("EIN").Tables[0];
			CmOperacaoEntrada.DisplayMember = "Nome";
			CmOperacaoEntrada.ValueMember = "Codigo";
			CmOperacaoEntrada.SelectedValue = "Producao";
			// Both cost-center combos are filled by separate calls to the same query, so each
			// combo has its own table and selecting in one does not move the other.
			CmCCustoBaixa.DataSource = CCustoDAL.GetArmazenadores("").Tables[0];
			CmCCustoBaixa.DisplayMember = "Nome";
			CmCCustoBaixa.ValueMember = "Codigo";
			CmCCustoEntrada.DataSource = CCustoDAL.GetArmazenadores("").Tables[0];
			CmCCustoEntrada.DisplayMember = "Nome";
			CmCCustoEntrada.ValueMember = "Codigo";
			CmCFOPBaixa.DataSource = CFOPDAL.GetCombo("SIN", "S").Tables[0];
			CmCFOPBaixa.DisplayMember = "Nome";
			CmCFOPBaixa.ValueMember = "Codigo";
			CmCFOPEntrada.DataSource = CFOPDAL.GetCombo("EIN", "S").Tables[0];
			CmCFOPEntrada.DisplayMember = "Nome";
			CmCFOPEntrada.ValueMember = "Codigo";
			CmCodigoProduto.Text = "";
			TbNomeProduto.Text = "";
			// Order number 0 means the run is not tied to an order. CmPedido_Leave and
			// CmItem_Leave return early for any id below 1.
			CmPedido.Text = 0.ToString();
			CmItem.Text = 1.ToString();
			CmQuantPlanejada.Text = 1.ToString();
			CmQuantProduzida.Text = 1.ToString();
			CmData.Value = (Nullable<DateTime>)DateTime.Now.Date;
			TbDiasReserva.Text = 0.ToString();
			TbReservaMemoria.Text = 0.ToString();
			CmOS.Text = 0.ToString();
			CmOrigemManual.Checked = true;
			// Remembered settings are stored per Name and user as key/value pairs, with C1 as the
			// key and C2 as the value. The string returned by MemoriaDAL.Ler is not checked, so
			// the loop just runs over whatever Memorias holds.
			Memoria mem = new Memoria();
			mem.Funcionalidade = Name;
			mem.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
			string retorno = MemoriaDAL.Ler(mem);
			foreach (Tupla reg in mem.Memorias)
			{
				if (reg.C1 == "NaturezaBaixa")
				{
					CmNaturezaBaixa.SelectedValue = reg.C2;
                }
                if (reg.C1 == "NaturezaEntrada")
                {
                    CmNaturezaEntrada.SelectedValue = reg.C2;
                }
                if (reg.C1 == "OperacaoBaixa")
                {
                    CmOperacaoBaixa.SelectedValue = reg.C2;
                }
                if (reg.C1 == "OperacaoEntrada")
                {
                    CmOperacaoEntrada.SelectedValue = reg.C2;
                }
                if (reg.C1 == "CCustoBaixa")
                {
                    CmCCustoBaixa.SelectedValue = reg.C2;
                }
                if (reg.C1 == "CCustoEntrada")
                {
                    CmCCustoEntrada.SelectedValue = reg.C2;
                }
                if (reg.C1 == "CFOPBaixa")
                {
                    CmCFOPBaixa.SelectedValue = reg.C2;
                }
                if (reg.C1 == "CFOPEntrada")
                {
                    CmCFOPEntrada.SelectedValue = reg.C2;
                }
                if (reg.C1 == "Filial")
                {
                    CbFilial.SelectedValue = reg.C2;
                }
                if (reg.C1 == "SerieBaixa")
                {
                    CmSerieBaixa.SelectedValue = reg.C2;
                }
                if (reg.C1 == "SerieEntrada")
                {
                    CmSerieEntrada.SelectedValue = reg.C2;
                }
                // The single "Reserva" key fills both reservation-day fields, TbDiasReserva and
                // TbReservaMemoria, with the same value.
                if (reg.C1 == "Reserva")
                {
                    TbDiasReserva.Text = reg.C2;
                }
                if (reg.C1 == "Reserva")
                {
                    TbReservaMemoria.Text = reg.C2;
                }
                // Origin codes are M manual, E technical sheet, C composition and OS work order.
                // Any other value leaves the manual default set earlier in this method.
                if (reg.C1 == "Origem")
                {
                    if (reg.C2.Trim() == "M") CmOrigemManual.Checked = true;
                    if (reg.C2.Trim() == "E") CmOrigemFichaTecnica.Checked = true;
                    if (reg.C2.Trim() == "C") CmOrigemComposicao.Checked = true;
                    if (reg.C2.Trim() == "OS") CmOrigemOS.Checked = true;
                }
            }
            MontaTabelas();


            // The summary row sits at the top of GridInsumos and shows per-column aggregates
            // instead of one summary line. It counts product codes and sums CustoPrevisto and
            // Peso.
            GridTableSummaryRow Item = new GridTableSummaryRow();
			Item.Name = "Itens";
			Item.ShowSummaryInRow = false;
			Item.Position = VerticalPosition.Top;


			GridSummaryColumn SomaProduto = new GridSummaryColumn();
			SomaProduto.Name = "Produto.Codigo";
			SomaProduto.SummaryType = Syncfusion.Data.SummaryType.CountAggregate;
			SomaProduto.Format = "{Count}";
			SomaProduto.MappingName = "Produto.Codigo";


			GridSummaryColumn SomaQPrevista = new GridSummaryColumn();
			SomaQPrevista.Name = "CustoPrevisto";
			SomaQPrevista.SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate;
			SomaQPrevista.Format = "{Sum}";
			SomaQPrevista.MappingName = "CustoPrevisto";

            GridSummaryColumn SomaPeso = new GridSummaryColumn();
            SomaPeso.Name = "Peso";
            SomaPeso.SummaryType = Syncfusion.Data.SummaryType.DoubleAggregate;
            SomaPeso.Format = "{Sum}";
            SomaPeso.MappingName = "Peso";


            Item.SummaryColumns.Add(SomaProduto);
			Item.SummaryColumns.Add(SomaQPrevista);
            Item.SummaryColumns.Add(SomaPeso);
            GridInsumos.TableSummaryRows.Add(Item);
        }

        /// <summary>
        /// Util.ConsistirNum returns a non-empty message when the text falls outside 0..999999, and
        /// the handler stops there with an error on the field.
        /// </summary>
        private void CmOS_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmOS, "");
            if (Util.ConsistirNum(CmOS.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmOS, "Número da OS  inválido.");
                return;
            }
            // When the origin is work order, any earlier error is cleared, and the order's
            // product and quantity fill the form.
            if (CmOrigemOS.Checked)
            {
                 CmErro.SetError(CmOS, "");
                PcpOS p = new PcpOS();
                // The range check above returns on non-numeric text, so int.Parse sees a valid
                // number here.
                p.Id = int.Parse(CmOS.Text);
                string retorno = PcpOSDAL.Ler(p);
                // A failed read is flagged only when the number is not 0, so an OS number of 0
                // raises no error here.
                if (retorno != "")
                {
                    if (p.Id != 0)
                    {
                        CmErro.SetError(CmOS, "Não existe OS com este número.");
                    }
                }
                CmCodigoProduto.Text = p.Produto.Codigo;
                CmQuantPlanejada.Text = p.Quantidade.ToString();
                CmQuantProduzida.Text = p.Quantidade.ToString();
            }

        }

        /// <summary>
        /// PesquisaColuna1 is a shared static through which search dialogs hand back the selected
        /// key. It is cleared on every key press so a stale selection is not reused. The chosen
        /// number is only placed in the box and gets validated when focus leaves.
        /// </summary>
        private void CmOS_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                FmPcpOSPesq tela = new FmPcpOSPesq();
                tela.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmOS.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Three outcomes. If the product is found, the name and per-unit weight and volume are
        /// shown. If it is not found and the text is not blank, a search dialog opens prefiltered
        /// by the typed text, and a selection refocuses the box so leaving it again reruns this
        /// lookup. If the text is blank, or nothing is selected, an error is set on the field.
        /// </summary>
        private void CmCodigoProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodigoProduto, "");
            bool achou = false;
            produzido = new Produto();
            produzido.Codigo = CmCodigoProduto.Text.Trim();
            string retorno = ProdutoDAL.Ler(produzido);
            if (retorno == "")
            {
                achou = true;
                TbNomeProduto.Text = produzido.Nome;
                LbPeso.Text = "Peso: "+produzido.Peso.ToString("N2") + " Volume: "+produzido.Volume.ToString("N2");
            }
            if (achou == false)
            {
                if (CmCodigoProduto.Text.Trim() != "")
                {
                    // The second argument is passed to the search form's constructor together with
                    // the typed code. What it selects is defined inside FmProdutosPesq.
                    Pesquisa.FmProdutosPesq tela = new Pesquisa.FmProdutosPesq(CmCodigoProduto.Text.Trim(), true);
                    tela.ShowDialog();
                    if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                    {
                        CmCodigoProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                        CmCodigoProduto.Focus();
                        return;
                    }
                }
            }

            if (achou == false)
            {
                CmErro.SetError(CmCodigoProduto, "Produto inválido.");
            }

            // A valid product discards the inputs and returns built for any earlier product, by
            // binding both grids to fresh empty lists.
            if (achou == true)
            {
                insumos = new List<PcpOSInsumo>();
                retornos = new List<PcpOSInsumo>();
                GridInsumos.DataSource = insumos;
                GridRetornos.DataSource = retornos;
            }
        }

        /// <summary>
        /// The key is matched by its enum name, so only F1 itself triggers the search.
        /// </summary>
        private void CmCodigoProduto_KeyDown(object sender, KeyEventArgs e)
        {
            string codigo = e.KeyCode.ToString().Trim();
            if (codigo == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmProdutosPesq tela = new Pesquisa.FmProdutosPesq();
                tela.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCodigoProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// PedidoDAL.ConsistirQuantidade decides whether the text is an acceptable quantity. A
        /// non-empty result marks the field invalid.
        /// </summary>
        private void CmQuantPlanejada_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantPlanejada, "");
            string retorno = PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
            if (retorno != "")
            {
                CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
            }
        }

        /// <summary>
        /// The label scales the per-unit figures of produzido by the produced quantity. For
        /// example, 2.5 produced with a Peso of 4 shows "Peso: 10.00". decimal.Parse and N2 both
        /// follow the current culture.
        /// </summary>
        private void CmQuantProduzida_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantProduzida, "");
            string retorno = PedidoDAL.ConsistirQuantidade(CmQuantProduzida.Text);
            if (retorno != "")
            {
                CmErro.SetError(CmQuantProduzida, "Quantidade produzida inválida.");
                return;
            }
            decimal qp = decimal.Parse(CmQuantProduzida.Text);
            LbPeso.Text = "Peso: " + (qp * produzido.Peso).ToString("N2") + " Volume: " + (qp * produzido.Volume).ToString("N2");
        }

        /// <summary>
        /// The order search opens with the "SAI" argument. The chosen id is written into the box
        /// and validated when CmPedido_Leave runs.
        /// </summary>
        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {
            string codigo = e.KeyCode.ToString().Trim();
            if (codigo == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pedidos.FmPedidosPesq tela = new Pedidos.FmPedidosPesq("SAI");
                tela.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmPedido.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// A blank box becomes 0, which ends the handler quietly. A valid order resets the item to
        /// 1, shows its images and notes, and moves focus to CmItem, whose Leave handler fills in
        /// the product.
        /// </summary>
        private void CmPedido_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmPedido, "");
            if (CmPedido.Text.Trim() == "") CmPedido.Text = 0.ToString();
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmPedido, "Número do pedido Inválido.");
                return;
            }
            Pedido p = new Pedido();
            p.Id = int.Parse(CmPedido.Text.Trim());
            if (p.Id < 1)
            {
                return;
            }
            string retorno = PedidoDAL.Ler(p);
            if (retorno != "")
            {
                CmErro.SetError(CmPedido, "Pedido Inválido.");
                return;
            }
            CmItem.Text = 1.ToString();

			MostraImagens(p);
            MostrarAnotacoes(p);
			CmItem.Focus();
        }

        /// <summary>
        /// The order is read again here because CmPedido_Leave keeps no Pedido between events.
        /// Errors about the order itself are attached to CmPedido, and errors about the item number
        /// are attached to CmItem.
        /// </summary>
        private void CmItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmItem, "");
            if (CmPedido.Text.Trim() == "") CmPedido.Text = 0.ToString();
            if (Util.ConsistirNum(CmPedido.Text, 0, 0, 999999) != "")
            {
                CmErro.SetError(CmPedido, "Id do pedido Inválido.");
                return;
            }
            Pedido p = new Pedido();
            p.Id = int.Parse(CmPedido.Text.Trim());
            if (p.Id < 1)
            {
                return;
            }
            string retorno = PedidoDAL.Ler(p);
            if (retorno != "")
            {
                CmErro.SetError(CmPedido, "Pedido Inválido.");
                return;
            }
            if (Util.ConsistirNum(CmItem.Text, 0, 1, 999999) != "")
            {
                CmErro.SetError(CmItem, "Número do item Inválido.");
                return;
            }
            // Only an order with status "A" can feed production.
            if (p.Status != "A")
            {
                CmErro.SetError(CmItem, "O pedido não esta aberto");
                return;
            }

            // The count check assumes item numbers run from 1 to Itens.Count. The loop then
            // matches on the Item field itself.
            decimal item = decimal.Parse(CmItem.Text);
            if (item > p.Itens.Count)
            {
                CmErro.SetError(CmPedido, "Número de item inválido - Não existe no pedido.");
                return;
            }
            foreach (PedidoItem x in p.Itens)
            {
                if (x.Item == item)
                {
                    // The code and name are written to the text boxes directly. Setting Text does
                    // not raise Leave, so produzido, the weight label and the input lists are not
                    // reloaded here.
                    CmCodigoProduto.Text = x.Produto.CodigoPrincipal;
                    // The remaining quantity is ordered minus cancelled minus shipped. For
                    // example, 10 ordered, 2 cancelled and 3 shipped gives 5, which goes into both
                    // planned and produced.
                    CmQuantPlanejada.Text = (x.QPedida - x.QCancelada - x.QExpedida).ToString();
                    CmQuantProduzida.Text = (x.QPedida - x.QCancelada - x.QExpedida).ToString();
                    TbNomeProduto.Text = x.Produto.Nome;
                }
            }
        }

        /// <summary>
        /// insumos is replaced with a new empty list before validation, so an invalid quantity also
        /// leaves the run with no inputs.
        /// </summary>
        private void BtBuscar_Click(object sender, EventArgs e)
		{
			CmErro.SetError(CmQuantPlanejada, "");
			insumos = new List<PcpOSInsumo>();
			string retorno = PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
			if (retorno != "")
			{
				CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
				BtSair.Focus();
			}
			else
			{
				decimal qp = decimal.Parse(CmQuantPlanejada.Text);
				if (qp <= 0) return;
				if (qp == 0) qp = 1;
				// With manual origin nothing is loaded and focus moves to the input code box for
				// hand entry.
				if (CmOrigemManual.Checked)
				{
					CmCodInsumo.Focus();
				}
				// With the technical-sheet origin, an empty result from the sheet falls back to
				// the product's composition.
				if (CmOrigemFichaTecnica.Checked)
				{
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
					retorno = BuscarOS();
				}
                // Focus goes to the save button unless an origin loader returned a message, in
                // which case focus moves to the exit button.
                BtGravar.Focus();
                if (retorno != "")
				{
					BtSair.Focus();
				}

                // Each loaded input gets its stock balances added and its cost for the selected
                // branch read. If no branch is selected, an empty branch code is passed.
                int cont = insumos.Count;
                for (int i = 0; i<cont;i++)
                {
                    retorno += ProdutoDAL.AgregarSaldos(insumos[i].Produto);
                    string Filial = CbFilial.SelectedValue?.ToString() ?? "";
                    ProdutoDAL.GetCustoFilial(insumos[i].Produto, Filial);
                }
                Mostragem();
			}
		}

		/// <summary>
		/// The list is cleared in place, so it works on the same instance BtBuscar_Click just
		/// created. A failed sheet read leaves the list empty, which makes BtBuscar_Click fall back
		/// to the composition.
		/// </summary>
		private void BuscarFichaTecnica()
		{
			CmErro.SetError(CmQuantPlanejada, "");
			insumos.Clear();
			string retorno = PedidoDAL.ConsistirQuantidade(CmQuantPlanejada.Text);
			if (retorno != "")
			{
				CmErro.SetError(CmQuantPlanejada, "Quantidade planejada inválida.");
				return;
			}
			decimal qp = decimal.Parse(CmQuantPlanejada.Text);
			if (qp <= 0) return;
			if (qp == 0) qp = 1;
			PcpEngenharia p = new PcpEngenharia();
			p.CodProduto = CmCodigoProduto.Text.Trim();
			retorno = PcpEngenhariaDAL.Ler(p,false);
			if (retorno == "")
			{
				// Multiplo scales the sheet to the planned quantity, truncated to 8 decimals. For
				// example, a sheet yielding 4 with 10 planned gives 2.5. A Quantitativo of 0 makes
				// this decimal division throw DivideByZeroException.
				decimal Multiplo = Util.Truncar(qp / p.Quantitativo,8);
				foreach (PcpEngenhariaFase f in p.Fases)
				{
					foreach (PcpEngenhariaInsumo i in f.Insumos)
					{
						bool achou = false;
						// Only sheet inputs with Origem "E" are collected. An input that appears
						// in several phases is merged into one line by product code, and its
						// quantities are added.
						if (i.Origem == "E")
						{
							foreach (PcpOSInsumo j in insumos)
							{
								if (i.CodProdutoUsado == j.Produto.Codigo)
								{
									// Each addition is rounded with the product's own Multiplo
									// through Util.Arredondar. For example, 0.3 per sheet times
									// 2.5 gives 0.75 before rounding.
									j.QuantidadeConsumidaPrevista += Util.Arredondar(i.Quantidade * Multiplo, j.Produto.Multiplo);
									j.QuantidadeConsumidaReal += Util.Arredondar(i.Quantidade * Multiplo, j.Produto.Multiplo);
									achou = true;
								}
							}
							if (achou == true)
							{
								continue;
							}
							PcpOSInsumo x = new PcpOSInsumo();
							x.Produto.Codigo = i.CodProdutoUsado;
                            // The product is read from the catalog first, and then the name, unit
                            // and average cost are overwritten with the values stored on the sheet
                            // line.
                            ProdutoDAL.Ler(x.Produto);
                            x.Produto.Nome = i.NomeProdutoUsado;
							x.Produto.Unidade = i.UnidadeProdutoUsado;
							x.Produto.CustoMedio = i.CustoMedio;
							x.QuantidadeConsumidaPrevista = Util.Arredondar(i.Quantidade * Multiplo, x.Produto.Multiplo);
							x.QuantidadeConsumidaReal = x.QuantidadeConsumidaPrevista;
                            // Weight is the consumed quantity times the product's unit weight. It
                            // is set only when the line is first created.
                            x.Peso = x.QuantidadeConsumidaPrevista *x.Produto.Peso;
							insumos.Add(x);
						}
					}
				}
			}
		}
        #endregion

        /// <summary>
        /// The form closes without saving anything entered.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e) => Close();
    }

}
