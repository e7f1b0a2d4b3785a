/*
 * Two ways of sending a bank slip.
 */
namespace Modelo.Financeiro
{
    public enum TipoTranmissaoBoletoACBR
    {
        Padrao,
        API
    }
}
