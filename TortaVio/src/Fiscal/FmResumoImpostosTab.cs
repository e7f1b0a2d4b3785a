/*
 * Holds one tax's summary figures: a text label, plus general, debit and credit bases with
 * matching tax amounts, all starting at zero.
 */
namespace TortaVio.Fiscal
{
    public class FmResumoImpostosTab
    {
        public string Imposto { get; set; } = "";
        public decimal BaseGeral { get; set; } = 0;
        public decimal BaseDebito { get; set; } = 0;
        public decimal BaseCredito { get; set; } = 0;
        /// <summary>
        /// These amounts pair with the bases above, but nothing here derives or checks them.
        /// </summary>
        public decimal GeralImp { get; set; } = 0;
        public decimal DebitoImp { get; set; } = 0;
        public decimal CreditoImp { get; set; } = 0;
    }
}
