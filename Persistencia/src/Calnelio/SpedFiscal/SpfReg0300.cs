/*
 * Holds one row of the SpfReg0300 table. The second constructor copies each field of a parsed
 * Registro0300 through Convert.ToString, and takes ID_PAI, HASH and LINHA from its arguments.
 */
using System;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Cadastro de bens ou Componentes do Ativo Imobilizado
	/// </summary>
	public class SpfReg0300
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_IND_BEM { get; set; }
		public string IDENT_MERC { get; set; }
		public string DESCR_ITEM { get; set; }
		public string COD_PRNC { get; set; }
		public string COD_CTA { get; set; }
		public string NR_PARC { get; set; }

		public SpfReg0300()
		{
		}

		/// <summary>
		/// ID is set to 0 and is not taken from spedObj. LINHA receives linha and HASH receives
		/// hash, even though the parameters come in the order idPai, hash, linha.
		/// </summary>
		public SpfReg0300(Registro0300 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_IND_BEM = Convert.ToString(spedObj.CodIndBem);
			this.IDENT_MERC = Convert.ToString(spedObj.IdentMerc);
			this.DESCR_ITEM = Convert.ToString(spedObj.DescrItem);
			this.COD_PRNC = Convert.ToString(spedObj.CodPrnc);
			this.COD_CTA = Convert.ToString(spedObj.CodCta);
			this.NR_PARC = Convert.ToString(spedObj.NrParc);
		}
	}//Final da classe
}
