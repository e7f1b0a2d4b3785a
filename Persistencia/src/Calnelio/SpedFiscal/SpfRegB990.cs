/*
 * Holds one [dbo].[SpfRegB990] row: an empty constructor for loading, and one that copies a
 * FiscalBr RegistroB990, with the parent ID, hash and line passed by the caller and ID left at 0.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao; 

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegB990
	{
		#region - Propriedades - 
			
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string QTD_LIN_B { get; set; }
		#endregion - Propriedades - 

		#region - Construtores - 
		
		public SpfRegB990() { }
		public SpfRegB990(
			FiscalBr.EFDFiscal.BlocoB.RegistroB990 spedObj,
			long idPai, long hash, long linha) {
			
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);
			// The block's line count is kept as text, converted with Convert.ToString.
			QTD_LIN_B = System.Convert.ToString(spedObj.QtdLinB);			
	}
		#endregion - Construtores - 
	}
}
