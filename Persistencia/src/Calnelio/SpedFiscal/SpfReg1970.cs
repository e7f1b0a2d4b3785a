/*
 * Holds one row of the SpfReg1970 table as properties. It can also be built from a FiscalBr
 * Registro1970 record, together with the parent ID, line number and hash supplied by the caller.
 */
using System;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1970
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string? REG { get; set; }
        public string? IND_AP { get; set; }
        public decimal? G3_01 { get; set; }
        public decimal? G3_02 { get; set; }
        public decimal? G3_03 { get; set; }
        public decimal? G3_04 { get; set; }
        public decimal? G3_05 { get; set; }
        public decimal? G3_06 { get; set; }
        public decimal? G3_07 { get; set; }
        public decimal? G3_T { get; set; }
        public decimal? G3_08 { get; set; }
        public decimal? G3_09 { get; set; }

        public SpfReg1970()
        {
        }

        /// <summary>
        /// ID is left at 0 rather than read from the source record. Each G3 value passes through
        /// Convert.ToDecimal, which returns a decimal, so this constructor leaves every G3 property
        /// non-null even though the properties allow null.
        /// </summary>
        public SpfReg1970(Registro1970 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_AP = Convert.ToString(spedObj.IndAp);
            G3_01 = Convert.ToDecimal(spedObj.G301);
            G3_02 = Convert.ToDecimal(spedObj.G302);
            G3_03 = Convert.ToDecimal(spedObj.G303);
            G3_04 = Convert.ToDecimal(spedObj.G304);
            G3_05 = Convert.ToDecimal(spedObj.G305);
            G3_06 = Convert.ToDecimal(spedObj.G306);
            G3_07 = Convert.ToDecimal(spedObj.G307);
            G3_T = Convert.ToDecimal(spedObj.G3T);
            G3_08 = Convert.ToDecimal(spedObj.G308);
            G3_09 = Convert.ToDecimal(spedObj.G309);
        }
    }
}
