/*
 * Registry reply from NfeClient.ConsultarCad, pairing taxpayer data with the usual RetornoDfe
 * status. The parameterless constructor lets System.Text.Json create it.
 */
namespace DfeClient.NfeClient;

public class RespCadastro
{
    public RetornoCad retornoCad { get; set; }
    public RetornoDfe retornoDfe { get; set; }

    public RespCadastro(RetornoCad retornoCad, RetornoDfe retornoDfe)
    {
        this.retornoCad = retornoCad;
        this.retornoDfe = retornoDfe;
    }

    public RespCadastro()
    {
        
    }
}
