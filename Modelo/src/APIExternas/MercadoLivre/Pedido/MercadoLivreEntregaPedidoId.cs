/*
 * Holds only the order's shipment id, null when absent.
 */
namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    public class MercadoLivreEntregaPedidoId
    {
        public long? id { get; set; }
        public MercadoLivreEntregaPedidoId() { }
    }
}
