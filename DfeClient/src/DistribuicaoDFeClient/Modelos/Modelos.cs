/*
 * Small enums for DFe distribution: document situation starts at 1; environment and NFe direction
 * start at 0.
 */
namespace DfeClient.DistribuicaoDFeClient.Modelos
{
    public enum SituacaoDFe
    {
        Autorizado = 1,
        Denegado = 2,
        Cancelado = 3,
        Encerrado = 4
    }

    public enum TipoAmbiente
    {
        Prod,
        Hom
    }

    public enum TipoNFe
    {
        Ent,
        Sai
    }
}
