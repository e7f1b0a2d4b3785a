/*
 * Holds one record of the SpfRegC405 table as a plain property bag whose members match its
 * columns. The parameterless constructor serves callers that fill properties themselves. The other
 * constructor copies a FiscalBr RegistroC405 together with its parent ID, hash and line number.
 */
using FiscalBr.EFDFiscal.BlocoC;
using System;
using FiscalBr.EFDFiscal.BlocoE;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC405
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public DateTime? DT_DOC { get; set; }

        public string CRO { get; set; }

        public string CRZ { get; set; }

        public string NUM_COO_FIN { get; set; }

        public decimal? GT_FIN { get; set; }

        public decimal? VL_BRT { get; set; }

        public SpfRegC405()
        {
        }

        public SpfRegC405(RegistroC405 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0 for a record that has not been stored yet.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            DT_DOC = spedObj.DtDoc;
            CRO = Convert.ToString(spedObj.Cro);
            CRZ = Convert.ToString(spedObj.Crz);
            NUM_COO_FIN = Convert.ToString(spedObj.NumCoofin);
            // Both monetary values go through Convert.ToDecimal, so these nullable properties end
            // up holding a converted value.
            GT_FIN = Convert.ToDecimal(spedObj.GtFin);
            VL_BRT = Convert.ToDecimal(spedObj.VlBrt);
        }
    }
}
