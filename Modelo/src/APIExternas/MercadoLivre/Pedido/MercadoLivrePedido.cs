namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Order as returned by the API. The field names match the JSON, which is why they are lower
    /// case.
    /// </summary>
    public class MercadoLivrePedido
    {
        /// <summary>
        /// Non-nullable long, so it reads as 0 if the response has no id.
        /// </summary>
        public long id { get; set; }
        /// <summary>
        /// Data de criação do pedido. - TIMESTAMPZ UTC
        /// </summary>
        public DateTime? date_created { get; set; }
        /// <summary>
        /// Data em que pedido foi fechado. - TIMESTAMPZ UTC
        /// </summary>
        public DateTime? date_closed { get; set; }
        /// <summary>
        /// Data em que pedido foi atualizado. - TIMESTAMPZ UTC
        /// </summary>
        public DateTime? last_updated { get; set; }
        /// <summary>
        /// Valor total do pedido.
        /// </summary>
        public decimal total_amount { get; set; }
        /// <summary>
        /// Valor pago total do pedido. - 2 DECIMAIS: 0.00
        /// </summary>
        public decimal paid_amount { get; set; }
        /// <summary>
        /// Informações do cupom de desconto.
        /// </summary>
        public MercadoLivrePagamentoCupom coupon { get; set; }
        /// <summary>
        /// Data de expiração do pedido. - TIMESTAMPZ UTC
        /// </summary>
        public DateTime? expiration_date { get; set; }
        /// <summary>
        /// Informações dos produtos do pedido.
        /// </summary>
        public List<MercadoLivreItensDoPedido> order_items { get; set; }
        /// <summary>
        /// Família de moeda do pedido. Geralmente BRL.
        /// </summary>
        public string currency_id { get; set; }
        /// <summary>
        /// Informações dos pagamentos do pedido.
        /// </summary>
        public List<MercadoLivrePagamentoPedido> payments { get; set; }
        /// <summary>
        /// Informações de envio do pedido. - DEPRECIADO 06/02/18: BUSCAR ENVIO PELO SEU PRÓPRIO END POINT
        /// </summary>
        public MercadoLivreEntregaPedidoId shipping { get; set; }
        /// <summary>
        /// Status do pedido. paid: pagamento validado, nao liberado. Requer ação. confirmed: confirmado, porém com um erro. Requer ação. payment_required:
        /// aguardando pagamento. partially_paid: pago parcialmente (o valor pago se encontra no total_amount). payment_in_process: aguardando o termino
        /// do processamento do pagamento pelo meio de pagamento. partially_refunded: pagamento parcialmente reembolsado. pending: pedido ainda não
        /// finalizado. Pode ser em processo, sem pagamento, com divergência. cancelled: pedido cancelado. invalid: pedido inválido. refunded: pagamento
        /// reembolsado.
        /// </summary>
        public string status { get; set; }
        /// <summary>
        /// Detalhes do cancelamento do pedido caso o pedido tenha sido cancelado.
        /// </summary>
        public MercadoLivreCancelamentoDetalhes cancel_detail { get; set; }
        /// <summary>
        /// Tags do pedido. Verificar MercadoLivreModeloPedido.cs
        /// </summary>
        public List<string> tags { get; set; }
        /// <summary>
        /// Id e Nickname do Comprador. / 'Vender NET': Nickname do comprador é MPCXXXXXXXYYYYY (X = approved_quantity, Y = feedback sent)
        /// </summary>
        public MercadoLivreUsuarioIdNickname buyer { get; set; }
        /// <summary>
        /// The parameterless constructor allows deserialization; every list and object stays null
        /// until the JSON fills it.
        /// </summary>
        public MercadoLivrePedido() { }
    }
}
