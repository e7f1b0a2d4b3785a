namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Card holder data: the holder's name plus the identification document.
    /// </summary>
    public class MercadoLivrePagamentoDadosProprietarioCartao
    {
        /// <summary>
        /// Atributo com objeto referente ao nome do propietário do cartão
        /// </summary>
        public MercadoLivreModeloNumberType identification { get; set; }

        /// <summary>
        /// Indica nome do proprietario do cartao.
        /// </summary>
        public string name { get; set; }
        public MercadoLivrePagamentoDadosProprietarioCartao() { }
    }
}
