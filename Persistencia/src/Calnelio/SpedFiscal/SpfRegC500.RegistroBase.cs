/*
 * Builds a SpfRegC500 from a FiscalBr RegistroC500 in the same way as the C490 mapping: the parent
 * id, hash and line come from the arguments, and ID is 0. Most codes pass through Convert.ToString
 * and most amounts through Convert.ToDecimal, so those amounts are never null afterwards. Several
 * fields at the end are not read from spedObj at all and get fixed values instead.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    public partial class SpfRegC500
    {
        public SpfRegC500()
        {
        }

        public SpfRegC500(FiscalBr.EFDFiscal.BlocoC.RegistroC500 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_OPER = Convert.ToString(spedObj.IndOper);
            this.IND_EMIT = Convert.ToString(spedObj.IndEmit);
            this.COD_PART = Convert.ToString(spedObj.CodPart);
            this.COD_MOD = Convert.ToString(spedObj.CodMod);
            this.COD_SIT = Convert.ToString(spedObj.CodSit);
            this.SER = Convert.ToString(spedObj.Ser);
            this.SUB = Convert.ToString(spedObj.Sub);
            this.COD_CONS = Convert.ToString(spedObj.CodCons);
            this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
            // The two dates are assigned without any conversion, so DtDoc and DtEs must be
            // assignable to DateTime? and keep their values exactly, including null.
            this.DT_DOC = spedObj.DtDoc;
            this.DT_E_S = spedObj.DtEs;
            this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
            this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
            this.VL_FORN = Convert.ToDecimal(spedObj.VlForn);
            this.VL_SERV_NT = Convert.ToDecimal(spedObj.VlServNt);
            this.VL_TERC = Convert.ToDecimal(spedObj.VlTerc);
            this.VL_DA = Convert.ToDecimal(spedObj.VlDa);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            this.VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            this.COD_INF = Convert.ToString(spedObj.CodInf);
            this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
            this.VL_COFINS = Convert.ToDecimal(spedObj.VlCofins);
            this.TP_LIGACAO = Convert.ToString(spedObj.TpLigacao);
            this.COD_GRUPO_TENSAO = Convert.ToString(spedObj.CodGrupoTensao);
            this.CHV_DOCE = Convert.ToString(spedObj.ChvDoce);
            this.FIN_DOCE = Convert.ToString(spedObj.FinDoce);
            this.CHV_DOCE_REF = Convert.ToString(spedObj.ChvDoceRef);
            this.IND_DEST = Convert.ToString(spedObj.IndDest);
            this.COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
            this.COD_CTA = Convert.ToString(spedObj.CodCta);
            // These five reference fields are not taken from spedObj; each is set from
            // String.Empty through Convert.ToString, so they start as empty strings rather than
            // null.
            this.COD_MOD_DOC_REF = Convert.ToString(String.Empty);
            this.HASH_DOC_REF = Convert.ToString(String.Empty);
            this.SER_DOC_REF = Convert.ToString(String.Empty);
            this.NUM_DOC_REF = Convert.ToString(String.Empty);
            this.MES_DOC_REF = Convert.ToString(String.Empty);
            // ENER_INJET and OUTRAS_DED also do not come from spedObj and are set to 0 rather than
            // left null.
            this.ENER_INJET = 0;
            this.OUTRAS_DED = 0;

        }
    }
}
