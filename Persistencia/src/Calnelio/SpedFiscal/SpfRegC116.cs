/*
 * Holds one C116 record as flat column values, together with its parent ID, source line and hash.
 * The second constructor copies a RegistroC116 field by field into strings through
 * Convert.ToString and sets ID to 0.
 */
using System;

using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC116
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String COD_MOD { get; set; }
		public String NR_SAT { get; set; }
		public String CHV_CFE { get; set; }
		public String NUM_CFE { get; set; }
		public String DT_DOC { get; set; }


		public SpfRegC116() { }

		public SpfRegC116(RegistroC116 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MOD = Convert.ToString(spedObj.CodMod);
			this.NR_SAT = Convert.ToString(spedObj.NrSat);
			this.CHV_CFE = Convert.ToString(spedObj.ChvCfe);
			this.NUM_CFE = Convert.ToString(spedObj.NumCfe);
			this.DT_DOC = Convert.ToString(spedObj.DtDoc);

		}
	}
}
