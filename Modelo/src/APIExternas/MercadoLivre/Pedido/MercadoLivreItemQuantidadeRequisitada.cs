namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Informa em qual estado encontra-se a granularidade requested_quantity.
    /// </summary>
    public class MercadoLivreItemQuantidadeRequisitada
    {
        /// <summary>
        /// Requested quantity as an amount paired with its unit of measure.
        /// </summary>
        public int value { get; set; }
        public string measure { get; set; }
        public MercadoLivreItemQuantidadeRequisitada() { }
    }
}
