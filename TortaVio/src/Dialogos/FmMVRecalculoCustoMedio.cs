/*
 * Runs the average-cost rebuild from a chosen starting note. It first reads that note by its Seq
 * to make sure it exists, then passes the note, the trimmed product list and the cost check box to
 * MVDAL.ReCalculoCustoMedio. The dialog stays open after each run so it can be run again, and it
 * never sets Comum.Prosseguir.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Rebuilds the average cost of the products listed (empty or "*" for all) by replaying the
    /// movements from the starting note onward.
    /// </summary>
    public partial class FmMVRecalculoCustoMedio : Form
    {
        public FmMVRecalculoCustoMedio()
        {
            InitializeComponent();
        }

        private void BtExecutar_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(CmNotaInicial.Text, out int seq))
            {
                MessageBox.Show(Name + " - Nota inicial inválida.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                MV nota = new MV { Seq = seq };
                // A non-empty return is taken to mean the note does not exist, and nothing is run.
                string erro = MVDAL.Ler(nota);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Não existe a nota inicial.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The wait cursor covers the whole run. If the run throws, the catch block
                // restores the normal cursor.
                Cursor = Cursors.WaitCursor;
                MVDAL.ReCalculoCustoMedio(CmProdutos.Text.Trim(), nota, CmCalcularCusto.Checked);
                Cursor = Cursors.Default;
                MessageBox.Show(Name + " - Custo médio recalculado.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                MessageBox.Show(Name + " - Falha no recálculo do custo médio.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F12 is handled here; the Executar button has no key.
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
