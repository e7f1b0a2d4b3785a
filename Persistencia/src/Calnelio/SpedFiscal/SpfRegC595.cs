/*
 * Holds one row of the SpfRegC595 table. Its constructor copies a RegistroC595 into it together
 * with the parent ID, hash and line number.
 */
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC595
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_OBS { get; set; }
		public string TXT_COMPL { get; set; }

		public SpfRegC595() { }

		public SpfRegC595(RegistroC595 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 because the database assigns it on insert.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_OBS = Convert.ToString(spedObj.CodObs);
			TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
		}
	}
}
