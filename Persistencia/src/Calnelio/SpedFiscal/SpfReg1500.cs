/*
 * Holds one SPED fiscal record 1500 as a flat object whose properties mirror table columns, plus
 * the ID, ID_PAI, LINHA and HASH fields. The second constructor copies a parsed Registro1500 field
 * by field and sets ID to 0, while the parameterless one leaves every property at its default.
 */
using System;

using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1500
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_OPER { get; set; }
		public string IND_EMIT { get; set; }
		public string COD_PART { get; set; }
		public string COD_MOD { get; set; }
		public string COD_SIT { get; set; }
		public string SER { get; set; }
		public string SUB { get; set; }
		public string COD_CONS { get; set; }
		public string NUM_DOC { get; set; }
		public DateTime? DT_DOC { get; set; }
		public DateTime? DT_E_S { get; set; }
		public decimal? VL_DOC { get; set; }
		public decimal? VL_DESC { get; set; }
		public decimal? VL_FORN { get; set; }
		public decimal? VL_SERV_NT { get; set; }
		public decimal? VL_TERC { get; set; }
		public decimal? VL_DA { get; set; }
		public decimal? VL_BC_ICMS { get; set; }
		public decimal? VL_ICMS { get; set; }
		public decimal? VL_BC_ICMS_ST { get; set; }
		public decimal? VL_ICMS_ST { get; set; }
		public string COD_INF { get; set; }
		public decimal? VL_PIS { get; set; }
		public decimal? VL_COFIS { get; set; }
		public string TP_LIGACAO { get; set; }
		public string COD_GRUPO_TENSAO { get; set; }

		public SpfReg1500() { }

		/// <summary>
		/// ID_PAI, HASH and LINHA are taken from the caller, not from the parsed record.
		/// </summary>
		public SpfReg1500(Registro1500 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;  //Forçar inclusão no banco
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Text fields go through Convert.ToString, so whatever type the record uses for a
			// field, the property ends up as a string.
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_OPER = Convert.ToString(spedObj.IndOper);
			this.IND_EMIT = Convert.ToString(spedObj.IndEmit);
			this.COD_PART = Convert.ToString(spedObj.CodPart);
			this.COD_MOD = Convert.ToString(spedObj.CodMod);
			this.COD_SIT = Convert.ToString(spedObj.CodSit);
			this.SER = Convert.ToString(spedObj.Ser);
			this.SUB = Convert.ToString(spedObj.Sub);
			this.COD_CONS = Convert.ToString(spedObj.CodCons);
			this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
			// Dates are assigned without conversion, unlike the text fields and amounts.
			this.DT_DOC = spedObj.DtDoc;
			this.DT_E_S = spedObj.DtEs;
			// Convert.ToDecimal returns a plain decimal, so every nullable amount from VL_DOC
			// through VL_COFIS always has a value on objects built by this constructor.
			this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
			this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
			this.VL_FORN = Convert.ToDecimal(spedObj.VlForn);
			this.VL_SERV_NT = Convert.ToDecimal(spedObj.VlServNt);
			this.VL_TERC = Convert.ToDecimal(spedObj.VlTerc);
			this.VL_DA = Convert.ToDecimal(spedObj.VlDa);
			this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			this.VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
			this.VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
			this.COD_INF = Convert.ToString(spedObj.CodInf);
			this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			// VL_COFIS is read from the parsed record's COFINS amount.
			this.VL_COFIS = Convert.ToDecimal(spedObj.VlCofins);
			this.TP_LIGACAO = Convert.ToString(spedObj.TpLigacao);
			this.COD_GRUPO_TENSAO = Convert.ToString(spedObj.CodGrupoTensao);
		}
    }
}
