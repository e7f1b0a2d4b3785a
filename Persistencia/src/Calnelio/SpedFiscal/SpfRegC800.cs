/*
 * Holds the fields of one record as properties, with most values nullable, plus the ID, ID_PAI,
 * LINHA and HASH fields that SpfRegC791 also carries. The parameterless constructor leaves
 * everything at default values to be filled through setters. The other constructor copies a
 * FiscalBr RegistroC800 and takes the parent ID, hash and line number from the caller.
 */
using System;
using System.ComponentModel.DataAnnotations;

using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC800
	{ 

		public long ID { get; set; }

		public long ID_PAI { get; set; }

		public long LINHA { get; set; }

		public long HASH { get; set; }

		public string REG { get; set; }

		/// <summary>
		/// Código do modelo do documento fiscal, conforme a Tabela 4.1.1.
		/// </summary>
		public string COD_MOD { get; set; }

		/// <summary>
		/// Códiogo da Situação do documento fiscal, conforme a Tabela 4.1.2.
		/// </summary>
		public string COD_SIT { get; set; }

		public string NUM_CFE { get; set; }

		public DateTime? DT_DOC { get; set; }

		public decimal? VL_CFE { get; set; }

		public decimal? VL_PIS { get; set; }

		public decimal? VL_COFINS { get; set; }

		public string CNPJ_CPF { get; set; }

		public string NR_SAT { get; set; }

		public string CHV_CFE { get; set; }

		public decimal? VL_DESC { get; set; }

		public decimal? VL_MERC { get; set; }

		public decimal? VL_OUT_DA { get; set; }

		public decimal? VL_ICMS { get; set; }

		public decimal? VL_PIS_ST { get; set; }

		public decimal? VL_COFINS_ST { get; set; }




		/// <summary>
		/// Longs start at 0 and every other property starts at null.
		/// </summary>
		public SpfRegC800()
		{

		}

		/// <summary>
		/// Método construtor do objeto com parâmetros para inicializar todos os campos do objeto.
		/// </summary>
		public SpfRegC800(FiscalBr.EFDFiscal.BlocoC.RegistroC800 spedObj, long idPai, long hash, long linha)
		{
			// ID is 0 here; only idPai, hash, linha and spedObj supply values.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MOD = Convert.ToString(spedObj.CodMod);
			COD_SIT = Convert.ToString(spedObj.CodSit);
			NUM_CFE = Convert.ToString(spedObj.NumCfe);
			// DtDoc is assigned as it is, unlike the other fields, which go through Convert.
			DT_DOC = spedObj.DtDoc;
			// If spedObj supplies null, Convert.ToDecimal returns 0, so the amount is stored as 0
			// rather than null.
			VL_CFE = Convert.ToDecimal(spedObj.VlCfe);
			VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
			CNPJ_CPF = Convert.ToString(spedObj.CnpjCpf);
			NR_SAT = Convert.ToString(spedObj.NrSat);
			CHV_CFE = Convert.ToString(spedObj.ChvCfe);
			VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
			VL_MERC = Convert.ToDecimal(spedObj.VlMerc);
			VL_OUT_DA = Convert.ToDecimal(spedObj.VlOutDa);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			VL_PIS_ST = Convert.ToDecimal(spedObj.VlPisSt);
			VL_COFINS_ST = Convert.ToDecimal(spedObj.VlCofinsSt);
		}
	}
}
