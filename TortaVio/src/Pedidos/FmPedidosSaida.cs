/*
 * Screen for outgoing orders (fact "SAI"). On load it fills the lookup combos from the persistence
 * layer, checks this form's permission and copies the user's remembered defaults into both the
 * working controls and their ...Inicial twins. When focus leaves the id box, CmPedido_Leave reads
 * the order and rejects one whose fact is not SAI. It then copies the order's header, totals and
 * lists into the form and enables Advance and Delete from the permission loaded at startup and
 * from the order's position and status. The pedido field holds the order last read, and the F1
 * lookups hand back their choice through the static Comum.PesquisaColuna1.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TortaVio._Util;
using Modelo.Cadastro;

namespace TortaVio.Pedidos
{
    public partial class FmPedidosSaida : Form
    {
        private System.Windows.Forms.TextBox CmId;
        private System.Windows.Forms.ToolTip cmTip;
        private System.Windows.Forms.ErrorProvider CmErro;
        private System.Windows.Forms.TabControl TabPedido;
        private System.Windows.Forms.TabPage CmTab;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox CmVendedores;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox CmNatureza;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox CmTextoFiscal;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.DateTimePicker CmData;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox TbCliente;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label LbSituacao;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox CmOperacao;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox CmTipoPedido;
        private System.Windows.Forms.ComboBox CmFuncoes;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox CmOrigem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker CmDataEntrega;
        private System.Windows.Forms.TextBox CmDados;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView CmDeducoes;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox CmMercadoria;
        private System.Windows.Forms.TextBox CmAcrescimos;
        private System.Windows.Forms.TextBox CmDescontos;
        private System.Windows.Forms.TextBox CmImposto;
        private System.Windows.Forms.TextBox CmServico;
        private System.Windows.Forms.TextBox CmVrPedido;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox CmPesoLiquido;
        private System.Windows.Forms.TextBox CmIPI;
        private System.Windows.Forms.TextBox CmVolume;
        private System.Windows.Forms.TextBox CmPesoBruto;
        private System.Windows.Forms.TextBox CmICMS;
        private System.Windows.Forms.TextBox CmST;
        private System.Windows.Forms.TextBox CmISS;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox CmObservacao;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox CmNumeroInterno;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox CmNumeroExterno;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.Label label40;
        /// <summary>
        /// The controls whose names end in Inicial get the same lists as their working counterparts
        /// in fm_Load. When a remembered default exists, both controls receive it.
        /// </summary>
        private System.Windows.Forms.ComboBox CmVendedorInicial;
        private System.Windows.Forms.TextBox CmClienteInicialNome;
        private System.Windows.Forms.TextBox CmClienteInicial;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ComboBox CmFilialInicial;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.ComboBox CmCCustoInicial;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.ComboBox CmOperacaoInicial;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.ComboBox CmNaturezaInicial;
        private System.Windows.Forms.TextBox CmTransportadoraInicialNome;
        private System.Windows.Forms.TextBox CmTransportadoraInicial;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox CmIntermediador;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ComboBox CmIntermediadorInicial;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.ComboBox CmCPGInicial;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox CmOrigemInicial;
        private System.Windows.Forms.Button CmExcluir;
        private System.Windows.Forms.Button BTVoltar;
        private System.Windows.Forms.Button CmAvancar;
        private System.Windows.Forms.Label CmCPGNome;
        private System.Windows.Forms.ListView CmFinanceiro;
        private System.Windows.Forms.ListView LvAnotacoes;
        private System.Windows.Forms.CheckBox CmImprimir;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox CmTipoInicial;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.ComboBox CmFilial;
        /// <summary>
        /// Timing labels filled by CmPedido_Leave. The first shows the time spent reading the
        /// order; the second shows the time up to the end of a successful load, measured from the
        /// same start instant.
        /// </summary>
        private System.Windows.Forms.Label CmTempoLeitura;
        private System.Windows.Forms.Label CmTempoGravacao;
        /// <summary>
        /// Both Syncfusion grids get alternating row colors once fm_Load has run Montagem.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmItensSync;
        private System.Windows.Forms.TextBox CmTic;
        private System.Windows.Forms.Label label35;
        private Syncfusion.WinForms.DataGrid.SfDataGrid CmImpostosSync;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox TbTaxaEntrega;
        private System.Windows.Forms.Label LbCCusto;
        /// <summary>
        /// Free-text cost centre for the current order. The load fills it from CmCCustoInicial's
        /// selection or from the remembered "CCusto", and a loaded order overwrites it with
        /// pedido.CodCCusto.
        /// </summary>
        private System.Windows.Forms.TextBox CmCCusto;
        private System.Windows.Forms.Button BtMemoria;
        private System.Windows.Forms.TextBox TbUltimoPedido;
        private System.Windows.Forms.Label LbPontuacao;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao in fm_Load. Its Alterar, Excluir and Incluir flags,
        /// compared with "S", later decide whether Advance and Delete are enabled in
        /// CmPedido_Leave.
        /// </summary>
        Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
        public string fato = "SAI";
        public FmPedidosSaida()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order id given to a constructor (0 with the parameterless one). CmPedido_Enter copies it
        /// into CmId.
        /// </summary>
        int idInicial = 0;

        public FmPedidosSaida(int numero)
        {
            InitializeComponent();
            idInicial = numero;
        }

        public FmPedidosSaida(object numero)
        {
            InitializeComponent();
            // Convert.ToInt32 accepts numeric values and numeric strings, turns null into 0 and
            // throws for text that is not a number, so a bad argument fails here before the form
            // is shown.
            idInicial = Convert.ToInt32(numero);
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // The first entry, with value ".", acts as the function combo's prompt; the others
            // pair a caption with the action value. The binding reads the tuple members by the
            // names "nome" and "codigo".
            var cmFuncoes = new[] { new Tupla<string, string>("+ Funções ", ".")
                , new Tupla<string, string>("Emitir", "Emitir"), new Tupla<string, string>("Cancelar ", "Cancelar"),
            new Tupla<string, string>("Copiar", "Copiar"), new Tupla<string,string>("Liberação","Liberação"),new Tupla<string,string>("Evolução e Anotações","Anotações")
            ,new Tupla<string,string>("Posições","Posições"), new Tupla<string,string>("Origens","Origens")};
            CmFuncoes.DataSource = cmFuncoes;
            CmFuncoes.DisplayMember = "nome"; CmFuncoes.ValueMember = "codigo";
            // Each lookup is queried separately for the working combo and its ...Inicial twin, so
            // the two get separate tables and changing the selection in one does not move the
            // other.
            CmFilial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CmFilial.DisplayMember = "Nome"; CmFilial.ValueMember = "Codigo";
            CmFilialInicial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CmFilialInicial.DisplayMember = "Nome"; CmFilialInicial.ValueMember = "Codigo";
            CmVendedores.DataSource = Persistencia.Cadastro.VendedorDAL.GetComboAtivos().Tables[0];
            CmVendedores.DisplayMember = "Nome"; CmVendedores.ValueMember = "Codigo";
            CmVendedorInicial.DataSource = Persistencia.Cadastro.VendedorDAL.GetComboAtivos().Tables[0];
            CmVendedorInicial.DisplayMember = "Nome"; CmVendedorInicial.ValueMember = "Codigo";
            CmOperacao.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo("SAI").Tables[0];
            CmOperacao.DisplayMember = "Nome"; CmOperacao.ValueMember = "Codigo";
            CmOperacaoInicial.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo("SAI").Tables[0];
            CmOperacaoInicial.DisplayMember = "Nome"; CmOperacaoInicial.ValueMember = "Codigo";
            CmNatureza.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNatureza.DisplayMember = "Nome"; CmNatureza.ValueMember = "Codigo";
            CmNaturezaInicial.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNaturezaInicial.DisplayMember = "Nome"; CmNaturezaInicial.ValueMember = "Codigo";
            // The cost centre list comes from GetArmazenadores with an empty filter, and only the
            // ...Inicial combo is bound to it. The working cost centre is a text box.
            CmCCustoInicial.DataSource = Persistencia.Cadastro.CCustoDAL.GetArmazenadores("").Tables[0];
            CmCCustoInicial.DisplayMember = "Nome"; CmCCustoInicial.ValueMember = "Codigo";
            CmIntermediador.DataSource = Persistencia.Cadastro.IntermediadorDAL.GetComboNenhum().Tables[0];
            CmIntermediador.DisplayMember = "Nome"; CmIntermediador.ValueMember = "Codigo";
            CmIntermediadorInicial.DataSource = Persistencia.Cadastro.IntermediadorDAL.GetComboNenhum().Tables[0];
            CmIntermediadorInicial.DisplayMember = "Nome"; CmIntermediadorInicial.ValueMember = "Codigo";
            CmTipoPedido.DataSource = Modelo.Cadastro.Pedido.Tipos;
            CmTipoPedido.DisplayMember = "nome"; CmTipoPedido.ValueMember = "Valor";
            CmTipoInicial.DataSource = Modelo.Cadastro.Pedido.Tipos;
            CmTipoInicial.DisplayMember = "nome"; CmTipoInicial.ValueMember = "Valor";
            CmOrigem.DataSource = Persistencia.Configuracao.OrigemDAL.GetCombo().Tables[0];
            CmOrigem.DisplayMember = "Nome"; CmOrigem.ValueMember = "Codigo";
            CmOrigemInicial.DataSource = Persistencia.Configuracao.OrigemDAL.GetCombo().Tables[0];
            CmOrigemInicial.DisplayMember = "Nome"; CmOrigemInicial.ValueMember = "Codigo";
            CmCPGInicial.DataSource = Persistencia.Cadastro.CPGDAL.GetCombo().Tables[0];
            CmCPGInicial.DisplayMember = "Nome"; CmCPGInicial.ValueMember = "Codigo";
            // Fresh defaults for a new order: blank id and status, the generic customer, today's
            // date for both order and delivery, and type "N". The remembered values applied below
            // may override these.
            CmId.Text = "";
            LbSituacao.Text = "";
            TbCliente.Text = Modelo.Cadastro.Generico.Cliente;
            CmData.Value = DateTime.Now.Date;
            CmDataEntrega.Value = DateTime.Now.Date;
            CmTipoPedido.SelectedValue = "N";
            CmTextoFiscal.Text = "";
            // If the cost centre list is empty, SelectedValue is null and the box is left blank
            // instead of failing.
            CmCCusto.Text = CmCCustoInicial.SelectedValue?.ToString() ?? "";

            // GetPermissao fills the shared permissao object for this form's Name. If the user is
            // blocked, the form closes before the remembered defaults and Montagem run.
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);
            if (Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao))
            {
                this.Close();
                return;
            }

            // Looks up the values remembered for this form and this user; Ler fills
            // memo1.Memorias. Each entry names a field in C1 and a value in C2.
            Modelo.Cadastro.Memoria memo1 = new Modelo.Cadastro.Memoria();
            memo1.Funcionalidade = this.Name;
            memo1.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
            var sr1 = Persistencia.Cadastro.MemoriaDAL.Ler(memo1);

            foreach (var i in memo1.Memorias)
            {
                // Keys are compared after trimming C1. Some cases trim C2 and others pass it as
                // stored, so spaces around a remembered code reach those combos unchanged. A key
                // not listed here is ignored.
                switch (i.C1.Trim())
                {
                    case "Filial":
                        CmFilial.SelectedValue = i.C2.Trim();
                        CmFilialInicial.SelectedValue = i.C2.Trim();
                        break;
                    case "Tipo":
                        CmTipoPedido.SelectedValue = i.C2.Trim();
                        CmTipoInicial.SelectedValue = i.C2.Trim();
                        break;
                    case "Operacao":
                        CmOperacao.SelectedValue = i.C2.Trim();
                        CmOperacaoInicial.SelectedValue = i.C2.Trim();
                        break;
                    case "CCusto":
                        CmCCusto.Text = i.C2.Trim();
                        CmCCustoInicial.SelectedValue = i.C2.Trim();
                        break;
                    case "Natureza":
                        CmNatureza.SelectedValue = i.C2;
                        CmNaturezaInicial.SelectedValue = i.C2;
                        break;
                    case "Agente":
                        TbCliente.Text = i.C2;
                        CmClienteInicial.Text = i.C2;
                        break;
                    case "Vendedor":
                        CmVendedores.SelectedValue = i.C2;
                        CmVendedorInicial.SelectedValue = i.C2;
                        break;
                    // The transportadora and CPG defaults have no working control in the header,
                    // so only their ...Inicial fields are set.
                    case "Transportadora":
                        CmTransportadoraInicial.Text = i.C2;
                        break;
                    case "Intermediador":
                        CmIntermediador.SelectedValue = i.C2; CmIntermediadorInicial.SelectedValue = i.C2;
                        break;
                    case "Origem":
                        CmOrigem.SelectedValue = i.C2;
                        CmOrigemInicial.SelectedValue = i.C2;
                        break;
                    case "CPG":
                        CmCPGInicial.SelectedValue = i.C2;
                        break;
                    case "Imprimir":
                        // Printing is on only when the stored value, trimmed and upper-cased, is
                        // exactly "S"; "s " counts, but any other text turns it off.
                        CmImprimir.Checked = false;
                        if (i.C2.Trim().ToUpper() == "S")
                        {
                            CmImprimir.Checked = true;
                        }
                        break;
                }
            }
            // Montagem runs after the defaults are applied, and the grids are styled only after
            // it.
            Montagem();
            UtilTortaVio.AlternaCorLinhasGrid(CmItensSync);
            UtilTortaVio.AlternaCorLinhasGrid(CmImpostosSync);
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // F12 leaves without going on (Prosseguir false). F11 marks Prosseguir true and hands
            // over to Avancar.
            if (e.KeyCode == Keys.F12)
            {
                Modelo.Cadastro.Comum.Prosseguir = false;
                this.Close();
            }
            if (e.KeyCode == Keys.F11)
            {
                Modelo.Cadastro.Comum.Prosseguir = true;
                Avancar();
            }
        }

        /// <summary>
        /// Last order read by CmPedido_Leave. It is replaced with a new instance at the start of
        /// every read, so a failed read leaves an empty order rather than the previous one.
        /// </summary>
        Modelo.Cadastro.Pedido pedido = new Modelo.Cadastro.Pedido();

        private void CmPedido_Enter(object sender, EventArgs e)
        {
            // Rewrites the id box with the constructor's id each time focus enters it, so an id
            // opened from elsewhere is already present when the user leaves the box.
            CmId.Text = idInicial.ToString();
        }

        private void CmPedido_Leave(object sender, EventArgs e)
        {
            try
            {
                DateTime ta = DateTime.Now;
                int cargaId = 0;
                // Delete starts disabled, and is turned on again only for an existing outgoing
                // order the user may delete.
                CmExcluir.Enabled = false;
                pedido = new Modelo.Cadastro.Pedido();
                CmErro.SetError(CmId, "");
                // ConsistirNum returns an empty string for acceptable input; anything else is
                // treated as an error. Once it passes, int.Parse is expected to succeed.
                if (Modelo._Util.Util.ConsistirNum(CmId.Text, 0) != "")
                {
                    CmErro.SetError(CmId, "Id do pedido inválido. ");
                    BTVoltar.Focus();
                    return;
                }
                pedido.Id = int.Parse(CmId.Text);
                // An empty result means the order was found. Any other text is treated as "no
                // record" and handled in the else branch.
                string resultado = Persistencia.Cadastro.PedidoDAL.Ler(pedido);
                DateTime tb = DateTime.Now;
                TimeSpan t = tb.Subtract(ta);
                int milisegundos = (int)t.TotalMilliseconds;
                CmTempoLeitura.Text = "Tempo de Leitura: " + milisegundos.ToString() + " milisegundos";
                // The branch is on by default. It is turned off only for an existing outgoing
                // order, which takes the branch stored with the order.
                CmFilial.TabStop = true;
                if (resultado == "")
                {
                    // An order of another fact (for example an incoming one) is refused, and
                    // Advance stays off.
                    if (pedido.Fato != "SAI")
                    {
                        CmErro.SetError(CmId, "O pedido não é de saída. ");
                        CmAvancar.Enabled = false;
                        BTVoltar.Focus();
                        return;
                    }
                    CmFilial.TabStop = false;
                    CmAvancar.Enabled = true;
                    CmExcluir.Enabled = true;
                    // Advance needs the change right and Delete the delete right. Without them the
                    // order is still shown, read-only.
                    if (permissao.Alterar != "S")
                    {
                        CmAvancar.Enabled = false;
                    }
                    if (permissao.Excluir != "S")
                    {
                        CmExcluir.Enabled = false;
                    }
                    CmFilial.SelectedValue = pedido.Filial.Codigo.Trim();
                    CmCCusto.Text = pedido.CodCCusto.Trim();
                    CmNumeroInterno.Text = pedido.NumeroInterno;
                    CmNumeroExterno.Text = pedido.NumeroExterno;

                    CmTic.Text = pedido.Tic.Trim();

                    TbCliente.Text = pedido.Agente.Codigo;
                    LbPontuacao.Text = "";

                    CmVendedores.SelectedValue = pedido.Vendedor.Codigo;

                    CmOperacao.SelectedValue = pedido.Operacao.Id;
                    CmData.Value = pedido.DataPedido;
                    CmDataEntrega.Value = pedido.DataPrevEntrega;
                    CmNatureza.SelectedValue = pedido.Natureza.Id;
                    CmTipoPedido.SelectedValue = pedido.TipoPedido.Trim();
                    CmTextoFiscal.Text = pedido.TextoFiscal.Trim();
                    CmObservacao.Text = pedido.Observacao.Trim();
                    CmOrigem.SelectedValue = pedido.Origem;
                    var posicao = pedido.Posicao.Nome;
                    var liberacao = "Liberado";
                    // Liberation text: any value other than "N" reads "Liberado". For "N", motive
                    // "P" gives price, "C" gives term, "+" gives both, and any other motive leaves
                    // "A Liberar".
                    if (pedido.Liberacao == "N")
                    {
                        liberacao = "A Liberar";
                        if (pedido.Motivo == "P")
                        {
                            liberacao = "Pendente por Preço";
                        }
                        if (pedido.Motivo == "C")
                        {
                            liberacao = "Pendente por Prazo";
                        }
                        if (pedido.Motivo == "+")
                        {
                            liberacao = "Pendente por Preço e Prazo";
                        }
                    }
                    CmDados.Text = pedido.Agente.Nome.Trim() + "  Tipo: " + pedido.Agente.CodPerfil + "  Vendedor: " + pedido.Vendedor.Codigo.Trim();
                    CmDados.Text += Environment.NewLine + "Posição: " + posicao.Trim() + "      Liberação: " + liberacao.Trim();
                    CmDados.Text += Environment.NewLine + pedido.Agente.Texto.Trim();
                    CmCPGNome.Text = pedido.CPG.Codigo.Trim() + " - " + pedido.CPG.Nome.Trim();
                    // The load number is looked up from the first item's Seq only. An order
                    // without items shows no load.
                    if (pedido.Itens.Count > 0)
                    {
                        cargaId = Persistencia.Comercial.CargaDAL.GetPedido(pedido.Itens[0].Seq);
                    }
                }
                else
                {

                    // No record was found. Advance comes back on for a new order, after an order
                    // that turned it off; without the include right it stays disabled.
                    CmAvancar.Enabled = true;
                    // For a new order, Advance is on only with the include right.
                    if (permissao.Incluir != "S")
                    {
                        CmAvancar.Enabled = false;
                    }
                    // Id 0 means a new order and continues to the display below. Any other missing
                    // id is an error.
                    if (pedido.Id != 0)
                    {
                        CmErro.SetError(CmId, "Não existe pedido com este id. ");
                        CmAvancar.Enabled = false;
                        BTVoltar.Focus();
                        return;
                    }
                }
                // These run for new orders as well, so the lists and totals are redrawn from the
                // empty pedido and values from the previous order are cleared.
                MostrarItens(pedido);
                MostrarFinanceiro(pedido);
                MostrarImpostos(pedido);
                MostrarDeducoes(pedido);
                MostrarApontamentos(pedido);
                LbSituacao.Text = pedido.StatusNome.Trim() + " " + pedido.NotaCompleta.Trim();
                if (cargaId > 0)
                {
                    LbSituacao.Text += " Carga: " + cargaId;
                }
                // Weights and volume use four decimals and money two. N formats use the current
                // culture's separators; 1234.5 with "N2" shows as 1,234.50 under en-US.
                CmPesoLiquido.Text = pedido.PesoLiquido.ToString("N4");
                CmPesoBruto.Text = pedido.PesoBruto.ToString("N4");
                CmVolume.Text = pedido.Volume.ToString("N4");
                CmIPI.Text = pedido.IPI.ToString("N2");
                // The ICMS box shows ICMS plus Simples; for example 10.50 + 2.00 shows 12.50. The
                // ST box shows ICMR.
                CmICMS.Text = (pedido.ICMS + pedido.Simples).ToString("N2");
                CmST.Text = (pedido.ICMR).ToString("N2");
                CmISS.Text = pedido.ISS.ToString("N2");
                CmMercadoria.Text = pedido.VrMercadoria.ToString("N2");
                CmServico.Text = pedido.VrServico.ToString("N2");
                CmAcrescimos.Text = pedido.VrDespesaDentro.ToString("N2");
                CmDescontos.Text = pedido.Desconto.ToString("N2");
                CmVrPedido.Text = pedido.Valor.ToString("N2");
                TbTaxaEntrega.Text = pedido.EnderecoEntrega.TaxaEntrega.ToString("N2");
                // This check comes after all values have been filled, so a blocked order is still
                // fully visible, only with Advance off.
                if (pedido.Posicao.Bloqueio == "S")
                {
                    CmAvancar.Enabled = false;
                    MessageBox.Show(this.Name + " - pedido bloqueado pela sua posição."
                        , "*", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    BTVoltar.Focus();
                    return;
                }

                // Any status other than "A" ends with both Advance and Delete off. This also
                // covers a new order if its default status is not "A".
                if (pedido.Status != "A")
                {
                    CmErro.SetError(CmId, "O pedido não está aberto. ");
                    CmAvancar.Enabled = false;
                    CmExcluir.Enabled = false;
                    BTVoltar.Focus();
                    return;
                }
                tb = DateTime.Now;
                t = tb.Subtract(ta);
                milisegundos = (int)t.TotalMilliseconds;
                // Reached only for an open, unblocked order. It reuses the start time taken at the
                // top, so it includes the display work.
                CmTempoGravacao.Text = "Tempo de Leitura Total: " + milisegundos.ToString() + " milisegundos";
            }
            catch (Exception ee)
            {
                // Any exception from reading or displaying is reported with the form name, and
                // focus goes to the back button. The controls keep whatever had been filled so
                // far.
                MessageBox.Show(this.Name + " - Falha na captura de pedido.\n" + ee.Message
                    , "Falha.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                BTVoltar.Focus();
            }
        }

        private void CmPedido_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // The search dialog is opened for outgoing orders only. When it closes, the chosen
                // id is read from the shared PesquisaColuna1; it is checked only when the id box
                // loses focus.
                FmPedidosPesq cadPedido = new FmPedidosPesq("SAI");
                cadPedido.ShowDialog();
                CmId.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }

        private void CmFilial_Enter(object sender, EventArgs e)
        {
            // Focus entering the branch box puts back the branch of the loaded order, replacing
            // any selection made since.
            CmFilial.SelectedValue = pedido.Filial.Codigo.Trim();
            CmFilial.Text = pedido.Filial.Nome.Trim();

        }

        private void CmFilial_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFilial, "");
            // A null selection is sent as an empty string. A non-empty reply means the branch is
            // invalid or not allowed, and focus is moved to the back button.
            var filial = Persistencia.Cadastro.PedidoDAL.ConsistirFilial(CmFilial.SelectedValue?.ToString() ?? "");
            if (filial != "")
            {
                CmErro.SetError(CmFilial, "Filial Inválida ou restrita.");
                BTVoltar.Focus();
            }
        }
        private void CmNumeroInterno_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumeroInterno, "");
            // The interno, externo and tic checks only flag the field. They do not move focus or
            // change the buttons.
            var num = Persistencia.Cadastro.PedidoDAL.ConsistirCodigoInterno(CmNumeroInterno.Text);
            if (num != "")
            {
                CmErro.SetError(CmNumeroInterno, "Número interno inválido.");
            }
        }

        private void CmNumeroExterno_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNumeroExterno, "");
            var num = Persistencia.Cadastro.PedidoDAL.ConsistirCodigoExterno(CmNumeroExterno.Text);
            if (num != "")
            {
                CmErro.SetError(CmNumeroExterno, "Número externo inválido.");
            }
        }

        private void CmTic_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTic, "");
            var num = Persistencia.Cadastro.PedidoDAL.ConsistirTic(CmTic.Text);
            if (num != "")
            {
                CmErro.SetError(CmTic, "Tic inválido.");
            }
        }

        private void CmAgente_KeyDown(object sender, KeyEventArgs e)
        {
            var key = e.KeyCode.ToString().Trim();
            if (key == "F1")
            {
                // The shared result is cleared first, so a value left by an earlier search is not
                // copied into the customer box.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmCliforPesq cliFornecedor = new Pesquisa.FmCliforPesq();
                cliFornecedor.ShowDialog();

                TbCliente.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }

        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            // Every date picker that has this handler uses the shared helper.
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }
    }
}
