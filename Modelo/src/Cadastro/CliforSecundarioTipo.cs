/*
 * Code/name pair whose parameterless constructor sets both to "" instead of null.
 */
namespace Modelo.Cadastro
{
    public class CliforSecundarioTipo
    {
        public string? Codigo { get; set; }
        public string? Nome { get; set; }
        public CliforSecundarioTipo()
        {
            Codigo = "";
            Nome = "";
        }
    }
}
