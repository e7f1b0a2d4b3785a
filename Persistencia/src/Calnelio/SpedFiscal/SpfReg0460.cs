/*
 * Holds one [dbo].[SpfReg0460] row. Its second constructor copies the fields of a Registro0460 and
 * adds the parent ID, hash and line number passed in.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfReg0460 {
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String COD_OBS { get; set; }
		public String TXT { get; set; }

		public SpfReg0460() {
		}

		public SpfReg0460(Registro0460 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			// ID stays 0 here. SpfReg0460DAL.Incluir never sends ID and returns the value the
			// database generates.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_OBS = Convert.ToString(spedObj.CodObs);
			this.TXT = Convert.ToString(spedObj.Txt);
		}
	}
}
