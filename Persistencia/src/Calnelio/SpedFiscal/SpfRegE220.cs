/*
 * Holds one E220 record in the shape of its table row. A second constructor copies the fields of a
 * FiscalBr RegistroE220 and adds the parent ID, hash and line number.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using FiscalBr.EFDFiscal.BlocoE;
	using System;

	public class SpfRegE220
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_AJ_APUR { get; set; }
		public string DESCR_COMPL_AJ { get; set; }
		public decimal? VL_AJ_APUR { get; set; }

		public SpfRegE220()
		{
		}

		/// <summary>
		/// ID is set to 0. The parent ID, line and hash come from the caller, while the other
		/// values are read from spedObj through Convert.
		/// </summary>
		public SpfRegE220(RegistroE220 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_AJ_APUR = Convert.ToString(spedObj.CodAjApur);
			DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
			VL_AJ_APUR = Convert.ToDecimal(spedObj.VlAjApur);
		}
	}
}
