using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	///<Summary>
	///SPED C100
	///</Summary>
	public class SpfRegC100
	{
		/// <summary>
		/// Campo chave da tabela, será gerado automático no banco.
		/// </summary>
		public long ID { get; set; }

		/// <summary>
		/// ID do bloco ou registro pai ao qual este registro se liga na hierarquia do arquivo SPED.
		/// </summary>
		public long ID_PAI { get; set; }

		/// <summary>
		/// Campo para guardar o número da linha do arquivo que originou o registro dentro da hierarquia do arquivo SPED.
		/// </summary>
		public long LINHA { get; set; }

		/// <summary>
		/// Campo para guardar o número hash do registro (conteúdo do registro transformado em número através de função criptográfica) para permitir identificação
		/// das alterações feitas pelo contribuinte em linhas de registros individuais.
		/// </summary>
		public long HASH { get; set; }

		/// <summary>
		/// REG
		/// </summary>
		public string REG { get; set; }

		/// <summary>
		/// IND_OPER
		/// </summary>
		public string IND_OPER { get; set; }

		/// <summary>
		/// IND_EMIT
		/// </summary>
		public string IND_EMIT { get; set; }

		/// <summary>
		/// COD_PART
		/// </summary>
		public string COD_PART { get; set; }

		/// <summary>
		/// COD_MOD
		/// </summary>
		public string COD_MOD { get; set; }

		/// <summary>
		/// COD_SIT
		/// </summary>
		public string COD_SIT { get; set; }

		/// <summary>
		/// SER
		/// </summary>
		public string SER { get; set; }

		/// <summary>
		/// NUM_DOC
		/// </summary>
		public string NUM_DOC { get; set; }

		/// <summary>
		/// CHV_NFE
		/// </summary>
		public string CHV_NFE { get; set; }

		/// <summary>
		/// DT_DOC
		/// </summary>
		public DateTime? DT_DOC { get; set; }

		/// <summary>
		/// DT_E_S
		/// </summary>
		public DateTime? DT_E_S { get; set; }

		/// <summary>
		/// VL_DOC
		/// </summary>
		public decimal? VL_DOC { get; set; }

		/// <summary>
		/// IND_PGTO
		/// </summary>
		public string IND_PGTO { get; set; }

		/// <summary>
		/// VL_DESC
		/// </summary>
		public decimal? VL_DESC { get; set; }

		/// <summary>
		/// VL_ABAT_NT
		/// </summary>
		public decimal? VL_ABAT_NT { get; set; }

		/// <summary>
		/// VL_MERC
		/// </summary>
		public decimal? VL_MERC { get; set; }

		/// <summary>
		/// IND_FRT
		/// </summary>
		public string IND_FRT { get; set; }

		/// <summary>
		/// VL_FRT
		/// </summary>
		public decimal? VL_FRT { get; set; }

		/// <summary>
		/// VL_SEG
		/// </summary>
		public decimal? VL_SEG { get; set; }

		/// <summary>
		/// VL_OUT_DA
		/// </summary>
		public decimal? VL_OUT_DA { get; set; }

		/// <summary>
		/// VL_BC_ICMS
		/// </summary>
		public decimal? VL_BC_ICMS { get; set; }

		/// <summary>
		/// VL_ICMS
		/// </summary>
		public decimal? VL_ICMS { get; set; }

		/// <summary>
		/// VL_BC_ICMS_ST
		/// </summary>
		public decimal? VL_BC_ICMS_ST { get; set; }

		/// <summary>
		/// VL_ICMS_ST
		/// </summary>
		public decimal? VL_ICMS_ST { get; set; }

		/// <summary>
		/// VL_IPI
		/// </summary>
		public decimal? VL_IPI { get; set; }

		/// <summary>
		/// VL_PIS
		/// </summary>
		public decimal? VL_PIS { get; set; }

		/// <summary>
		/// VL_COFINS
		/// </summary>
		public decimal? VL_COFINS { get; set; }

		/// <summary>
		/// VL_PIS_ST
		/// </summary>
		public decimal? VL_PIS_ST { get; set; }

		/// <summary>
		/// VL_COFINS_ST
		/// </summary>
		public decimal? VL_COFINS_ST { get; set; }

		/// <summary>
		/// O construtor default.
		/// </summary>
		public SpfRegC100()
		{}

		/// <summary>
		/// Construtor de incialização especial para copiar os dados do objeto da API. Usando isso o Banco não pega na API.
		/// </summary>
		/// <param name="spedObj"></param>
		/// <param name="idPai"></param>
		/// <param name="hash"></param>
		/// <param name="linha"></param>
		public SpfRegC100(FiscalBr.EFDFiscal.BlocoC.RegistroC100 spedObj, long idPai, long hash, long linha)
		{
			// ID is left at 0 here; the database assigns it when Incluir runs.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString maps null to an empty string, so absent text fields are stored as
			// "" and not NULL.
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_OPER = Convert.ToString(spedObj.IndOper);
			this.IND_EMIT = Convert.ToString(spedObj.IndEmit);
			this.COD_PART = Convert.ToString(spedObj.CodPart);
			this.COD_MOD = Convert.ToString(spedObj.CodMod);
			this.COD_SIT = Convert.ToString(spedObj.CodSit);
			this.SER = Convert.ToString(spedObj.Ser);
			this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
			this.CHV_NFE = Convert.ToString(spedObj.ChvNfe);
			// The dates are copied as they are, so a null date in the source object stays null in
			// this record.
			this.DT_DOC = spedObj.DtDoc;
			this.DT_E_S = spedObj.DtEs;
			// Convert.ToDecimal on a null source value gives 0, so each nullable amount below ends
			// up holding 0 rather than null when the field is absent. For example, a missing
			// VlDesc becomes VL_DESC = 0.
			this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
			this.IND_PGTO = Convert.ToString(spedObj.IndPgto);
			this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
			this.VL_ABAT_NT = Convert.ToDecimal(spedObj.VlAbatNt);
			this.VL_MERC = Convert.ToDecimal(spedObj.VlMerc);
			this.IND_FRT = Convert.ToString(spedObj.IndFrt);
			this.VL_FRT = Convert.ToDecimal(spedObj.VlFrt);
			this.VL_SEG = Convert.ToDecimal(spedObj.VlSeg);
			this.VL_OUT_DA = Convert.ToDecimal(spedObj.VlOutDa);
			this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			this.VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
			this.VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
			this.VL_IPI = Convert.ToDecimal(spedObj.VlIpi);
			this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
			this.VL_PIS_ST = Convert.ToDecimal(spedObj.VlPisSt);
			this.VL_COFINS_ST = Convert.ToDecimal(spedObj.VlCofinsSt);
		}
	}	
}
