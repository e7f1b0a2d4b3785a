/*
 * Holds one K001 record as stored in [dbo].[SpfRegK001]. The object is built either empty for the
 * reader or from a FiscalBr RegistroK001 plus a caller-supplied parent ID, hash and line.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK001
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_MOV { get; set; }

        public SpfRegK001()
        {

        }
        public SpfRegK001(RegistroK001 spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the database assigns one on insert.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_MOV = Convert.ToString(spedObj.IndMov);
        }
    }
}
