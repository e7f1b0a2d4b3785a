namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Estados de envio de pedido
    /// </summary>
    public enum EnumMercadoLivreStatusEnvioPedido
    {
        /// <summary>
        /// O pacote foi enviado
        /// </summary>
        Shipped,

        /// <summary>
        /// O pacote foi entregue
        /// </summary>
        Delivered,

        /// <summary>
        /// Não envio
        /// </summary>
        Not_delivered
    }
}
