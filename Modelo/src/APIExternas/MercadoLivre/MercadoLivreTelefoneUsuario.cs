/*
 * Splits a phone into extension, area code and number strings, plus a verified flag.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreTelefoneUsuario
    {
        public string Extension { get; set; }
        public string Area_Code { get; set; }
        public string Number { get; set; }
        public bool Verified { get; set; }
    }
}
