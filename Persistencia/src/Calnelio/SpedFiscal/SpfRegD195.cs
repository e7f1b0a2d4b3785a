/*
 * Holds one FiscalBr RegistroD195 record as flat properties, together with ID, parent ID, line and
 * hash values supplied by the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD195
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_OBS { get; set; }
		public string TXT_COMPL { get; set; }

		public SpfRegD195() { }
		/// <summary>
		/// ID is set to 0; the parent ID, line and hash come from the caller and the text fields
		/// from the SPED object.
		/// </summary>
		public SpfRegD195(FiscalBr.EFDFiscal.BlocoD.RegistroD195 spedObj, long idPai, long hash, long linha){
			this.ID              = 0;
			this.ID_PAI          = idPai;
			this.LINHA           = linha;
			this.HASH            = hash;
			this.REG             = Convert.ToString(spedObj.Reg);
			this.COD_OBS         = Convert.ToString(spedObj.CodObs);
			this.TXT_COMPL       = Convert.ToString(spedObj.TxtCompl);
		}
	}
}
