namespace Modelo.APIExternas.MercadoLivre.Pedido
{
    using System.Collections.Generic;

    /// <summary>
    /// Order search response: the query that was run, the orders of this page and the paging
    /// (the number of all orders found).
    /// </summary>
    public class MercadoLivreConsultaPedidos
    {
        public string Query { get; set; }
        public List<MercadoLivrePedido> Results { get; set; }
        public MercadoLivrePaginacaoPedidos Paging { get; set; }
        public MercadoLivreConsultaPedidos() { }
    }

    public class MercadoLivrePaginacaoPedidos
    {
        public int Total { get; set; }
    }
}
