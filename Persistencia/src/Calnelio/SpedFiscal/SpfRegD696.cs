/*
 * Holds one D696 record for persistence: ID, ID_PAI, LINHA and HASH place it in storage, and the
 * other properties carry the record's fields, with amounts as nullable decimals. The parameterless
 * constructor leaves every property at its default, while the other copies a RegistroD696 into the
 * properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD696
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

		public SpfRegD696() { }

		public SpfRegD696(RegistroD696 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			// Local
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			// Externo
			REG = Convert.ToString(spedObj.Reg);
			CST_ICMS = Convert.ToString(spedObj.CstIcms);
			CFOP = Convert.ToString(spedObj.Cfop);
			ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			// Both ICMS ST amounts are set to 0 here, not read from spedObj.
			VL_BC_ICMS_ST = default(decimal);
			VL_ICMS_ST = default(decimal);
			VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
			COD_OBS = Convert.ToString(spedObj.CodObs);
		}
	}
}
