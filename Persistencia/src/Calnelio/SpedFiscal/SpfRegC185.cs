/*
 * Copies one RegistroC185 record from the FiscalBr library into a flat object of long, string and
 * nullable decimal properties named like the register's fields. The caller supplies the parent ID,
 * the hash and the line number, and every other value comes from the source record. The
 * parameterless constructor builds an empty instance whose properties are set one by one.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC185
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
        public string COD_MOT_REST_COMPL { get; set; }
        public decimal? QUANT_CONV { get; set; }
        public string UNID { get; set; }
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
        /// Leaves every property at its default: 0 for the long fields and null for the string and
        /// decimal? fields.
        /// </summary>
        public SpfRegC185()
        {
        }

        public SpfRegC185(RegistroC185 spedObj, long idPai, long hash, long linha)
        {
            // The constructor takes no ID argument, so ID starts at 0 and any other value must be
            // assigned after construction.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            // Convert.ToString turns a non-string source value into its text form, so these
            // columns always hold strings whatever the source property type.
            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            COD_MOT_REST_COMPL = Convert.ToString(spedObj.CodMotRestCompl);
            // Convert.ToDecimal returns 0 for a null object argument, so a null source value would
            // be stored here as 0, not null.
            QUANT_CONV = Convert.ToDecimal(spedObj.QuantConv);
            UNID = Convert.ToString(spedObj.Unid);
            VL_UNIT_CONV = Convert.ToDecimal(spedObj.VlUnitConv);
            VL_UNIT_ICMS_NA_OPERACAO_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsNaOperacaoConv);
            VL_UNIT_ICMS_OP_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
            VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitBcIcmsStEstoqueConv);
            VL_UNIT_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitIcmsStEstoqueConv);
            VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Convert.ToDecimal(spedObj.VlUnitFcpIcmsStEstoqueConv);
            VL_UNIT_ICMS_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitIcmsStConvRest);
            VL_UNIT_FCP_ST_CONV_REST = Convert.ToDecimal(spedObj.VlUnitFcpStConvRest);
            VL_UNIT_ICMS_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitIcmsStConvCompl);
            VL_UNIT_FCP_ST_CONV_COMPL = Convert.ToDecimal(spedObj.VlUnitFcpStConvCompl);
        }
    }
}
