/*
 * Shows the products similar to a given product and lets the user pick one. fm_Load reads the
 * similars into the product with ProdutoDAL.AgregarSimilares and lists them. Picking by button,
 * double click or Enter writes the chosen code to Comum.PesquisaColuna1 and closes the form.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Similar products of a product, with balance and brand. The code picked goes back to the
    /// caller in Comum.PesquisaColuna1, which stays empty when nothing is picked.
    /// </summary>
    public partial class FmMVSimilares : Form
    {
        private readonly Produto produto;

        public FmMVSimilares(Produto produto)
        {
            InitializeComponent();
            this.produto = produto;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            try
            {
                ProdutoDAL.AgregarSimilares(produto);
                CmProduto.Text = produto.Codigo.Trim() + " - " + produto.Nome;
                GridSimilares.Rows.Clear();
                foreach (ProdutoSimilar s in produto.Similares)
                    GridSimilares.Rows.Add(s.CodSimilar.Trim(), s.NomeSimilar, s.Marca, s.TipoNome, s.Saldo.ToString("N2"));
                // Without similars there is nothing to pick.
                if (produto.Similares.Count == 0) Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na leitura de similares.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtEscolher_Click(object sender, EventArgs e)
        {
            if (GridSimilares.CurrentRow == null) return;
            // The code comes from the Codigo cell of the current row, already trimmed when the
            // grid was filled.
            Comum.PesquisaColuna1 = Convert.ToString(GridSimilares.CurrentRow.Cells["Codigo"].Value);
            Close();
        }

        private void GridSimilares_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Row index -1 is the column header, so double clicking a header picks nothing.
            if (e.RowIndex >= 0) BtEscolher_Click(sender, e);
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the focused grid does, so Enter picks the
            // current row and Escape or F12 close without writing a code.
            if (e.KeyCode == Keys.Enter) BtEscolher_Click(sender, e);
            if (e.KeyCode == Keys.F12 || e.KeyCode == Keys.Escape) BtVoltar_Click(sender, e);
        }
    }
}
