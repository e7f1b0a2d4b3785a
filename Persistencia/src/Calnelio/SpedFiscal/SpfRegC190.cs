/*
 * Holds one C190 record parsed by FiscalBr as a flat row for the SpfRegC190 table. The
 * parameterless constructor is used when rebuilding rows from the database. The other constructor
 * copies fields from a RegistroC190 and takes ID_PAI, LINHA and HASH from the caller.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC190
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        public string? REG { get; set; }

        public string? CST_ICMS { get; set; }
        public string? CFOP { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_OPR { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public decimal? VL_RED_BC { get; set; }
        public decimal? VL_IPI { get; set; }
        public string? COD_OBS { get; set; }

        public SpfRegC190() { }
        /// <summary>
        /// ID starts at 0 because the database assigns it on insert; the real value is the return
        /// of SpfRegC190DAL.Incluir.
        /// </summary>
        public SpfRegC190(RegistroC190 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);

            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal(object) turns a null source value into 0. So if the record field
            // is nullable, these properties hold 0 rather than null.
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            VL_IPI = Convert.ToDecimal(spedObj.VlIpi);
            COD_OBS = Convert.ToString(spedObj.CodObs);
        }
    }
}
