/*
 * Holds one C130 record as the fields of a table row. The four-argument constructor copies the
 * values from a RegistroC130 and takes the parent ID, line and hash from the caller. It sets ID to
 * 0; the parameterless constructor leaves every property at its default.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC130
    {
        public SpfRegC130()
        {
        }

        public SpfRegC130(RegistroC130 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDecimal turns a null string or object into 0, so after this constructor
			// the value properties hold 0 rather than null.
			this.VL_SERV_NT = Convert.ToDecimal(spedObj.VlServNt);
			this.VL_BC_ISSQN = Convert.ToDecimal(spedObj.VlBcIssqn);
			this.VL_ISSQN = Convert.ToDecimal(spedObj.VlIssqn);
			this.VL_BC_IRRF = Convert.ToDecimal(spedObj.VlBcIrrf);
			this.VL_IRRF = Convert.ToDecimal(spedObj.VlIrrf);
			this.VL_BC_PREV = Convert.ToDecimal(spedObj.VlBcPrev);
			this.VL_PREV = Convert.ToDecimal(spedObj.VlPrev);

		}

            public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public decimal? VL_SERV_NT { get; set; }
        public decimal? VL_BC_ISSQN { get; set; }
        public decimal? VL_ISSQN { get; set; }
        public decimal? VL_BC_IRRF { get; set; }
        public decimal? VL_IRRF { get; set; }
        public decimal? VL_BC_PREV { get; set; }
        public decimal? VL_PREV { get; set; }
    }
}
