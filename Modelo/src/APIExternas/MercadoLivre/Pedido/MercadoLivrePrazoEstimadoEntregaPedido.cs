namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    /// <summary>
    /// Prazo estimado montado de acordo com a opção escolhida pelo comprador na publicação do produto. - DISPONIBILIZADO PARA PEDIDOS ACIMA DE 04/10
    /// </summary>
    public class MercadoLivrePrazoEstimadoEntregaPedido
    {
        /// <summary>
        ///string;business_days|NÃO UTILIZADO PELO MERCADO LIVRE Tipo do prazo. Os tipos podem ser vistos em shipping_delivery_type
        /// </summary>
        public string type { get; set; }
        /// <summary>
        /// NÃO UTILIZADO PELO MERCADO LIVRE Data na zona UTC do prazo do pedido.
        /// </summary>
        public DateTime? date { get; set; }
        /// <summary>
        /// "NÃO UTILIZADO PELO MERCADO LIVRE |Unidade de espaço do prazo. Estes tipos podem ser visto em shipping_delivery_time_metrics.
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        /// | NÃO UTILIZADO PELO MERCADO LIVRE Define o quanto de tempo a mais o comprador terá que esperar para receber o seu pedido em relação ao prazo
        /// estimado (shipping). Cada pedido pode ter um tempo de ajuste diferente já que alguns pedidos podem ser enviados no mesmo dia e outros em dias
        /// subsequentes, por isso a necessidade da permissão offset.
        /// </summary>
        public MercadoLivrePrazosPedido offset { get; set; }
        /// <summary>
        /// | NÃO UTILIZADO PELO MERCADO LIVRE numeric-string Previsão de quando deve ser realizado o pagamento do pedido para que possamos garantir as
        /// datas de entrega.
        /// </summary>
        public string pay_before { get; set; }
        /// <summary>
        /// | NÃO UTILIZADO PELO MERCADO LIVRE numeric-string Prazo para que o pedido seja despachado, após a confirmação do pagamento. Este período
        /// depende de como o vendedor configurou o prazo de postagem dele.
        /// </summary>
        public string shipping { get; set; }
        /// <summary>
        /// NÃO UTILIZADO PELO MERCADO LIVRE Data de abertura da janela de entrega escolhida pelo vendedor para os compradores da plataforma.
        /// </summary>
        public string handling { get; set; }
        /// <summary>
        /// NÃO UTILIZADO PELO MERCADO LIVRE Cronograma de entrega definido pelo vendedor. Pode ser inclusive: segunda, terça, quarta, quinta, sexta, sabado ou
        /// domingo
        /// </summary>
        public string schedule { get; set; }
        /// <summary>
        /// Every field here is nullable or a string, so all of them stay null when the response
        /// leaves them out.
        /// </summary>
        public MercadoLivrePrazoEstimadoEntregaPedido() { }
    }
}
