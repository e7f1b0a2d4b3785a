namespace Modelo.Financeiro
{
    /// <summary>
    /// Billing-letter template of the newer variant: sent every IntervaloDias days under
    /// CondicaoEnvio, with the text named by TextoCodigo.
    /// </summary>
    public class ContaModeloCobrancaBeldario
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public int IntervaloDias { get; set; }
        public string CondicaoEnvio { get; set; } = "";
        public string TextoCodigo { get; set; } = "";
    }
}
