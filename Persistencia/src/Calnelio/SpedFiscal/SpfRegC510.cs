/*
 * Copies one C510 item record from the FiscalBr EFD reader into a flat object whose properties
 * mirror the record's fields. The caller supplies the parent ID, hash and line number. The mapping
 * constructor fills every property in one pass, sending text through Convert.ToString and amounts
 * through Convert.ToDecimal.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegC510
{
    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }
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
    public decimal? ALIQ_ST { get; set; }
    public decimal? VL_ICMS_ST { get; set; }
    public string? IND_REC { get; set; }
    public string? COD_PART { get; set; }
    public decimal? VL_PIS { get; set; }
    public decimal? VL_COFINS { get; set; }
    public string? COD_CTA { get; set; }

    /// <summary>
    /// Leaves every property at its default so the object can be built empty and filled property by
    /// property.
    /// </summary>
    public SpfRegC510()
    {
            
    }

    public SpfRegC510(RegistroC510 spedObj, long idPai, long hash, long linha)
    {
        // ID starts at 0; this constructor assigns no real key.
        ID = 0;
        ID_PAI = idPai;
        LINHA = linha;
        HASH = hash;
            
        // Convert.ToString returns null for a null string argument but an empty string for a null
        // boxed object, so the result depends on each source property's declared type.
        REG = Convert.ToString(spedObj.Reg);
        NUM_ITEM = Convert.ToString(spedObj.NumItem);
        COD_ITEM = Convert.ToString(spedObj.CodItem);
        COD_CLASS = Convert.ToString(spedObj.CodClass);
        // Convert.ToDecimal turns a null source into 0, so these nullable decimal columns hold 0
        // rather than null after this constructor.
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
        VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
        COD_CTA = Convert.ToString(spedObj.CodCta);
    }
}
