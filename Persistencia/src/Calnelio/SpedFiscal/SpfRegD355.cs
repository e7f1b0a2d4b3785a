/*
 * Holds one D355 record as a flat object with nullable fields, built either empty or from a parsed
 * FiscalBr RegistroD355 plus its parent id, hash and line number.
 */
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD355
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string? REG { get; set; }
		public DateTime? DT_DOC { get; set; }
		public string? CRO { get; set; }
		public string? CRZ { get; set; }
		public string? NUM_COO_FIN { get; set; }
		public decimal? GT_FIN { get; set; }
		public decimal? VL_BRT { get; set; }

		public SpfRegD355()
		{

		}
		/// <summary>
		/// ID is set to 0. The other values come from the arguments and from spedObj, each passed
		/// through Convert into the property's type.
		/// </summary>
		public SpfRegD355(RegistroD355 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
			CRO = Convert.ToString(spedObj.Cro); 
			CRZ = Convert.ToString(spedObj.Crz); 
			NUM_COO_FIN = Convert.ToString(spedObj.NumCooFin); 
			GT_FIN = Convert.ToDecimal(spedObj.GtFin); 
			VL_BRT = Convert.ToDecimal(spedObj.VlBrt); 
		}
	}
}
