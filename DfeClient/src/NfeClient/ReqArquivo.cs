/*
 * Request body pairing a content kind with its Base64-encoded content.
 */
namespace DfeClient.NfeClient;

public class ReqArquivo
{
    public required string TipoArq { get; set; }
    public required string Conteudo { get; set; }
}
