/*
 * Pairs a number, kept as text, with a type string.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreModeloNumberType
    {
        public string Number { get; set; }
        public string Type { get; set; }
    }
}
