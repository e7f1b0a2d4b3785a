/*
 * Holds one row of C321 data and can be built from a FiscalBr RegistroC321 record, copying its
 * fields and adding the parent id, hash and line number that the caller passes in.
 */
using System;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC321
    {
        public SpfRegC321() { }
        /// <summary>
        /// ID starts at 0. Only ID_PAI, HASH and LINHA come from the arguments; every other field
        /// is copied from the record through Convert.
        /// </summary>
        public SpfRegC321(RegistroC321 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_ITEM = Convert.ToString(spedObj.CodItem);
            // Convert.ToDecimal returns 0 for a null argument, so these nullable properties hold 0
            // rather than null when the record leaves a value empty.
            this.QTD = Convert.ToDecimal(spedObj.Qtd);
            this.UNID = Convert.ToString(spedObj.Unid);
            this.VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
        }
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public decimal? VL_DESC { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }
    }
}
