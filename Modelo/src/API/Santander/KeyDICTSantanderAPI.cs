/*
 * Holds a PIX key and its type text.
 */
namespace Modelo.API.Santander
{
    public class KeyDICTSantanderAPI
    {
        //CPF | CNPJ | CELULAR | EMAIL | EVP
        public string Type { get; set; } = "CNPJ";

        public string DictKey { get; set; }

        /// <summary>
        /// When tipoChave is omitted, Type receives that literal pipe-separated text, not "CNPJ",
        /// because the constructor always assigns it.
        /// </summary>
        public KeyDICTSantanderAPI(string chavePIX, string tipoChave = "CPF | CNPJ | CELULAR | EMAIL | EVP")
        {
            this.Type = tipoChave;
            this.DictKey = chavePIX;
        }
    }
}
