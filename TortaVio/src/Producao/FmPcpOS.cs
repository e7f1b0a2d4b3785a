/*
 * Edits a production work order held in the shared field `os`: loading picks defaults and checks
 * access, leaving the number field reads the order (or starts a new one for number zero), and
 * leaving each other field validates it and marks errors on CmErro. fm_Load fills the combos from
 * DAL data sets, closes the form if access is blocked, and otherwise restores this user's
 * remembered filial, product and model. The F1 and F6 keys open search dialogs, which hand back
 * their choice through the static Modelo.Cadastro.Comum.PesquisaColuna1. For number zero, the
 * engineering button builds a fresh order from the product's engineering and replaces `os` with
 * it.
 */
#pragma warning disable CA1416

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Modelo;
using Modelo.Producao;
using Modelo.Cadastro;
using TortaVio._Util;
using Modelo._Util;
using Persistencia.Cadastro;
using Persistencia.Producao;
using Persistencia.Cofiguracao;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using TortaVio.Pesquisa;

namespace TortaVio.Producao
{
    public partial class FmPcpOS : Form
    {
        /// <summary>
        /// With no number given, numeroInicial stays 0, so the form opens on number zero, the value
        /// CmNumero_Leave treats as a new order.
        /// </summary>
        public FmPcpOS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Keeps the number so fm_Load can place it in CmId; the order itself is read only when the
        /// user leaves that field.
        /// </summary>
        public FmPcpOS(int numero)
        {
            InitializeComponent();
            numeroInicial = numero;
        }

        /// <summary>
        /// Convert.ToInt32 turns a null into 0, and so into the new-order number; a non-numeric
        /// string throws FormatException before the number is stored.
        /// </summary>
        public FmPcpOS(object numero)
        {
            InitializeComponent();
            int num = Convert.ToInt32(numero);
            numeroInicial = num;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // The placeholder goes at position 0 and is selected below, so the list opens on a
            // label rather than on one of the nine functions that follow it.
            CmFuncoes.Items.Insert(0, "+ Funções");
            CmFuncoes.Items.Insert(1, "Execução");
            CmFuncoes.Items.Insert(2, "Emissão");
            CmFuncoes.Items.Insert(3, "Listar");
            CmFuncoes.Items.Insert(4, "Copiar");
            CmFuncoes.Items.Insert(5, "Desdobrar");
            CmFuncoes.Items.Insert(6, "Posições");
            CmFuncoes.Items.Insert(7, "Motivos");
            CmFuncoes.Items.Insert(8, "Custo de Produção");
            CmFuncoes.Items.Insert(9, "Ajustes de Fase");
            CmFuncoes.SelectedItem = "+ Funções";

            DataSet filial = FilialDAL.GetCombo();
            CmFilial.DataSource = filial.Tables[0];
            CmFilial.DisplayMember = "Nome";
            CmFilial.ValueMember = "Codigo";
            filial.Dispose();

            // Putting the number in CmId does not load the order; only CmNumero_Leave reads it.
            CmId.Text = numeroInicial.ToString();
            CmNome.Text = "";
            CmProduto.Text = "";
            // A new order starts with quantity 1 and with both planned dates set to now.
            CmQuantidade.Text = 1.ToString();
            CmDataInicio.Value = DateTime.Now;
            CmDataTermino.Value = DateTime.Now;
            CmDescricao.Text = "";

            CmFaseDestino.DataSource = PcpEngenhariaFase.Destinos;
            CmFaseDestino.DisplayMember = "nome";
            CmFaseDestino.ValueMember = "codigo";

            DataSet ccustos = CCustoDAL.GetCombo();
            CmFaseCCustos.DataSource = ccustos.Tables[0];
            CmFaseCCustos.DisplayMember = "Nome";
            CmFaseCCustos.ValueMember = "Codigo";
            // The first row becomes the default cost center, so this combo source must return at
            // least one row, or Rows[0] throws. Its code is also kept in ccustoInicial.
            CmFaseCCustos.SelectedValue = ccustos.Tables[0].Rows[0]["Codigo"].ToString();
            CmFaseCCustos.Text = ccustos.Tables[0].Rows[0]["Nome"].ToString();
            ccustoInicial = ccustos.Tables[0].Rows[0]["Codigo"].ToString();
            ccustos.Dispose();

            DataSet capa = ModelumDAL.GetComboNenhum("ORDEM");
            CmModeloCapa.DataSource = capa.Tables[0];
            CmModeloCapa.DisplayMember = "Nome";
            CmModeloCapa.ValueMember = "Codigo";
            // As with the cost centers, row 0 of the ORDEM model list is preselected, so that list
            // must not be empty either.
            CmModeloCapa.SelectedValue = capa.Tables[0].Rows[0]["Codigo"].ToString();
            CmModeloCapa.Text = capa.Tables[0].Rows[0]["Nome"].ToString();
            capa.Dispose();

            DataSet fase = ModelumDAL.GetComboNenhum("FASE");
            CmModeloFase.DataSource = fase.Tables[0];
            CmModeloFase.DisplayMember = "Nome";
            CmModeloFase.ValueMember = "Codigo";
            CmModeloFase.SelectedValue = fase.Tables[0].Rows[0]["Codigo"].ToString();
            CmModeloFase.Text = fase.Tables[0].Rows[0]["Nome"].ToString();
            fase.Dispose();

            CmInsumoOrigem.DataSource = PcpEngenhariaInsumo.Origens;
            CmInsumoOrigem.DisplayMember = "nome";
            CmInsumoOrigem.ValueMember = "codigo";

            // GetPermissao fills the permissao object in place. Its Alterar, Excluir and Incluir
            // flags later decide which buttons CmNumero_Leave enables.
            MenuItemDAL.GetPermissao(this.Name, permissao);
            // The form closes while still loading, so a blocked user never reaches the memory
            // restore or the grid setup.
            if (PermissaoDAL.Bloqueado(permissao))
                this.Close();
            else
            {
                // Reads the values saved for this form name and the current user, and copies the
                // entries keyed Filial, Produto and Modelo into their controls. The returned error
                // text is not checked, so the loop runs over whatever Memorias holds.
                Modelo.Cadastro.Memoria memoria = new Modelo.Cadastro.Memoria();
                memoria.Funcionalidade = this.Name;
                memoria.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
                string erroMemorias = MemoriaDAL.Ler(memoria);
                foreach (Modelo.Cadastro.Tupla item in memoria.Memorias)
                {
                    // Every key is tested on its own, so a key that appears twice is applied twice
                    // and its last occurrence wins.
                    if (item.C1 == "Filial")
                        CmFilial.SelectedValue = item.C2;
                    if (item.C1 == "Produto")
                        CmProduto.Text = item.C2;
                    if (item.C1 == "Modelo")
                        CmModeloCapa.SelectedValue = item.C2;
                }

                // The tables are built before the row colors are set on the four grids.
                MontaTabelas();
                UtilTortaVio.AlternaCorLinhasGrid(GridFases);
                UtilTortaVio.AlternaCorLinhasGrid(GridInsumos);
                UtilTortaVio.AlternaCorLinhasGrid(GridOperacoes);
                UtilTortaVio.AlternaCorLinhasGrid(GridModelos);
            }
        }

