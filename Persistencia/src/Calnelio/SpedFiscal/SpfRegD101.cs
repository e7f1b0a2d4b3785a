/*
 * Holds one D101 record as a flat row for table dbo.SpfRegD101. Next to the record's own fields it
 * keeps the database ID, the parent row's ID_PAI, the source LINHA and a HASH. The parameterless
 * constructor serves SpfRegD101DAL when it reads rows. The other constructor copies a parsed
 * FiscalBr RegistroD101 and sets ID to 0 for the database to generate.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo;
using Persistencia;
using FiscalBr.Common.Sped;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Win32;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD101
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public decimal? VL_FCP_UF_DEST { get; set; }
        public decimal? VL_ICMS_UF_DEST { get; set; }
        public decimal? VL_ICMS_UF_REM { get; set; }

        public SpfRegD101() { }

        /// <summary>
		/// Construtor
		/// </summary>
        public SpfRegD101(FiscalBr.EFDFiscal.BlocoD.RegistroD101 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

			this.REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDecimal yields 0 for a null source, so objects built here never carry null
			// amounts even though these properties are nullable.
			this.VL_FCP_UF_DEST = Convert.ToDecimal(spedObj.VlFcpUfDest);
			this.VL_ICMS_UF_DEST = Convert.ToDecimal(spedObj.VlIcmsUfDest);
			this.VL_ICMS_UF_REM = Convert.ToDecimal(spedObj.VlIcmsUfRem);
        }
    }
}
