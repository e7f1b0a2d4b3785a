namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System.Collections.Generic;

    /// <summary>
    /// Pedido: Retorna todos os PEDIDOS do USUÁRIO DA APLICAÇÃO em DETERMINADO PERÍODO. Através do ACCESS_TOKEN do cliente que está operando a aplicação.
    /// Pagamento: Retorna todos os pagamentos (transações) atrelados ao PEDIDO (total_amount). Número de pagamentos de um pedido,
    /// sucesso ou não pode ser diferente no payments. Muitas vezes o cliente faz uma tentativa de pagamento que não é aprovada.
    /// Assim o número de tentativas diferente de pagamentos que ele tenha feito ao final é diferente do número de payments.
    /// Frete: Retorna todos os DADOS dos ENVIOS vinculados ao PEDIDO na conta do vendedor.
    /// </summary>
    public class MercadoLivrePedidoPagamentoFrete
    {
        /// <summary>
        /// Groups an order with its Mercado Pago payments, billing info and shipment.
        /// </summary>
        public MercadoLivrePedido Pedido { get; set; }
        public List<MercadoLivrePagamentoMercadoPagoV1> ListaMercadoPagoV1 { get; set; }
        public MercadoLivrePagamentoInfo Pagamento { get; set; }
        public MercadoLivreEntregaPedido Frete { get; set; }
        /// <summary>
        /// Each argument is stored as given; none of the helpers checks for null, so any part may
        /// be missing.
        /// </summary>
        public MercadoLivrePedidoPagamentoFrete(MercadoLivrePedido pedido
                                                , List<MercadoLivrePagamentoMercadoPagoV1> mercadoPago
                                                , MercadoLivrePagamentoInfo pagamento
                                                , MercadoLivreEntregaPedido frete)
        {
            this.ConsistePedido(pedido);
            this.ConsisteMercadoPago(mercadoPago);
            this.ConsistePagamento(pagamento);
            this.ConsisteFrete(frete);
        }
        private void ConsistePedido(MercadoLivrePedido pedido) => this.Pedido = pedido;
        private void ConsisteMercadoPago(List<MercadoLivrePagamentoMercadoPagoV1> listaMercadoPago) => ListaMercadoPagoV1 = listaMercadoPago;
        private void ConsistePagamento(MercadoLivrePagamentoInfo pagamento) => Pagamento = pagamento;
        private void ConsisteFrete(MercadoLivreEntregaPedido frete) => Frete = frete;
    }
}
