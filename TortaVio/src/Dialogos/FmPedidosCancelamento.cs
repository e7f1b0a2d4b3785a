/*
 * Cancels an order whose number is typed in or passed by the caller. The order is read, refused if
 * its status is "F", then passed to PedidoDAL.Cancelar, PedidoDAL.Alterar and
 * PedidoDAL.GravarApontamentos in that order. The first error message is shown, or a success
 * message is shown and the dialog closes.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Cancels what is still open of an order: its unshipped quantities are cancelled, the order
    /// is closed and saved, and the reason is recorded as a cancellation event of the order.
    /// </summary>
    public partial class FmPedidosCancelamento : Form
    {
        /// <summary>
        /// Order number from the caller; the parameterless constructor passes 0, which leaves the
        /// number field blank.
        /// </summary>
        private readonly int codigo;

        public FmPedidosCancelamento() : this(0)
        {
        }

        public FmPedidosCancelamento(int codigo)
        {
            InitializeComponent();
            this.codigo = codigo;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // Only a positive number prefills the field, so 0 or a negative value leaves it for
            // the user to type.
            if (codigo > 0) CmPedido.Text = codigo.ToString();
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Empty or non-numeric text stops here, before any read.
            if (!int.TryParse(CmPedido.Text, out int id))
            {
                MessageBox.Show(Name + " - Número de pedido inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Pedido pedido = new Pedido { Id = id };
                string erro = PedidoDAL.Ler(pedido);
                // Each later step runs only while erro is still empty, so the first message wins
                // and the rest are skipped; for example, a failed read skips the status check and
                // all three writes.
                if (erro == "" && pedido.Status == "F") erro = "O pedido já está fechado.";
                if (erro == "") erro = PedidoDAL.Cancelar(pedido);
                if (erro == "") erro = PedidoDAL.Alterar(pedido);
                // Type, status and position are taken from the order as it stands after Cancelar
                // and Alterar; a blank reason is replaced by a fixed text.
                if (erro == "")
                    erro = PedidoDAL.GravarApontamentos(new PedidoApontamento
                    {
                        NumeroPedido = pedido.Id,
                        Tipo = pedido.TipoPedido,
                        Status = pedido.Status,
                        Evento = "CC",
                        Posicao = pedido.Posicao.Id,
                        Observacao = CmMotivo.Text.Trim() != "" ? CmMotivo.Text.Trim() : "Cancelamento de pedido",
                    });
                // Any message stops here and leaves the dialog open, with the number still typed,
                // for another try.
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro no cancelamento.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(Name + " - Pedido " + id + " cancelado.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                // An exception from any step lands here and the dialog stays open.
                MessageBox.Show(Name + " - Falha no cancelamento do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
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
