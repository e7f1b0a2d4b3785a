/*
 * Holds one row of the SpfRegC880 table as mutable properties. It can be built from a FiscalBr
 * RegistroC880 record together with the parent ID, hash and line number supplied by the caller.
 * The parameterless constructor leaves every property at its default.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC880
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOT_REST_COMPL { get; set; }
		public decimal? QUANT_CONV { get; set; }
		public string UNID { get; set; }
		public decimal? VL_UNIT_CONV { get; set; }
		public decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV { get; set; }
		public decimal? VL_UNIT_ICMS_OP_CONV { get; set; }
		public decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV { get; set; }
		public decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV { get; set; }
		public decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV { get; set; }
		public decimal? VL_UNIT_ICMS_ST_CONV_REST { get; set; }
		public decimal? VL_UNIT_FCP_ST_CONV_REST { get; set; }
		public decimal? VL_UNIT_ICMS_ST_CONV_COMPL { get; set; }
		public decimal? VL_UNIT_FCP_ST_CONV_COMPL { get; set; }

		public SpfRegC880() { }
		/// <summary>
		/// ID is set to 0, and idPai, hash and linha are copied unchanged. Convert.ToDecimal always
		/// returns a value, so this constructor leaves none of the nullable decimal properties
		/// null.
		/// </summary>
		public SpfRegC880(RegistroC880 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
			QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
			UNID = Convert.ToString(spedObj.Unid);
			VL_UNIT_CONV = Convert.ToDecimal(spedObj.VlUnitConv);
			VL_UNIT_ICMS_NA_OPERACAO_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConv);
			VL_UNIT_ICMS_OP_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
			// This value is set to zero rather than taken from spedObj.
			VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(0);
			VL_UNIT_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConv);
			VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConv);
			VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
			VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
			VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
			VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
		}
	}
}
