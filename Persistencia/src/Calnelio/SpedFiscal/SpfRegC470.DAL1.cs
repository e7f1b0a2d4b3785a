/*
 * Holds one C470 item row in the column shape used for persistence, along with a constructor that
 * copies a FiscalBr RegistroC470 and adds the parent ID, hash and line number supplied by the
 * caller.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC470
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string REG { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTD { get; set; }
        public decimal? QTD_CANC { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ITEM { get; set; }
        public string CST_ICMS { get; set; }
        public string CFOP { get; set; }
        public decimal? ALIQ_ICMS { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }


        #region Construtor

        /// <summary>
        /// The parameterless constructor leaves every property at its default: numeric keys 0,
        /// strings and nullable decimals null.
        /// </summary>
        public SpfRegC470() { }

        /// <summary>
        /// ID is set to 0 and the three key values come from the arguments. Convert.ToDecimal turns
        /// a null source value into 0, so after this constructor QTD, QTD_CANC, VL_ITEM, ALIQ_ICMS,
        /// VL_PIS and VL_COFINS hold 0 rather than null.
        /// </summary>
        public SpfRegC470(RegistroC470 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.COD_ITEM = Convert.ToString(spedObj.CodItem);
            this.QTD = Convert.ToDecimal(spedObj.Qtd);
            this.QTD_CANC = Convert.ToDecimal(spedObj.QtdCanc);
            this.UNID = Convert.ToString(spedObj.Unid);
            this.VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
            this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
            this.CFOP = Convert.ToString(spedObj.Cfop);
            this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
        }
        #endregion
    }
}
