/*
 * Holds one E300 register row as it is stored. The second constructor copies Reg, Uf, DtIni and
 * DtFin from a parsed RegistroE300 and takes the parent ID, hash and line from the caller, leaving
 * ID at 0.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE300
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string UF { get; set; }
		public DateTime? DT_INI { get; set; }
		public DateTime? DT_FIN { get; set; }

		public SpfRegE300() { }

		public SpfRegE300(FiscalBr.EFDFiscal.BlocoE.RegistroE300 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			UF = Convert.ToString(spedObj.Uf);
			DT_INI = Convert.ToDateTime(spedObj.DtIni);
			DT_FIN = Convert.ToDateTime(spedObj.DtFin);
		}
	}
}
