/*
 * Holds one record in the shape of the SpfRegE313 table row, with one property per column plus ID,
 * ID_PAI, LINHA and HASH. Its second constructor builds such a record from a parsed
 * BlocoE.RegistroE313, adding the parent ID, hash and line number given by the caller.
 */
using BlocoE = FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE313
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_PART { get; set; }
		public string COD_MOD { get; set; }
		public string SER { get; set; }
		public string SUB { get; set; }
		public string NUM_DOC { get; set; }
		public string CHV_DOCE { get; set; }
		public DateTime? DT_DOC { get; set; }
		public string COD_ITEM { get; set; }
		public Decimal? VL_AJ_ITEM { get; set; }

		public SpfRegE313()
		{
		}

		/// <summary>
		/// ID starts at 0 because it is assigned only when the record is stored. Convert.ToDateTime
		/// and Convert.ToDecimal return non-nullable values, so DT_DOC and VL_AJ_ITEM always hold a
		/// value after this constructor.
		/// </summary>
		public SpfRegE313(BlocoE.RegistroE313 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_PART = Convert.ToString(spedObj.CodPart);
			COD_MOD = Convert.ToString(spedObj.CodMod);
			SER = Convert.ToString(spedObj.Ser);
			SUB = Convert.ToString(spedObj.Sub);
			NUM_DOC = Convert.ToString(spedObj.NumDoc);
			CHV_DOCE = Convert.ToString(spedObj.ChvDocE);
			DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			VL_AJ_ITEM = Convert.ToDecimal(spedObj.VlAjItem);
		}
	}
}
