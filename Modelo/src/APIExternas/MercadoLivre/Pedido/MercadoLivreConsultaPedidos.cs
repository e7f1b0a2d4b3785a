namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System.Collections.Generic;

    /// <summary>
    /// Order search response: the query that was run and the orders it returned.
    /// </summary>
    public class MercadoLivreConsultaPedidos
    {
        public string Query { get; set; }
        public List<MercadoLivrePedido> Results { get; set; }
        public MercadoLivreConsultaPedidos() { }
    }
}
