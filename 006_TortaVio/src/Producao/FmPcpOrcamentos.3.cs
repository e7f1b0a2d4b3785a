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
using TortaVio.Dal;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.WinForms.Controls;
using Modelo;
using Syncfusion.Windows.Forms.Tools;
using System.Drawing.Printing;
using TortaVio.Ferramentas;

namespace TortaVio.Producao
{
    public partial class FmPcpOrcamentos : Form
    {
        #region variaveis da propriedade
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
        public FmPcpOrcamentos(TDataModule DM)
        {
            InitializeComponent();
            // When no data module is passed, a new one is created, so the form can open on its
            // own.
            DataModulo = DM != null ? DM : new TDataModule();
        }
        private ComponentResourceManager res = new ComponentResourceManager(typeof(FmPcpOrcamentos));

        private TDataModule DataModulo;
        private TServicoOrcamento ServicoOrcamento;
        private EntOrcamento vOrcamento;
        private DataSet Produto;
        private string vTipoMonstrar;
        private bool Trocou;
        private string vTipoBusca;

        private TServicoSolicitacaoCompra ServicoSolicitacao;
        private EntSolicitacaoCompra vSolicitacao;
        private ModSolicitacaoCompra vModSolicitacoesGerar;
        private ModOrcamentosItens vModOrcamento;
        private ModSolicitacaoCompra vModSolicitacoesGerados;
        private EntEvolucao vEvolucao;
        #region metodos_padrao

        private void fm_Load(object sender, EventArgs e)
        {
            AplicarTheme();

            // Load can run before the handle exists, and everything below needs live controls.
            if (!this.Created) return;

            ServicoOrcamento = new TServicoOrcamento();
            vOrcamento = new EntOrcamento();
            DataModulo.vAtividadeAgora = "PcpOrcamentos";
            vTipoMonstrar = null;
            DataModulo.vCmTab = this;
            SetarComponentes();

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

            TabTab.SelectedIndex = 0;
            TabAbaMemoria.Visible = false;
            CbFilialInicial.Enabled = true;
            CbVendedorInicial.Enabled = true;
            CbModeloInicial.Enabled = true;

            CmCliente.Focus();
            CmId.TextAlign = HorizontalAlignment.Right;
            CmQuantidade.TextAlign = HorizontalAlignment.Right;
            CmDesconto.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeItem.TextAlign = HorizontalAlignment.Right;
            CmPrecoItem.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeTerceiro.TextAlign = HorizontalAlignment.Right;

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

            DataModulo.BotaoBloqueado = false;
            DataModulo.SegundoEnter = false;
            DataModulo.vPrimeiroClique = true;
            Cursor.Current = Cursors.WaitCursor;
            ObterPermissao();
            ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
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

            CmId.Focus();
        }

        public IList<string?> Parametros()
        {
            // The search dialog receives the current display mode as "TipoMonstrar:<value>".
            var dados = new List<string?> { "TipoMonstrar:" + vTipoMonstrar };
            return dados;
        }

        public void AplicarTheme()
        {
            Syncfusion.Windows.Forms.SkinManager.ApplicationVisualTheme = DataModulo.vNomeTheme;
        }

