/*
 * Holds one C815 record in the shape of its table row, with the ID, ID_PAI, LINHA and HASH
 * bookkeeping columns alongside the record's own fields, and can build itself from the FiscalBr
 * library's RegistroC815.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC815
    {
        public long ID { get; set; }
        
        public long ID_PAI { get; set; }
        
        public long LINHA { get; set; }
        
        public long HASH { get; set; }
        
        public string REG { get; set; }
        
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
        /// Leaves every property at its default: 0 for the long columns, null for the strings and
        /// nullable decimals.
        /// </summary>
        public SpfRegC815()
        {
            
        }

        /// <summary>
        /// Copies a parsed RegistroC815, with idPai, hash and linha supplied by the caller in that
        /// order, and sets ID to 0. Each decimal field is set from Convert.ToDecimal, which returns
        /// a non-nullable decimal, so none of them is null afterwards.
        /// VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV is set to 0 rather than read from spedObj.
        /// </summary>
        public SpfRegC815(RegistroC815 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
			QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
			UNID = Convert.ToString(spedObj.Unid);
			VL_UNIT_CONV = Convert.ToDecimal(spedObj.VlUnitConv);
			VL_UNIT_ICMS_NA_OPERACAO_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConv);
			VL_UNIT_ICMS_OP_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
			VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = 0;
            VL_UNIT_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConv);
			VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConv);
			VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
			VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
			VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
			VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
        }
    }
}
