/*
 * Holds one D100 record of the EFD Fiscal file as a flat row, with one property per field plus the
 * ID, ID_PAI, LINHA and HASH columns. The second constructor copies a FiscalBr RegistroD100 field
 * by field. It converts each value to a string, nullable date or decimal, takes ID_PAI, LINHA and
 * HASH from its arguments, and leaves ID at 0.
 */
using System;
using Microsoft.Data.SqlClient;

using Modelo;

using FiscalBr.EFDFiscal.BlocoD;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD100
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_OPER { get; set; }
        public string IND_EMIT { get; set; }
        public string COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public string COD_SIT { get; set; }
        public string SER { get; set; }
        public string SUB { get; set; }
        public string NUM_DOC { get; set; }
        public string CHV_CTE { get; set; }
        public DateTime? DT_DOC { get; set; }
        public DateTime? DT_A_P { get; set; }
        public string TP_CT_E { get; set; }
        public string CHV_CTE_REF { get; set; }
        /// <summary>
        /// These amounts are declared nullable, but the mapping constructor fills them through
        /// Convert.ToDecimal, which never returns null.
        /// </summary>
        public decimal? VL_DOC { get; set; }
        public decimal? VL_DESC { get; set; }
        public string IND_FRT { get; set; }
        public decimal? VL_SERV { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
        public decimal? VL_NT { get; set; }
        public string COD_INF { get; set; }
        public string COD_CTA { get; set; }
        public string COD_MUN_ORIG { get; set; }
        public string COD_MUN_DEST { get; set; }

        /// <summary>
        /// The parameterless constructor leaves every property at its default: ID, ID_PAI, LINHA
        /// and HASH at 0, and strings, dates and amounts null.
        /// </summary>
        public SpfRegD100()
        {
        }

        // Construtor a partir do RegistroD100
        public SpfRegD100(RegistroD100 spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0, and the three positional values come from the caller rather than
            // from spedObj, so the same record can be stored under any ID_PAI, LINHA and HASH.
            this.ID = 0;
            this.ID_PAI = idPai; // preenchido com o idPai passado como parâmetro
            this.LINHA = linha; // linha passada como parâmetro
            this.HASH = hash; // hash passado como parâmetro
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_OPER = Convert.ToString(spedObj.IndOper);
            this.IND_EMIT = Convert.ToString(spedObj.IndEmit);
            this.COD_PART = Convert.ToString(spedObj.CodPart);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.COD_SIT = Convert.ToString(spedObj.CodSit);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
            this.CHV_CTE = Convert.ToString(spedObj.ChvCte);
            // Convert.ToDateTime of a null object gives DateTime.MinValue, not null, so a null
            // source date is kept as null in these nullable columns instead of being converted.
            this.DT_DOC = spedObj.DtDoc == null ? (DateTime?)null : Convert.ToDateTime(spedObj.DtDoc);
            this.DT_A_P = spedObj.DtAP == null ? (DateTime?)null : Convert.ToDateTime(spedObj.DtAP);
            this.TP_CT_E = Convert.ToString(spedObj.TpCte);
            this.CHV_CTE_REF = Convert.ToString(spedObj.ChvCteRef);
            // Convert.ToDecimal of a null object returns 0. Unlike the dates above, a missing
            // amount therefore becomes 0 rather than null, while a non-null value is converted
            // unchanged.
            this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            this.IND_FRT = Convert.ToString(spedObj.IndFrt);
            this.VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.VL_NT = Convert.ToDecimal(spedObj.VlNt);
            this.COD_INF = Convert.ToString(spedObj.CodInf);
            this.COD_CTA = Convert.ToString(spedObj.CodCta);
            this.COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
            this.COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
        }
    }
}
