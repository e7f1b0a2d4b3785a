/*
 * Receives a token response. Every field, Expires_In and User_Id included, is a string, so numeric
 * use needs parsing.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreRetornoAccessToken
    {
        public string Access_Token { get; set; }
        public string Token_Type { get; set; }
        public string Expires_In { get; set; }
        public string Scope { get; set; }
        public string User_Id { get; set; }
        public string Refresh_Token { get; set; }
    }
}
