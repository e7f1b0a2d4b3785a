namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Card data of a Mercado Pago payment; no field of it is read.
    /// </summary>
    public class MercadoLivrePagamentoDadosCartao
    {
        public MercadoLivrePagamentoDadosCartao() { }
    }
}
