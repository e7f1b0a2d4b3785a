/*
 * Holds one C170 record as flat properties. The parameterless constructor leaves every property at
 * its default. The other constructor copies a FiscalBr RegistroC170 field by field, together with
 * the parent ID, hash and line number supplied by the caller, and sets ID to 0. Text fields go
 * through Convert.ToString and numeric fields through Convert.ToDecimal.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC170
	{
        /// <summary>
        /// ID, ID_PAI, LINHA and HASH are non-nullable, unlike the decimal? value fields, so they
        /// always carry a number (0 by default).
        /// </summary>
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public string DESCR_COMPL { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public decimal? VL_DESC { get; set; }
        public string IND_MOV { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
        public string COD_NAT { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? ALIQ_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public string IND_APUR { get; set; }
        public string CST_IPI { get; set; }
        public string COD_ENQ { get; set; }
        public decimal? VL_BC_IPI { get; set; }
        public decimal? ALIQ_IPI { get; set; }
        public decimal? VL_IPI { get; set; }
        public string CST_PIS { get; set; }
        public decimal? VL_BC_PIS { get; set; }
        public decimal? ALIQ_PIS_PERC { get; set; }
        public decimal? QUANT_BC_PIS { get; set; }
        public decimal? ALIQ_PIS_REAIS { get; set; }
        public decimal? VL_PIS { get; set; }
        public string CST_COFINS { get; set; }
        public decimal? VL_BC_COFINS { get; set; }
        public decimal? ALIQ_COFINS_PERC { get; set; }
        public decimal? QUANT_BC_COFINS { get; set; }
        public decimal? ALIQ_COFINS_REAIS { get; set; }
        public decimal? VL_COFINS { get; set; }
        public string COD_CTA { get; set; }
        public decimal? VL_ABAT_NT { get; set; }

        public SpfRegC170()
        { 
        }

        /// <summary>
        /// Every decimal? property comes out non-null here, because Convert.ToDecimal returns a
        /// plain decimal. When a source value is null, that value becomes 0 instead of null, so
        /// "absent" and "zero" cannot be told apart after this conversion.
        /// </summary>
        public SpfRegC170(RegistroC170 spedObj, long idPai, long hash, long linha)
        {
            // The ID is set explicitly to 0, so a record built from a RegistroC170 never carries
            // an ID from the source object.
            ID = 0;

            // The three link fields come from the caller rather than from spedObj, so the caller
            // decides which parent, hash and line number each item is tied to.
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            DESCR_COMPL = Convert.ToString(spedObj.DescrCompl);
            // A null quantity in the source becomes QTD = 0 here, not null.
            QTD = Convert.ToDecimal(spedObj.Qtd);
            UNID = Convert.ToString(spedObj.Unid);
            VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            IND_MOV = Convert.ToString(spedObj.IndMov);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            COD_NAT = Convert.ToString(spedObj.CodNat);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            ALIQ_ST = Convert.ToDecimal(spedObj.AliqSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            IND_APUR = Convert.ToString(spedObj.IndApur);
            CST_IPI = Convert.ToString(spedObj.CstIpi);
            COD_ENQ = Convert.ToString(spedObj.CodEnq);
            VL_BC_IPI = Convert.ToDecimal(spedObj.VlBcIpi);
            ALIQ_IPI = Convert.ToDecimal(spedObj.AliqIpi);
            VL_IPI = Convert.ToDecimal(spedObj.VlIpi);
            CST_PIS = Convert.ToString(spedObj.CstPis);
            VL_BC_PIS = Convert.ToDecimal(spedObj.VlBcPis);
            // The percentage rate, per-unit rate and quantity base are copied.
            ALIQ_PIS_PERC = Convert.ToDecimal(spedObj.AliqPisPerc);
            QUANT_BC_PIS = Convert.ToDecimal(spedObj.QuantBcPis);
            ALIQ_PIS_REAIS = Convert.ToDecimal(spedObj.AliqPisReais);
            VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            CST_COFINS = Convert.ToString(spedObj.CstCofins);
            VL_BC_COFINS = Convert.ToDecimal(spedObj.VlBcCofins);
            // Same as the PIS rate above: the COFINS percentage is copied.
            ALIQ_COFINS_PERC = Convert.ToDecimal(spedObj.AliqCofinsPerc);
            QUANT_BC_COFINS = Convert.ToDecimal(spedObj.QuantBcCofins);
            ALIQ_COFINS_REAIS = Convert.ToDecimal(spedObj.AliqCofinsReais);
            VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            COD_CTA = Convert.ToString(spedObj.CodCta);
            // VL_ABAT_NT follows the same rule as the other decimals: it is always assigned a
            // number, 0 when the source value is null.
            VL_ABAT_NT = Convert.ToDecimal(spedObj.VlAbatNt);
        }
    }
}
