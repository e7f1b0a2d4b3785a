/*
 * Holds the columns of one E200 row. The second constructor fills them from a FiscalBr
 * RegistroE200, sets ID to 0 and takes the parent id, hash and line number from the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoE;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE200
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string UF { get; set; }
		public DateTime? DT_INI { get; set; }
		public DateTime? DT_FIN { get; set; }

		public SpfRegE200() { }

		public SpfRegE200(RegistroE200 spedObj, long idPai, long hash, long linha) 
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.UF = Convert.ToString(spedObj.Uf);
			this.DT_INI = Convert.ToDateTime(spedObj.DtIni);
			this.DT_FIN = Convert.ToDateTime(spedObj.DtFin);
		}
	}
}
