using System;
using FiscalBr.EFDFiscal.BlocoE;
#nullable enable

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	///  Classe de objeto para tabela [dbo].[SpfRegE111]
	///  Gerada automaticamente pelo gerador de classes
	/// </summary>
	public class SpfRegE111
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? COD_AJ_APUR { get; set; }
		public string? DESCR_COMPL_AJ { get; set; }
		public decimal? VL_AJ_APUR { get; set; }
		

		public SpfRegE111() { }
		/// <summary>
		/// Construtor para blocos filhos
		/// </summary>
		public SpfRegE111(RegistroE111 spedObj, long idPai, long hash, long linha)
		{ //recebe os parametros específicos do objeto da spedObj
			// Zero marks a record not yet stored; the real ID comes back from the insert.
			this.ID = 0; // valor padrão para INSERT
			this.ID_PAI = (long)idPai; //FK para registro pai
			this.LINHA = (long)linha; // linha do arquivo (contagem reta)
			this.HASH = (long)hash; // hash do objeto Sped na memória
			// Convert.ToString turns a null string into null, so absent text fields stay null.
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_AJ_APUR = Convert.ToString(spedObj.CodAjApur);
			this.DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
			// Convert.ToDecimal turns a null value into 0, so VL_AJ_APUR is never null when built
			// here, even though the property allows it.
			this.VL_AJ_APUR = Convert.ToDecimal(spedObj.VlAjApur);

		}
	}
}
#nullable disable
