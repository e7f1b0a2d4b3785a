/*
 * Filter set for searching especie records, made of three SQL clause values that each start empty,
 * plus static factories that return a new instance with just one clause filled in.
 */
using Modelo._Util;
using Modelo._Util.Enums;
using System;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaEspecie : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Codigo { get; set; }
        public ValorClausulaSQL Nome { get; set; }
        public ValorClausulaSQL FlagPDV { get; set; }

        public ParametrosPesquisaEspecie()
        {
            Codigo = new ValorClausulaSQL();
            Nome = new ValorClausulaSQL();
            FlagPDV = new ValorClausulaSQL();
        }

        /// <summary>
        /// Builds a fresh instance and replaces only Codigo, so Nome and FlagPDV keep their empty
        /// defaults; the operator defaults to Equals.
        /// </summary>
        public static ParametrosPesquisaEspecie FiltrarPorCodigo(string codigo, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaEspecie pp = new ParametrosPesquisaEspecie();
            pp.Codigo = new ValorClausulaSQL(codigo, clausula);
            return pp;
        }
        /// <summary>
        /// Same pattern as FiltrarPorCodigo, applied to FlagPDV instead.
        /// </summary>
        public static ParametrosPesquisaEspecie FiltrarPorFlagPdv(string flagPdv, EnumSQLClausulaOperador clausula = EnumSQLClausulaOperador.Equals)
        {
            ParametrosPesquisaEspecie pp = new ParametrosPesquisaEspecie();
            pp.FlagPDV = new ValorClausulaSQL(flagPdv, clausula);
            return pp;
        }
    }
}
