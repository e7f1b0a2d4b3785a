/*
 * Maps one D420 record from the FiscalBr SPED object into a flat row shape for the SpfRegD420
 * table, adding the parent ID, line number and hash given by the caller.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD420
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MUN_ORIG { get; set; }
		public decimal? VL_SERV { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? VL_ICMS { get; set; }
		public SpfRegD420()
		{}
		/// <summary>
		/// Convert.ToDecimal always returns a plain decimal, so the three amounts are never null on
		/// an object built here.
		/// </summary>
		public SpfRegD420(RegistroD420 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
			VL_SERV = Convert.ToDecimal(spedObj.VlServ);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
		}
	}
}
