/*
 * Holds per-user display and refresh settings: how many items each list shows, a theme code, and a
 * set of integer update markers for stock, prices, products, customers, orders, finance and
 * settings.
 */
namespace Modelo.API.Bradatro.CalteTorAPI
{
    public class ConfigsUsuarioCalteTorAPI
    {
        public int UsuarioId { get; set; }
        public int ItensListaProdutos { get; set; }
        public int ItensListaClientes { get; set; }
        public int ItensListaPedidos { get; set; }
        public string Tema { get; set; }
        public int AtualizacaoEstoque { get; set; }
        public int AtualizacaoPrecos { get; set; }
        public int AtualizacaoProduto { get; set; }
        public int AtualizacaoCliente { get; set; }
        public int AtualizacaoPedido { get; set; }
        public int AtualizacaoFinanceiro { get; set; }
        public int AtualizacaoConfiguracoes { get; set; }

        /// <summary>
        /// Defaults are user 0, five items in each of the product, customer and order lists, theme
        /// "A", and every Atualizacao marker at 0.
        /// </summary>
        public ConfigsUsuarioCalteTorAPI()
        {
            this.UsuarioId = 0;
            this.ItensListaProdutos = 5;
            this.ItensListaClientes = 5;
            this.ItensListaPedidos = 5;
            this.Tema = "A";
            this.AtualizacaoEstoque = 0;
            this.AtualizacaoPrecos = 0;
            this.AtualizacaoProduto = 0;
            this.AtualizacaoCliente = 0;
            this.AtualizacaoPedido = 0;
            this.AtualizacaoFinanceiro = 0;
            this.AtualizacaoConfiguracoes = 0;
        }
    }
}
