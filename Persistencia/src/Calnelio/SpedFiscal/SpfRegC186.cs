/*
 * Turns one parsed C186 item record into a flat object whose property names match column names, so
 * it can be stored as a row. The second constructor takes the parsed record plus values the caller
 * supplies: parent id, hash and line number. It copies each record field into the matching
 * property through Convert, so every text field becomes a string and every numeric or date field
 * becomes a concrete value.
 */
using FiscalBr.EFDFiscal.BlocoC;
using Microsoft.Data.SqlClient;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC186
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string? REG { get; set; }
        public string? NUM_ITEM { get; set; }
        public string? COD_ITEM { get; set; }
        public string? CST_ICMS { get; set; }
        public string? CFOP { get; set; }
        public string? COD_MOT_REST_COMPL { get; set; }
        public decimal? QUANT_CONV { get; set; }
        public string? UNID { get; set; }
        public string? COD_MOD_ENTRADA { get; set; }
        public string? SERIE_ENTRADA { get; set; }
        public string? NUM_DOC_ENTRADA { get; set; }
        public string? CHV_DFE_ENTRADA { get; set; }
        public DateTime? DT_DOC_ENTRADA { get; set; }
        public string? NUM_ITEM_ENTRADA { get; set; }
        public decimal? VL_UNIT_CONV_ENTRADA { get; set; }
        public decimal? VL_UNIT_ICMS_OP_CONV_ENTRADA { get; set; }
        public decimal? VL_UNIT_BC_ICMS_ST_CONV_ENTRADA { get; set; }
        public decimal? VL_UNIT_ICMS_ST_CONV_ENTRADA { get; set; }
        public decimal? VL_UNIT_FCP_ST_CONV_ENTRADA { get; set; }

        /// <summary>
        /// Creates an empty instance whose properties are left at their defaults until they are set
        /// one by one.
        /// </summary>
        public SpfRegC186()
        {

        }

        public SpfRegC186(RegistroC186 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at zero here because the caller does not supply it.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
            // Convert.ToDecimal returns a non-nullable decimal, so this constructor never leaves
            // QUANT_CONV or any VL_UNIT property null; a null source becomes 0.
            QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
            UNID = Convert.ToString(spedObj.Unid);
            COD_MOD_ENTRADA = Convert.ToString(spedObj.CodModEntrada);
            SERIE_ENTRADA = Convert.ToString(spedObj.SerieEntrada);
            NUM_DOC_ENTRADA = Convert.ToString(spedObj.NumDocEntrada);
            CHV_DFE_ENTRADA = Convert.ToString(spedObj.ChvDfeEntrada);
            // Convert.ToDateTime also yields a concrete value, so a missing entry date becomes
            // DateTime.MinValue rather than null.
            DT_DOC_ENTRADA = Convert.ToDateTime(spedObj.DtDocEntrada);
            NUM_ITEM_ENTRADA = Convert.ToString(spedObj.NumItemEntrada);
            VL_UNIT_CONV_ENTRADA = Convert.ToDecimal(spedObj.VlUnitConvEntrada);
            VL_UNIT_ICMS_OP_CONV_ENTRADA = Convert.ToDecimal(spedObj.VlUnitIcmsOpConvEntrada);
            VL_UNIT_BC_ICMS_ST_CONV_ENTRADA = Convert.ToDecimal(spedObj.VlUnitBcIcmsStConvEntrada);
            VL_UNIT_ICMS_ST_CONV_ENTRADA = Convert.ToDecimal(spedObj.VlUnitIcmsStConvEntrada);
            VL_UNIT_FCP_ST_CONV_ENTRADA = Convert.ToDecimal(spedObj.VlUnitFcpStConvEntrada);
        }

    }
}
