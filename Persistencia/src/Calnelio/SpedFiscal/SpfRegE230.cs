/*
 * Holds one SpfRegE230 row in memory, and can be built from a FiscalBr RegistroE230 plus the
 * parent ID, hash and line number chosen by the caller.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE230
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_DA { get; set; }
		public string NUM_PROC { get; set; }
		public string IND_PROC { get; set; }
		public string PROCESSO { get; set; }
		public string TXT_COMPL { get; set; }
		public SpfRegE230() { }

		public SpfRegE230(RegistroE230 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until stored. SpfRegE230DAL.Incluir does not send it and returns the
			// database-assigned ID instead.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			NUM_DA = Convert.ToString(spedObj.NumDa);
			NUM_PROC = Convert.ToString(spedObj.NumProc);
			IND_PROC = Convert.ToString(spedObj.IndProc);
			// PROCESSO is not filled from the RegistroE230 and starts as an empty string.
			PROCESSO = string.Empty;
			TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
		}
	}
}
