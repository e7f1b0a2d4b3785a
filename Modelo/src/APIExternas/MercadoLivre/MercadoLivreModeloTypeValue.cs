/*
 * Pairs a type string with a value string, with no behavior.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreModeloTypeValue
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
