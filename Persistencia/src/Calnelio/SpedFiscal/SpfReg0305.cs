/*
 * Holds one record's fields as strings plus ID, parent, line and hash keys, built either empty or
 * from a FiscalBr EFDFiscal Registro0305 object.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0305
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_CCUS { get; set; }
		public string FUNC { get; set; }
		public string VIDA_UTIL { get; set; }

		public SpfReg0305()
		{
		}

		/// <summary>
		/// ID starts at 0 until the row is stored. The caller supplies the parent ID, the hash and
		/// the line number.
		/// </summary>
		public SpfReg0305(FiscalBr.EFDFiscal.Bloco0.Registro0305 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_CCUS = Convert.ToString(spedObj.CodCcus);
			FUNC = Convert.ToString(spedObj.Func);
			VIDA_UTIL = Convert.ToString(spedObj.VidaUtil);
		}
	}
}
