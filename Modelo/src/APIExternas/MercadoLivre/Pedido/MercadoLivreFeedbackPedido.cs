namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Objeto referente à nota dada pelo comprador e vendedor ao término da transação.
    /// </summary>
    public class MercadoLivreFeedbackPedido
    {
        /// <summary>
        /// All four ratings are plain strings and stay null until that rating exists.
        /// </summary>
        public string buyer { get; set; }
        public string seller { get; set; }
        public string sale { get; set; }
        public string purchase { get; set; }
        public MercadoLivreFeedbackPedido() { }
    }
}
