/*
 * Supplies the fixed Portuguese description of sales targets and commission percentages, handed
 * out by GetDoc as a newly built Modelo.Configuracao.Doc.
 */
using System.Data.SqlTypes;

namespace Persistencia.Documento
{
    public class DocMeta
    {
        public static Modelo.Configuracao.Doc GetDoc()
        {
            Modelo.Configuracao.Doc m = new Modelo.Configuracao.Doc();
            m.Titulo = "Metas";
            m.Texto = texto;
            return (m);
        }

        /// <summary>
        /// The text defines targets as sums over salesperson and category. A salesperson with
        /// targets of 300 and 200 in two categories has a target of 500, and that 500 also counts
        /// toward the branch and company totals. The bracketed [FmComissaoAjuste] is part of the
        /// text as written.
        /// </summary>
        private static string texto =

        @"
Pode-se especificar uma meta para cada categoria de cada vendedor.

A meta da empresa é a soma de todas as metas.
A meta da filial é a soma das metas dos vendedores que estão na filial.
A meta do vendedor é a soma das suas metas por categoria.
A meta da categoria é a soma das suas metas por vendedor.

Dias úteis da meta: número de dias usados para definir o valor da meta.
Percentual da Categoria: aplicado sobre as vendas da categoria para cálculo da comissão 
independente de atingimento de meta.
Percentual de Frete: aplicado sobre as taxas de entrega para cálculo da comissão.
Percentual de Bônus: aplicado sobre os preços acima da tabela para cálculo da comissão.
Valor da Meta: Valor da meta.
Percentual da Meta: percentual aplicado se a meta for atingida. É ajustada pelo percentual
de atingimento definido em [FmComissaoAjuste].
Valor da Meta Desafio: Valor da meta para desafio de vendas. 
Percentual da Meta Desafio: percentual aplicado se a meta desafio for atingida. É ajustada pelo percentual
de atingimento definido em [FmComissaoAjuste].
";
    }
}
