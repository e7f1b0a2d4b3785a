/*
 * Holds one C610 register from a SPED fiscal file as a flat object whose properties mirror table
 * columns. It also keeps the parent record id, line number and hash the caller passes in. ID stays
 * 0 until storage assigns one.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC610
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public string? COD_CLASS { get; set; }
		public string? COD_ITEM { get; set; }
		public decimal? QTD { get; set; }
		public string? UNID { get; set; }
		public decimal? VL_ITEM { get; set; }
		public decimal? VL_DESC { get; set; }
		public string? CST_ICMS { get; set; }
		public string? CFOP { get; set; }
		public decimal? ALIQ_ICMS { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? VL_ICMS { get; set; }
		public decimal? VL_BC_ICMS_ST { get; set; }
		public decimal? VL_ICMS_ST { get; set; }
		public decimal? VL_PIS { get; set; }
		public decimal? VL_COFINS { get; set; }
		public string? COD_CTA { get; set; }

		public SpfRegC610() { }
		/// <summary>
		/// Numeric fields go through Convert.ToDecimal, which turns a null source value into 0, so
		/// the decimal? properties are never null after this constructor runs. Text fields go
		/// through Convert.ToString.
		/// </summary>
		public SpfRegC610(RegistroC610 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_CLASS = Convert.ToString(spedObj.CodClass);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			QTD = Convert.ToDecimal(spedObj.Qtd);
			UNID = Convert.ToString(spedObj.Unid);
			VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
			VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
			CST_ICMS = Convert.ToString(spedObj.CstIcms);
			CFOP = Convert.ToString(spedObj.Cfop);
			ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
			VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
			VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
			COD_CTA = Convert.ToString(spedObj.CodCta);
		}

	}
}
