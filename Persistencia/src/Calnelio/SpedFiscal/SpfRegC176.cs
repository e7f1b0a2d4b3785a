/*
 * Maps one C176 record from the FiscalBr EFD Fiscal model into a flat row of nullable columns plus
 * four bookkeeping values. The mapping constructor copies the record's first group of fields and
 * fills every later column with an empty string or zero, whatever the source holds. ID always
 * starts at 0, and the parent link, line and hash come from the caller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC176
    {
        /// <summary>
        /// The mapping constructor sets this to 0; ID_PAI, LINHA and HASH are taken unchanged from
        /// its idPai, linha and hash arguments.
        /// </summary>
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        public string REG { get; set; }
        public string COD_MOD_ULT_E { get; set; }
        public string NUM_DOC_ULT_E { get; set; }
        public string SER_ULT_E { get; set; }
        public DateTime? DT_ULT_E { get; set; }
        public string COD_PART_ULT_E { get; set; }
        public decimal? QUANT_ULT_E { get; set; }
        public decimal? VL_UNIT_ULT_E { get; set; }
        public decimal? VL_UNIT_BC_ST { get; set; }
        public string CHAVE_NFE_ULT_E { get; set; }
        public string NUM_ITEM_ULT_E { get; set; }
        public decimal? VL_UNIT_BC_ICMS_ULT_E { get; set; }
        public decimal? ALIQ_ICMS_ULT_E { get; set; }
        public decimal? VL_UNIT_LIMITE_BC_ICMS_ULT_E { get; set; }
        public decimal? VL_UNIT_ICMS_ULT_E { get; set; }
        public decimal? ALIQ_ST_ULT_E { get; set; }
        public decimal? VL_UNIT_RES { get; set; }
        public string COD_RESP_RET { get; set; }
        public string COD_MOT_RES { get; set; }
        public string CHAVE_NFE_RET { get; set; }
        public string COD_PART_NFE_RET { get; set; }
        public string SER_NFE_RET { get; set; }
        public string NUM_NFE_RET { get; set; }
        public string ITEM_NFE_RET { get; set; }
        public string COD_DA { get; set; }
        public string NUM_DA { get; set; }
        public decimal? VL_UNIT_RES_FCP_ST { get; set; }

        /// <summary>
        /// Leaves every property at its default: null for the strings and nullable columns, and
        /// zero for the four long values.
        /// </summary>
        public SpfRegC176()
        {
        }

        /// <summary>
        /// Fills the row in two parts: the fields up to VL_UNIT_BC_ST are read from spedObj, and
        /// the rest get fixed defaults.
        /// </summary>
        public SpfRegC176(RegistroC176 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            // Each text field goes through Convert.ToString, so the column is set from the source
            // value's string form.
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_MOD_ULT_E = Convert.ToString(spedObj.CodModUltE);
            this.NUM_DOC_ULT_E = Convert.ToString(spedObj.NumDocUltE);
            this.SER_ULT_E = Convert.ToString(spedObj.SerUltE);
            // The date is assigned directly, so a null source date stays null here.
            this.DT_ULT_E = spedObj.DtUltE;
            this.COD_PART_ULT_E = Convert.ToString(spedObj.CodPartUltE);
            // Quantity and the two unit values are converted with Convert.ToDecimal before being
            // stored in the nullable columns.
            this.QUANT_ULT_E = Convert.ToDecimal(spedObj.QuantUltE);
            this.VL_UNIT_ULT_E = Convert.ToDecimal(spedObj.VlUnitUltE);
            this.VL_UNIT_BC_ST = Convert.ToDecimal(spedObj.VlUnitBcSt);
            // From here to the end, no value is read from spedObj: text columns become
            // string.Empty and decimal columns become 0m.
            this.CHAVE_NFE_ULT_E = string.Empty;
            this.NUM_ITEM_ULT_E = string.Empty;
            this.VL_UNIT_BC_ICMS_ULT_E = 0m;
            this.ALIQ_ICMS_ULT_E = 0m;
            this.VL_UNIT_LIMITE_BC_ICMS_ULT_E = 0m;
            this.VL_UNIT_ICMS_ULT_E = 0m;
            this.ALIQ_ST_ULT_E = 0m;
            this.VL_UNIT_RES = 0m;
            this.COD_RESP_RET = string.Empty;
            this.COD_MOT_RES = string.Empty;
            this.CHAVE_NFE_RET = string.Empty;
            this.COD_PART_NFE_RET = string.Empty;
            this.SER_NFE_RET = string.Empty;
            this.NUM_NFE_RET = string.Empty;
            this.ITEM_NFE_RET = string.Empty;
            this.COD_DA = string.Empty;
            this.NUM_DA = string.Empty;
            this.VL_UNIT_RES_FCP_ST = 0m;
        }
    }
}
