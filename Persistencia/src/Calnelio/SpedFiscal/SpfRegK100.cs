/*
 * Holds one K100 record with its start and end dates. It is created either empty or from a
 * FiscalBr RegistroK100 plus a caller-supplied parent ID, hash and line, with ID left at 0.
 */
using FiscalBr.EFDFiscal.BlocoK;
using System;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK100
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_INI { get; set; }
        public DateTime? DT_FIN { get; set; }

        public SpfRegK100()
        {

        }
        public SpfRegK100(RegistroK100 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDateTime returns a non-nullable DateTime, so this constructor never leaves
            // DT_INI or DT_FIN null even though the properties allow null.
            DT_INI = Convert.ToDateTime(spedObj.DtIni);
            DT_FIN = Convert.ToDateTime(spedObj.DtFin);
        }
    }
}
