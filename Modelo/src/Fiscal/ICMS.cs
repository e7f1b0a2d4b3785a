/*
 * Holds one set of ICMS figures, used per item in EscrituracaoItem for both ICMS and SIMPLES and
 * per note in EscrituracaoNota.EscrituracaoIcms. The constructor starts each decimal at zero and
 * each string it assigns at blank.
 */
namespace Modelo.Fiscal
{
    public class ICMS
    {
        public decimal VrContabil { get; set; }
        public decimal BaseCalculo { get; set; }
        public decimal VrImposto { get; set; }
        public decimal Aliquota { get; set; }
        public decimal Isento { get; set; }
        public decimal Outros { get; set; }
        public string CST { get; set; }
        public string CFOP { get; set; }
        public string Tributacao { get; set; }
        /// <summary>
        /// The Destacada amounts are kept apart from BaseCalculo, VrImposto and Aliquota, so
        /// updating one group leaves the other unchanged.
        /// </summary>
        public decimal BaseCalculoDestacada { get; set; }
        public decimal VrImpostoDestacado { get; set; }
        public decimal AliquotaDestacada { get; set; }
        public string RegraFiscal { get; set; }
        public string DC { get; set; }

        public ICMS()
        {
            VrContabil = decimal.Zero;
            BaseCalculo = decimal.Zero;
            VrImposto = decimal.Zero;
            Aliquota = decimal.Zero;
            Isento = decimal.Zero;
            Outros = decimal.Zero;
            CST = "";
            CFOP = "";
            BaseCalculoDestacada = decimal.Zero;
            VrImpostoDestacado = decimal.Zero;
            AliquotaDestacada = decimal.Zero;
            RegraFiscal = "";
            DC = "";
        }
    }
}