        /// <summary>
        /// Loads the order whose number is in CmId. The text must be a number from 0 to 999999, or
        /// the method stops with a message. The current order is kept in `anterior`, so a failed
        /// lookup can put it back. PcpOSDAL.Ler returns "" when it found the order.
        /// </summary>
        private void CmNumero_Leave(object sender, EventArgs e)
        {
            if (Util.ConsistirNum(CmId.Text, 0, 0, 999999) != "")
            {
                MessageBox.Show("Número inválido.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
                return;
            }
            else
            {
                CmErro.SetError(CmId, "");
                PcpOS anterior = os;
                os = new PcpOS();
                // The parse cannot fail here, because ConsistirNum has already accepted the text.
                os.Id = int.Parse(CmId.Text);
                CmTabFase.Show();
                string erro = PcpOSDAL.Ler(os);
                if (erro == "")
                {
                    // For an existing order, the buttons are first turned off and then turned back
                    // on only for the flags equal to "S". The engineering button stays off,
                    // because rebuilding from engineering applies only to new orders.
                    CmGravar.Enabled = false;
                    CmExcluir.Enabled = false;
                    CmBuscarEngenharia.Enabled = false;
                    if (permissao.Alterar.Equals("S"))
                        CmGravar.Enabled = true;
                    if (permissao.Excluir.Equals("S"))
                        CmExcluir.Enabled = true;

                    CarregaListaRequisicoes(os.Id.ToString());
                }
                else
                {
                    // A nonzero number that Ler could not find restores the previous order and
                    // returns before any field is refreshed, so the screen keeps showing that
                    // order. For example, typing 123 when no order 123 exists leaves the earlier
                    // order on screen and disables Gravar and Excluir.
                    if (os.Id != 0)
                    {
                        MessageBox.Show("Não existe OS com este número.\nPara incluir uma nova OS use o número zero.", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        os = anterior;
                        CmGravar.Enabled = false;
                        CmExcluir.Enabled = false;
                        CmSair.Focus();
                        return;
                    }
                    else
                    {
                        // When the number is zero, the form switches to inclusion: Excluir stays
                        // off, the engineering search turns on, and Gravar depends only on the
                        // Incluir flag.
                        CmGravar.Enabled = false;
                        CmExcluir.Enabled = false;
                        CmBuscarEngenharia.Enabled = true;
                        if (permissao.Incluir == "S")
                            CmGravar.Enabled = true;
                    }
                }

                // These lines run for both found and new orders, so a zero number fills the fields
                // from a freshly constructed PcpOS.
                CmNome.Text = os.Nome;
                CmProduto.Text = os.Produto.Codigo;
                CmProdutoNome.Text = os.Produto.Nome;
                // The quantity is shown after Util.Truncar is applied with the product's Multiplo.
                CmQuantidade.Text = Util.Truncar(os.Quantidade, os.Produto.Multiplo).ToString();
                CmDataInicio.Value = os.DataPrevistaInicio;
                CmDataTermino.Value = os.DataPrevistaTermino;
                CmDescricao.Text = os.Descricao;
                CmLote.Text = os.CodLote;

                // The appointments are loaded into os before it is displayed and before the
                // balance check, so both see them.
                PcpOSDAL.CargaApontamentos(os);

                // Mostra conteudo do objeto: os, na tela
                Mostragem(os);
                // A balance error is only shown in a message. It disables nothing, and printing is
                // enabled on the next line either way.
                string erroConsistencia = PcpOSDAL.ConsistirBalanceamento(os);
                if (erroConsistencia != "")
                {
                    MessageBox.Show(erroConsistencia, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                CmImprimir.Enabled = true;
            }
        }

        /// <summary>
        /// PesquisaColuna1 is shared static state. It is cleared on every key press, so a value
        /// left by an earlier search cannot be mistaken for the dialog's answer. The chosen number
        /// only goes into CmId, and the order is read on the next Leave.
        /// </summary>
        private void CmNumero_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                FmPcpOSPesq tela = new FmPcpOSPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmId.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmFilial_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmFilial, "");
        }

        /// <summary>
        /// A null selection is turned into "" before FilialDAL.Existe is called, so an empty combo
        /// is judged like any unknown code.
        /// </summary>
        private void CmFilial_Leave(object sender, EventArgs e)
        {
            if (!FilialDAL.Existe((CmFilial.SelectedValue?.ToString() ?? "").Trim()))
            {
                CmErro.SetError(CmFilial, "Filial inválida.");
            }
        }

        /// <summary>
        /// ConsistirProduto returns "" for a valid code. When the code is invalid but not blank,
        /// the user is offered a product search seeded with the typed text.
        /// </summary>
        private void CmProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmProduto, "");
            if (!PcpOSDAL.ConsistirProduto(CmProduto.Text.Trim()).Equals(""))
            {
                CmErro.SetError(CmProduto, "Produto Inválido.");
                if (!CmProduto.Text.Trim().Equals(""))
                {
                    String frase = "Não existe produto com este código." + Environment.NewLine;
                    frase = frase + "Pesquisar por " + CmProduto.Text.Trim() + " no cadastro de produtos?";
                    DialogResult result = MessageBox.Show(frase,
                       "Confirmação", MessageBoxButtons.YesNo,
                       MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        FmProdutosPesq tela = new FmProdutosPesq(CmProduto.Text.Trim(), true);
                        tela.ShowDialog();
                        if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                        {
                            // Focus goes back to CmProduto, so leaving it again runs this check on
                            // the chosen code and fills in the product name.
                            CmProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                            CmProduto.Focus();
                        }
                    }
                }
            }
            else
            {
                // For a valid code only the name is fetched, and the error text from
                // ProdutoDAL.Ler is ignored.
                Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmProduto.Text.Trim();
                ProdutoDAL.Ler(produto);
                CmProdutoNome.Text = produto.Nome;
            }
        }

