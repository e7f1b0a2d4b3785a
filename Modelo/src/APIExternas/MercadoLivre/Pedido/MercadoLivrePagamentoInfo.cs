namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Wrapper whose only content is the billing info used for the seller's invoice.
    /// </summary>
    public class MercadoLivrePagamentoInfo
    {
        /// <summary>
        /// Informação de cobrança do pedido. Essas informações vão ser enviadas para as autoridades fiscais para que a nota fiscal do vendedor seja cadastrada.
        /// </summary>
        public MercadoLivrePagamentoInfoDadosAdicionais billing_info { get; set; }
        public MercadoLivrePagamentoInfo() { }
    }
}
