/*
 * Holds one E510 record in the shape of the SpfRegE510 table, with nullable text and decimal
 * fields that SpfRegE510DAL reads and writes column by column. The second constructor copies a
 * BlocoE.RegistroE510 into this shape and adds the parent ID, hash and line number passed by the
 * caller. It sets ID to 0, and Incluir never sends ID, leaving the database to assign it.
 */
using System;
using Modelo;
using BlocoE = FiscalBr.EFDFiscal.BlocoE;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE510
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? CFOP { get; set; }
        public string? CST_IPI { get; set; }
        public decimal? VL_CONT_IPI { get; set; }
        public decimal? VL_BC_IPI { get; set; }
        public decimal? VL_IPI { get; set; }

        public SpfRegE510() { }

        public SpfRegE510(BlocoE.RegistroE510 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            CFOP = Convert.ToString(spedObj.Cfop);
            CST_IPI = Convert.ToString(spedObj.CstIpi);
            VL_CONT_IPI = Convert.ToDecimal(spedObj.VlContIpi);
            VL_BC_IPI = Convert.ToDecimal(spedObj.VlBcIpi);
            VL_IPI = Convert.ToDecimal(spedObj.VlIpi);
        }
    }
}
