/*
 * Minimal user reference with a numeric long id and a nickname.
 */
namespace Modelo.APIExternas.MercadoLivre
{
    public class MercadoLivreUsuarioIdNickname
    {
        public long Id { get; set; }
        public string Nickname { get; set; }
    }
}
