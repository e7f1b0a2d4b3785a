/*
 * Error body of a failed GTIN lookup; ConsultaEANServico reads its Message.
 */
namespace Servico.Ferramenta.ConsultaEAN.Modelo
{
    public class ConsultaEANErroResponse
    {
        public string Message { get; set; }

        public ConsultaEANErroResponse() { }
        public ConsultaEANErroResponse(string mensagem) { Message = mensagem; }
    }
}
