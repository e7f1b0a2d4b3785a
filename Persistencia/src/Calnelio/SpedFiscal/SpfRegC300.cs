/*
 * Holds one C300 record in the shape of its database row, with the column names as properties. The
 * parameterless constructor leaves every value at its default. The other constructor copies a
 * FiscalBr RegistroC300 and adds the parent ID, hash and line number that the caller supplies.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC300
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOD { get; set; }
		public string SER { get; set; }
		public string SUB { get; set; }
		public string NUM_DOC_INI { get; set; }
		public string NUM_DOC_FIN { get; set; }
		public DateTime? DT_DOC { get; set; }
		public decimal? VL_DOC { get; set; }
		public decimal? VL_PIS { get; set; }
		public decimal? VL_COFINS { get; set; }
		public string COD_CTA { get; set; }

		public SpfRegC300()
		{

		}

		/// <summary>
		/// Interpreta o tipo de objeto Sped para a Classe SpfRegC300[SpfRegC300] que é o 
		/// model do banco de dados da mesma.
		/// </summary>
		/// <param name="spedObj"></param>
		public SpfRegC300(RegistroC300 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 here; only the caller's idPai, linha and hash fill the bookkeeping
			// columns.
			ID = (long)0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MOD = Convert.ToString(spedObj.CodMod);
			SER = Convert.ToString(spedObj.Ser);
			SUB = Convert.ToString(spedObj.Sub);
			NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
			NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
			DT_DOC = spedObj.DtDoc;
			// Convert.ToDecimal turns a null source into 0, so these amounts are never null after
			// this constructor, unlike DT_DOC.
			VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
			VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
			COD_CTA = Convert.ToString(spedObj.CodCta);
		}
	}
}
