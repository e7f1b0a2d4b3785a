/*
 * Holds one E116 record in flat, database-row form: the fields of a FiscalBr RegistroE116 plus ID,
 * ID_PAI, LINHA and HASH for storage. The parameterless constructor leaves every property at its
 * default, while the other constructor copies a parsed record in.
 */
using System;
using FiscalBr.EFDFiscal.BlocoE;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE116
    {

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_OR { get; set; }
        public decimal? VL_OR { get; set; }
        public DateTime? DT_VCTO { get; set; }
        public string COD_REC { get; set; }
        public string NUM_PROC { get; set; }
        public string IND_PROC { get; set; }
        public string PROCESSO { get; set; }
        public string TXT_COMPL { get; set; }
        public string MES_REF { get; set; }

        public SpfRegE116()
        {
        }

        /// <summary>
        /// Copies spedObj field by field through Convert. ID starts at 0, and idPai, hash and linha
        /// come from the caller, not from spedObj.
        /// </summary>
        public SpfRegE116(RegistroE116 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            this.REG = System.Convert.ToString(spedObj.Reg);
            this.COD_OR = System.Convert.ToString(spedObj.CodOr);
            // Convert returns non-nullable values, so VL_OR and DT_VCTO are never left null once
            // this constructor succeeds.
            this.VL_OR = System.Convert.ToDecimal(spedObj.VlOr);
            this.DT_VCTO = System.Convert.ToDateTime(spedObj.DtVcto);
            this.COD_REC = System.Convert.ToString(spedObj.CodRec);
            this.NUM_PROC = System.Convert.ToString(spedObj.NumProc);
            this.IND_PROC = System.Convert.ToString(spedObj.IndProc);
            // PROCESSO is not read from spedObj; it always starts empty.
            this.PROCESSO = string.Empty;
            this.TXT_COMPL = System.Convert.ToString(spedObj.TxtCompl);
            this.MES_REF = System.Convert.ToString(spedObj.MesRef);
        }


    }
}
