/*
 * Holds one C181 record with the same properties as its table columns, and copies a RegistroC181
 * from FiscalBr.EFDFiscal.BlocoC into that shape. The parameterless constructor leaves every
 * property at its default, ready to be filled field by field. The other constructor takes the
 * library object together with the parent row's ID, a hash and a line number, and converts each
 * library value to the column type.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC181
    {

        public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOT_REST_COMPL { get; set; }
		public decimal? QUANT_CONV { get; set; }
		public string UNID { get; set; }
		public string COD_MOD_SAIDA { get; set; }
		public string SERIE_SAIDA { get; set; }
		public string ECF_FAB_SAIDA { get; set; }
		public string NUM_DOC_SAIDA { get; set; }
		public string CHV_DFE_SAIDA { get; set; }
		public DateTime? DT_DOC_SAIDA { get; set; }
		public string NUM_ITEM_SAIDA { get; set; }
		public decimal? VL_UNIT_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_ICMS_OP_CONV_SAIDA { get; set; }
		public decimal? VL_UNIT_ICMS_ST_CONV_REST { get; set; }
		public decimal? VL_UNIT_FCP_ST_CONV_REST { get; set; }
		public decimal? VL_UNIT_ICMS_ST_CONV_COMPL { get; set; }
		public decimal? VL_UNIT_FCP_ST_CONV_COMPL { get; set; }

		public SpfRegC181() { }

		/// <summary>
		/// Every property goes through a Convert call. Convert.ToDecimal and Convert.ToDateTime
		/// return non-nullable values, so each decimal? and DateTime? property set here always has
		/// a value after construction and is never null.
		/// </summary>
		public SpfRegC181(RegistroC181 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0; //id para inserday
			// ID_PAI, LINHA and HASH take idPai, linha and hash exactly as passed, with no check.
			// To link this row to its parent, idPai must be the ID already stored for the parent
			// row.
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;

			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
			this.QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
			this.UNID = Convert.ToString(spedObj.Unid);
			this.COD_MOD_SAIDA = Convert.ToString(spedObj.CodModSaida);
			this.SERIE_SAIDA = Convert.ToString(spedObj.SerieSaida);
			this.ECF_FAB_SAIDA = Convert.ToString(spedObj.EcfFabSaida);
			this.NUM_DOC_SAIDA = Convert.ToString(spedObj.NumDocSaida);
			this.CHV_DFE_SAIDA = Convert.ToString(spedObj.ChvDfeSaida);
			this.DT_DOC_SAIDA = Convert.ToDateTime(spedObj.DtDocSaida);
			this.NUM_ITEM_SAIDA = Convert.ToString(spedObj.NumItemSaida);
			this.VL_UNIT_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitConvSaida);
			this.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitIcmsOpEstoqueConvSaida);
			this.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConvSaida);
			this.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConvSaida);
			this.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConvSaida);
			this.VL_UNIT_ICMS_OP_CONV_SAIDA = Convert.ToDecimal(spedObj.VlUnitIcmsOpConvSaida);
			this.VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
			this.VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
			this.VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
			this.VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
		}

	}
}
