/*
 * Accounting-entry search filters. DataLancamento holds a start value at Valores[0] and an end
 * value at Valores[1], and the computed properties derive from these the balance column names,
 * years, months and year-month numbers used for the search. The constructor leaves DataLancamento
 * empty, so both values must be set before any of the computed properties are read. The three
 * closing flags start with only the normal one selected.
 */
using Modelo._Util;
using Modelo._Util.Enums;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaContLancamentos : ParametrosPesquisaBase
    {
        public ValorClausulaSQL Plano { get; set; }
        public ValorClausulaSQL Conta { get; set; }
        public ValorClausulaSQL DataLancamento { get; set; }
        /// <summary>
        /// Builds the balance column name from the two-digit month of the start value; a start date
        /// in month 3 yields "saldo03".
        /// </summary>
        public string CampoSaldoInicial { get
            {
                var mes = Util.ConverteParaData(DataLancamento.Valores[0]).ToString("MM");
                var campoSaldoInicial = $"saldo{mes}";
                return campoSaldoInicial;
            }
        }
        /// <summary>
        /// Same pattern as CampoSaldoInicial, but uses the end value at Valores[1].
        /// </summary>
        public string CampoSaldoFinal
        {
            get
            {
                var mes = Util.ConverteParaData(DataLancamento.Valores[1]).ToString("MM");
                var campoSaldoFinal = $"saldo{mes}";
                return campoSaldoFinal;
            }
        }

        /// <summary>
        /// Each getter converts the stored value again on every read rather than caching the
        /// result.
        /// </summary>
        public int AnoInicial { get
            {
                return Util.ConverteParaData(DataLancamento.Valores[0]).Year;
            }
        }

       public int AnoFinal
        { get
            {
                return Util.ConverteParaData(DataLancamento.Valores[1]).Year;
            }
        }

        /// <summary>
        /// Formats the month as two digits and parses that back to a number, so month 7 gives "07"
        /// and then 7.
        /// </summary>
        public int MesInicial
        {
            get
            {
                string mesString = Util.ConverteParaData(DataLancamento.Valores[0]).ToString("MM");
                int mesInicial = Util.ConverteParaInteiro(mesString);
                return mesInicial;
            }
        }

        public int MesFinal
        {
            get
            {
                string mesString = Util.ConverteParaData(DataLancamento.Valores[1]).ToString("MM");
                int mesFinal = Util.ConverteParaInteiro(mesString);
                return mesFinal;
            }
        }

        /// <summary>
        /// Keeps the leading zero, which matches the suffix used in CampoSaldoInicial.
        /// </summary>
        public string MesInicialString
        {
            get
            {
                string mesInicial = Util.ConverteParaData(DataLancamento.Valores[0]).ToString("MM");
                return mesInicial;
            }
        }

        public string MesFinalString
        {
            get
            {
                string mesFinal = Util.ConverteParaData(DataLancamento.Valores[1]).ToString("MM");
                return mesFinal;
            }
        }

        /// <summary>
        /// Year times 100 plus month, packed into one integer, so periods in different years
        /// compare correctly as plain numbers.
        /// </summary>
        public int AnoMesInicial
        {
            get
            {
                string mesString = Util.ConverteParaData(DataLancamento.Valores[0]).ToString("yyyyMM");
                int mesInicial = Util.ConverteParaInteiro(mesString);
                return mesInicial;
            }
        }

        public int AnoMesFinal
        {
            get
            {
                string mesString = Util.ConverteParaData(DataLancamento.Valores[1]).ToString("yyyyMM");
                int mesFinal = Util.ConverteParaInteiro(mesString);
                return mesFinal;
            }
        }

        public ValorClausulaSQL Historico { get; set; }
        /// <summary>
        /// The constructor selects only EncerramentoNormal; the monthly and annual flags start
        /// false.
        /// </summary>
        public bool EncerramentoNormal { get; set; }
        public bool EncerramentoMensal { get; set; }
        public bool EncerramentoAnual { get; set; }

        public ParametrosPesquisaContLancamentos() 
        {
            Plano = new ValorClausulaSQL();
            Conta = new ValorClausulaSQL();
            DataLancamento = new ValorClausulaSQL();

            Historico = new ValorClausulaSQL();
            EncerramentoAnual = false;
            EncerramentoMensal = false;
            EncerramentoNormal = true;
        }
    }
}
