/*
 * Row model for the SpfRegD411 table, with a constructor that copies a FiscalBr RegistroD411 plus
 * the parent ID, hash and line the caller supplies.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD411
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_DOC_CANC { get; set; }

        public SpfRegD411() { }

        /// <summary>
        /// ID is set to 0. The parameter order is idPai, hash, linha, unlike the property order, so
        /// callers must pass hash before linha.
        /// </summary>
        public SpfRegD411(RegistroD411 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.NUM_DOC_CANC = Convert.ToString(spedObj.NumDocCanc);
        }
    }
}
