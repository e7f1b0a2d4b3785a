namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Listing of an order line: its title and the seller's own product code.
    /// </summary>
    public class MercadoLivreItemPedido
    {
        /// <summary>
        /// Título do anúncio.
        /// </summary>
        public string title { get; set; }
        /// <summary>
        /// Código do produto do vendedor.
        /// </summary>
        public string seller_sku { get; set; }

        public MercadoLivreItemPedido() { }
    }
}
