/*
 * Holds one SpfReg0400 row and fills it from a parsed Registro0400 along with its parent id, hash
 * and line number.
 */
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0400
	{
        public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH{ get; set; }
		public string REG{ get; set; }
		public string COD_NAT{ get; set; }
		public string DESCR_NAT{ get; set; }

		public SpfReg0400()
		{
		}

		/// <summary>
		/// ID stays 0 because the table assigns it on insert.
		/// </summary>
		public SpfReg0400(Registro0400 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = System.Convert.ToString(spedObj.Reg);
			this.COD_NAT = System.Convert.ToString(spedObj.CodNat);
			this.DESCR_NAT = System.Convert.ToString(spedObj.DescrNat);
		}

	}
}
