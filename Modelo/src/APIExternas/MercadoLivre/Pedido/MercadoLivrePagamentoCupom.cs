namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Amount is a non-nullable decimal, so it reads as 0 when the order has no coupon.
    /// </summary>
    public class MercadoLivrePagamentoCupom
   {
        /// <summary>
        /// Id do cupom de desconto do pedido. - REALIZA O VOUCHER DE DESCONTO DO PEDIDO
        /// </summary>
        public long? id { get; set; }
        /// <summary>
        /// valor do desconto aplicado no pedido.
        /// </summary>
        public decimal amount { get; set; }
        public MercadoLivrePagamentoCupom() { }
    }
}
