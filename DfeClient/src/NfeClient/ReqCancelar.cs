/*
 * Cancellation JSON body sent by NfeClient.Cancelar: access key plus justification.
 */
namespace DfeClient.NfeClient;

public class ReqCancelar
{
    public required string ChaveNfe { get; set; }
    public required string Justificativa { get; set; }
}
