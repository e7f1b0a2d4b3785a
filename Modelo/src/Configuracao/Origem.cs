/*
 * A plain code/name pair; both start as empty strings, not null.
 */
namespace Modelo.Configuracao
{
    public class Origem
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
    }
}
