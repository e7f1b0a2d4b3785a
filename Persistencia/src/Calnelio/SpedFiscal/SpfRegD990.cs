/*
 * Holds one D990 record as the SpfRegD990DAL table columns expect, filled either empty or from a
 * FiscalBr RegistroD990 plus the caller's parent ID, hash and line.
 */
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD990
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }

		public long LINHA { get; set; }

		public long HASH { get; set; } 

		public string REG { get; set; }
		public string QTD_LIN_D { get; set; }

		public SpfRegD990(){}

		public SpfRegD990(RegistroD990 spedObj, long idPai, long hash, long linha)
		{

			// ID starts at 0 because SpfRegD990DAL.Incluir never sends it and returns the
			// generated one instead.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			QTD_LIN_D = Convert.ToString(spedObj.QtdLinD);
		}
	}
}
