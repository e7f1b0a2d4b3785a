/*
 * Serves one order into the caller's note. The caller sets nota, fato and numero, shows the
 * dialog, and afterwards reads nota, pedido and Comum.Prosseguir. BtConfirmar_Click turns the
 * check boxes into one-letter flags for MVDAL.AtenderPedido and shows its error or warnings. It
 * closes only when the note comes back tied to this order and holding items; any other outcome
 * keeps the dialog open for another try.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Fills the note in nota from the order numbered numero (header, items, taxes and
    /// instalments), with the options of how the order is served. The order used is left in
    /// pedido; Comum.Prosseguir tells the caller whether the note was filled.
    /// </summary>
    public partial class FmMVPedidos : Form
    {
        public MV nota = new MV();
        /// <summary>
        /// Copied to nota.Fato just before the order is served.
        /// </summary>
        public string fato = "SAI";
        public int numero = 0;
        /// <summary>
        /// Replaced on each attempt by a new Pedido that carries only the typed number, so after
        /// any attempt it no longer holds the caller's object.
        /// </summary>
        public Pedido pedido = new Pedido();
        private bool confirmado = false;

        public FmMVPedidos()
        {
            InitializeComponent();
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // Starts from numero, but the user may type a different number.
            CmPedido.Text = numero.ToString();
            CmVencimentoPedido.Checked = true;
            CmFechaPedido.Checked = true;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // A non-numeric entry stops here, before nota or pedido are touched.
            if (!int.TryParse(CmPedido.Text, out int id))
            {
                MessageBox.Show(Name + " - Número de pedido inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                pedido = new Pedido { Id = id };
                nota.Fato = fato;
                // Each box maps to "S" when checked and "N" when not, except the natures box,
                // which maps to "T" when checked and "M" otherwise.
                string retorno = MVDAL.AtenderPedido(nota, pedido, "N",
                    CmTodasNaturezas.Checked ? "T" : "M",
                    CmVencimentoPedido.Checked ? "S" : "N",
                    CmSomenteSaldo.Checked ? "S" : "N",
                    CmDesdobraKit.Checked ? "S" : "N",
                    1,
                    CmFechaPedido.Checked ? "S" : "N",
                    CmPrecoLiquido.Checked ? "S" : "N",
                    out List<string> avisos);
                // A non-empty return is the error text, and the dialog stays open.
                if (retorno != "")
                {
                    MessageBox.Show(Name + " - Erro no atendimento do pedido.\n" + retorno, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // Warnings are shown but do not stop the confirm.
                if (avisos.Count > 0)
                    MessageBox.Show(string.Join(Environment.NewLine, avisos), "Avisos", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // An order refused as a whole leaves the note without items.
                if (nota.IdPedido != pedido.Id || nota.Itens.Count == 0) return;
                confirmado = true;
                Close();
            }
            catch (Exception ex)
            {
                // An exception leaves confirmado false, so closing the dialog afterwards still
                // reports failure.
                MessageBox.Show(Name + " - Falha no atendimento do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void BtVoltar_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F11) BtConfirmar_Click(sender, e);
            if (e.KeyCode == Keys.F12) BtVoltar_Click(sender, e);
        }

        private void fm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Comum.Prosseguir = confirmado;
        }
    }
}
