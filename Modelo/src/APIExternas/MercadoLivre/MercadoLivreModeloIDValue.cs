/*
 * Holds an id string and a value string, with no behavior.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreModeloIDValue
    {
        public string Id { get; set; }
        public string Value { get; set; }
    }
}
