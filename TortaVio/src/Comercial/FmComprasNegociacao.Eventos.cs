/*
 * Event handlers for the product grid of the purchase negotiation screen. Double-clicking a
 * ProdutoGiro row reads outgoing quantities from ProdutoDAL for several windows, then fills the
 * detail fields from the row and from a fresh product read. The generate button walks the shared
 * produtos list twice: it validates every row with a positive ARepor, then inserts one
 * CompraSolicitacao per row. Each handler catches any exception and reports it in a message box.
 */
using System;
using System.Windows.Forms;
using Modelo._Util;
using Modelo.Cadastro;
using Modelo.Comercial;
using Persistencia.Comercial;

namespace TortaVio.Comercial
{
    // Handlers that InitializeComponent wires and no file of the screen held.
    public partial class FmComprasNegociacao : Form
    {
        /// <summary>
        /// Shows the double-clicked product's turnover figures on the "Giro e Detalhes" tab: stock,
        /// incoming and outgoing orders, net stock, minimum and suggested purchase, and the
        /// outgoing quantities of today, 7, 30 and 180 days and of the chosen period.
        /// </summary>
        private void GridProdutos_CellDoubleClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            // Nothing happens when there is no current row or when the row is not a ProdutoGiro.
            if (!(GridProdutos.CurrentItem is ProdutoGiro giro)) return;
            try
            {
                string codigo = giro.Produto.Codigo.Trim();
                // Each window ends at tomorrow's date, so today's outgoing quantities count. The
                // 7-day window starts six days ago at 00:00, which makes seven calendar days
                // including today.
                DateTime amanha = DateTime.Now.Date.AddDays(1);
                decimal hoje = Persistencia.Cadastro.ProdutoDAL.GetSaidas(codigo, DateTime.Now.Date, amanha);
                decimal d7 = Persistencia.Cadastro.ProdutoDAL.GetSaidas(codigo, amanha.AddDays(-7), amanha);
                decimal d30 = Persistencia.Cadastro.ProdutoDAL.GetSaidas(codigo, amanha.AddDays(-30), amanha);
                decimal d180 = Persistencia.Cadastro.ProdutoDAL.GetSaidas(codigo, amanha.AddDays(-180), amanha);
                decimal periodo = Persistencia.Cadastro.ProdutoDAL.GetSaidas(codigo, CmGiroInf.Value, CmGiroSup.Value);
                // Period length in whole days, never less than 1, so the period average never
                // divides by zero. A 15-day range gives 15; a same-day or reversed range gives 1.
                int dias = Math.Max(1, (int)CmGiroSup.Value.Subtract(CmGiroInf.Value).TotalDays);
                // Today's window is one day long, so its average equals the quantity.
                CmHojeQuantidade.Text = hoje.ToString("N4"); CmHojeMedia.Text = hoje.ToString("N4");
                // These averages divide by the fixed window length, not by the days that actually
                // had sales.
                Cm7Quantidade.Text = d7.ToString("N4"); Cm7Media.Text = (d7 / 7).ToString("N4");
                Cm30Quantidade.Text = d30.ToString("N4"); Cm30Media.Text = (d30 / 30).ToString("N4");
                Cm180Quantidade.Text = d180.ToString("N4"); Cm180Media.Text = (d180 / 180).ToString("N4");
                CmPeriodoQuantidade.Text = periodo.ToString("N4"); CmPeriodoMedia.Text = (periodo / dias).ToString("N4");

                // Net stock is stock on hand, minus pending outgoing orders, plus pending incoming ones.
                decimal liquido = giro.Saldo - giro.ASair + giro.AChegar;
                CmEstoque.Text = giro.Saldo.ToString("N4");
                CmPedidosAChegar.Text = giro.AChegar.ToString("N4");
                CmPedidosASair.Text = giro.ASair.ToString("N4");
                CmEstoqueLiquido.Text = liquido.ToString("N4");
                CmMinimoDefinido.Text = giro.Produto.Minimo.ToString("N4");
                CmMinimoSugerido.Text = giro.Minimo.ToString("N4");
                CmCompraSugerida.Text = giro.ARepor.ToString("N4");
                // Stock-to-sales ratio over the chosen period. It shows 0 when nothing went out in
                // the period, which avoids a division by zero.
                CmRelEstoqueVenda.Text = (periodo != 0 ? giro.Saldo / periodo : 0).ToString("N4");
                // The product is read again by code to get its current sale price and markup.
                Produto produto = new Produto { Codigo = codigo };
                Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                CmPrecoVenda1.Text = produto.PrecoVenda1.ToString("N4");
                CmMarkup.Text = produto.Markup.ToString("N4");
                // This field gets the plain ToString value, not the N4 format used by the other
                // fields.
                CmPrecoVenda.Text = produto.PrecoVenda1.ToString();
                CmTab.SelectedTab = tabPageAComprar;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na análise do produto.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Saves one pending purchase request (origin "REP") for each row with a positive
        /// replenishment quantity. All rows are checked before any is saved.
        /// </summary>
        private void CmGerarSolicitacoes_Click(object sender, EventArgs e)
        {
            // Counts the requests actually inserted, for the final message.
            int j = 0;
            try
            {
                // First pass only validates. The error texts of one row are concatenated, and the
                // first row with any error aborts the whole action before anything is saved.
                foreach (ProdutoGiro p in produtos)
                {
                    // Rows with a zero or negative replenishment quantity are never saved, so they
                    // are not validated either.
                    if (p.ARepor <= 0) continue;
                    // The quantity is validated truncated to 4 decimals, the same value that is
                    // saved later.
                    string erro = CompraSolicitacaoDAL.ConsistirProduto(p.Produto.Codigo)
                        + CompraSolicitacaoDAL.ConsistirQuantidade(Util.Truncar(p.ARepor, 4).ToString())
                        + CompraSolicitacaoDAL.ConsistirProdutoNome(p.Produto.Nome)
                        + CompraSolicitacaoDAL.ConsistirUnidade(p.Produto.Unidade)
                        + CompraSolicitacaoDAL.ConsistirObservacao(p.Observacao);
                    if (erro != "")
                    {
                        MessageBox.Show(Name + " - Erros detectados na grade a repor: " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                foreach (ProdutoGiro p in produtos)
                {
                    CompraSolicitacao solicitacao = new CompraSolicitacao();
                    solicitacao.Quantidade = Util.Truncar(p.ARepor, 4);
                    // Truncation can bring a tiny positive quantity down to zero (0.00004 becomes
                    // 0). Such rows are skipped here.
                    if (solicitacao.Quantidade <= 0) continue;
                    solicitacao.Unidade = p.Produto.Unidade.Trim();
                    // Fixed flags for every generated request. Id 0 and origin "REP" with an empty
                    // IdOrigem mark the request's origin.
                    solicitacao.Liberacao = "P";
                    solicitacao.Destinacao = "E";
                    solicitacao.Id = 0;
                    solicitacao.ProdutoCod = p.Produto.Codigo.Trim();
                    solicitacao.ProdutoNome = p.Produto.Nome.Trim();
                    solicitacao.Observacao = p.Observacao.Trim();
                    solicitacao.Origem = "REP";
                    solicitacao.IdOrigem = "";
                    // If an insert throws midway, the requests already inserted stay saved. The
                    // catch reports the failure, and the count message is not shown.
                    CompraSolicitacaoDAL.Incluir(solicitacao);
                    j++;
                }
                MessageBox.Show(Name + " - Solicitações gravadas: " + j.ToString(), "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na gravação de solicitação de compras.\n" + ex.Message, "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
