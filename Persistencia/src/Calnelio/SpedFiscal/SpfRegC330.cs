/*
 * Defines SpfRegC330, a plain data holder for one C330 record, with the bookkeeping fields ID,
 * ID_PAI, LINHA and HASH next to the record's own values. Its second constructor copies the values
 * of a parsed FiscalBr RegistroC330 into these properties. It converts text with Convert.ToString
 * and amounts with Convert.ToDecimal.
 */
#nullable enable
using System;
using Microsoft.Data.SqlClient;

using FiscalBr.Common;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC330
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? COD_MOT_REST_COMPL { get; set; }
        public decimal? QUANT_CONV { get; set; }
        public string? UNID { get; set; }
        public decimal? VL_UNIT_CONV { get; set; }
        public decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV { get; set; }
        public decimal? VL_UNIT_ICMS_OP_CONV { get; set; }
        public decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV { get; set; }
        public decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV { get; set; }
        public decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV { get; set; }
        public decimal? VL_UNIT_ICMS_ST_CONV_REST { get; set; }
        public decimal? VL_UNIT_FCP_ST_CONV_REST { get; set; }
        public decimal? VL_UNIT_ICMS_ST_CONV_COMPL { get; set; }
        public decimal? VL_UNIT_FCP_ST_CONV_COMPL { get; set; }
        /// <summary>
        /// Leaves every nullable property null and the four long properties at 0.
        /// </summary>
        public SpfRegC330() { }
        /// <summary>
        /// Copies a parsed C330 record. idPai, hash and linha are stored as given, and ID is set to
        /// 0. Note the argument order: hash comes before linha, while the properties list LINHA
        /// before HASH.
        /// </summary>
        public SpfRegC330(FiscalBr.EFDFiscal.BlocoC.RegistroC330 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
            this.QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
            this.UNID = Convert.ToString(spedObj.Unid);
            this.VL_UNIT_CONV = Convert.ToDecimal(spedObj.VlUnitConv);
            this.VL_UNIT_ICMS_NA_OPERACAO_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConv);
            this.VL_UNIT_ICMS_OP_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
            decimal covertPadrao = 0;
            this.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = covertPadrao;
            this.VL_UNIT_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConv);
            this.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConv);
            this.VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
            this.VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
            this.VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
            this.VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
        } //fim construtor EFDFiscal/BlocoC
    } //class
} //namespace
