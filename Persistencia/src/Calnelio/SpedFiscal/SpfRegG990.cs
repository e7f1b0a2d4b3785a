/*
 * Holds one G990 record plus the database fields ID, ID_PAI, LINHA and HASH. The second
 * constructor copies Reg and QtdLinG from a RegistroG990 as strings and sets ID to 0.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegG990
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }

		public string REG { get; set; }
		public string QTD_LIN_G { get; set; }

		public SpfRegG990() { }
		public SpfRegG990(FiscalBr.EFDFiscal.BlocoG.RegistroG990 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;

			this.REG = Convert.ToString(spedObj.Reg);
			this.QTD_LIN_G = Convert.ToString(spedObj.QtdLinG);
		}
	}
}
