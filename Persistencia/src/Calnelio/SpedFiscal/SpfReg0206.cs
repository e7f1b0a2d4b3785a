/*
 * Holds one stored SpfReg0206 row, with its ID, parent link, line, hash and two text fields. It is
 * filled either from a parsed Registro0206 or by the DAL from a database row.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0206
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_COMB { get; set; }

		public SpfReg0206()
		{
		}

		/// <summary>
		/// ID starts at 0 and gets its real value from the database identity in Incluir.
		/// </summary>
		public SpfReg0206(Registro0206 spedObj, long idPai, long hash, long linha)
		{
			ID = 0L;
			ID_PAI = (long)idPai;
			LINHA = (long)linha;
			HASH = (long)hash;
			REG = (string)Convert.ToString(spedObj.Reg);
			COD_COMB = (string)Convert.ToString(spedObj.CodComb);
		}
	}
}
