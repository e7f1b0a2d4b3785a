/*
 * Holds one K210 record as a flat object whose upper-case properties match table columns. The
 * second constructor copies a parsed RegistroK210 into it and adds the parent id, hash and line
 * number.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegK210
{
    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }
    public string? REG { get; set; }
    public DateTime? DT_INI_OS { get; set; }
    public DateTime? DT_FIN_OS { get; set; }
    public string? COD_DOC_OS { get; set; }
    public string? COD_ITEM_ORI { get; set; }
    public decimal? QTD_ORI { get; set; }
    public SpfRegK210() { }
    public SpfRegK210(RegistroK210 spedObj, long idPai, long hash, long linha)
    {
			// ID starts at 0. The other three keys come from the arguments, not from spedObj.
			ID = 0;
			ID_PAI = idPai; 
			LINHA = linha; 
			HASH = hash; 
			REG = Convert.ToString(spedObj.Reg); 
			DT_INI_OS = Convert.ToDateTime(spedObj.DtIniOS); 
			DT_FIN_OS = Convert.ToDateTime(spedObj.DtFinOS); 
			COD_DOC_OS = Convert.ToString(spedObj.CodDocOS); 
			COD_ITEM_ORI = Convert.ToString(spedObj.CodItemOri); 
			QTD_ORI = Convert.ToDecimal(spedObj.QtdOri); 
    }

}
