/*
 * Holds the fields of one C860 record, together with its parent ID, line number and hash. The
 * second constructor copies the fields from a FiscalBr RegistroC860 and takes ID_PAI, HASH and
 * LINHA from its arguments, leaving ID at 0.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC860
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_MOD { get; set; }
        public string NR_SAT { get; set; }
        public DateTime? DT_DOC { get; set; }
        public string DOC_INI { get; set; }
        public string DOC_FIM { get; set; }
        public SpfRegC860() { }
        /// <summary>
        /// DT_DOC is copied directly and keeps its nullability. The other source fields are
        /// converted with Convert.ToString.
        /// </summary>
        public SpfRegC860(RegistroC860 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            NR_SAT = Convert.ToString(spedObj.NrSat);
            DT_DOC = spedObj.DtDoc;
            DOC_INI = Convert.ToString(spedObj.DocIni);
            DOC_FIM = Convert.ToString(spedObj.DocFim);
        }
    }
}
