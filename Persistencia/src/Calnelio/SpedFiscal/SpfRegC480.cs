using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe SpfRegC480. 
	/// Representa um registro da tabela [dbo].[SpfRegC480]
	/// </summary>
	public class SpfRegC480
	{
		/// <summary>
		/// Identity - SpfRegC480ID --- 
		/// </summary>
		public long ID { get; set; }
		/// <summary>
		/// FK SpfRegC460 - ID da linha no registro pai --- 
		/// </summary>
		public long ID_PAI { get; set; }
		/// <summary>
		/// LINHA - Linha do arquivo --- 
		/// </summary>
		public long LINHA { get; set; }
		/// <summary>
		/// HASH - Hash da linha no arquivo SPED Fiscal Entrada --- 
		/// </summary>
		public long HASH { get; set; }
		/// <summary>
		/// REG - 'C480' --- 
		/// </summary>
		public string REG { get; set; }
		/// <summary>
		/// COD_MOT_REST_COMPL - Código do motivo da restituição/complementação --- 
		/// </summary>
		public string COD_MOT_REST_COMPL { get; set; }
		/// <summary>
		/// QUANT_CONV --- 
		/// </summary>
		public decimal? QUANT_CONV { get; set; }
		/// <summary>
		/// UNID --- 
		/// </summary>
		public string UNID { get; set; }
		/// <summary>
		/// VL_UNIT_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_ICMS_NA_OPERACAO_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_ICMS_OP_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_ICMS_OP_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_ICMS_ST_ESTOQUE_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV --- 
		/// </summary>
		public decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV { get; set; }
		/// <summary>
		/// VL_UNIT_ICMS_ST_CONV_REST --- 
		/// </summary>
		public decimal? VL_UNIT_ICMS_ST_CONV_REST { get; set; }
		/// <summary>
		/// VL_UNIT_FCP_ST_CONV_REST --- 
		/// </summary>
		public decimal? VL_UNIT_FCP_ST_CONV_REST { get; set; }
		/// <summary>
		/// VL_UNIT_ICMS_ST_CONV_COMPL --- 
		/// </summary>
		public decimal? VL_UNIT_ICMS_ST_CONV_COMPL { get; set; }
		/// <summary>
		/// VL_UNIT_FCP_ST_CONV_COMPL --- 
		/// </summary>
		public decimal? VL_UNIT_FCP_ST_CONV_COMPL { get; set; }
		/// <summary>
		/// CST_ICMS --- 
		/// </summary>
		public string CST_ICMS { get; set; }
		/// <summary>
		/// CFOP --- 
		/// </summary>
		public string CFOP { get; set; }

		public SpfRegC480()
		{
		}

		/// <summary>
		/// Cria um SpfRegC480 a partir do registro C480 lido do arquivo
		/// </summary>
		/// <param name="spedObj">Registro C480 do arquivo SPED Fiscal</param>
		/// <param name="idPai">Id do registro pai</param>
		/// <param name="hash">Hash da linha no arquivo</param>
		/// <param name="linha">Linha do arquivo</param>
		public SpfRegC480(FiscalBr.EFDFiscal.BlocoC.RegistroC480 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until the row is stored; the database assigns the real value on insert.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString gives an empty string, not null, for a null source value, so
			// missing text fields are stored as empty strings.
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
			// Convert.ToDecimal turns a null source into 0, so these nullable properties never
			// hold null when built from a file entry, and an absent value cannot be told apart
			// from a real zero.
			this.QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
			this.UNID = Convert.ToString(spedObj.Unid);
			this.VL_UNIT_CONV = Convert.ToDecimal(spedObj.VlUnitConv);
			this.VL_UNIT_ICMS_NA_OPERACAO_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConv);
			this.VL_UNIT_ICMS_OP_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
			this.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitBcIcmsStEstoqueConv);
			this.VL_UNIT_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConv);
			this.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConv);
			this.VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
			this.VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
			this.VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
			this.VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
			this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
			this.CFOP = Convert.ToString(spedObj.Cfop);
		}
	}

}
