/*
 * Holds an access token string and an integer expiry, named to match token reply fields.
 */
namespace Modelo.API.Santander
{
    public class TokenResponseSantanderAPI
    {
        public string Access_token { get; set; }

        public int Expires_in { get; set; }

        public TokenResponseSantanderAPI()
        {

        }
    }
}
