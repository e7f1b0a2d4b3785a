/*
 * Records one program that a user has kept as a favourite menu entry, together with its display
 * text.
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class MenuFavorito
    {
        public int Id { get; set; } = 0;
        public string CodUsuario { get; set; } = "";
        public string Programa { get; set; } = "";
        public string Texto { get; set; } = "";

        public MenuFavorito() { }
    }
}
