namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;
    /// <summary>
    /// Payment of an order as listed in the order; its id is the Mercado Pago payment id.
    /// </summary>
    public class MercadoLivrePagamentoPedido
    {
        /// <summary>
        /// ID do pagamento no Mercado Pago.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// Status do pagamento: approved, in_process, rejected ou refunded.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Data de aprovação do pagamento. - TIMESTAMPZ UTC
        /// </summary>
        public DateTime? date_approved { get; set; }

        public MercadoLivrePagamentoPedido() { }
    }
}
