/*
 * Holds one D197 record as stored data: keys and position (ID, ID_PAI, LINHA, HASH) alongside the
 * text and nullable decimal values copied from a FiscalBr RegistroD197.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD197
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_AJ { get; set; }
		public string DESCR_COMPL_AJ { get; set; }
		public string COD_ITEM { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? ALIQ_ICMS { get; set; }
		public decimal? VL_ICMS { get; set; }
		public decimal? VL_OUTROS { get; set; }

		public SpfRegD197() { }

		/// <summary>
		/// ID starts at 0, and the parent ID, hash and line number are copied unchanged. Because
		/// Convert.ToDecimal returns a plain decimal, the four nullable amounts always hold a value
		/// after this constructor runs.
		/// </summary>
		public SpfRegD197(
			FiscalBr.EFDFiscal.BlocoD.RegistroD197 spedObj,
			long idPai,
			long hash,
			long linha
		)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_AJ = Convert.ToString(spedObj.CodAj);
			this.DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			this.VL_OUTROS = Convert.ToDecimal(spedObj.VlOutros);
		}
	}
}
