/*
 * Payment-condition search filters as ValorClausulaSQL criteria on code and name, with ordering
 * and paging inherited from ParametrosPesquisaBase.
 */
using Modelo._Util.Enums;
using Modelo._Util;
using System;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaCondicaoPagamento : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }


        public ParametrosPesquisaCondicaoPagamento()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
        }

        /// <summary>
        /// Returns a new instance with only the code criterion replaced, so the name filter keeps
        /// its empty default.
        /// </summary>
        public static ParametrosPesquisaCondicaoPagamento FiltrarPorCodigo(string codigo, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            var parametros = new ParametrosPesquisaCondicaoPagamento();
            parametros.Codigo = new ValorClausulaSQL(codigo, clausula);
            return parametros;
        }

    }
}
