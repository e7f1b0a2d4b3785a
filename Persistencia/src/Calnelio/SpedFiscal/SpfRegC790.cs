/*
 * Holds one C790 record as column-shaped properties matching the persistence table. The fields can
 * be filled from a FiscalBr RegistroC790 together with a parent ID, hash and line number supplied
 * by the caller.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC790
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public String REG { get; set; }
        public String? CST_ICMS { get; set; }
        public String? CFOP { get; set; }
        public Decimal? ALIQ_ICMS { get; set; }
        public Decimal? VL_OPR { get; set; }
        public Decimal? VL_BC_ICMS { get; set; }
        public Decimal? VL_ICMS { get; set; }
        public Decimal? VL_BC_ICMS_ST { get; set; }
        public Decimal? VL_ICMS_ST { get; set; }
        public Decimal? VL_RED_BC { get; set; }
        public String? COD_OBS { get; set; }

        public SpfRegC790()
        {
        }

        /// <summary>
        /// ID starts at 0 because the table assigns the real key on insert. Convert.ToDecimal turns
        /// a null source value into 0, so the nullable decimal fields filled here hold 0, never
        /// null.
        /// </summary>
        public SpfRegC790(RegistroC790 spedObj, Int64 idPai, Int64 hash, Int64 linha)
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
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            COD_OBS = Convert.ToString(spedObj.CodObs);
        }
    }
}
