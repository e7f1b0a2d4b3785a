namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    /// <summary>
    /// Data dos eventos do pedido. - DISPONIBILIZADO PARA PEDIDOS ACIMA DE 04/10
    /// </summary>
    public class MercadoLivreEntregaHistoricoPedido
    {
        /// <summary>
        /// Data em que o pedido foi cancelado.
        /// </summary>
        public DateTime? date_cancelled { get; set; }
        /// <summary>
        /// Data em que o pedido foi entregue.
        /// </summary>
        public DateTime? date_delivered { get; set; }
        /// <summary>
        /// Data do primeiro registro em que o transporte tentou entregar o pedido.
        /// </summary>
        public DateTime? date_first_visit { get; set; }
        /// <summary>
        /// Data em que pedido está em manuseio.
        /// </summary>
        public DateTime? date_handling { get; set; }
        /// <summary>
        /// Data com tentativa de entrega sem sucesso.
        /// </summary>
        public DateTime? date_not_delivered { get; set; }
        /// <summary>
        /// Data em que o pedido está pronto para ser recolhido do local de woting: fullfilment
        /// </summary>
        public DateTime? date_ready_to_ship { get; set; }
        /// <summary>
        /// Data em que pedido foi despachado.
        /// </summary>
        public DateTime? date_shipped { get; set; }
        /// <summary>
        /// Data em que o destinatário recebeu o pedido falto ou danificado.
        /// </summary>
        public DateTime? date_returned { get; set; }
        /// <summary>
        /// Every delivery date is nullable; each stays null until the order reaches that delivery
        /// step.
        /// </summary>
        public MercadoLivreEntregaHistoricoPedido() { }
    }
}
