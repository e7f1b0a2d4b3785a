/*
 * Holds one D300 record of the FiscalBr EFD fiscal model as flat properties, plus ID, ID_PAI,
 * LINHA and HASH fields that place it among other records. It also converts a RegistroD300 into
 * that shape. The parameterless constructor leaves every property at its default, and the other
 * constructor copies the source field by field.
 */
using FiscalBr.EFDFiscal.BlocoD;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD300
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public String REG { get; set; }
        public String COD_MOD { get; set; }
        public String SER { get; set; }
        public String SUB { get; set; }
        public String NUM_DOC_INI { get; set; }
        public String NUM_DOC_FIN { get; set; }
        public String CST_ICMS { get; set; }
        public String CFOP { get; set; }
        /// <summary>
        /// The decimal and date properties are nullable types, yet the converting constructor
        /// always assigns them a value.
        /// </summary>
        public decimal? ALIQ_ICMS { get; set; }
        public DateTime? DT_DOC { get; set; }
        public decimal? VL_OPR { get; set; }
        public decimal? VL_DESC { get; set; }
        public decimal? VL_SERV { get; set; }
        public decimal? VL_SEG { get; set; }
        public decimal? VL_OUT_DESP { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_RED_BC { get; set; }
        public String COD_OBS { get; set; }
        public String COD_CTA { get; set; }

        public SpfRegD300() { }
        /// <summary>
        /// Copies spedObj, attaches the given parent ID, hash and line, and sets ID to 0. The
        /// argument order is idPai, hash, linha, which differs from the property order ID_PAI,
        /// LINHA, HASH. Convert gives 0 for a null numeric source and DateTime.MinValue for a null
        /// date, so a missing VlDesc becomes 0m rather than null.
        /// </summary>
        public SpfRegD300(RegistroD300 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
            this.NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
            this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
            this.CFOP = Convert.ToString(spedObj.Cfop);
            this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            this.DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            this.VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            this.VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            this.VL_SEG = Convert.ToDecimal(spedObj.VlSeg);
            this.VL_OUT_DESP = Convert.ToDecimal(spedObj.VlOutDesp);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            this.COD_OBS = Convert.ToString(spedObj.CodObs);
            this.COD_CTA = Convert.ToString(spedObj.CodCta);
        }
    }
}
