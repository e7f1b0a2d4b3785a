/*
 * Describes one quality-control exam by code, name, description, method and specification. The
 * constructor sets every field to an empty string.
 */
namespace Modelo.Producao
{
    public class PcpCQExame
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public string Metodologia { get; set; }
        public string Especificacao { get; set; }

        public PcpCQExame()
        {
            Codigo = "";
            Nome = "";
            Descricao = "";
            Metodologia = "";
            Especificacao = "";
        }
    }
}
