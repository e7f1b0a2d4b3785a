/*
 * Holds one [dbo].[SpfReg0500] row. The second constructor fills it from a Registro0500 plus a
 * caller-supplied parent ID, hash and line number.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfReg0500 {
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public DateTime? DT_ALT { get; set; }
		public String COD_NAT_CC { get; set; }
		public String IND_CTA { get; set; }
		public String NIVEL { get; set; }
		public String COD_CTA { get; set; }
		public String NOME_CTA { get; set; }

		public SpfReg0500() {
		}

		public SpfReg0500(Registro0500 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			// ID stays 0 until the database assigns one.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			// DT_ALT is copied as a nullable DateTime without conversion, so a missing date stays
			// null. The text fields pass through Convert.ToString.
			this.DT_ALT = spedObj.DtAlt;
			this.COD_NAT_CC = Convert.ToString(spedObj.CodNatCc);
			this.IND_CTA = Convert.ToString(spedObj.IndCta);
			this.NIVEL = Convert.ToString(spedObj.Nivel);
			this.COD_CTA = Convert.ToString(spedObj.CodCta);
			this.NOME_CTA = Convert.ToString(spedObj.NomeCta);
		}
	}
}
