/*
 * Handles the action buttons of an order panel with four tabs, each with its own grid:
 * GridPedidos, GridItens, GridBackorders and GridOrcamentos. Single-order actions read the current
 * row of the grid on the selected tab and take an order id from it. They then open another form
 * with that id, or with the order loaded through PedidoDAL.Ler. Batch actions walk the entries
 * marked "S" in listaBackorders or listaOrcamentos and call PedidoDAL.Promover for each item. Each
 * touched order is then reread and passed once to PedidoDAL.Alterar, and when a batch has run,
 * BtReciclar is relabeled and turned cyan.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Drawing;
using Syncfusion.WinForms.DataGrid.Events;
using Syncfusion.Data;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.WinForms.Input;
using Persistencia.Cadastro;

using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Configuracao;
using TortaVio._Util;
using System.Linq.Expressions;


namespace TortaVio.Paineis
{
    public partial class FmPainelPedidos : System.Windows.Forms.Form
    {
        #region ============================================================================= Inclusão 

        /// <summary>
        /// Opens the report model selection form for the order of the current row. tipo stays -1
        /// unless a tab branch finds a non-null current item, so -1 means nothing was selected.
        /// GridPedidos holds PedidoPainelCab rows, whose Id is the order id. The other three grids
        /// hold PedidoPainel item rows, whose PedidoId points to the order.
        /// </summary>
        private void CmEmissao_Click(object sender, EventArgs e)
        {
            int tipo = -1;
            int codigo = 0;

            try
            {
                // The four tab tests are separate ifs, but only the branch for the selected tab
                // can match.
                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.Id;
                            tipo = 0;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    if (this.GridItens.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridItens.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                            tipo = 0;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    if (this.GridBackorders.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                            tipo = 0;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    if (this.GridOrcamentos.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                            tipo = 0;
                        }
                    }
                }

                if (tipo == -1)
                {
                    MessageBox.Show(this.Name + " - Escolha um pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The order is loaded in full before the form opens. An empty string from Ler is
                // the success path, and any other text is shown through UtilTortaVio.ExibeErro.
                Pedido cad = new Pedido();
                cad.Id = codigo;
                string retorno = PedidoDAL.Ler(cad);
                if (retorno == "")
                {
                    // The form receives the loaded Pedido itself, with ConfigUnica and true as the
                    // other arguments. It is shown modeless, so this handler returns at once.
                    TortaVio.Configuracao.FmModelunsSelecao oped = new Configuracao.FmModelunsSelecao(cad, Modelo.Configuracao.Enums.EnumGeracaoFastReport.ConfigUnica, true);
                    oped.Show();
                    oped.Focus();
                }
                else
                {
                    UtilTortaVio.ExibeErro(retorno, "Erro!");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the casts, the read or the form constructor end here, and focus
                // then moves to CmSair.
                MessageBox.Show(this.Name + " - Falha na chamada de emissão de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Opens FmPesquisar over the grid of the selected tab, with a title per tab and this
        /// form's name in Tela. Origem starts as "T", but each of the four branches overwrites it
        /// with "G" before use. Each branch returns right after showing the form, so CmSair gets
        /// focus only when no listed tab is selected or an exception occurs.
        /// </summary>
        private void CmExportar_Click(object sender, EventArgs e)
        {
            try
            {
                System.Data.DataTable listaDataTable = new System.Data.DataTable("Pedidos");
                Pesquisadora cad = new Pesquisadora();

                cad.Origem = "T";
                if (Tab.SelectedTab == AbaPedidos)
                {
                    cad.Titulo = "Pedidos a Atender";
                    cad.Origem = "G";
                    cad.Grid = this.GridPedidos;
                    cad.Tela = this.Name;
                    TortaVio.Pesquisa.FmPesquisar disparaPesquisa = new Pesquisa.FmPesquisar(cad);
                    disparaPesquisa.Show();
                    disparaPesquisa.Focus();
                    return;
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    cad.Titulo = "Itens de Pedidos a Atender";
                    cad.Origem = "G";
                    cad.Grid = this.GridItens;
                    cad.Tela = this.Name;
                    TortaVio.Pesquisa.FmPesquisar disparaPesquisa = new Pesquisa.FmPesquisar(cad);
                    disparaPesquisa.Show();
                    disparaPesquisa.Focus();
                    return;
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    cad.Titulo = "Pedidos - Orçamentos";
                    cad.Origem = "G";
                    cad.Grid = this.GridOrcamentos;
                    cad.Tela = this.Name;
                    TortaVio.Pesquisa.FmPesquisar disparaPesquisa = new Pesquisa.FmPesquisar(cad);
                    disparaPesquisa.Show();
                    disparaPesquisa.Focus();
                    return;
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    cad.Titulo = "Pedidos - Backorder a Promover";
                    cad.Origem = "G";
                    cad.Grid = this.GridBackorders;
                    cad.Tela = this.Name;
                    TortaVio.Pesquisa.FmPesquisar disparaPesquisa = new Pesquisa.FmPesquisar(cad);
                    disparaPesquisa.Show();
                    disparaPesquisa.Focus();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na chamada de impressão de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CmSair.Focus();
        }

        /// <summary>
        /// Opens the reversal form for the current header row, and acts only on the AbaPedidos tab.
        /// On any other tab nothing opens and focus moves to CmSair. An empty header grid returns
        /// at once, without the focus change.
        /// </summary>
        private void BtReverter_Click(object sender, EventArgs e)
        {
            try
            {
                int codigo = 0;
                
                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount < 1) return;

                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.Id;
                        }
                    }
                    if (codigo == -1)
                    {
                        MessageBox.Show(this.Name + " - Clique num pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    TortaVio.Pedidos.FmPedidosReversao disparaForm = new Pedidos.FmPedidosReversao(codigo);

                    disparaForm.Show();
                    disparaForm.Focus();
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na chamada de reversão. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            CmSair.Focus();
        }
        /// <summary>
        /// Promotes the marked backorder items that stock can now cover. The current row is read,
        /// but the work covers every entry of listaBackorders whose Marcado is "S", not only the
        /// current row.
        /// </summary>
        private void CmPromoverBackorder_Click(object sender, EventArgs e)
        {
            int itemId = 0;
            int pedidoId = 0;

            Boolean recicla = false;

            // Varre lista de Pedidos e encaminha para o SQL

            try
            {
                // Outside the backorder tab, or with an empty grid, the handler only moves focus
                // to CmSair.
                if (!(Tab.SelectedTab == AbaBackorder))
                {
                    CmSair.Focus();
                    return;
                }

                if (this.GridBackorders.RowCount < 1)
                {
                    CmSair.Focus();
                    return;
                }

                if (this.GridBackorders.RowCount > 0)
                {
                    PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                    if (pp != null)
                    {
                        itemId = pp.ItemId;
                        pedidoId = pp.PedidoId;
                    }
                }
                if (itemId == -1)
                {
                    MessageBox.Show(this.Name + " - Clique num pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }
                if (listaBackorders.Count > 0)
                {
                    // listaPedidos collects the ids of touched orders, so that headers are handled
                    // after all items rather than once per item.
                    IList<int> listaPedidos = new List<int>();
                    for (int i = 0; i < listaBackorders.Count; i++)
                    {
                        PedidoPainel pedido = listaBackorders[i];
                        if (pedido.Marcado == "S")
                        {
                            string situacao = "P";
                            // Available quantity comes from ProdutoDAL.GetDisponivel for
                            // ItemCodProduto, CodFilial and CodCCusto, under the rule in
                            // RegraNegocio.SaldoVerificacao. An item is promoted with situacao "P"
                            // only when its quantity fits. Quantity 10 is promoted with 12 or 10
                            // available, and with 8 available it is skipped without any message.
                            decimal disponivel = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, pedido.ItemCodProduto, pedido.CodFilial, pedido.CodCCusto);
                            if (pedido.ItemQuantidade <= disponivel)
                            {
                                PedidoDAL.Promover(pedido.PedidoId, pedido.ItemId, situacao, pedido.ItemItem);
                                recicla = true;
                                // Each promoted item's order id is added once, using a linear
                                // search. Items from orders 7, 7 and 9 give [7, 9], so each order
                                // is reread and saved only once below.
                                Boolean achei = false;
                                foreach (int codigo in listaPedidos)
                                {
                                    if (pedido.PedidoId == codigo)
                                    {
                                        achei = true;
                                        break;
                                    }
                                }
                                if (!achei)
                                {
                                    listaPedidos.Add(pedido.PedidoId);
                                }
                            }
                        }
                    }
                    // After all items are promoted, each touched order is read again and passed to
                    // PedidoDAL.Alterar. An order whose read returns text is skipped without a
                    // message.
                    foreach (int codigo in listaPedidos)
                    {
                        Pedido p = new Pedido();
                        p.Id = codigo;
                        string retorno = PedidoDAL.Ler(p);
                        if (retorno == "")
                        {
                            PedidoDAL.Alterar(p);
                        }
                    }
                }
                // BtReciclar changes only when at least one item was promoted. If no marked item
                // fits the stock, the panel shows no change and no message.
                if (recicla)
                {
                    BtReciclar.Text = "Feito.\nReciclar";
                    BtReciclar.BackColor = Color.Cyan;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na promoção de backorder em pedido normal. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Extends the marking to whole orders: for each entry marked "S", every listaBackorders
        /// entry with the same PedidoId is marked too. With order 5 item 1 marked, order 5 item 2
        /// unmarked and order 6 item 1, both order 5 items end marked and order 6 is untouched.
        /// Marks set during the scan are revisited later in the same scan, which only repeats work.
        /// The nested scan costs n×n comparisons for n entries.
        /// </summary>
        private void CmExpandirBackorders_Click(object sender, EventArgs e)
        {
            if (listaBackorders.Count > 0)
            {
                for (int i = 0; i < listaBackorders.Count; i++)
                {
                    PedidoPainel pedido = listaBackorders[i];
                    if (pedido.Marcado == "S")
                    {
                        int pedid = pedido.PedidoId;

                        for (int k = 0; k < listaBackorders.Count; k++)
                        {
                            if (listaBackorders[k].PedidoId == pedid)
                            {
                                listaBackorders[k].Marcado = "S";
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes "C" to PedidoDAL.Promover for every marked backorder item, with no stock or
        /// credit check. It then rereads each touched order and passes it once to Alterar, as the
        /// promotion handler does. BtReciclar is relabeled even when nothing was marked.
        /// </summary>
        private void BtCancelarBackorder_Click(object sender, EventArgs e)
        {
            // Varre lista de Pedidos e encaminha para o SQL

            if (listaBackorders.Count > 0)
            {
                IList<int> listaPedidos = new List<int>();
                for (int i = 0; i < listaBackorders.Count; i++)
                {
                    PedidoPainel pedido = listaBackorders[i];
                    if (pedido.Marcado == "S")
                    {
                        PedidoDAL.Promover(pedido.PedidoId, pedido.ItemId, "C", pedido.ItemItem);
                        Boolean achei = false;
                        foreach (int codigo in listaPedidos)
                        {
                            if (pedido.PedidoId == codigo)
                            {
                                achei = true;
                                break;
                            }
                        }
                        if (!achei)
                        {
                            listaPedidos.Add(pedido.PedidoId);
                        }
                    }
                }
                foreach (int codigo in listaPedidos)
                {
                    Pedido p = new Pedido();
                    p.Id = codigo;
                    string retorno = PedidoDAL.Ler(p);
                    if (retorno == "")
                    {
                        PedidoDAL.Alterar(p);
                    }
                }
            }
            try
            {
                BtReciclar.Text = "Feito.\nReciclar";
                BtReciclar.BackColor = Color.Cyan;
}
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na reciclagem após cancelamentos. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Promotes the marked quote items and checks the client's credit for each item before
        /// promoting it. Like the backorder handler, it needs the AbaOrcamento tab with rows and
        /// works over every listaOrcamentos entry marked "S".
        /// </summary>
        private void CmPromoverOrcamento_Click(object sender, EventArgs e)
        {
            int itemId = 0;
            int pedidoId = 0;

            Boolean recicla = false;

            // Varre lista de Pedidos e encaminha para o SQL

            try
            {
                if (!(Tab.SelectedTab == AbaOrcamento))
                {
                    CmSair.Focus();
                    return;
                }

                if (this.GridOrcamentos.RowCount < 1)
                {
                    CmSair.Focus();
                    return;
                }

                if (this.GridOrcamentos.RowCount > 0)
                {
                    PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                    if (pp != null)
                    {
                        itemId = pp.ItemId;
                        pedidoId = pp.PedidoId;
                    }
                }
                if (itemId == -1)
                {
                    MessageBox.Show(this.Name + " - Clique num pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CmSair.Focus();
                    return;
                }

                if (listaOrcamentos.Count > 0)
                {
                    IList<int> listaPedidos = new List<int>();
                    for (int i = 0; i < listaOrcamentos.Count; i++)
                    {
                        PedidoPainel pedido = listaOrcamentos[i];
                        if (pedido.Marcado == "S")
                        {
                            // Ler o pedido completo.

                            Pedido ped = new Pedido();
                            // Each marked item reloads its whole order. A failed read skips the
                            // item, as does a failed client read below, so such items are neither
                            // promoted nor reported.
                            ped.Id = pedido.PedidoId;
                            string retorno = PedidoDAL.Ler(ped);
                            if (retorno != "") continue;

                            // Fazer o stub usando o retorno

                            CliFor stub = new CliFor();
                            // The client is looked up by the order's Agente.Codigo into a fresh
                            // CliFor. It is then passed to CliforDAL.AnaliseCredito before the
                            // limits below are tested.
                            stub.Codigo = ped.Agente.Codigo;
                            retorno = CliforDAL.Ler(stub);
                            if (retorno != "") continue;

                            // Analisar com base no stub

                            CliforDAL.AnaliseCredito(stub);

                            // Ao promover, analisar credito novamente

                            decimal aberto = 0;
                            foreach (Modelo.Financeiro.Conta conta in ped.Parcelas)
                            {
                                // Days to due date are the due date minus today's date, truncated
                                // to whole days by the int cast. A parcel due 1.5 days out gives
                                // 1, and one due today gives 0.
                                int diasDiferenca = (int)(conta.DataVencimento.Subtract(DateTime.Now.Date)).TotalDays;
                                // Only parcels due more than RegraNegocio.PrazoAVista days ahead
                                // and with Situacao "A" add to aberto. Nearer parcels, or parcels
                                // in another state, are ignored.
                                if (diasDiferenca > Modelo.Configuracao.RegraNegocio.PrazoAVista)
                                {
                                    if (conta.Situacao == "A")
                                    {
                                        aberto = aberto + conta.Valor;
                                    }
                                }
                            }

                            // The limits are tested only when this order has such open value.
                            // Example: parcels of 300 and 200 are counted and Adiantamento is 100,
                            // so Debito is assigned 400. That blocks the client when LimiteCredito
                            // is 350 and passes when it is 500.
                            if (aberto > 0M)
                            {
                                stub.Debito = aberto - stub.Adiantamento;

                                if (stub.Debito > stub.LimiteCredito)
                                {
                                    MessageBox.Show(this.Name + " - Cliente bloqueado por limite da categoria de crédito.", "*", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    // This break leaves the whole loop, not just this item. Items
                                    // promoted earlier in the same run stay promoted, and the
                                    // header update loop below still saves their orders.
                                    break;
                                }
                                // Reached only when the credit limit check passed. An Atraso above
                                // AtrasoPendente stops the run the same way the limit check does.
                                if (stub.Atraso > stub.AtrasoPendente)
                                {
                                    MessageBox.Show(this.Name + " - Cliente bloqueado por atraso pela categoria de crédito.", "*", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    break;
                                }
                            }

                            // Promover Pedido de Orcamento (ou Backorder, se faltar saldo)

                            string situacao = "P";
                            decimal disponivel = ProdutoDAL.GetDisponivel(RegraNegocio.SaldoVerificacao, pedido.ItemCodProduto, pedido.CodFilial, pedido.CodCCusto);
                            if (pedido.ItemQuantidade > disponivel)
                            {
                                situacao = "B";
                            }
                            PedidoDAL.Promover(pedido.PedidoId, pedido.ItemId, situacao, pedido.ItemItem);
                            recicla = true;
                            Boolean achei = false;
                            foreach (int codigo in listaPedidos)
                            {
                                if (pedido.PedidoId == codigo)
                                {
                                    achei = true;
                                    break;
                                }
                            }
                            if (!achei)
                            {
                                listaPedidos.Add(pedido.PedidoId);
                            }
                        }
                    }
                    // Each touched order is reread and passed to Alterar once, and orders whose
                    // read returns text are skipped.
                    foreach (int codigo in listaPedidos)
                    {
                        Pedido p = new Pedido();
                        p.Id = codigo;
                        string retorno = PedidoDAL.Ler(p);
                        if (retorno == "")
                        {
                            PedidoDAL.Alterar(p);
                        }
                    }
                }
                if (recicla)
                {
                    BtReciclar.Text = "Feito.\nReciclar";
                    BtReciclar.BackColor = Color.Cyan;
                }
                // The error message appears whenever no item was promoted. That happens when none
                // was marked, when every marked item was skipped, or when the first marked item
                // hit a credit block.
                if (!recicla)
                {
                    MessageBox.Show(this.Name + " - Promoção não efetuada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na promoção de orçamento em pedido normal. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }
        /// <summary>
        /// Marks every quote entry that shares a PedidoId with an entry already marked "S". A later
        /// promotion or cancellation then covers the whole order. The nested scan matches
        /// CmExpandirBackorders_Click.
        /// </summary>
        private void BtExpandirOrcamentos_Click(object sender, EventArgs e)
        {
            if (listaOrcamentos.Count > 0)
            {
                for (int i = 0; i < listaOrcamentos.Count; i++)
                {
                    PedidoPainel pedido = listaOrcamentos[i];
                    if (pedido.Marcado == "S")
                    {
                        int pedid = pedido.PedidoId;

                        for (int k = 0; k < listaOrcamentos.Count; k++)
                        {
                            if (listaOrcamentos[k].PedidoId == pedid)
                            {
                                listaOrcamentos[k].Marcado = "S";
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Passes "C" to PedidoDAL.Promover for every marked quote item, without stock or credit
        /// checks, then rereads each touched order and saves it once. The whole batch is inside the
        /// try. A failure shows the message and moves focus to CmSair, and BtReciclar is relabeled
        /// only when no exception occurs.
        /// </summary>
        private void BtCancelarOrcamentos_Click(object sender, EventArgs e)
        {
            try
            {
                // Varre lista de Pedidos e encaminha para o SQL

                if (listaOrcamentos.Count > 0)
                {
                    IList<int> listaPedidos = new List<int>();
                    for (int i = 0; i < listaOrcamentos.Count; i++)
                    {
                        PedidoPainel pedido = listaOrcamentos[i];
                        if (pedido.Marcado == "S")
                        {
                            PedidoDAL.Promover(pedido.PedidoId, pedido.ItemId, "C", pedido.ItemItem);
                            Boolean achei = false;
                            foreach (int codigo in listaPedidos)
                            {
                                if (pedido.PedidoId == codigo)
                                {
                                    achei = true;
                                    break;
                                }
                            }
                            if (!achei)
                            {
                                listaPedidos.Add(pedido.PedidoId);
                            }
                        }
                    }
                    foreach (int codigo in listaPedidos)
                    {
                        Pedido p = new Pedido();
                        p.Id = codigo;
                        string retorno = PedidoDAL.Ler(p);
                        if (retorno == "")
                        {
                            PedidoDAL.Alterar(p);
                        }

                    }
                }
                BtReciclar.Text = "Feito.\nReciclar";
                BtReciclar.BackColor = Color.Cyan;
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no cancelamentos de orçamento. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }
       

        /// <summary>
        /// Opens the annotations form, FmPedidosApontamentos, with the order id of the current row
        /// from any of the four tabs. Unlike most handlers here, an exception closes the whole
        /// panel after the message.
        /// </summary>
        private void BtAnotar_Click(object sender, EventArgs e)
        {
            int codigo = 0;

            try
            {
                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        codigo = pp.Id;
                    }
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    if (this.GridItens.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridItens.CurrentItem;
                        codigo = pp.PedidoId;
                    }
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    if (this.GridBackorders.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                        codigo = pp.PedidoId;
                    }
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    if (this.GridOrcamentos.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                        codigo = pp.PedidoId;
                    }
                }

                if (codigo == -1)
                {
                    MessageBox.Show(this.Name + " - Clique num pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                TortaVio.Pedidos.FmPedidosApontamentos disparaForm = new Pedidos.FmPedidosApontamentos(codigo);

                disparaForm.Show();
                disparaForm.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no disparo de anotações de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }

        /// <summary>
        /// Opens the movement form that matches the order's Fato. "SAI" gets the loaded Pedido
        /// itself, while "SIN" and "STF" get only its Id. Any other Fato, or a read that returns
        /// text, opens nothing and shows nothing. An exception closes the panel.
        /// </summary>
        private void CmAtendimento_Click(object sender, EventArgs e)
        {

            int codigo = 0;

            try
            {

                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.Id;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    if (this.GridItens.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridItens.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    if (this.GridBackorders.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                        }
                    }
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    if (this.GridOrcamentos.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                        if (pp != null)
                        {
                            codigo = pp.PedidoId;
                        }
                    }
                }

                if (codigo == -1)
                {
                    MessageBox.Show(this.Name + " - Escolha um pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Pedido cad = new Pedido();
                cad.Id = codigo;
                string retorno = PedidoDAL.Ler(cad);
                if (retorno == "")
                {
                    if (cad.Fato == "SAI")
                    {
                        TortaVio.Movimentacao.FmMVSaida disparaForm = new Movimentacao.FmMVSaida(cad);
                        disparaForm.Show();
                        disparaForm.Focus();
                    }
                    if (cad.Fato == "SIN")
                    {
                        TortaVio.Movimentacao.FmMVSIN disparaForm = new Movimentacao.FmMVSIN(cad.Id);
                        disparaForm.Show();
                        disparaForm.Focus();
                    }
                    if (cad.Fato == "STF")
                    {
                        TortaVio.Movimentacao.FmMVSTF disparaForm = new Movimentacao.FmMVSTF(cad.Id);
                        disparaForm.Show();
                        disparaForm.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no disparo de atendimento de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
        }


        /// <summary>
        /// Loads the order of the current row and opens FmPedidosLiberacoes with the loaded Pedido.
        /// tipo works as in CmEmissao_Click. A read that returns text opens nothing and shows no
        /// message.
        /// </summary>
        private void CmLiberar_Click(object sender, EventArgs e)
        {
            try
            {
                int tipo = -1;
                int codigo = 0;

                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        codigo = pp.Id;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    if (this.GridItens.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridItens.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    if (this.GridBackorders.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    if (this.GridOrcamentos.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }

                if (tipo == -1)
                {
                    MessageBox.Show(this.Name + " - Escolha um pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Pedido cad = new Pedido();
                cad.Id = codigo;
                string retorno = PedidoDAL.Ler(cad);
                if (retorno == "")
                {
                    TortaVio.Pedidos.FmPedidosLiberacoes disparaForm = new TortaVio.Pedidos.FmPedidosLiberacoes(cad);
                    disparaForm.Show();
                    disparaForm.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no disparo de liberação de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Opens FmPedidosCancelamento with only the order id. Unlike the liberation and emission
        /// handlers, it does not read the order here first.
        /// </summary>
        private void BtCancelar_Click(object sender, EventArgs e)
        {
            try
            {
                int tipo = -1;
                int codigo = 0;

                if (Tab.SelectedTab == AbaPedidos)
                {
                    if (this.GridPedidos.RowCount > 0)
                    {
                        PedidoPainelCab pp = (Modelo.Cadastro.PedidoPainelCab)this.GridPedidos.CurrentItem;
                        codigo = pp.Id;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaPedidosItens)
                {
                    if (this.GridItens.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridItens.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaBackorder)
                {
                    if (this.GridBackorders.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridBackorders.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }
                if (Tab.SelectedTab == AbaOrcamento)
                {
                    if (this.GridOrcamentos.RowCount > 0)
                    {
                        PedidoPainel pp = (Modelo.Cadastro.PedidoPainel)this.GridOrcamentos.CurrentItem;
                        codigo = pp.PedidoId;
                        tipo = 0;
                    }
                }

                if (tipo == -1)
                {
                    MessageBox.Show(this.Name + " - Escolha um pedido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                TortaVio.Pedidos.FmPedidosCancelamento disparaForm = new TortaVio.Pedidos.FmPedidosCancelamento(codigo);
                disparaForm.Show();
                disparaForm.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha no disparo de cancelamento de pedido. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Each toggle of CmUsarSaldo reruns BuscaInicial. An exception from it is reported, and
        /// focus then moves to CmSair.
        /// </summary>
        private void CmUsarSaldo_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                
                BuscaInicial();
              
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na reciclagem por mudança no cálculo de disponibilidade. \n" + ex.Message,
                    "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }

        }

        /// <summary>
        /// F1 opens FmFiliaisPesq modally and reads the pick from the shared static
        /// Comum.PesquisaColuna1. That value is cleared first, so closing the dialog without a pick
        /// leaves the text unchanged.
        /// </summary>
        private void TbFiliaisLista_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmFiliaisPesq disparaPesquisa = new TortaVio.Pesquisa.FmFiliaisPesq();
                disparaPesquisa.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    // An empty field or "*" is replaced by the pick, and any other text gets the
                    // pick appended after a comma. So "01" plus a pick of "03" becomes "01,03".
                    // The same value can be appended more than once.
                    if (TbFiliaisLista.Text.Trim() == "" || TbFiliaisLista.Text.Trim() == "*")
                    {
                        TbFiliaisLista.Text = Modelo.Cadastro.Comum.PesquisaColuna1.Trim();
                    }
                    else
                    {
                        TbFiliaisLista.Text = TbFiliaisLista.Text + "," + Modelo.Cadastro.Comum.PesquisaColuna1.Trim();
                    }
                }
            }
        }

        #endregion ============================================================================= Inclusão

        /// <summary>
        /// Closes the panel without any further checks.
        /// </summary>
        private void BtSair_Click(object sender, EventArgs e) => Close();
    }
}
