/*
 * Flat model of a G125 record. The parameterless constructor leaves every property at its default.
 * The second constructor copies a FiscalBr RegistroG125 field by field, takes ID_PAI, HASH and
 * LINHA from the caller, and sets ID to 0.
 */
namespace Persistencia.Calnelio.SpedFiscal;
using System;
using FiscalBr.EFDFiscal.BlocoG;

public class SpfRegG125
{
    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }
    public string REG { get; set; }
    public string COD_IND_BEM { get; set; }
    public DateTime? DT_MOV { get; set; }
    public string TIPO_MOV { get; set; }
    public decimal? VL_IMOB_ICMS_OP { get; set; }
    public decimal? VL_IMOB_ICMS_ST { get; set; }
    public decimal? VL_IMOB_ICMS_FRT { get; set; }
    public decimal? VL_IMOB_ICMS_DIF { get; set; }
    public string NUM_PARC { get; set; }
    public decimal? VL_PARC_PASS { get; set; }

    public SpfRegG125() { }

    public SpfRegG125(RegistroG125 spedObj, long idPai, long hash, long linha)
    {
        this.ID = 0;
        this.ID_PAI = idPai;
        this.LINHA = linha;
        this.HASH = hash;
        this.REG = Convert.ToString(spedObj.Reg);
        this.COD_IND_BEM = Convert.ToString(spedObj.CodIndBem);
        // When the source value is null, Convert.ToDateTime returns DateTime.MinValue and
        // Convert.ToDecimal returns 0. These nullable properties therefore receive those values
        // instead of null.
        this.DT_MOV = Convert.ToDateTime(spedObj.DtMov);
        this.TIPO_MOV = Convert.ToString(spedObj.TipoMov);
        this.VL_IMOB_ICMS_OP = Convert.ToDecimal(spedObj.VlImobIcmsOp);
        this.VL_IMOB_ICMS_ST = Convert.ToDecimal(spedObj.VlImobIcmsSt);
        this.VL_IMOB_ICMS_FRT = Convert.ToDecimal(spedObj.VlImobIcmsFrt);
        this.VL_IMOB_ICMS_DIF = Convert.ToDecimal(spedObj.VlImobIcmsDif);
        this.NUM_PARC = Convert.ToString(spedObj.NumParc);
        this.VL_PARC_PASS = Convert.ToDecimal(spedObj.VlParcPass);
    }
}
