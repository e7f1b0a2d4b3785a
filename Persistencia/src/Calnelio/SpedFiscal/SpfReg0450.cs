/*
 * Carries one SpfReg0450 row and builds it from a parsed Registro0450 plus its parent id, hash and
 * line number.
 */
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0450
	{
        public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH{ get; set; }
		public string REG{ get; set; }
		public string COD_INF{ get; set; }
		public string TXT{ get; set; }

		public SpfReg0450()
		{
		}

		/// <summary>
		/// ID is set to 0 and is expected to be assigned by the table on insert.
		/// </summary>
		public SpfReg0450(Registro0450 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = System.Convert.ToString(spedObj.Reg);
			this.COD_INF = System.Convert.ToString(spedObj.CodInf);
			this.TXT = System.Convert.ToString(spedObj.Txt);
		}

	}
}
