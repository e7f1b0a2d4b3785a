/*
 * Holds one SpfReg9999 row with ID, parent ID, line number, hash and two text fields. The second
 * constructor fills it from a Registro9999, converting both values with Convert.ToString and
 * leaving ID at 0.
 */
using FiscalBr.EFDFiscal.Bloco9;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg9999
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? QTD_LIN { get; set; }
		public SpfReg9999()
        {

        }
		public SpfReg9999(Registro9999 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			QTD_LIN = Convert.ToString(spedObj.QtdLin);
		}
	}
}
