/*
 * Holds one Registro1900 line for storage, keeping the record's REG, IND_APUR_ICMS and
 * DESCR_COMPL_OUT_APUR values plus the parent ID, line number and hash.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1900
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_APUR_ICMS { get; set; }
        public string DESCR_COMPL_OUT_APUR { get; set; }

        public SpfReg1900()
        {
        }

        /// <summary>
        /// Copies the fields from the FiscalBr record and sets ID to 0, so the object is not yet
        /// tied to any stored row.
        /// </summary>
        public SpfReg1900(FiscalBr.EFDFiscal.Bloco1.Registro1900 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_APUR_ICMS = Convert.ToString(spedObj.IndApurIcms);
            this.DESCR_COMPL_OUT_APUR = Convert.ToString(spedObj.DescrComplOutApur);
        }
    }
}
