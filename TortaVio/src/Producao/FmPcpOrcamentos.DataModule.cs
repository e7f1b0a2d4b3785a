/*
 * Drives the quote screen: a quote is loaded from an "estação:número" key typed in CmId, product
 * lines are added by typing a code, by choosing in a search dialog or from scale readings, and the
 * header is saved through ServicoOrcamento whenever a field loses focus. The handlers share form
 * state: vOrcamento is the open quote, Itens its in-memory lines, Produto the last product lookup
 * (null when nothing was found), and vTipoBusca the filter text, which is set just before each
 * lookup call. Settings read through ConfiguracaoVarejo decide label colours, authorisation,
 * printing, where new lines appear and whether a repeated product merges into existing lines. The
 * TbGravarMemoria background doubles as a state marker: Cyan means the quote still needs a full
 * save, and product entry and the scale timer test it to choose between a full save and a simple
 * totals refresh. The *EstaAtivo flags gate the action handlers and are switched as a quote is
 * included or consulted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Modelo;
using Syncfusion.Windows.Forms.Tools;
using System.Drawing.Printing;
using TortaVio.Ferramentas;

namespace TortaVio.Producao
{
    public partial class FmPcpOrcamentos : Form
    {
        #region variaveis da propriedade
        /// <summary>
        /// Each *EstaAtivo flag starts false. Handlers such as CmGravar_Click, CmIncluir_Click,
        /// CmImprimir_Click, CmExcluirItem_Click, CmEditarItem_Click, CmBuscarInsumos_Click and
        /// BtGravarMemoria_Click return at once while their flag is false. Changing a flag's start
        /// value therefore changes what the screen allows before any quote is loaded.
        /// </summary>
        private bool CmExcluirEstaAtivo = false;
        private bool CmEditarEstaAtivo = false;
        private bool CmGravarEstaAtivo = false;
        private bool BtAutorizarEstaAtivo = false;
        private bool CmImprimirEstaAtivo = false;
        private bool CmBuscarInsumosEstaAtivo = false;
        private bool BtCancelarEstaAtivo = false;
        private bool BtCalcularSolicitacoesEstaAtivo = false;
        private bool CmGerarSolicitacoesEstaAtivo = false;
        private bool TbGravarMemoriaEstaAtivo = false;

        #endregion
        /// <summary>
        /// The data module is the object shared with other screens. It carries the logged user
        /// (vUsuario), the theme name, the shortcut list, the scale readings and several one-shot
        /// flags, and this form reads and writes it throughout.
        /// </summary>
        public FmPcpOrcamentos(TDataModule DM)
        {
            // InitializeComponent must run first, because every control used later, including in
            // fm_Load, is created there.
            InitializeComponent();
            // When no data module is passed, a new one is created, so the form can open on its
            // own.
            DataModulo = DM != null ? DM : new TDataModule();
        }
        private ComponentResourceManager res = new ComponentResourceManager(typeof(FmPcpOrcamentos));

        /// <summary>
        /// The shared data module received by the constructor. Settings, translations, lookups and
        /// formatting helpers are all reached through it.
        /// </summary>
        private TDataModule DataModulo;
        private TServicoOrcamento ServicoOrcamento;
        /// <summary>
        /// The open quote. Most handlers read and change it directly, and ServicoOrcamento.Gravar
        /// stores the whole object. fm_Load, CmIncluir_Click and CmCancelar_Click replace it with a
        /// new EntOrcamento, so code must not hold on to an older reference.
        /// </summary>
        private EntOrcamento vOrcamento;
        /// <summary>
        /// Result of the most recent product lookup, with the product in Tables[0].Rows[0]. It is
        /// set to null before each lookup, so a null after the call means the code was not found.
        /// The entry paths clear it again once a line has been built from it.
        /// </summary>
        private DataSet Produto;
        /// <summary>
        /// Display-mode text sent to search dialogs by Parametros. fm_Load sets it to null, and
        /// CmBucarFaseAutorizar and CmAutorizar_Click fill it from setting 3.
        /// </summary>
        private string vTipoMonstrar;
        private bool Trocou;
        /// <summary>
        /// Filter text used by the lookup that is called next. Every caller in this screen assigns
        /// it just before calling a CmBuscar* handler, BuscarOrcamento or BuscarOrcamentoItens. In
        /// CmBuscarInsumos_Click it also keeps the dialog loop running.
        /// </summary>
        private string vTipoBusca;

        private TServicoSolicitacaoCompra ServicoSolicitacao;
        private EntSolicitacaoCompra vSolicitacao;
        private ModSolicitacaoCompra vModSolicitacoesGerar;
        private ModOrcamentosItens vModOrcamento;
        private ModSolicitacaoCompra vModSolicitacoesGerados;
        /// <summary>
        /// Latest evolution record read for the quote. CmConsultar_Click copies its diagnosis,
        /// action and serial into vOrcamento, and AbaSerie reuses the field for every record it
        /// creates.
        /// </summary>
        private EntEvolucao vEvolucao;
        #region metodos_padrao

        /// <summary>
        /// Prepares the screen when it loads. It applies the theme, creates a new service and an
        /// empty quote, registers this screen in the data module, translates captions, themes the
        /// grids and combos, clears the product, client, corretor and both grids, and colours the
        /// labels according to setting 53.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            // The theme is applied before the Created check, so even an early Load call sets the
            // application skin.
            AplicarTheme();

            // Load can run before the handle exists, and everything below needs live controls.
            if (!this.Created) return;

            // A new service and an empty quote on every load mean that no state from a previously
            // opened quote carries into this screen.
            ServicoOrcamento = new TServicoOrcamento();
            vOrcamento = new EntOrcamento();
            // vAtividadeAgora and vCmTab are set on the shared module to this screen's activity
            // name and to this form.
            DataModulo.vAtividadeAgora = "PcpOrcamentos";
            vTipoMonstrar = null;
            DataModulo.vCmTab = this;
            SetarComponentes();

            // Each caption comes from DataModulo.ComponenteTraducao, keyed by the control's type
            // and a resource key. Changing a key here changes only the caption text.
            label34.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "labelData");
            label15.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "labelVendedor");
            label3.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "labelCorretor");
            label13.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "labelDesconto");
            label45.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "labelCondicao");

            BtExcluir.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnDelete");
            BtGravar.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnSave");
            BtAutorizar.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnAutorizar");
            BtImprimir.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnImprimir");
            BtSair.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnSair");
            CmBuscarInsumos.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnBuscarInsumos");
            BtCalcularSolicitacoes.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnCalcular");
            CmGerarSolicitacoes.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnGerar");

            TabAbaItens.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabItens");
            TabAbaEvolucao.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabEvolução");
            TabAbaSolicitacao.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabCompra");
            TabAbaSerie.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabSeries");
            TabAbaMemoria.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabMemoria");


            CmExcluirItem.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnExcluirItem");
            // The edit-item button takes its caption from the "BtnIncluirItem" key.
            CmEditarItem.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnIncluirItem");

            TbGravarMemoria.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Button), "BtnMemoria");
            label29.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCCusto");
            label30.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbOperacao");
            label19.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCondicao");
            label28.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbModelo");
            LbCorretorInicial.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCorretor");
            LbClienteInicial.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCliente");
            label31.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCorretorI");
            label32.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbClienteI");
            label33.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbVendedor");
            label37.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.Label), "LbCorretor");

            // The screen opens on the first tab with the memory tab hidden. CmIncluir_Click shows
            // that tab for a new quote.
            TabTab.SelectedIndex = 0;
            TabAbaMemoria.Visible = false;
            CbFilialInicial.Enabled = true;
            CbVendedorInicial.Enabled = true;
            CbModeloInicial.Enabled = true;

            CmCliente.Focus();
            // Numeric entry fields are right-aligned: id, quantity, discount, item quantity, item
            // price and third-party quantity.
            CmId.TextAlign = HorizontalAlignment.Right;
            CmQuantidade.TextAlign = HorizontalAlignment.Right;
            CmDesconto.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeItem.TextAlign = HorizontalAlignment.Right;
            CmPrecoItem.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeTerceiro.TextAlign = HorizontalAlignment.Right;

            // DesignSemelhanca is applied to each header field so they share the data module's
            // look.
            DataModulo.DesignSemelhanca(CmId);
            DataModulo.DesignSemelhanca(CmData);
            DataModulo.DesignSemelhanca(CmClienteNome);
            DataModulo.DesignSemelhanca(CmCliente);
            DataModulo.DesignSemelhanca(CmCorretor);
            DataModulo.DesignSemelhanca(CmCorretorNome);
            DataModulo.DesignSemelhanca(CmVendedores);
            DataModulo.DesignSemelhanca(CmFilial);
            DataModulo.DesignSemelhanca(CmTipo);
            DataModulo.DesignSemelhanca(CmDataValidade);
            DataModulo.DesignSemelhanca(CmProduto);
            DataModulo.DesignSemelhanca(CmProdutoNome);
            DataModulo.DesignSemelhanca(CmDescricao);
            DataModulo.DesignSemelhanca(CmQuantidade);
            DataModulo.DesignSemelhanca(CmDesconto);

            // Grids and combos take their colours from the theme objects kept in the data module.
            GridItens.ApplyTheme(DataModulo.vCorGridSync);
            GridSolicitacoes.ApplyTheme(DataModulo.vCorGridSync);

            CbFilialInicial.ApplyTheme(DataModulo.vCorComboSync);
            CbVendedorInicial.ApplyTheme(DataModulo.vCorComboSync);
            CbModeloInicial.ApplyTheme(DataModulo.vCorComboSync);
            CbCondicaoInicial.ApplyTheme(DataModulo.vCorComboSync);
            CbOperacaoInicial.ApplyTheme(DataModulo.vCorComboSync);
            CbCCustoInicial.ApplyTheme(DataModulo.vCorComboSync);

            CmTipo.ApplyTheme(DataModulo.vCorComboSync);
            CmVendedores.ApplyTheme(DataModulo.vCorComboSync);
            CmModelo.ApplyTheme(DataModulo.vCorComboSync);
            CmCondicao.ApplyTheme(DataModulo.vCorComboSync);
            CbCCusto.ApplyTheme(DataModulo.vCorComboSync);
            CmFilial.ApplyTheme(DataModulo.vCorComboSync);
            CmFuncoes.ApplyTheme(DataModulo.vCorComboSync);

            // Button blocking is cleared and the Enter and first-click flags are reset. The
            // product searches raise BotaoBloqueado while their dialog is in use and lower it on
            // their exit paths.
            DataModulo.BotaoBloqueado = false;
            DataModulo.SegundoEnter = false;
            DataModulo.vPrimeiroClique = true;
            // The wait cursor covers permission reading, combo building and the clearing of fields
            // and grids, and is reset at the end of this block.
            Cursor.Current = Cursors.WaitCursor;
            // Permissions are read before the grids and combos are prepared, and again whenever
            // CmId gains focus.
            ObterPermissao();
            ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
            // The combos are rebuilt before the clearing below, so the Limpar* calls work on
            // filled combos.
            DataModulo.MontarCombos();
            LimparProduto();
            LimparCliente();
            LimparCorretor();
            ApagarGridItens();
            ApagarGridSolicitacoes();
            CmId.Focus();
            Cursor.Current = Cursors.Default;

            // Setting 53 picks the label colour scheme. Values other than "Sim" and "Nao" use the
            // RGB colour from vGeral.
            if (ConfiguracaoVarejo(DataModulo, 53) == "Sim")
            {
                // nunca trocar a cor para qq coisa que não preto se o tema for dark
                if (DataModulo.vNomeTheme.ToUpper().Contains("DARK"))
                {
                    label2.ForeColor = System.Drawing.Color.Black;
                    label5.ForeColor = System.Drawing.Color.Black;
                    label45.ForeColor = System.Drawing.Color.Black;
                    label29.ForeColor = System.Drawing.Color.Black;
                    label30.ForeColor = System.Drawing.Color.Black;
                    label19.ForeColor = System.Drawing.Color.Black;
                    label28.ForeColor = System.Drawing.Color.Black;
                    LbCorretorInicial.ForeColor = System.Drawing.Color.Black;
                    LbClienteInicial.ForeColor = System.Drawing.Color.Black;
                    label31.ForeColor = System.Drawing.Color.Black;
                    label32.ForeColor = System.Drawing.Color.Black;
                    label33.ForeColor = System.Drawing.Color.Black;
                    label37.ForeColor = System.Drawing.Color.Black;

                    // On a dark theme the value boxes use Brown and the labels Black. On a light
                    // theme the boxes use IndianRed and the labels OliveDrab.
                    TbOS.ForeColor = System.Drawing.Color.Brown;
                    TbPedido.ForeColor = System.Drawing.Color.Brown;
                    TbVrServico.ForeColor = System.Drawing.Color.Brown;
                    TbVrPecas.ForeColor = System.Drawing.Color.Brown;
                    TbVrTotal.ForeColor = System.Drawing.Color.Brown;
                    TbValorFinal.ForeColor = System.Drawing.Color.Brown;
                }
                else
                {
                    label2.ForeColor = System.Drawing.Color.OliveDrab;
                    label5.ForeColor = System.Drawing.Color.OliveDrab;
                    label45.ForeColor = System.Drawing.Color.OliveDrab;
                    label29.ForeColor = System.Drawing.Color.OliveDrab;
                    label30.ForeColor = System.Drawing.Color.OliveDrab;
                    label19.ForeColor = System.Drawing.Color.OliveDrab;
                    label28.ForeColor = System.Drawing.Color.OliveDrab;
                    LbCorretorInicial.ForeColor = System.Drawing.Color.OliveDrab;
                    LbClienteInicial.ForeColor = System.Drawing.Color.OliveDrab;
                    label31.ForeColor = System.Drawing.Color.OliveDrab;
                    label32.ForeColor = System.Drawing.Color.OliveDrab;
                    label33.ForeColor = System.Drawing.Color.OliveDrab;
                    label37.ForeColor = System.Drawing.Color.OliveDrab;

                    TbOS.ForeColor = System.Drawing.Color.IndianRed;
                    TbPedido.ForeColor = System.Drawing.Color.IndianRed;
                    TbVrServico.ForeColor = System.Drawing.Color.IndianRed;
                    TbVrPecas.ForeColor = System.Drawing.Color.IndianRed;
                    TbVrTotal.ForeColor = System.Drawing.Color.IndianRed;
                    TbValorFinal.ForeColor = System.Drawing.Color.IndianRed;
                }
            }
            else if (ConfiguracaoVarejo(DataModulo, 53) == "Nao")
            {
                label2.ForeColor = System.Drawing.Color.Gray;
                label5.ForeColor = System.Drawing.Color.Gray;
                label45.ForeColor = System.Drawing.Color.Gray;
                label29.ForeColor = System.Drawing.Color.Gray;
                label30.ForeColor = System.Drawing.Color.Gray;
                label19.ForeColor = System.Drawing.Color.Gray;
                label28.ForeColor = System.Drawing.Color.Gray;
                LbCorretorInicial.ForeColor = System.Drawing.Color.Gray;
                LbClienteInicial.ForeColor = System.Drawing.Color.Gray;
                label31.ForeColor = System.Drawing.Color.Gray;
                label32.ForeColor = System.Drawing.Color.Gray;
                label33.ForeColor = System.Drawing.Color.Gray;
                label37.ForeColor = System.Drawing.Color.Gray;

                TbOS.ForeColor = System.Drawing.Color.IndianRed;
                TbPedido.ForeColor = System.Drawing.Color.IndianRed;
                TbVrServico.ForeColor = System.Drawing.Color.IndianRed;
                TbVrPecas.ForeColor = System.Drawing.Color.IndianRed;
                TbVrTotal.ForeColor = System.Drawing.Color.IndianRed;
                TbValorFinal.ForeColor = System.Drawing.Color.IndianRed;
            }
            else
            {
                // The RGB triple in DataModulo.vGeral is the fallback colour for labels and value
                // boxes. CmId_Leave uses the same triple for BtGravarMemoria.
                label2.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label5.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label45.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label29.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label30.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label19.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label28.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                LbCorretorInicial.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                LbClienteInicial.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label31.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label32.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label33.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label37.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);

                TbOS.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbPedido.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrServico.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrPecas.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrTotal.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbValorFinal.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
            }

            // Focus ends on the key field CmId after all colouring, and this call is the last
            // focus change in the method.
            CmId.Focus();
        }

        /// <summary>
        /// CmBuscarInsumos_Click assigns the returned list to the product dialog's List on every
        /// pass of its loop, so the dialog always sees the current vTipoMonstrar.
        /// </summary>
        public IList<string?> Parametros()
        {
            // The search dialog receives the current display mode as "TipoMonstrar:<value>".
            var dados = new List<string?> { "TipoMonstrar:" + vTipoMonstrar };
            // A new list is built on each call, so the dialog cannot change this form's state
            // through it.
            return dados;
        }

        /// <summary>
        /// Sets the application-wide Syncfusion skin to the theme name stored in the data module.
        /// It runs on load and after CmBucarFaseAutorizar changes the authorise caption.
        /// </summary>
        public void AplicarTheme()
        {
            // SkinManager.ApplicationVisualTheme is a static setting, so the theme applies to
            // every Syncfusion control in the application, not only to this form.
            Syncfusion.Windows.Forms.SkinManager.ApplicationVisualTheme = DataModulo.vNomeTheme;
        }

        /// <summary>
        /// Paints the item tab, the request tab, the value boxes and the item editor in fixed
        /// colours: Cornsilk everywhere except the request tab, which is LightCyan. The result is
        /// the same whatever id is passed.
        /// </summary>
        private void ColorirAbaPecaEServico(int vOrcamentoId)
        {
            // Both paths set the same colours, so a failure part-way through still ends with the
            // default look.
            try
            {
                // The memory button goes Cornsilk here. This is not Cyan, so any later entry that
                // tests for Cyan will not run a full save until something sets Cyan again.
                TabAbaItens.BackColor = System.Drawing.Color.Cornsilk;
                TabAbaSolicitacao.BackColor = System.Drawing.Color.LightCyan;
                TbVrServico.BackColor = System.Drawing.Color.Cornsilk;
                TbVrPecas.BackColor = System.Drawing.Color.Cornsilk;
                TbVrTotal.BackColor = System.Drawing.Color.Cornsilk;
                TbValorFinal.BackColor = System.Drawing.Color.Cornsilk;
                CmPrecoItem.BackColor = System.Drawing.Color.Cornsilk;
                CmNomeItem.BackColor = System.Drawing.Color.Cornsilk;
                CmCodigoItem.BackColor = System.Drawing.Color.Cornsilk;
                CmQuantidadeItem.BackColor = System.Drawing.Color.Cornsilk;
                CmQuantidadeTerceiro.BackColor = System.Drawing.Color.Cornsilk;
                CmExcluirItem.BackColor = System.Drawing.Color.Cornsilk;
                CmEditarItem.BackColor = System.Drawing.Color.Cornsilk;
                TbGravarMemoria.BackColor = System.Drawing.Color.Cornsilk;

            }
            catch
            {
                TabAbaItens.BackColor = System.Drawing.Color.Cornsilk;
                TabAbaSolicitacao.BackColor = System.Drawing.Color.LightCyan;
                TbVrServico.BackColor = System.Drawing.Color.Cornsilk;
                TbVrPecas.BackColor = System.Drawing.Color.Cornsilk;
                TbVrTotal.BackColor = System.Drawing.Color.Cornsilk;
                TbValorFinal.BackColor = System.Drawing.Color.Cornsilk;
                CmPrecoItem.BackColor = System.Drawing.Color.Cornsilk;
                CmNomeItem.BackColor = System.Drawing.Color.Cornsilk;
                CmCodigoItem.BackColor = System.Drawing.Color.Cornsilk;
                CmQuantidadeItem.BackColor = System.Drawing.Color.Cornsilk;
                CmQuantidadeTerceiro.BackColor = System.Drawing.Color.Cornsilk;
                CmExcluirItem.BackColor = System.Drawing.Color.Cornsilk;
                CmEditarItem.BackColor = System.Drawing.Color.Cornsilk;
                TbGravarMemoria.BackColor = System.Drawing.Color.Cornsilk;
            }
        }

        #endregion
        #region propriedades
        #region bretao
        /// <summary>
        /// Lets the user pick supplies from the product dialog repeatedly. For each code picked,
        /// the product is looked up, a line is added with the unit sale price times the header
        /// quantity, the grid and totals are refreshed, and the payment condition is applied again.
        /// A "Nao" in setting 12 or a false CmBuscarInsumosEstaAtivo ends the call before anything
        /// happens.
        /// </summary>
        private void CmBuscarInsumos_Click(object sender, EventArgs e)
        {
            // Setting 12 is read again in the while condition below, so the loop also stops if the
            // setting changes while the dialog is open.
            if (ConfiguracaoVarejo(DataModulo, 12) == "Nao")
                return;
            if (CmBuscarInsumosEstaAtivo == false)
                return;

            // This value is both the dialog's filter and the loop's continue marker. The loop
            // repeats only while vTipoBusca still holds exactly this text.
            vTipoBusca = "PRODUTO';  FILTRO FT";
            // BotaoBloqueado is raised before the dialog opens and lowered on each exit below that
            // returns or ends the loop.
            DataModulo.BotaoBloqueado = true;
            // The quantity is normalised before it is used as the multiplier for every line this
            // search adds.
            CmQuantidade.Text = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text).ToString();

            // Ao passar pelo Desconto, o valor passa a ser moeda;
            CmDesconto_Leave(null, null);
            // vItemReplaceOrcamento is cleared before the dialog opens. Whatever it holds when the
            // dialog closes is read as the picked product code.
            DataModulo.vItemReplaceOrcamento = "";

            // One dialog object is created and shown again on every pass, which is why its
            // product, list, buttons and selected item are reset at the top of the loop.
            FmPcpProdutosIns fm = new FmPcpProdutosIns(DataModulo);
            // The dialog's own supply and composition buttons are hidden, so it cannot open
            // another supply search from inside this one.
            fm.CmBuscarInsumos.Visible = false;
            fm.CmBuscarComposicoes.Visible = false;

            // Rule-based quantity and discount updates in the dialog are turned off, so the
            // quantity typed in CmQuantidade is the one used.
            fm.AtualizarQuantidadeComRegraNaInsercao = false;
            fm.AtualizarDescontoComRegraNaInsercao = false;
            // flag para n entrar no while de la
            if(fm.vPermiteBuscar == "Não")
            {

                // When the new dialog already reports "Não", the search ends before the dialog is
                // shown, with the product field cleared and focused.
                Produto = null;
                LimparProduto();
                CmProduto.Focus();
                DataModulo.BotaoBloqueado = false;
                return;
            }

            // The dialog is shown again while vTipoBusca keeps its product-filter value. Each way
            // out of the loop either returns or clears vTipoBusca.
            while (ConfiguracaoVarejo(DataModulo, 12) == "Sim" && vTipoBusca == "PRODUTO';  FILTRO FT")
            {
                // Produto and the dialog's product are cleared on each pass, so a product from the
                // previous pick is never mistaken for a new one.
                Produto = null;

                fm.Produto = null;
                // The dialog receives the display mode through Parametros on every pass.
                fm.List = Parametros();
                fm.AtualizaFm = false;
                fm.vBotoes = "";
                // No structured parent item is passed, so the dialog treats each pick as a plain
                // line.
                EntOrcamentoItem vOrcamentoItemEstruturado = null;
                fm.vOrcamentoItemSelecionado = vOrcamentoItemEstruturado;
                            // Text that already starts with a search symbol is passed through
                            // unchanged. Otherwise it gets a "$" prefix. Empty text reuses the
                            // dialog's last search.
                            fm.TbPesquisa.Text =
                                CmProduto.Text.StartsWith("'") ||
                                CmProduto.Text.StartsWith("*") ||
                                CmProduto.Text.StartsWith("#") ||
                                CmProduto.Text.StartsWith("&") ||
                                CmProduto.Text.StartsWith("?") ||
                                CmProduto.Text.StartsWith("+") ||
                                CmProduto.Text.StartsWith("-") ||
                                CmProduto.Text.StartsWith("!") ||
                                CmProduto.Text.StartsWith("%") ||
                                CmProduto.Text.StartsWith("=") ||
                                CmProduto.Text.StartsWith("/") ||
                                CmProduto.Text.StartsWith("]") ||
                                CmProduto.Text.StartsWith("\\") ||
                                CmProduto.Text.StartsWith("|") ||
                                CmProduto.Text.StartsWith("(") ||
                                CmProduto.Text.StartsWith(")") ||
                                CmProduto.Text.StartsWith("[") ||
                                CmProduto.Text.StartsWith("^") ||
                                CmProduto.Text.StartsWith("<") ||
                                CmProduto.Text.StartsWith(">") ||
                                CmProduto.Text.StartsWith("$")
                                ? CmProduto.Text
                                : CmProduto.Text == "" ? "$" + fm.TbPesquisa.Text : "$" + CmProduto.Text;
                            // Every "$" is followed by the user id, which ties the search to the
                            // current user.
                            if (CmProduto.Text.Contains("$"))
                            {
                                fm.TbPesquisa.Text = fm.TbPesquisa.Text.Replace("$", "$" + DataModulo.vUsuario.Id.ToString());
                            }
                // Setting Owner keeps the dialog above this form.
                fm.Owner = this;
                // ShowDialog blocks until the dialog closes. The pick comes back through
                // DataModulo.vItemReplaceOrcamento and fm.vPermiteBuscar, not through the dialog
                // result.
                fm.ShowDialog();
                DataModulo.BotaoBloqueado = true;

                // An empty vItemReplaceOrcamento after the dialog means nothing was picked.
                if (DataModulo.vItemReplaceOrcamento != "")
                {
                    // vPermiteBuscar tells what the dialog ended with. "Sim" and "Pesquisa" clear
                    // the product field, "Estrutura" and "Composicao" leave without adding,
                    // "Ordenar" shows the dialog again, and anything else adds the picked code.
                    if(fm.vPermiteBuscar == "Sim")
                    {
                        vTipoBusca = "PRODUTO';  FILTRO FT";
                        Produto = null;
                        LimparProduto();
                        CmProduto.Focus();
                        DataModulo.BotaoBloqueado = false;
                        return;
                    }
                    else if (fm.vPermiteBuscar == "Estrutura") { DataModulo.BotaoBloqueado = false; return; }
                    else if (fm.vPermiteBuscar == "Ordenar") { }
                    else if (fm.vPermiteBuscar == "Composicao") { DataModulo.BotaoBloqueado = false; return; }
                    else if (fm.vPermiteBuscar == "Pesquisa") { vTipoBusca = "PRODUTO';  FILTRO FT"; Produto = null; LimparProduto(); CmProduto.Focus(); DataModulo.BotaoBloqueado = false; return; }
                    else
                    {
                        // The picked code is put in CmProduto and resolved through
                        // CmProduto_Leave, which does its own exact-code lookup, may add the line
                        // itself and clears Produto on its success paths. This method goes on only
                        // when Produto is still set after that call.
                        CmProduto.Text = DataModulo.vItemReplaceOrcamento;
                        // Setting vTipoBusca to the exact-code filter also means the while
                        // condition fails after this pass unless a later branch sets the
                        // product-filter text again.
                        vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                        CmProduto_Leave(null, null);
                        if (Produto == null)
                        {
                            Produto = null;
                            LimparProduto();
                            CmProduto.Focus();
                            DataModulo.BotaoBloqueado = false;
                            return;
                        }
                        // AtualizaFm is true only while the line is being added and is set back to
                        // false before the next pass.
                        fm.AtualizaFm = true;
                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        // A quote that has not been saved yet gives its lines OrcamentoId 0.
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        // Id, code and name come from the first row of the lookup, which matched
                        // by exact code.
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
                        // The first unit id listed in ProdutosUnidades is used. An empty list
                        // makes [0] throw.
                        vOrcamentoItem.ProdutoUnidadeId = DataModulo.MontarListaInt(Produto.Tables[0].Rows[0].Field<string>("ProdutosUnidades"))[0];
                        // Quantity and price both go through RetornarValorDoSOLVERIA on
                        // CmQuantidade, so the line uses the same number that was normalised
                        // before the dialog opened.
                        vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        // Preco holds the line total, the unit sale price times the quantity. For
                        // example, 12.50 * 3 = 37.50.
                        vOrcamentoItem.Preco = Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda") * DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        // Grade, third-party quantity and the link to a parent quote item all
                        // start at 0 for a line picked from the dialog.
                        vOrcamentoItem.ParametroGrade = 0;
                        vOrcamentoItem.QuantidadeTerceiro = 0;

                        vOrcamentoItem.OrcamentoItemId = 0;

                        // The line is only added to the in-memory list here. Nothing sends it to
                        // ServicoOrcamentoItem in this method.
                        Itens.Add(vOrcamentoItem);


                        // The dialog returns the ids of lines replaced by the new one. Any of them
                        // still marked Parcial "Sim" is set back to "Não".
                        List<int> listaParcial = fm.ApagarItensMaiores(vOrcamentoItem.Id);
                        foreach (var usado in listaParcial)
                        {
                            // The replaced lines are matched by Id. Ids that are not in Itens are
                            // skipped.
                            var vOrcamentoItemLista = Itens.FirstOrDefault(x => x.Id == usado);
                            if (vOrcamentoItemLista != null && vOrcamentoItemLista.Parcial == "Sim") vOrcamentoItemLista.Parcial = "Não";
                        }

                        // The grid is refreshed before the totals are recalculated, so both
                        // reflect the new line.
                        AtualizarGridItens(DataModulo);
                        CalcularESalvarValor();

                        // This must come after CalcularESalvarValor, because setting the condition
                        // applies its discount at once and would otherwise act on stale totals.
                        CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId); // precisa ser após calcular e salvar, pois ao mudar aqui, aplica o desconto automaticamente

                        // After a successful add the product field is cleared and focused, and
                        // vTipoBusca is emptied, which ends the loop.
                        CmProduto.Focus();
                        LimparProduto();
                        fm.AtualizaFm = false;
                        DataModulo.BotaoBloqueado = false;
                        vTipoBusca = "";
                    }    
                }
                else
                {
                    // An empty vItemReplaceOrcamento means the dialog closed without a pick.
                    // vTipoBusca is cleared so the loop stops, and focus returns to the product
                    // field.
                    CmProduto.Focus();
                    DataModulo.BotaoBloqueado = false;
                    vTipoBusca = "";
                }
            }
        }

        /// <summary>
        /// Shows the quote totals in four boxes. The values come from
        /// ServicoOrcamento.ConsultarItensSoma, which fills Valor, ValorPecas and ValorServicos on
        /// vOrcamento. TbValorFinal and TbVrTotal both show vOrcamento.Valor.
        /// </summary>
        private void CalcularESalvarValor()
        {
            // With no quote or item list, all four total boxes show "0,00" and nothing is queried.
            if (vOrcamento == null || Itens == null)
            {
                // The "0,00" literals use a comma as the decimal separator, the same text
                // CmIncluir_Click writes into these boxes for a new quote.
                TbVrTotal.Text = "0,00";
                TbVrPecas.Text = "0,00";
                TbVrServico.Text = "0,00";
                TbValorFinal.Text = "0,00";
                return;
            }

            // The totals come from ConsultarItensSoma filling vOrcamento, not from the grid. Only
            // lines already known to that service count.
            ServicoOrcamento.ConsultarItensSoma(vOrcamento);

            // SOLVERIATexto turns each decimal total into display text. The boxes are not parsed
            // back anywhere in this method.
            TbVrTotal.Text = DataModulo.SOLVERIATexto(vOrcamento.Valor);
            TbVrPecas.Text = DataModulo.SOLVERIATexto(vOrcamento.ValorPecas);
            TbVrServico.Text = DataModulo.SOLVERIATexto(vOrcamento.ValorServicos);
            TbValorFinal.Text = DataModulo.SOLVERIATexto(vOrcamento.Valor);
        }

        #endregion
        #region bazofias
        /// <summary>
        /// Sets the authorise button caption and vTipoMonstrar from setting 3, then applies the
        /// theme again. CmConsultar_Click calls it for a loaded quote whose phase has no release
        /// 118.
        /// </summary>
        private void CmBucarFaseAutorizar()
        {
            // Setting 3 is read once and kept, so both the caption and the display mode follow the
            // same value.
            var varValida = ConfiguracaoVarejo(DataModulo, 3);
            BtAutorizar.Text = "Autorizar";
            // vTipoMonstrar and the button caption depend on setting 3. Any value containing
            // "ATENCAO" switches to the attention mode, which CmAutorizar_Click detects by the
            // caption "Chamar Atenção".
            vTipoMonstrar = "FASEAUTORIZAR';  FILTRO FT  WHERE Id>0 AND Numero = '";

            if (varValida.Contains("ATENCAO"))
            {
                BtAutorizar.Text = "Chamar Atenção";
                vTipoMonstrar = "FASEATENCAO';  FILTRO FT WHERE Id>0 AND Numero In(";
            }

            // The theme is applied again after the caption change.
            AplicarTheme();
        }
        /// <summary>
        /// Records a phase step for the loaded quote. In attention mode the phase named by the
        /// search is recorded at once with the reason typed in TbMotivo, and the actions in setting
        /// 443 follow. Otherwise FmConLiberacoes must confirm, then the record is created, the
        /// phase's Adicionais actions run, and the quote is reloaded from CmId.
        /// </summary>
        private void CmAutorizar_Click(object sender, EventArgs e)
        {
            // Setting 3 set to "Nao" turns authorisation off.
            if (ConfiguracaoVarejo(DataModulo, 3) == "Nao" && ConfiguracaoVarejo(DataModulo, 3) != "AtencaoSelect")
                return;

            // Setting 3 also picks vTipoMonstrar: "Sim" uses a "Numero = '" filter, "Atencao" a
            // "Numero In(" list, and any other value the per-activity filter.
            if (ConfiguracaoVarejo(DataModulo, 3) == "Sim")
                vTipoMonstrar = "Generica';  FILTRO FT  WHERE Id>0 AND Numero = '";
            else if (ConfiguracaoVarejo(DataModulo, 3) == "Atencao")
                vTipoMonstrar = "Generica';  FILTRO FT  WHERE Id>0 AND Numero In(";
            else
                vTipoMonstrar = "FiltrarPorAtividade';  FILTRO FT  WHERE Id>0 AND Numero In(";

            // Nothing happens when CmId is empty, because the record is tied to the loaded quote.
            if (CmId.Text.Length >= 1)
            {
                // In attention mode, an evolution record is created directly with the reason typed
                // by the user. In authorise mode, FmConLiberacoes must confirm first.
                if (BtAutorizar.Text == "Chamar Atenção")
                {
                    vTipoBusca = "FASEATENCAO';  ID IN(SELECT Id FROM Fase WHERE Descricao = '";
                    // CmBuscarFase_Click fills Fase, and a null Fase afterwards means no phase
                    // matched, so the phase fields are cleared and nothing is recorded.
                    CmBuscarFase_Click(null, null);
                    if (Fase == null)
                    {
                        LimparFase();
                        return;
                    }

                    // This local hides the vEvolucao field, so the record kept by
                    // CmConsultar_Click is left untouched.
                    EntEvolucao vEvolucao = new EntEvolucao();

                    // Workstation, operator and the current time stamp the record, and EntidadeId
                    // marks it as belonging to a quote.
                    vEvolucao.EstacaoWorkId = DataModulo.vEstacaoWorkId;
                    vEvolucao.OperadorId = DataModulo.vUsuario.Id;
                    vEvolucao.Data = DateTime.Now;
                    vEvolucao.FaseId = Fase.Tables[0].Rows[0].Field<int>("Id");
                    vEvolucao.EntidadeId = Convert.ToInt16(Entidade.Orcamento);
                    vEvolucao.Motivo = TbMotivo.Text;
                    // TabelaId links the record to the quote. A quote without a loaded object
                    // links to 0.
                    vEvolucao.TabelaId = vOrcamento != null ? vOrcamento.Id : 0;

                    // The new record's Id is passed to AdicionalEvolucao just after this, together
                    // with the action list.
                    ServicoEvolucao.Criar(vEvolucao);
                    // The extra actions for an attention record come from setting 443, written as
                    // a semicolon list.
                    List<int> Adicionais = DataModulo.MontarListaInt(ConfiguracaoVarejo(DataModulo, 443), Semicolon);
                    AdicionalEvolucao(vEvolucao.Id, Adicionais);
                }
                else
                {
                    // opção de autorizar
                    if (CmId.Text.Trim().Length <= 0) { }
                    else
                    {
                        // A CmId holding a colon is searched by quote number. Otherwise vTipoBusca
                        // is emptied before the phase search.
                        if (CmId.Text.Contains(":"))
                            vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Orcamentos Where Numero = '";
                        else
                            vTipoBusca = "";
                        CmBuscarFase_Click(null, null);
                        if (Fase == null)
                        {
                            // With no phase found, the phase fields are cleared only when deletion
                            // is enabled. Otherwise they keep their values.
                            if (CmExcluirEstaAtivo == true)
                                LimparFase();
                        }
                        else
                        {

                            // A second local record, built the same way as in attention mode, but
                            // its reason is replaced by the one collected in the release dialog.
                            EntEvolucao vEvolucao = new EntEvolucao();

                            vEvolucao.EstacaoWorkId = DataModulo.vEstacaoWorkId;
                            vEvolucao.OperadorId = DataModulo.vUsuario.Id;
                            vEvolucao.Data = DateTime.Now;
                            vEvolucao.FaseId = Fase.Tables[0].Rows[0].Field<int>("Id");
                            vEvolucao.EntidadeId = Convert.ToInt16(Entidade.Orcamento);
                            vEvolucao.Motivo = TbMotivo.Text;
                            vEvolucao.TabelaId = vOrcamento != null ? vOrcamento.Id : 0;


                            if (Fase != null)
                            {
                                // The release dialog receives the quote number and the phase
                                // description through vLiberacao, and returns the reason it
                                // collected.
                                DataModulo.vLiberacao.vTipo = vOrcamento.Numero.ToString();
                                DataModulo.vLiberacao.vFase = Fase.Tables[0].Rows[0].Field<string>("Descricao");
                                // FmConLiberacoes reads vLiberacao.vTipo and vFase and writes
                                // vMotivoLiberar and vBtSim, which are read right after it closes.
                                FmConLiberacoes fm = new FmConLiberacoes(DataModulo);
                                fm.Owner = this;
                                fm.ShowDialog();
                                // The reason typed in TbMotivo is replaced by the one the release
                                // dialog collected.
                                vEvolucao.Motivo = DataModulo.vLiberacao.vMotivoLiberar;
                            }
                            else
                            {
                                vEvolucao.Motivo = "";
                            }

                            // A record is only created when the dialog reports yes. The flag is
                            // then reset so the next authorisation starts unconfirmed.
                            if (DataModulo.vLiberacao.vBtSim == true)
                            {
                                DataModulo.vLiberacao.vBtSim = false;
                                // The phase's Adicionais list, separated by semicolons, drives the
                                // follow-up actions after the record is created.
                                List<int> vAdicionais = DataModulo.MontarListaInt(Fase.Tables[0].Rows[0].Field<string>("Adicionais"), Semicolon);
                                ServicoEvolucao.Criar(vEvolucao);
                                AdicionalEvolucao(vEvolucao.Id, vAdicionais);
                                CmId.Focus();
                            }
                        }

                    }
                    // vMostrar is set to "S" while the quote is reloaded, so CmConsultar_Click
                    // leaves the buscou flag alone, and it is restored to "N" afterwards.
                    vMostrar = "S";
                    // The quote is reloaded from CmId so the screen shows its new phase. This
                    // reload runs whether or not a record was created.
                    CmConsultar_Click(null, null);
                    // When the reload leaves Autoriza true, the whole screen is cleared and the
                    // flag is reset.
                    if (Autoriza == true)
                    {
                        Autoriza = false;
                        LimparTudo();
                    }
                    CmId.Focus();
                    vMostrar = "N";
                }
            }
        }
        /// <summary>
        /// Enables the condition combo with a standard black-on-white look and clears the cached
        /// Condicao dataset.
        /// </summary>
        private void AtivarCondicao()
        {
            CmCondicao.Enabled = true;
            CmCondicao.ForeColor = Color.Black;
            CmCondicao.FlatStyle = FlatStyle.Standard;
            CmCondicao.BackColor = Color.White;
            Condicao = null;
        }
        /// <summary>
        /// Empties the line list in place, keeping the same list object, and clears the grid. A
        /// null list stays null and only the grid is cleared.
        /// </summary>
        private void ApagarItens()
        {
            if (Itens != null)
            {
                Itens.Clear();
            }
            ApagarGridItens();
        }
        #endregion
        #region segundaEtapa

        #endregion
        #region comboBox
        #endregion
        #endregion
        #region metodos com tratamento
        /// <summary>
        /// Loads the quote named by CmId into vOrcamento and onto the screen. It looks the quote
        /// up, copies every column of the first row, reads the latest evolution, loads the items by
        /// id or by station and number into the grid, and then sets buttons, tabs and shortcuts
        /// according to permissions, release 118 and whether the quote already became a sale, order
        /// or service order. An unknown key resets permissions and returns early.
        /// </summary>
        private void CmConsultar_Click(object sender, EventArgs e)
        {
            // chaveZero is the text "0", turned into the number 0 by Convert.ToInt32 when the sale
            // and order ids are compared.
            string chaveZero = "0";
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            // Fields are cleared before the lookup, so a key that is not found leaves an empty
            // screen instead of the previous quote.
            LimparCampos();

            if (CmId.Text.Length >= 1)
            {
                // vStatus is "C" during the lookup. It becomes "N" when nothing is found and "R"
                // once the quote is fully loaded. CmIncluir_Click uses "I".
                vStatus = "C";
                vTipoBusca = "TipoMonstrar';  FILTRO FT  WHERE Id>0 AND Numero = '";
                // CmBuscarOrcamento_Click fills Orcamento using the vTipoBusca set just above, and
                // a null result means the key is unknown.
                CmBuscarOrcamento_Click(null, null);

                // buscou is left alone while vMostrar is "S", which is the state CmAutorizar_Click
                // sets for its reload.
                if (vMostrar != "S")
                    buscou = true;

                // Unknown key: status back to "N", permissions read again, memory tab hidden and
                // GravarCX cleared, then the method stops before the final shortcut setup.
                if (Orcamento == null)
                {
                    vStatus = "N";
                    Cursor.Current = Cursors.WaitCursor;
                    ObterPermissao();
                    Cursor.Current = Cursors.Default;
                    TabAbaMemoria.Visible = false;
                    DataModulo.GravarCX = false;
                    return;
                }
                // CmId in the form "estação:número" gives the key: the part before the colon becomes
                // EstacaoWorkId and the part after becomes DataBancoOrcamento. For example,
                // "12:345" gives station 12 and number 345. Text without a colon (a number, or
                // "DDV" from "F") keeps the key already held.
                if (CmId.Text.Contains(":"))
                {
                    vOrcamento.EstacaoWorkId = Convert.ToInt32(CmId.Text.Substring(0, CmId.Text.IndexOf(":")));
                    // The length argument is the total length minus the colon position minus one,
                    // which is everything after the colon. For "12:345" that is 6 - 2 - 1 = 3
                    // characters, so "345". Convert.ToInt16 limits this number to 32767.
                    vOrcamento.DataBancoOrcamento = Convert.ToInt16(CmId.Text.Substring(CmId.Text.IndexOf(":") + 1, CmId.Text.Length - CmId.Text.IndexOf(":") - 1));
                }
                if (Orcamento != null)
                {
                    // Every column is read with Field<T> on the first row. For value types such as
                    // int, decimal and DateTime, a DBNull in the column makes Field<T> throw, so
                    // these columns must hold values.
                    vOrcamento.Id = Orcamento.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.Data = Orcamento.Tables[0].Rows[0].Field<DateTime>("Data");
                    vOrcamento.Numero = Orcamento.Tables[0].Rows[0].Field<string>("Numero");
                    vOrcamento.CondicaoId = Orcamento.Tables[0].Rows[0].Field<int>("CondicaoId");
                    vOrcamento.Condicao = Orcamento.Tables[0].Rows[0].Field<string>("Condicao");
                    vOrcamento.ContatoId = Orcamento.Tables[0].Rows[0].Field<int>("ContatoId");
                    vOrcamento.ContatoNome = Orcamento.Tables[0].Rows[0].Field<string>("ContatoNome");
                    vOrcamento.Documento = Orcamento.Tables[0].Rows[0].Field<string>("Documento");
                    vOrcamento.CorretorId = Orcamento.Tables[0].Rows[0].Field<int>("CorretorId");
                    vOrcamento.CorretorNome = Orcamento.Tables[0].Rows[0].Field<string>("CorretorNome");
                    vOrcamento.CorretorDocumento = Orcamento.Tables[0].Rows[0].Field<string>("CorretorDocumento");
                    vOrcamento.Descricao = Orcamento.Tables[0].Rows[0].Field<string>("Descricao");
                    vOrcamento.FilialId = Orcamento.Tables[0].Rows[0].Field<int>("FilialId");
                    vOrcamento.Filial = Orcamento.Tables[0].Rows[0].Field<string>("Filial");
                    vOrcamento.TipoId = Orcamento.Tables[0].Rows[0].Field<int>("TipoId");
                    vOrcamento.Tipo = Orcamento.Tables[0].Rows[0].Field<string>("Tipo");
                    vOrcamento.Valor = Orcamento.Tables[0].Rows[0].Field<decimal>("Valor");
                    vOrcamento.ValorPecas = Orcamento.Tables[0].Rows[0].Field<decimal>("Peca");
                    vOrcamento.ValorServicos = Orcamento.Tables[0].Rows[0].Field<decimal>("Servico");
                    vOrcamento.Desconto = Orcamento.Tables[0].Rows[0].Field<decimal>("Desconto");
                    vOrcamento.DataValidade = Orcamento.Tables[0].Rows[0].Field<DateTime>("DataValidade");
                    vOrcamento.VendedorId = Orcamento.Tables[0].Rows[0].Field<int>("VendedorId");
                    vOrcamento.Vendedor = Orcamento.Tables[0].Rows[0].Field<string>("Vendedor");
                    vOrcamento.VendedorDocumento = Orcamento.Tables[0].Rows[0].Field<string>("VendedorDocumento");
                    vOrcamento.FaseId = Orcamento.Tables[0].Rows[0].Field<int>("FaseId");
                    vOrcamento.Fase = Orcamento.Tables[0].Rows[0].Field<string>("Fase");
                    vOrcamento.VendaId = Orcamento.Tables[0].Rows[0].Field<int>("VendaId");
                    vOrcamento.PedidoId = Orcamento.Tables[0].Rows[0].Field<int>("PedidoId");
                    vOrcamento.OsId = Orcamento.Tables[0].Rows[0].Field<int>("OsId");
                    vOrcamento.PedidoEstacaoWorkId = Orcamento.Tables[0].Rows[0].Field<int>("PedidoEstacaoWorkId");
                    // The start time column is named "Dstart" in the row and DStart on the entity.
                    vOrcamento.DStart = Orcamento.Tables[0].Rows[0].Field<DateTime>("Dstart");
                    vOrcamento.Venda = Orcamento.Tables[0].Rows[0].Field<string>("Venda");
                    vOrcamento.Pedido = Orcamento.Tables[0].Rows[0].Field<string>("Pedido");
                    vOrcamento.Os = Orcamento.Tables[0].Rows[0].Field<string>("Os");

                    // campos usados na cx rapida
                    vOrcamento.TerminalId = Orcamento.Tables[0].Rows[0].Field<int>("TerminalId");
                    vOrcamento.OperadorId = Orcamento.Tables[0].Rows[0].Field<int>("OperadorId");
                    vOrcamento.Transcricao = Orcamento.Tables[0].Rows[0].Field<string>("Transcricao");
                    vOrcamento.HoraSaida = Orcamento.Tables[0].Rows[0].Field<string>("HoraSaida");
                    vOrcamento.HoraChegada = Orcamento.Tables[0].Rows[0].Field<string>("HoraChegada");
                    vOrcamento.Horas = Orcamento.Tables[0].Rows[0].Field<decimal>("Horas");
                    vOrcamento.DataAtendimento = Orcamento.Tables[0].Rows[0].Field<DateTime>("DataAtendimento");
                    vOrcamento.DataEntrega = Orcamento.Tables[0].Rows[0].Field<DateTime>("DataEntrega");
                    // fim da 1 etapa
                    vOrcamento.CCusto = Orcamento.Tables[0].Rows[0].Field<string>("CCusto");
                    vOrcamento.CCustoId = Orcamento.Tables[0].Rows[0].Field<int>("CCustoId");
                    vOrcamento.Operacao = Orcamento.Tables[0].Rows[0].Field<string>("Operacao");
                    vOrcamento.OperacaoId = Orcamento.Tables[0].Rows[0].Field<int>("OperacaoId");

                    // Diagnosis, action and serials come from the latest evolution. When there is
                    // none, each is set to a single space, which is the value later checked
                    // against " " to skip filling the text boxes.
                    vEvolucao = ServicoEvolucao.Localizar(Entidade.Orcamento, vOrcamento.Id);

                    if (vEvolucao != null)
                    {
                        vOrcamento.Diagnostico = vEvolucao.Diagnostico;
                        vOrcamento.Acao = vEvolucao.Acao;
                        vOrcamento.Series = vEvolucao.Serie;
                    }
                    else
                    {
                        vOrcamento.Diagnostico = " ";
                        vOrcamento.Acao = " ";
                        vOrcamento.Series = " ";
                    }


                    vEvolucao = ServicoEvolucao.Localizar(Entidade.Orcamento, vOrcamento.Id);
                    if (vEvolucao != null)
                    {
                        vOrcamento.Diagnostico = vEvolucao.Diagnostico;
                        vOrcamento.Acao = vEvolucao.Acao;
                        vOrcamento.Series = vEvolucao.Serie;
                    }
                    else
                    {
                        vOrcamento.Diagnostico = " ";
                        vOrcamento.Acao = " ";
                        vOrcamento.Series = " ";
                    }
                    // The tabs are recoloured for the loaded quote.
                    ColorirAbaPecaEServico(vOrcamento.Id);

                    // A quote linked to a sale or an order marks vContemVendaPedido and requests a
                    // refresh of the releases.
                    if (vOrcamento.VendaId == Convert.ToInt32(chaveZero) && vOrcamento.PedidoId == Convert.ToInt32(chaveZero))
                        DataModulo.vContemVendaPedido = false;
                    else { DataModulo.vContemVendaPedido = true; DataModulo.vAtualizarLiberacoes = true; Atalhos(DataModulo.vAtalhosList, "Usado", false); }
                    // proteção contra usuários que podem acessar o DF Varejo Xp
                    if ((DataModulo.vUsuario.GrupoId == 8 || DataModulo.vUsuario.GrupoId == 15) && DataModulo.vContemVendaPedido == true) { vStatus = "N"; buscou = false; LimparCampos(); }
                }
                // Client, corretor and product are read again after vOrcamento has been filled, so
                // they reflect the loaded quote.
                LerCliente();
                LerCorretor();
                LerProduto();
                // Alterar puts the screen in edit mode. The grid block below runs only while it is
                // true.
                Alterar = true;
                CmCliente.Text = vOrcamento.Documento;

                // The "&" in "&Alterar" makes Alt+A the button's keyboard shortcut in WinForms.
                BtGravar.Text = "&Alterar";
                BtGravar.BackColor = Color.Cornsilk;
                BtAutorizar.BackColor = Color.Cornsilk;
                // Release 118 for the current phase turns the authorise button orange and, further
                // down, turns it into "Desbloquear".
                if (DataModulo.ObterLiberacao("118", vOrcamento.FaseOrdem))
                    BtAutorizar.BackColor = Color.Orange;
                // The save, authorise and delete buttons are reset to Cornsilk after a lookup.
                // Release 118 can still turn authorise orange just above.
                BtExcluir.BackColor = Color.Cornsilk;

                if (vMostrar != "S")
                    buscou = true;
                // Without delete permission the quote is shown read-only through
                // EditarHabilitado(false). With it, editing is enabled. Both paths mark the
                // shortcuts as not used.
                if (CmExcluirEstaAtivo == false)
                {
                    if (vMostrar != "S")
                        buscou = false;
                    EditarHabilitado(false);
                    Atalhos(DataModulo.vAtalhosList, "Usado", false);
                }
                else
                {
                    EditarHabilitado(true);
                    Atalhos(DataModulo.vAtalhosList, "Usado", false);
                }
                if (Alterar == true)
                {
                    // Filters are cleared and the source is removed before the rebuild, so rows
                    // from the previous quote never mix with the new ones.
                    GridItens.ClearFilters();
                    GridItens.AllowFiltering = false;
                    GridItens.DataSource = null;
                    GridItens.Refresh();
                    List<object> Source = new List<object>();
                    List<EntOrcamentoItens> LItens = new List<EntOrcamentoItens>();

                    // Items are looked up by quote id first. When none are found, they are looked
                    // up by station and number.
                    var retorno = ProcurarOrcamentoItens(vOrcamento.Id);
                    if (retorno == null)
                        vOrcamento.Itens = ProcurarOrcamentoItensTrans(vOrcamento.EstacaoWorkId, vOrcamento.Numero);
                    else
                        vOrcamento.Itens = retorno;
                    // carrega os itens no grid do orcamento

                    ArrayList VLoja = new ArrayList();
                    // ConsultarLojaFilial looks up the shop for the quote's branch.
                    VLoja = ConsultarLojaFilial(DataModulo, vOrcamento.FilialId);
                    // VLoja holds a success flag at [0] and the shop id at [1]. LojaId is only set
                    // when the flag is true.
                    if ((bool)VLoja[0]) vOrcamento.LojaId = (short)VLoja[1];

                    // CarregarOrcamento runs once here with false and again after the grid is
                    // filled with its default argument.
                    CarregarOrcamento(vOrcamento, false);
                    if (vOrcamento.Itens != null && vOrcamento.Itens.Count > 0)
                    {
                        LItens = vOrcamento.Itens;
                        // Each entity line is copied into a ModOrcamentosItens row, and the grid
                        // is bound to these copies, not to the entity list.
                        foreach (EntOrcamentoItens Item in LItens)
                        {
                            ModOrcamentosItens vDetalhe = new ModOrcamentosItens();
                            vDetalhe.Id = Item.Id;
                            vDetalhe.Orcamento = Item.OrcamentoId;
                            vDetalhe.Item = Item.Item;
                            vDetalhe.ProdutoId = Item.ProdutoId;
                            vDetalhe.Codigo = Item.Codigo;
                            vDetalhe.Nome = Item.Nome;
                            vDetalhe.ProdutoUnidadeId = Item.ProdutoUnidadeId;
                            vDetalhe.Quantidade = Item.Quantidade;
                            vDetalhe.Preco = Item.Preco;
                            vDetalhe.EstacaoWorkIdPedido = Item.EstacaoWorkIdPedido;
                            vDetalhe.PedidoBanco = Item.PedidoBanco;
                            vDetalhe.PedidoItemId = Item.PedidoItemId;
                            vDetalhe.PedidoId = Item.PedidoId;
                            vDetalhe.Estrutura = Item.Estrutura;
                            vDetalhe.PaiId = Item.PaiId;
                            vDetalhe.TabelaPrecoId = Item.TabelaPrecoId;
                            vDetalhe.Concatenar = Item.Concatenar;
                            vDetalhe.Parcial = Item.Parcial;
                            vDetalhe.ParametroGrade = Item.ParametroGrade;
                            // A null third-party quantity is shown as 0.
                            vDetalhe.QuantidadeTerceiro = Item.QuantidadeTerceiro != null ? Item.QuantidadeTerceiro : 0;
                            vDetalhe.OrcamentoItemId = Item.OrcamentoItemId;
                            Source.Add(vDetalhe);
                        }
                    }
                    // The grid shows the copied rows even when the quote has no lines, in which
                    // case the source is an empty list.
                    GridItens.DataSource = Source;
                    // Only when blnRetorno is true are the dates written back, the authorise
                    // button prepared and the edit flags switched on.
                    if (blnRetorno)
                    {
                        // Dates are written to the text fields as "yyyyMMdd".
                        CmDataValidade.Text = vOrcamento.DataValidade.ToString("yyyyMMdd");
                        CmData.Text = vOrcamento.Data.ToString("yyyyMMdd");
                        if (DataModulo.ObterLiberacao("118", vOrcamento.FaseOrdem))
                        {
                            BtAutorizar.Text = "Desbloquear";
                            DataModulo.FormatarBotao(BtAutorizar, TortaVio.Properties.Resources.Bloqueado);
                            BtAutorizar.BackColor = Color.Cornsilk;
                        }
                        else
                        {
                            DataModulo.FormatarBotao(BtAutorizar, TortaVio.Properties.Resources.Desbloquear);
                            BtAutorizar.Text = "&Autorizar";

                            CmBucarFaseAutorizar();
                        }
                        // vStatus "R" together with the flags below marks the quote as loaded and
                        // editable.
                        vStatus = "R";
                        CmGravarEstaAtivo = true;
                        CmEditarEstaAtivo = true;
                        CmConsultar.Enabled = true;
                        CmExcluir.Enabled = true;
                        CmExcluirItem.Enabled = true;
                        // The condition combo is enabled again before FlatCombos applies its style
                        // from the current Condicao.
                        AtivarCondicao();
                        FlatCombos(Condicao);
                        // Only the "_" type blocks consulting, deleting and removing items, and it
                        // also disables authorisation.
                        switch (vOrcamento.Tipo)
                        {
                            case "ORCAMENTO":
                                break;
                            case "_": //proibe auterar 
                                CmConsultar.Enabled = false;
                                CmExcluir.Enabled = false;
                                CmExcluirItem.Enabled = false;
                                BtAutorizarEstaAtivo = false;
                                break;
                            default:
                                break;
                        }
                        // Autoriza is cleared here and again after the grid block, so a new lookup
                        // never leaves authorisation pending.
                        Autoriza = false;

                    }
                    // This second CarregarOrcamento call runs after the grid source is set and
                    // before the grid is refreshed from Itens.
                    CarregarOrcamento(vOrcamento);
                    AtualizarGridItens(DataModulo);

                    // The condition is selected last, after the totals and grid are in place.
                    CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                }

                // Visibility is decided only while the button still reads "&Autorizar". It comes
                // from ServicoAcessoGrupo.ObterAutoriza for the user's group and the quote's
                // FaseOrdem, cast to byte, which in C#'s default unchecked context keeps only the
                // low 8 bits.
                if (BtAutorizar.Text == "&Autorizar")
                {
                    // The authorise button is shown only when the user's group may authorise at
                    // the quote's current phase.
                    if (ServicoAcessoGrupo.ObterAutoriza(DataModulo.vCadOrcamentoUsuario["GrupoId"], (byte)vOrcamento.FaseOrdem) == true)
                    {
                        BtAutorizar.Visible = true;
                        BtAutorizar.Enabled = true;
                    }
                    else
                    {
                        BtAutorizar.Visible = false;
                        BtAutorizar.Enabled = false;
                    }
                }

                // After any successful lookup the client field is locked, BuscouFornecedor is
                // raised and the memory tab is hidden.
                Autoriza = false;
                CmCliente.Enabled = false;
                BuscouFornecedor = true;
                TabAbaMemoria.Visible = false;
                DataModulo.GravarCX = false;

                // A quote already turned into a service order, a sale or an order can be printed,
                // and its memory tab becomes a read-only summary.
                if (vOrcamento.OsId != 0 || vOrcamento.VendaId != 0 || vOrcamento.PedidoId != 0)
                {
                    // For a quote already turned into a service order, sale or order, the releases
                    // refresh request raised earlier is cancelled here.
                    ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
                    BtImprimir.Visible = true;
                    BtImprimir.Enabled = true;
                    DataModulo.vAtualizarLiberacoes = false;
                    // The memory button goes Gainsboro and the memory tab is given the summary
                    // caption, with its lookups filled by the (1) variants.
                    TbGravarMemoria.BackColor = Color.Gainsboro;
                    TabAbaMemoria.Text = DataModulo.ComponenteTraducao(typeof(System.Windows.Forms.TabPage), "TabResumo");
                    LerCCusto(1);
                    LerCondicao(1);
                    LerModelo(1);
                    LerOperacao(1);
                    MontarConsultaCliente(1);
                    MontarConsultaCorretor(1);
                }
                if (vOrcamento.Diagnostico != " ")
                {
                    TbDiagnostico.Text = vOrcamento.Diagnostico;
                    TbAcao.Text = vOrcamento.Acao;
                    TbSeries.Text = vOrcamento.Series;
                }
            }
            // The item editor and Produto are cleared after every lookup, and the product text is
            // selected for typing.
            CmNomeItem.Text = "";
            CmCodigoItem.Text = "";
            Produto = null;
            CmProduto.SelectAll();
            // SegundoEnter is set after a lookup, while fm_Load and CmIncluir_Click clear it.
            DataModulo.SegundoEnter = true;
            // grupo_Chave runs at the end of most handlers in this screen, after their changes to
            // the quote.
            grupo_Chave();

            // The phase state is handed to DataModulo so that CondicionalAtalhosEstadoFase can
            // enable the shortcuts allowed in that phase.
            if (DataModulo.vFase_condicional == null)
                DataModulo.vFase_condicional = new EntFase();

            // Ordem and Descricao come from the loaded quote, so the shortcuts follow its real
            // phase. The include and fast-action paths write fixed values instead.
            DataModulo.vFase_condicional.Entidade = "Orcamento";
            DataModulo.vFase_condicional.Ordem = vOrcamento.FaseOrdem;
            DataModulo.vFase_condicional.Descricao = vOrcamento.Fase;

            DataModulo.CondicionalAtalhosEstadoFase();

        }
        /// <summary>
        /// Starts a new quote on the same screen. It clears the fields, creates empty line lists,
        /// zeroes the totals, sets status "I", reads settings 49 and 50, enables editing, fills the
        /// memory-tab combos and turns the memory button Cyan. A quote that still holds lines gets
        /// an error message instead.
        /// </summary>
        private void CmIncluir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            // BotaoBloqueado is raised before the flag check and lowered only near the end of the
            // main branch.
            DataModulo.BotaoBloqueado = true;
            if (CmGravarEstaAtivo == false)
                return;

            // A missing quote object is created so the code below can always write to vOrcamento.
            if (vOrcamento == null)
                vOrcamento = new EntOrcamento();

            // A quote that still has items is cleared first, so the same screen can start a new
            // quote without an id.
            if (Itens != null)
                if (Itens.Count > 0)
                { LimparCampos(); vOrcamento = new EntOrcamento(); CmId.Focus(); } // pode ser aberto sem nenhum numero na aba para incluir com cx rapido sem esse if preenchido.

            // When the clearing above has run, Itens may still hold its items, and then the else
            // branch warns instead of creating a new quote.
            if (Itens == null || Itens.Count == 0)
            {
                // The key field is selected and focused so the user can type straight away.
                LimparCampos();
                CmId.SelectAll();
                CmId.Focus();
                // Order, sale and service-order links start at 0, which CmConsultar_Click and
                // CmImprimir_Click read as a quote not yet turned into any of them.
                vOrcamento.PedidoId = 0;
                vOrcamento.VendaId = 0;
                vOrcamento.OsId = 0;
                // The form list and the quote's list are separate new lists. Lines added through
                // the entry paths go into Itens.
                Itens = new List<EntOrcamentoItens>();
                vOrcamento.Itens = new List<EntOrcamentoItens>();
                TbVrServico.Text = "0,00";
                TbVrPecas.Text = "0,00";
                TbVrTotal.Text = "0,00";
                TbValorFinal.Text = "0,00";
                // The service-order and order boxes also show "0,00" for a new quote.
                TbOS.Text = "0,00";
                TbPedido.Text = "0,00";


                LerModelo();
                ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
                // vStatus "I" is set before the settings are read and debitarCreditar runs.
                vStatus = "I";
                // Settings 49 and 50 decide whether a new quote uses the newer discount and
                // surcharge rules.
                vOrcamento.NovoDesconto = DataModulo.ConfiguracaoVarejo(DataModulo, 49) == "Sim" ? true : false;
                vOrcamento.NovoAcrescimo = DataModulo.ConfiguracaoVarejo(DataModulo, 50) == "Sim" ? true : false;
                // debitarCreditar receives the quote after the discount and surcharge flags are
                // set.
                debitarCreditar(vOrcamento);

                // Editing is enabled for the new quote. Supply search depends on the user group
                // just below.
                Autoriza = false;
                EditarHabilitado(true);
                // Groups 8 and 15 cannot search for supplies.
                if (DataModulo.vUsuario.GrupoId != 8 && DataModulo.vUsuario.GrupoId != 15)
                {
                    CmBuscarInsumos.Enabled = true;
                }
                else
                {
                    CmBuscarInsumos.Enabled = false;
                }
                // A new quote can be saved, edited and have requests generated, but cannot be
                // deleted or printed yet.
                CmGravarEstaAtivo = true;
                CmExcluirEstaAtivo = false;
                CmImprimirEstaAtivo = false;
                CmEditarEstaAtivo = true;
                CmGerarSolicitacoesEstaAtivo = true;
                CmConsultar.BackColor = Color.Cornsilk;
                CmConsultar.Enabled = true;
                CmExcluir.BackColor = Color.Cornsilk;
                CmExcluir.Enabled = true;
                CmExcluirItem.BackColor = Color.Cornsilk;
                CmExcluirItem.Enabled = true;
                // The four Leave handlers run once with null arguments, as if the user had left
                // each combo.
                CbCCusto_Leave(null, null);
                CbCondicao_Leave(null, null);
                CbOperacao_Leave(null, null);
                CbModelo_Leave(null, null);
                // Client and corretor lookups are prepared before the branch date and filial are
                // read.
                MontarConsultaCliente();
                MontarConsultaCorretor();


                // The authorise button is reset to its unlocked caption and image for a new quote.
                BtAutorizar.Text = "&Autorizar";
                DataModulo.FormatarBotao(BtAutorizar, TortaVio.Properties.Resources.Desbloquear);
                // LerDataFilial("Inclusão") runs before FilialId is read, so the filial combo
                // already shows its value.
                LerDataFilial("Inclusão");
                DataModulo.BotaoBloqueado = false;
                DataModulo.SegundoEnter = false;
                // The branch is taken from whatever the filial combo shows after LerDataFilial.
                vOrcamento.FilialId = Convert.ToInt16(CmFilial.SelectedValue);

                // The memory button is turned Cyan here. The product-entry code reads Cyan as a
                // sign that the quote still needs a full save.
                TbGravarMemoria.BackColor = Color.Cyan;
                // The memory tab is shown only for a new quote. Loading and most key changes hide
                // it again.
                TabAbaMemoria.Visible = true;
                // The memory-tab combos are filled from the quote's cost centre, condition, model
                // and operation, each followed by its translated label.
                LoadCombosInicioDF(CbCCustoInicial, "CC", vOrcamento.CCustoId);
                label29.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbCCusto");
                LoadCombosInicioDF(CbCondicaoInicial, "CO", vOrcamento.CondicaoId);
                label19.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbCondicao");
                LoadCombosInicioDF(CbModeloInicial, "ML", vOrcamento.Tipo);
                label28.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbModelo");
                LoadCombosInicioDF(CbOperacaoInicial, "OP", vOrcamento.OperacaoId);
                label30.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbOperacao");
                // The memory-tab copies mirror the main filial, seller, corretor and client
                // fields.
                CbFilialInicial.SelectedValue = Convert.ToInt32(CmFilial.SelectedValue);
                CbVendedorInicial.SelectedValue = Convert.ToInt32(CmVendedores.SelectedValue);
                TbCorretorInicial.Text = CmCorretor.Text;
                TbClienteInicial.Text = CmCliente.Text;

                // Client and corretor are read again after the memory tab is filled.
                LerCliente();
                LerCorretor();

                // The tabs are recoloured and the first tab is selected for typing items.
                ColorirAbaPecaEServico(vOrcamento.Id);
                TabTab.SelectedIndex = 0;
            }
            else
            {
                // The quote is kept open, and focus goes back to the key field.
                Alert.Show("O Orçamento já foi aberto, grave o orçamento antes de começar a digitar outro!", "Bradavel™", Alert.enmType.Error);
                CmId.Focus();
            }

            // This part runs after both branches, so a refused inclusion also refreshes the memory
            // tab with the open quote's values.
            TbClienteInicial.ForeColor = System.Drawing.Color.Black;
            TbCorretorInicial.ForeColor = System.Drawing.Color.Black;

            // These two captions are fixed Portuguese text, not translations.
            label32.Text = "Cliente";
            label37.Text = "Corretor";

            LoadCombosInicioDF(CbCCustoInicial, "CC", vOrcamento.CCustoId);
            LoadCombosInicioDF(CbCondicaoInicial, "CO", vOrcamento.CondicaoId);
            LoadCombosInicioDF(CbModeloInicial, "ML", vOrcamento.Tipo);
            LoadCombosInicioDF(CbOperacaoInicial, "OP", vOrcamento.OperacaoId);

            CbFilialInicial.SelectedValue = Convert.ToInt32(CmFilial.SelectedValue);
            CbVendedorInicial.SelectedValue = Convert.ToInt32(CmVendedores.SelectedValue);
            TbCorretorInicial.Text = CmCorretor.Text;
            TbClienteInicial.Text = CmCliente.Text;

            // The memory-tab labels turn white after every inclusion attempt.
            label29.ForeColor = Color.White;
            label30.ForeColor = Color.White;
            label19.ForeColor = Color.White;
            label28.ForeColor = Color.White;
            LbCorretorInicial.ForeColor = Color.White;
            LbClienteInicial.ForeColor = Color.White;

            // The memory-tab combos are enabled for editing.
            CbCCustoInicial.Enabled = true;
            CbOperacaoInicial.Enabled = true;
            CbCondicaoInicial.Enabled = true;
            CbModeloInicial.Enabled = true;

            grupo_Chave();

            // A fresh phase state with Ordem 0 and "Incluir" makes CondicionalAtalhosEstadoFase
            // enable the shortcuts for a quote being created.
            DataModulo.vFase_condicional = new EntFase();
            DataModulo.vFase_condicional.Entidade = "Orcamento";
            DataModulo.vFase_condicional.Ordem = 0;
            DataModulo.vFase_condicional.Descricao = "Incluir";
            DataModulo.CondicionalAtalhosEstadoFase();
        }
        /// <summary>
        /// Saves the quote from the memory-tab fields. Filial, corretor, cliente, vendedor,
        /// condition, model, operation and cost centre are resolved by lookup into vOrcamento ids,
        /// BtGravarMemoria_Grava stores the quote, the key is rebuilt in CmId, and CmEditar_Click
        /// runs.
        /// </summary>
        private void BtGravarMemoria_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (TbGravarMemoriaEstaAtivo == false)
                return;

            // This does the same as CmGravar_Click but reads the memory-tab fields, then passes
            // through CmEditar_Click.
            var sucesso = ChecarVarejo();
            // When ChecarVarejo fails, nothing is looked up or saved.
            if (!sucesso)
                return;

            // An unknown filial clears the filial field but does not stop the save.
            if (CmBuscarFilial() == false)
            {
                LimparFilial();
            }
            else
            {
                vOrcamento.FilialId = Filial.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Filial = Filial.Tables[0].Rows[0].Field<string>("Nome");
            }

            // An empty corretor code stores 0 and skips the lookup.
            if (TbCorretorInicial.Text.Length == 0) vOrcamento.CorretorId = 0;
            else
            {
                // Corretor and cliente are searched by code within the user's branch. A code that
                // is not found stops the save.
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                // CmBuscarCorretor_Click reads vTipoBusca and fills Corretor, and the first row's
                // Id is stored.
                CmBuscarCorretor_Click(null, null);
                if (Corretor == null)
                {
                    vOrcamento.CorretorId = 0;
                    return;
                }
                else
                {
                    vOrcamento.CorretorId = Corretor.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // The client follows the same rule as the corretor: empty gives 0, and a code that is
            // not found gives 0 and stops.
            if (TbClienteInicial.Text.Length == 0) vOrcamento.ContatoId = 0;
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarCliente_Click(null, null);
                if (Cliente == null)
                {
                    vOrcamento.ContatoId = 0;
                    return;
                }
                else
                {
                    vOrcamento.ContatoId = Cliente.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // An empty seller gives 0, and a seller that is not found also gives 0 but the save
            // continues.
            if (CbVendedorInicial.Text.Length == 0) { vOrcamento.VendedorId = 0; }
            else
            {
                // V=1 limits the search to sellers. A seller that is not found only sets the id to
                // 0 and does not stop the save.
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE V=1 AND FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarVendedor_Click(null, null);
                if (Vendedor == null)
                {
                    vOrcamento.VendedorId = 0;
                }
                else
                {
                    vOrcamento.VendedorId = Vendedor.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // CbCondicaoInicial must have a selected value, because calling ToString on a null
            // SelectedValue throws.
            Condicao = DataModulo.BuscarCondicao(CbCondicaoInicial.SelectedValue.ToString());
            if (Condicao == null) { vOrcamento.CondicaoId = 0; vOrcamento.Condicao = ""; }
            else
            {
                vOrcamento.CondicaoId = Condicao.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Condicao = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
                CmCondicao.Text = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
            }
            // TemNoCombo records whether the memory-tab model text matches any caption in
            // CmModelo.
            bool TemNoCombo = false;
            // TipoId is read from the Tipo dataset on every loop pass, so Tipo must already be
            // loaded or Rows[0] throws.
            foreach (var modelo in CmModelo.Items)
            {
                // GetItemText compares the display text of each item with the typed model text.
                if (CmModelo.GetItemText(modelo) == CbModeloInicial.Text)
                {
                    TemNoCombo = true;
                    // The combo's upper-case captions are mapped to the stored tipo names
                    // "Pedido", "_" and "Orcamento".
                    if (CbModeloInicial.Text == "PEDIDO") { vOrcamento.Tipo = "Pedido"; }
                    if (CbModeloInicial.Text == "_") { vOrcamento.Tipo = "_"; }
                    if (CbModeloInicial.Text == "ORCAMENTO") { vOrcamento.Tipo = "Orcamento"; }
                }
                vOrcamento.TipoId = Tipo.Tables[0].Rows[0].Field<int>("Id");
            }
            // The main model combo is moved to the stored TipoId only when the text matched.
            if (TemNoCombo == true)
            {
                CmModelo.SelectedValue = vOrcamento.TipoId;
            }
            // An empty seller field also clears the seller name.
            if (CbVendedorInicial.Text.Length == 0) { vOrcamento.Vendedor = ""; vOrcamento.VendedorId = 0; }
            if (CbOperacaoInicial.Text.Length == 0) { vOrcamento.OperacaoId = 0; vOrcamento.Operacao = ""; }
            else
            {
                // Single quotes are doubled because the name is placed inside a quoted SQL
                // literal.
                Operacao = DataModulo.ConsultarOperacoes(" WHERE Nome = '" + CbOperacaoInicial.Text.Replace("'", "''") + "'");
                if (Operacao == null)
                {
                    vOrcamento.OperacaoId = 0;
                    vOrcamento.Operacao = "";
                }
                else
                {
                    vOrcamento.OperacaoId = Operacao.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.Operacao = Operacao.Tables[0].Rows[0].Field<string>("Nome");
                }
            }
            // The cost centre is looked up by its description, with single quotes doubled for the
            // SQL literal, and a missing match gives 0 and an empty name.
            if (CbCCustoInicial.Text.Length == 0) { vOrcamento.CCustoId = 0; vOrcamento.CCusto = ""; }
            else
            {
                CCusto = ServicoCCusto.Consultar(" WHERE Descricao = '" + CbCCustoInicial.Text.Replace("'", "''") + "'");
                if (CCusto == null)
                {
                    vOrcamento.CCustoId = 0;
                    vOrcamento.CCusto = "";
                }
                else
                {
                    vOrcamento.CCustoId = CCusto.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.CCusto = CCusto.Tables[0].Rows[0].Field<string>("Descricao");
                }

            }
            // The validity date comes from the picker's Value, not from its text.
            vOrcamento.DataValidade = CmDataValidade.Value;
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor is set before BtGravarMemoria_Grava.
            BtGravarMemoria_Grava();
            // The shortcuts are marked as used once the save has run.
            Atalhos(DataModulo.vAtalhosList, "Usado", true);
            // A quote without a number takes the user id as its number, and one without a station
            // takes this workstation.
            if (vOrcamento.DataBancoOrcamento == null || vOrcamento.DataBancoOrcamento == 0)
            {
                vOrcamento.DataBancoOrcamento = DataModulo.vUsuario.Id;
            }
            if (vOrcamento.EstacaoWorkId == null || vOrcamento.EstacaoWorkId == 0)
            {
                vOrcamento.EstacaoWorkId = DataModulo.vEstacaoWorkId;
            }
            // This rebuilds the "estação:número" key that CmConsultar_Click and CmId_Leave parse
            // back apart, so a later lookup finds the same quote.
            CmId.Text = vOrcamento.EstacaoWorkId + ":" + vOrcamento.DataBancoOrcamento;
            // CmEditar_Click runs after the key is in CmId.
            CmEditar_Click(null, null);
        }
        /// <summary>
        /// The main save. ChecarVarejo validates first. Each header field is then resolved into
        /// vOrcamento ids by lookup, CmGrava_Click stores the quote, the key goes back into CmId,
        /// the discount box is coloured and the request grid is cleared. An unknown corretor or
        /// cliente stops before saving. Other unknown values just become 0 or empty.
        /// </summary>
        private void CmGravar_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (CmGravarEstaAtivo == false)
                return;

            // When ChecarVarejo fails, the save ends with nothing changed.
            var sucesso = ChecarVarejo();
            if (!sucesso)
                return;

            // An unknown filial clears the filial field and the save continues.
            if (CmBuscarFilial() == false)
            {
                LimparFilial();
            }
            else
            {
                vOrcamento.FilialId = Filial.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Filial = Filial.Tables[0].Rows[0].Field<string>("Nome");
                // LojaId is the first shop listed in the branch's Lojas field.
                vOrcamento.LojaId = DataModulo.MontarListaShort(Filial.Tables[0].Rows[0].Field<string>("Lojas"))[0];
            }
            // The corretor is searched among the branch's Clientes by code, with the same filter
            // used for the client.
            if (CmCorretor.Text.Length == 0) vOrcamento.CorretorId = 0;
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarCorretor_Click(null, null);
                if (Corretor == null)
                {
                    LimparCorretor();
                    vOrcamento.CorretorId = 0;
                    // An unknown corretor or cliente clears the field and stops the save before
                    // anything is written.
                    return;
                }
                else
                {
                    vOrcamento.CorretorId = Corretor.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // Only the client and corretor lookups can stop the save. The seller, condition,
            // model, operation and cost centre fall back to 0 or empty.
            if (CmCliente.Text.Length == 0) vOrcamento.ContatoId = 0;
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarCliente_Click(null, null);
                if (Cliente == null)
                {
                    LimparCliente();
                    vOrcamento.ContatoId = 0;
                    return;
                }
                else
                {
                    vOrcamento.ContatoId = Cliente.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // The seller search adds V=1 to the Clientes filter, and a seller that is not found
            // gives 0.
            if (CmVendedores.Text.Length == 0) { vOrcamento.VendedorId = 0; }
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE V=1 AND FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarVendedor_Click(null, null);
                if (Vendedor == null)
                {
                    vOrcamento.VendedorId = 0;
                }
                else
                {
                    vOrcamento.VendedorId = Vendedor.Tables[0].Rows[0].Field<int>("Id");
                }
            }
            // The condition comes from CmCondicao.SelectedValue, which must not be null for
            // ToString.
            Condicao = DataModulo.BuscarCondicao(CmCondicao.SelectedValue.ToString());
            if (Condicao == null) { vOrcamento.CondicaoId = 0; vOrcamento.Condicao = ""; }
            else
            {
                vOrcamento.CondicaoId = Condicao.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Condicao = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
            }
            // An empty model text gives TipoId 0 and an empty Tipo.
            if (CmModelo.Text.Length == 0) { vOrcamento.TipoId = 0; vOrcamento.Tipo = ""; }
            else
            {
                // The model is searched by its description through CmBuscarModelo_Click, which
                // fills Tipo.
                vTipoBusca = "TipoOrcamento';  TABELA T  WHERE T.Id = T.Id AND T.Descricao = '";
                CmBuscarModelo_Click(null, null);
                if (Tipo == null)
                {
                    vOrcamento.TipoId = 0; vOrcamento.Tipo = "";
                }
                else
                {
                    vOrcamento.TipoId = Tipo.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.Tipo = Tipo.Tables[0].Rows[0].Field<string>("Descricao");
                }
            }
            // An empty seller text clears the seller name and id again after the lookups.
            if (CmVendedores.Text == "") { vOrcamento.Vendedor = ""; vOrcamento.VendedorId = 0; }
            // The operation is looked up by name, with quotes doubled for the SQL literal.
            if (CmOperacao.Text.Length == 0) { vOrcamento.OperacaoId = 0; vOrcamento.Operacao = ""; }
            else
            {
                Operacao = DataModulo.ConsultarOperacoes(" WHERE Nome = '" + CmOperacao.Text.Replace("'", "''") + "'");
                if (Operacao == null)
                {
                    vOrcamento.OperacaoId = 0;
                    vOrcamento.Operacao = "";
                }
                else
                {
                    vOrcamento.OperacaoId = Operacao.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.Operacao = Operacao.Tables[0].Rows[0].Field<string>("Nome");
                }
            }
            // Cost centre rule: empty gives 0, an unknown description gives 0, otherwise the id
            // and description are stored.
            if (CbCCusto.Text.Length == 0) { vOrcamento.CCustoId = 0; vOrcamento.CCusto = ""; }
            else
            {
                CCusto = ServicoCCusto.Consultar(" WHERE Descricao = '" + CbCCusto.Text.Replace("'", "''") + "'");
                if (CCusto == null)
                {
                    vOrcamento.CCustoId = 0;
                    vOrcamento.CCusto = "";
                }
                else
                {
                    vOrcamento.CCustoId = CCusto.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamento.CCusto = CCusto.Tables[0].Rows[0].Field<string>("Descricao");
                }
            }

            // The validity date is taken from the picker's Value just before the save.
            vOrcamento.DataValidade = CmDataValidade.Value;
            Cursor.Current = Cursors.WaitCursor;
            // CmGrava_Click stores the quote that was built above.
            CmGrava_Click();
            // The shortcuts are marked as used after the save.
            Atalhos(DataModulo.vAtalhosList, "Usado", true);
            // The same defaults as in BtGravarMemoria_Click fill a missing number and station.
            if (vOrcamento.DataBancoOrcamento == null || vOrcamento.DataBancoOrcamento == 0)
            {
                vOrcamento.DataBancoOrcamento = DataModulo.vUsuario.Id;
            }
            if (vOrcamento.EstacaoWorkId == null || vOrcamento.EstacaoWorkId == 0)
            {
                vOrcamento.EstacaoWorkId = DataModulo.vEstacaoWorkId;
            }
            // Any station or number still missing is filled from the current user id and
            // workstation first, so the key written here never contains a zero half unless those
            // defaults are zero too.
            CmId.Text = vOrcamento.EstacaoWorkId + ":" + vOrcamento.DataBancoOrcamento;
            // The cursor is restored after the key is written back.
            Cursor.Current = Cursors.Default;
            // A discount above 50 turns the field orange as a warning.
            if (vOrcamento.Desconto > 50) { CmDesconto.BackColor = Color.Orange; }
            else { CmDesconto.BackColor = Color.Cornsilk; }
            // "-" is left in the product field once the quote is saved.
            CmProduto.Text = "-";
            // The request grid is cleared after every save.
            ApagarGridSolicitacoes();
        }
        /// <summary>
        /// After the login check this only clears the request grid. The "Excluir" path of
        /// CmFuncoes_Fastlog calls it after reloading the quote and then clears the fields.
        /// </summary>
        private void CmExcluir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            ApagarGridSolicitacoes();
        }
        /// <summary>
        /// Runs the action named by the text of the CmFuncoes combo: include, consult, delete,
        /// edit, save, print, refresh a quote opened from the quick register, open a combo's
        /// drop-down, or search a client. Each name has its own if. An empty CmId under "Consultar"
        /// or "Excluir" returns early, skipping the reset of the shortcut phase at the end.
        /// </summary>
        private void CmFuncoes_Fastlog()
        {
            // *******
            // ATENÇÃO para mudar a lógica de Inclusão e Edição usando o CmEditar_Click();
            //
            // Edição e Exclusão faz o método Focus() mas, o usuário pode ignorar esse comando
            // deixando que outro TextBox receba o Enabled = false, fazendo o updatepanel travar
            // mas a opção é deixar os campos que não serão amanipulados Enabled = false, pelo CerrarTela()
            //
            // *******
            if (CmFuncoes.Text == "Incluir")
                CmIncluir_Click(null, null);

            // Consulting needs a key. An empty CmId is enabled and focused instead.
            if (CmFuncoes.Text == "Consultar")
            {
                // This early return leaves CmFuncoes selected, so the reset at the end does not
                // happen.
                if (CmId.Text == "") { CmId.Enabled = true; CmId.Focus(); return; }
                else
                { CmConsultar_Click(null, null); CmCliente.Focus(); }
            }
            // Deleting is allowed only while CmExcluir is enabled. Otherwise an informational
            // alert is shown.
            if (CmFuncoes.Text == "Excluir")
            {
                if (CmExcluir.Enabled == true)
                {
                    if (CmId.Text == "") { CmId.Enabled = true; CmId.Focus(); return; }
                    else
                    {
                        // With item deletion enabled, the selected grid line is removed and the
                        // quote re-edited. Otherwise the quote is reloaded, CmExcluir_Click clears
                        // the requests and the fields are cleared.
                        if (CmExcluirItem.Enabled == true)
                        {
                            CmExcluirItem_Click(null, null);
                            CmEditar_Click(null, null);
                            CmProduto.Focus();
                        }
                        else
                        { CmConsultar_Click(null, null); CmExcluir_Click(null, null); LimparCampos(); CmId.Focus(); }
                    }
                }
                else
                    Alert.Show("Não é permitido fazer alterações", "Bradavel™", Alert.enmType.Info);
            }
            // "Editar" goes straight to CmEditar_Click.
            if ((CmFuncoes.Text == "Editar"))
                CmEditar_Click(null, null);

            if (CmFuncoes.Text == "Gravar")
            {
                // Saving checks whether the CmGravar control is enabled, not the CmGravarEstaAtivo
                // flag, which CmGravar_Click checks itself.
                if (CmGravar.Enabled == true) { CmGravar_Click(null, null); }
                else
                    Alert.Show("Não é permitido fazer alterações", "Bradavel™", Alert.enmType.Info);
            }
            // Printing checks whether BtImprimir is enabled, and CmImprimir_Click then also checks
            // its own flag.
            if (CmFuncoes.Text == "Imprimir")
            {
                if (BtImprimir.Enabled == true) { CmImprimir_Click(null, null); }
                else
                    Alert.Show("Não é permitido fazer alterações", "Bradavel™", Alert.enmType.Info);
            }
            // "Atualizar" reloads the open quote by station and number, rebuilds the grid and
            // re-enables editing.
            if (CmFuncoes.Text == "Atualizar")
            {
                // esta parte atualiza o orcamento se aberto por cx rapido
                if (CmId.Text.Trim().Length >= 1)
                {
                    // "Atualizar" reloads a quote opened from the quick register. It needs a colon
                    // in CmId, parsed the same way as in CmConsultar_Click.
                    vOrcamento.EstacaoWorkId = Convert.ToInt32(CmId.Text.Substring(0, CmId.Text.IndexOf(":")));
                    // The number after the colon is read with Convert.ToInt16, so it must fit a
                    // 16-bit signed number.
                    vOrcamento.DataBancoOrcamento = Convert.ToInt16(CmId.Text.Substring(CmId.Text.IndexOf(":") + 1, CmId.Text.Length - CmId.Text.IndexOf(":") - 1));
                    // A reload is possible only when a previous lookup left Orcamento set.
                    // Otherwise the user is told no quote is open.
                    if (Orcamento != null)
                    {
                        // The filter names the station, and BuscarOrcamento uses it to search
                        // again.
                        vTipoBusca = "Generica';  FILTRO FT  WHERE Id>0 AND T.EstacaoWorkId = " + vOrcamento.EstacaoWorkId + " AND T.Numero = ";
                        // A null Orcamento after the search ends the refresh with nothing changed.
                        BuscarOrcamento();
                        if (Orcamento == null)
                        {
                            return;
                        }
                        vStatus = "C";
                        vOrcamento.Id = Orcamento.Tables[0].Rows[0].Field<int>("Id");
                        // This reload also reads EstacaoWorkIdPedido, PedidoBanco and Nick, which
                        // CmConsultar_Click does not read.
                        vOrcamento.EstacaoWorkIdPedido = Orcamento.Tables[0].Rows[0].Field<int>("EstacaoWorkIdPedido");
                        vOrcamento.PedidoBanco = Orcamento.Tables[0].Rows[0].Field<int>("PedidoBanco");
                        vOrcamento.Numero = Orcamento.Tables[0].Rows[0].Field<string>("Numero");
                        vOrcamento.Data = Orcamento.Tables[0].Rows[0].Field<DateTime>("Data");
                        vOrcamento.CondicaoId = Orcamento.Tables[0].Rows[0].Field<int>("CondicaoId");
                        vOrcamento.Condicao = Orcamento.Tables[0].Rows[0].Field<string>("Condicao");
                        vOrcamento.ContatoId = Orcamento.Tables[0].Rows[0].Field<int>("ContatoId");
                        vOrcamento.Documento = Orcamento.Tables[0].Rows[0].Field<string>("Documento");
                        vOrcamento.ContatoNome = Orcamento.Tables[0].Rows[0].Field<string>("ContatoNome");
                        vOrcamento.CorretorId = Orcamento.Tables[0].Rows[0].Field<int>("CorretorId");
                        vOrcamento.CorretorNome = Orcamento.Tables[0].Rows[0].Field<string>("CorretorNome");
                        vOrcamento.Nick = Orcamento.Tables[0].Rows[0].Field<string>("Nick");
                        vOrcamento.Descricao = Orcamento.Tables[0].Rows[0].Field<string>("Descricao");
                        vOrcamento.FilialId = Orcamento.Tables[0].Rows[0].Field<int>("FilialId");
                        vOrcamento.Filial = Orcamento.Tables[0].Rows[0].Field<string>("Filial");
                        vOrcamento.TipoId = Orcamento.Tables[0].Rows[0].Field<int>("TipoId");
                        vOrcamento.Tipo = Orcamento.Tables[0].Rows[0].Field<string>("Tipo");
                        vOrcamento.Valor = Orcamento.Tables[0].Rows[0].Field<decimal>("Valor");
                        vOrcamento.ValorPecas = Orcamento.Tables[0].Rows[0].Field<decimal>("Peca");
                        vOrcamento.ValorServicos = Orcamento.Tables[0].Rows[0].Field<decimal>("Servico");
                        vOrcamento.Desconto = Orcamento.Tables[0].Rows[0].Field<decimal>("Desconto");
                        vOrcamento.DataValidade = Orcamento.Tables[0].Rows[0].Field<DateTime>("DataValidade");
                        vOrcamento.VendedorId = Orcamento.Tables[0].Rows[0].Field<int>("VendedorId");
                        vOrcamento.Vendedor = Orcamento.Tables[0].Rows[0].Field<string>("Vendedor");
                        vOrcamento.VendedorDocumento = Orcamento.Tables[0].Rows[0].Field<string>("VendedorDocumento");
                        vOrcamento.FaseId = Orcamento.Tables[0].Rows[0].Field<int>("FaseId");
                        vOrcamento.Fase = Orcamento.Tables[0].Rows[0].Field<string>("Fase");
                        vOrcamento.VendaId = Orcamento.Tables[0].Rows[0].Field<int>("VendaId");
                        vOrcamento.PedidoId = Orcamento.Tables[0].Rows[0].Field<int>("PedidoId");
                        vOrcamento.OsId = Orcamento.Tables[0].Rows[0].Field<int>("OsId");
                        // Unlike CmConsultar_Click, the old grid source is not removed before the
                        // refresh. The new source replaces it a few lines further down.
                        GridItens.Refresh();
                        List<object> Source = new List<object>();
                        List<EntOrcamentoItens> LItens = new List<EntOrcamentoItens>();

                        // carrega os itens no grid do orcamento
                        if (Itens.Count == 0)
                        {
                            vOrcamento.Itens = ProcurarOrcamentoItensTrans(vOrcamento.EstacaoWorkId, vOrcamento.Numero);
                        }
                        // vOrcamento.Itens must already hold a list here. It is loaded by station
                        // and number only when Itens is empty.
                        if (vOrcamento.Itens.Count > 0)
                        {
                            LItens = vOrcamento.Itens;
                            foreach (EntOrcamentoItens Item in LItens)
                            {
                                ModOrcamentosItens vDetalhe = new ModOrcamentosItens();
                                vDetalhe.Id = Item.Id;
                                vDetalhe.Orcamento = Item.OrcamentoId;
                                vDetalhe.Item = Item.Item;
                                vDetalhe.ProdutoId = Item.ProdutoId;
                                vDetalhe.Codigo = Item.Codigo;
                                vDetalhe.Nome = Item.Nome;
                                vDetalhe.ProdutoUnidadeId = Item.ProdutoUnidadeId;
                                vDetalhe.Quantidade = Item.Quantidade;
                                vDetalhe.Preco = Item.Preco;
                                vDetalhe.EstacaoWorkIdPedido = Item.EstacaoWorkIdPedido;
                                vDetalhe.PedidoBanco = Item.PedidoBanco;
                                vDetalhe.PedidoItemId = Item.PedidoItemId;
                                vDetalhe.PedidoId = Item.PedidoId;
                                vDetalhe.Estrutura = Item.Estrutura;
                                vDetalhe.PaiId = Item.PaiId;
                                vDetalhe.TabelaPrecoId = Item.TabelaPrecoId;
                                vDetalhe.Concatenar = Item.Concatenar;
                                vDetalhe.Parcial = Item.Parcial;
                                vDetalhe.ParametroGrade = Item.ParametroGrade;
                                vDetalhe.QuantidadeTerceiro = Item.QuantidadeTerceiro != null ? Item.QuantidadeTerceiro : 0;
                                vDetalhe.OrcamentoItemId = Item.OrcamentoItemId;
                                Source.Add(vDetalhe);
                            }
                        }
                        // The grid is bound to copies of the lines before CarregarOrcamento and
                        // the condition selection.
                        GridItens.DataSource = Source;
                        CarregarOrcamento(vOrcamento);
                        CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                        AtualizarGridItens(DataModulo);
                        CmData.Text = vOrcamento.Data.ToString("yyyyMMdd");
                        CmDataValidade.Text = vOrcamento.DataValidade.ToString("yyyyMMdd");
                        CmGravarEstaAtivo = true;
                        vMostrar = "N";
                        // Editing, deletion and item deletion are enabled after a refresh, and
                        // vMostrar goes back to "N".
                        EditarHabilitado(true);
                        CmExcluirEstaAtivo = true;
                        CmExcluirItem.Enabled = true;
                        CmDesconto.Focus();

                        LimparProduto();
                        CmProduto.Focus();
                        // A success alert confirms the refresh.
                        Alert.Show("Atualizado Orçamento Aberto", "Bradavel™", Alert.enmType.Success);
                    }
                    else Alert.Show("Não existe orçamento aberto", "Bradavel™", Alert.enmType.Info);
                }
                else Alert.Show("Não existe orçamento aberto", "Bradavel™", Alert.enmType.Info);
                // GravarCX is cleared after any "Atualizar" attempt, whether or not a quote was
                // found.
                DataModulo.GravarCX = false;
            }

            // vPesquisaGenerica is reset for every action except the early returns above.
            DataModulo.vPesquisaGenerica = false;


            // comboboxes visualisa o dropdown
            if (CmFuncoes.Text == "ComboBoxT")
            {
                // Each "ComboBox" name focuses one combo: T the filial, V the seller, M the model,
                // C the condition, E the cost centre.
                CmFilial.Focus();
                // F4 is sent to open the drop-down of the combo that just received focus.
                SendKeys.Send("{F4}");
            }
            if (CmFuncoes.Text == "ComboBoxV")
            {
                CmVendedores.Focus();
                SendKeys.Send("{F4}");
            }
            if (CmFuncoes.Text == "ComboBoxM")
            {
                CmModelo.Focus();
                SendKeys.Send("{F4}");
            }
            if (CmFuncoes.Text == "ComboBoxC")
            {
                CmCondicao.Focus();
                SendKeys.Send("{F4}");
            }
            if (CmFuncoes.Text == "ComboBoxE")
            {
                CbCCusto.Focus();
                SendKeys.Send("{F4}");
            }
            if (CmFuncoes.Text == "BtPessoa")
                CmBuscarCliente_Click(null, null);
            // grupo_Chave runs after whichever action was taken.
            grupo_Chave();

            // A fresh phase state with "Fast Atalho" replaces the one set by the action, so the
            // shortcuts follow this fast-action state.
            DataModulo.vFase_condicional = new EntFase();
            DataModulo.vFase_condicional.Entidade = "Orcamento";
            DataModulo.vFase_condicional.Ordem = 0;
            DataModulo.vFase_condicional.Descricao = "Fast Atalho";
            DataModulo.CondicionalAtalhosEstadoFase();

            // atualiza o pesquisa generica sempre o itempesquisa
            DataModulo.ItemPesquisa = null;

            // The selection is cleared so that choosing the same action again raises
            // SelectedIndexChanged.
            CmFuncoes.SelectedItem = null;
            // Focus always returns to the key field at the end.
            CmId.Focus();

        }
        /// <summary>
        /// Prints the quote through FmRelOrcamentoF after several checks: a blocking phase, an
        /// empty quote, a PIX condition, and whether the phase expects receivables. Any path that
        /// does not return ends by showing the report. A PIX quote whose round trip succeeds shows
        /// the boleto report first.
        /// </summary>
        private void CmImprimir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            // Printing is refused while CmImprimirEstaAtivo is false, which CmIncluir_Click sets
            // for a new quote.
            if (CmImprimirEstaAtivo == false)
                return;

            // previa is sent to the report as the preview flag.
            bool previa = true;
            // While a phase is blocking, no preview is printed unless setting 3 is "Nao".
            if (ConfiguracaoVarejo(DataModulo, 3) != "Nao" && DataModulo.vFaseTravandoIrInativo)
            {
                previa = false;
                Alert.Show("Não será impresso a prévia! Aguarde a Autorização", "Bradavel™", Alert.enmType.Error);
                return;
            }
            // An empty quote is never printed.
            if (Itens.Count > 0)
            {
                // Fase is looked up from the quote's phase so its Adicionais list can be checked.
                Fase = DataModulo.BuscarFase(Convert.ToInt16(Entidade.Orcamento), vOrcamento.FaseId);
                // The report form is created before the checks, and a check that returns means it
                // is never shown.
                FmRelOrcamentoF fm = new FmRelOrcamentoF(DataModulo, vOrcamento, vOrcamento.CondicaoId, previa);
                // The PIX test is a substring match on the condition name, and vOrcamento.Condicao
                // must not be null for Contains.
                if (vOrcamento.Condicao.Contains("PIX"))
                {
                    // The id is converted to hexadecimal text and parsed back. The comparison is
                    // true only when the round trip returns the same id. int.Parse throws
                    // OverflowException when the hex text exceeds the Int32 range, for example
                    // "80000000" and above.
                    string semI = Convert.ToInt64(vOrcamento.Id).ToString("X");
                    // When the round trip holds, the PIX branch shows the boleto report with the
                    // formatted total. Otherwise it falls through to the same receivables prompts
                    // used for non-PIX conditions.
                    bool resultado = Convert.ToInt64(int.Parse(semI, System.Globalization.NumberStyles.HexNumber)) == Convert.ToInt64(vOrcamento.Id);
                    // A successful round trip goes to the boleto report and then falls through to
                    // the quote report at the end.
                    if (resultado == true)
                    {
                        // The boleto report receives the report form's C1 object with its
                        // valorTotal set to the formatted quote total.
                        var herdeiro = fm.C1;
                        herdeiro.valorTotal = DataModulo.SOLVERIATexto(vOrcamento.Valor);

                        // The boleto report receives an empty list of instalments.
                        FmRelBoletos rel = new FmRelBoletos(DataModulo, herdeiro, new List<EntRecebimentosParcelas>(), false);
                        rel.ShowDialog();
                    }
                    else
                    {
                        // Additional action 3 on the phase means receivables are expected. Without
                        // them, printing depends on the protection and radical flags.
                        if (Fase != null && DataModulo.MontarListaInt(Fase.Tables[0].Rows[0].Field<string>("Adicionais"), Semicolon).Contains(3))
                        {
                            Alert.Show("Condição conta a receber não foi\ngerada ainda!", "Bradavel™", Alert.enmType.Error);

                            // Outside radical mode, the user must accept continuing without
                            // protection, and vPermitirRelatorioPorte then stops printing anyway.
                            if (!DataModulo.vCondicaoRadical)
                            {
                                // The yes/no question about protection appears only when
                                // vModoProtecao is off. Answering No stops printing.
                                if (!DataModulo.vModoProtecao)
                                {
                                    DialogResult dialogResult = MessageBox.Show("Deseja continuar sem a proteção?", "Alerta", MessageBoxButtons.YesNo);
                                    if (dialogResult == DialogResult.No)
                                        return;
                                }

                                // With vPermitirRelatorioPorte set, printing stops after the
                                // questions outside radical mode.
                                if (DataModulo.vPermitirRelatorioPorte)
                                    return;
                            }

                        }
                        else
                        {
                            // This box has only an OK button, so it informs the user without a
                            // choice. The protection question that follows is the one that can
                            // stop printing.
                            MessageBox.Show("Deseja Continuar sem os Recebimentos?", "Bradavel™", MessageBoxButtons.OK);

                            // In radical mode the protection question and the
                            // vPermitirRelatorioPorte check are skipped, and the report is shown.
                            if (!DataModulo.vCondicaoRadical)
                            {
                                if (!DataModulo.vModoProtecao)
                                {
                                    DialogResult dialogResult = MessageBox.Show("Deseja continuar sem a proteção?", "Alerta", MessageBoxButtons.YesNo);
                                    if (dialogResult == DialogResult.No)
                                        return;
                                }

                                if (DataModulo.vPermitirRelatorioPorte)
                                    return;
                            }
                        }
                    }
                }
                else
                {
                    // For non-PIX conditions the same receivables check runs: additional action 3
                    // on the phase gives the error alert, and its absence gives the OK box.
                    if (Fase != null && DataModulo.MontarListaInt(Fase.Tables[0].Rows[0].Field<string>("Adicionais"), Semicolon).Contains(3))
                    {
                        Alert.Show("Condição conta a receber não foi\ngerada ainda!", "Bradavel™", Alert.enmType.Error);

                        if (!DataModulo.vCondicaoRadical)
                        {
                            if (!DataModulo.vModoProtecao)
                            {
                                DialogResult dialogResult = MessageBox.Show("Deseja continuar sem a proteção?", "Alerta", MessageBoxButtons.YesNo);
                                if (dialogResult == DialogResult.No)
                                    return;
                            }

                            if (DataModulo.vPermitirRelatorioPorte)
                                return;
                        }
                    }
                    else
                    {
                        // Same message and protection rules as in the PIX fallback.
                        MessageBox.Show("Deseja Continuar sem os Recebimentos?", "Bradavel™", MessageBoxButtons.OK);

                        if (!DataModulo.vCondicaoRadical)
                        {
                            if (!DataModulo.vModoProtecao)
                            {
                                DialogResult dialogResult = MessageBox.Show("Deseja continuar sem a proteção?", "Alerta", MessageBoxButtons.YesNo);
                                if (dialogResult == DialogResult.No)
                                    return;
                            }

                            if (DataModulo.vPermitirRelatorioPorte)
                                return;
                        }
                    }
                }
                // The report is shown modal with this form as owner.
                fm.Owner = this;
                fm.ShowDialog();

                // Focus returns to the key field after printing and after the empty-quote alert.
                CmId.Focus();
            }
            else
                Alert.Show("O Orçamento está vazio, sendo assim não poderá imprimir !", "Bradavel™", Alert.enmType.Error);

            CmId.Focus();
        }

        /// <summary>
        /// Drops the open quote. It clears the lines and fields, replaces vOrcamento, resets the
        /// date unless setting 22 keeps it, and selects the default model read from Diversos row 1.
        /// </summary>
        private void CmCancelar_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            // The line list is emptied in place, and a null list stays null.
            if (Itens != null) Itens.Clear();

            LimparCampos();
            CmClienteNome.Text = "";
            CmCorretorNome.Text = "";
            // Orcamento and vOrcamento are both reset, so a later "Atualizar" finds no open quote.
            Orcamento = null; vOrcamento = new EntOrcamento();

            // Setting 22 set to "DATA INICIO" keeps the current date. Any other value resets it to
            // today.
            if (ConfiguracaoVarejo(DataModulo, 22) != "DATA INICIO")
                CmData.Text = DateTime.Today.ToString("yyyy/MM/dd");

            // An empty model read from Diversos row 1 is treated as "0".
            vModelo = DataModulo.RetornarValorDoSOLVERIA(Irecord("SELECT Modelo FROM Diversos Where Id=1") == null ? "0" : Irecord("SELECT Modelo FROM Diversos Where Id=1"));

            // The model value is cast to int, so a fractional value from RetornarValorDoSOLVERIA
            // is truncated before BuscarModelo.
            Modelo = DataModulo.BuscarModelo((int)vModelo);
            if (Modelo != null)
            {
                // The model combo shows the description of the model found. A model that is not
                // found leaves the combo as it was.
                CmModelo.Text = Modelo.Tables[0].Rows[0].Field<string>("Descricao");
            }
        }
        /// <summary>
        /// Runs a query and returns the first column of the first row as text.
        /// </summary>
        private string Irecord(string Query)
        {
            // This reads the first column of the first row only. The reader is closed before
            // returning, but it stays open if Read or GetValue throws.
            DbDataReader Registro =
                DataModulo.IConnection.LerDataReader(Query);
            // Read's result is not checked, so when the query returns no rows GetValue throws.
            Registro.Read();
            // Convert.ToString turns DBNull into an empty string, so a null column comes back as
            // "", not null.
            string retorno =
                Convert.ToString(Registro.GetValue(0));

            // Close is called only on the normal path.
            Registro.Close();
            return retorno;
        }

        #endregion
        #region retornos
        #region mod

        /// <summary>
        /// F2 searches the client by code within the user's branch and fills the client display
        /// from the result.
        /// </summary>
        private void CmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                // The filter limits the search to Clientes of the user's FilialId.
                vTipoBusca = "PESSOA';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarCliente_Click(null, null);
                // MontarConsultaCliente receives whatever Cliente holds, including null when
                // nothing was found.
                MontarConsultaCliente(Cliente);
            }
        }

        /// <summary>
        /// F1 runs a product pattern search and then refreshes condition, model and structure for
        /// the open quote.
        /// </summary>
        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                // The F1 search uses the ProdutosIns code filter.
                vTipoBusca = "PRODUTO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                // Text without a leading symbol gets "'" added, so the F1 search treats it as a
                // pattern. Unlike the other lists, "~" is accepted as a prefix here.
                CmProduto.Text = CmProduto.Text.StartsWith("'") ||
                                                        CmProduto.Text.StartsWith("*") ||
                                                        CmProduto.Text.StartsWith("#") ||
                                                        CmProduto.Text.StartsWith("&") ||
                                                        CmProduto.Text.StartsWith("?") ||
                                                        CmProduto.Text.StartsWith("+") ||
                                                        CmProduto.Text.StartsWith("-") ||
                                                        CmProduto.Text.StartsWith("!") ||
                                                        CmProduto.Text.StartsWith("%") ||
                                                        CmProduto.Text.StartsWith("=") ||
                                                        CmProduto.Text.StartsWith("/") ||
                                                        CmProduto.Text.StartsWith("]") ||
                                                        CmProduto.Text.StartsWith("\\") ||
                                                        CmProduto.Text.StartsWith("|") ||
                                                        CmProduto.Text.StartsWith("(") ||
                                                        CmProduto.Text.StartsWith(")") ||
                                                        CmProduto.Text.StartsWith("[") ||
                                                        CmProduto.Text.StartsWith("]") ||
                                                        CmProduto.Text.StartsWith("~") ||
                                                        CmProduto.Text.StartsWith("^") ||
                                                        CmProduto.Text.StartsWith("<") ||
                                                        CmProduto.Text.StartsWith(">") ||
                                                        CmProduto.Text.StartsWith("$")
                                                        ? CmProduto.Text : "'" + CmProduto.Text;
                // CmBuscarProduto_Click runs with the rewritten text and vTipoBusca.
                CmBuscarProduto_Click(null, null);
                // Condition and model are read again and their combos are set back to the quote's
                // stored ids.
                LerCondicao();
                LerModelo();
                CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                CmModelo.SelectedValue = Convert.ToInt32(vOrcamento.TipoId);
                // "Orcamento", "Pedido" and "_" all open the model drop-down handler. Any other
                // tipo skips it.
                switch (vOrcamento.Tipo)
                {
                    case "Orcamento":
                        CbModelo_DropDown(null, null);
                        break;
                    case "Pedido":
                        CbModelo_DropDown(null, null);
                        break;
                    case "_":
                        CbModelo_DropDown(null, null);
                        break;
                }
                // LerEstruturado runs for every F1 search.
                LerEstruturado();
            }
        }
        #endregion
        #endregion
        #region Setters
        /// <summary>
        /// Entering the key field reads permissions again and cancels any pending releases refresh.
        /// </summary>
        private void CmId_Enter(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ObterPermissao();
            DataModulo.vAtualizarLiberacoes = false;
            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Interprets the text typed in CmId. Lookups and permissions are refreshed, a command word
        /// runs its action, an "estação:número" key loads that quote, a short entry clears the
        /// screen, "F" or "F0" map to a fixed key, and finally any entry that is not exactly 2
        /// characters long is consulted.
        /// </summary>
        private void CmId_Leave(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            // Condition, client, corretor, model, operation and permissions are refreshed before
            // the text is interpreted.
            LerCondicao();
            LerCliente();
            LerCorretor();
            LerModelo();
            LerOperacao();
            ObterPermissao();
            // A typed command word such as "Gravar", "Autorizar" or "Imprimir" puts back the
            // previous text and runs that action.
            switch (DataModulo.conferirMensagens(CmId.Text))
            {
                // For "Usuario" the previous text from vDigitado is put back and nothing else
                // runs.
                case "Usuario":
                    CmId.Text = DataModulo.vDigitado;
                    break;
                case "Gravar":
                    CmId.Text = DataModulo.vDigitado;
                    CmGravar_Click(null, null);
                    break;
                case "Autorizar":
                    CmId.Text = DataModulo.vDigitado;
                    CmAutorizar_Click(null, null);
                    break;
                case "Imprimir":
                    CmId.Text = DataModulo.vDigitado;
                    CmImprimir_Click(null, null);
                    break;
            }

            // A key with a colon resets the quote id before consulting, so the lookup depends on
            // the typed key alone.
            if (CmId.Text.Contains(":")) // para abrir orçamento digitado sendo o NFX impresso já deixar aberto o orçamento/pedido: 123:123 
            {
                vOrcamento.Id = 0;

                // After loading, BtGravarMemoria takes the vGeral colour and the memory button
                // goes Gainsboro.
                CmConsultar_Click(null, null);
                BtGravarMemoria.BackColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }

            // An entry of at most one character while editing is active clears the screen,
            // disables editing, hides the memory tab and marks the shortcuts as not used.
            if (CmId.Text.Length <= 1 && CmEditarEstaAtivo == true)
            {
                LimparCampos();
                CmId.SelectAll();
                buscou = false;
                EditarHabilitado(false);
                TabAbaMemoria.Visible = false;
                DataModulo.GravarCX = false;
                TbGravarMemoria.BackColor = Color.Gainsboro;
                Atalhos(DataModulo.vAtalhosList, "Usado", false);
            }
            // "F" and "F0" open the fixed key "DDV" with station 488 and a zero id and number.
            if (CmId.Text == "f" || CmId.Text == "F" || CmId.Text == "f0" || CmId.Text == "F0")
            {
                // para abrir em tela sem muitos if

                CmId.Text = "DDV";
                vOrcamento.Id = 0;
                vOrcamento.DataBancoOrcamento = 0;
                vOrcamento.EstacaoWorkId = 488;
            }
            // Any entry of exactly 2 characters is not looked up.
            if (CmId.Text.Length >= 1 && CmId.Text.Length != 2)
                CmConsultar_Click(null, null);
        }
        /// <summary>
        /// Copies the description into vOrcamento and saves the quote. The memory button turns
        /// Gainsboro, which the entry paths do not treat as a pending full save.
        /// </summary>
        private void CmDescricao_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                // With no quote object, nothing is copied or saved, but grupo_Chave still runs.
                vOrcamento.Descricao = CmDescricao.Text;

                // Each field's Leave handler saves the whole quote at once, not only the field
                // that changed.
                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }
            grupo_Chave();
        }
        private void CmData_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                // ConverterData turns the typed date text into the value saved on the quote.
                vOrcamento.Data = DataModulo.ConverterData(CmData.Text);

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }
            grupo_Chave();
        }
        private void CmDataValidade_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                vOrcamento.DataValidade = DataModulo.ConverterData(CmDataValidade.Text);

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }
            grupo_Chave();
        }

        /// <summary>
        /// Stores the raw text of CmTipo as the quote's Tipo and saves. Unlike the other Leave
        /// handlers, this one leaves the memory button colour unchanged.
        /// </summary>
        private void CmTipo_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                vOrcamento.Tipo = CmTipo.Text;

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            }
            grupo_Chave();
        }

        /// <summary>
        /// Normalises the typed discount, logs it and saves the quote. vOrcamento must not be null
        /// here, because its Desconto is read on the first line.
        /// </summary>
        private void CmDesconto_Leave(object sender, EventArgs e)
        {
            // A changed discount turns the memory button Cyan, which marks the quote as needing a
            // full save.
            var antigo = vOrcamento.Desconto;
            // The old and new discounts are compared as numbers, so retyping the same value in
            // another format does not change BtGravarMemoria's colour.
            var novo = DataModulo.RetornarValorDoSOLVERIA(CmDesconto.Text);
            if (novo != antigo)
            {
                BtGravarMemoria.BackColor = Color.Cyan;
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }

            // The normalised value is stored, and the field is rewritten in SOLVERIATexto format.
            vOrcamento.Desconto = DataModulo.RetornarValorDoSOLVERIA(CmDesconto.Text);
            CmDesconto.Text = DataModulo.SOLVERIATexto(vOrcamento.Desconto);
            // The discount is also written to the field log under the current typed key.
            DataModulo.Gravar_Campos(CmId, DataModulo.vDigitado, DataModulo.SOLVERIATexto(vOrcamento.Desconto), Entidade.Orcamento, "Desconto");

            // The quote is saved even when the discount did not change.
            ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            TbGravarMemoria.BackColor = Color.Gainsboro;

        }

        /// <summary>
        /// Reads the client, then saves the chosen seller. When no seller is selected it returns
        /// before saving and before grupo_Chave.
        /// </summary>
        private void CmVendedor_Leave(object sender, EventArgs e)
        {
            LerCliente();

            if (CmVendedores.SelectedValue == null)
                return;

            // The seller id is the combo's SelectedValue converted to int.
            vOrcamento.VendedorId = Convert.ToInt32(CmVendedores.SelectedValue);

            ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            TbGravarMemoria.BackColor = Color.Gainsboro;

            grupo_Chave();
        }

        /// <summary>
        /// An empty filial selection gives FilialId 0, because Convert.ToInt32 turns a null object
        /// into 0.
        /// </summary>
        private void CmFilial_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                vOrcamento.FilialId = Convert.ToInt32(CmFilial.SelectedValue);

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                TbGravarMemoria.BackColor = Color.Gainsboro;

            }
            grupo_Chave();
        }

        /// <summary>
        /// Reads the condition, stores the selected id, applies that condition's percentage
        /// discount and saves. With no selection or no quote object, only grupo_Chave runs.
        /// </summary>
        private void CmCondicao_Leave(object sender, EventArgs e)
        {
            LerCondicao();
            if (CmCondicao.SelectedValue != null && vOrcamento != null)
            {
                vOrcamento.CondicaoId = Convert.ToInt32(CmCondicao.SelectedValue);

                // Changing the condition applies that condition's percentage discount before the
                // save.
                AplicarDescontoPorcentagem(vOrcamento.CondicaoId);

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }
            grupo_Chave();
        }

        /// <summary>
        /// When item editing is enabled and a code other than "." is typed, the quote's order lines
        /// for that code are looked up and the item editor is filled from the first line. On
        /// failure the editor is cleared and editing is disabled.
        /// </summary>
        private void CmCodigoItem_Leave(object sender, EventArgs e)
        {
            if (CmEditarItem.Enabled == true)
            {
                if (CmCodigoItem.Text.Length > 0)
                {
                    if (CmCodigoItem.Text != ".")
                    {
                        vTipoBusca = "CODIGO';  ID IN(SELECT PedidosItensId FROM OrcamentosItensPedidos Where OrcamentoId IN (SELECT Id From Orcamentos WHERE Codigo = '";
                        // Itens[0] is read afterwards, so a successful BuscarOrcamentoItens must
                        // leave at least one line in Itens.
                        BuscarOrcamentoItens();
                        if (blnRetorno == false)
                        {
                            LimparItens();
                            CmCodigoItem.Focus();
                            CmEditarItem.Enabled = false;
                            return;
                        }
                        else
                        {
                            CmNomeItem.Text = Itens[0].Nome;
                            // The unit name comes from ProdutosUnidade, which must be set when the
                            // lookup succeeds.
                            CmUnidade.Text = ProdutosUnidade.Nome;
                            CmQuantidadeItem.Text = DataModulo.SOLVERIATexto(Itens[0].Quantidade);
                            CmQuantidadeTerceiro.Text = DataModulo.SOLVERIATexto(Itens[0].QuantidadeTerceiro);
                            CmPrecoItem.Text = DataModulo.SOLVERIATexto(Itens[0].Preco);
                            CmCodigoItem.Focus();
                            // The grid is refreshed after the editor is filled.
                            AtualizarGridItens(DataModulo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps focus on the price field until a positive price is entered, and only while item
        /// editing is enabled.
        /// </summary>
        private void CmPrecoItem_Leave(object sender, EventArgs e)
        {
            if (CmEditarItem.Enabled == true)
            {
                // A price of zero or less sends focus back to the field. NaN resets the field to
                // "0.00".
                double PrecoItem = Convert.ToDouble(DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text));
                if (PrecoItem.ToString() != "NaN")
                {
                    if (PrecoItem <= 0) { CmPrecoItem.SelectAll(); CmPrecoItem.Focus(); }
                    else
                    {
                        // A positive price leaves the edit button enabled.
                        CmEditarItem.Enabled = true;
                    }
                }
                else { CmPrecoItem.Text = "0.00"; CmPrecoItem.SelectAll(); CmPrecoItem.Focus(); }
            }
        }

        /// <summary>
        /// Same rule as CmPrecoItem_Leave for the item quantity: a value of zero or less sends
        /// focus back.
        /// </summary>
        private void CmQuantidadeItem_Leave(object sender, EventArgs e)
        {
            if (CmEditarItem.Enabled == true)
            {
                double QtdeItem = Convert.ToDouble(DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeItem.Text));
                if (QtdeItem.ToString() != "NaN")
                {
                    if (QtdeItem <= 0) { CmQuantidadeItem.SelectAll(); CmQuantidadeItem.Focus(); }

                    else
                    {
                        CmEditarItem.Enabled = true;
                    }
                }
                else { CmQuantidadeItem.Text = "0.00"; CmQuantidadeItem.SelectAll(); CmQuantidadeItem.Focus(); }
            }
        }

        /// <summary>
        /// The discount text is selected on Enter and on click, so typing replaces it.
        /// </summary>
        private void CmDesconto_Enter(object sender, EventArgs e)
        {
            CmDesconto.SelectAll();
        }

        private void CmDesconto_KeyDown(object sender, KeyEventArgs e)
        {
            // Key value 13 is the Enter key, which runs LerDesconto.
            if (e.KeyValue == 13)
            {
                LerDesconto();
            }
        }

        /// <summary>
        /// Enter in the cost-centre combo runs LerCCusto.
        /// </summary>
        private void CbCCusto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                LerCCusto();
            }
        }

        private void CmDesconto_Click(object sender, EventArgs e)
        {
            CmDesconto.SelectAll();
        }

        /// <summary>
        /// Saves the quote only when the header quantity changed. vOrcamento must not be null.
        /// </summary>
        private void CmQuantidade_Leave(object sender, EventArgs e)
        {
            var antigo = vOrcamento.Quantidade;
            var novo = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);

            // The quote is only saved when the quantity actually changed.
            if (novo != antigo)
            {
                vOrcamento.Quantidade = novo;
                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            }
            else
                vOrcamento.Quantidade = novo;
            // The quantity is written back with decimal.ToString, which uses the current culture's
            // default format, not SOLVERIATexto.
            CmQuantidade.Text = vOrcamento.Quantidade.ToString();
        }
        #endregion
        #region Ero
        /// <summary>
        /// Turns the text typed in CmProduto into a quote line. User-scoped "$" codes and ";" codes
        /// are rewritten, any "prefix:" part is removed, and the product is looked up by exact
        /// code. A hit builds a line priced at unit price times quantity and adds it or merges its
        /// quantity according to settings 19 and 59. A miss may hand the text to the scale reader.
        /// The grid and totals are then refreshed, or a full save runs in automatic mode while the
        /// memory button is Cyan.
        /// </summary>
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            // Produto is cleared first, so a null after the lookup always means this code was not
            // found.
            Produto = null;
            // useProduto keeps the text as typed, so it can be restored after a failed lookup or
            // stored as CodigoOriginal.
            string useProduto = "";

            // Blank text clears the product and keeps focus on the field without any lookup.
            if (CmProduto.Text.Trim().Length == 0)
            {
                LimparProduto();
                CmProduto.Focus();
                return;
            }
            if (CmProduto.Text.Trim().Length != 0)
            {
                if (CmProduto.Text.Contains("$"))
                {
                    // fechar_conexoes runs before the "$" code is rebuilt.
                    fechar_conexoes();

                    // For a code containing "$", the text after the first "$" is the base code and
                    // any "%..." tail is kept as is. The code is rebuilt as the optional leading
                    // quote, then the code, then "$", then the user id, then the tail. For
                    // example, "AB$X%2" gives "B$<user>%2", because the leading prefix character
                    // is removed.
                    string[] split = CmProduto.Text.Split('$');
                    // split[1] exists because this block only runs when the text contains "$".
                    string ini = split[1];
                    int up = -1;
                    // up records a leading quote so it can be put back in front of the rebuilt
                    // code.
                    if (CmProduto.Text.Trim().StartsWith("'")) up = 1;
                    // Splitting on '%' keeps the tail: "AB$X%2" gives the parts "AB$X" and "2", so
                    // fim becomes "%2". With no '%', fim is empty.
                    split = CmProduto.Text.Split('%');
                    string fim = split.Length == 1 ? "" : "%" + split[1];
                    string novo = CmProduto.Text.StartsWith("'") ||
                                                        CmProduto.Text.StartsWith("*") ||
                                                        CmProduto.Text.StartsWith("#") ||
                                                        CmProduto.Text.StartsWith("&") ||
                                                        CmProduto.Text.StartsWith("?") ||
                                                        CmProduto.Text.StartsWith("+") ||
                                                        CmProduto.Text.StartsWith("-") ||
                                                        CmProduto.Text.StartsWith("!") ||
                                                        CmProduto.Text.StartsWith("%") ||
                                                        CmProduto.Text.StartsWith("=") ||
                                                        CmProduto.Text.StartsWith("/") ||
                                                        CmProduto.Text.StartsWith("]") ||
                                                        CmProduto.Text.StartsWith("\\") ||
                                                        CmProduto.Text.StartsWith("|") ||
                                                        CmProduto.Text.StartsWith("(") ||
                                                        CmProduto.Text.StartsWith(")") ||
                                                        CmProduto.Text.StartsWith("[") ||
                                                        CmProduto.Text.StartsWith("^") ||
                                                        CmProduto.Text.StartsWith("<") ||
                                                        CmProduto.Text.StartsWith(">") ||
                                                        CmProduto.Text.StartsWith("$")
                                                        ? CmProduto.Text : ini;

                    // If the first character is one of the listed prefix symbols, it is removed by
                    // taking Length - 1 characters from index 1. Otherwise, Substring(1, Length)
                    // runs past the end of the string and throws.
                    novo = novo.Substring(1, novo.StartsWith("'") ||
                                                        novo.StartsWith("*") ||
                                                        novo.StartsWith("#") ||
                                                        novo.StartsWith("&") ||
                                                        novo.StartsWith("?") ||
                                                        novo.StartsWith("+") ||
                                                        novo.StartsWith("-") ||
                                                        novo.StartsWith("!") ||
                                                        novo.StartsWith("%") ||
                                                        novo.StartsWith("=") ||
                                                        novo.StartsWith("/") ||
                                                        novo.StartsWith("]") ||
                                                        novo.StartsWith("\\") ||
                                                        novo.StartsWith("|") ||
                                                        novo.StartsWith("(") ||
                                                        novo.StartsWith(")") ||
                                                        novo.StartsWith("[") ||
                                                        novo.StartsWith("^") ||
                                                        novo.StartsWith("<") ||
                                                        novo.StartsWith(">") ||
                                                        novo.StartsWith("$") ? novo.Length - 1 : novo.Length);
                    // The rebuilt code is the optional quote, then the code, then "$" with the
                    // user id, then the tail. The lookups below use this text.
                    CmProduto.Text = (up > 0 ? "'" : "") + novo + "$" + DataModulo.vUsuario.Id.ToString() + fim;
                }
                // A code starting with ";" is stored whole in vUserProduto and replaced with the
                // marker ";USER" for the lookup that follows.
                if (CmProduto.Text.StartsWith(";"))
                {
                    // The whole ";" text is kept in vUserProduto. The lookup that follows receives
                    // only ";USER".
                    DataModulo.vUserProduto = CmProduto.Text;
                    CmProduto.Text = ";USER";
                }
                else if (CmProduto.Text.Contains(":'"))
                {
                    // The text after the first ":" is used as the product code, and the original
                    // text is kept in useProduto so it can be restored when the lookup fails.
                    int first = CmProduto.Text.IndexOf(":") + 1;
                    int last = CmProduto.Text.Length;
                    // For "'A:'B12", the colon is at index 2, so first is 3 and replace is "'B12".
                    string replace = CmProduto.Text.Substring(first, last - first);
                    useProduto = CmProduto.Text;
                    CmProduto.Text = replace;

                    // When the code contains "$" and BuscarEvento returns "Sim" for the
                    // PrecisaDataLote query on this lot, the field is replaced by a fixed text
                    // plus MontarIntTexto of Getfilial. Quotes in the lot text are doubled for the
                    // SQL literal.
                    if (CmProduto.Text.Contains("$") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "'01:80:91:" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                    if (CmProduto.Text.Contains("$")) CmProduto.Text = replace;
                    // The product is then searched by exact code in ProdutosIns.
                    vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                    CmBuscarProduto_Click(null, null);
                    // When nothing is found, the product is cleared and the typed text is put back
                    // for correction.
                    if (Produto == null)
                    {
                        LimparProduto();
                        CmProduto.Focus();
                        CmProduto.Text = useProduto;
                    }
                    else
                    {
                        // The found row is rewritten so that Codigo holds the code that was
                        // searched and CodigoOriginal holds what was typed, so the line records
                        // both.
                        Produto.Tables[0].Rows[0].SetField<string?>("Codigo", CmProduto.Text);
                        Produto.Tables[0].Rows[0].SetField<string?>("CodigoOriginal", useProduto);

                        // The item editor is cleared before the line is built.
                        CmNomeItem.Text = "";
                        CmCodigoItem.Text = "";

                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
                        // On this path the unit is ProdutosUnidadesPadrao converted to int. The
                        // other entry paths take the first id in ProdutosUnidades.
                        vOrcamentoItem.ProdutoUnidadeId = Convert.ToInt32(Produto.Tables[0].Rows[0].Field<string>("ProdutosUnidadesPadrao"));
                        // Quantity comes from the header quantity field, and the price is the unit
                        // sale price multiplied by it.
                        vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        vOrcamentoItem.Preco = Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda") * DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        vOrcamentoItem.ParametroGrade = 0;
                        vOrcamentoItem.QuantidadeTerceiro = 0;
                        vOrcamentoItem.OrcamentoItemId = 0;



                        // A quote that already has an Id gets the line sent to
                        // ServicoOrcamentoItem at once. A new quote only keeps it in memory until
                        // it is saved.
                        if (vOrcamento.Id != 0)
                        {
                            // A saved quote also sends the line to ServicoOrcamentoItem.Atualizar
                            // with the quote's station.
                            ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                            // Itens.Count is read first, so Itens must already be a list. An empty
                            // list is replaced by a new one before the add.
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                        else
                        {
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                        // After the add, the product is cleared and the grid refreshed. The grid
                        // is not repositioned on this path.
                        LimparProduto();
                        AtualizarGridItens(DataModulo);
                        // In automatic mode, a Cyan memory button, which BtGravarMemoria and
                        // CmIncluir set for a quote not yet fully saved, triggers a full save. In
                        // every other case only the totals are refreshed.
                        if (this.DataModulo.vModoOrcamentoAutomatico)
                        {
                            if (TbGravarMemoria.BackColor == Color.Cyan)
                                CmGravar_Click(null, null);
                            else
                                CalcularESalvarValor();
                        }
                        else CalcularESalvarValor();
                    }
                }
                else
                {
                    // Text without ":'" takes this branch. When there is no colon at all, IndexOf
                    // gives -1 and the whole text is used.
                    int first = CmProduto.Text.IndexOf(":") + 1;
                    int last = CmProduto.Text.Length;
                    string replace = "";

                    try
                    {
                        // With no ":", IndexOf returns -1 and first becomes 0, so the whole text
                        // is used. The catch only covers Substring exceptions.
                        replace = CmProduto.Text.Substring(first, last - first);
                    }
                    catch
                    {
                        replace = "NÃO HA NADA";
                    }

                    // The typed text is kept in useProduto and the part after the colon goes into
                    // the field for the lookup.
                    useProduto = CmProduto.Text;
                    CmProduto.Text = replace;

                    // Same lot rule as in the ":'" branch.
                    if (CmProduto.Text.Contains("$") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "'01:80:91:" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                    if (CmProduto.Text.Contains("$")) CmProduto.Text = replace;

                    // Exact-code search in ProdutosIns, with Produto null afterwards meaning no
                    // match.
                    vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                    CmBuscarProduto_Click(null, null);
                    if (Produto == null)
                    {
                        // On a miss, the typed text comes back first and may then be replaced by
                        // the lot rule or cleared.
                        LimparProduto();
                        CmProduto.Text = useProduto;
                        if (CmProduto.Text.StartsWith("'") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                        // After a failed lookup, a quoted code is cleared so the field does not
                        // keep a search pattern.
                        if (CmProduto.Text.StartsWith("'")) CmProduto.Text = "";
                        CmProduto.SelectAll();
                        // LerProduto runs with the restored or cleared text.
                        LerProduto();

                        // para imput de codigo da balança
                        if (DataModulo.vImputBalanca)
                        {
                            // The scale label count is updated from the scale reading through
                            // ServicoOperacao.ValorPorTag before the text is treated as a scale
                            // code.
                            DataModulo.vQtdeEtiquetaBalanca = DataModulo.ServicoOperacao.ValorPorTag(Balanca(), 60, 5, true, DataModulo.vQtdeEtiquetaBalanca);

                            // pesquisar_produto_balanca receives the current field text, and the
                            // product field is cleared and focused afterwards.
                            pesquisar_produto_balanca(CmProduto.Text);
                            LimparProduto();
                            CmProduto.Focus();

                            // Unless setting 348 is "Sim", every serial entry is marked to close
                            // with F4, which ends the scale running total.
                            if (ConfiguracaoVarejo(DataModulo, 348) != "Sim") // não fecha somatoria balança
                            {
                                foreach (var item in ModSerial)
                                    item.Sair = "F4";
                            }
                        }
                        else
                        {
                            LimparProduto();
                            CmProduto.Focus();
                        }
                    }
                    else
                    {
                        CmNomeItem.Text = "";
                        CmCodigoItem.Text = "";
                        // fm_QtdeBalanca runs before the found row is rewritten with the searched
                        // code and the typed text.
                        fm_QtdeBalanca(DataModulo);
                        Produto.Tables[0].Rows[0].SetField<string?>("Codigo", CmProduto.Text);
                        Produto.Tables[0].Rows[0].SetField<string?>("CodigoOriginal", useProduto);

                        // The new line is built from the found row, with grade, third-party
                        // quantity and parent link at 0.
                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
                        // The unit is the first id in the ProdutosUnidades list. An empty list
                        // makes [0] throw.
                        vOrcamentoItem.ProdutoUnidadeId = DataModulo.MontarListaInt(Produto.Tables[0].Rows[0].Field<string>("ProdutosUnidades"))[0];
                        vOrcamentoItem.Preco = Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda") * DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        vOrcamentoItem.ParametroGrade = 0;
                        vOrcamentoItem.QuantidadeTerceiro = 0;
                        vOrcamentoItem.OrcamentoItemId = 0;

                        // Setting 19 picks where new lines appear in the grid, and setting 59
                        // picks whether a repeated product merges with all matching lines ("Sim"),
                        // only the last one ("Nao"), or neither.
                        if (ConfiguracaoVarejo(DataModulo, 19) == "Sim") // itens em loop Sim itens em baixo Nao
                        {
                            if (ConfiguracaoVarejo(DataModulo, 59) == "Sim") // verifica todos os itens e soma
                            {
                                // Produto is cleared before merging. Later code that reads Produto
                                // on this path would otherwise see a product that was already
                                // consumed into a line.
                                Produto = null; // no fast tag estava duplicando a informação, apago o Produto, pois depois das informações usadas vai precisar preenche-lo novamente.

                                // When CheckProdutoIguais finds no matching line, the new line is
                                // added as a top-level line with PaiId 0 and Item 0.
                                if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                                {
                                    vOrcamentoItem.PaiId = 0;
                                    vOrcamentoItem.Item = 0;
                                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                                    // A saved quote also sends the new line to
                                    // ServicoOrcamentoItem. A new quote keeps it in memory only.
                                    if (vOrcamento.Id != 0)
                                    {
                                        ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                    else
                                    {
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                }
                                else
                                {

                                    // With setting 59 on "Sim", every line matching product,
                                    // parent, currency, grade, third-party quantity and quote has
                                    // the new quantity added. If several lines match, each one
                                    // grows.
                                    foreach (var item in Itens.Where(x => x.ProdutoId == vOrcamentoItem.ProdutoId && x.PaiId == vOrcamentoItem.PaiId && x.Moeda == vOrcamentoItem.Moeda && x.ParametroGrade == vOrcamentoItem.ParametroGrade && x.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro && x.OrcamentoId == vOrcamentoItem.OrcamentoId)) item.Quantidade = item.Quantidade + vOrcamentoItem.Quantidade;
                                }
                            }
                            else if (ConfiguracaoVarejo(DataModulo, 59) == "Nao") // verifica só o ultimo item e soma
                            {
                                Produto = null; // no fast tag estava duplicando a informação, apago o Produto, pois depois das informações usadas vai precisar preenche-lo novamente.

                                if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                                {
                                    vOrcamentoItem.PaiId = 0;
                                    vOrcamentoItem.Item = 0;
                                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                                    if (vOrcamento.Id != 0)
                                    {
                                        ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                    else
                                    {
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                }
                                else
                                {
                                    // This finds the matching line with the highest position in
                                    // the list, not the highest Id, and adds the new quantity to
                                    // it. Only that one line grows, even when earlier lines hold
                                    // the same product.
                                    var ult_item = Itens
                                        .Select((item, index) => new { item, index }) // Associa cada item à sua posição
                                        .Where(x => x.item.ProdutoId == vOrcamentoItem.ProdutoId &&
                                                    x.item.ParametroGrade == vOrcamentoItem.ParametroGrade &&
                                                    x.item.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro &&
                                                    x.item.Moeda == vOrcamentoItem.Moeda &&
                                                    x.item.OrcamentoId == vOrcamentoItem.OrcamentoId)
                                        .OrderByDescending(x => x.index) // Ordena pela posição, não pelo ID
                                        .Select(x => x.item) // Retorna o item
                                        .FirstOrDefault();

                                    // The last matching line grows by the new quantity, and no new
                                    // line is added.
                                    if (ult_item != null)
                                        ult_item.Quantidade += vOrcamentoItem.Quantidade;

                                }
                            }
                        }
                        else // segue o padrao pedido pela mudança Nao itens em baixo 
                        {
                            if (ConfiguracaoVarejo(DataModulo, 59) == "Sim") // verifica todos os itens e soma
                            {
                                Produto = null; // no fast tag estava duplicando a informação, apago o Produto, pois depois das informações usadas vai precisar preenche-lo novamente.

                                // Setting 19 not "Sim" with setting 59 "Sim" uses the same merge
                                // into every matching line as the other branch.
                                if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                                {
                                    vOrcamentoItem.PaiId = 0;
                                    vOrcamentoItem.Item = 0;
                                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                                    if (vOrcamento.Id != 0)
                                    {
                                        ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                    else
                                    {
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                }
                                else
                                {

                                    foreach (var item in Itens.Where(x => x.ProdutoId == vOrcamentoItem.ProdutoId && x.PaiId == vOrcamentoItem.PaiId && x.Moeda == vOrcamentoItem.Moeda && x.ParametroGrade == vOrcamentoItem.ParametroGrade && x.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro && x.OrcamentoId == vOrcamentoItem.OrcamentoId)) item.Quantidade = item.Quantidade + vOrcamentoItem.Quantidade;
                                }
                            }
                            else if (ConfiguracaoVarejo(DataModulo, 59) == "Nao") // verifica só o ultimo item e soma
                            {
                                Produto = null; // no fast tag estava duplicando a informação, apago o Produto, pois depois das informações usadas vai precisar preenche-lo novamente.

                                // This branch checks only the last product through
                                // CheckUltimoProduto, unlike the other branches, which use
                                // CheckProdutoIguais over the whole list.
                                if (DataModulo.CheckUltimoProduto(Itens, vOrcamentoItem) == false)
                                {
                                    vOrcamentoItem.PaiId = 0;
                                    vOrcamentoItem.Item = 0;
                                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                                    if (vOrcamento.Id != 0)
                                    {
                                        ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                    else
                                    {
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                }
                                else
                                {
                                    // Same last-matching-line merge as above, reached after
                                    // CheckUltimoProduto finds a match.
                                    var ult_item = Itens
                                        .Select((item, index) => new { item, index }) // Associa cada item à sua posição
                                        .Where(x => x.item.ProdutoId == vOrcamentoItem.ProdutoId &&
                                                    x.item.ParametroGrade == vOrcamentoItem.ParametroGrade &&
                                                    x.item.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro &&
                                                    x.item.Moeda == vOrcamentoItem.Moeda &&
                                                    x.item.OrcamentoId == vOrcamentoItem.OrcamentoId)
                                        .OrderByDescending(x => x.index) // Ordena pela posição, não pelo ID
                                        .Select(x => x.item) // Retorna o item
                                        .FirstOrDefault();

                                    if (ult_item != null)
                                        ult_item.Quantidade += vOrcamentoItem.Quantidade;

                                }
                            }
                            else
                            {

                                // When setting 59 is neither "Sim" nor "Nao", new lines are kept
                                // sorted by ProdutoId.
                                if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                                {
                                    vOrcamentoItem.PaiId = 0;
                                    vOrcamentoItem.Item = 0;
                                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                                    if (vOrcamento.Id != 0)
                                    {
                                        ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                            // Sorting moves lines, so the first line's USimage is
                                            // saved beforehand and written back to whatever line
                                            // ends up first.
                                            var image = Itens.FirstOrDefault().USimage;
                                            // Lines are sorted by ProdutoId in ascending order.
                                            // List.Sort is not stable, so lines with the same
                                            // ProdutoId may change order.
                                            Itens.Sort((x, y) => x.ProdutoId.CompareTo(y.ProdutoId));
                                            Itens.FirstOrDefault().USimage = image;
                                        }
                                        else
                                        {
                                            // When the list was empty there is nothing to sort,
                                            // and the new list holds only this line.
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                    else
                                    {
                                        if (Itens.Count > 0)
                                        {
                                            Itens.Add(vOrcamentoItem);
                                            var image = Itens.FirstOrDefault().USimage;
                                            Itens.Sort((x, y) => x.ProdutoId.CompareTo(y.ProdutoId));
                                            Itens.FirstOrDefault().USimage = image;
                                        }
                                        else
                                        {
                                            Itens = new List<EntOrcamentoItens>();
                                            Itens.Add(vOrcamentoItem);
                                        }
                                    }
                                }
                                else
                                {
                                    var ult_item = Itens
                                       .Select((item, index) => new { item, index }) // Associa cada item à sua posição
                                       .Where(x => x.item.ProdutoId == vOrcamentoItem.ProdutoId &&
                                                   x.item.ParametroGrade == vOrcamentoItem.ParametroGrade &&
                                                   x.item.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro &&
                                                   x.item.Moeda == vOrcamentoItem.Moeda &&
                                                   x.item.OrcamentoId == vOrcamentoItem.OrcamentoId)
                                       .OrderByDescending(x => x.index) // Ordena pela posição, não pelo ID
                                       .Select(x => x.item) // Retorna o item
                                       .FirstOrDefault();

                                    if (ult_item != null)
                                        ult_item.Quantidade += vOrcamentoItem.Quantidade;


                                }
                            }
                        }

                        // Produto is cleared after every branch, so nothing later in this handler
                        // reuses the product.
                        Produto = null;

                        // The grid is refreshed, then either the full save or the totals refresh
                        // runs, as on the ":'" path.
                        LimparProduto();
                        AtualizarGridItens(DataModulo);
                        if (this.DataModulo.vModoOrcamentoAutomatico)
                        {
                            if (TbGravarMemoria.BackColor == Color.Cyan)
                                CmGravar_Click(null, null);
                            else
                                CalcularESalvarValor();
                        }
                        else CalcularESalvarValor();
                        // In edit mode with setting 19 "Sim", the new line is inserted near the
                        // current grid selection instead of the grid being reloaded.
                        if (ConfiguracaoVarejo(DataModulo, 19) == "Sim") // itens em loop Sim itens em baixo Nao
                        {
                            // serve para caixa rapido Sim Itens em baixo

                            List<object> itemsAdicionados = new List<object>();
                            // In edit mode, rows with Id == -1 are the lines not yet stored. The
                            // first of them is inserted straight into the grid's source collection
                            // instead of reloading the whole grid.
                            if (Alterar == true)
                            {
                                // Only lines with Id -1 are converted, and itemsAdicionados[0] is
                                // the one inserted. An empty result makes [0] throw.
                                itemsAdicionados.AddRange((from item in Itens
                                                           where (item.Id == -1)
                                                           select new ModOrcamentosItens
                                                           {
                                                               Id = item.Id,
                                                               Orcamento = item.OrcamentoId,
                                                               Item = item.Item,
                                                               ProdutoId = item.ProdutoId,
                                                               Codigo = item.Codigo,
                                                               Nome = item.Nome,
                                                               ProdutoUnidadeId = item.ProdutoUnidadeId,
                                                               Quantidade = item.Quantidade,
                                                               Preco = item.Preco,
                                                               EstacaoWorkIdPedido = item.EstacaoWorkIdPedido,
                                                               PedidoBanco = item.PedidoBanco,
                                                               PedidoItemId = item.PedidoItemId,
                                                               PedidoId = item.PedidoId,
                                                               Estrutura = item.Estrutura,
                                                               PaiId = item.PaiId,
                                                               TabelaPrecoId = item.TabelaPrecoId,
                                                               Concatenar = item.Concatenar,
                                                               Parcial = item.Parcial,
                                                               ParametroGrade = item.ParametroGrade,
                                                               QuantidadeTerceiro = item.QuantidadeTerceiro,
                                                               OrcamentoItemId = item.OrcamentoItemId,
                                                               UIcodigoBarras = item.USeanCode

                                                           }).Cast<object>());


                                // The view's source collection is cast to IList so a row can be
                                // inserted at a chosen index.
                                var uLista = GridItens.View.SourceCollection;


                                // The insert offset differs by machine type. On one it goes two
                                // rows past the selection; on the other the last row is selected,
                                // the insert goes four past it, and the selection is stepped back
                                // one.
                                if (TpUtilitario.Maquina())
                                    ((IList)uLista).Insert(GridItens.SelectedIndex + 2, itemsAdicionados[0]);
                                else
                                {
                                    GridItens.SelectedIndex = GridItens.View.Records.Count - 1;
                                    ((IList)uLista).Insert(GridItens.SelectedIndex + 4, itemsAdicionados[0]);
                                    GridItens.SelectedIndex = GridItens.SelectedIndex - 1;
                                }

                                // The inserted row becomes the selected item.
                                GridItens.SelectedItem = itemsAdicionados[0];
                            }
                        }
                        else if (ConfiguracaoVarejo(DataModulo, 19) == "Nao") // padrao pedido em baixo
                        {
                            // serve para caixa rapido Nao Itens no fim 

                            List<object> itemsAdicionados = new List<object>();
                            // With setting 19 "Nao", the first unsaved line is inserted at the end
                            // and selected.
                            if (Alterar == true)
                            {
                                itemsAdicionados.AddRange((from item in Itens
                                                           where (item.Id == -1)
                                                           select new ModOrcamentosItens
                                                           {
                                                               Id = item.Id,
                                                               Orcamento = item.OrcamentoId,
                                                               Item = item.Item,
                                                               ProdutoId = item.ProdutoId,
                                                               Codigo = item.Codigo,
                                                               Nome = item.Nome,
                                                               ProdutoUnidadeId = item.ProdutoUnidadeId,
                                                               Quantidade = item.Quantidade,
                                                               Preco = item.Preco,
                                                               EstacaoWorkIdPedido = item.EstacaoWorkIdPedido,
                                                               PedidoBanco = item.PedidoBanco,
                                                               PedidoItemId = item.PedidoItemId,
                                                               PedidoId = item.PedidoId,
                                                               Estrutura = item.Estrutura,
                                                               PaiId = item.PaiId,
                                                               TabelaPrecoId = item.TabelaPrecoId,
                                                               Concatenar = item.Concatenar,
                                                               Parcial = item.Parcial,
                                                               ParametroGrade = item.ParametroGrade,
                                                               QuantidadeTerceiro = item.QuantidadeTerceiro,
                                                               OrcamentoItemId = item.OrcamentoItemId,
                                                               UIcodigoBarras = item.USeanCode

                                                           }).Cast<object>());


                                var uLista = GridItens.View.SourceCollection;

                                ((IList)uLista).Insert(GridItens.View.Records.Count + 1, itemsAdicionados[0]);

                                GridItens.SelectedItem = itemsAdicionados[0];
                                // The selection index is then moved to the last record.
                                GridItens.SelectedIndex = GridItens.View.Records.Count - 1;// pega o index em que foi incluso o item


                            }
                        }
                        else // padrao novo Semi guilhotina joalheria em cima
                        {
                            // For any other value of setting 19, the last record is selected,
                            // either added to the selection or through the selection-changed
                            // handler, depending on the machine.
                            if (TpUtilitario.Maquina())
                                GridItens.SelectedItems.Add(GridItens.View.Records[GridItens.View.Records.Count - 1].Data);
                            else
                            {
                                // On other machines the last record is selected by index, and the
                                // selection handler is called directly with null arguments.
                                GridItens.SelectedIndex = GridItens.View.Records.Count - 1;
                                Grid_SelectionChanged(null, null);
                            }
                        }

                    }

                    // Setting 45 locks the product field after an entry and moves focus to
                    // quantity.
                    if (ConfiguracaoVarejo(DataModulo, 45) == "Sim")
                    {
                        CmProduto.Enabled = false;
                        CmQuantidade.Focus();
                    }
                }
            }
            // grupo_Chave runs on every path that gets past the blank and login checks.
            grupo_Chave();
        }
        #endregion

        #region TorcedAngle
        /// <summary>
        /// Closes the screen after CerrarTela. Label and value-box colours are first reset
        /// according to setting 53, as on load, but without the dark-theme branch.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e)
        {
            // CerrarTela runs before the colours are reset and the form closes.
            CerrarTela();

            if (ConfiguracaoVarejo(DataModulo, 53) == "Sim")
            {
                label2.ForeColor = System.Drawing.Color.OliveDrab;
                label5.ForeColor = System.Drawing.Color.OliveDrab;
                label45.ForeColor = System.Drawing.Color.OliveDrab;
                label29.ForeColor = System.Drawing.Color.OliveDrab;
                label30.ForeColor = System.Drawing.Color.OliveDrab;
                label19.ForeColor = System.Drawing.Color.OliveDrab;
                label28.ForeColor = System.Drawing.Color.OliveDrab;
                LbCorretorInicial.ForeColor = System.Drawing.Color.OliveDrab;
                LbClienteInicial.ForeColor = System.Drawing.Color.OliveDrab;
                label31.ForeColor = System.Drawing.Color.OliveDrab;
                label32.ForeColor = System.Drawing.Color.OliveDrab;
                label33.ForeColor = System.Drawing.Color.OliveDrab;
                label37.ForeColor = System.Drawing.Color.OliveDrab;

                TbOS.ForeColor = System.Drawing.Color.IndianRed;
                TbPedido.ForeColor = System.Drawing.Color.IndianRed;
                TbVrServico.ForeColor = System.Drawing.Color.IndianRed;
                TbVrPecas.ForeColor = System.Drawing.Color.IndianRed;
                TbVrTotal.ForeColor = System.Drawing.Color.IndianRed;
                TbValorFinal.ForeColor = System.Drawing.Color.IndianRed;
            }
            else if (ConfiguracaoVarejo(DataModulo, 53) == "Nao")
            {
                label2.ForeColor = System.Drawing.Color.Gray;
                label5.ForeColor = System.Drawing.Color.Gray;
                label45.ForeColor = System.Drawing.Color.Gray;
                label29.ForeColor = System.Drawing.Color.Gray;
                label30.ForeColor = System.Drawing.Color.Gray;
                label19.ForeColor = System.Drawing.Color.Gray;
                label28.ForeColor = System.Drawing.Color.Gray;
                LbCorretorInicial.ForeColor = System.Drawing.Color.Gray;
                LbClienteInicial.ForeColor = System.Drawing.Color.Gray;
                label31.ForeColor = System.Drawing.Color.Gray;
                label32.ForeColor = System.Drawing.Color.Gray;
                label33.ForeColor = System.Drawing.Color.Gray;
                label37.ForeColor = System.Drawing.Color.Gray;

                TbOS.ForeColor = System.Drawing.Color.IndianRed;
                TbPedido.ForeColor = System.Drawing.Color.IndianRed;
                TbVrServico.ForeColor = System.Drawing.Color.IndianRed;
                TbVrPecas.ForeColor = System.Drawing.Color.IndianRed;
                TbVrTotal.ForeColor = System.Drawing.Color.IndianRed;
                TbValorFinal.ForeColor = System.Drawing.Color.IndianRed;
            }
            else
            {
                label2.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label5.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label45.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label29.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label30.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label19.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label28.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                LbCorretorInicial.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                LbClienteInicial.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label31.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label32.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label33.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                label37.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);

                TbOS.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbPedido.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrServico.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrPecas.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbVrTotal.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbValorFinal.ForeColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
            }
            // Close raises the form's closing events after the colours have been set.
            this.Close();
        }
        #endregion
        #region itens
        #region grid
        /// <summary>
        /// Deletion never removes a line from Itens. The selected line gets Quantidade -1 and the
        /// grid is refreshed. Without delete permission or a selected row, nothing happens.
        /// </summary>
        private void CmExcluirItem_Click(object sender, EventArgs e)
        {
            if (CmExcluirEstaAtivo == false)
                return;
            if (GridItens.SelectedItem == null)
                return;

            // The selected row can be an entity line, matched by BalIndex, or a grid copy, matched
            // by its Item number.
            if (GridItens.SelectedItem.GetType() == typeof(EntOrcamentoItens))
            {
                // A line of type EntOrcamentoItens is matched by BalIndex. Deleting sets its
                // quantity to -1 so the grid refresh hides it.
                if (Itens.FirstOrDefault(x => x.BalIndex == ((EntOrcamentoItens)GridItens.SelectedItem).BalIndex) != null)
                    Itens.FirstOrDefault(x => x.BalIndex == ((EntOrcamentoItens)GridItens.SelectedItem).BalIndex).Quantidade = -1;

                AtualizarGridItens(DataModulo);
            }
            else
            {
                // Ind stays -1 when no line has the selected Item number, which ends in the "Item
                // não apagado" alert.
                int Ind = -1;

                // The value found is the Item number, which is then used as a list index. This
                // works only when Item numbers match list positions.
                foreach (EntOrcamentoItens est in Itens)
                    if (((ModOrcamentosItens)GridItens.SelectedItem).Item == est.Item)
                        Ind = est.Item;


                if (Ind != -1)
                {
                    // The line found by Ind is marked deleted and the grid is refreshed before any
                    // children are handled.
                    Itens[Ind].Quantidade = - 1;
                    AtualizarGridItens(DataModulo);

                    // Deleting a parent line also marks every child with PaiId equal to it as
                    // deleted.
                    if (Itens[Ind].Estrutura == "Pai")
                    {
                        // A parent line is also flagged with Concatenar "Sim" before its children
                        // are marked.
                        Itens[Ind].Concatenar = "Sim";
                        foreach (EntOrcamentoItens item in Itens)
                            if (item.PaiId == Ind)
                                item.Quantidade = -1;

                        AtualizarGridItens(DataModulo);
                    }
                }
                else
                    Alert.Show("Item não apagado");
            }

            // The grid selection is cleared after every deletion attempt.
            GridItens.SelectedItem = null;
            GridItens.ClearSelection();
        }
        /// <summary>
        /// Adds a line from the item editor. The product typed in CmCodigoItem is looked up, the
        /// plugin's swap entries for the current client are checked, quantity and price are
        /// enforced by setting 96, and with setting 78 the product's account is attached as a
        /// financial event. The line is then added and the totals refreshed. "S9" instead sets
        /// every line to quantity 0.
        /// </summary>
        private void CmEditarItem_Click(object sender, EventArgs e)
        {
            if (CmEditarEstaAtivo == false)
                return;

            // "S9" sets every line's quantity to 0 instead of adding one.
            if (CmCodigoItem.Text == "S9")
            {
                // Under "S9", every line, including lines marked -1, is set to quantity 0, and
                // editing is disabled.
                foreach (EntOrcamentoItens item in Itens)
                    item.Quantidade = 0;

                AtualizarGridItens(DataModulo);
                CmEditarItem.Enabled = false;
            }
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";

                // The item code is copied into CmProduto because the product lookup reads that
                // field.
                CmProduto.Text = CmCodigoItem.Text;

                CmBuscarProduto_Click(null, null);

                // An unknown code returns focus to the item code field without adding anything.
                if (Produto == null)
                {
                    CmCodigoItem.Focus();
                    return;
                }
                else
                {
                    CmNomeItem.Text = Produto.Tables[0].Rows[0].Field<string>("Nome");


                    // Both container balances start at 0 and change only on machines where
                    // TpUtilitario.Maquina is true.
                    double vQtdeSaldoConetner = 0;
                    double vQtdeSaldoContenedor = 0;

                    // The plugin returns the swap entries that the loop below checks.
                    StaticDflsPlugin.CSharpServicoCyrelorORMDflsPluginRetorno plugin = StaticDflsPlugin.CSharpServicoCyrelorORMDflsPlugin.plug();
                    if (TpUtilitario.Maquina())
                    {
                        // The working directory is set to the executable's folder before the swap
                        // plugin is loaded.
                        DataModulo.vDiretorioDeTrabalho = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                        StaticDflsPluginTroca.CSharpServicoCyrelorORMDflsPluginRetorno pluginTroca = StaticDflsPluginTroca.CSharpServicoCyrelorORMDflsPlugin.plug();
                        vQtdeSaldoContenedor = pluginTroca.vQtdeSaldoContainer;
                        vQtdeSaldoConetner = pluginTroca.VQtdeSaldoConteiner;
                    }

                    // Only entries whose Id equals the current client's Id, vCmCliente.Id, are
                    // checked.
                    foreach (var item in plugin.Retorno)
                    {
                        if (item.Id == vCmCliente.Id)
                        {
                            // vLimitePadrao -1 is the lower bound used with the container balances
                            // in the test below.
                            double vLimitePadrao = -1;

                            // When the container balances allow it, or the product and multiplier
                            // match, the swap entry fills in the item. A swap on the same day as
                            // the order only triggers a warning.
                            if ((vQtdeSaldoContenedor < vQtdeSaldoConetner && vQtdeSaldoContenedor >= vLimitePadrao) || item.NomeProduto == CmCodigoItem.Text && item.Multiplica != "0")
                            {
                                // Substring(0, 8) needs both DataPedido and DataHora to be at
                                // least 8 characters long, otherwise it throws.
                                if (item.DataPedido.Substring(0, 8) == item.DataHora.Substring(0, 8))
                                {
                                    Alert.Show("Pedido de troca na data do pedido.\r\nAs informações repassadas abaixo referente a troca de baloes não seram validas.");
                                }
                                else if (item.NomeProduto == CmCodigoItem.Text)
                                {
                                    // A swap for this product fills the editor with the product's
                                    // unit, the swap multiplier as quantity, zero third-party
                                    // quantity and the sale price.
                                    CmUnidade.Text = Produto.Tables[0].Rows[0].Field<string>("Unidade_Unidade");
                                    CmQuantidadeItem.Text = item.Multiplica;
                                    CmQuantidadeTerceiro.Text = "0,00";
                                    CmPrecoItem.Text = DataModulo.SOLVERIATexto(Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda"));
                                    CmCodigoItem.Focus();
                                }
                                else
                                {
                                    // Any other matching swap shows the pending order and note
                                    // numbers and the product to return.
                                    Alert.Show("Pedido de troca. Refia " + item.NumeroPedido + " Notas " + item.NumeroNota + " pendente. Devolver " + item.NomeProduto);
                                }
                            }
                            else break;
                        }
                    }




                    // The codes "DC", "DC01" and "DC1" skip the quantity requirement.
                    if (CmCodigoItem.Text != "DC" && CmCodigoItem.Text != "DC01" && CmCodigoItem.Text != "DC1")
                    {
                        // Quantity is required only when there are lines with grade 0 and the code
                        // starts with 0 or 1, or is "Teste", and setting 96 asks for it.
                        if (TheCompetition() && (CmCodigoItem.Text[0] == '1' || CmCodigoItem.Text[0] == '0' || CmCodigoItem.Text == "Teste"))
                        {
                            // Setting 96 "Sim" or "Quantidade" requires a positive quantity, and
                            // without one focus goes to the quantity field.
                            if (ConfiguracaoVarejo(DataModulo, 96) == "Sim" || ConfiguracaoVarejo(DataModulo, 96) == "Quantidade")
                                if (DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeItem.Text) <= 0)
                                {
                                    Alert.Show("Informe a Quantidade.");
                                    CmQuantidadeItem.Focus();
                                    return;
                                }
                        }
                    }


                    // Setting 96 "Sim" or "Preço" requires a positive price for every code.
                    if (ConfiguracaoVarejo(DataModulo, 96) == "Sim" || ConfiguracaoVarejo(DataModulo, 96) == "Preço")
                        if (DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text) <= 0)
                        {
                            Alert.Show("Informe o Preço.");
                            CmPrecoItem.Focus();
                            return;
                        }

                    EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens(); // dispara atualizar caminho

                    // The line takes the Item number of any existing line whose number equals the
                    // part of CmId after the colon.
                    if (Itens != null)
                        for (int i = 0; i < Itens.Count; i++)
                        {
                            // The item number is compared with the part of CmId after the colon,
                            // parsed the same way as in CmConsultar_Click. CmId must therefore
                            // contain a colon here, otherwise Substring receives a negative
                            // length.
                            if (Itens[i].Item == Convert.ToInt16(CmId.Text.Substring(CmId.Text.IndexOf(":") + 1, CmId.Text.Length - CmId.Text.IndexOf(":") - 1)))
                                vOrcamentoItem.Item = Itens[i].Item;
                        }
                    // A new quote gives the line OrcamentoId 0.
                    vOrcamentoItem.OrcamentoId = vOrcamento == null ? 0 : vOrcamento.Id;
                    vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                    // Code and name come from the editor fields, not from the lookup row.
                    vOrcamentoItem.Codigo = CmCodigoItem.Text;
                    vOrcamentoItem.Nome = CmNomeItem.Text;
                    // pega da lista o id da tabela produtounidades
                    vOrcamentoItem.ProdutoUnidadeId = Convert.ToInt32(cm_ProdutoPai == null ? 0 : cm_ProdutoPai.UnidadeId);
                    // Quantity, third-party quantity and price come from the editor. Here Preco is
                    // the value typed in the price field.
                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeItem.Text);
                    vOrcamentoItem.QuantidadeTerceiro = DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeTerceiro.Text);
                    vOrcamentoItem.Preco = DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text);
                    // criar eventos financeiros
                    if (ConfiguracaoVarejo(DataModulo, 78) == "Sim" && vOrcamento.VendaId == 0)
                    {
                        // The account is looked up by the product's PlanoContaId. A product
                        // without a found account shows an alert and stops before adding.
                        var vPlanoConta = ServicoPlanoConta.Localizar(Produto.Tables[0].Rows[0].Field<int>("PlanoContaId"));
                        var vPlanoContaId = Produto.Tables[0].Rows[0].Field<int>("PlanoContaId");
                        if (vPlanoConta == null)
                        {
                            Produto = null;
                            Alert.Show("Este produto está sem Conta!");
                            return;
                        }

                        // The account id becomes the line's financial event, and ValorFinanceiro
                        // is price times quantity, for example 10.00 * 3 = 30.00.
                        vOrcamentoItem.EventoFinanceiroId = Produto.Tables[0].Rows[0].Field<int>("PlanoContaId");
                        vOrcamentoItem.ProdutoLoteId = 0;
                        vOrcamentoItem.ValorFinanceiro = DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text) * vOrcamentoItem.Quantidade;
                    }
                    else
                    {
                        // Without setting 78, or once the quote has a sale, the line carries no
                        // financial event and no value.
                        vOrcamentoItem.EventoFinanceiroId = 0;
                        vOrcamentoItem.ProdutoLoteId = 0;
                        vOrcamentoItem.ValorFinanceiro = 0;
                    }

                    // Grade 0 makes TheCompetition true from now on.
                    vOrcamentoItem.ParametroGrade = 0;
                    vOrcamentoItem.Item = Convert.ToInt16(vOrcamentoItem == null ? 0 : vOrcamentoItem.Item);
                    vOrcamentoItem.OrcamentoItemId = 0;

                    // The line is added only in memory. Totals are then refreshed from the
                    // service.
                    Itens.Add(vOrcamentoItem);

                    AtualizarGridItens(DataModulo);
                    CalcularESalvarValor();
                    // With a grade-0 line and no sale, GridItens_CurrentCellKeyUp runs with the
                    // sender and a null event.
                    if(TheCompetition() && vOrcamento.VendaId == 0)
                        GridItens_CurrentCellKeyUp(sender, null);
                }
            }

            // The editor is cleared on every path that reaches here, and focus ends on BtSair.
            LimparItens();
            CmCodigoItem.Focus();
            BtSair.Focus();
        }
        #endregion

        #region DF
        /// <summary>
        /// Used by CmEditarItem_Click to decide whether the quantity rule applies and whether the
        /// cell handler runs. Itens must not be null.
        /// </summary>
        public bool TheCompetition()
        {
            // This is true as soon as any line has ParametroGrade 0.
            return Itens.Where(x => x.ParametroGrade == 0).Count() > 0;
        }
        #endregion
        #region Tag aba Serie
        /// <summary>
        /// Creates one evolution record for each line linked to a service-order item, copying the
        /// quote's date, phase and keys and the line's Serial5 as the serial. It needs a key in
        /// CmId and at least one line.
        /// </summary>
        private void AbaSerie()
        {
            if (CmId.Text.Trim().Length >= 1)
            {
                if (Itens != null && Itens.Count > 0)
                {
                    foreach (var item in Itens)
                    {
                        // vEvolucao is cleared for each line, so after the loop it holds the last
                        // record created, or null.
                        vEvolucao = null;
                        // Only lines linked to a service-order item produce an evolution, and the
                        // link is then cleared so the same line is not recorded twice.
                        if (item.OsItemId != 0)
                        {
                            vEvolucao = new EntEvolucao();
                            vEvolucao.Id = 0;
                            vEvolucao.EstacaoWorkId = DataModulo.vEstacaoWorkId;
                            // The record takes the quote's date, not the current time.
                            vEvolucao.Data = vOrcamento.Data;
                            vEvolucao.OperadorId = DataModulo.vCmUsuario.Id;
                            vEvolucao.Acao = "Lançado do Modelo";
                            vEvolucao.Diagnostico = "Lançado do Modelo";
                            vEvolucao.FaseId = vOrcamento.FaseId;
                            vEvolucao.EntidadeId = Convert.ToInt32(Entidade.Orcamento);
                            // The quote's station and number identify the entity, and TabelaId
                            // points to the line.
                            vEvolucao.EstacaoWorkEntidade = vOrcamento.EstacaoWorkId;
                            vEvolucao.DataBancoEntidade = vOrcamento.DataBancoOrcamento;
                            vEvolucao.TabelaId = item.Id;
                            vEvolucao.ProdutoItemId = item.OsItemId;
                            // Motivo is "*" and Complemento is empty for these records.
                            vEvolucao.Motivo = "*";
                            vEvolucao.RelatorioId = item.OsId;
                            vEvolucao.Complemento = "";
                            // A null Serial5 is stored as an empty serial.
                            vEvolucao.Serie = item.Serial5 == null ? "" : item.Serial5;
                            ServicoEvolucao.Criar(vEvolucao);
                            item.OsItemId = 0;
                        }
                    }
                }
            }
        }
        #endregion
        #region serial balancal

        /// <summary>
        /// Adds a scale reading to the quote for the given line. A pending full save is done first,
        /// the measured weight is scaled by setting 343 and put in CmQuantidade, and the line is
        /// added or merged by setting 59 before the grid and totals are refreshed. It acts only
        /// when MenuPrincipalBalanca exists and Fm_Serial has this form's name.
        /// </summary>
        private void fm_TimerBalanca(EntOrcamentoItens vOrcamentoItem)
        {
            // A Cyan memory button means the quote is not fully stored, so it is reloaded and
            // saved before the weight is added.
            if (TbGravarMemoria.BackColor == Color.Cyan)
                fm_GravarBalanca();
            // The name check ties the timer to this form, so a reading is not added here when
            // another form owns the serial reader.
            if (MenuPrincipalBalanca != null && Fm_Serial.Name == Name)
            {

                // The line pointer and the label count are reset for each reading.
                vLinhaItensBalanca = null;
                DataModulo.vQtdeEtiquetaBalanca = 0;
                var conVal = ConfiguracaoVarejo(DataModulo, 343);
                string[] conSplit = null;
                // Setting 343 holds two factors written as "n:f". "Nao" stands in for both factors
                // being 100.
                conSplit = conVal != "Nao" ? conVal.Split(':') : new string[] { "100", "100" };
                // A setting value without ":" leaves conSplit with one element, so conSplit[1]
                // throws.
                var conN = conVal != "Nao" ? conSplit[0] : "100";
                var conF = conVal != "Nao" ? conSplit[1] : "100";
                // The measured weight is scaled by n * f / 10000, so "100:100" leaves it
                // unchanged, and "50:100" halves it, turning 2.00 into 1.00. A reading of "0.00"
                // is treated as 1 so an empty scale never produces a zero quantity. decimal.Parse
                // uses the current culture, so the reading must be in that culture's format.
                DataModulo.vPesoMedido = (decimal.Parse(DataModulo.vPesoMedido == "0.00" ? "1" : DataModulo.vPesoMedido) * (decimal)(Convert.ToDouble(conN) * Convert.ToDouble(conF) / 10000)).ToString(); // proteção para não dar erro dizer que está pesando 0,00
                // vPesoPorUnidade is cleared, and the scaled weight becomes the quantity of the
                // line.
                DataModulo.vPesoPorUnidade = "";
                CmQuantidade.Text = DataModulo.vPesoMedido.ToString();
                // The weight is reset after use, so the next timer tick only adds a new reading
                // and never the same one twice.
                DataModulo.vPesoMedido = "0.00";

                // Setting 59 "Sim" merges into every matching line. Any other value merges into
                // the last matching line only.
                if (ConfiguracaoVarejo(DataModulo, 59) == "Sim")
                {
                    if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                    {
                        // A new line from the scale gets Item 0 and the scaled quantity. PaiId is
                        // left as the caller set it.
                        vOrcamentoItem.Item = 0;
                        vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        if (vOrcamento.Id != 0)
                        {
                            ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                        else
                        {
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                    }
                    else
                    {
                        // This merge leaves out ParametroGrade, unlike the product-entry path.
                        foreach (var item in Itens.Where(x => x.ProdutoId == vOrcamentoItem.ProdutoId && x.PaiId == vOrcamentoItem.PaiId && x.Moeda == vOrcamentoItem.Moeda && x.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro && x.OrcamentoId == vOrcamentoItem.OrcamentoId)) item.Quantidade = item.Quantidade + vOrcamentoItem.Quantidade;
                    }
                }
                else
                {
                    // The last-line merge here uses the same matching fields as the product-entry
                    // path, including ParametroGrade.
                    if (DataModulo.CheckProdutoIguais(Itens, vOrcamentoItem) == false)
                    {
                        vOrcamentoItem.Item = 0;
                        vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        if (vOrcamento.Id != 0)
                        {
                            ServicoOrcamentoItem.Atualizar(vOrcamentoItem, vOrcamento.EstacaoWorkId);
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                        else
                        {
                            if (Itens.Count > 0)
                            {
                                Itens.Add(vOrcamentoItem);
                            }
                            else
                            {
                                Itens = new List<EntOrcamentoItens>();
                                Itens.Add(vOrcamentoItem);
                            }
                        }
                    }
                    else
                    {
                        var ult_item = Itens
                                        .Select((item, index) => new { item, index }) // Associa cada item à sua posição
                                        .Where(x => x.item.ProdutoId == vOrcamentoItem.ProdutoId &&
                                                    x.item.ParametroGrade == vOrcamentoItem.ParametroGrade &&
                                                    x.item.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro &&
                                                    x.item.Moeda == vOrcamentoItem.Moeda &&
                                                    x.item.OrcamentoId == vOrcamentoItem.OrcamentoId)
                                        .OrderByDescending(x => x.index) // Ordena pela posição, não pelo ID
                                        .Select(x => x.item) // Retorna o item
                                        .FirstOrDefault();

                        if (ult_item != null)
                            ult_item.Quantidade += vOrcamentoItem.Quantidade;

                    }
                }
                // The product is cleared, then the grid and totals are refreshed for every reading
                // that reached this point.
                LimparProduto();
                AtualizarGridItens(DataModulo);
                CalcularESalvarValor();
            }
        }

        /// <summary>
        /// Reloads the open quote by station and number and saves it, so a scale reading lands on a
        /// stored quote. CmId is rewritten with the key, the row is copied into vOrcamento, lines
        /// are loaded when the list is empty, the grid and edit state are refreshed, the quote is
        /// saved and BtGravarMemoria turns Gainsboro.
        /// </summary>
        public void fm_GravarBalanca()
        {
            // CmId is rebuilt from the quote's station and number before the search.
            CmId.Text = vOrcamento.EstacaoWorkId + ":" + vOrcamento.DataBancoOrcamento;
            // The quote is searched by station and number. No result leaves the screen unchanged.
            vTipoBusca = "Generica';  FILTRO FT  WHERE Id>0 AND T.EstacaoWorkId = " + vOrcamento.EstacaoWorkId + " AND T.Numero = ";
            BuscarOrcamento();
            // When the search finds nothing, the method returns before any field is copied or
            // saved.
            if (Orcamento == null)
            {
                return;
            }
            // vStatus "C" and the copied fields match the "Atualizar" path of CmFuncoes_Fastlog.
            vStatus = "C";
            vOrcamento.Id = Orcamento.Tables[0].Rows[0].Field<int>("Id");
            vOrcamento.EstacaoWorkIdPedido = Orcamento.Tables[0].Rows[0].Field<int>("EstacaoWorkIdPedido");
            vOrcamento.PedidoBanco = Orcamento.Tables[0].Rows[0].Field<int>("PedidoBanco");
            vOrcamento.Numero = Orcamento.Tables[0].Rows[0].Field<string>("Numero");
            vOrcamento.Data = Orcamento.Tables[0].Rows[0].Field<DateTime>("Data");
            vOrcamento.CondicaoId = Orcamento.Tables[0].Rows[0].Field<int>("CondicaoId");
            vOrcamento.Condicao = Orcamento.Tables[0].Rows[0].Field<string>("Condicao");
            vOrcamento.ContatoId = Orcamento.Tables[0].Rows[0].Field<int>("ContatoId");
            vOrcamento.Documento = Orcamento.Tables[0].Rows[0].Field<string>("Documento");
            vOrcamento.ContatoNome = Orcamento.Tables[0].Rows[0].Field<string>("ContatoNome");
            vOrcamento.CorretorId = Orcamento.Tables[0].Rows[0].Field<int>("CorretorId");
            vOrcamento.CorretorNome = Orcamento.Tables[0].Rows[0].Field<string>("CorretorNome");
            vOrcamento.Nick = Orcamento.Tables[0].Rows[0].Field<string>("Nick");
            vOrcamento.Descricao = Orcamento.Tables[0].Rows[0].Field<string>("Descricao");
            vOrcamento.FilialId = Orcamento.Tables[0].Rows[0].Field<int>("FilialId");
            vOrcamento.Filial = Orcamento.Tables[0].Rows[0].Field<string>("Filial");
            vOrcamento.TipoId = Orcamento.Tables[0].Rows[0].Field<int>("TipoId");
            vOrcamento.Tipo = Orcamento.Tables[0].Rows[0].Field<string>("Tipo");
            vOrcamento.Valor = Orcamento.Tables[0].Rows[0].Field<decimal>("Valor");
            vOrcamento.ValorPecas = Orcamento.Tables[0].Rows[0].Field<decimal>("Peca");
            vOrcamento.ValorServicos = Orcamento.Tables[0].Rows[0].Field<decimal>("Servico");
            vOrcamento.Desconto = Orcamento.Tables[0].Rows[0].Field<decimal>("Desconto");
            vOrcamento.DataValidade = Orcamento.Tables[0].Rows[0].Field<DateTime>("DataValidade");
            vOrcamento.VendedorId = Orcamento.Tables[0].Rows[0].Field<int>("VendedorId");
            vOrcamento.Vendedor = Orcamento.Tables[0].Rows[0].Field<string>("Vendedor");
            vOrcamento.VendedorDocumento = Orcamento.Tables[0].Rows[0].Field<string>("VendedorDocumento");
            vOrcamento.FaseId = Orcamento.Tables[0].Rows[0].Field<int>("FaseId");
            vOrcamento.Fase = Orcamento.Tables[0].Rows[0].Field<string>("Fase");
            vOrcamento.VendaId = Orcamento.Tables[0].Rows[0].Field<int>("VendaId");
            vOrcamento.PedidoId = Orcamento.Tables[0].Rows[0].Field<int>("PedidoId");
            vOrcamento.OsId = Orcamento.Tables[0].Rows[0].Field<int>("OsId");
            // carrega os itens no grid do orcamento
            if (Itens.Count == 0)
            {
                vOrcamento.Itens = ProcurarOrcamentoItensTrans(vOrcamento.EstacaoWorkId, vOrcamento.Numero);
            }

            // The condition is selected and the grid refreshed before the dates are written.
            CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
            AtualizarGridItens(DataModulo);
            CmData.Text = vOrcamento.Data.ToString("yyyyMMdd");
            CmDataValidade.Text = vOrcamento.DataValidade.ToString("yyyyMMdd");
            // Saving, editing, deletion and item deletion are enabled, and vMostrar goes back to
            // "N".
            CmGravarEstaAtivo = true;
            vMostrar = "N";
            EditarHabilitado(true);
            CmExcluirEstaAtivo = true;
            CmExcluirItem.Enabled = true;
            // Focus moves to the discount field and then to the product field, so the product
            // field ends with focus.
            CmDesconto.Focus();

            LimparProduto();
            CmProduto.Focus();

            if (vOrcamento != null)
            {
                // The reloaded quote is saved with its own station, and BtGravarMemoria turns
                // Gainsboro.
                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
                BtGravarMemoria.BackColor = Color.Gainsboro;
            }
            // The background item lookup runs again after the save.
            RetornarProcurarColaggroThred();
        }
        #endregion
        #region  Boletos
        #endregion
        #endregion

    }
}
