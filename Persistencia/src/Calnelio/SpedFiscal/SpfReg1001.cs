/*
 * Holds one 1001 record from a FiscalBr Bloco 1 object as a flat row, keeping the parent ID, hash
 * and line number, with the record code and movement flag stored as text.
 */
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1001
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_MOV { get; set; }

		public SpfReg1001() { }
		public SpfReg1001(Registro1001 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);
			IND_MOV = System.Convert.ToString(spedObj.IndMov);  // Válido = [ 0, 1 ]
		}
	}
}
