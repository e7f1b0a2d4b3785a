/*
 * Holds one K301 row for the database: ID, parent ID, line, hash, item code and quantity. The
 * second constructor copies Reg, CodItem and Qtd from a BlocoK.RegistroK301 and takes the parent
 * ID, hash and line from its arguments.
 */
using System;
using BlocoK = FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK301
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_ITEM { get; set; }
		public decimal? QTD { get; set; }

        public SpfRegK301()
        {
        }

		public SpfRegK301(BlocoK.RegistroK301 spedObj,long idPai, long hash, long linha)
		{
			this.ID = 0; //padrao, pq esta indo para o banco
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.QTD = Convert.ToDecimal(spedObj.Qtd);
						
		}//fim construtor da classe
		
	}//fim classe Principal SpfRegK301
}
