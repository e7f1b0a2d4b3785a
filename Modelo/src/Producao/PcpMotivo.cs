/*
 * Holds a reason with a code, a name and a text, all starting empty.
 */
namespace Modelo.Producao
{
    public class PcpMotivo
    {
        public PcpMotivo()
        {
        }

        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Texto { get; set; } = "";

    }
}