        private void ColorirAbaPecaEServico(int vOrcamentoId)
        {
            // Both paths set the same colours, so a failure part-way through still ends with the
            // default look.
            try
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
        private void CmBuscarInsumos_Click(object sender, EventArgs e)
        {
            if (ConfiguracaoVarejo(DataModulo, 12) == "Nao")
                return;
            if (CmBuscarInsumosEstaAtivo == false)
                return;

            vTipoBusca = "PRODUTO';  FILTRO FT";
            DataModulo.BotaoBloqueado = true;
            // The quantity is normalised before it is used as the multiplier for every line this
            // search adds.
            CmQuantidade.Text = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text).ToString();

            // Ao passar pelo Desconto, o valor passa a ser moeda;
            CmDesconto_Leave(null, null);
            // vItemReplaceOrcamento is loaded before the dialog opens. Whatever it holds when the
            // dialog closes is read as the picked product code.
            DataModulo.vItemReplaceOrcamento = TbVrServico.Text;

            FmPcpProdutosIns fm = new FmPcpProdutosIns(DataModulo);
            fm.CmBuscarInsumos.Visible = false;
            fm.CmBuscarComposicoes.Visible = false;

            fm.AtualizarQuantidadeComRegraNaInsercao = false;
            fm.AtualizarDescontoComRegraNaInsercao = false;
            // flag para n entrar no while de la
            if(fm.vPermiteBuscar == "Não")
            {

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
                Produto = null;

                fm.Produto = null;
                fm.List = Parametros();
                fm.AtualizaFm = false;
                fm.vBotoes = "";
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
                fm.Owner = this;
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
                        CmProduto.Text = DataModulo.vItemReplaceOrcamento;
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
                        fm.AtualizaFm = true;
                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
                        // The first unit id listed in ProdutosUnidades is used. An empty list
                        // makes [0] throw.
                        vOrcamentoItem.ProdutoUnidadeId = DataModulo.MontarListaInt(Produto.Tables[0].Rows[0].Field<string>("ProdutosUnidades"))[0];
                        vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        // Preco holds the line total, the unit sale price times the quantity. For
                        // example, 12.50 * 3 = 37.50.
                        vOrcamentoItem.Preco = Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda") * DataModulo.RetornarValorDoSOLVERIA(CmQuantidade.Text);
                        vOrcamentoItem.ParametroGrade = 0;
                        vOrcamentoItem.QuantidadeTerceiro = 0;

                        vOrcamentoItem.OrcamentoItemId = 0;

                        Itens.Add(vOrcamentoItem);


                        // The dialog returns the ids of lines replaced by the new one. Any of them
                        // still marked Parcial "Sim" is set back to "Não".
                        List<int> listaParcial = fm.ApagarItensMaiores(vOrcamentoItem.Id);
                        foreach (var usado in listaParcial)
                        {
                            var vOrcamentoItemLista = Itens.FirstOrDefault(x => x.Id == usado);
                            if (vOrcamentoItemLista != null && vOrcamentoItemLista.Parcial == "Sim") vOrcamentoItemLista.Parcial = "Não";
                        }

                        AtualizarGridItens(DataModulo);
                        CalcularESalvarValor();

                        // This must come after CalcularESalvarValor, because setting the condition
                        // applies its discount at once and would otherwise act on stale totals.
                        CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId); // precisa ser após calcular e salvar, pois ao mudar aqui, aplica o desconto automaticamente

                        CmProduto.Focus();
                        LimparProduto();
                        fm.AtualizaFm = false;
                        DataModulo.BotaoBloqueado = false;
                        vTipoBusca = "";
                    }    
                }
                else
                {
                    CmProduto.Focus();
                    DataModulo.BotaoBloqueado = false;
                    vTipoBusca = "";
                }
            }
        }

        private void CalcularESalvarValor()
        {
            // With no quote or item list, all four total boxes show "0,00" and nothing is queried.
            if (vOrcamento == null || Itens == null)
            {
                TbVrTotal.Text = "0,00";
                TbVrPecas.Text = "0,00";
                TbVrServico.Text = "0,00";
                TbValorFinal.Text = "0,00";
                return;
            }

            // The totals come from ConsultarItensSoma filling vOrcamento, not from the grid. Only
            // lines already known to that service count.
            ServicoOrcamento.ConsultarItensSoma(vOrcamento);

            TbVrTotal.Text = DataModulo.SOLVERIATexto(vOrcamento.Valor);
            TbVrPecas.Text = DataModulo.SOLVERIATexto(vOrcamento.ValorPecas);
            TbVrServico.Text = DataModulo.SOLVERIATexto(vOrcamento.ValorServicos);
            TbValorFinal.Text = DataModulo.SOLVERIATexto(vOrcamento.Valor);
        }

        private void GridItens_CurrentCellKeyUp(object sender, CurrentCellKeyEventArgs e)
        {
        }
        #endregion
        #region bazofias
        private void CmBucarFaseAutorizar()
        {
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

            AplicarTheme();
        }
        private void CmAutorizar_Click(object sender, EventArgs e)
        {
            // Setting 3 set to "Nao" turns authorisation off.
            if (ConfiguracaoVarejo(DataModulo, 3) == "Nao" && ConfiguracaoVarejo(DataModulo, 3) != "AtencaoSelect")
                return;

            if (ConfiguracaoVarejo(DataModulo, 3) == "Sim")
                vTipoMonstrar = "Generica';  FILTRO FT  WHERE Id>0 AND Numero = '";
            else if (ConfiguracaoVarejo(DataModulo, 3) == "Atencao")
                vTipoMonstrar = "Generica';  FILTRO FT  WHERE Id>0 AND Numero In(";
            else
                vTipoMonstrar = "FiltrarPorAtividade';  FILTRO FT  WHERE Id>0 AND Numero In(";

            if (CmId.Text.Length >= 1)
            {
                // In attention mode, an evolution record is created directly with the reason typed
                // by the user. In authorise mode, FmConLiberacoes must confirm first.
                if (BtAutorizar.Text == "Chamar Atenção")
                {
                    vTipoBusca = "FASEATENCAO';  ID IN(SELECT Id FROM Fase WHERE Descricao = '";
                    CmBuscarFase_Click(null, null);
                    if (Fase == null)
                    {
                        LimparFase();
                        return;
                    }

                    EntEvolucao vEvolucao = new EntEvolucao();

                    vEvolucao.EstacaoWorkId = DataModulo.vEstacaoWorkId;
                    vEvolucao.OperadorId = DataModulo.vUsuario.Id;
                    vEvolucao.Data = DateTime.Now;
                    vEvolucao.FaseId = Fase.Tables[0].Rows[0].Field<int>("Id");
                    vEvolucao.EntidadeId = Convert.ToInt16(Entidade.Orcamento);
                    vEvolucao.Motivo = TbMotivo.Text;
                    vEvolucao.TabelaId = vOrcamento != null ? vOrcamento.Id : 0;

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
                        if (CmId.Text.Contains(":"))
                            vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Orcamentos Where Numero = '";
                        else
                            vTipoBusca = "";
                        CmBuscarFase_Click(null, null);
                        if (Fase == null)
                        {
                            if (CmExcluirEstaAtivo == true)
                                LimparFase();
                        }
                        else
                        {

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
                                FmConLiberacoes fm = new FmConLiberacoes(DataModulo);
                                fm.Owner = this;
                                fm.ShowDialog();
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
                    CmConsultar_Click(null, null);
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
        private void AtivarCondicao()
        {
            CmCondicao.Enabled = true;
            CmCondicao.ForeColor = Color.Black;
            CmCondicao.FlatStyle = FlatStyle.Standard;
            CmCondicao.BackColor = Color.White;
            Condicao = null;
        }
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
        private void CmConsultar_Click(object sender, EventArgs e)
        {
            string chaveZero = "0";
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            LimparCampos();

            if (CmId.Text.Length >= 1)
            {
                vStatus = "C";
                vTipoBusca = "TipoMonstrar';  FILTRO FT  WHERE Id>0 AND Numero = '";
                CmBuscarOrcamento_Click(null, null);

                if (vMostrar != "S")
                    buscou = true;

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
                // CmId is expected in the form "estação:número". The part before the colon becomes
                // EstacaoWorkId and the part after becomes DataBancoOrcamento. For example,
                // "12:345" gives station 12 and number 345. Text without a colon makes IndexOf
                // return -1, so Substring(0, -1) throws.
                vOrcamento.EstacaoWorkId = Convert.ToInt32(CmId.Text.Substring(0, CmId.Text.IndexOf(":")));
                // The length argument is the total length minus the colon position minus one,
                // which is everything after the colon. For "12:345" that is 6 - 2 - 1 = 3
                // characters, so "345". Convert.ToInt16 limits this number to 32767.
                vOrcamento.DataBancoOrcamento = Convert.ToInt16(CmId.Text.Substring(CmId.Text.IndexOf(":") + 1, CmId.Text.Length - CmId.Text.IndexOf(":") - 1));
                if (Orcamento != null)
                {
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
                    ColorirAbaPecaEServico(vOrcamento.Id);

                    // A quote linked to a sale or an order marks vContemVendaPedido and requests a
                    // refresh of the releases.
                    if (vOrcamento.VendaId == Convert.ToInt32(chaveZero) && vOrcamento.PedidoId == Convert.ToInt32(chaveZero))
                        DataModulo.vContemVendaPedido = false;
                    else { DataModulo.vContemVendaPedido = true; DataModulo.vAtualizarLiberacoes = true; Atalhos(DataModulo.vAtalhosList, "Usado", false); }
                    // proteção contra usuários que podem acessar o DF Varejo Xp
                    if ((DataModulo.vUsuario.GrupoId == 8 || DataModulo.vUsuario.GrupoId == 15) && DataModulo.vContemVendaPedido == true) { vStatus = "N"; buscou = false; LimparCampos(); }
                }
                LerCliente();
                LerCorretor();
                LerProduto();
                Alterar = true;
                CmCliente.Text = vOrcamento.Documento;

                BtGravar.Text = "&Alterar";
                BtGravar.BackColor = Color.Cornsilk;
                BtAutorizar.BackColor = Color.Cornsilk;
                // Release 118 for the current phase turns the authorise button orange and, further
                // down, turns it into "Desbloquear".
                if (DataModulo.ObterLiberacao("118", vOrcamento.FaseOrdem))
                    BtAutorizar.BackColor = Color.Orange;
                BtExcluir.BackColor = Color.Cornsilk;

                if (vMostrar != "S")
                    buscou = true;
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
                    VLoja = ConsultarLojaFilial(DataModulo, vOrcamento.FilialId);
                    // VLoja holds a success flag at [0] and the shop id at [1]. LojaId is only set
                    // when the flag is true.
                    if ((bool)VLoja[0]) vOrcamento.LojaId = (short)VLoja[1];

                    CarregarOrcamento(vOrcamento, false);
                    if (vOrcamento.Itens != null && vOrcamento.Itens.Count > 0)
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
                            // A null third-party quantity is shown as 0.
                            vDetalhe.QuantidadeTerceiro = Item.QuantidadeTerceiro != null ? Item.QuantidadeTerceiro : 0;
                            vDetalhe.OrcamentoItemId = Item.OrcamentoItemId;
                            Source.Add(vDetalhe);
                        }
                    }
                    GridItens.DataSource = Source;
                    if (blnRetorno)
                    {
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
                        vStatus = "R";
                        CmGravarEstaAtivo = true;
                        CmEditarEstaAtivo = true;
                        CmConsultar.Enabled = true;
                        CmExcluir.Enabled = true;
                        CmExcluirItem.Enabled = true;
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
                        Autoriza = false;

                    }
                    CarregarOrcamento(vOrcamento);
                    AtualizarGridItens(DataModulo);

                    CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                }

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

                Autoriza = false;
                CmCliente.Enabled = false;
                BuscouFornecedor = true;
                TabAbaMemoria.Visible = false;
                DataModulo.GravarCX = false;

                // A quote already turned into a service order, a sale or an order can be printed,
                // and its memory tab becomes a read-only summary.
                if (vOrcamento.OsId != 0 || vOrcamento.VendaId != 0 || vOrcamento.PedidoId != 0)
                {
                    ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
                    BtImprimir.Visible = true;
                    BtImprimir.Enabled = true;
                    DataModulo.vAtualizarLiberacoes = false;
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
            CmNomeItem.Text = "";
            CmCodigoItem.Text = "";
            Produto = null;
            CmProduto.SelectAll();
            DataModulo.SegundoEnter = true;
            grupo_Chave();

            // The phase state is handed to DataModulo so that CondicionalAtalhosEstadoFase can
            // enable the shortcuts allowed in that phase.
            if (DataModulo.vFase_condicional == null)
                DataModulo.vFase_condicional = new EntFase();

            DataModulo.vFase_condicional.Entidade = "Orcamento";
            DataModulo.vFase_condicional.Ordem = vOrcamento.FaseOrdem;
            DataModulo.vFase_condicional.Descricao = vOrcamento.Fase;

            DataModulo.CondicionalAtalhosEstadoFase();

        }
        private void CmIncluir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            DataModulo.BotaoBloqueado = true;
            if (CmGravarEstaAtivo == false)
                return;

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
                LimparCampos();
                CmId.SelectAll();
                CmId.Focus();
                vOrcamento.PedidoId = 0;
                vOrcamento.VendaId = 0;
                vOrcamento.OsId = 0;
                Itens = new List<EntOrcamentoItens>();
                vOrcamento.Itens = new List<EntOrcamentoItens>();
                TbVrServico.Text = "0,00";
                TbVrPecas.Text = "0,00";
                TbVrTotal.Text = "0,00";
                TbValorFinal.Text = "0,00";
                TbOS.Text = "0,00";
                TbPedido.Text = "0,00";


                LerModelo();
                ColorirAbaPecaEServico(vOrcamento == null ? 0 : vOrcamento.Id);
                vStatus = "I";
                // Settings 49 and 50 decide whether a new quote uses the newer discount and
                // surcharge rules.
                vOrcamento.NovoDesconto = DataModulo.ConfiguracaoVarejo(DataModulo, 49) == "Sim" ? true : false;
                vOrcamento.NovoAcrescimo = DataModulo.ConfiguracaoVarejo(DataModulo, 50) == "Sim" ? true : false;
                debitarCreditar(vOrcamento);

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
                CbCCusto_Leave(null, null);
                CbCondicao_Leave(null, null);
                CbOperacao_Leave(null, null);
                CbModelo_Leave(null, null);
                MontarConsultaCliente();
                MontarConsultaCorretor();


                BtAutorizar.Text = "&Autorizar";
                DataModulo.FormatarBotao(BtAutorizar, TortaVio.Properties.Resources.Desbloquear);
                LerDataFilial("Inclusão");
                DataModulo.BotaoBloqueado = false;
                DataModulo.SegundoEnter = false;
                // The branch is taken from whatever the filial combo shows after LerDataFilial.
                vOrcamento.FilialId = Convert.ToInt16(CmFilial.SelectedValue);

                // The memory button is turned Cyan here. The product-entry code reads Cyan as a
                // sign that the quote still needs a full save.
                TbGravarMemoria.BackColor = Color.Cyan;
                TabAbaMemoria.Visible = true;
                LoadCombosInicioDF(CbCCustoInicial, "CC", vOrcamento.CCustoId);
                label29.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbCCusto");
                LoadCombosInicioDF(CbCondicaoInicial, "CO", vOrcamento.CondicaoId);
                label19.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbCondicao");
                LoadCombosInicioDF(CbModeloInicial, "ML", vOrcamento.Tipo);
                label28.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbModelo");
                LoadCombosInicioDF(CbOperacaoInicial, "OP", vOrcamento.OperacaoId);
                label30.Text = DataModulo.ComponenteTraducao(typeof(Label), "LbOperacao");
                CbFilialInicial.SelectedValue = Convert.ToInt32(CmFilial.SelectedValue);
                CbVendedorInicial.SelectedValue = Convert.ToInt32(CmVendedores.SelectedValue);
                TbCorretorInicial.Text = CmCorretor.Text;
                TbClienteInicial.Text = CmCliente.Text;

                LerCliente();
                LerCorretor();

                ColorirAbaPecaEServico(vOrcamento.Id);
                TabTab.SelectedIndex = 0;
            }
            else
            {
                Alert.Show("O Orçamento já foi aberto, grave o orçamento antes de começar a digitar outro!", "Bradavel™", Alert.enmType.Error);
                CmId.Focus();
            }

            TbClienteInicial.ForeColor = System.Drawing.Color.Black;
            TbCorretorInicial.ForeColor = System.Drawing.Color.Black;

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

            label29.ForeColor = Color.White;
            label30.ForeColor = Color.White;
            label19.ForeColor = Color.White;
            label28.ForeColor = Color.White;
            LbCorretorInicial.ForeColor = Color.White;
            LbClienteInicial.ForeColor = Color.White;

            CbCCustoInicial.Enabled = true;
            CbOperacaoInicial.Enabled = true;
            CbCondicaoInicial.Enabled = true;
            CbModeloInicial.Enabled = true;

            grupo_Chave();

            DataModulo.vFase_condicional = new EntFase();
            DataModulo.vFase_condicional.Entidade = "Orcamento";
            DataModulo.vFase_condicional.Ordem = 0;
            DataModulo.vFase_condicional.Descricao = "Incluir";
            DataModulo.CondicionalAtalhosEstadoFase();
        }
        private void BtGravarMemoria_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (TbGravarMemoriaEstaAtivo == false)
                return;

            // This does the same as CmGravar_Click but reads the memory-tab fields, then passes
            // through CmEditar_Click.
            var sucesso = ChecarVarejo();
            if (!sucesso)
                return;

            if (CmBuscarFilial() == false)
            {
                LimparFilial();
            }
            else
            {
                vOrcamento.FilialId = Filial.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Filial = Filial.Tables[0].Rows[0].Field<string>("Nome");
            }

            if (TbCorretorInicial.Text.Length == 0) vOrcamento.CorretorId = 0;
            else
            {
                // Corretor and cliente are searched by code within the user's branch. A code that
                // is not found stops the save.
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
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
            Condicao = DataModulo.BuscarCondicao(CbCondicaoInicial.SelectedValue.ToString());
            if (Condicao == null) { vOrcamento.CondicaoId = 0; vOrcamento.Condicao = ""; }
            else
            {
                vOrcamento.CondicaoId = Condicao.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Condicao = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
                CmCondicao.Text = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
            }
            bool TemNoCombo = false;
            // TipoId is read from the Tipo dataset on every loop pass, so Tipo must already be
            // loaded or Rows[0] throws.
            foreach (var modelo in CmModelo.Items)
            {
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
            if (TemNoCombo == true)
            {
                CmModelo.SelectedValue = vOrcamento.TipoId;
            }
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
            vOrcamento.DataValidade = CmDataValidade.Value;
            Cursor.Current = Cursors.WaitCursor;
            BtGravarMemoria_Grava();
            Atalhos(DataModulo.vAtalhosList, "Usado", true);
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
            CmEditar_Click(null, null);
        }
        private void CmGravar_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (CmGravarEstaAtivo == false)
                return;

            var sucesso = ChecarVarejo();
            if (!sucesso)
                return;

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
            Condicao = DataModulo.BuscarCondicao(CmCondicao.SelectedValue.ToString());
            if (Condicao == null) { vOrcamento.CondicaoId = 0; vOrcamento.Condicao = ""; }
            else
            {
                vOrcamento.CondicaoId = Condicao.Tables[0].Rows[0].Field<int>("Id");
                vOrcamento.Condicao = Condicao.Tables[0].Rows[0].Field<string>("Descricao");
            }
            if (CmModelo.Text.Length == 0) { vOrcamento.TipoId = 0; vOrcamento.Tipo = ""; }
            else
            {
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
            if (CmVendedores.Text == "") { vOrcamento.Vendedor = ""; vOrcamento.VendedorId = 0; }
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

            vOrcamento.DataValidade = CmDataValidade.Value;
            Cursor.Current = Cursors.WaitCursor;
            CmGrava_Click();
            Atalhos(DataModulo.vAtalhosList, "Usado", true);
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
            Cursor.Current = Cursors.Default;
            // A discount above 50 turns the field orange as a warning.
            if (vOrcamento.Desconto > 50) { CmDesconto.BackColor = Color.Orange; }
            else { CmDesconto.BackColor = Color.Cornsilk; }
            // "-" is left in the product field once the quote is saved.
            CmProduto.Text = "-";
            ApagarGridSolicitacoes();
        }
        private void CmExcluir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            ApagarGridSolicitacoes();
        }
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

            if (CmFuncoes.Text == "Consultar")
            {
                if (CmId.Text == "") { CmId.Enabled = true; CmId.Focus(); return; }
                else
                { CmConsultar_Click(null, null); CmCliente.Focus(); }
            }
            if (CmFuncoes.Text == "Excluir")
            {
                if (CmExcluir.Enabled == true)
                {
                    if (CmId.Text == "") { CmId.Enabled = true; CmId.Focus(); return; }
                    else
                    {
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
            if ((CmFuncoes.Text == "Editar"))
                CmEditar_Click(null, null);

            if (CmFuncoes.Text == "Gravar")
            {
                if (CmGravar.Enabled == true) { CmGravar_Click(null, null); }
                else
                    Alert.Show("Não é permitido fazer alterações", "Bradavel™", Alert.enmType.Info);
            }
            if (CmFuncoes.Text == "Imprimir")
            {
                if (BtImprimir.Enabled == true) { CmImprimir_Click(null, null); }
                else
                    Alert.Show("Não é permitido fazer alterações", "Bradavel™", Alert.enmType.Info);
            }
            if (CmFuncoes.Text == "Atualizar")
            {
                // esta parte atualiza o orcamento se aberto por cx rapido
                if (CmId.Text.Trim().Length >= 1)
                {
                    // "Atualizar" reloads a quote opened from the quick register. It needs a colon
                    // in CmId, parsed the same way as in CmConsultar_Click.
                    vOrcamento.EstacaoWorkId = Convert.ToInt32(CmId.Text.Substring(0, CmId.Text.IndexOf(":")));
                    vOrcamento.DataBancoOrcamento = Convert.ToInt16(CmId.Text.Substring(CmId.Text.IndexOf(":") + 1, CmId.Text.Length - CmId.Text.IndexOf(":") - 1));
                    if (Orcamento != null)
                    {
                        vTipoBusca = "Generica';  FILTRO FT  WHERE Id>0 AND T.EstacaoWorkId = " + vOrcamento.EstacaoWorkId + " AND T.Numero = ";
                        BuscarOrcamento();
                        if (Orcamento == null)
                        {
                            return;
                        }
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
                        GridItens.Refresh();
                        List<object> Source = new List<object>();
                        List<EntOrcamentoItens> LItens = new List<EntOrcamentoItens>();

                        // carrega os itens no grid do orcamento
                        if (Itens.Count == 0)
                        {
                            vOrcamento.Itens = ProcurarOrcamentoItensTrans(vOrcamento.EstacaoWorkId, vOrcamento.Numero);
                        }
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
                        GridItens.DataSource = Source;
                        CarregarOrcamento(vOrcamento);
                        CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                        AtualizarGridItens(DataModulo);
                        CmData.Text = vOrcamento.Data.ToString("yyyyMMdd");
                        CmDataValidade.Text = vOrcamento.DataValidade.ToString("yyyyMMdd");
                        CmGravarEstaAtivo = true;
                        vMostrar = "N";
                        EditarHabilitado(true);
                        CmExcluirEstaAtivo = true;
                        CmExcluirItem.Enabled = true;
                        CmDesconto.Focus();

                        LimparProduto();
                        CmProduto.Focus();
                        Alert.Show("Atualizado Orçamento Aberto", "Bradavel™", Alert.enmType.Success);
                    }
                    else Alert.Show("Não existe orçamento aberto", "Bradavel™", Alert.enmType.Info);
                }
                else Alert.Show("Não existe orçamento aberto", "Bradavel™", Alert.enmType.Info);
                DataModulo.GravarCX = false;
            }

            DataModulo.vPesquisaGenerica = false;


            // comboboxes visualisa o dropdown
            if (CmFuncoes.Text == "ComboBoxT")
            {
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
            grupo_Chave();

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
            CmId.Focus();

        }
        private void CmImprimir_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (CmImprimirEstaAtivo == false)
                return;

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
                Fase = DataModulo.BuscarFase(Convert.ToInt16(Entidade.Orcamento), vOrcamento.FaseId);
                FmRelOrcamentoF fm = new FmRelOrcamentoF(DataModulo, vOrcamento, vOrcamento.CondicaoId, previa);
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
                    if (resultado == true)
                    {
                        var herdeiro = fm.C1;
                        herdeiro.valorTotal = DataModulo.SOLVERIATexto(vOrcamento.Valor);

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
                }
                else
                {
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
                fm.Owner = this;
                fm.ShowDialog();

                CmId.Focus();
            }
            else
                Alert.Show("O Orçamento está vazio, sendo assim não poderá imprimir !", "Bradavel™", Alert.enmType.Error);

            CmId.Focus();
        }

        private void CmCancelar_Click(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;
            if (Itens != null) Itens.Clear();

            LimparCampos();
            CmClienteNome.Text = "";
            CmCorretorNome.Text = "";
            Orcamento = null; vOrcamento = new EntOrcamento();

            // Setting 22 set to "DATA INICIO" keeps the current date. Any other value resets it to
            // today.
            if (ConfiguracaoVarejo(DataModulo, 22) != "DATA INICIO")
                CmData.Text = DateTime.Today.ToString("yyyy/MM/dd");

            // An empty model read from Diversos row 1 is treated as "0".
            vModelo = DataModulo.RetornarValorDoSOLVERIA(Irecord("SELECT Modelo FROM Diversos Where Id=1") == null ? "0" : Irecord("SELECT Modelo FROM Diversos Where Id=1"));

            Modelo = DataModulo.BuscarModelo((int)vModelo);
            if (Modelo != null)
            {
                CmModelo.Text = Modelo.Tables[0].Rows[0].Field<string>("Descricao");
            }
        }
        private string Irecord(string Query)
        {
            // This reads the first column of the first row only. The reader is closed before
            // returning, but it stays open if Read or GetValue throws.
            DbDataReader Registro =
                DataModulo.IConnection.LerDataReader(Query);
            Registro.Read();
            string retorno =
                Convert.ToString(Registro.GetValue(0));

            Registro.Close();
            return retorno;
        }

        #endregion
        #region retornos
        #region mod

        private void CmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                vTipoBusca = "PESSOA';  ID IN(SELECT Id FROM Clientes WHERE FilialId=" + DataModulo.vUsuario.FilialId + " And Codigo = '";
                CmBuscarCliente_Click(null, null);
                MontarConsultaCliente(Cliente);
            }
        }

        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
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
                CmBuscarProduto_Click(null, null);
                LerCondicao();
                LerModelo();
                CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
                CmModelo.SelectedValue = Convert.ToInt32(vOrcamento.TipoId);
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
                LerEstruturado();
            }
        }
        #endregion
        #endregion
        #region Setters
        private void CmId_Enter(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ObterPermissao();
            DataModulo.vAtualizarLiberacoes = false;
            Cursor.Current = Cursors.Default;
        }
        private void CmId_Leave(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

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

            if (CmId.Text.Contains(":")) // para abrir orçamento digitado sendo o NFX impresso já deixar aberto o orçamento/pedido: 123:123 
            {
                vOrcamento.Id = 0;

                CmConsultar_Click(null, null);
                BtGravarMemoria.BackColor = Color.FromArgb(DataModulo.vGeral.vR, DataModulo.vGeral.vG, DataModulo.vGeral.vB);
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }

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
        private void CmDescricao_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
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

        private void CmTipo_Leave(object sender, EventArgs e)
        {
            if (vOrcamento != null)
            {
                vOrcamento.Tipo = CmTipo.Text;

                ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            }
            grupo_Chave();
        }

        private void CmDesconto_Leave(object sender, EventArgs e)
        {
            // A changed discount turns the memory button Cyan, which marks the quote as needing a
            // full save.
            var antigo = vOrcamento.Desconto;
            var novo = DataModulo.RetornarValorDoSOLVERIA(CmDesconto.Text);
            if (novo != antigo)
            {
                BtGravarMemoria.BackColor = Color.Cyan;
                TbGravarMemoria.BackColor = Color.Gainsboro;
            }

            vOrcamento.Desconto = DataModulo.RetornarValorDoSOLVERIA(CmDesconto.Text);
            CmDesconto.Text = DataModulo.SOLVERIATexto(vOrcamento.Desconto);
            // The discount is also written to the field log under the current typed key.
            DataModulo.Gravar_Campos(CmId, DataModulo.vDigitado, DataModulo.SOLVERIATexto(vOrcamento.Desconto), Entidade.Orcamento, "Desconto");

            ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            TbGravarMemoria.BackColor = Color.Gainsboro;

        }

        private void CmVendedor_Leave(object sender, EventArgs e)
        {
            LerCliente();

            if (CmVendedores.SelectedValue == null)
                return;

            vOrcamento.VendedorId = Convert.ToInt32(CmVendedores.SelectedValue);

            ServicoOrcamento.Gravar(vOrcamento, vOrcamento.EstacaoWorkId);
            TbGravarMemoria.BackColor = Color.Gainsboro;

            grupo_Chave();
        }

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

        private void CmCodigoItem_Leave(object sender, EventArgs e)
        {
            if (CmEditarItem.Enabled == true)
            {
                if (CmCodigoItem.Text.Length > 0)
                {
                    if (CmCodigoItem.Text != ".")
                    {
                        vTipoBusca = "CODIGO';  ID IN(SELECT PedidosItensId FROM OrcamentosItensPedidos Where OrcamentoId IN (SELECT Id From Orcamentos WHERE Codigo = '";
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
                            CmUnidade.Text = ProdutosUnidade.Nome;
                            CmQuantidadeItem.Text = DataModulo.SOLVERIATexto(Itens[0].Quantidade);
                            CmQuantidadeTerceiro.Text = DataModulo.SOLVERIATexto(Itens[0].QuantidadeTerceiro);
                            CmPrecoItem.Text = DataModulo.SOLVERIATexto(Itens[0].Preco);
                            CmCodigoItem.Focus();
                            AtualizarGridItens(DataModulo);
                        }
                    }
                }
            }
        }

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
                        CmEditarItem.Enabled = true;
                    }
                }
                else { CmPrecoItem.Text = "0.00"; CmPrecoItem.SelectAll(); CmPrecoItem.Focus(); }
            }
        }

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

        private void CmDesconto_Enter(object sender, EventArgs e)
        {
            CmDesconto.SelectAll();
        }

        private void CmDesconto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
            {
                LerDesconto();
            }
        }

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
            CmQuantidade.Text = vOrcamento.Quantidade.ToString();
        }
        #endregion
        #region Ero
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            if (!DataModulo.EstaUsuarioLogado(this, DataModulo))
                return;

            Produto = null;
            string useProduto = "";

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
                    if (CmProduto.Text.Trim().StartsWith("'")) up = 1;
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
                    CmProduto.Text = (up > 0 ? "'" : "") + novo + "$" + DataModulo.vUsuario.Id.ToString() + fim;
                }
                // A code starting with ";" is stored whole in vUserProduto and replaced with the
                // marker ";USER" for the lookup that follows.
                if (CmProduto.Text.StartsWith(";"))
                {
                    DataModulo.vUserProduto = CmProduto.Text;
                    CmProduto.Text = ";USER";
                }
                else if (CmProduto.Text.Contains(":'"))
                {
                    // The text after the first ":" is used as the product code, and the original
                    // text is kept in useProduto so it can be restored when the lookup fails.
                    int first = CmProduto.Text.IndexOf(":") + 1;
                    int last = CmProduto.Text.Length;
                    string replace = CmProduto.Text.Substring(first, last - first);
                    useProduto = CmProduto.Text;
                    CmProduto.Text = replace;

                    if (CmProduto.Text.Contains("$") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "'01:80:91:" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                    if (CmProduto.Text.Contains("$")) CmProduto.Text = replace;
                    vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                    CmBuscarProduto_Click(null, null);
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

                        CmNomeItem.Text = "";
                        CmCodigoItem.Text = "";

                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
                        vOrcamentoItem.ProdutoUnidadeId = Convert.ToInt32(Produto.Tables[0].Rows[0].Field<string>("ProdutosUnidadesPadrao"));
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

                    useProduto = CmProduto.Text;
                    CmProduto.Text = replace;

                    if (CmProduto.Text.Contains("$") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "'01:80:91:" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                    if (CmProduto.Text.Contains("$")) CmProduto.Text = replace;

                    vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";
                    CmBuscarProduto_Click(null, null);
                    if (Produto == null)
                    {
                        LimparProduto();
                        CmProduto.Text = useProduto;
                        if (CmProduto.Text.StartsWith("'") && DataModulo.BuscarEvento(DataModulo, String.Format("Select distinct ([PrecisaDataLote]) from ProdutosLotesUsados where Codigo=(select Codigo from ProdutosIns where Id=(select ProdutoId from ProdutosLotes2 where Lote='{0}'))", replace.Replace("'", "''"))) == "Sim") CmProduto.Text = "" + DataModulo.MontarIntTexto(DataModulo.Getfilial());
                        // After a failed lookup, a quoted code is cleared so the field does not
                        // keep a search pattern.
                        if (CmProduto.Text.StartsWith("'")) CmProduto.Text = "";
                        CmProduto.SelectAll();
                        LerProduto();

                        // para imput de codigo da balança
                        if (DataModulo.vImputBalanca)
                        {
                            DataModulo.vQtdeEtiquetaBalanca = DataModulo.ServicoOperacao.ValorPorTag(Balanca(), 60, 5, true, DataModulo.vQtdeEtiquetaBalanca);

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
                        fm_QtdeBalanca(DataModulo);
                        Produto.Tables[0].Rows[0].SetField<string?>("Codigo", CmProduto.Text);
                        Produto.Tables[0].Rows[0].SetField<string?>("CodigoOriginal", useProduto);

                        EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens();
                        vOrcamentoItem.OrcamentoId = vOrcamento != null ? vOrcamento.Id : 0;
                        vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                        vOrcamentoItem.Codigo = Produto.Tables[0].Rows[0].Field<string>("Codigo");
                        vOrcamentoItem.Nome = Produto.Tables[0].Rows[0].Field<string>("Nome");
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
                                            Itens.Sort((x, y) => x.ProdutoId.CompareTo(y.ProdutoId));
                                            Itens.FirstOrDefault().USimage = image;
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

                        Produto = null;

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
                        if (ConfiguracaoVarejo(DataModulo, 19) == "Sim") // itens em loop Sim itens em baixo Nao
                        {
                            // serve para caixa rapido Sim Itens em baixo

                            List<object> itemsAdicionados = new List<object>();
                            // In edit mode, rows with Id == -1 are the lines not yet stored. The
                            // first of them is inserted straight into the grid's source collection
                            // instead of reloading the whole grid.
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

                                GridItens.SelectedItem = itemsAdicionados[0];
                            }
                        }
                        else if (ConfiguracaoVarejo(DataModulo, 19) == "Nao") // padrao pedido em baixo
                        {
                            // serve para caixa rapido Nao Itens no fim 

                            List<object> itemsAdicionados = new List<object>();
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
            grupo_Chave();
        }
        #endregion

        #region TorcedAngle
        private void BtSair_Click(object sender, EventArgs e)
        {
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
            this.Close();
        }
        #endregion
        #region itens
        #region grid
        private void CmExcluirItem_Click(object sender, EventArgs e)
        {
            if (CmExcluirEstaAtivo == false)
                return;
            if (GridItens.SelectedItem == null)
                return;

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
                int Ind = -1;

                // The value found is the Item number, which is then used as a list index. This
                // works only when Item numbers match list positions.
                foreach (EntOrcamentoItens est in Itens)
                    if (((ModOrcamentosItens)GridItens.SelectedItem).Item == est.Item)
                        Ind = est.Item;


                if (Ind != -1)
                {
                    Itens[Ind].Quantidade = - 1;
                    AtualizarGridItens(DataModulo);

                    // Deleting a parent line also marks every child with PaiId equal to it as
                    // deleted.
                    if (Itens[Ind].Estrutura == "Pai")
                    {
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

            GridItens.SelectedItem = null;
            GridItens.ClearSelection();
        }
        private void CmEditarItem_Click(object sender, EventArgs e)
        {
            if (CmEditarEstaAtivo == false)
                return;

            // "S9" sets every line's quantity to 0 instead of adding one.
            if (CmCodigoItem.Text == "S9")
            {
                foreach (EntOrcamentoItens item in Itens)
                    item.Quantidade = 0;

                AtualizarGridItens(DataModulo);
                CmEditarItem.Enabled = false;
            }
            else
            {
                vTipoBusca = "CODIGO';  ID IN(SELECT Id FROM ProdutosIns Where Codigo = '";

                CmProduto.Text = CmCodigoItem.Text;

                CmBuscarProduto_Click(null, null);

                if (Produto == null)
                {
                    CmCodigoItem.Focus();
                    return;
                }
                else
                {
                    CmNomeItem.Text = Produto.Tables[0].Rows[0].Field<string>("Nome");


                    double vQtdeSaldoConetner = 0;
                    double vQtdeSaldoContenedor = 0;

                    StaticDflsPlugin.CSharpServicoCyrelorORMDflsPluginRetorno plugin = StaticDflsPlugin.CSharpServicoCyrelorORMDflsPlugin.plug();
                    if (TpUtilitario.Maquina())
                    {
                        DataModulo.vDiretorioDeTrabalho = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
                        StaticDflsPluginTroca.CSharpServicoCyrelorORMDflsPluginRetorno pluginTroca = StaticDflsPluginTroca.CSharpServicoCyrelorORMDflsPlugin.plug();
                        vQtdeSaldoContenedor = pluginTroca.vQtdeSaldoContainer;
                        vQtdeSaldoConetner = pluginTroca.VQtdeSaldoConteiner;
                    }

                    foreach (var item in plugin.Retorno)
                    {
                        if (item.Id == vCmCliente.Id)
                        {
                            double vLimitePadrao = -1;

                            // When the container balances allow it, or the product and multiplier
                            // match, the swap entry fills in the item. A swap on the same day as
                            // the order only triggers a warning.
                            if ((vQtdeSaldoContenedor < vQtdeSaldoConetner && vQtdeSaldoContenedor >= vLimitePadrao) || item.NomeProduto == CmCodigoItem.Text && item.Multiplica != "0")
                            {
                                if (item.DataPedido.Substring(0, 8) == item.DataHora.Substring(0, 8))
                                {
                                    Alert.Show("Pedido de troca na data do pedido.\r\nAs informações repassadas abaixo referente a troca de baloes não seram validas.");
                                }
                                else if (item.NomeProduto == CmCodigoItem.Text)
                                {
                                    CmUnidade.Text = Produto.Tables[0].Rows[0].Field<string>("Unidade_Unidade");
                                    CmQuantidadeItem.Text = item.Multiplica;
                                    CmQuantidadeTerceiro.Text = "0,00";
                                    CmPrecoItem.Text = DataModulo.SOLVERIATexto(Produto.Tables[0].Rows[0].Field<decimal>("PrecoVenda"));
                                    CmCodigoItem.Focus();
                                }
                                else
                                {
                                    Alert.Show("Pedido de troca. Refia " + item.NumeroPedido + " Notas " + item.NumeroNota + " pendente. Devolver " + item.NomeProduto);
                                }
                            }
                            else break;
                        }
                    }




                    if (CmCodigoItem.Text != "DC" && CmCodigoItem.Text != "DC01" && CmCodigoItem.Text != "DC1")
                    {
                        // Quantity is required only when there are lines with grade 0 and the code
                        // starts with 0 or 1, or is "Teste", and setting 96 asks for it.
                        if (TheCompetition() && (CmCodigoItem.Text[0] == '1' || CmCodigoItem.Text[0] == '0' || CmCodigoItem.Text == "Teste"))
                        {
                            if (ConfiguracaoVarejo(DataModulo, 96) == "Sim" || ConfiguracaoVarejo(DataModulo, 96) == "Quantidade")
                                if (DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeItem.Text) <= 0)
                                {
                                    Alert.Show("Informe a Quantidade.");
                                    CmQuantidadeItem.Focus();
                                    return;
                                }
                        }
                    }


                    if (ConfiguracaoVarejo(DataModulo, 96) == "Sim" || ConfiguracaoVarejo(DataModulo, 96) == "Preço")
                        if (DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text) <= 0)
                        {
                            Alert.Show("Informe o Preço.");
                            CmPrecoItem.Focus();
                            return;
                        }

                    EntOrcamentoItens vOrcamentoItem = new EntOrcamentoItens(); // dispara atualizar caminho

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
                    vOrcamentoItem.OrcamentoId = vOrcamento == null ? 0 : vOrcamento.Id;
                    vOrcamentoItem.ProdutoId = Produto.Tables[0].Rows[0].Field<int>("Id");
                    vOrcamentoItem.Codigo = CmCodigoItem.Text;
                    vOrcamentoItem.Nome = CmNomeItem.Text;
                    // pega da lista o id da tabela produtounidades
                    vOrcamentoItem.ProdutoUnidadeId = Convert.ToInt32(cm_ProdutoPai == null ? 0 : cm_ProdutoPai.UnidadeId);
                    vOrcamentoItem.Quantidade = DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeItem.Text);
                    vOrcamentoItem.QuantidadeTerceiro = DataModulo.RetornarValorDoSOLVERIA(CmQuantidadeTerceiro.Text);
                    vOrcamentoItem.Preco = DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text);
                    // criar eventos financeiros
                    if (ConfiguracaoVarejo(DataModulo, 78) == "Sim" && vOrcamento.VendaId == 0)
                    {
                        var vPlanoConta = ServicoPlanoConta.Localizar(Produto.Tables[0].Rows[0].Field<int>("PlanoContaId"));
                        var vPlanoContaId = Produto.Tables[0].Rows[0].Field<int>("PlanoContaId");
                        if (vPlanoConta == null)
                        {
                            Produto = null;
                            Alert.Show("Este produto está sem Conta!");
                            return;
                        }

                        vOrcamentoItem.EventoFinanceiroId = Produto.Tables[0].Rows[0].Field<int>("PlanoContaId");
                        vOrcamentoItem.ProdutoLoteId = 0;
                        vOrcamentoItem.ValorFinanceiro = DataModulo.RetornarValorDoSOLVERIA(CmPrecoItem.Text) * vOrcamentoItem.Quantidade;
                    }
                    else
                    {
                        vOrcamentoItem.EventoFinanceiroId = 0;
                        vOrcamentoItem.ProdutoLoteId = 0;
                        vOrcamentoItem.ValorFinanceiro = 0;
                    }

                    vOrcamentoItem.ParametroGrade = 0;
                    vOrcamentoItem.Item = Convert.ToInt16(vOrcamentoItem == null ? 0 : vOrcamentoItem.Item);
                    vOrcamentoItem.OrcamentoItemId = 0;

                    Itens.Add(vOrcamentoItem);

                    AtualizarGridItens(DataModulo);
                    CalcularESalvarValor();
                    if(TheCompetition() && vOrcamento.VendaId == 0)
                        GridItens_CurrentCellKeyUp(sender, null);
                }
            }

            LimparItens();
            CmCodigoItem.Focus();
            BtSair.Focus();
        }
        #endregion

        #region DF
        public bool TheCompetition()
        {
            // This is true as soon as any line has ParametroGrade 0.
            return Itens.Where(x => x.ParametroGrade == 0).Count() > 0;
        }
        #endregion
        #region Tag aba Serie
        private void AbaSerie()
        {
            if (CmId.Text.Trim().Length >= 1)
            {
                if (Itens != null && Itens.Count > 0)
                {
                    foreach (var item in Itens)
                    {
                        vEvolucao = null;
                        // Only lines linked to a service-order item produce an evolution, and the
                        // link is then cleared so the same line is not recorded twice.
                        if (item.OsItemId != 0)
                        {
                            vEvolucao = new EntEvolucao();
                            vEvolucao.Id = 0;
                            vEvolucao.EstacaoWorkId = DataModulo.vEstacaoWorkId;
                            vEvolucao.Data = vOrcamento.Data;
                            vEvolucao.OperadorId = DataModulo.vCmUsuario.Id;
                            vEvolucao.Acao = "Lançado do Modelo";
                            vEvolucao.Diagnostico = "Lançado do Modelo";
                            vEvolucao.FaseId = vOrcamento.FaseId;
                            vEvolucao.EntidadeId = Convert.ToInt32(Entidade.Orcamento);
                            vEvolucao.EstacaoWorkEntidade = vOrcamento.EstacaoWorkId;
                            vEvolucao.DataBancoEntidade = vOrcamento.DataBancoOrcamento;
                            vEvolucao.TabelaId = item.Id;
                            vEvolucao.ProdutoItemId = item.OsItemId;
                            vEvolucao.Motivo = "*";
                            vEvolucao.RelatorioId = item.OsId;
                            vEvolucao.Complemento = "";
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

        private void fm_TimerBalanca(EntOrcamentoItens vOrcamentoItem)
        {
            // A Cyan memory button means the quote is not fully stored, so it is reloaded and
            // saved before the weight is added.
            if (TbGravarMemoria.BackColor == Color.Cyan)
                fm_GravarBalanca();
            if (MenuPrincipalBalanca != null && Fm_Serial.Name == Name)
            {

                vLinhaItensBalanca = null;
                DataModulo.vQtdeEtiquetaBalanca = 0;
                var conVal = ConfiguracaoVarejo(DataModulo, 343);
                string[] conSplit = null;
                // Setting 343 holds two factors written as "n:f". "Nao" stands in for both factors
                // being 100.
                conSplit = conVal != "Nao" ? conVal.Split(':') : new string[] { "100", "100" };
                var conN = conVal != "Nao" ? conSplit[0] : "100";
                var conF = conVal != "Nao" ? conSplit[1] : "100";
                // The measured weight is scaled by n * f / 10000, so "100:100" leaves it
                // unchanged, and "50:100" halves it, turning 2.00 into 1.00. A reading of "0.00"
                // is treated as 1 so an empty scale never produces a zero quantity. decimal.Parse
                // uses the current culture, so the reading must be in that culture's format.
                DataModulo.vPesoMedido = (decimal.Parse(DataModulo.vPesoMedido == "0.00" ? "1" : DataModulo.vPesoMedido) * (decimal)(Convert.ToDouble(conN) * Convert.ToDouble(conF) / 10000)).ToString(); // proteção para não dar erro dizer que está pesando 0,00
                DataModulo.vPesoPorUnidade = "";
                CmQuantidade.Text = DataModulo.vPesoMedido.ToString();
                // The weight is reset after use, so the next timer tick only adds a new reading
                // and never the same one twice.
                DataModulo.vPesoMedido = "0.00";

                if (ConfiguracaoVarejo(DataModulo, 59) == "Sim")
                {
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
                        // This merge leaves out ParametroGrade, unlike the product-entry path.
                        foreach (var item in Itens.Where(x => x.ProdutoId == vOrcamentoItem.ProdutoId && x.PaiId == vOrcamentoItem.PaiId && x.Moeda == vOrcamentoItem.Moeda && x.QuantidadeTerceiro == vOrcamentoItem.QuantidadeTerceiro && x.OrcamentoId == vOrcamentoItem.OrcamentoId)) item.Quantidade = item.Quantidade + vOrcamentoItem.Quantidade;
                    }
                }
                else
                {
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
                LimparProduto();
                AtualizarGridItens(DataModulo);
                CalcularESalvarValor();
            }
        }

        public void fm_GravarBalanca()
        {
            CmId.Text = vOrcamento.EstacaoWorkId + ":" + vOrcamento.DataBancoOrcamento;
            // The quote is searched by station and number. No result leaves the screen unchanged.
            vTipoBusca = "Generica';  FILTRO FT  WHERE Id>0 AND T.EstacaoWorkId = " + vOrcamento.EstacaoWorkId + " AND T.Numero = ";
            BuscarOrcamento();
            if (Orcamento == null)
            {
                return;
            }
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

            CmCondicao.SelectedValue = Convert.ToInt32(vOrcamento.CondicaoId);
            AtualizarGridItens(DataModulo);
            CmData.Text = vOrcamento.Data.ToString("yyyyMMdd");
            CmDataValidade.Text = vOrcamento.DataValidade.ToString("yyyyMMdd");
            CmGravarEstaAtivo = true;
            vMostrar = "N";
            EditarHabilitado(true);
            CmExcluirEstaAtivo = true;
            CmExcluirItem.Enabled = true;
            CmDesconto.Focus();

            LimparProduto();
            CmProduto.Focus();

            if (vOrcamento != null)
            {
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

        private void InitializeComponent()
        {
            components = new Container();
            CmFuncoes = new ComboBox();
            cmTip = new System.Windows.Forms.ToolTip(components);
            CmErro = new ErrorProvider(components);
            label1 = new Label();
            CmData = new DateTimePicker();
            label34 = new Label();
            label36 = new Label();
            CmDescricao = new TextBox();
            CmFilial = new ComboBox();
            label17 = new Label();
            CmTipo = new ComboBox();
            label2 = new Label();
            CmCliente = new TextBox();
            label11 = new Label();
            label15 = new Label();
            CmVendedores = new ComboBox();
            CmCorretor = new TextBox();
            label3 = new Label();
            CmDataValidade = new DateTimePicker();
            label4 = new Label();
            CmClienteNome = new Label();
            CmCorretorNome = new Label();
            label5 = new Label();
            CmProduto = new TextBox();
            label6 = new Label();
            CmQuantidade = new TextBox();
            label7 = new Label();
            label8 = new Label();
            label9 = new Label();
            label10 = new Label();
            label12 = new Label();
            label13 = new Label();
            CmDesconto = new TextBox();
            label14 = new Label();
            CmBuscarInsumos = new Button();
            BtExcluir = new Button();
            BtSair = new Button();
            CmProdutoNome = new TextBox();
            BtGravar = new Button();
            BtAutorizar = new Button();
            BtImprimir = new Button();
            CmModelo = new ComboBox();
            label16 = new Label();
            label45 = new Label();
            CmCondicao = new ComboBox();
            CmId = new TextBox();
            TabTab = new TabControl();
            TabAbaItens = new TabPage();
            GridItens = new SfDataGrid();
            CmExcluirItem = new Button();
            CmEditarItem = new Button();
            label24 = new Label();
            CmPrecoItem = new TextBox();
            label18 = new Label();
            CmQuantidadeTerceiro = new TextBox();
            CmUnidade = new Label();
            label21 = new Label();
            CmQuantidadeItem = new TextBox();
            label22 = new Label();
            CmNomeItem = new TextBox();
            label23 = new Label();
            CmCodigoItem = new TextBox();
            TabAbaEvolucao = new TabPage();
            label26 = new Label();
            TbAcao = new TextBox();
            label25 = new Label();
            TbDiagnostico = new TextBox();
            label20 = new Label();
            TbMotivo = new TextBox();
            TabAbaSerie = new TabPage();
            label27 = new Label();
            TbSeries = new TextBox();
            TabAbaSolicitacao = new TabPage();
            BtCalcularSolicitacoes = new Button();
            label38 = new Label();
            GridSolicitacoes = new SfDataGrid();
            CmGerarSolicitacoes = new Button();
            TabAbaMemoria = new TabPage();
            TbGravarMemoria = new Button();
            label29 = new Label();
            CbCCustoInicial = new ComboBox();
            label30 = new Label();
            CbOperacaoInicial = new ComboBox();
            label19 = new Label();
            CbCondicaoInicial = new ComboBox();
            CbModeloInicial = new ComboBox();
            label28 = new Label();
            LbCorretorInicial = new Label();
            LbClienteInicial = new Label();
            TbCorretorInicial = new TextBox();
            label31 = new Label();
            TbClienteInicial = new TextBox();
            label32 = new Label();
            label33 = new Label();
            CbVendedorInicial = new ComboBox();
            CbFilialInicial = new ComboBox();
            label37 = new Label();
            TbOS = new TextBoxExt();
            TbValorFinal = new TextBoxExt();
            TbVrTotal = new TextBoxExt();
            TbVrPecas = new TextBoxExt();
            TbVrServico = new TextBoxExt();
            TbPedido = new TextBoxExt();
            label35 = new Label();
            CbCCusto = new ComboBox();
            ((ISupportInitialize)CmErro).BeginInit();
            TabTab.SuspendLayout();
            TabAbaItens.SuspendLayout();
            ((ISupportInitialize)GridItens).BeginInit();
            TabAbaEvolucao.SuspendLayout();
            TabAbaSerie.SuspendLayout();
            TabAbaSolicitacao.SuspendLayout();
            ((ISupportInitialize)GridSolicitacoes).BeginInit();
            TabAbaMemoria.SuspendLayout();
            ((ISupportInitialize)TbOS).BeginInit();
            ((ISupportInitialize)TbValorFinal).BeginInit();
            ((ISupportInitialize)TbVrTotal).BeginInit();
            ((ISupportInitialize)TbVrPecas).BeginInit();
            ((ISupportInitialize)TbVrServico).BeginInit();
            ((ISupportInitialize)TbPedido).BeginInit();
            SuspendLayout();
            // CmFuncoes
            CmFuncoes.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmFuncoes.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmFuncoes.BackColor = Color.FromArgb(255, 255, 192);
            CmFuncoes.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFuncoes.DropDownWidth = 300;
            CmFuncoes.FlatStyle = FlatStyle.Flat;
            CmFuncoes.Font = new Font("Microsoft Sans Serif", 9f);
            CmFuncoes.FormattingEnabled = true;
            CmFuncoes.Location = new Point(830, 22);
            CmFuncoes.Margin = new Padding(2, 3, 2, 3);
            CmFuncoes.Name = "CmFuncoes";
            CmFuncoes.Size = new Size(154, 23);
            CmFuncoes.TabIndex = 32;
            CmFuncoes.TabStop = false;
            CmFuncoes.SelectedIndexChanged += CbFuncoes_SelectedIndexChanged;
            // cmTip
            cmTip.IsBalloon = true;
            cmTip.ShowAlways = true;
            // CmErro
            CmErro.ContainerControl = this;
            // label1
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9f);
            label1.Location = new Point(13, 15);
            label1.Margin = new Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new Size(17, 15);
            label1.TabIndex = 0;
            label1.Text = "Id";
            // CmData
            CmData.CustomFormat = "";
            CmData.Font = new Font("Microsoft Sans Serif", 9f);
            CmData.Format = DateTimePickerFormat.Short;
            CmData.Location = new Point(466, 87);
            CmData.Margin = new Padding(4, 3, 4, 3);
            CmData.Name = "CmData";
            CmData.Size = new Size(101, 21);
            CmData.TabIndex = 26;
            CmData.Leave += CmData_Leave;
            // label34
            label34.AutoSize = true;
            label34.Font = new Font("Microsoft Sans Serif", 9f);
            label34.Location = new Point(430, 90);
            label34.Margin = new Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new Size(33, 15);
            label34.TabIndex = 25;
            label34.Text = "Data";
            // label36
            label36.AutoSize = true;
            label36.Font = new Font("Microsoft Sans Serif", 9f);
            label36.Location = new Point(401, 137);
            label36.Margin = new Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new Size(62, 15);
            label36.TabIndex = 29;
            label36.Text = "Descrição";
            // CmDescricao
            CmDescricao.Font = new Font("Microsoft Sans Serif", 9f);
            CmDescricao.Location = new Point(466, 137);
            CmDescricao.Margin = new Padding(2, 3, 2, 3);
            CmDescricao.MaxLength = 4800;
            CmDescricao.Multiline = true;
            CmDescricao.Name = "CmDescricao";
            CmDescricao.ScrollBars = ScrollBars.Vertical;
            CmDescricao.Size = new Size(311, 82);
            CmDescricao.TabIndex = 30;
            CmDescricao.Leave += CmDescricao_Leave;
            // CmFilial
            CmFilial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmFilial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmFilial.BackColor = Color.FromArgb(255, 255, 192);
            CmFilial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFilial.DropDownWidth = 300;
            CmFilial.FlatStyle = FlatStyle.Flat;
            CmFilial.Font = new Font("Microsoft Sans Serif", 9f);
            CmFilial.FormattingEnabled = true;
            CmFilial.Location = new Point(86, 41);
            CmFilial.Margin = new Padding(2, 3, 2, 3);
            CmFilial.Name = "CmFilial";
            CmFilial.Size = new Size(235, 23);
            CmFilial.TabIndex = 3;
            CmFilial.Leave += CmFilial_Leave;
            // label17
            label17.AutoSize = true;
            label17.Font = new Font("Microsoft Sans Serif", 9f);
            label17.Location = new Point(13, 45);
            label17.Margin = new Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new Size(33, 15);
            label17.TabIndex = 2;
            label17.Text = "Filial";
            // CmTipo
            CmTipo.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmTipo.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmTipo.BackColor = Color.FromArgb(255, 255, 192);
            CmTipo.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipo.DropDownWidth = 300;
            CmTipo.FlatStyle = FlatStyle.Flat;
            CmTipo.Font = new Font("Microsoft Sans Serif", 9f);
            CmTipo.FormattingEnabled = true;
            CmTipo.Location = new Point(86, 72);
            CmTipo.Margin = new Padding(2, 3, 2, 3);
            CmTipo.Name = "CmTipo";
            CmTipo.Size = new Size(235, 23);
            CmTipo.TabIndex = 5;
            CmTipo.Leave += CmTipo_Leave;
            // label2
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9f);
            label2.Location = new Point(13, 76);
            label2.Margin = new Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new Size(31, 15);
            label2.TabIndex = 4;
            label2.Text = "Tipo";
            // CmCliente
            CmCliente.CharacterCasing = CharacterCasing.Upper;
            CmCliente.Font = new Font("Microsoft Sans Serif", 9f);
            CmCliente.Location = new Point(86, 103);
            CmCliente.Margin = new Padding(4, 3, 4, 3);
            CmCliente.MaxLength = 16;
            CmCliente.Name = "CmCliente";
            CmCliente.Size = new Size(72, 21);
            CmCliente.TabIndex = 7;
            CmCliente.KeyDown += CmCliente_KeyDown;
            CmCliente.Leave += CmCliente_Leave;
            // label11
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 9f);
            label11.Location = new Point(13, 106);
            label11.Margin = new Padding(4, 0, 4, 0);
            label11.Name = "label11";
            label11.Size = new Size(45, 15);
            label11.TabIndex = 6;
            label11.Text = "Cliente";
            // label15
            label15.AutoSize = true;
            label15.Font = new Font("Microsoft Sans Serif", 9f);
            label15.Location = new Point(13, 136);
            label15.Margin = new Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new Size(60, 15);
            label15.TabIndex = 9;
            label15.Text = "Vendedor";
            // CmVendedores
            CmVendedores.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmVendedores.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmVendedores.BackColor = Color.FromArgb(255, 255, 192);
            CmVendedores.DropDownStyle = ComboBoxStyle.DropDownList;
            CmVendedores.DropDownWidth = 300;
            CmVendedores.FlatStyle = FlatStyle.Flat;
            CmVendedores.Font = new Font("Microsoft Sans Serif", 9f);
            CmVendedores.FormattingEnabled = true;
            CmVendedores.Location = new Point(86, 132);
            CmVendedores.Margin = new Padding(2, 3, 2, 3);
            CmVendedores.Name = "CmVendedores";
            CmVendedores.Size = new Size(235, 23);
            CmVendedores.TabIndex = 10;
            CmVendedores.Leave += CmVendedor_Leave;
            // CmCorretor
            CmCorretor.CharacterCasing = CharacterCasing.Upper;
            CmCorretor.Font = new Font("Microsoft Sans Serif", 9f);
            CmCorretor.Location = new Point(86, 163);
            CmCorretor.Margin = new Padding(4, 3, 4, 3);
            CmCorretor.MaxLength = 16;
            CmCorretor.Name = "CmCorretor";
            CmCorretor.Size = new Size(72, 21);
            CmCorretor.TabIndex = 12;
            CmCorretor.KeyDown += CmCorretor_KeyDown;
            CmCorretor.Leave += CmCorretor_Leave;
            // label3
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9f);
            label3.Location = new Point(13, 166);
            label3.Margin = new Padding(4, 0, 4, 0);
            label3.Name = "label3";
            label3.Size = new Size(51, 15);
            label3.TabIndex = 11;
            label3.Text = "Corretor";
            // CmDataValidade
            CmDataValidade.CustomFormat = "";
            CmDataValidade.Font = new Font("Microsoft Sans Serif", 9f);
            CmDataValidade.Format = DateTimePickerFormat.Short;
            CmDataValidade.Location = new Point(466, 112);
            CmDataValidade.Margin = new Padding(4, 3, 4, 3);
            CmDataValidade.Name = "CmDataValidade";
            CmDataValidade.Size = new Size(101, 21);
            CmDataValidade.TabIndex = 28;
            CmDataValidade.Leave += CmDataValidade_Leave;
            // label4
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9f);
            label4.Location = new Point(408, 115);
            label4.Margin = new Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new Size(55, 15);
            label4.TabIndex = 27;
            label4.Text = "Validade";
            // CmClienteNome
            CmClienteNome.AutoSize = true;
            CmClienteNome.Font = new Font("Microsoft Sans Serif", 9f);
            CmClienteNome.Location = new Point(166, 106);
            CmClienteNome.Margin = new Padding(4, 0, 4, 0);
            CmClienteNome.MaximumSize = new Size(175, 0);
            CmClienteNome.Name = "CmClienteNome";
            CmClienteNome.Size = new Size(45, 15);
            CmClienteNome.TabIndex = 8;
            CmClienteNome.Text = "Cliente";
            // CmCorretorNome
            CmCorretorNome.AutoSize = true;
            CmCorretorNome.Font = new Font("Microsoft Sans Serif", 9f);
            CmCorretorNome.Location = new Point(166, 166);
            CmCorretorNome.Margin = new Padding(4, 0, 4, 0);
            CmCorretorNome.Name = "CmCorretorNome";
            CmCorretorNome.Size = new Size(51, 15);
            CmCorretorNome.TabIndex = 13;
            CmCorretorNome.Text = "Corretor";
            // label5
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9f);
            label5.Location = new Point(371, 15);
            label5.Margin = new Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new Size(92, 15);
            label5.TabIndex = 20;
            label5.Text = "Produto (F1/F6)";
            // CmProduto
            CmProduto.CharacterCasing = CharacterCasing.Upper;
            CmProduto.Font = new Font("Microsoft Sans Serif", 9f);
            CmProduto.Location = new Point(466, 12);
            CmProduto.Margin = new Padding(2, 3, 2, 3);
            CmProduto.MaxLength = 25;
            CmProduto.Name = "CmProduto";
            CmProduto.Size = new Size(79, 21);
            CmProduto.TabIndex = 21;
            CmProduto.KeyDown += CmProduto_KeyDown;
            CmProduto.Leave += CmProduto_Leave;
            // label6
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9f);
            label6.Location = new Point(392, 65);
            label6.Margin = new Padding(2, 0, 2, 0);
            label6.Name = "label6";
            label6.Size = new Size(71, 15);
            label6.TabIndex = 23;
            label6.Text = "Quantidade";
            // CmQuantidade
            CmQuantidade.CharacterCasing = CharacterCasing.Upper;
            CmQuantidade.Font = new Font("Microsoft Sans Serif", 9f);
            CmQuantidade.Location = new Point(466, 62);
            CmQuantidade.Margin = new Padding(2, 3, 2, 3);
            CmQuantidade.MaxLength = 16;
            CmQuantidade.Name = "CmQuantidade";
            CmQuantidade.Size = new Size(101, 21);
            CmQuantidade.TabIndex = 24;
            CmQuantidade.TextAlign = HorizontalAlignment.Right;
            CmQuantidade.Leave += CmQuantidade_Leave;
            // label7
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9f);
            label7.Location = new Point(865, 74);
            label7.Margin = new Padding(2, 0, 2, 0);
            label7.Name = "label7";
            label7.Size = new Size(24, 15);
            label7.TabIndex = 33;
            label7.Text = "OS";
            // label8
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9f);
            label8.Location = new Point(843, 100);
            label8.Margin = new Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new Size(46, 15);
            label8.TabIndex = 35;
            label8.Text = "Pedido";
            // label9
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9f);
            label9.Location = new Point(836, 126);
            label9.Margin = new Padding(2, 0, 2, 0);
            label9.Name = "label9";
            label9.Size = new Size(53, 15);
            label9.TabIndex = 37;
            label9.Text = "Serviços";
            // label10
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 9f);
            label10.Location = new Point(848, 152);
            label10.Margin = new Padding(2, 0, 2, 0);
            label10.Name = "label10";
            label10.Size = new Size(41, 15);
            label10.TabIndex = 39;
            label10.Text = "Peças";
            // label12
            label12.AutoSize = true;
            label12.Font = new Font("Microsoft Sans Serif", 9f);
            label12.Location = new Point(844, 178);
            label12.Margin = new Padding(2, 0, 2, 0);
            label12.Name = "label12";
            label12.Size = new Size(45, 15);
            label12.TabIndex = 41;
            label12.Text = "Parcial";
            // label13
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 9f);
            label13.Location = new Point(830, 203);
            label13.Margin = new Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new Size(59, 15);
            label13.TabIndex = 43;
            label13.Text = "Desconto";
            // CmDesconto
            CmDesconto.CharacterCasing = CharacterCasing.Upper;
            CmDesconto.Font = new Font("Microsoft Sans Serif", 9f);
            CmDesconto.Location = new Point(890, 200);
            CmDesconto.Margin = new Padding(2, 3, 2, 3);
            CmDesconto.MaxLength = 16;
            CmDesconto.Name = "CmDesconto";
            CmDesconto.Size = new Size(93, 21);
            CmDesconto.TabIndex = 44;
            CmDesconto.TabStop = false;
            CmDesconto.TextAlign = HorizontalAlignment.Right;
            CmDesconto.Leave += CmDesconto_Leave;
            // label14
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 9f);
            label14.Location = new Point(854, 227);
            label14.Margin = new Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new Size(35, 15);
            label14.TabIndex = 45;
            label14.Text = "Valor";
            // CmBuscarInsumos
            CmBuscarInsumos.BackColor = SystemColors.ControlLightLight;
            CmBuscarInsumos.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            CmBuscarInsumos.Image = TortaVio.Properties.Resources.Importar;
            CmBuscarInsumos.ImageAlign = ContentAlignment.MiddleLeft;
            CmBuscarInsumos.Location = new Point(466, 223);
            CmBuscarInsumos.Margin = new Padding(2, 3, 2, 3);
            CmBuscarInsumos.Name = "CmBuscarInsumos";
            CmBuscarInsumos.Size = new Size(312, 54);
            CmBuscarInsumos.TabIndex = 31;
            CmBuscarInsumos.Text = "Buscar Ficha Técnica ou Composição";
            CmBuscarInsumos.UseVisualStyleBackColor = false;
            CmBuscarInsumos.Click += CmBuscarInsumos_Click;
            // BtExcluir
            BtExcluir.BackColor = SystemColors.ControlLightLight;
            BtExcluir.FlatStyle = FlatStyle.Flat;
            BtExcluir.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            BtExcluir.Image = TortaVio.Properties.Resources.Excluir;
            BtExcluir.ImageAlign = ContentAlignment.MiddleLeft;
            BtExcluir.Location = new Point(1034, 65);
            BtExcluir.Margin = new Padding(2, 3, 2, 3);
            BtExcluir.Name = "BtExcluir";
            BtExcluir.Size = new Size(139, 53);
            BtExcluir.TabIndex = 62;
            BtExcluir.Text = "E&xcluir";
            BtExcluir.TextAlign = ContentAlignment.MiddleRight;
            BtExcluir.UseVisualStyleBackColor = false;
            BtExcluir.Click += CmExcluir_Click;
            // BtSair
            BtSair.BackColor = SystemColors.ControlLightLight;
            BtSair.FlatStyle = FlatStyle.Flat;
            BtSair.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            BtSair.Image = TortaVio.Properties.Resources.Sair;
            BtSair.ImageAlign = ContentAlignment.MiddleLeft;
            BtSair.Location = new Point(1034, 233);
            BtSair.Margin = new Padding(2, 3, 2, 3);
            BtSair.Name = "BtSair";
            BtSair.Size = new Size(139, 53);
            BtSair.TabIndex = 65;
            BtSair.Text = "&Sair";
            BtSair.TextAlign = ContentAlignment.MiddleRight;
            BtSair.UseVisualStyleBackColor = false;
            BtSair.Click += BtSair_Click;
            // CmProdutoNome
            CmProdutoNome.Font = new Font("Microsoft Sans Serif", 9f);
            CmProdutoNome.Location = new Point(466, 37);
            CmProdutoNome.Margin = new Padding(2, 3, 2, 3);
            CmProdutoNome.MaxLength = 120;
            CmProdutoNome.Name = "CmProdutoNome";
            CmProdutoNome.Size = new Size(311, 21);
            CmProdutoNome.TabIndex = 22;
            // BtGravar
            BtGravar.BackColor = SystemColors.ControlLightLight;
            BtGravar.FlatStyle = FlatStyle.Flat;
            BtGravar.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            BtGravar.Image = TortaVio.Properties.Resources.Gravar;
            BtGravar.ImageAlign = ContentAlignment.MiddleLeft;
            BtGravar.Location = new Point(1034, 9);
            BtGravar.Margin = new Padding(2, 3, 2, 3);
            BtGravar.Name = "BtGravar";
            BtGravar.Size = new Size(139, 53);
            BtGravar.TabIndex = 61;
            BtGravar.Text = "&Gravar";
            BtGravar.TextAlign = ContentAlignment.MiddleRight;
            BtGravar.UseVisualStyleBackColor = false;
            BtGravar.Click += CmGravar_Click;
            // BtAutorizar
            BtAutorizar.BackColor = SystemColors.ControlLightLight;
            BtAutorizar.FlatStyle = FlatStyle.Flat;
            BtAutorizar.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            BtAutorizar.Image = TortaVio.Properties.Resources.Desbloquear;
            BtAutorizar.ImageAlign = ContentAlignment.MiddleLeft;
            BtAutorizar.Location = new Point(1034, 121);
            BtAutorizar.Margin = new Padding(2, 3, 2, 3);
            BtAutorizar.Name = "BtAutorizar";
            BtAutorizar.Size = new Size(139, 53);
            BtAutorizar.TabIndex = 63;
            BtAutorizar.Text = "&Autorizar";
            BtAutorizar.TextAlign = ContentAlignment.MiddleRight;
            BtAutorizar.UseVisualStyleBackColor = false;
            BtAutorizar.Click += CmAutorizar_Click;
            // BtImprimir
            BtImprimir.BackColor = SystemColors.ControlLightLight;
            BtImprimir.FlatStyle = FlatStyle.Flat;
            BtImprimir.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold);
            BtImprimir.Image = TortaVio.Properties.Resources.Imprimir;
            BtImprimir.ImageAlign = ContentAlignment.MiddleLeft;
            BtImprimir.Location = new Point(1034, 177);
            BtImprimir.Margin = new Padding(2, 3, 2, 3);
            BtImprimir.Name = "BtImprimir";
            BtImprimir.Size = new Size(139, 53);
            BtImprimir.TabIndex = 64;
            BtImprimir.Text = "&Imprimir";
            BtImprimir.TextAlign = ContentAlignment.MiddleRight;
            BtImprimir.UseVisualStyleBackColor = false;
            BtImprimir.Click += CmImprimir_Click;
            // CmModelo
            CmModelo.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmModelo.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmModelo.BackColor = Color.FromArgb(255, 255, 192);
            CmModelo.DropDownWidth = 350;
            CmModelo.FlatStyle = FlatStyle.Flat;
            CmModelo.Font = new Font("Microsoft Sans Serif", 9f);
            CmModelo.FormattingEnabled = true;
            CmModelo.Location = new Point(87, 192);
            CmModelo.Margin = new Padding(2, 3, 2, 3);
            CmModelo.Name = "CmModelo";
            CmModelo.Size = new Size(235, 23);
            CmModelo.TabIndex = 15;
            // label16
            label16.AutoSize = true;
            label16.Font = new Font("Microsoft Sans Serif", 9f);
            label16.Location = new Point(13, 196);
            label16.Margin = new Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new Size(49, 15);
            label16.TabIndex = 14;
            label16.Text = "Modelo";
            // label45
            label45.AutoSize = true;
            label45.Font = new Font("Microsoft Sans Serif", 9f);
            label45.Location = new Point(14, 227);
            label45.Margin = new Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new Size(59, 15);
            label45.TabIndex = 16;
            label45.Text = "Condição";
            // CmCondicao
            CmCondicao.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCondicao.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCondicao.BackColor = Color.FromArgb(255, 255, 192);
            CmCondicao.DisplayMember = "None";
            CmCondicao.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCondicao.FlatStyle = FlatStyle.Flat;
            CmCondicao.Font = new Font("Microsoft Sans Serif", 9f);
            CmCondicao.FormattingEnabled = true;
            CmCondicao.Location = new Point(87, 223);
            CmCondicao.Margin = new Padding(2, 3, 2, 3);
            CmCondicao.Name = "CmCondicao";
            CmCondicao.Size = new Size(235, 23);
            CmCondicao.TabIndex = 17;
            // CmId
            CmId.CharacterCasing = CharacterCasing.Upper;
            CmId.Font = new Font("Microsoft Sans Serif", 9f);
            CmId.Location = new Point(86, 12);
            CmId.Margin = new Padding(4, 3, 4, 3);
            CmId.MaxLength = 6;
            CmId.Name = "CmId";
            CmId.Size = new Size(72, 21);
            CmId.TabIndex = 1;
            CmId.TextAlign = HorizontalAlignment.Right;
            CmId.Enter += CmId_Enter;
            CmId.KeyDown += CmId_KeyDown;
            CmId.Leave += CmId_Leave;
            // TabTab
            TabTab.Appearance = TabAppearance.Buttons;
            TabTab.Controls.Add(TabAbaItens);
            TabTab.Controls.Add(TabAbaEvolucao);
            TabTab.Controls.Add(TabAbaSerie);
            TabTab.Controls.Add(TabAbaSolicitacao);
            TabTab.Controls.Add(TabAbaMemoria);
            TabTab.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            TabTab.Location = new Point(7, 293);
            TabTab.Name = "TabTab";
            TabTab.SelectedIndex = 0;
            TabTab.Size = new Size(1170, 356);
            TabTab.TabIndex = 66;
            // TabAbaItens
            TabAbaItens.Controls.Add(GridItens);
            TabAbaItens.Controls.Add(CmExcluirItem);
            TabAbaItens.Controls.Add(CmEditarItem);
            TabAbaItens.Controls.Add(label24);
            TabAbaItens.Controls.Add(CmPrecoItem);
            TabAbaItens.Controls.Add(label18);
            TabAbaItens.Controls.Add(CmQuantidadeTerceiro);
            TabAbaItens.Controls.Add(CmUnidade);
            TabAbaItens.Controls.Add(label21);
            TabAbaItens.Controls.Add(CmQuantidadeItem);
            TabAbaItens.Controls.Add(label22);
            TabAbaItens.Controls.Add(CmNomeItem);
            TabAbaItens.Controls.Add(label23);
            TabAbaItens.Controls.Add(CmCodigoItem);
            TabAbaItens.Location = new Point(4, 32);
            TabAbaItens.Name = "TabAbaItens";
            TabAbaItens.Padding = new Padding(3);
            TabAbaItens.Size = new Size(1162, 320);
            TabAbaItens.TabIndex = 0;
            TabAbaItens.Text = "Itens";
            TabAbaItens.UseVisualStyleBackColor = true;
            // GridItens
            GridItens.AccessibleName = "Table";
            GridItens.AllowDraggingColumns = true;
            GridItens.AllowEditing = false;
            GridItens.AllowFiltering = true;
            GridItens.AllowResizingColumns = true;
            GridItens.AllowStandardTab = true;
            GridItens.AutoGenerateColumns = false;
            GridItens.AutoSizeColumnsMode = AutoSizeColumnsMode.AllCells;
            GridItens.Font = new Font("Cascadia Mono", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            GridItens.HeaderRowHeight = 25;
            GridItens.Location = new Point(3, 65);
            GridItens.Name = "GridItens";
            GridItens.RowHeaderWidth = 20d;
            GridItens.RowHeight = 20;
            GridItens.SelectionUnit = SelectionUnit.Cell;
            GridItens.Size = new Size(1156, 253);
            GridItens.Style.BorderColor = Color.FromArgb(100, 100, 100);
            GridItens.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            GridItens.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            GridItens.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            GridItens.TabIndex = 13;
            GridItens.Text = "Grid";
            GridItens.CurrentCellKeyUp += GridItens_CurrentCellKeyUp;
            // CmExcluirItem
            CmExcluirItem.BackColor = Color.Cornsilk;
            CmExcluirItem.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold);
            CmExcluirItem.ImageAlign = ContentAlignment.MiddleRight;
            CmExcluirItem.Location = new Point(1049, 11);
            CmExcluirItem.Margin = new Padding(2, 3, 2, 3);
            CmExcluirItem.Name = "CmExcluirItem";
            CmExcluirItem.Size = new Size(106, 35);
            CmExcluirItem.TabIndex = 12;
            CmExcluirItem.Text = "Excluir Item";
            CmExcluirItem.UseVisualStyleBackColor = false;
            CmExcluirItem.Click += CmExcluirItem_Click;
            // CmEditarItem
            CmEditarItem.BackColor = Color.Cornsilk;
            CmEditarItem.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Bold);
            CmEditarItem.ImageAlign = ContentAlignment.MiddleRight;
            CmEditarItem.Location = new Point(939, 11);
            CmEditarItem.Margin = new Padding(2, 3, 2, 3);
            CmEditarItem.Name = "CmEditarItem";
            CmEditarItem.Size = new Size(106, 35);
            CmEditarItem.TabIndex = 11;
            CmEditarItem.Text = "Incluir Item";
            CmEditarItem.UseVisualStyleBackColor = false;
            CmEditarItem.Click += CmEditarItem_Click;
            // label24
            label24.AutoSize = true;
            label24.Font = new Font("Microsoft Sans Serif", 9f);
            label24.Location = new Point(792, 9);
            label24.Margin = new Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new Size(39, 15);
            label24.TabIndex = 9;
            label24.Text = "Preço";
            // CmPrecoItem
            CmPrecoItem.BackColor = Color.Cornsilk;
            CmPrecoItem.Font = new Font("Microsoft Sans Serif", 9f);
            CmPrecoItem.Location = new Point(795, 26);
            CmPrecoItem.Margin = new Padding(4, 3, 4, 3);
            CmPrecoItem.MaxLength = 20;
            CmPrecoItem.Name = "CmPrecoItem";
            CmPrecoItem.Size = new Size(128, 21);
            CmPrecoItem.TabIndex = 10;
            CmPrecoItem.TextAlign = HorizontalAlignment.Right;
            CmPrecoItem.Leave += CmPrecoItem_Leave;
            // label18
            label18.AutoSize = true;
            label18.Font = new Font("Microsoft Sans Serif", 9f);
            label18.Location = new Point(658, 9);
            label18.Margin = new Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new Size(88, 15);
            label18.TabIndex = 7;
            label18.Text = "Quant Terceiro";
            // CmQuantidadeTerceiro
            CmQuantidadeTerceiro.BackColor = Color.Cornsilk;
            CmQuantidadeTerceiro.Font = new Font("Microsoft Sans Serif", 9f);
            CmQuantidadeTerceiro.Location = new Point(661, 26);
            CmQuantidadeTerceiro.Margin = new Padding(4, 3, 4, 3);
            CmQuantidadeTerceiro.MaxLength = 20;
            CmQuantidadeTerceiro.Name = "CmQuantidadeTerceiro";
            CmQuantidadeTerceiro.Size = new Size(128, 21);
            CmQuantidadeTerceiro.TabIndex = 8;
            CmQuantidadeTerceiro.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeTerceiro.Leave += CmQuantidadeTerceiro_Leave;
            // CmUnidade
            CmUnidade.AutoSize = true;
            CmUnidade.Font = new Font("Microsoft Sans Serif", 9f);
            CmUnidade.Location = new Point(625, 9);
            CmUnidade.Margin = new Padding(2, 0, 2, 0);
            CmUnidade.Name = "CmUnidade";
            CmUnidade.Size = new Size(26, 15);
            CmUnidade.TabIndex = 6;
            CmUnidade.Text = "Un.";
            // label21
            label21.AutoSize = true;
            label21.Font = new Font("Microsoft Sans Serif", 9f);
            label21.Location = new Point(523, 9);
            label21.Margin = new Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new Size(71, 15);
            label21.TabIndex = 4;
            label21.Text = "Quantidade";
            // CmQuantidadeItem
            CmQuantidadeItem.BackColor = Color.Cornsilk;
            CmQuantidadeItem.Font = new Font("Microsoft Sans Serif", 9f);
            CmQuantidadeItem.Location = new Point(526, 26);
            CmQuantidadeItem.Margin = new Padding(4, 3, 4, 3);
            CmQuantidadeItem.MaxLength = 20;
            CmQuantidadeItem.Name = "CmQuantidadeItem";
            CmQuantidadeItem.Size = new Size(125, 21);
            CmQuantidadeItem.TabIndex = 5;
            CmQuantidadeItem.TextAlign = HorizontalAlignment.Right;
            CmQuantidadeItem.Leave += CmQuantidadeItem_Leave;
            // label22
            label22.AutoSize = true;
            label22.Font = new Font("Microsoft Sans Serif", 9f);
            label22.Location = new Point(132, 9);
            label22.Margin = new Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new Size(41, 15);
            label22.TabIndex = 2;
            label22.Text = "Nome";
            // CmNomeItem
            CmNomeItem.BackColor = Color.Cornsilk;
            CmNomeItem.Font = new Font("Microsoft Sans Serif", 9f);
            CmNomeItem.Location = new Point(132, 26);
            CmNomeItem.Margin = new Padding(4, 3, 4, 3);
            CmNomeItem.MaxLength = 120;
            CmNomeItem.Name = "CmNomeItem";
            CmNomeItem.Size = new Size(387, 21);
            CmNomeItem.TabIndex = 3;
            CmNomeItem.TabStop = false;
            // label23
            label23.AutoSize = true;
            label23.Font = new Font("Microsoft Sans Serif", 9f);
            label23.Location = new Point(9, 9);
            label23.Margin = new Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new Size(46, 15);
            label23.TabIndex = 0;
            label23.Text = "Código";
            // CmCodigoItem
            CmCodigoItem.BackColor = Color.Cornsilk;
            CmCodigoItem.Font = new Font("Microsoft Sans Serif", 9f);
            CmCodigoItem.Location = new Point(12, 26);
            CmCodigoItem.Margin = new Padding(4, 3, 4, 3);
            CmCodigoItem.MaxLength = 25;
            CmCodigoItem.Name = "CmCodigoItem";
            CmCodigoItem.Size = new Size(114, 21);
            CmCodigoItem.TabIndex = 1;
            CmCodigoItem.KeyDown += CmCodigoItem_KeyDown;
            CmCodigoItem.Leave += CmCodigoItem_Leave;
            // TabAbaEvolucao
            TabAbaEvolucao.Controls.Add(label26);
            TabAbaEvolucao.Controls.Add(TbAcao);
            TabAbaEvolucao.Controls.Add(label25);
            TabAbaEvolucao.Controls.Add(TbDiagnostico);
            TabAbaEvolucao.Controls.Add(label20);
            TabAbaEvolucao.Controls.Add(TbMotivo);
            TabAbaEvolucao.Location = new Point(4, 32);
            TabAbaEvolucao.Name = "TabAbaEvolucao";
            TabAbaEvolucao.Padding = new Padding(3);
            TabAbaEvolucao.Size = new Size(1162, 320);
            TabAbaEvolucao.TabIndex = 1;
            TabAbaEvolucao.Text = "Evolução";
            TabAbaEvolucao.UseVisualStyleBackColor = true;
            // label26
            label26.AutoSize = true;
            label26.Font = new Font("Microsoft Sans Serif", 8.25f);
            label26.Location = new Point(782, 6);
            label26.Margin = new Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new Size(32, 13);
            label26.TabIndex = 35;
            label26.Text = "Ação";
            // TbAcao
            TbAcao.Font = new Font("Microsoft Sans Serif", 8.25f);
            TbAcao.Location = new Point(782, 25);
            TbAcao.Margin = new Padding(2, 3, 2, 3);
            TbAcao.MaxLength = 4800;
            TbAcao.Multiline = true;
            TbAcao.Name = "TbAcao";
            TbAcao.ScrollBars = ScrollBars.Vertical;
            TbAcao.Size = new Size(371, 297);
            TbAcao.TabIndex = 36;
            // label25
            label25.AutoSize = true;
            label25.Font = new Font("Microsoft Sans Serif", 8.25f);
            label25.Location = new Point(394, 6);
            label25.Margin = new Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new Size(63, 13);
            label25.TabIndex = 33;
            label25.Text = "Diagnóstico";
            // TbDiagnostico
            TbDiagnostico.Font = new Font("Microsoft Sans Serif", 8.25f);
            TbDiagnostico.Location = new Point(394, 25);
            TbDiagnostico.Margin = new Padding(2, 3, 2, 3);
            TbDiagnostico.MaxLength = 4800;
            TbDiagnostico.Multiline = true;
            TbDiagnostico.Name = "TbDiagnostico";
            TbDiagnostico.ScrollBars = ScrollBars.Vertical;
            TbDiagnostico.Size = new Size(371, 297);
            TbDiagnostico.TabIndex = 34;
            // label20
            label20.AutoSize = true;
            label20.Font = new Font("Microsoft Sans Serif", 8.25f);
            label20.Location = new Point(6, 6);
            label20.Margin = new Padding(2, 0, 2, 0);
            label20.Name = "label20";
            label20.Size = new Size(39, 13);
            label20.TabIndex = 31;
            label20.Text = "Motivo";
            // TbMotivo
            TbMotivo.Font = new Font("Microsoft Sans Serif", 8.25f);
            TbMotivo.Location = new Point(6, 25);
            TbMotivo.Margin = new Padding(2, 3, 2, 3);
            TbMotivo.MaxLength = 4800;
            TbMotivo.Multiline = true;
            TbMotivo.Name = "TbMotivo";
            TbMotivo.ScrollBars = ScrollBars.Vertical;
            TbMotivo.Size = new Size(371, 297);
            TbMotivo.TabIndex = 32;
            // TabAbaSerie
            TabAbaSerie.Controls.Add(label27);
            TabAbaSerie.Controls.Add(TbSeries);
            TabAbaSerie.Location = new Point(4, 32);
            TabAbaSerie.Name = "TabAbaSerie";
            TabAbaSerie.Padding = new Padding(3);
            TabAbaSerie.Size = new Size(1162, 320);
            TabAbaSerie.TabIndex = 2;
            TabAbaSerie.Text = "Séries";
            TabAbaSerie.UseVisualStyleBackColor = true;
            // label27
            label27.AutoSize = true;
            label27.Font = new Font("Microsoft Sans Serif", 9f);
            label27.Location = new Point(4, 6);
            label27.Margin = new Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new Size(107, 15);
            label27.TabIndex = 33;
            label27.Text = "Números de Série";
            // TbSeries
            TbSeries.Font = new Font("Microsoft Sans Serif", 9f);
            TbSeries.Location = new Point(4, 24);
            TbSeries.Margin = new Padding(2, 3, 2, 3);
            TbSeries.MaxLength = 4800;
            TbSeries.Multiline = true;
            TbSeries.Name = "TbSeries";
            TbSeries.ScrollBars = ScrollBars.Vertical;
            TbSeries.Size = new Size(413, 297);
            TbSeries.TabIndex = 34;
            // TabAbaSolicitacao
            TabAbaSolicitacao.Controls.Add(BtCalcularSolicitacoes);
            TabAbaSolicitacao.Controls.Add(label38);
            TabAbaSolicitacao.Controls.Add(GridSolicitacoes);
            TabAbaSolicitacao.Controls.Add(CmGerarSolicitacoes);
            TabAbaSolicitacao.Location = new Point(4, 32);
            TabAbaSolicitacao.Name = "TabAbaSolicitacao";
            TabAbaSolicitacao.Padding = new Padding(3);
            TabAbaSolicitacao.Size = new Size(1162, 320);
            TabAbaSolicitacao.TabIndex = 4;
            TabAbaSolicitacao.Text = "Compras";
            TabAbaSolicitacao.UseVisualStyleBackColor = true;
            // BtCalcularSolicitacoes
            BtCalcularSolicitacoes.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            BtCalcularSolicitacoes.Image = TortaVio.Properties.Resources.Start;
            BtCalcularSolicitacoes.ImageAlign = ContentAlignment.MiddleLeft;
            BtCalcularSolicitacoes.Location = new Point(854, 12);
            BtCalcularSolicitacoes.Margin = new Padding(2, 3, 2, 3);
            BtCalcularSolicitacoes.Name = "BtCalcularSolicitacoes";
            BtCalcularSolicitacoes.Size = new Size(145, 70);
            BtCalcularSolicitacoes.TabIndex = 63;
            BtCalcularSolicitacoes.Text = "Calcular\r\nSolicitações";
            BtCalcularSolicitacoes.TextAlign = ContentAlignment.MiddleRight;
            BtCalcularSolicitacoes.UseVisualStyleBackColor = true;
            BtCalcularSolicitacoes.Click += BtCalcularSolicitacoes_Click;
            // label38
            label38.AutoSize = true;
            label38.BackColor = SystemColors.Control;
            label38.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            label38.Location = new Point(5, 19);
            label38.Margin = new Padding(2, 0, 2, 0);
            label38.Name = "label38";
            label38.Size = new Size(452, 60);
            label38.TabIndex = 62;
            label38.Text = "As colunas Código, Nome, Unidade, Quantidade e Observação\r\npodem ser ajustadas manualmente direto na grade.\r\nSolicitações com quantidade zero NÃO serem gravadas.";
            // GridSolicitacoes
            GridSolicitacoes.AccessibleName = "Table";
            GridSolicitacoes.AllowDraggingColumns = true;
            GridSolicitacoes.AllowEditing = false;
            GridSolicitacoes.AllowFiltering = true;
            GridSolicitacoes.AllowResizingColumns = true;
            GridSolicitacoes.AllowStandardTab = true;
            GridSolicitacoes.AutoGenerateColumns = false;
            GridSolicitacoes.AutoSizeColumnsMode = AutoSizeColumnsMode.AllCells;
            GridSolicitacoes.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            GridSolicitacoes.FrozenColumnCount = 2;
            GridSolicitacoes.HeaderRowHeight = 25;
            GridSolicitacoes.Location = new Point(4, 98);
            GridSolicitacoes.Name = "GridSolicitacoes";
            GridSolicitacoes.PreviewRowHeight = 42;
            GridSolicitacoes.RowHeaderWidth = 20d;
            GridSolicitacoes.RowHeight = 20;
            GridSolicitacoes.SelectionUnit = SelectionUnit.Cell;
            GridSolicitacoes.Size = new Size(1155, 219);
            GridSolicitacoes.Style.BorderColor = Color.FromArgb(100, 100, 100);
            GridSolicitacoes.Style.CheckBoxStyle.CheckedBackColor = Color.FromArgb(0, 120, 215);
            GridSolicitacoes.Style.CheckBoxStyle.CheckedBorderColor = Color.FromArgb(0, 120, 215);
            GridSolicitacoes.Style.CheckBoxStyle.IndeterminateBorderColor = Color.FromArgb(0, 120, 215);
            GridSolicitacoes.Style.HyperlinkStyle.DefaultLinkColor = Color.FromArgb(0, 120, 215);
            GridSolicitacoes.TabIndex = 61;
            GridSolicitacoes.Text = "Grid";
            // CmGerarSolicitacoes
            CmGerarSolicitacoes.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            CmGerarSolicitacoes.Image = TortaVio.Properties.Resources.Start;
            CmGerarSolicitacoes.ImageAlign = ContentAlignment.MiddleLeft;
            CmGerarSolicitacoes.Location = new Point(1010, 12);
            CmGerarSolicitacoes.Margin = new Padding(2, 3, 2, 3);
            CmGerarSolicitacoes.Name = "CmGerarSolicitacoes";
            CmGerarSolicitacoes.Size = new Size(145, 70);
            CmGerarSolicitacoes.TabIndex = 60;
            CmGerarSolicitacoes.Text = "Gravar\r\nSolicitações";
            CmGerarSolicitacoes.TextAlign = ContentAlignment.MiddleRight;
            CmGerarSolicitacoes.UseVisualStyleBackColor = true;
            CmGerarSolicitacoes.Click += BtGravarSolicitacoes_Click;
            // TabAbaMemoria
            TabAbaMemoria.Controls.Add(TbGravarMemoria);
            TabAbaMemoria.Controls.Add(label29);
            TabAbaMemoria.Controls.Add(CbCCustoInicial);
            TabAbaMemoria.Controls.Add(label30);
            TabAbaMemoria.Controls.Add(CbOperacaoInicial);
            TabAbaMemoria.Controls.Add(label19);
            TabAbaMemoria.Controls.Add(CbCondicaoInicial);
            TabAbaMemoria.Controls.Add(CbModeloInicial);
            TabAbaMemoria.Controls.Add(label28);
            TabAbaMemoria.Controls.Add(LbCorretorInicial);
            TabAbaMemoria.Controls.Add(LbClienteInicial);
            TabAbaMemoria.Controls.Add(TbCorretorInicial);
            TabAbaMemoria.Controls.Add(label31);
            TabAbaMemoria.Controls.Add(TbClienteInicial);
            TabAbaMemoria.Controls.Add(label32);
            TabAbaMemoria.Controls.Add(label33);
            TabAbaMemoria.Controls.Add(CbVendedorInicial);
            TabAbaMemoria.Controls.Add(CbFilialInicial);
            TabAbaMemoria.Controls.Add(label37);
            TabAbaMemoria.Location = new Point(4, 32);
            TabAbaMemoria.Name = "TabAbaMemoria";
            TabAbaMemoria.Padding = new Padding(3);
            TabAbaMemoria.Size = new Size(1162, 320);
            TabAbaMemoria.TabIndex = 3;
            TabAbaMemoria.Text = "Memória";
            TabAbaMemoria.UseVisualStyleBackColor = true;
            // TbGravarMemoria
            TbGravarMemoria.BackColor = Color.Snow;
            TbGravarMemoria.BackgroundImageLayout = ImageLayout.Center;
            TbGravarMemoria.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            TbGravarMemoria.Image = TortaVio.Properties.Resources.Memoria;
            TbGravarMemoria.ImageAlign = ContentAlignment.TopCenter;
            TbGravarMemoria.Location = new Point(475, 231);
            TbGravarMemoria.Name = "TbGravarMemoria";
            TbGravarMemoria.Size = new Size(81, 68);
            TbGravarMemoria.TabIndex = 40;
            TbGravarMemoria.TabStop = false;
            TbGravarMemoria.Text = "Memória";
            TbGravarMemoria.TextAlign = ContentAlignment.BottomCenter;
            TbGravarMemoria.TextImageRelation = TextImageRelation.ImageAboveText;
            TbGravarMemoria.UseVisualStyleBackColor = false;
            TbGravarMemoria.Click += BtGravarMemoria_Click;
            // label29
            label29.AutoSize = true;
            label29.Font = new Font("Microsoft Sans Serif", 8.25f);
            label29.Location = new Point(20, 242);
            label29.Margin = new Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new Size(59, 13);
            label29.TabIndex = 36;
            label29.Text = "C de Custo";
            // CbCCustoInicial
            CbCCustoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbCCustoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbCCustoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbCCustoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbCCustoInicial.FlatStyle = FlatStyle.Flat;
            CbCCustoInicial.Font = new Font("Microsoft Sans Serif", 8.25f);
            CbCCustoInicial.FormattingEnabled = true;
            CbCCustoInicial.Location = new Point(93, 238);
            CbCCustoInicial.Margin = new Padding(2, 3, 2, 3);
            CbCCustoInicial.Name = "CbCCustoInicial";
            CbCCustoInicial.Size = new Size(342, 21);
            CbCCustoInicial.TabIndex = 37;
            CbCCustoInicial.TabStop = false;
            // label30
            label30.AutoSize = true;
            label30.Font = new Font("Microsoft Sans Serif", 8.25f);
            label30.Location = new Point(20, 275);
            label30.Margin = new Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new Size(54, 13);
            label30.TabIndex = 38;
            label30.Text = "Operação";
            // CbOperacaoInicial
            CbOperacaoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbOperacaoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbOperacaoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbOperacaoInicial.DisplayMember = "None";
            CbOperacaoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbOperacaoInicial.FlatStyle = FlatStyle.Flat;
            CbOperacaoInicial.Font = new Font("Microsoft Sans Serif", 8.25f);
            CbOperacaoInicial.FormattingEnabled = true;
            CbOperacaoInicial.Location = new Point(93, 271);
            CbOperacaoInicial.Margin = new Padding(2, 3, 2, 3);
            CbOperacaoInicial.Name = "CbOperacaoInicial";
            CbOperacaoInicial.Size = new Size(342, 21);
            CbOperacaoInicial.TabIndex = 39;
            CbOperacaoInicial.TabStop = false;
            // label19
            label19.AutoSize = true;
            label19.Font = new Font("Microsoft Sans Serif", 9f);
            label19.Location = new Point(20, 207);
            label19.Margin = new Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new Size(59, 15);
            label19.TabIndex = 34;
            label19.Text = "Condição";
            // CbCondicaoInicial
            CbCondicaoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbCondicaoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbCondicaoInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbCondicaoInicial.DisplayMember = "None";
            CbCondicaoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbCondicaoInicial.FlatStyle = FlatStyle.Flat;
            CbCondicaoInicial.Font = new Font("Microsoft Sans Serif", 9f);
            CbCondicaoInicial.FormattingEnabled = true;
            CbCondicaoInicial.Location = new Point(93, 203);
            CbCondicaoInicial.Margin = new Padding(2, 3, 2, 3);
            CbCondicaoInicial.Name = "CbCondicaoInicial";
            CbCondicaoInicial.Size = new Size(342, 23);
            CbCondicaoInicial.TabIndex = 35;
            // CbModeloInicial
            CbModeloInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbModeloInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbModeloInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbModeloInicial.DropDownWidth = 350;
            CbModeloInicial.FlatStyle = FlatStyle.Flat;
            CbModeloInicial.Font = new Font("Microsoft Sans Serif", 9f);
            CbModeloInicial.FormattingEnabled = true;
            CbModeloInicial.Location = new Point(93, 168);
            CbModeloInicial.Margin = new Padding(2, 3, 2, 3);
            CbModeloInicial.Name = "CbModeloInicial";
            CbModeloInicial.Size = new Size(342, 23);
            CbModeloInicial.TabIndex = 33;
            // label28
            label28.AutoSize = true;
            label28.Font = new Font("Microsoft Sans Serif", 9f);
            label28.Location = new Point(20, 172);
            label28.Margin = new Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new Size(49, 15);
            label28.TabIndex = 32;
            label28.Text = "Modelo";
            // LbCorretorInicial
            LbCorretorInicial.AutoSize = true;
            LbCorretorInicial.Font = new Font("Microsoft Sans Serif", 9f);
            LbCorretorInicial.Location = new Point(172, 138);
            LbCorretorInicial.Margin = new Padding(4, 0, 4, 0);
            LbCorretorInicial.Name = "LbCorretorInicial";
            LbCorretorInicial.Size = new Size(51, 15);
            LbCorretorInicial.TabIndex = 31;
            LbCorretorInicial.Text = "Corretor";
            // LbClienteInicial
            LbClienteInicial.AutoSize = true;
            LbClienteInicial.Font = new Font("Microsoft Sans Serif", 9f);
            LbClienteInicial.Location = new Point(172, 70);
            LbClienteInicial.Margin = new Padding(4, 0, 4, 0);
            LbClienteInicial.MaximumSize = new Size(175, 0);
            LbClienteInicial.Name = "LbClienteInicial";
            LbClienteInicial.Size = new Size(45, 15);
            LbClienteInicial.TabIndex = 26;
            LbClienteInicial.Text = "Cliente";
            // TbCorretorInicial
            TbCorretorInicial.CharacterCasing = CharacterCasing.Upper;
            TbCorretorInicial.Font = new Font("Microsoft Sans Serif", 9f);
            TbCorretorInicial.Location = new Point(93, 135);
            TbCorretorInicial.Margin = new Padding(4, 3, 4, 3);
            TbCorretorInicial.MaxLength = 16;
            TbCorretorInicial.Name = "TbCorretorInicial";
            TbCorretorInicial.Size = new Size(72, 21);
            TbCorretorInicial.TabIndex = 30;
            // label31
            label31.AutoSize = true;
            label31.Font = new Font("Microsoft Sans Serif", 9f);
            label31.Location = new Point(20, 138);
            label31.Margin = new Padding(4, 0, 4, 0);
            label31.Name = "label31";
            label31.Size = new Size(51, 15);
            label31.TabIndex = 29;
            label31.Text = "Corretor";
            // TbClienteInicial
            TbClienteInicial.CharacterCasing = CharacterCasing.Upper;
            TbClienteInicial.Font = new Font("Microsoft Sans Serif", 9f);
            TbClienteInicial.Location = new Point(93, 67);
            TbClienteInicial.Margin = new Padding(4, 3, 4, 3);
            TbClienteInicial.MaxLength = 16;
            TbClienteInicial.Name = "TbClienteInicial";
            TbClienteInicial.Size = new Size(72, 21);
            TbClienteInicial.TabIndex = 25;
            // label32
            label32.AutoSize = true;
            label32.Font = new Font("Microsoft Sans Serif", 9f);
            label32.Location = new Point(20, 70);
            label32.Margin = new Padding(4, 0, 4, 0);
            label32.Name = "label32";
            label32.Size = new Size(45, 15);
            label32.TabIndex = 24;
            label32.Text = "Cliente";
            // label33
            label33.AutoSize = true;
            label33.Font = new Font("Microsoft Sans Serif", 9f);
            label33.Location = new Point(20, 104);
            label33.Margin = new Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new Size(60, 15);
            label33.TabIndex = 27;
            label33.Text = "Vendedor";
            // CbVendedorInicial
            CbVendedorInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbVendedorInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbVendedorInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbVendedorInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbVendedorInicial.DropDownWidth = 300;
            CbVendedorInicial.FlatStyle = FlatStyle.Flat;
            CbVendedorInicial.Font = new Font("Microsoft Sans Serif", 9f);
            CbVendedorInicial.FormattingEnabled = true;
            CbVendedorInicial.Location = new Point(93, 100);
            CbVendedorInicial.Margin = new Padding(2, 3, 2, 3);
            CbVendedorInicial.Name = "CbVendedorInicial";
            CbVendedorInicial.Size = new Size(342, 23);
            CbVendedorInicial.TabIndex = 28;
            // CbFilialInicial
            CbFilialInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbFilialInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbFilialInicial.BackColor = Color.FromArgb(255, 255, 192);
            CbFilialInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CbFilialInicial.DropDownWidth = 300;
            CbFilialInicial.FlatStyle = FlatStyle.Flat;
            CbFilialInicial.Font = new Font("Microsoft Sans Serif", 9f);
            CbFilialInicial.FormattingEnabled = true;
            CbFilialInicial.Location = new Point(93, 32);
            CbFilialInicial.Margin = new Padding(2, 3, 2, 3);
            CbFilialInicial.Name = "CbFilialInicial";
            CbFilialInicial.Size = new Size(342, 23);
            CbFilialInicial.TabIndex = 21;
            // label37
            label37.AutoSize = true;
            label37.Font = new Font("Microsoft Sans Serif", 9f);
            label37.Location = new Point(20, 36);
            label37.Margin = new Padding(2, 0, 2, 0);
            label37.Name = "label37";
            label37.Size = new Size(33, 15);
            label37.TabIndex = 20;
            label37.Text = "Filial";
            // TbOS
            TbOS.BackColor = Color.White;
            TbOS.BeforeTouchSize = new Size(93, 21);
            TbOS.BorderStyle = BorderStyle.FixedSingle;
            TbOS.CornerRadius = 4;
            TbOS.Font = new Font("Microsoft Sans Serif", 9f);
            TbOS.Location = new Point(890, 71);
            TbOS.MinimumSize = new Size(20, 16);
            TbOS.Name = "TbOS";
            TbOS.ReadOnly = true;
            TbOS.Size = new Size(93, 21);
            TbOS.TabIndex = 101;
            TbOS.TabStop = false;
            TbOS.TextAlign = HorizontalAlignment.Right;
            // TbValorFinal
            TbValorFinal.BackColor = Color.White;
            TbValorFinal.BeforeTouchSize = new Size(93, 21);
            TbValorFinal.BorderStyle = BorderStyle.FixedSingle;
            TbValorFinal.CornerRadius = 4;
            TbValorFinal.Font = new Font("Microsoft Sans Serif", 9f);
            TbValorFinal.Location = new Point(890, 224);
            TbValorFinal.MinimumSize = new Size(20, 16);
            TbValorFinal.Name = "TbValorFinal";
            TbValorFinal.ReadOnly = true;
            TbValorFinal.Size = new Size(93, 21);
            TbValorFinal.TabIndex = 102;
            TbValorFinal.TabStop = false;
            TbValorFinal.TextAlign = HorizontalAlignment.Right;
            // TbVrTotal
            TbVrTotal.BackColor = Color.White;
            TbVrTotal.BeforeTouchSize = new Size(93, 21);
            TbVrTotal.BorderStyle = BorderStyle.FixedSingle;
            TbVrTotal.CornerRadius = 4;
            TbVrTotal.Font = new Font("Microsoft Sans Serif", 9f);
            TbVrTotal.Location = new Point(890, 175);
            TbVrTotal.MinimumSize = new Size(20, 16);
            TbVrTotal.Name = "TbVrTotal";
            TbVrTotal.ReadOnly = true;
            TbVrTotal.Size = new Size(93, 21);
            TbVrTotal.TabIndex = 103;
            TbVrTotal.TabStop = false;
            TbVrTotal.TextAlign = HorizontalAlignment.Right;
            // TbVrPecas
            TbVrPecas.BackColor = Color.White;
            TbVrPecas.BeforeTouchSize = new Size(93, 21);
            TbVrPecas.BorderStyle = BorderStyle.FixedSingle;
            TbVrPecas.CornerRadius = 4;
            TbVrPecas.Font = new Font("Microsoft Sans Serif", 9f);
            TbVrPecas.Location = new Point(890, 149);
            TbVrPecas.MinimumSize = new Size(20, 16);
            TbVrPecas.Name = "TbVrPecas";
            TbVrPecas.ReadOnly = true;
            TbVrPecas.Size = new Size(93, 21);
            TbVrPecas.TabIndex = 104;
            TbVrPecas.TabStop = false;
            TbVrPecas.TextAlign = HorizontalAlignment.Right;
            // TbVrServico
            TbVrServico.BackColor = Color.White;
            TbVrServico.BeforeTouchSize = new Size(93, 21);
            TbVrServico.BorderStyle = BorderStyle.FixedSingle;
            TbVrServico.CornerRadius = 4;
            TbVrServico.Font = new Font("Microsoft Sans Serif", 9f);
            TbVrServico.Location = new Point(890, 123);
            TbVrServico.MinimumSize = new Size(20, 16);
            TbVrServico.Name = "TbVrServico";
            TbVrServico.ReadOnly = true;
            TbVrServico.Size = new Size(93, 21);
            TbVrServico.TabIndex = 105;
            TbVrServico.TabStop = false;
            TbVrServico.TextAlign = HorizontalAlignment.Right;
            // TbPedido
            TbPedido.BackColor = Color.White;
            TbPedido.BeforeTouchSize = new Size(93, 21);
            TbPedido.BorderStyle = BorderStyle.FixedSingle;
            TbPedido.CornerRadius = 4;
            TbPedido.Font = new Font("Microsoft Sans Serif", 9f);
            TbPedido.Location = new Point(890, 97);
            TbPedido.MinimumSize = new Size(20, 16);
            TbPedido.Name = "TbPedido";
            TbPedido.ReadOnly = true;
            TbPedido.Size = new Size(93, 21);
            TbPedido.TabIndex = 106;
            TbPedido.TabStop = false;
            TbPedido.TextAlign = HorizontalAlignment.Right;
            // label35
            label35.AutoSize = true;
            label35.Font = new Font("Microsoft Sans Serif", 8.25f);
            label35.Location = new Point(13, 260);
            label35.Margin = new Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new Size(59, 13);
            label35.TabIndex = 18;
            label35.Text = "C de Custo";
            // CbCCusto
            CbCCusto.AutoCompleteMode = AutoCompleteMode.Suggest;
            CbCCusto.AutoCompleteSource = AutoCompleteSource.ListItems;
            CbCCusto.BackColor = Color.FromArgb(255, 255, 192);
            CbCCusto.DropDownStyle = ComboBoxStyle.DropDownList;
            CbCCusto.FlatStyle = FlatStyle.Flat;
            CbCCusto.Font = new Font("Microsoft Sans Serif", 8.25f);
            CbCCusto.FormattingEnabled = true;
            CbCCusto.Location = new Point(86, 256);
            CbCCusto.Margin = new Padding(2, 3, 2, 3);
            CbCCusto.Name = "CbCCusto";
            CbCCusto.Size = new Size(235, 21);
            CbCCusto.TabIndex = 19;
            CbCCusto.TabStop = false;
            CbCCusto.KeyDown += CbCCusto_KeyDown;
            CbCCusto.Leave += CmCorretor_Leave;
            // FmPcpOrcamentos
            AutoScaleDimensions = new SizeF(7f, 15f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1184, 661);
            Controls.Add(label35);
            Controls.Add(CbCCusto);
            Controls.Add(TbPedido);
            Controls.Add(TbVrServico);
            Controls.Add(TbVrPecas);
            Controls.Add(TbVrTotal);
            Controls.Add(TbValorFinal);
            Controls.Add(TbOS);
            Controls.Add(TabTab);
            Controls.Add(CmId);
            Controls.Add(label45);
            Controls.Add(CmCondicao);
            Controls.Add(CmModelo);
            Controls.Add(label16);
            Controls.Add(BtImprimir);
            Controls.Add(BtAutorizar);
            Controls.Add(BtGravar);
            Controls.Add(CmProdutoNome);
            Controls.Add(label14);
            Controls.Add(label13);
            Controls.Add(CmDesconto);
            Controls.Add(label12);
            Controls.Add(label10);
            Controls.Add(label9);
            Controls.Add(label8);
            Controls.Add(label7);
            Controls.Add(CmBuscarInsumos);
            Controls.Add(label6);
            Controls.Add(CmQuantidade);
            Controls.Add(label5);
            Controls.Add(CmProduto);
            Controls.Add(CmCorretorNome);
            Controls.Add(CmClienteNome);
            Controls.Add(CmDataValidade);
            Controls.Add(label4);
            Controls.Add(CmCorretor);
            Controls.Add(label3);
            Controls.Add(CmCliente);
            Controls.Add(label11);
            Controls.Add(label15);
            Controls.Add(CmVendedores);
            Controls.Add(CmTipo);
            Controls.Add(label2);
            Controls.Add(CmFilial);
            Controls.Add(label17);
            Controls.Add(BtExcluir);
            Controls.Add(label36);
            Controls.Add(CmDescricao);
            Controls.Add(CmData);
            Controls.Add(label34);
            Controls.Add(label1);
            Controls.Add(CmFuncoes);
            Controls.Add(BtSair);
            Margin = new Padding(4, 3, 4, 3);
            Name = "FmPcpOrcamentos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Orçamento de Serviço               [FmPcpOrcamento]";
            Load += fm_Load;
            ((ISupportInitialize)CmErro).EndInit();
            TabTab.ResumeLayout(false);
            TabAbaItens.ResumeLayout(false);
            TabAbaItens.PerformLayout();
            ((ISupportInitialize)GridItens).EndInit();
            TabAbaEvolucao.ResumeLayout(false);
            TabAbaEvolucao.PerformLayout();
            TabAbaSerie.ResumeLayout(false);
            TabAbaSerie.PerformLayout();
            TabAbaSolicitacao.ResumeLayout(false);
            TabAbaSolicitacao.PerformLayout();
            ((ISupportInitialize)GridSolicitacoes).EndInit();
            TabAbaMemoria.ResumeLayout(false);
            TabAbaMemoria.PerformLayout();
            ((ISupportInitialize)TbOS).EndInit();
            ((ISupportInitialize)TbValorFinal).EndInit();
            ((ISupportInitialize)TbVrTotal).EndInit();
            ((ISupportInitialize)TbVrPecas).EndInit();
            ((ISupportInitialize)TbVrServico).EndInit();
            ((ISupportInitialize)TbPedido).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

    }
}
