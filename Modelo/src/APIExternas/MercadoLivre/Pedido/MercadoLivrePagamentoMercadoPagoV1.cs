namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    /// <summary>
    /// Retorna todos os pagamentos feitos através do MercadoPago.
    /// </summary>
    public class MercadoLivrePagamentoMercadoPagoV1
    {
        /// <summary>
        /// Id do pagamento
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// Código de autorização do pagamento, em caso de cartão.
        /// </summary>
        public string authorization_code { get; set; }
        /// <summary>
        /// Informações de quem fez a compra.
        /// </summary>
        public MercadoLivreDadosPagador payer { get; set; }
        /// <summary>
        /// Meio de pagamento utilizado.
        /// </summary>
        public string payment_method_id { get; set; }
        /// <summary>
        /// Tipo do pagamento.
        /// </summary>
        public string payment_type_id { get; set; }
        /// <summary>
        /// Status do pagamento
        /// </summary>  
        public string status { get; set; }
        /// <summary>
        /// Tipo de operação - regular_payment
        /// </summary>
        public string operation_type { get; set; }
        /// <summary>
        /// Data de liberação do pagamento.
        /// </summary>
        public DateTime? money_release_date { get; set; }
        /// <summary>
        /// Data de confirmação do pagamento.
        /// </summary>
        public DateTime? date_approved { get; set; }
        /// <summary>
        /// Data de criação do pedido.
        /// </summary>
        public DateTime? date_created { get; set; }
        /// <summary>
        /// Última vez em que o pedido foi atualizado.
        /// </summary>
        public DateTime? date_last_updated { get; set; }
        /// <summary>
        /// Últimos 4 digitos do cartão.
        /// </summary>
        public MercadoLivrePagamentoDadosCartao card { get; set; }
    }
}
