/*
 * Id/name pair; both start as empty strings, not null.
 */
namespace Modelo.Cadastro
{
    public class CliForPerfil
    {
        public string Id { get; set; } = "";
        public string Nome { get; set; } = "";
    }
}
