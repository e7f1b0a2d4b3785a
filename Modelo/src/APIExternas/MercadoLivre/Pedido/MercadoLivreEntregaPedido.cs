namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Shipment of an order, as the shipments endpoint returns it. The field names match the JSON.
    /// </summary>
    public class MercadoLivreEntregaPedido
    {
        /// <summary>
        /// Modo de envio, por exemplo me2.
        /// </summary>
        public string mode { get; set; }
        /// <summary>
        /// Custo base do frete.
        /// </summary>
        public decimal base_cost { get; set; }
        /// <summary>
        /// Endereço de entrega do comprador.
        /// </summary>
        public MercadoLivreEndereco receiver_address { get; set; }
        /// <summary>
        /// Opção de frete escolhida.
        /// </summary>
        public MercadoLivreOpcaoEntregaPedido shipping_option { get; set; }

        public MercadoLivreEntregaPedido() { }
    }
}
