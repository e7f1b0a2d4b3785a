/*
 * Copies an order into a new one. The order is read by the number typed, then its number, dates,
 * release data and served quantities are reset. It is recalculated, checked and inserted. Each
 * step runs only while the error text is empty, so a failed read or check shows its message and no
 * insert is made.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Financeiro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Saves a copy of an order as a new open order dated today, with nothing of it served.
    /// </summary>
    public partial class FmPedidosCopia : Form
    {
        public FmPedidosCopia()
        {
            InitializeComponent();
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            if (!int.TryParse(CmPedido.Text, out int id))
            {
                MessageBox.Show(Name + " - Número de pedido inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                Pedido pedido = new Pedido { Id = id };
                string erro = PedidoDAL.Ler(pedido);
                if (erro == "")
                {
                    // Clearing the number together with each item's Seq and each installment's
                    // Numero readies the order for Incluir; the success message then shows
                    // pedido.Id as the new number.
                    pedido.Id = 0;
                    pedido.Status = "A";
                    pedido.DataPedido = DateTime.Now;
                    pedido.DataBase = DateTime.Now;
                    // The release state goes back to Generico.Liberacao with blank reason and
                    // user, so the copy carries none of the source's release data.
                    pedido.Liberacao = Generico.Liberacao;
                    pedido.LiberacaoMotivo = "";
                    pedido.LiberacaoUsuario = "";
                    // Every item restarts open, with zero invoiced, shipped and cancelled
                    // quantities.
                    foreach (PedidoItem item in pedido.Itens)
                    {
                        item.Seq = 0;
                        item.Status = "A";
                        item.QFaturada = 0;
                        item.QExpedida = 0;
                        item.QCancelada = 0;
                    }
                    foreach (Conta parc in pedido.Parcelas) parc.Numero = 0;
                    // Calculo runs before Consistir so the check sees the order as recalculated
                    // after the resets.
                    PedidoDAL.Calculo(pedido);
                    erro = PedidoDAL.Consistir(pedido);
                }
                if (erro == "") erro = PedidoDAL.Incluir(pedido);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro na cópia.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // id still holds the source number here, while pedido.Id is the number read after
                // Incluir.
                MessageBox.Show(Name + " - Pedido " + id + " copiado no pedido " + pedido.Id + ".", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Only the field is cleared; the dialog stays open for another copy.
                CmPedido.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na cópia do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
