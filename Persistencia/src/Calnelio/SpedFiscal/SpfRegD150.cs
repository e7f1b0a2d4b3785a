/*
 * Holds one D150 record as flat properties: the linkage values ID, ID_PAI, LINHA and HASH, plus
 * the record's own fields copied from a FiscalBr RegistroD150 by the second constructor.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD150
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MUN_ORIG { get; set; }
		public string COD_MUN_DEST { get; set; }
		public string VEIC_ID { get; set; }
		public string VIAGEM { get; set; }
		public string IND_TFA { get; set; }
		public decimal? VL_PESO_TX { get; set; }
		public decimal? VL_TX_TERR { get; set; }
		public decimal? VL_TX_RED { get; set; }
		public decimal? VL_OUT { get; set; }
		public decimal? VL_TX_ADV { get; set; }

		public SpfRegD150() { }

        /// <summary>
        /// Copies each field through Convert. If a source money value is null, Convert.ToDecimal
        /// turns it into 0, so these nullable properties end up 0 rather than null. ID is set to 0,
        /// and idPai, hash and linha come from the caller, not from spedObj.
        /// </summary>
        public SpfRegD150(FiscalBr.EFDFiscal.BlocoD.RegistroD150 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
			this.COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
			this.VEIC_ID = Convert.ToString(spedObj.VeicId);
			this.VIAGEM = Convert.ToString(spedObj.Viagem);
			this.IND_TFA = Convert.ToString(spedObj.IndTfa);
			this.VL_PESO_TX = Convert.ToDecimal(spedObj.VlPesoTx);
			this.VL_TX_TERR = Convert.ToDecimal(spedObj.VlTxTerr);
			this.VL_TX_RED = Convert.ToDecimal(spedObj.VlTxRed);
			this.VL_OUT = Convert.ToDecimal(spedObj.VlOut);
			this.VL_TX_ADV = Convert.ToDecimal(spedObj.VlTxAdv);
		}
    }
}
