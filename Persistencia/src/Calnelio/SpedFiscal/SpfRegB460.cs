/*
 * Holds one B460 record in the shape of the SpfRegB460 table, with ID, ID_PAI, LINHA and HASH
 * stored alongside the record's own fields. The second constructor builds it from a FiscalBr
 * RegistroB460.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB460
	{
		public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public string IND_DED { get; set; }

        public decimal? VL_DED { get; set; }

        public string NUM_PROC { get; set; }

        public string IND_PROC { get; set; }

        public string PROCESSO { get; set; }

        public string COD_INF_OBS { get; set; }

        public string IND_OBR { get; set; }

        public SpfRegB460()
		{

		}

		/// <summary>
		/// ID starts at 0 because the row has not been saved yet. VL_DED always gets a value from
		/// Convert.ToDecimal, so it is never null here. PROCESSO is set to an empty string instead
		/// of being read from spedObj.
		/// </summary>
		public SpfRegB460(FiscalBr.EFDFiscal.BlocoB.RegistroB460 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_DED = Convert.ToString(spedObj.IndDed);
			this.VL_DED = Convert.ToDecimal(spedObj.VlDed);
			this.NUM_PROC = Convert.ToString(spedObj.NumProc);
			this.IND_PROC = Convert.ToString(spedObj.IndProc);
			this.PROCESSO = string.Empty;
			this.COD_INF_OBS = Convert.ToString(spedObj.CodInfObs);
			this.IND_OBR = Convert.ToString(spedObj.IndObr);
		}

	}
}
