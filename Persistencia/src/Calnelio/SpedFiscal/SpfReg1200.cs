/*
 * Holds one SPED Fiscal record 1200 in table-row shape: three bookkeeping keys, the ID, and the
 * record's fields. The second constructor copies a FiscalBr Registro1200 into it.
 */
using System;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1200
    {
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String COD_AJ_APUR { get; set; }
		public Decimal? SLD_CRED { get; set; }
		public Decimal? CRED_APR { get; set; }
		public Decimal? CRED_RECEB { get; set; }
		public Decimal? CRED_UTIL { get; set; }
		public Decimal? SLD_CRED_FIM { get; set; }
		
        public SpfReg1200()
        {
        }
        
		public SpfReg1200(           
            Registro1200 spedObj
            ,Int64 idPai         
            ,Int64 hash
            ,Int64 linha
            )
		{
			// ID starts at 0. ID_PAI, LINHA and HASH come from the caller, not from spedObj. Each
			// decimal field passes through Convert.ToDecimal, which turns a null source into 0
			// rather than leaving the nullable property null.
			ID   = 0;
			ID_PAI = idPai;		
			LINHA = linha;
			HASH = hash;		
			REG = Convert.ToString( spedObj.Reg );
			COD_AJ_APUR = Convert.ToString( spedObj.CodAjApur );
			SLD_CRED = Convert.ToDecimal(spedObj.SldCred);
			CRED_APR = Convert.ToDecimal(spedObj.CredApr);
			CRED_RECEB = Convert.ToDecimal(spedObj.CredReceb);
			CRED_UTIL = Convert.ToDecimal(spedObj.CredUtil);
			SLD_CRED_FIM = Convert.ToDecimal(spedObj.SldCredFim);
		}
    }	
}
