/*
 * Pairs a product with a ProdutoSerie; both start as new empty objects, so neither is null.
 */
using Modelo.Cadastro;

namespace Modelo.Producao
{
    public class PcpOrcamentoSerie
    {
        public Produto Produto { get; set; } = new Produto();
        public Modelo.Cadastro.ProdutoSerie Serie { get; set; } = new Modelo.Cadastro.ProdutoSerie();
    }
}
