/*
 * Code and name pair, both starting as empty strings rather than null.
 */
namespace Modelo.Cadastro
{
    public class PedidoMotivo
    {
        public string? Codigo { get; set; } = "";
        public string? Nome { get; set; } = "";
    }
}
