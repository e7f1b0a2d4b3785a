/*
 * Holds one C990 record as a table row with parent ID, line number and hash, built empty for
 * reading or from a RegistroC990.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC990
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string QTD_LIN_C { get; set; }
		public SpfRegC990() { }
		/// <summary>
		/// ID starts at 0 because the DAL's insert leaves ID for the database to assign.
		/// </summary>
		public SpfRegC990(FiscalBr.EFDFiscal.BlocoC.RegistroC990 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.QTD_LIN_C = Convert.ToString(spedObj.QtdLinC);
		}
    }
}
