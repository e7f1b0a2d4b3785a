/*
 * Code and name pair whose constructor sets both to empty strings, so neither starts null.
 */
namespace Modelo.Cadastro
{
    public class ReceitaTipo
    {

        public string Codigo { get; set; }
        public string Nome { get; set; }

        public ReceitaTipo()
        {
            Codigo = "";
            Nome = "";
        }

    }
}
