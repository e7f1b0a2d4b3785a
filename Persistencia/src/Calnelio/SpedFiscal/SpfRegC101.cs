/*
 * Holds one C101 record from the FiscalBr EFD Fiscal library as a flat row for the
 * [dbo].[SpfRegC101] table. The caller supplies ID_PAI, LINHA and HASH alongside the record's own
 * REG and amount fields.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.Bloco0;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC101
    {
        public SpfRegC101() { }

        /// <summary>
        /// ID starts at 0 because the database assigns it on insert. Convert.ToDecimal always
        /// returns a value, so objects built here never hold null in the three nullable amounts.
        /// </summary>
        public SpfRegC101(FiscalBr.EFDFiscal.BlocoC.RegistroC101 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            VL_FCP_UF_DEST = Convert.ToDecimal(spedObj.VlFcpUfDest);
            VL_ICMS_UF_DEST = Convert.ToDecimal(spedObj.VlIcmsUfDest);
            VL_ICMS_UF_REM = Convert.ToDecimal(spedObj.VlIcmsUfRem);

        }

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public String REG { get; set; }
        public Decimal? VL_FCP_UF_DEST { get; set; }
        public Decimal? VL_ICMS_UF_DEST { get; set; }
        public Decimal? VL_ICMS_UF_REM { get; set; }
    }
}
