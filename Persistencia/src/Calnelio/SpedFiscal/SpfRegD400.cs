/*
 * Holds the field values of a D400 record in a flat form that mirrors a table row, with the parent
 * ID, source line and hash carried alongside. The second constructor copies a FiscalBr
 * RegistroD400 into these properties.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD400
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public string COD_SIT { get; set; }
        public string SER { get; set; }
        public string SUB { get; set; }
        public string NUM_DOC { get; set; }
        public DateTime? DT_DOC { get; set; }
        public decimal? VL_DOC { get; set; }
        public decimal? VL_DESC { get; set; }
        public decimal? VL_SERV { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_PIS { get; set; }
        public decimal? VL_COFINS { get; set; }
        public string COD_CTA { get; set; }

        public SpfRegD400() { }

        /// <summary>
        /// Copies each field through Convert, so text fields become strings and numeric fields
        /// become decimals. ID is set to 0 because nothing in the source object supplies it.
        /// </summary>
        public SpfRegD400(FiscalBr.EFDFiscal.BlocoD.RegistroD400 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_PART = Convert.ToString(spedObj.CodPart);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            COD_SIT = Convert.ToString(spedObj.CodSit);
            SER = Convert.ToString(spedObj.Ser);
            SUB = Convert.ToString(spedObj.Sub);
            NUM_DOC = Convert.ToString(spedObj.NumDoc);
            // Convert turns a null source value into 0 or DateTime.MinValue, so these nullable
            // properties are never left null by this constructor.
            DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
            VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            COD_CTA = Convert.ToString(spedObj.CodCta);
        }
    }
}
