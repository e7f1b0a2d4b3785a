
/*
 * Holds COFINS tax figures as decimals plus the CST code as a string. No member derives another,
 * so VrImposto is not computed here from BaseCalculo and Aliquota.
 */
namespace Modelo.Fiscal
{
    public class COFINS
    {

        public decimal VrContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal VrImposto { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Isento { get; set; }
        public decimal Outros { get; set; }
        public string CST { get; set; }

        /// <summary>
        /// Every amount starts at zero and CST starts as an empty string, so no member is null
        /// after construction.
        /// </summary>
        public COFINS()
        {
            this.VrContabil = decimal.Zero;
            this.BaseCalculo = decimal.Zero;
            this.VrImposto = decimal.Zero;
            this.Aliquota = decimal.Zero;
            this.Isento = decimal.Zero;
            this.Outros = decimal.Zero;
            this.CST = "";
        }

    }
}
