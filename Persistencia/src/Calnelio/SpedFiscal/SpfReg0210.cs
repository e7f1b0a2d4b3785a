/*
 * Holds one stored SpfReg0210 row: parent link, line, hash, item code and two decimal quantities.
 * It is built either from a parsed Registro0210 or by the DAL from a database row.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0210
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_ITEM_COMP { get; set; }
		public decimal? QTD_COMP { get; set; }
		public decimal? PERDA { get; set; }

		public SpfReg0210()
		{
		}

		public SpfReg0210(Registro0210 spedObj, long idPai, long hash, long linha)
		{
			ID = 0L;
			ID_PAI = (long)idPai;
			LINHA = (long)linha;
			HASH = (long)hash;
			REG = (string)Convert.ToString(spedObj.Reg);
			COD_ITEM_COMP = (string)Convert.ToString(spedObj.CodItemComp);
			// Convert.ToDecimal returns a non-nullable decimal, so this constructor never leaves
			// QTD_COMP or PERDA null. A missing value would have to be mapped to a number by
			// Convert.
			QTD_COMP = (decimal?)Convert.ToDecimal(spedObj.QtdComp);
			PERDA = (decimal?)Convert.ToDecimal(spedObj.Perda);
		}
	}
}
