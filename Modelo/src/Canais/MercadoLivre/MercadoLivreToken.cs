/*
 * Holds the fields of a Mercado Livre access-token reply, with property names matching the reply's
 * underscored keys.
 */
namespace Modelo.Canais.MercadoLivre
{
    public class MercadoLivreToken
    {
        public string Access_token { get; set; }
        public string Token_type { get; set; }
        public int Expires_in { get; set; }
        public string Scope { get; set; }
        public long User_id { get; set; }
        public string Refresh_token { get; set; }
    }
}
