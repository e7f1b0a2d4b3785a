/*
 * Builds a SpfReg0600 from a parsed Registro0600, with ID set to 0 and the parent id, hash and
 * line number supplied by the caller.
 */
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public partial class SpfReg0600
	{
			public SpfReg0600(Registro0600 spedObj, long idPai, long hash, long linha)
			{
				this.ID = 0;
				this.ID_PAI = idPai;
				this.LINHA = linha;
				this.HASH = hash;
				this.REG = Convert.ToString(spedObj.Reg);
				
				this.DT_ALT = spedObj.DtAlt;
				
				this.COD_CCUS = Convert.ToString(spedObj.CodCcus);
				this.CCUS = Convert.ToString(spedObj.Ccus);

			}

	}
}
