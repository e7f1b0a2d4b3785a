/*
 * Holds one D610 item record as a flat row of nullable columns, plus ID, ID_PAI, LINHA and HASH
 * values supplied by the caller. The parameterless constructor leaves the row empty. The other
 * constructor fills it from a RegistroD610 by passing each field through Convert, so every column
 * ends up as either a string or a decimal.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoD;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD610
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? COD_CLASS { get; set; }
        public string? COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public string? UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public decimal? VL_DESC { get; set; }
        public string? CST_ICMS { get; set; }
        public string? CFOP { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public decimal? VL_RED_BC { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }
        public string? COD_CTA { get; set; }
        /// <summary>
        /// Leaves every property at its default: 0 for the long fields and null for the nullable
        /// ones.
        /// </summary>
        public SpfRegD610()
        {
        }
        /// <summary>
        /// ID starts at 0, and ID_PAI, HASH and LINHA come straight from the arguments. Every
        /// decimal column gets a non-null value here, because Convert.ToDecimal returns a plain
        /// decimal.
        /// </summary>
        public SpfRegD610(RegistroD610 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_CLASS = Convert.ToString(spedObj.CodClass);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            // Item value and discount are mapped from spedObj like the other decimal fields.
            VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            // Both ICMS ST columns are set to 0 instead of being read from spedObj, so any ST
            // amounts on the source record are not carried over.
            VL_BC_ICMS_ST = 0;
            VL_ICMS_ST = 0;
            VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            COD_CTA = Convert.ToString(spedObj.CodCta);
        }
    }
}
