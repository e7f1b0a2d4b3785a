/*
 * Responsavel record with a code, a name and an observation, each set to an empty string by the
 * constructor so none starts null.
 */
namespace Modelo.Cadastro
{
    public class Responsavel
    {

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Observacao { get; set; }

        public Responsavel()
        {
            Codigo = "";
            Nome = "";
            Observacao = "";
        }

    }
}
