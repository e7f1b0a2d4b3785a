/*
 * Lists the events recorded for an order and records new ones. The order is loaded through
 * CmPedido_Leave whenever the order box is left or an event is confirmed. That method keeps the
 * order in the pedido field, or clears it on error, and MostrarApontamentos then rereads and lists
 * its events. A form opened by fact accepts only orders of that fact, while one opened by order
 * number loads that order at once and checks no fact.
 */
using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Events (apontamentos) of an order: those recorded are listed and a new one, with its
    /// position, cost and note, is recorded. Opened with an order number, or with the fact of the
    /// orders, whose number is then typed.
    /// </summary>
    public partial class FmPedidosApontamentos : Form
    {
        /// <summary>
        /// An empty fato, as left by the constructor taking an order number, turns the fact check
        /// off.
        /// </summary>
        private readonly string fato = "";
        private Pedido pedido;

        public FmPedidosApontamentos(string fato)
        {
            InitializeComponent();
            this.fato = fato;
        }

        public FmPedidosApontamentos(int codigo)
        {
            InitializeComponent();
            pedido = new Pedido { Id = codigo };
        }

        private void fm_Load(object sender, EventArgs e)
        {
            CmEvento.DisplayMember = "C2";
            CmEvento.ValueMember = "C1";
            CmEvento.DataSource = PedidoApontamento.Eventos;
            CmEvento.SelectedValue = "ED";
            CmPosicao.DisplayMember = "Nome";
            CmPosicao.ValueMember = "Id";
            CmPosicao.DataSource = PedidoPosicaoDAL.GetTable();
            if (pedido != null)
            {
                CmPedido.Text = pedido.Id.ToString();
                // pedido is cleared first because CmPedido_Leave skips an id equal to the loaded
                // order's; without this the preset order would never be read.
                pedido = null;
                CmPedido_Leave(sender, e);
            }
        }

        private void CmPedido_Leave(object sender, EventArgs e)
        {
            // Text that is not a number, or the number of the order already loaded, keeps the
            // current order and list untouched.
            if (!int.TryParse(CmPedido.Text, out int id) || (pedido != null && pedido.Id == id)) return;
            Pedido lido = new Pedido { Id = id };
            string erro = PedidoDAL.Ler(lido);
            if (erro == "" && fato != "" && lido.Fato.Trim() != fato) erro = "O pedido " + id + " não é do fato " + fato + ".";
            // On error the field is cleared, so the grid empties and BtConfirmar_Click refuses to
            // record.
            pedido = erro == "" ? lido : null;
            CmDados.Text = erro != "" ? erro : "Pedido " + lido.Id + "   " + lido.Agente.Codigo.Trim() + " " + lido.Agente.Nome + "   Situação " + lido.StatusNome;
            MostrarApontamentos();
        }

        private void MostrarApontamentos()
        {
            GridApontamentos.Rows.Clear();
            if (pedido == null) return;
            PedidoDAL.AgregarApontamentos(pedido);
            foreach (PedidoApontamento a in pedido.Apontamentos)
                GridApontamentos.Rows.Add(a.Data.ToString("dd/MM/yyyy HH:mm"), a.EventoNome, a.PosicaoNome, a.CodResponsavel, a.Gasto.ToString("N2"), a.Observacao);
            // The position box follows the order's current position, so a new event defaults to
            // it.
            if (pedido.Posicao != null) CmPosicao.SelectedValue = pedido.Posicao.Id;
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            // Reruns the order lookup so the event goes to the number now in the box; for the same
            // number nothing is reread.
            CmPedido_Leave(sender, e);
            if (pedido == null) return;
            // An empty box counts as a cost of 0; other text is parsed with the current culture's
            // number format.
            if (!decimal.TryParse(CmGasto.Text == "" ? "0" : CmGasto.Text, out decimal gasto))
            {
                MessageBox.Show(Name + " - Gasto inválido.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                string erro = PedidoDAL.GravarApontamentos(new PedidoApontamento
                {
                    NumeroPedido = pedido.Id,
                    Tipo = pedido.TipoPedido,
                    Status = pedido.Status,
                    Evento = CmEvento.SelectedValue?.ToString() ?? "ED",
                    Posicao = CmPosicao.SelectedValue?.ToString() ?? Generico.PosicaoPedido,
                    Gasto = gasto,
                    Observacao = CmObservacao.Text.Trim(),
                });
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro no apontamento.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                CmObservacao.Text = "";
                CmGasto.Text = "";
                MostrarApontamentos();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha no apontamento do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
