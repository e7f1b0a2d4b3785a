/*
 * Holds image search filters: four ValorClausulaSQL conditions, a Principal flag, an optional
 * Ecommerce flag and a sort field. The constructor gives each of them a starting value, so none is
 * null.
 */
namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaProdutoImagem
    {
        public ValorClausulaSQL IDImagem { get; set; }
        public ValorClausulaSQL CodigoProduto { get; set; }
        public ValorClausulaSQL NomeImagem { get; set; }
        public ValorClausulaSQL DescricaoImagem { get; set; }
        public bool Principal { get; set; }
        public bool? Ecommerce { get; set; }
        public string CampoOrdenacao { get; set; }

        public ParametrosPesquisaProdutoImagem()
        {
            IDImagem = new ValorClausulaSQL();
            CodigoProduto = new ValorClausulaSQL();
            NomeImagem = new ValorClausulaSQL();
            DescricaoImagem = new ValorClausulaSQL();
            Principal = false;
            // Ecommerce is nullable but starts as false, not null.
            Ecommerce = false;
            CampoOrdenacao = "";
        }
    }
}
