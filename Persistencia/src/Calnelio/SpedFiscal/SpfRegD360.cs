/*
 * Holds one D360 record as a table row. The converting constructor copies Reg, VlPis and VlCofins
 * from a RegistroD360, adds the caller's parent id, hash and line, and leaves ID at zero for the
 * database to assign on insert.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegD360
{
	public long ID { get; set; }
	public long ID_PAI { get; set; }
	public long LINHA { get; set; }
	public long HASH { get; set; }
	public string REG { get; set; }
	public decimal? VL_PIS { get; set; }
	public decimal? VL_COFINS { get; set; }

	public SpfRegD360()
	{
	}
    
	public SpfRegD360(RegistroD360 spedObj, long idPai, long hash, long linha)
	{
		ID = 0;
		ID_PAI = idPai;
		LINHA = linha;
		HASH = hash;
		REG = Convert.ToString(spedObj.Reg);
		VL_PIS = Convert.ToDecimal(spedObj.VlPis);
		VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
	}
}
