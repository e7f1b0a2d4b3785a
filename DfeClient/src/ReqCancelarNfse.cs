/// <summary>
/// Carries a cancellation code, series, number and justification as four settable strings.
/// </summary>
public class ReqCancelarNfse
{
    public string CodCancelamento { get; set; }
    public string SerieNfse { get; set; }
    public string NumeroNfse { get; set; }
    public string Justificativa { get; set; }
}
