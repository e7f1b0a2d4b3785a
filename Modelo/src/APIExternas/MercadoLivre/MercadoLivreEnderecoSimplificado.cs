/*
 * Carries only city and state as plain strings, unlike MercadoLivreEndereco's id/name pairs.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreEnderecoSimplificado
    {
        public string City { get; set; }
        public string State { get; set; }
    }
}
