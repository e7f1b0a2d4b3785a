/*
 * Holds one C690 record from the FiscalBr EFD model as a flat object whose properties match table
 * column names. It is built either empty or from a RegistroC690 plus the caller's parent ID, hash
 * and line.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC690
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
        public decimal? VL_RED_BC { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public string COD_OBS { get; set; }

        public SpfRegC690() { }

        /// <summary>
        /// Copies each field of spedObj through Convert. Convert.ToDecimal always returns a
        /// decimal, so this constructor never leaves the nullable decimal properties null. ID is
        /// set to 0 and is not taken from spedObj.
        /// </summary>
        public SpfRegC690(RegistroC690 spedObj, long idPai, long hash, long linha)
        {
            ID         = (long)0;
            ID_PAI     = idPai;
            LINHA      = linha;
            HASH       = hash;
            REG = Convert.ToString(spedObj.Reg);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            COD_OBS = Convert.ToString(spedObj.CodObs);
        }
    }
}
