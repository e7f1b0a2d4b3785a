using System;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Reverts the cancellations of an order: what was cancelled and not invoiced is open again,
    /// the order is reopened and saved, and the reversal is recorded as an event of the order.
    /// </summary>
    public partial class FmPedidosReversao : Form
    {
        private readonly int codigo;
        private Pedido pedido;

        public FmPedidosReversao(int codigo)
        {
            InitializeComponent();
            this.codigo = codigo;
        }

        private void fm_Load(object sender, EventArgs e)
        {
            pedido = new Pedido { Id = codigo };
            string erro = PedidoDAL.Ler(pedido);
            CmPedido.Text = erro != "" ? erro : "Pedido " + pedido.Id + "   " + pedido.Agente.Codigo.Trim() + " " + pedido.Agente.Nome + "   Situação " + pedido.StatusNome;
            BtConfirmar.Enabled = erro == "" && pedido.Itens.Any(x => x.QCancelada > 0);
        }

        private void BtConfirmar_Click(object sender, EventArgs e)
        {
            try
            {
                List<PedidoItem> reabertos = new List<PedidoItem>();
                foreach (PedidoItem item in pedido.Itens.OrderBy(x => x.Item))
                {
                    // the panel's cancel marks the line a quote ('C'): reopened in an order that is not one, it is a back order
                    // when the available stock does not cover it (as the items step classifies a line), else a normal line.
                    // The stock read is less what the lines reopened before it here (in item order) as normal take of the
                    // same product: they are saved only after the loop, so the database does not count them yet.
                    if (item.QCancelada > 0 && pedido.TipoPedido != "C")
                    {
                        item.Tipo = ProdutoDAL.GetDisponivel(Modelo.Configuracao.RegraNegocio.SaldoVerificacao, item.Produto.Codigo,
                            pedido.Filial.Codigo, pedido.CodCCusto) - reabertos.Where(x => x.Produto.Codigo == item.Produto.Codigo).Sum(x => x.QPedida - x.QExpedida)
                            < item.QPedida - item.QExpedida ? "B" : "N";
                        if (item.Tipo == "N") reabertos.Add(item);
                    }
                    item.QCancelada = 0;
                    item.Status = "A";
                }
                pedido.Status = "A";
                string erro = PedidoDAL.Alterar(pedido);
                if (erro == "")
                    erro = PedidoDAL.GravarApontamentos(new PedidoApontamento
                    {
                        NumeroPedido = pedido.Id,
                        Tipo = pedido.TipoPedido,
                        Status = pedido.Status,
                        Evento = "ED",
                        Posicao = pedido.Posicao.Id,
                        Observacao = "Reversão de pedido. " + CmMotivo.Text.Trim(),
                    });
                if (erro != "")
                {
                    MessageBox.Show(Name + " - Erro na reversão.\n" + erro, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show(Name + " - Pedido " + pedido.Id + " reaberto.", "*", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Name + " - Falha na reversão do pedido.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
