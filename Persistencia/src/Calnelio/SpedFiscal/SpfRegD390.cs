/*
 * Holds one D390 record as a plain object whose properties match the table columns, with nullable
 * decimals for the monetary and rate values. A second constructor fills it from a FiscalBr
 * RegistroD390 plus the parent ID, hash and line number given by the caller.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD390
	{
		public long ID
		{
			get;
			set;
		}

		public long ID_PAI
		{
			get;
			set;
		}

		public long LINHA
		{
			get;
			set;
		}

		public long HASH
		{
			get;
			set;
		}

		public String REG
		{
			get;
			set;
		}

		public String CST_ICMS
		{
			get;
			set;
		}

		public String CFOP
		{
			get;
			set;
		}

		public Decimal? ALIQ_ICMS
		{
			get;
			set;
		}

		public Decimal? VL_OPR
		{
			get;
			set;
		}

		public Decimal? VL_BC_ISSQN
		{
			get;
			set;
		}

		public Decimal? ALIQ_ISSQN
		{
			get;
			set;
		}

		public Decimal? VL_ISSQN
		{
			get;
			set;
		}

		public Decimal? VL_BC_ICMS
		{
			get;
			set;
		}

		public Decimal? VL_ICMS
		{
			get;
			set;
		}

		public String COD_OBS
		{
			get;
			set;
		}

		public SpfRegD390()
		{

		}

		/// <summary>
		/// ID starts at 0 because no database row exists yet. Text fields go through
		/// Convert.ToString and numeric fields through Convert.ToDecimal, so the values on spedObj
		/// are copied as converted, not referenced.
		/// </summary>
		public SpfRegD390(FiscalBr.EFDFiscal.BlocoD.RegistroD390 spedObj, long idPai, long hash, long linha)
		{
			this.ID		= 0;
			this.ID_PAI 	= idPai;
			this.LINHA 	= linha;
			this.HASH 	= hash;
			this.REG 	= Convert.ToString(spedObj.Reg);
			this.CST_ICMS 	= Convert.ToString(spedObj.CstIcms);
			this.CFOP 	= Convert.ToString(spedObj.Cfop);
			this.ALIQ_ICMS 	= Convert.ToDecimal(spedObj.AliqIcms);
			this.VL_OPR 	= Convert.ToDecimal(spedObj.VlOpr);
			this.VL_BC_ISSQN 	= Convert.ToDecimal(spedObj.VlBcIssqn);
			this.ALIQ_ISSQN 	= Convert.ToDecimal(spedObj.AliqIssqn);
			this.VL_ISSQN 	= Convert.ToDecimal(spedObj.VlIssqn);
			this.VL_BC_ICMS 	= Convert.ToDecimal(spedObj.VlBcIcms);
			this.VL_ICMS 	= Convert.ToDecimal(spedObj.VlIcms);
			this.COD_OBS 	= Convert.ToString(spedObj.CodObs);
		}

	}
}
