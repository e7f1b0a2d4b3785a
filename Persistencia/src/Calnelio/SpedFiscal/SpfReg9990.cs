/*
 * Holds one SpfReg9990 row: ID, parent ID, line number, hash and two text fields. The second
 * constructor copies a Registro9990 into it and leaves ID at 0 for the database to assign.
 */
using FiscalBr.EFDFiscal.Bloco9;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg9990
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? QTD_LIN_9 { get; set; }
		public SpfReg9990()
        {

        }
		public SpfReg9990(Registro9990 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			QTD_LIN_9 = Convert.ToString(spedObj.QtdLin9);
		}
	}
}
