using System;
using BlocoK = FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Stored form of a K300 record. ID_PAI, LINHA and HASH are supplied by the caller.
	/// </summary>
	public class SpfRegK300
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public DateTime? DT_PROD { get; set; }

        public SpfRegK300()
        {
        }

		public SpfRegK300(BlocoK.RegistroK300 spedObj,long idPai, long hash, long linha)
		{
			// ID stays 0 because the database assigns it when Incluir inserts the record.
			this.ID = 0; //padrao, pq esta indo para o banco
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			// This constructor always sets DT_PROD, so it is never null here.
			this.DT_PROD = Convert.ToDateTime(spedObj.DtProd);
						
		}//fim construtor da classe
		
	}//fim classe Principal SpfRegK300
}
