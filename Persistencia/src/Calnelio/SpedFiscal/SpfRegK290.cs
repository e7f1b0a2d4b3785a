/*
 * Holds one K290 record as a flat row. The constructor copies a FiscalBr RegistroK290 into it,
 * along with the parent ID, hash and line number the caller supplies.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK290
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_INI_OP { get; set; }
        public DateTime? DT_FIN_OP { get; set; }
        public string COD_DOC_OP { get; set; }

        public SpfRegK290()
        {
        }

        public SpfRegK290(FiscalBr.EFDFiscal.BlocoK.RegistroK290 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the row is inserted and the database assigns one.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            DT_INI_OP = Convert.ToDateTime(spedObj.DtIniOp);
            DT_FIN_OP = Convert.ToDateTime(spedObj.DtFinOp);
            COD_DOC_OP = Convert.ToString(spedObj.CodDocOp);
        }
    }
}
