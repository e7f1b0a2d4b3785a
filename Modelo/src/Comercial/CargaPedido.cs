/*
 * One order item placed on a load, with the quantity, weight and volume it carries, its delivery
 * order, advances, balance and the note issued for it. Pedido, PedidoItem and Nota start as new
 * instances, and Entra starts as "N".
 */
using Modelo.Cadastro;

namespace Modelo.Comercial {
    public class CargaPedido {
        public string Entra { get; set; } = "N";

        public int Id { get; set; } = 0;
        public Pedido Pedido { get; set; } = new();
        public PedidoItem PedidoItem { get; set; } = new();
        public decimal Quantidade { get; set; } = 0;
        public decimal Peso { get; set; } = 0;
        public decimal Volume { get; set; } = 0;
        public int OrdemEntrega { get; set; } = 0;
        /// <summary>
        /// IdPedido and CodigoProduto are computed on each read from Pedido and PedidoItem.Produto,
        /// so they follow any replacement of those objects and throw if either is set to null.
        /// </summary>
        public string IdPedido { get { return this.Pedido.Id.ToString(); } }
        public string CodigoProduto { get { return this.PedidoItem.Produto.Codigo; } }
        public decimal Adiantamentos { get; set; } = decimal.Zero;
        public decimal Saldo { get; set; } = decimal.Zero;
        public MV Nota { get; set; } = new();
    }
}
