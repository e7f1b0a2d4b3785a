/*
 * Carries five independent filter clauses for a tax-rate search; callers set only the clauses they
 * need after construction, and the rest keep the empty instances the constructor creates.
 */
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    /// <summary>
    /// Tax-rate search. Every clause starts empty, so a new instance adds no restriction.
    /// </summary>
    public class ParametrosPesquisaProdutoAliquota : ParametrosPesquisaBase
    {
        /// <summary>
        /// These properties have no initialisers, so only the constructor keeps them non-null.
        /// </summary>
        public ValorClausulaSQL IdAliquota { get; set; }
        public ValorClausulaSQL CodigoImposto { get; set; }
        public ValorClausulaSQL NCM { get; set; }
        public ValorClausulaSQL CodigoProduto { get; set; }
        public ValorClausulaSQL Cest { get; set; }
        
        public ParametrosPesquisaProdutoAliquota()
        {
            IdAliquota = new ValorClausulaSQL();
            CodigoImposto = new ValorClausulaSQL();
            NCM = new ValorClausulaSQL();
            CodigoProduto = new ValorClausulaSQL();
            Cest = new ValorClausulaSQL();
        }
    }
}
