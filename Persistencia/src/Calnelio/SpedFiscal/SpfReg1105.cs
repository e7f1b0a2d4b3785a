/*
 * Holds one register 1105 as a flat row of text and numeric columns, built either empty or from a
 * parsed Registro1105 plus values the caller supplies.
 */
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1105
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOD { get; set; }
		public string SER { get; set; }
		public string NUM_DOC { get; set; }
		public string CHV_NFE { get; set; }
		public DateTime? DT_DOC { get; set; }
		public string COD_ITEM { get; set; }

		public SpfReg1105() { }
		/// <summary>
		/// Only the document fields come from spedObj; ID is set to 0, while ID_PAI, HASH and LINHA
		/// come from the arguments.
		/// </summary>
		public SpfReg1105(Registro1105 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MOD = Convert.ToString(spedObj.CodMod);
			// SER is taken from the ledger record.
			this.SER = Convert.ToString(spedObj.Ser);
			this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
			this.CHV_NFE = Convert.ToString(spedObj.ChvNfe);
			// DtDoc is copied without conversion.
			this.DT_DOC = spedObj.DtDoc;
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);


		}
	}
}
