/*
 * Copies one parsed EFD Fiscal register 0015 into a flat row, adding the caller's parent id, hash
 * and line number; the parameterless constructor leaves every field at its default.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0015
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string UF_ST { get; set; }
		public string IE_ST { get; set; }

		public SpfReg0015()
		{

		}

		public SpfReg0015(Registro0015 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			// Reg is read through the RegistroBaseSped base type.
			REG = Convert.ToString(((RegistroBaseSped)spedObj).Reg);
			UF_ST = Convert.ToString(spedObj.UfSt);
			IE_ST = Convert.ToString(spedObj.IeSt);
		}
	}
}
