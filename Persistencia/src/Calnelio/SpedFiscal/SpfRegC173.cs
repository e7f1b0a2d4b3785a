/*
 * Holds the column values of one C173 record, built from a parsed RegistroC173 plus the ID_PAI,
 * HASH and LINHA values the caller supplies. ID is left at 0.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoC;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC173
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string LOTE_MED { get; set; }
		public decimal? QTD_ITEM { get; set; }
		public DateTime? DT_FAB { get; set; }
		public DateTime? DT_VAL { get; set; }
		public string IND_MED { get; set; }
		public string TP_PROD { get; set; }
		public decimal? VL_TAB_MAX { get; set; }

		public SpfRegC173()
		{
		}

		/// <summary>
		/// QTD_ITEM and VL_TAB_MAX always receive a decimal through Convert.ToDecimal, while DT_FAB
		/// and DT_VAL are assigned directly without conversion.
		/// </summary>
		public SpfRegC173(RegistroC173 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			LOTE_MED = Convert.ToString(spedObj.LoteMed);
			QTD_ITEM = Convert.ToDecimal(spedObj.QtdItem);
			DT_FAB = spedObj.DtFab;
			DT_VAL = spedObj.DtVal;
			IND_MED = Convert.ToString(spedObj.IndMed);
			TP_PROD = Convert.ToString(spedObj.TpProd);
			VL_TAB_MAX = Convert.ToDecimal(spedObj.VlTabMax);
		}
	}
}
