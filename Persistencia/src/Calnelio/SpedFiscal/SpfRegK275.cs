/*
 * Holds the fields of one K275 register, with ID, parent ID, line number and hash beside the
 * register's own values, and can be built from a FiscalBr RegistroK275.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK275
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD_COR_POS { get; set; }
        public decimal? QTD_COR_NEG { get; set; }
        public string COD_INS_SUBST { get; set; }

        public SpfRegK275() { }

        /// <summary>
        /// ID starts at 0, and COD_INS_SUBST is always set to an empty string here rather than
        /// taken from spedObj.
        /// </summary>
        public SpfRegK275(RegistroK275 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            
            REG = Convert.ToString(spedObj.Reg);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            QTD_COR_POS = Convert.ToDecimal(spedObj.QtdCorPos);
            QTD_COR_NEG = Convert.ToDecimal(spedObj.QtdCorNeg);
            COD_INS_SUBST = string.Empty;
        }
    }
}
