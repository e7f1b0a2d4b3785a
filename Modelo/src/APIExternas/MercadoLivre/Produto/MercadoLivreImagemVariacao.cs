/*
 * One sized rendition of an image, with plain and secure URL strings.
 */
namespace Modelo.APIExternas.MercadoLivre.Produto
{
    public class MercadoLivreImagemVariacao
    {
        public string Size { get; set; }
        public string URL { get; set; }
        public string Secure_URL { get; set; }
    }
}
