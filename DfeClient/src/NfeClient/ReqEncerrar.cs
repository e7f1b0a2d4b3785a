/*
 * Carries Chave, CodMunicipio and Protocolo as settable strings, with no validation.
 */
using Modelo._Util;

namespace DfeClient.NfeClient;

public class ReqEncerrar
{
    public string Chave { get; set; }
    public string CodMunicipio { get; set; }
    public string Protocolo { get; set; }
}
