/*
 * Holds one D190 record as plain properties named after the table columns. The second constructor
 * fills them from a FiscalBr RegistroD190, together with the parent ID, hash and line number the
 * caller supplies.
 */
using FiscalBr.EFDFiscal.BlocoD;
using FiscalBr.Common.Sped;
using System;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegD190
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
    public string COD_OBS { get; set; }

    public SpfRegD190()
    {
    }

    /// <summary>
    /// If a numeric source value is null, Convert.ToDecimal gives 0, so the nullable decimals are
    /// set to 0 rather than left null.
    /// </summary>
    public SpfRegD190(RegistroD190 spedObj, long idPai, long hash, long linha)
    {
        // ID stays 0 here; the stored key is assigned elsewhere.
        this.ID = 0;
        this.ID_PAI = idPai;
        this.LINHA = linha;
        this.HASH = hash;
        this.REG = Convert.ToString(spedObj.Reg);
        this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
        this.CFOP = Convert.ToString(spedObj.Cfop);
        this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
        this.VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
        this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
        this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
        this.VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
        this.COD_OBS = Convert.ToString(spedObj.CodObs);
    }
}
