/*
 * Holds one C310 line for storage, with a constructor that copies fields from a RegistroC310 plus
 * the parent ID, hash and line number supplied by the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC310
	{
	#region PROPERTIES
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_DOC_CANC { get; set; }
		#endregion
	
	#region Construtores
		public SpfRegC310(){}

	public SpfRegC310(RegistroC310 spedObj, long idPai, long hash, long linha)
	{
	ID = 0; // Sem ID 
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			NUM_DOC_CANC = Convert.ToString(spedObj.NumDocCanc);
	}
	#endregion
	}
}
