namespace Modelo.Financeiro
{
    /// <summary>
    /// Billing-letter template: the e-mail fields and when it is sent (DiasEnvio, CondicaoEnvio).
    /// </summary>
    public class ContaModeloCobranca
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Para { get; set; } = "";
        public string CC { get; set; } = "";
        public string CCO { get; set; } = "";
        public string Assunto { get; set; } = "";
        public string Mensagem { get; set; } = "";
        public bool EnvioProgramado { get; set; }
        public int DiasEnvio { get; set; }
        public string CondicaoEnvio { get; set; } = "";
    }
}
