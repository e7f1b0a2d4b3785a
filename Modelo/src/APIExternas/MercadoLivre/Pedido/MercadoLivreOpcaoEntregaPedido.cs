namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Shipping option chosen for a shipment, with its cost and its dates.
    /// </summary>
    public class MercadoLivreOpcaoEntregaPedido
    {
        /// <summary>
        /// Nome da opção de frete.
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Custo do frete para o comprador.
        /// </summary>
        public decimal cost { get; set; }
        /// <summary>
        /// Prazo estimado de entrega.
        /// </summary>
        public MercadoLivrePrazoEstimadoEntregaPedido estimated_delivery_time { get; set; }
        /// <summary>
        /// Data limite de postagem.
        /// </summary>
        public MercadoLivrePrazosPedido estimated_handling_limit { get; set; }
        /// <summary>
        /// Data final estimada de entrega.
        /// </summary>
        public MercadoLivrePrazosPedido estimated_delivery_final { get; set; }

        public MercadoLivreOpcaoEntregaPedido() { }
    }
}
