/*
 * Builds a grid of products showing last entry price, average cost and four sale prices. The
 * products come from the items of the MV read by seqNota, or are added one code at a time. Aplicar
 * scales the four prices by a percentage. Gravar re-reads each product from the database, puts the
 * grid's prices on it and stores them. The grid rows are the form's only state, and each save
 * reads its values back with Convert.ToDecimal.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Estatisticas
{
    /// <summary>
    /// Readjusts the four sale prices of products: those of an entry note when one is given, or
    /// products added by code. A percentage can be applied to all listed prices, each price can be
    /// typed, and Gravar stores them with ProdutoDAL.AtualizarPrecos.
    /// </summary>
    public partial class FmReajuste : Form
    {
        /// <summary>
        /// Zero means there is no note, and the load adds nothing.
        /// </summary>
        private readonly int seqNota;

        public FmReajuste() : this(0)
        {
        }

        public FmReajuste(int seqNota)
        {
            InitializeComponent();
            this.seqNota = seqNota;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            if (seqNota == 0) return;
            try
            {
                MV nota = new MV { Seq = seqNota };
                string erro = MVDAL.Ler(nota);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Adicionar skips codes already in the grid, so a product that appears on several
                // items of the note gets one row.
                foreach (MVItem item in nota.Itens)
                    Adicionar(item.Produto.Codigo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura da nota.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Adicionar(string codigo)
        {
            // The code cell is compared as text. A repeated code returns before any database read.
            foreach (DataGridViewRow linha in GridPrecos.Rows)
                if (linha.Cells["Codigo"].Value?.ToString() == codigo) return;
            Produto produto = new Produto { Codigo = codigo };
            string erro = ProdutoDAL.Ler(produto);
            // A product that cannot be read shows its own message and adds no row. When loading
            // from a note, each failing item shows a separate box.
            if (erro != "")
            {
                MessageBox.Show(Name + " - " + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            GridPrecos.Rows.Add(produto.Codigo, produto.Nome, produto.UltPrecoEntrada, produto.CustoMedio,
                produto.PrecoVenda1, produto.PrecoVenda2, produto.PrecoVenda3, produto.PrecoVenda4);
        }

        private void BtAdicionar_Click(object sender, EventArgs e)
        {
            if (TbProduto.Text.Trim() != "") Adicionar(TbProduto.Text.Trim());
        }

        private void BtAplicar_Click(object sender, EventArgs e)
        {
            // Text that does not parse as a decimal leaves the prices unchanged.
            if (!decimal.TryParse(TbPercentual.Text, out decimal percentual)) return;
            // Scales the current cell values, so applying twice compounds. For example, 10.00 at 5
            // gives 10.50, and again gives 11.025, which rounds to 11.02 because decimal.Round
            // rounds midpoints to even. A negative percentage lowers prices.
            foreach (DataGridViewRow linha in GridPrecos.Rows)
                for (int p = 1; p <= 4; p++)
                    linha.Cells["PrecoVenda" + p].Value = decimal.Round(Convert.ToDecimal(linha.Cells["PrecoVenda" + p].Value) * (100 + percentual) / 100, 2);
        }

        private void BtGravar_Click(object sender, EventArgs e)
        {
            // Commits the cell still being typed, so its value is the one read below.
            GridPrecos.EndEdit();
            string erros = "";
            foreach (DataGridViewRow linha in GridPrecos.Rows)
            {
                // The product is re-read so its other fields come from the database. Only the four
                // prices and DataUltPreco are replaced.
                Produto produto = new Produto { Codigo = linha.Cells["Codigo"].Value.ToString() };
                try
                {
                    ProdutoDAL.Ler(produto);
                    produto.PrecoVenda1 = Convert.ToDecimal(linha.Cells["PrecoVenda1"].Value);
                    produto.PrecoVenda2 = Convert.ToDecimal(linha.Cells["PrecoVenda2"].Value);
                    produto.PrecoVenda3 = Convert.ToDecimal(linha.Cells["PrecoVenda3"].Value);
                    produto.PrecoVenda4 = Convert.ToDecimal(linha.Cells["PrecoVenda4"].Value);
                    produto.DataUltPreco = DateTime.Now;
                    string erro = ProdutoDAL.AtualizarPrecos(produto);
                    // Errors are collected per product, and one failure does not stop the others.
                    if (erro != "") erros += produto.Codigo + ": " + erro + Environment.NewLine;
                }
                catch (Exception ex)
                {
                    erros += produto.Codigo + ": " + ex.Message + Environment.NewLine;
                }
            }
            // Any error keeps the form open. Rows already stored stay stored.
            if (erros != "")
                MessageBox.Show(Name + " - Erro detectado na gravação.\n" + erros, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
                Close();
        }

        private void BtSair_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
