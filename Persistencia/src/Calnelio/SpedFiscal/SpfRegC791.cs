/*
 * Holds one C791 row in the table's column shape. It has an empty constructor for filling from
 * data and one that copies a parsed RegistroC791 along with the caller's parent id, hash and line.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC791
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? UF { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }


        public SpfRegC791()
        {
        }

        /// <summary>
        /// Convert.ToString and Convert.ToDecimal turn the record's values into the nullable column
        /// types.
        /// </summary>
        public SpfRegC791(RegistroC791 spedObj, long idPai, long hash, long linha)
        {
            ID = 0; //Sempre o INSERT na rotina de importação;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            UF = Convert.ToString(spedObj.Uf);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
        }
    }
}
