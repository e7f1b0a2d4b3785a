/*
 * Pairs a channel code with that channel's MercadoLivreDefinicoes settings.
 */
namespace Modelo.APIExternas.MercadoLivre.Produto
{
    public class MercadoLivreDefinicoesCanais
    {
        public string Channel { get; set; }
        public MercadoLivreDefinicoes Settings { get; set; }
    }
}
