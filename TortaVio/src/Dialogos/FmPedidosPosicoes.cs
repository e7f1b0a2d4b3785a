/*
 * Edits the whole register of order positions as one grid. On load, the grid is filled with each
 * position's code, name and block flag from PedidoPosicaoDAL.GetTable. Gravar checks every row
 * with Consistir and then hands the full list of rows to PedidoPosicaoDAL.Editar in a single call.
 * After a successful save, the grid is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Register of the positions an order can be in: the rows of the grid become the register.
    /// </summary>
    public partial class FmPedidosPosicoes : Form
    {
        public FmPedidosPosicoes()
        {
            InitializeComponent();
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // Clears the grid first, because this method also runs after a save to show the stored
            // state.
            GridPosicoes.Rows.Clear();
            foreach (PedidoPosicao p in PedidoPosicaoDAL.GetTable())
                GridPosicoes.Rows.Add(p.Id.Trim(), p.Nome.Trim(), p.Bloqueio.Trim());
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            List<PedidoPosicao> novas = new List<PedidoPosicao>();
            string erro = "";
            foreach (DataGridViewRow r in GridPosicoes.Rows)
            {
                // Skips the grid's empty placeholder row for new entries.
                if (r.IsNewRow) continue;
                PedidoPosicao p = new PedidoPosicao
                {
                    Id = Convert.ToString(r.Cells["Codigo"].Value)?.Trim() ?? "",
                    Nome = Convert.ToString(r.Cells["Nome"].Value)?.Trim() ?? "",
                    Bloqueio = Convert.ToString(r.Cells["Bloqueio"].Value)?.Trim() ?? "N",
                };
                // Every row is checked, even after an earlier row has failed, so all messages
                // appear in one box.
                string e1 = PedidoPosicaoDAL.Consistir(p);
                if (e1 != "") erro += p.Id + ": " + e1;
                novas.Add(p);
            }
            try
            {
                // Nothing is written while any row has an error. Editar receives all rows at once.
                if (erro == "") erro = PedidoPosicaoDAL.Editar(novas);
            }
            catch (Exception ex)
            {
                erro = ex.Message;
            }
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros nas posições.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            MessageBox.Show(Name + " - Posições gravadas.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
            fm_Load(sender, e);
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
