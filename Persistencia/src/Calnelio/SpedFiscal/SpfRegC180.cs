/*
 * Holds one C180 record as typed properties named after table columns, with ID, ID_PAI, LINHA and
 * HASH kept beside the record fields. The empty constructor serves object initializers, and the
 * other copies a FiscalBr RegistroC180 through System.Convert.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC180
    {
            /// <summary>
            /// Set to 0 by the copying constructor, before any database assigns a value.
            /// </summary>
            public long ID { get; set; }
            public long ID_PAI { get; set; }
            public long LINHA { get; set; }
            public long HASH { get; set; }
            public string REG { get; set; }
            public string COD_RESP_RET { get; set; }
            public decimal? QUANT_CONV { get; set; }
            public string UNID { get; set; }
            public decimal? VL_UNIT_CONV { get; set; }
            public decimal? VL_UNIT_ICMS_OP_CONV { get; set; }
            public decimal? VL_UNIT_BC_ICMS_ST_CONV { get; set; }
            public decimal? VL_UNIT_ICMS_ST_CONV { get; set; }
            public decimal? VL_UNIT_FCP_ST_CONV { get; set; }
            public string COD_DA { get; set; }
            public string NUM_DA { get; set; }

            public SpfRegC180()
            {
            }

            /// <summary>
            /// idPai, hash and linha come from the caller, not from spedObj; every other property
            /// is converted from the matching spedObj member.
            /// </summary>
            public SpfRegC180(RegistroC180 spedObj, long idPai, long hash, long linha)
            {
                ID = 0;
                ID_PAI = idPai;
                LINHA = linha;
                HASH = hash;
                REG = System.Convert.ToString(spedObj.Reg);
                COD_RESP_RET = System.Convert.ToString(spedObj.CodRespRet);
                // Convert.ToDecimal returns a plain decimal, so after this constructor these
                // nullable amounts are never null; a failed conversion throws instead.
                QUANT_CONV = System.Convert.ToDecimal(spedObj.QuantConv);
                UNID = System.Convert.ToString(spedObj.Unid);
                VL_UNIT_CONV = System.Convert.ToDecimal(spedObj.VlUnitConv);
                VL_UNIT_ICMS_OP_CONV = System.Convert.ToDecimal(spedObj.VlUnitIcmsOpConv);
                VL_UNIT_BC_ICMS_ST_CONV = System.Convert.ToDecimal(spedObj.VlUnitBcIcmsStConv);
                VL_UNIT_ICMS_ST_CONV = System.Convert.ToDecimal(spedObj.VlUnitIcmsStConv);
                VL_UNIT_FCP_ST_CONV = System.Convert.ToDecimal(spedObj.VlUnitFcpStConv);
                COD_DA = System.Convert.ToString(spedObj.CodDa);
                NUM_DA = System.Convert.ToString(spedObj.NumDa);
            }
    }
}
