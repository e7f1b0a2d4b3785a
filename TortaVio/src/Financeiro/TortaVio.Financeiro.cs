/*
 * Two data holders: ClaDRE carries a nature code, name and decimal amount, while ResumoDRE holds a
 * summary row whose amount and percentage are kept as preformatted text.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace TortaVio.Financeiro
{
    public class ClaDRE
    {
        public string CodNatureza { get; set; } = "";
        /// <summary>
        /// Hides the backing field in the debugger so only the Valor property shows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        decimal valor = 0;
        public decimal Valor
        {
            get { return valor; }
            set { valor = value; }
        }
        public string NomeNatureza { get; set; } = "";
    }

    public class ResumoDRE
    {
        public string Rubrica { get; set; } = string.Empty;
        public string Valor { get; set; } = string.Empty;
        public string PercentualFaturamento { get; set; } = string.Empty;

        public ResumoDRE()
        {

        }

        public ResumoDRE(string rubrica)
        {
            Rubrica = rubrica;
        }

        public ResumoDRE(string rubrica, decimal valor, decimal percentualFaturamento)
        {
            Rubrica = rubrica;
            // "N2" gives two decimals with group separators in the current culture, e.g. 1234.5
            // becomes "1,234.50" under en-US.
            Valor = valor.ToString("N2");
            PercentualFaturamento = percentualFaturamento.ToString("N2");
        }
    }
}