        /// <summary>
        /// One clearing of PesquisaColuna1 serves both keys. F1 searches products and F6 searches
        /// engineering, and both write the returned code into CmProduto.
        /// </summary>
        private void CmProduto_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                FmProdutosPesq tela = new FmProdutosPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }

            if (e.KeyCode == Keys.F6)
            {
                FmPcpEngenhariaPesq tela = new FmPcpEngenhariaPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmQuantidade_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
        }

        private void CmQuantidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
            if (!PcpOSDAL.ConsistirQuantidade(CmQuantidade.Text.ToString()).Equals(""))
            {
                CmErro.SetError(CmQuantidade, "Quantidade Inválida.");
            }
        }

        /// <summary>
        /// Suggests a name only when the field is blank, so a typed name is never overwritten; with
        /// 15 in CmId the name becomes "OS 15".
        /// </summary>
        private void CmNome_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmNome, "");
            if (CmNome.Text.Trim().Equals(""))
            {
                CmNome.Text = "OS " + CmId.Text.Trim();
            }
        }

        private void CmNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNome, "");
            if (!PcpOSDAL.ConsistirNome(CmNome.Text.Trim()).Equals(""))
            {
                CmErro.SetError(CmNome, "Nome Inválido.");
            }
        }

        private void CmModelo_Leave(object sender, EventArgs e)
        {
        }

        private void CmDataInicio_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataInicio, "");
        }

        private void CmDataInicio_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataInicio, "");
            // The picker's value is checked as its ToString text, which is formatted with the
            // current culture.
            if (!PcpOSDAL.ConsistirDataPrevistaInicio(CmDataInicio.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataInicio, "Data Prevista de Início Inválida.");
            }
        }

        private void CmDataTermino_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataTermino, "");
        }

        private void CmDataTermino_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDataTermino, "");
            if (!PcpOSDAL.ConsistirDataPrevistaTermino(CmDataTermino.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataTermino, "Data Prevista de Término Inválida.");
            }
        }

        private void CmDescricao_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescricao, "");
        }

        private void CmDescricao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmDescricao, "");
            if (!PcpOSDAL.ConsistirDescricao(CmDescricao.Text.Trim()).Equals(""))
            {
                CmErro.SetError(CmDescricao, "Descrição Inválida.");
            }
        }

        /// <summary>
        /// The lot is checked together with the current product code, so changing the product
        /// afterwards does not check the lot again until this field is left once more.
        /// </summary>
        private void CmLote_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmLote, "");
            if (!PcpOSDAL.ConsistirLote(CmProduto.Text.Trim(), CmLote.Text.Trim()).Equals(""))
            {
                CmErro.SetError(CmLote, "Lote inválido.");
            }
        }

        private void CmLote_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                FmProdutosLotesPesq tela = new FmProdutosLotesPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmLote.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        /// <summary>
        /// Rebuilds a new order from the product's engineering. The number and quantity are checked
        /// first, and a failure moves focus to CmSair. For any nonzero number, the method only
        /// moves focus to CmGravar.
        /// </summary>
        private void CmBuscarEngenharia_Click(object sender, EventArgs e)
        {
            CmErro.SetError(CmId, "");
            if (!Util.ConsistirNum(CmId.Text, 0, 0, 999999).Equals(""))
            {
                CmErro.SetError(CmId, "Número inválido");
                CmSair.Focus();
                return;
            }

            CmErro.SetError(CmQuantidade, "");
            if (!PcpOSDAL.ConsistirQuantidade(CmQuantidade.Text.ToString()).Equals(""))
            {
                CmErro.SetError(CmQuantidade, "Quantidade Inválida.");
                CmSair.Focus();
                return;
            }

            if (int.Parse(CmId.Text) == 0)
            {
                PcpEngenharia engenharia = new PcpEngenharia();
                engenharia.CodProduto = CmProduto.Text.Trim();
                // The engineering is read only to confirm that it exists for the product; if it
                // does not, nothing changes and no message is shown.
                string erro = PcpEngenhariaDAL.Ler(engenharia, false);
                if (erro.Equals(""))
                {
                    // A fresh PcpOS carries only the product code and quantity into
                    // BuscaEngenharia. It then replaces `os`, so later saves work on the rebuilt
                    // order. For example, with number 0, quantity 10 and a product that has
                    // engineering, `os` becomes a new order built for quantity 10.
                    PcpOS pcpOS = new PcpOS();
                    pcpOS.Produto.Codigo = CmProduto.Text.Trim();
                    pcpOS.Quantidade = decimal.Parse(CmQuantidade.Text);
                    PcpOSDAL.BuscaEngenharia(pcpOS);
                    Mostragem(pcpOS);
                    this.os = pcpOS;
                }
            }

            CmGravar.Focus();
        }

        /// <summary>
        /// A blank phase code skips straight to CmGravar. An invalid code is flagged, and focus
        /// moves to CmSair. Otherwise the phase is looked up in os.Fases.
        /// </summary>
        private void CmFaseCodigo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFaseCodigo, "");
            PcpOSFase fase = new PcpOSFase();
            fase.CodFase = CmFaseCodigo.Text.Trim();
            if (fase.CodFase.Equals(""))
            {
                CmGravar.Focus();
                return;
            }
            else if (!PcpOSDAL.ConsistirCodigoFase(CmFaseCodigo.Text).Equals(""))
            {
                CmErro.SetError(CmFaseCodigo, "Código de fase inválido.");
                CmSair.Focus();
                return;
            }
            else
            {
                // Recupera conteudo do objeto: os referente à esta fase: CmFaseCodigo.Text
                bool arvoreTemExecucao = false;
                // The loop does not stop at a match, so if two phases share a code, the last one
                // fills the fields. When nothing matches, the fields keep whatever they showed
                // before.
                foreach (PcpOSFase item in os.Fases)
                {
                    if (fase.CodFase.Equals(item.CodFase))
                    {
                        fase = item;
                        arvoreTemExecucao = true;
                        CmFaseNome.Text = fase.Nome;
                        CmFaseProduto.Text = fase.Produto.Codigo;
                        CmFaseProdutoNome.Text = fase.Produto.Nome;
                        CmFaseQuantidade.Text = fase.Quantidade.ToString();
                        CmFaseUnidade.Text = fase.Produto.Unidade;
                        CmFaseCCustos.SelectedValue = fase.CodCCusto;
                        CmFaseDestino.SelectedValue = fase.Destino;
                    }
                }
                // The button defaults to inclusion and switches to editing, with deletion enabled,
                // only when the code was found in the current order.
                CmFaseEditar.Text = "Incluir Fase";
                CmFaseExcluir.Enabled = false;
                if (arvoreTemExecucao)
                {
                    CmFaseEditar.Text = "Editar Fase";
                    CmFaseExcluir.Enabled = true;
                }
            }
        }

        private void CmFaseNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFaseNome, "");
            if (!PcpOSDAL.ConsistirFaseNome(CmFaseNome.Text).Equals(""))
            {
                CmErro.SetError(CmFaseNome, "Nome da fase inválido");
            }
        }

        /// <summary>
        /// The name and unit are updated only when ProdutoDAL.Ler succeeds, so after a failed read
        /// they still describe the previous product.
        /// </summary>
        private void CmFaseProduto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFaseProduto, "");
            if (!PcpOSDAL.ConsistirProduto(CmFaseProduto.Text).Equals(""))
            {
                CmErro.SetError(CmFaseProduto, "Produto gerado na fase inválido");
            }
            else
            {
                Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmFaseProduto.Text;
                string erro = ProdutoDAL.Ler(produto);
                if (erro.Equals(""))
                {
                    CmFaseProdutoNome.Text = produto.Nome;
                    CmFaseUnidade.Text = produto.Unidade;
                }
            }
        }

        private void CmFaseProduto_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                FmProdutosPesq tela = new FmProdutosPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmFaseProduto.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmFaseQuantidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFaseQuantidade, "");
            // The phase quantity uses ConsistirQuantidadeZero, not the ConsistirQuantidade check
            // used for the order quantity.
            if (!PcpOSDAL.ConsistirQuantidadeZero(CmFaseQuantidade.Text).Equals(""))
            {
                CmErro.SetError(CmFaseQuantidade, "Quantidade gerada na fase inválida");
            }
        }

        private void CmFaseCCustos_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                FmCCustosPesq tela = new FmCCustosPesq();
                tela.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    // The search result is applied as the selected value, so it selects an entry
                    // only if that code is among the loaded cost centers.
                    CmFaseCCustos.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private TabControl CmTabs;
        private TabPage CmTabFase;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage4;
        private ListView CmArvore;
        private TabPage tabPage5;
        private ListView CmResumo;
        private Label label38;
        private TextBox CmNome;
        private Label label27;
        private TextBox CmId;
        private ComboBox CmFuncoes;
        private Button CmExcluir;
        private Button CmGravar;
        private ToolTip CmTip;
        private ErrorProvider CmErro;
        private Label label34;
        private Label label36;
        private TextBox CmDescricao;
        private Label label37;
        private Label label26;
        private TextBox CmProduto;
        private Label label33;
        private TextBox CmQuantidade;
        private Label label17;
        private DateTimePicker CmDataTermino;
        private DateTimePicker CmDataInicio;
        private Label CmProdutoNome;
        private TabPage tabPage6;
        private ListView LvExecucao;
        private ComboBox CmFilial;
        private Label label2;
        private Label label3;
        private TextBox CmLote;
        private Button CmBuscarEngenharia;
        private Button CmFaseExcluir;
        private ComboBox CmFaseCCustos;
        private Label label7;
        private ComboBox CmFaseDestino;
        private TextBox CmFaseProdutoNome;
        private Label label5;
        private TextBox CmFaseProduto;
        private Label CmFaseUnidade;
        private Label label1;
        private Label label4;
        private TextBox CmFaseQuantidade;
        private Label label9;
        private TextBox CmFaseNome;
        private Label label10;
        private TextBox CmFaseCodigo;
        private Button CmFaseEditar;
        private Label label11;
        private TextBox CmInsumoOrdem;
        private Button CmInsumoExcluir;
        private ComboBox CmInsumoOrigem;
        private TextBox CmInsumoProdutoNome;
        private Label label20;
        private TextBox CmInsumoProduto;
        private Label CmInsumoUnidade;
        private Label label21;
        private Label label22;
        private TextBox CmInsumoQuantidade;
        private Label label23;
        private TextBox CmInsumoFaseNome;
        private Label label24;
        private TextBox CmInsumoFase;
        private Button CmInsumoEditar;
        private Label label14;
        private TextBox CmOperacaoOrdem;
        private Button CmOperacaoExcluir;
        private Label label12;
        private TextBox CmOperacaoDescricao;
        private Label label13;
        private TextBox CmOperacaoMinutos;
        private Label label25;
        private TextBox CmOperacaoFaseNome;
        private Label label15;
        private TextBox CmOperacaoFase;
        private Button CmOperacaoEditar;
        private ComboBox CmModeloCapa;
        private TabPage tabPage3;
        private Label label16;
        private Label label18;
        private Label label28;
        private Button CmModeloExcluir;
        private ComboBox CmModeloFase;
        private TextBox CmModeloFaseNome;
        private TextBox CmCodigoFaseModelo;
        private Button CmModeloEditar;
        private Button CmImprimir;
        private Button CmSair;
        private TextBox textBox2;
        private TextBox textBox1;
        private Label label19;
        private Label label8;
        private Label label6;
        private TextBox textBox3;
        private Label label29;
        private TextBox textBox4;
        private TextBox CmModeloTitulo;
        private TextBox CmTerceiroTexto;
        private TextBox CmSegundoTexto;
        private TextBox CmPrimeiroTexto;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridFases;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridInsumos;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridOperacoes;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridModelos;
        private TabPage tabPage7;
        private Syncfusion.WinForms.DataGrid.SfDataGrid GridRequisicoes;

        /// <summary>
        /// Filled by MenuItemDAL.GetPermissao during loading, and read when an order is loaded to
        /// decide which buttons are enabled.
        /// </summary>
        private Modelo.Cadastro.Permissao permissao = new Modelo.Cadastro.Permissao();
        /// <summary>
        /// Holds the code of the first cost center loaded in fm_Load.
        /// </summary>
        private string ccustoInicial = "";
        private List<Modelo.Configuracao.CodigoNomeModelo> modelosFase = new List<Modelo.Configuracao.CodigoNomeModelo>();
        /// <summary>
        /// The order that every handler reads and edits. It is replaced when the number field is
        /// left or an engineering search succeeds, and restored when a lookup by number fails.
        /// </summary>
        private Modelo.Producao.PcpOS os = new PcpOS();
        /// <summary>
        /// Set only by the numbered constructors, and copied into CmId during loading.
        /// </summary>
        private int numeroInicial = 0;
        private System.ComponentModel.IContainer components = null;

        private void cmSair_Click(object sender, EventArgs e) => Close();

        /// <summary>
        /// The shared helper is called without the sender, so it behaves the same whichever picker
        /// raised the event.
        /// </summary>
        private void EvPularCamposDataDateTimePicker(object sender, EventArgs e)
        {
            UtilTortaVio.HabilitaPularCamposDataDateTimePicker();
        }
    }
}
