/*
 * Holds one adjustment amount to a tax computation for a branch, tax type, code and state.
 * Property initializers set blank strings, a zero value and today's local date.
 */
using System;

namespace Modelo.Fiscal
{
    public class LFAjusteApuracao
    {
        public string Filial { get; set; } = "";
        public string TipoImposto { get; set; } = "";
        public string Codigo { get; set; } = "";
        public string UF { get; set; } = "";
        public decimal Valor { get; set; } = decimal.Zero;
        public DateTime Data { get; set; } = DateTime.Now.Date;
        public string Descricao { get; set; } = "";
        public LFAjusteApuracao()
        {
        }
    }
}
