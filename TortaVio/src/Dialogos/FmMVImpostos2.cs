/*
 * Lists each tax row of the items of a note (MV) or an order (Pedido) in a grid and, on confirm,
 * writes the typed CST, base, rate and value back into those rows. The constructor flattens the
 * items into linhas, fm_Load fills the grid in that same order, and LerGrade reads grid row i back
 * into linhas[i]. Any other document type leaves both empty, so confirming just closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Manual adjustment of the item taxes of a note (MV) or an order (Pedido): CST, base, rate
    /// and value of each tax row are edited in place on the document's items. The caller
    /// recalculates or stores the document afterwards.
    /// </summary>
    public partial class FmMVImpostos2 : Form
    {
        /// <summary>
        /// Each entry pairs the item number, used only for display and messages, with the tax row
        /// it edits.
        /// </summary>
        private readonly List<(int item, MVImposto imposto)> linhas = new List<(int, MVImposto)>();

        public FmMVImpostos2(object documento)
        {
            InitializeComponent();
            if (documento is MV nota)
                foreach (MVItem i in nota.Itens)
                    foreach (MVImposto imp in i.Impostos) linhas.Add((i.Item, imp));
            if (documento is Pedido pedido)
                foreach (PedidoItem i in pedido.Itens)
                    foreach (MVImposto imp in i.Impostos) linhas.Add((i.Item, imp));
        }

        private void fm_Load(object sender, EventArgs e)
        {
            GridImpostos.Rows.Clear();
            foreach (var l in linhas)
                GridImpostos.Rows.Add(l.item.ToString(), l.imposto.CodImposto, l.imposto.CodCST, l.imposto.VrBase.ToString("N2"), l.imposto.Aliquota.ToString("N4"), l.imposto.Valor.ToString("N2"));
        }

        /// <summary>
        /// Writes the grid back into the tax rows. Returns an error text, or "".
        /// </summary>
        public string LerGrade()
        {
            string erro = "";
            for (int i = 0; i < linhas.Count; i++)
            {
                DataGridViewRow r = GridImpostos.Rows[i];
                MVImposto imp = linhas[i].imposto;
                // A row is written only when base, rate and value all parse; otherwise none of its
                // fields changes, CST included, and the remaining rows are still written.
                if (decimal.TryParse(Convert.ToString(r.Cells["Base"].Value), out decimal vBase)
                    && decimal.TryParse(Convert.ToString(r.Cells["Aliquota"].Value), out decimal aliq)
                    && decimal.TryParse(Convert.ToString(r.Cells["Valor"].Value), out decimal valor))
                {
                    imp.CodCST = Convert.ToString(r.Cells["CST"].Value)?.Trim() ?? "";
                    imp.VrBase = vBase;
                    imp.Aliquota = aliq;
                    imp.Valor = valor;
                }
                else
                    erro += "Valores inválidos no item " + linhas[i].item + " imposto " + imp.CodImposto + ". " + Environment.NewLine;
            }
            return erro;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Rows that parsed are already written when errors are reported; the dialog stays open
            // so the rest can be corrected.
            string erro = LerGrade();
            if (erro != "")
            {
                MessageBox.Show(Name + " - Erros nos impostos.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Close();
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            // Closes without reading the grid, so edits not yet confirmed are not written.
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }
    }
}
