namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System;

    /// <summary>
    /// Offset and shipping are strings, not numbers, so parse them before doing any date arithmetic
    /// with them.
    /// </summary>
    public class MercadoLivrePrazosPedido
    {
        /// <summary>
        /// Campo da data que será realizado is ajuste de tempo. A data e tempos de entrega podem variar conforme o pedido. Alguns pedidos podem ser feitos no mesmo dia ou em dias posteriores.
        /// </summary>
        public DateTime? date { get; set; }
        /// <summary>
        /// Quando a data vigente é a padrão de entrega, este número de dias é adicionado para que o tempo de entrega seja menor que o padrão.
        /// </summary>
        public string offset { get; set; }
        /// <summary>
        /// Quantidade de dias que o vendedor escolheu para realizar o despacho. - DIFERENTE do estimated_handling_limit.date
        /// </summary>
        public string shipping { get; set; }
        /// <summary>
        /// Default constructor used for deserialization.
        /// </summary>
        public MercadoLivrePrazosPedido() { }
    }
}
