/*
 * Holds the values of one B020 record in upper-case properties, with strings for codes, DateTime?
 * for the document date and Decimal? for the amounts. An instance is either created empty or
 * filled from a parsed FiscalBr RegistroB020, together with the parent ID, hash and line number
 * supplied by the caller.
 */
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB020
    {
        #region Prop
        public Int64 ID
        {
            get;
            set;
        }
        public Int64 ID_PAI
        {
            get;
            set;
        }
        public Int64 LINHA
        {
            get;
            set;
        }
        public Int64 HASH
        {
            get;
            set;
        }
        public String REG
        {
            get;
            set;
        }
        public String IND_OPER
        {
            get;
            set;
        }
        public String IND_EMIT
        {
            get;
            set;
        }
        public String COD_PART
        {
            get;
            set;
        }
        public String COD_MOD
        {
            get;
            set;
        }
        public String COD_SIT
        {
            get;
            set;
        }
        public String SER
        {
            get;
            set;
        }
        public String NUM_DOC
        {
            get;
            set;
        }
        public String CHV_NFE
        {
            get;
            set;
        }
        public DateTime? DT_DOC
        {
            get;
            set;
        }
        public String COD_MUN_SERV
        {
            get;
            set;
        }
        public Decimal? VL_CONT
        {
            get;
            set;
        }
        public Decimal? VL_MAT_TERC
        {
            get;
            set;
        }
        public Decimal? VL_SUB
        {
            get;
            set;
        }
        public Decimal? VL_ISNT_ISS
        {
            get;
            set;
        }
        public Decimal? VL_DED_BC
        {
            get;
            set;
        }
        public Decimal? VL_BC_ISS
        {
            get;
            set;
        }
        public Decimal? VL_BC_ISS_RT
        {
            get;
            set;
        }
        public Decimal? VL_ISS_RT
        {
            get;
            set;
        }
        public Decimal? VL_ISS
        {
            get;
            set;
        }
        public String COD_INF_OBS
        {
            get;
            set;
        }
        #endregion
        #region Constructors
        public SpfRegB020()
        {
        }
        /// <summary>
        /// Copies a parsed RegistroB020 into this shape. ID is set to 0 and the caller supplies
        /// idPai, hash and linha, since the parsed object carries none of them.
        /// </summary>
        public SpfRegB020(FiscalBr.EFDFiscal.BlocoB.RegistroB020 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
			HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_OPER = Convert.ToString(spedObj.IndOper);
            IND_EMIT = Convert.ToString(spedObj.IndEmit);
            // COD_PART is copied from the parsed object.
            COD_PART = Convert.ToString(spedObj.CodPart);
            COD_MOD = Convert.ToString(spedObj.CodMod);
            COD_SIT = Convert.ToString(spedObj.CodSit);
            SER = Convert.ToString(spedObj.Ser);
            NUM_DOC = Convert.ToString(spedObj.NumDoc);
            CHV_NFE = Convert.ToString(spedObj.ChvNfe);
            // DT_DOC is assigned directly rather than converted, so it keeps whatever date the
            // parsed object holds.
            DT_DOC = spedObj.DtDoc;
            COD_MUN_SERV = Convert.ToString(spedObj.CodMunServ);
            // Convert.ToDecimal always returns a plain decimal, so after this constructor VL_CONT
            // and the other eight amount properties always hold a value and are never null,
            // despite their Decimal? type.
            VL_CONT = Convert.ToDecimal(spedObj.VlCont);
            VL_MAT_TERC = Convert.ToDecimal(spedObj.VlMatTerc);
            VL_SUB = Convert.ToDecimal(spedObj.VlSub);
            VL_ISNT_ISS = Convert.ToDecimal(spedObj.VlIsntIss);
            VL_DED_BC = Convert.ToDecimal(spedObj.VlDedBc);
            VL_BC_ISS = Convert.ToDecimal(spedObj.VlBcIss);
            VL_BC_ISS_RT = Convert.ToDecimal(spedObj.VlBcIssRt);
            VL_ISS_RT = Convert.ToDecimal(spedObj.VlIssRt);
            VL_ISS = Convert.ToDecimal(spedObj.VlIss);
            // COD_INF_OBS goes through Convert.ToString like the other code fields, so every
            // string property is set from the parsed object rather than left at its default.
            COD_INF_OBS = Convert.ToString(spedObj.CodInfObs);
        }
        #endregion
    }
}
