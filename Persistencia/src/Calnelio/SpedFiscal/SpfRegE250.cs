/*
 * Holds one E250 record as a flat row with database-style property names, built from a
 * RegistroE250 object plus the parent ID, hash and line number given by the caller. ID starts at 0
 * until the row is stored. PROCESSO is always set to an empty string, not copied from the record.
 */
using FiscalBr.EFDFiscal.BlocoE;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE250
	{
		public SpfRegE250()
		{
		}

		/// <summary>
		/// Convert.ToDecimal always yields a value, so VL_OR is never null after this constructor
		/// even though the property is nullable.
		/// </summary>
		public SpfRegE250(RegistroE250 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = System.Convert.ToString(spedObj.Reg);
			COD_OR = System.Convert.ToString(spedObj.CodOr);
			VL_OR = System.Convert.ToDecimal(spedObj.VlOr);
			DT_VCTO = System.Convert.ToDateTime(spedObj.DtVcto);
			COD_REC = System.Convert.ToString(spedObj.CodRec);
			NUM_PROC = System.Convert.ToString(spedObj.NumProc);
			IND_PROC = System.Convert.ToString(spedObj.IndProc);
			PROCESSO = string.Empty;
			TXT_COMPL = System.Convert.ToString(spedObj.TxtCompl);
			MES_REF = System.Convert.ToString(spedObj.MesRef);
		}

		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_OR { get; set; }
		public decimal? VL_OR { get; set; }
		public System.DateTime? DT_VCTO { get; set; }
		public string COD_REC { get; set; }
		public string NUM_PROC { get; set; }
		public string IND_PROC { get; set; }
		public string PROCESSO { get; set; }
		public string TXT_COMPL { get; set; }
		public string MES_REF { get; set; }
	}
}
