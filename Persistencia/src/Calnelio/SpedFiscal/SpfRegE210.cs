/*
 * Holds one E210 record as flat properties named like columns and converts a FiscalBr RegistroE210
 * into that shape. The parameterless constructor serves object initializers, while the
 * four-argument one copies every field of the parsed record and takes the parent ID, hash and line
 * number from the caller.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE210
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_MOV_ST { get; set; }
        public decimal? VL_SLD_CRED_ANT_ST { get; set; }
        public decimal? VL_DEVOL_ST { get; set; }
        public decimal? VL_RESSARC_ST { get; set; }
        public decimal? VL_OUT_CRED_ST { get; set; }
        public decimal? VL_AJ_CREDITOS_ST { get; set; }
        public decimal? VL_RETENCAO_ST { get; set; }
        public decimal? VL_OUT_DEB_ST { get; set; }
        public decimal? VL_AJ_DEBITOS_ST { get; set; }
        public decimal? VL_SLD_DEV_ANT_ST { get; set; }
        public decimal? VL_DEDUCOES_ST { get; set; }
        public decimal? VL_ICMS_RECOL_ST { get; set; }
        public decimal? VL_SLD_CRED_ST_TRANSPORTAR { get; set; }
        public decimal? DEB_ESP_ST { get; set; }
        public SpfRegE210()
        {
        }

        /// <summary>
        /// ID starts at 0, while idPai, hash and linha come from the caller and not from spedObj.
        /// </summary>
        public SpfRegE210(RegistroE210 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_MOV_ST = Convert.ToString(spedObj.IndMovSt);
            // Convert.ToDecimal turns a null source into 0, so values built here are never null
            // even though the properties are nullable, and a missing amount ends up looking the
            // same as a zero amount.
            this.VL_SLD_CRED_ANT_ST = Convert.ToDecimal(spedObj.VlSldCredAntSt);
            this.VL_DEVOL_ST = Convert.ToDecimal(spedObj.VlDevolSt);
            this.VL_RESSARC_ST = Convert.ToDecimal(spedObj.VlRessarcSt);
            this.VL_OUT_CRED_ST = Convert.ToDecimal(spedObj.VlOutCredSt);
            this.VL_AJ_CREDITOS_ST = Convert.ToDecimal(spedObj.VlAjCreditosSt);
            this.VL_RETENCAO_ST = Convert.ToDecimal(spedObj.VlRetencaoSt);
            this.VL_OUT_DEB_ST = Convert.ToDecimal(spedObj.VlOutDebSt);
            this.VL_AJ_DEBITOS_ST = Convert.ToDecimal(spedObj.VlAjDebitosSt);
            this.VL_SLD_DEV_ANT_ST = Convert.ToDecimal(spedObj.VlSldDevAntSt);
            this.VL_DEDUCOES_ST = Convert.ToDecimal(spedObj.VlDeducoesSt);
            this.VL_ICMS_RECOL_ST = Convert.ToDecimal(spedObj.VlIcmsRecolSt);
            this.VL_SLD_CRED_ST_TRANSPORTAR = Convert.ToDecimal(spedObj.VlSldCredStTransportar);
            this.DEB_ESP_ST = Convert.ToDecimal(spedObj.DebEspSt);
        }
    }
}
