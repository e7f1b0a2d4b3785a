/*
 * Code/name pair. The parameterless constructor gives "" for both, while the two-argument one
 * stores its arguments as given, null included.
 */
namespace Modelo.Cadastro
{
    public class Dupla
    {
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public Dupla()
        {
            Codigo = "";
            Nome= "";
        }
        public Dupla(string c1, string c2)
        {
            Codigo = c1;
            Nome = c2;
        }
    }
}
