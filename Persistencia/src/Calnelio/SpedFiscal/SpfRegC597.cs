/*
 * Holds one row of the SpfRegC597 table. Its constructor copies a RegistroC597 into it with the
 * parent ID, hash and line number, leaving ID at 0 for the database to assign.
 */
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC597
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

		public SpfRegC597() { }

		public SpfRegC597(RegistroC597 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_AJ = Convert.ToString(spedObj.CodAj);
			DESCR_COMPL_AJ = Convert.ToString(spedObj.DescrComplAj);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			// Convert.ToDecimal returns a plain decimal, so these four nullable properties always
			// hold a value after this constructor runs.
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			VL_OUTROS = Convert.ToDecimal(spedObj.VlOutros);
		}
	}
}
