/*
 * Holds the period and account/plan filters for a synthetic accounting search as raw strings. It
 * also exposes integer and display views that are computed from those strings on every read.
 * Unlike most parameter classes here, it does not derive from ParametrosPesquisaBase.
 */
using Modelo._Util;
using System.Linq;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaContSintetico
    {
        public ValorClausulaSQL Conta { get; set; }
        public ValorClausulaSQL Plano { get; set; }
        public string AnoInicial { get; set; }
        public string AnoFinal { get; set; }
        public string MesInicial { get; set; }
        public string MesFinal { get; set; }
        /// <summary>
        /// Each Int property converts its string through Util.ConverteParaInteiro on every read, so
        /// nothing is cached and a later change to the string shows up at once.
        /// </summary>
        public int AnoInicialInt { get { return _Util.Util.ConverteParaInteiro(AnoInicial); } }
        public int AnoFinalInt { get { return _Util.Util.ConverteParaInteiro(AnoFinal); } }
        public int MesInicialInt { get { return _Util.Util.ConverteParaInteiro(MesInicial); } }
        public int MesFinalInt { get { return _Util.Util.ConverteParaInteiro(MesFinal); } }

        /// <summary>
        /// Joins month and year with a slash; with the constructor's empty defaults this yields
        /// just "/".
        /// </summary>
        public string MesAnoInicialExibicao { get { return MesInicial + "/" + AnoInicial; } }
        public string MesAnoFinalExibicao { get { return MesFinal + "/" + AnoFinal; } }

        public ParametrosPesquisaContSintetico()
        {
            Conta = new ValorClausulaSQL();
            Plano = new ValorClausulaSQL();
            AnoInicial = "";
            AnoFinal = "";
            MesInicial = "";
            MesFinal = "";
        }

        /// <summary>
        /// A null Conta gives an empty string; otherwise its Valores are joined with ", ", so
        /// values 10 and 20 give "10, 20".
        /// </summary>
        public string ContasExibicao { get { return Conta == null ? "" : string.Join(", ", Conta.Valores); } }
        public string PlanosExibicao { get { return Plano == null ? "" : string.Join(", ", Plano.Valores); } }
    }
}
