/*
 * A code and name pair whose constructor sets both to empty strings rather than null.
 */
namespace Modelo.Producao;

public class PcpPosicao
{
    public PcpPosicao()
    {
        Codigo = "";
        Nome ="";
    }
    public string Codigo { get; set; }
    public string Nome { get; set; }
}
