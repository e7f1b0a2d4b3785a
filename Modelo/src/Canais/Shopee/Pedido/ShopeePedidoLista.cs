/*
 * Holds a Shopee order-list reply: request id, error, message and warnings, with the orders
 * themselves in response.order_list.
 */
using System.Collections.Generic;

namespace Modelo.Canais.Shopee.Pedido
{
    public class ShopeePedidoLista
    {
        public string request_id { get; set; }
        public string error { get; set; }
        public string message { get; set; }
        public List<string> warning { get; set; }
        public ShopeePedidoResponse response { get; set; }
    }
    public class ShopeePedidoResponse
    {
        public List<ShopeePedido> order_list { get; set; }
    }
}
