/*
 * Holds bank search filters as ValorClausulaSQL criteria on code and name, with ordering and
 * paging inherited from ParametrosPesquisaBase.
 */
using System;
using Modelo._Util;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaBanco : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }


        public ParametrosPesquisaBanco()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
        }

        /// <summary>
        /// Starts from the default constructor and then replaces only the code criterion, so the
        /// name filter stays empty.
        /// </summary>
        public static ParametrosPesquisaBanco FiltrarPorCodigo(string codigo, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            var parametros = new ParametrosPesquisaBanco();
            parametros.Codigo = new ValorClausulaSQL(codigo, clausula);
            return parametros;
        }

    }
}
