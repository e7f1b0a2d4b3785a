/*
 * Holds one C110 record from the FiscalBr EFD Fiscal library as a flat row object. Its REG,
 * COD_INF and TXT_COMPL values are kept as strings next to ID_PAI, LINHA and HASH supplied by the
 * caller.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.Bloco0;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC110
    {
        public SpfRegC110() { }

        /// <summary>
        /// ID is left at 0 for the database to assign; the three record fields pass through
        /// Convert.ToString before being stored.
        /// </summary>
        public SpfRegC110(FiscalBr.EFDFiscal.BlocoC.RegistroC110 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            COD_INF = Convert.ToString(spedObj.CodInf);
            TXT_COMPL = Convert.ToString(spedObj.TxtCompl);

        }

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public String REG { get; set; }
        public String COD_INF { get; set; }
        public String TXT_COMPL { get; set; }
    }
}
