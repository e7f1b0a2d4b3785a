/*
 * Holds one set of ISS figures for a service item, as carried in EscrituracaoItem.ISS. The
 * constructor starts the six amounts at zero and CST at blank, so a new object holds no nulls.
 */
namespace Modelo.Fiscal
{
    public class ISS
    {
        public decimal VrContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal VrImposto { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Isento { get; set; }
        public decimal Outros { get; set; }
        public string CST { get; set; }

        public ISS()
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
