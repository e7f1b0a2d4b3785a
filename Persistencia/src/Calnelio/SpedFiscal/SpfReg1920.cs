/*
 * Holds one record-1920 row: the ID, parent link, line and hash seen on the other SpfReg types,
 * the REG text and twelve nullable decimal amounts. The second constructor fills these from a
 * parsed Registro1920 together with the caller's parent ID, hash and line number. It leaves ID at
 * 0 until the database assigns one.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Guid("3d6f65cd-5134-424f-975f-db07033f8fc2")]
	public class SpfReg1920
	{
		public long ID { get; set; }

		public long ID_PAI { get; set; }

		public long LINHA { get; set; }

		public long HASH { get; set; }

		public string REG { get; set; }

		public decimal? VL_TOT_TRANSF_DEBITOS_OA { get; set; }

		public decimal? VL_TOT_AJ_DEBITOS_OA { get; set; }

		public decimal? VL_ESTORNOS_CRED_OA { get; set; }

		public decimal? VL_TOT_TRANSF_CREDITOS_OA { get; set; }

		public decimal? VL_TOT_AJ_CREDITOS_OA { get; set; }

		public decimal? VL_ESTORNOS_DEB_OA { get; set; }

		public decimal? VL_SLD_CREDOR_ANT_OA { get; set; }

		public decimal? VL_SLD_APURADO_OA { get; set; }

		public decimal? VL_TOT_DED { get; set; }

		public decimal? VL_ICMS_RECOLHER_OA { get; set; }

		public decimal? VL_SLD_CREDOR_TRANSP_OA { get; set; }

		public decimal? DEB_ESP_OA { get; set; }


		/// <summary>
		/// Leaves ID at 0, REG null and every amount null, for callers that set properties one by
		/// one.
		/// </summary>
		public SpfReg1920() { }

		/// <summary>
		/// Each amount goes through Convert.ToDecimal, which returns a plain decimal. So after this
		/// constructor none of the twelve amounts is null, even though the properties allow it.
		/// </summary>
		public SpfReg1920(Registro1920 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			VL_TOT_TRANSF_DEBITOS_OA = Convert.ToDecimal(spedObj.VlTotTransfDebitosOa);
			VL_TOT_AJ_DEBITOS_OA = Convert.ToDecimal(spedObj.VlTotAjDebitosOa);
			VL_ESTORNOS_CRED_OA = Convert.ToDecimal(spedObj.VlEstornosCredOa);
			VL_TOT_TRANSF_CREDITOS_OA = Convert.ToDecimal(spedObj.VlTotTransfCreditosOa);
			VL_TOT_AJ_CREDITOS_OA = Convert.ToDecimal(spedObj.VlTotAjCreditosOa);
			VL_ESTORNOS_DEB_OA = Convert.ToDecimal(spedObj.VlEstornosDebOa);
			VL_SLD_CREDOR_ANT_OA = Convert.ToDecimal(spedObj.VlSldCredorAntOa);
			VL_SLD_APURADO_OA = Convert.ToDecimal(spedObj.VlSldApuradoOa);
			VL_TOT_DED = Convert.ToDecimal(spedObj.VlTotDed);
			VL_ICMS_RECOLHER_OA = Convert.ToDecimal(spedObj.VlIcmsRecolherOa);
			VL_SLD_CREDOR_TRANSP_OA = Convert.ToDecimal(spedObj.VlSldCredorTranspOa);
			DEB_ESP_OA = Convert.ToDecimal(spedObj.DebEspOa);
		}
	}
}
