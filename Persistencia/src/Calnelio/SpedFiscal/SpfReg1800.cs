/*
 * Holds one record of the SpfReg1800 shape, with ID, ID_PAI, LINHA and HASH as bookkeeping columns
 * and nullable decimals for the amounts. The parameterless constructor leaves everything at its
 * default. The other constructor fills the record from a FiscalBr Registro1800 object.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1800 
	{
		public SpfReg1800() { }

		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }

		public string REG { get; set; }
		public decimal? VL_CARGA { get; set; }
		public decimal? VL_PASS { get; set; }
		public decimal? VL_FAT { get; set; }
		public decimal? IND_RAT { get; set; }
		public decimal? VL_ICMS_ANT { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? VL_ICMS_APUR { get; set; }
		public decimal? VL_BC_ICMS_APUR { get; set; }
		public decimal? VL_DIF { get; set; }

		/// <summary>
		/// ID starts at 0, while the parent ID, hash and line number come from the caller rather
		/// than from spedObj. Each amount passes through Convert.ToDecimal before being stored.
		/// </summary>
		public SpfReg1800(FiscalBr.EFDFiscal.Bloco1.Registro1800 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			VL_CARGA = Convert.ToDecimal(spedObj.VlCarga);
			VL_PASS = Convert.ToDecimal(spedObj.VlPass);
			VL_FAT = Convert.ToDecimal(spedObj.VlFat);
			IND_RAT = Convert.ToDecimal(spedObj.IndRat);
			VL_ICMS_ANT = Convert.ToDecimal(spedObj.VlIcmsAnt);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS_APUR = Convert.ToDecimal(spedObj.VlIcmsApur);
			VL_BC_ICMS_APUR = Convert.ToDecimal(spedObj.VlBcIcmsApur);
			VL_DIF = Convert.ToDecimal(spedObj.VlDif);
		}

	}
}
