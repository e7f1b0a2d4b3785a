/*
 * Holds one row of [dbo].[SpfRegB510], with one property per column as read and written by
 * SpfRegB510DAL.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegB510
	{
		#region - Propriedades - 
			
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_PROF { get; set; }
		public string IND_ESC { get; set; }
		public string IND_SOC { get; set; }
		public string CPF { get; set; }
		public string NOME { get; set; }
		#endregion - Propriedades - 

		#region - Construtores - 
		
		public SpfRegB510() { }
		/// <summary>
		/// Builds a row from a parsed FiscalBr RegistroB510, taking the parent ID, hash and line
		/// from the caller. ID stays 0 because the table generates it, and Incluir returns the new
		/// value without writing it back into the object.
		/// </summary>
		public SpfRegB510(
			FiscalBr.EFDFiscal.BlocoB.RegistroB510 spedObj,
			long idPai, long hash, long linha) {
			
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);
			IND_PROF = System.Convert.ToString(spedObj.IndProf);
			IND_ESC = System.Convert.ToString(spedObj.IndEsc);
			IND_SOC = System.Convert.ToString(spedObj.IndSoc);
			CPF = System.Convert.ToString(spedObj.Cpf);
			NOME = System.Convert.ToString(spedObj.Nome);
	}
		#endregion - Construtores - 
	}
}
