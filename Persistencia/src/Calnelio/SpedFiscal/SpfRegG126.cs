/*
 * Holds one G126 record, with ID, ID_PAI, LINHA and HASH placing it under a parent and at a line,
 * plus fields copied from a FiscalBr RegistroG126. The parameterless constructor leaves every
 * property at its default, and the other constructor fills them all from the FiscalBr object.
 */
using System;
namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegG126
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public DateTime? DT_INI { get; set; }
		public DateTime? DT_FIN { get; set; }
		public string NUM_PARC { get; set; }
		public decimal? VL_PARC_PASS { get; set; }
		public decimal? VL_TRIB_OC { get; set; }
		public decimal? VL_TOTAL { get; set; }
		public decimal? IND_PER_SAI { get; set; }
		public decimal? VL_PARC_APROP { get; set; }

		public SpfRegG126() { }
		/// <summary>
		/// ID starts at 0, while the parent ID, hash and line number come from the caller rather
		/// than from spedObj.
		/// </summary>
		public SpfRegG126(FiscalBr.EFDFiscal.BlocoG.RegistroG126 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			// Convert returns non-nullable values, so after this constructor the nullable
			// properties are never null; a null source would become DateTime.MinValue or 0.
			DT_INI = Convert.ToDateTime(spedObj.DtIni);
			// DT_FIN is read from spedObj in the same way as DT_INI.
			DT_FIN = Convert.ToDateTime(spedObj.DtFin);
			NUM_PARC = Convert.ToString(spedObj.NumParc);
			VL_PARC_PASS = Convert.ToDecimal(spedObj.VlParcPass);
			VL_TRIB_OC = Convert.ToDecimal(spedObj.VlTribOc);
			VL_TOTAL = Convert.ToDecimal(spedObj.VlTotal);
			IND_PER_SAI = Convert.ToDecimal(spedObj.IndPerSai);
			VL_PARC_APROP = Convert.ToDecimal(spedObj.VlParcAprop);
		}
	}
}
