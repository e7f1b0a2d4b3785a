/*
 * Holds one C600 record as table-shaped properties and can be filled from a RegistroC600 object by
 * copying its fields one to one into the matching upper-case properties. The leading fields ID,
 * ID_PAI, LINHA and HASH come from the constructor arguments, not from the source object.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC600
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_MOD { get; set; }
        public string COD_MUN { get; set; }
        public string SER { get; set; }
        public string SUB { get; set; }
        public string COD_CONS { get; set; }
        public string QTD_CONS { get; set; }
        public string QTD_CANC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public decimal? VL_DOC { get; set; }
        public decimal? VL_DESC { get; set; }
        public string CONS { get; set; }
        public decimal? VL_FORN { get; set; }
        public decimal? VL_SERV_NT { get; set; }
        public decimal? VL_TERC { get; set; }
        public decimal? VL_DA { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_BC_ICMS_ST { get; set; }
        public decimal? VL_ICMS_ST { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }

        /// <summary>
        /// Leaves every property at its default: 0 for the long fields and null for the strings,
        /// the date and the decimals.
        /// </summary>
        public SpfRegC600() { }

        /// <summary>
        /// The argument order differs from the property order, since hash comes before linha.
        /// Callers must therefore pass (obj, idPai, hash, linha). ID is set to 0.
        /// </summary>
        public SpfRegC600(RegistroC600 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;

            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.COD_MUN = Convert.ToString(spedObj.CodMun);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.COD_CONS = Convert.ToString(spedObj.CodCons);
            // QTD_CONS and QTD_CANC are kept as strings through Convert.ToString, not as numbers.
            this.QTD_CONS = Convert.ToString(spedObj.QtdCons);
            this.QTD_CANC = Convert.ToString(spedObj.QtdCanc);
            // DT_DOC is the only field copied without a Convert call.
            this.DT_DOC = spedObj.DtDoc;
            // Each amount goes through Convert.ToDecimal, which returns 0 for a null object. A
            // missing source amount would therefore be stored as 0 rather than left null.
            this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            this.CONS = Convert.ToString(spedObj.Cons);
            this.VL_FORN = Convert.ToDecimal(spedObj.VlForn);
            this.VL_SERV_NT = Convert.ToDecimal(spedObj.VlServNt);
            this.VL_TERC = Convert.ToDecimal(spedObj.VlTerc);
            this.VL_DA = Convert.ToDecimal(spedObj.VlDa);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            this.VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
        }
    }
}
