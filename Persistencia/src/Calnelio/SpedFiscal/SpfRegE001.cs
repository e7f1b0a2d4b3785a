/*
 * Holds one E001 record for persistence, copying Reg and IndMov from a FiscalBr RegistroE001 as
 * strings, together with the caller's parent ID, hash and line number.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE001
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }

		public long LINHA { get; set; }

		public long HASH { get; set; } 

		public string REG { get; set; }
		public string IND_MOV { get; set; }

		public SpfRegE001(){}

		public SpfRegE001(RegistroE001 spedObj, long idPai, long hash, long linha)
		{

			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			IND_MOV = Convert.ToString(spedObj.IndMov);
		}
	}
}
