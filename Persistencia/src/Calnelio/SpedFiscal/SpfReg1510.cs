/*
 * Holds one register 1510 row in flat, column-named properties for storage. The second constructor
 * copies each field of a FiscalBr Registro1510 into the matching property, turning text fields
 * into strings and amounts into decimals. It also adds four bookkeeping values that the caller
 * passes in and that do not come from the register itself.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Registro 1510
    /// </summary>
    public class SpfReg1510
    {
        /// <summary>
        /// The constructor fills these four values from its arguments. It sets ID to 0 and never
        /// reads it from the register.
        /// </summary>
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public string COD_CLASS { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public decimal? VL_DESC { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? ALIQ_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public string IND_REC { get; set; }
        public string COD_PART { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFIS { get; set; }
        public string COD_CTA { get; set; }

        /// <summary>
        /// Leaves every string and nullable decimal null and the four long values at 0.
        /// </summary>
        public SpfReg1510()
        {
        }

        /// <summary>
        /// Mapping is one-to-one, with no validation, trimming or rounding of the copied values.
        /// </summary>
        public SpfReg1510(Registro1510 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            COD_CLASS = Convert.ToString(spedObj.CodClass);
            // For a null source value Convert.ToDecimal returns 0, so this and the other decimal
            // columns hold 0 rather than null after this constructor.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            ALIQ_ST = Convert.ToDecimal(spedObj.AliqSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            IND_REC = Convert.ToString(spedObj.IndRec);
            COD_PART = Convert.ToString(spedObj.CodPart);
            VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            VL_COFIS = Convert.ToDecimal(spedObj.VlCofins);
            COD_CTA = Convert.ToString(spedObj.CodCta);
        }
    }
}
