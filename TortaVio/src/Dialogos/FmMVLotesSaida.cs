/*
 * Lets the user edit the lots an outgoing item leaves from and, on confirmation, replaces
 * item.Lotes with the edited list. Each row's lot is looked up in the product lot register to copy
 * its dates and its VaiParaNFe flag, then checked against its balance through MVDAL. The finished
 * list is also checked for its total quantity before it is kept. On every close, fm_FormClosing
 * copies the confirmed flag to Comum.Prosseguir.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Lots an outgoing item leaves from: each lot and its quantity, checked against the lot's
    /// balance, handed back in item.Lotes. Comum.Prosseguir tells the caller whether they were
    /// confirmed.
    /// </summary>
    public partial class FmMVLotesSaida : Form
    {
        private readonly MV nota;
        private readonly MVItem item;
        /// <summary>
        /// Becomes true only after a confirm that passed every check.
        /// </summary>
        private bool confirmado = false;

        public FmMVLotesSaida(MV nota, MVItem item)
        {
            InitializeComponent();
            this.nota = nota;
            this.item = item;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmProduto.Text = item.Produto.Codigo.Trim() + " - " + item.Produto.Nome + "   Quantidade: " + item.QuantidadeReal.ToString("N4");
            GridLotes.Rows.Clear();
            foreach (MVLote lote in item.Lotes)
                GridLotes.Rows.Add(lote.CodLote, lote.Quantidade.ToString());
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            var lotes = new System.Collections.Generic.List<MVLote>();
            string erro = "";
            foreach (DataGridViewRow linha in GridLotes.Rows)
            {
                // Skips the grid's blank add-row. A row with an empty lot code is dropped without
                // a message.
                if (linha.IsNewRow) continue;
                string cod = Convert.ToString(linha.Cells["Lote"].Value)?.Trim() ?? "";
                if (cod == "") continue;
                // A bad quantity skips the rest of the row: that lot gets no register lookup or
                // balance check and is not added to the list. Its message still blocks the
                // confirm.
                if (!decimal.TryParse(Convert.ToString(linha.Cells["Quantidade"].Value), out decimal q))
                {
                    erro += "Quantidade inválida no lote " + cod + ". " + Environment.NewLine;
                    continue;
                }
                MVLote lote = new MVLote { CodLote = cod, Quantidade = q, SeqItem = item.Item };
                ProdutoLote cadastro = new ProdutoLote { CodProduto = item.Produto.Codigo, CodLote = cod };
                // A non-empty return is treated as the lot not being found. The lot then keeps its
                // default dates and flag, and only the balance check below can refuse it.
                if (ProdutoLoteDAL.Ler(cadastro) == "")
                {
                    lote.DataFabricacao = cadastro.DataFabricacao;
                    lote.DataValidade = cadastro.DataValidade;
                    lote.VaiParaNFe = cadastro.VaiParaNFe;
                }
                // Balance messages are collected for every lot, so the user sees all shortfalls at
                // once.
                erro += MVDAL.ConsistirLoteSaldo(item.Produto.Codigo, cod, lote);
                lotes.Add(lote);
            }
            if (erro == "")
            {
                // The new list sits on item during the total check, and the previous list is
                // restored if the check returns a message.
                var anteriores = item.Lotes;
                item.Lotes = lotes;
                erro = MVDAL.ConsistirLoteSomaQuantidade(nota, item);
                if (erro != "") item.Lotes = anteriores;
            }
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros nos lotes.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            confirmado = true;
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets F11 and F12 work from inside the grid.
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Comum.Prosseguir = confirmado;
        }
    }
}
