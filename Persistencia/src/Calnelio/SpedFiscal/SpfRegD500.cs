/*
 * Holds one D500 record from the FiscalBr EFD Fiscal model as a flat row of strings, nullable
 * dates and nullable decimals, plus columns for a parent id, a line number and a hash. The mapping
 * constructor reads the record's fields one by one and converts each into its matching property
 * with System.Convert. The parameterless constructor leaves every property at its default.
 */
using System.ComponentModel.DataAnnotations.Schema;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{

    public class SpfRegD500
    {
        #region CAMPOS

        /// <summary>
        /// These four columns don't come from the D500 record: the mapping constructor takes
        /// ParentId, LINHA and HASH from its arguments and sets ID to 0.
        /// </summary>
        public long ID { get; set; }
        public long ParentId { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }

        public string REG { get; set; }                 //Texto  	4	 - 
        public string IND_OPER { get; set; }            //Texto  	1	 - 
        public string IND_EMIT { get; set; }            //Texto  	1	 - 
        public string COD_PART { get; set; }            //Texto  	60	 - 
        public string COD_MOD { get; set; }             //Texto  	2	 - 
        /// <summary>
        /// Filled from the record's CodSit. Some properties here use English names while others
        /// keep the record's field names, so the mapping constructor shows which source field feeds
        /// each.
        /// </summary>
        public string DocumentSituationCode { get; set; }             //Numérico  	2	 - 
        public string Series { get; set; }                 //Texto  	4	 - 
        public string SUB { get; set; }                 //Texto  	3	 - 
        public string NUM_DOC { get; set; }             //Texto  	20	 - 
        public System.Nullable<System.DateTime> DT_DOC { get; set; }//Data  	8	 - 
        public System.Nullable<System.DateTime> ServiceDate { get; set; }//Data  	8	 - 
        public System.Nullable<decimal> VL_DOC { get; set; }      //Numérico 16 2 - 
        public System.Nullable<decimal> VL_DESC { get; set; }     //Numérico 16 2 - 
        public System.Nullable<decimal> VL_SERV { get; set; }     //Numérico 16 2 - 
        public System.Nullable<decimal> VL_SERV_NT { get; set; }  //Numérico 16 2 - 
        public System.Nullable<decimal> VL_TERC { get; set; }     //Numérico 16 2 - 
        public System.Nullable<decimal> OtherExpensesAmount { get; set; }       //Numérico 16 2 - 
        public System.Nullable<decimal> VL_BC_ICMS { get; set; }  //Numérico 16 2 - 
        public System.Nullable<decimal> VL_ICMS { get; set; }     //Numérico 16 2 - 
        public string InformationCode { get; set; }             //Texto	6	 - 
        public System.Nullable<decimal> PisAmount { get; set; }      //Numérico 16 2 - 
        public System.Nullable<decimal> VL_COFINS { get; set; }   //Numérico 16 2 - 
        public string AccountCode { get; set; }             //Texto  	-	 - 
        public string TP_ASSINANTE { get; set; }        //Numérico  	1	 - 

        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// Leaves every string and nullable property null and the four long columns at 0.
        /// </summary>
        public SpfRegD500() { }

        /// <summary>
        /// Copies the record into this row field by field and keeps no reference to spedObj. idPai
        /// becomes ParentId.
        /// </summary>
        public SpfRegD500(RegistroD500 spedObj, long idPai, long hash, long linha)
        {
            // ID is set to 0 whatever the record holds.
            ID = 0;
            ParentId = idPai;
            LINHA = linha;
            HASH = hash;
            
            REG = System.Convert.ToString(spedObj.Reg);
            IND_OPER = System.Convert.ToString(spedObj.IndOper);
            IND_EMIT = System.Convert.ToString(spedObj.IndEmit);
            COD_PART = System.Convert.ToString(spedObj.CodPart);
            COD_MOD = System.Convert.ToString(spedObj.CodMod);
            DocumentSituationCode = System.Convert.ToString(spedObj.CodSit);
            Series = System.Convert.ToString(spedObj.Ser);
            SUB = System.Convert.ToString(spedObj.Sub);
            NUM_DOC = System.Convert.ToString(spedObj.NumDoc);
            // Convert.ToDateTime on a null object yields DateTime.MinValue, not null, so a null
            // source date is kept as null in these nullable columns instead of being converted.
            DT_DOC = spedObj.DtDoc == null ? (System.DateTime?)null : System.Convert.ToDateTime(spedObj.DtDoc);
            // ServiceDate is fed from the record's DtAP, with the same null handling as DT_DOC.
            ServiceDate = spedObj.DtAP == null ? (System.DateTime?)null : System.Convert.ToDateTime(spedObj.DtAP);
            // Unlike the dates above, amounts are converted without a null check.
            // Convert.ToDecimal returns 0 for a null object, so a missing source amount that
            // arrives as null is stored as 0 in these nullable columns rather than null. For
            // example, a null VlDesc gives VL_DESC = 0.
            VL_DOC = System.Convert.ToDecimal(spedObj.VlDoc);
            VL_DESC = System.Convert.ToDecimal(spedObj.VlDesc);
            VL_SERV = System.Convert.ToDecimal(spedObj.VlServ);
            VL_SERV_NT = System.Convert.ToDecimal(spedObj.VlServNt);
            VL_TERC = System.Convert.ToDecimal(spedObj.VlTerc);
            // OtherExpensesAmount is fed from the record's VlDa.
            OtherExpensesAmount = System.Convert.ToDecimal(spedObj.VlDa);
            VL_BC_ICMS = System.Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = System.Convert.ToDecimal(spedObj.VlIcms);
            InformationCode = System.Convert.ToString(spedObj.CodInf);
            // PisAmount is fed from VlPis, and the next line feeds VL_COFINS from VlCofins.
            PisAmount = System.Convert.ToDecimal(spedObj.VlPis);
            VL_COFINS = System.Convert.ToDecimal(spedObj.VlCofins);
            AccountCode = System.Convert.ToString(spedObj.CodCta);
            TP_ASSINANTE = System.Convert.ToString(spedObj.TpAssinante);
        }

        #endregion       
    }
}
