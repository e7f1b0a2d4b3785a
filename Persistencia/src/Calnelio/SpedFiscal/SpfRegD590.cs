/*
 * Carries one D590 record: the parent ID, line number and hash given by the caller, the record's
 * tax codes, and its decimal amounts. The second constructor copies a parsed RegistroD590 object
 * field by field and leaves ID at 0.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD590
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String CST_ICMS { get; set; }
		public String CFOP { get; set; }
		public Decimal? ALIQ_ICMS { get; set; }
		public Decimal? VL_OPR { get; set; }
		public Decimal? VL_BC_ICMS { get; set; }
		public Decimal? VL_ICMS { get; set; }
		public Decimal? VL_BC_ICMS_ST { get; set; }
		public Decimal? VL_ICMS_ST { get; set; }
		public Decimal? VL_RED_BC { get; set; }
		public String COD_OBS { get; set; }

		public SpfRegD590()
		{
		}

		public SpfRegD590(FiscalBr.EFDFiscal.BlocoD.RegistroD590 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
			this.CFOP = Convert.ToString(spedObj.Cfop);
			// Convert.ToDecimal returns 0 for a null source, so none of the decimal fields stays
			// null after this constructor, and a missing amount becomes 0.
			this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			this.VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
			this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			// These two totals are taken from the parsed record.
			this.VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
			this.VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
			this.VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
			this.COD_OBS = Convert.ToString(spedObj.CodObs);
		}
	}
}
