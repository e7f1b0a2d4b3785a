/*
 * Pairs an id string with a name; MercadoLivreEndereco uses it for address parts.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreModeloIDName
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
