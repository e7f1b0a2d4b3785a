/*
 * Flat row form of a D365 record for the [dbo].[SpfRegD365] table: the empty constructor serves
 * SpfRegD365DAL when reading rows, and the other copies a parsed RegistroD365 and takes the parent
 * ID, hash and line number from the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD365
    {
        public SpfRegD365()
        {
        }

        public SpfRegD365(FiscalBr.EFDFiscal.BlocoD.RegistroD365 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_TOT_PAR = Convert.ToString(spedObj.CodTotPar);
            // Convert.ToDecimal yields a non-nullable decimal, so VLR_ACUM_TOT is never null on an
            // object built here.
            VLR_ACUM_TOT = Convert.ToDecimal(spedObj.VlrAcumTot);
            NR_TOT = Convert.ToString(spedObj.NrTot);
            DESCR_NR_TOT = Convert.ToString(spedObj.DescrNrTot);
        }


        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_TOT_PAR { get; set; }
        public decimal? VLR_ACUM_TOT { get; set; }
        public string NR_TOT { get; set; }
        public string DESCR_NR_TOT { get; set; }
    }
}
