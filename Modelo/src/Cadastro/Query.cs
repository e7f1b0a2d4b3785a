/*
 * Named stored query with a sequence number, body text, title and a Senha string, all starting
 * empty or at zero.
 */
namespace Modelo.Cadastro
{
    public class Query
    {
        public int Seq { get; set; } = 0;
        public string Nome { get; set; } = "";
        public string Corpo { get; set; } = "";
        public string Senha { get; set; } = "";
        public string Titulo { get; set; } = "";

    }
}
