namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    /// <summary>
    /// Billing address of the billing info; no field of it is read.
    /// </summary>
    public class MercadoLivrePagamentoInfoEndereco
    {
        public MercadoLivrePagamentoInfoEndereco() { }
    }
}
