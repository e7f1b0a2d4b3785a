/*
 * Copies one D510 item record from the FiscalBr EFD Fiscal model into a flat object whose
 * properties mirror that record's fields. It also stores a parent id, a hash and a line number
 * that the caller supplies. Text fields pass through Convert.ToString and numeric fields through
 * Convert.ToDecimal, so every value is converted once, when the object is built.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD510
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string? REG { get; set; }
        public string? NUM_ITEM { get; set; }
        public string? COD_ITEM { get; set; }
        public string? COD_CLASS { get; set; }
        public decimal? QTD { get; set; }
        public string? UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public decimal? VL_DESC { get; set; }
        public string? CST_ICMS { get; set; }
        public string? CFOP { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public string? IND_REC { get; set; }
        public string? COD_PART { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }
        public string? COD_CTA { get; set; }

        /// <summary>
        /// Lets an instance be created empty and then filled through the public setters.
        /// </summary>
        public SpfRegD510() { }        

        /// <summary>
        /// spedObj must not be null, because every field is read from it without a check; idPai,
        /// hash and linha are stored exactly as given.
        /// </summary>
        public SpfRegD510(RegistroD510 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {                        
            // The constructor takes no id, so ID is set to zero and any other value has to be
            // assigned later through the property.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            COD_CLASS = Convert.ToString(spedObj.CodClass);
            // Convert.ToDecimal returns a non-nullable decimal, so QTD and the other decimal?
            // properties set here are never null, even though their types allow it.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            // The item value, discount and substitution-tax amounts are read from the source item.
            VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            IND_REC = Convert.ToString(spedObj.IndRec);
            COD_PART = Convert.ToString(spedObj.CodPart);
            VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            COD_CTA = Convert.ToString(spedObj.CodCta);
        }
    }
}
