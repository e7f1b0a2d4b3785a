/*
 * Holds SaldoCredorAnt and extra debits for a tax computation per branch, tax type and state.
 * Property initializers default them to blank strings, zero amounts and today's local date.
 */
using System;

namespace Modelo.Fiscal
{
    public class LFApuraImposto
    {
        public string Filial { get; set; } = "";
        public string TipoImposto { get; set; } = "";
        public string UF { get; set; } = "";
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public decimal SaldoCredorAnt { get; set; } = decimal.Zero;
        public decimal DebitosExtraApuracao { get; set; } = decimal.Zero;
        public LFApuraImposto()
        {
        }
    }
}
