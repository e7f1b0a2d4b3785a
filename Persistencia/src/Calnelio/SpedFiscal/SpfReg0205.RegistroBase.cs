/*
 * Builds a SpfReg0205 from a parsed Registro0205 and its parent, hash and line numbers, turning
 * each field through Utils.
 */
using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public partial class SpfReg0205
	{
		public SpfReg0205(Registro0205 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until Incluir stores the row and the database assigns it.
			ID = 0L;
			ID_PAI = (long)idPai;
			LINHA = (long)linha;
			HASH = (long)hash;
			REG = (string)Utils.ToString(spedObj.Reg);
			DESCR_ANT_ITEM = (string)Utils.ToString(spedObj.DescrAntItem);
			DT_INI = (DateTime?)Utils.ToDateTime(spedObj.DtIni);
			DT_FIM = (DateTime?)Utils.ToDateTime(spedObj.DtFim);
			COD_ANT_ITEM = (string)Utils.ToString(spedObj.CodAntItem);
		}
	}
}
