/*
 * Holds one set of ICMR tax figures, used both per item in EscrituracaoItem.ICMR and per note in
 * EscrituracaoNota.EscrituracaoIcmr. The constructor starts every decimal at zero and every string
 * at blank, so a new object holds no nulls.
 */
namespace Modelo.Fiscal
{
    public class ICMR
    {
        public decimal VrContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal VrImposto { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Isento { get; set; }
        public decimal Outros { get; set; }
        public string CFOP { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// The Destacada amounts are kept apart from BaseCalculo, VrImposto and Aliquota, so
        /// updating one group leaves the other unchanged.
        /// </summary>
        public decimal BaseCalculoDestacada { get; set; }
        public decimal VrImpostoDestacado { get; set; }
        public decimal AliquotaDestacada { get; set; }
        public string RegraFiscal { get; set; }
        public string DC { get; set; }

        public ICMR()
        {
            VrContabil = decimal.Zero;
            BaseCalculo = decimal.Zero;
            VrImposto = decimal.Zero;
            Aliquota = decimal.Zero;
            Isento = decimal.Zero;
            Outros = decimal.Zero;
            CFOP = "";
            CST = "";
            BaseCalculoDestacada = decimal.Zero;
            VrImpostoDestacado = decimal.Zero;
            AliquotaDestacada = decimal.Zero;
            RegraFiscal = "";
            DC = "";
        }
    }
}
