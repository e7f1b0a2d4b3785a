/*
 * Number-voiding JSON body sent by NfeClient.Inutilizar. Only Justificativa must be set at
 * construction; the integer fields default to zero.
 */
namespace DfeClient.NfeClient;

public class ReqInutilizar
{
    public required string Justificativa { get; set; }
    public int Ano { get; set; }
    public int Modelo { get; set; }
    public int Serie { get; set; }
    public int NumeroInicial { get; set; }
    public int NumeroFinal { get; set; }
}
