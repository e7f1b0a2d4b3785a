/*
 * Holds one C105 record from the FiscalBr EFD Fiscal library as a flat row for [dbo].[SpfRegC105].
 * Its REG, OPER and Uf values are kept as strings next to the caller-supplied ID_PAI, LINHA and
 * HASH.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.Bloco0;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC105
    {
        public SpfRegC105() { }

        /// <summary>
        /// ID stays 0 until the database assigns it. The library's Uf property is stored under the
        /// column name COD_UF.
        /// </summary>
        public SpfRegC105(FiscalBr.EFDFiscal.BlocoC.RegistroC105 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            REG = Convert.ToString(spedObj.Reg);
            OPER = Convert.ToString(spedObj.Oper);
            COD_UF = Convert.ToString(spedObj.Uf);

        }

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public String REG { get; set; }
        public String OPER { get; set; }
        public String COD_UF { get; set; }
    }
}
