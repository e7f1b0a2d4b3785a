/*
 * Holds the fields of an E990 record for storage. An instance is built either empty or from a
 * FiscalBr RegistroE990 plus the parent ID, hash and line number supplied by the caller.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE990
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string QTD_LIN_E { get; set; }

		public SpfRegE990()
		{

		}

		public SpfRegE990(RegistroE990 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.QTD_LIN_E = Convert.ToString(spedObj.QtdLinE);
		}
	}
}
