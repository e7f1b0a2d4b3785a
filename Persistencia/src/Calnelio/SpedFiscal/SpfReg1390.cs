/*
 * Holds one row of SpfReg1390. The second constructor copies Reg and CodProd as text from a
 * Registro1390, takes the parent ID, hash and line number from the caller, and leaves ID at 0.
 */
using System;
using FiscalBr.Common.Sped;
using Persistencia.Calnelio.SpedFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1390
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_PROD { get; set; }
		public SpfReg1390()
		{

		}

		#region Construtor por RegistroBaseSped
		public SpfReg1390(
			FiscalBr.EFDFiscal.Bloco1.Registro1390 spedObj,
			long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai; 
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_PROD = Convert.ToString(spedObj.CodProd);
		}
		#endregion
	}
}
