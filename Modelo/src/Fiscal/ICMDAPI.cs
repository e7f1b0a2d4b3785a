/*
 * Holds one set of DIFAL figures for an item, as carried in EscrituracaoItem.ICMDAPI: accounting
 * value, base, tax, rate, exempt and other amounts plus CST. The constructor starts each amount at
 * zero and CST at blank.
 */
namespace Modelo.Fiscal
{
    public class ICMDAPI
    {
        public decimal VrContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal VrImposto { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Isento { get; set; }
        public decimal Outros { get; set; }
        public string CST { get; set; }

        public ICMDAPI()
        {
            VrContabil = decimal.Zero;
            BaseCalculo = decimal.Zero;
            VrImposto = decimal.Zero;
            Aliquota = decimal.Zero;
            Isento = decimal.Zero;
            Outros = decimal.Zero;
            CST = "";
        }
    }
}
