/*
 * Holds one K280 register row in the column layout of the SpedFiscal tables, with a nullable date
 * and quantities, and can copy a parsed RegistroK280 into that layout.
 */
using System;
using FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK280
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_EST { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD_COR_POS { get; set; }
        public decimal? QTD_COR_NEG { get; set; }
        public string IND_EST { get; set; }
        public string COD_PART { get; set; }

        public SpfRegK280()
        {

        }

        /// <summary>
        /// idPai, hash and linha come from the caller, not from spedObj, and ID starts at 0; the
        /// remaining fields are copied from spedObj through Convert.
        /// </summary>
        public SpfRegK280(RegistroK280 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // DT_EST is read from spedObj.
            DT_EST = spedObj.DtEst;
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            QTD_COR_POS = Convert.ToDecimal(spedObj.QtdCorPos);
            QTD_COR_NEG = Convert.ToDecimal(spedObj.QtdCorNeg);
            IND_EST = Convert.ToString(spedObj.IndEst);
            COD_PART = Convert.ToString(spedObj.CodPart);
        }
    }
}
