namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Has no explicit constructor; the default parameterless one is enough for deserialization.
    /// </summary>
    public class MercadoLivrePagamentoInfoDadosRemetenteDestinatario
    {
        /// <summary>
        /// ID do remetente.
        /// </summary>
        public string id { get; set; }
        /// <summary>
        /// Nome do remetente.
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Documento do remetente.
        /// </summary>
        public MercadoLivreModeloIDValue document { get; set; }
        /// <summary>
        /// Cidade do remetente. Este campo aceita qualquer informação.
        /// </summary>
        public string city_ibge { get; set; }
        /// <summary>
        /// País, estado e cidade do remetente.
        /// </summary>
        public MercadoLivrePagamentoInfoEndereco billing_address { get; set; }
    }
}
