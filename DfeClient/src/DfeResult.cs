/*
 * Outcome codes for DFe operations, with the same values as Result in BoletoClient.
 */
namespace DfeClient
{
    public enum DfeResult
    {
        Ok = 0,
        Falha = 1,
        Rejeicao = 2,
        Indefinido = 9
    }
}
