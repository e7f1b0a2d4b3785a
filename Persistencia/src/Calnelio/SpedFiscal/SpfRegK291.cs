/*
 * Holds one K291 row of the SpfRegK291 table that SpfRegK291DAL reads and writes. The second
 * constructor copies Reg, CodItem and Qtd from a parsed FiscalBr K291 record and takes the parent
 * id, hash and line from the caller.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK291
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }

		/// <summary>
		/// Texto fixo contendo “K291”
		/// </summary>
		public string REG { get; set; }

		/// <summary>
		/// Código do item (campo 02 do Registro 0200)
		/// </summary>
		public string COD_ITEM { get; set; }

		public decimal? QTD { get; set; }

		public SpfRegK291() { }
		public SpfRegK291(FiscalBr.EFDFiscal.BlocoK.RegistroK291 spedObj, long idPai, long hash, long linha)
		{
			// Stays 0 until stored, because SpfRegK291DAL.Incluir leaves ID out and returns the
			// identity the database assigns.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;

			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.QTD = Convert.ToDecimal(spedObj.Qtd);
		}
	}
}
