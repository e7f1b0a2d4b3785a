/*
 * Holds seller search filters as six ValorClausulaSQL conditions on top of ParametrosPesquisaBase,
 * all set to default instances by the constructor. FiltrarPorEmail is the only factory and
 * replaces just the Email condition.
 */
using System;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaVendedor : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }
        public ValorClausulaSQL NomeReduzido { get; set; }
        public ValorClausulaSQL CNPJ { get; set; }
        public ValorClausulaSQL Territorio { get; set; }
        public ValorClausulaSQL Email { get; set; }
        public ParametrosPesquisaVendedor()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
            NomeReduzido = new ValorClausulaSQL();
            CNPJ = new ValorClausulaSQL();
            Territorio = new ValorClausulaSQL();
            Email = new ValorClausulaSQL();
        }

        /// <summary>
        /// The operator defaults to Equals. Passing another EnumSQLClausulaOperador changes only
        /// the operator stored with Email, and the other five conditions keep their defaults.
        /// </summary>
        public static ParametrosPesquisaVendedor FiltrarPorEmail(string enderecoEmail, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaVendedor parametros = new ParametrosPesquisaVendedor();
            parametros.Email = new ValorClausulaSQL(enderecoEmail, clausula);

            return parametros;
        }
    }
}
