/*
 * Builds a SpfRegC490 from a FiscalBr RegistroC490, taking the parent id, hash and line number
 * from the arguments and converting each register field to a string or a decimal. ID starts at 0,
 * and Incluir does not send it.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    public partial class SpfRegC490
    {
        public SpfRegC490()
        {
        }

        public SpfRegC490(FiscalBr.EFDFiscal.BlocoC.RegistroC490 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;

            this.REG = Convert.ToString(spedObj.Reg);
            this.CST_ICMS = Convert.ToString(spedObj.CstIcms);
            this.CFOP = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal always yields a decimal value, so this constructor never leaves
            // the four amount properties null.
            this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            this.VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            this.COD_OBS = Convert.ToString(spedObj.CodObs);

        }
    }
}
