/*
 * Image lookup filters kept as four ValorClausulaSQL criteria. The constructor gives each one a
 * fresh empty instance, so none is null after construction. It carries no ordering or paging.
 */
using Modelo._Util;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaCliforImagem
    {
        public ValorClausulaSQL IDImagem { get; set; }
        public ValorClausulaSQL CodigoProduto { get; set; }
        public ValorClausulaSQL NomeImagem { get; set; }
        public ValorClausulaSQL DescricaoImagem { get; set; }

        public ParametrosPesquisaCliforImagem()
        {
            IDImagem = new ValorClausulaSQL();
            CodigoProduto = new ValorClausulaSQL();
            NomeImagem = new ValorClausulaSQL();
            DescricaoImagem = new ValorClausulaSQL();
        }
    }
}
