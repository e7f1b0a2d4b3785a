/*
 * A dialog that marks one order as released ("S") or held ("P"), with a reason code and a note,
 * and saves this through PedidoDAL.Liberar. The order either comes in through the constructor or
 * is read from the number typed in CmPedido when that field loses focus. A non-empty fato
 * restricts which orders can be typed. The pedido field holds the current order and is shared by
 * the handlers: CmPedido_Leave replaces or clears it, and confirming saves only while it is set.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Releases (or holds) an order for invoicing, with the reason and a note; the release is
    /// stored with the user and the time. Opened with an order, or with the fact of the orders
    /// to release, whose number is then typed.
    /// </summary>
    public partial class FmPedidosLiberacoes : Form
    {
        /// <summary>
        /// An empty value means any order number is accepted. The constructor that takes an order
        /// copies that order's fato here.
        /// </summary>
        private readonly string fato = "";
        private Pedido pedido;

        public FmPedidosLiberacoes(string fato)
        {
            InitializeComponent();
            this.fato = fato;
        }

        public FmPedidosLiberacoes(Pedido pedido)
        {
            InitializeComponent();
            this.pedido = pedido;
            fato = pedido.Fato;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // The reason list exposes C1 as the stored code and C2 as the shown text. "L" is
            // preselected and release is checked, so confirming without changes releases the order
            // with that reason.
            CmMotivo.DisplayMember = "C2";
            CmMotivo.ValueMember = "C1";
            CmMotivo.DataSource = Pedido.MotivosLiberacao;
            CmMotivo.SelectedValue = "L";
            CmLiberar.Checked = true;
            // Only the constructor that takes an order fills in the number. With the fato
            // constructor, the user types it.
            if (pedido != null)
            {
                CmPedido.Text = pedido.Id.ToString();
                MostrarPedido();
            }
        }

        private void MostrarPedido()
        {
            // Shows the order's release state and reason as they are before this dialog changes
            // them.
            CmDados.Text = "Pedido " + pedido.Id + "   " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome + "   Valor " + pedido.Valor.ToString("N2") + "   Liberação " + pedido.Liberacao + " " + pedido.LiberacaoMotivo;
            CmTexto.Text = pedido.LiberacaoTexto;
        }

        private void CmPedido_Leave(object sender, EventArgs e)
        {
            // Text that is not a number does nothing, and the previously loaded order, if any,
            // stays current. The same number as the loaded order skips a second database read.
            if (!int.TryParse(CmPedido.Text, out int id) || (pedido != null && pedido.Id == id)) return;
            Pedido lido = new Pedido { Id = id };
            string erro = PedidoDAL.Ler(lido);
            // Only the read order's fato is trimmed before the exact comparison. For example, fato
            // "F1" and an order whose fato is "F2 " give this message.
            if (erro == "" && fato != "" && lido.Fato.Trim() != fato) erro = "O pedido " + id + " não é do fato " + fato + ".";
            if (erro != "")
            {
                // Clearing the order makes confirming a no-op until a valid number is read.
                pedido = null;
                CmDados.Text = erro;
                return;
            }
            pedido = lido;
            MostrarPedido();
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Runs the number check first, so the number currently in the field is the one that
            // gets saved.
            CmPedido_Leave(sender, e);
            if (pedido == null) return;
            try
            {
                pedido.Liberacao = CmLiberar.Checked ? "S" : "P";
                // Falls back to "L" when no reason is selected.
                pedido.LiberacaoMotivo = CmMotivo.SelectedValue?.ToString() ?? "L";
                pedido.LiberacaoUsuario = Comum.CodUsuario;
                pedido.LiberacaoData = DateTime.Now;
                pedido.LiberacaoTexto = CmTexto.Text.Trim();
                // Liberar returns an empty string on success and error text otherwise. Exceptions
                // are shown by the catch below.
                string erro = PedidoDAL.Liberar(pedido);
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro na liberação.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(Name + " - Pedido " + pedido.Id + (CmLiberar.Checked ? " liberado." : " retido."), "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na liberação do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
