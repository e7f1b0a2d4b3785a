/*
 * Carries user search filters as four ValorClausulaSQL conditions on top of
 * ParametrosPesquisaBase, each started by the constructor as a default instance. The two static
 * factories build a fresh instance and replace just one condition, Codigo or EMail, using the
 * given value and an operator that defaults to Equals.
 */
using System;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaUsuario : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }
        public ValorClausulaSQL RegraSeguranca { get; set; }
        public ValorClausulaSQL EMail { get; set; }

        public ParametrosPesquisaUsuario()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
            RegraSeguranca = new ValorClausulaSQL();
            EMail = new ValorClausulaSQL();
        }

        /// <summary>
        /// Only Codigo is replaced. Nome, RegraSeguranca and EMail keep the default conditions set
        /// by the constructor.
        /// </summary>
        public static ParametrosPesquisaUsuario FiltrarPorCodigo(string codigoUsuario, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaUsuario parametros = new ParametrosPesquisaUsuario();
            parametros.Codigo = new ValorClausulaSQL(codigoUsuario, clausula);

            return parametros;
        }

        public static ParametrosPesquisaUsuario FiltrarPorEmail(string emailUsuario, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaUsuario parametros = new ParametrosPesquisaUsuario();
            parametros.EMail = new ValorClausulaSQL(emailUsuario, clausula);

            return parametros;
        }
    }
}
