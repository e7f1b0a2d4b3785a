/*
 * Holds token settings (key, issuer, audience, subject and two lifetimes), and TemErros checks
 * whether they are complete.
 */
using Modelo.Cadastro;

using Modelo._Util;

namespace Modelo.Configuracao
{
    public class JWTConfigs
    {
        public string Key { get; set; }
        public string Issuer { get; set; }
        public string Audience { get; set; }
        public string Subject { get; set; }
        public int ExpiresMinutes { get; set; }
        public int RefreshTokenValidityInDays { get; set; }

        /// <summary>
        /// Returns true if any of the four strings is null, empty or only blanks, or if either
        /// number is -1.
        /// </summary>
        public bool TemErros()
        {
            // -1 marks a number that was not set. Zero or other negative values are not flagged
            // here.
            if (Util.StringVaziaNulaEmBranco(Key) || Util.StringVaziaNulaEmBranco(Issuer) || Util.StringVaziaNulaEmBranco(Audience) ||
                Util.StringVaziaNulaEmBranco(Subject) || ExpiresMinutes == -1 || RefreshTokenValidityInDays == -1)
            {
                return true;
            }

            return false;
        }
    }
}
