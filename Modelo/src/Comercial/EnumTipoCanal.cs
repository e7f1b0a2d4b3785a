/*
 * Sales channels and the formats a customer territory can take.
 */
namespace Modelo.Comercial
{
    public enum EnumTipoCanal
    {
        /// <summary>
        /// AMAZON is 0 and the rest follow in order, so WAVE is 7.
        /// </summary>
        AMAZON = 0,
        PDV,
        LOJAVIRTUAL,
        MERCADOLIVRE,
        MOBILE,
        NEOGRID,
        SHOPEE,
        WAVE,
    }

    public enum EnumFormatoTerritorioCliente
    {
        CodigoCanal,
        Estado,
        Cidade,
        CidadeEstado,
        Bairro,
    }
}
