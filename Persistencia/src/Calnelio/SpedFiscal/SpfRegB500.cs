/*
 * Holds one B500 record as stored, built either empty or from a FiscalBr RegistroB500 with its
 * parent ID, hash and line.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoB;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB500
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public decimal? VL_REC { get; set; }
        public string QTD_PROF { get; set; }
        public decimal? VL_OR { get; set; }

        public SpfRegB500()
        {
        }

        public SpfRegB500(RegistroB500 spedObj, long idPai, long hash, long linha)
        {
            // ID is left 0 because no database ID exists yet for a record built from the parsed
            // object.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            VL_REC = Convert.ToDecimal(spedObj.VlRec);
            QTD_PROF = Convert.ToString(spedObj.QtdProf);
            VL_OR = Convert.ToDecimal(spedObj.VlOr);
        }
    }
}
