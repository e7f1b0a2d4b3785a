namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// One product line of an order. The field names match the JSON.
    /// </summary>
    public class MercadoLivreItensDoPedido
    {
        /// <summary>
        /// Anúncio vendido.
        /// </summary>
        public MercadoLivreItemPedido item { get; set; }
        /// <summary>
        /// Quantidade pedida.
        /// </summary>
        public MercadoLivreItemQuantidadeRequisitada requested_quantity { get; set; }
        /// <summary>
        /// Preço unitário cobrado, já com desconto.
        /// </summary>
        public decimal unit_price { get; set; }
        /// <summary>
        /// Preço unitário anunciado, sem desconto.
        /// </summary>
        public decimal full_unit_price { get; set; }
        /// <summary>
        /// Preço bruto da linha.
        /// </summary>
        public decimal gross_price { get; set; }

        public MercadoLivreItensDoPedido() { }
    }
}
