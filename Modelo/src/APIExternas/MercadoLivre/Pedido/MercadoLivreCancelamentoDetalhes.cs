namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    /// <summary>
    /// Detalhes do cancelamento do pedido caso o pedido tenha sido cancelado.
    /// </summary>
    public class MercadoLivreCancelamentoDetalhes
    {
        /// <summary>
        /// Código referente ao cancelamento.
        /// </summary>
        public string code { get; set; }
        /// <summary>
        /// Descrição do cancelamento.
        /// </summary>
        public string description { get; set; }
        /// <summary>
        /// Quem cancelou (A plataforma é a responsável pelos cancelamentos através do API)
        /// </summary>
        public string requested_by { get; set; }
        /// <summary>
        /// Data em que o pedido foi cancelado. ISODATE
        /// </summary>
        public DateTime? date { get; set; }
    }
}
