/*
 * Plain data holder whose properties mirror the fields of a FiscalBr.EFDFiscal.BlocoC.RegistroC850
 * plus the ID, ID_PAI, LINHA and HASH values; the parameterless constructor supports object
 * initialisers, and the second copies a parsed register into it.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC850
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_OPR { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public string COD_OBS { get; set; }

        public SpfRegC850() { }

        /// <summary>
        /// ID starts at 0 and the other three positional values come from the caller;
        /// Convert.ToDecimal returns a non-nullable decimal, so ALIQ_ICMS, VL_OPR, VL_BC_ICMS and
        /// VL_ICMS are never null after this constructor.
        /// </summary>
        public SpfRegC850(FiscalBr.EFDFiscal.BlocoC.RegistroC850 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            COD_OBS = Convert.ToString(spedObj.CodObs);
        }
    }
}
