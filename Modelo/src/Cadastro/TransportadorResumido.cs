/*
 * A flat carrier summary with code, name, plate, status and the linked transporter's code, CNPJ
 * and name; every property starts as an empty string.
 */
namespace Modelo.Cadastro
{
    public class TransportadorResumido
    {
        #region "Propriedades"
        public string Codigo { get; set; } = string.Empty;
        public string Nome { get; set; } = string.Empty;
        public string Placa { get; set; } = string.Empty;
        public string TransportadoraCodigo { get; set; } = string.Empty;
        public string TransportadoraCNPJ { get; set; } = string.Empty;
        public string TransportadoraNome { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
        #endregion
    }
}
