/*
 * Holds one row of SpfRegB470 data: identity and parent link, line number, hash, register code and
 * fourteen nullable decimal amounts. The parameterless constructor leaves every field at its
 * default for filling by hand or by a mapper. The other constructor copies a
 * FiscalBr.EFDFiscal.BlocoB.RegistroB470 into the fields and takes the parent id, hash and line
 * number from the caller.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB470
    {
        public long ID { get; set; }

        public long ID_PAI { get; set; }

        public long LINHA { get; set; }

        public long HASH { get; set; }

        public string REG { get; set; }

        public Decimal? VL_CONT { get; set; }

        public Decimal? VL_MAT_TERC { get; set; }

        public Decimal? VL_MAT_PROP { get; set; }

        public Decimal? VL_SUB { get; set; }

        public Decimal? VL_ISNT { get; set; }

        public Decimal? VL_DED_BC { get; set; }

        public Decimal? VL_BC_ISS { get; set; }

        public Decimal? VL_BC_ISS_RT { get; set; }

        public Decimal? VL_ISS { get; set; }

        public Decimal? VL_ISS_RT { get; set; }

        public Decimal? VL_DED { get; set; }

        public Decimal? VL_ISS_REC { get; set; }

        public Decimal? VL_ISS_ST { get; set; }

        public Decimal? VL_ISS_REC_UNI { get; set; }

        public SpfRegB470()
        {

        }

        public SpfRegB470(FiscalBr.EFDFiscal.BlocoB.RegistroB470 spedObj, long idPai, long hash, long linha)
        {
            // ID is set to 0 and ID_PAI, LINHA and HASH come from the arguments, not from spedObj.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDecimal always returns a decimal, so after this constructor none of the
            // amount properties is null even though their type allows it.
            VL_CONT = Convert.ToDecimal(spedObj.VlCont);
            VL_MAT_TERC = Convert.ToDecimal(spedObj.VlMatTerc);
            VL_MAT_PROP = Convert.ToDecimal(spedObj.VlMatProp);
            VL_SUB = Convert.ToDecimal(spedObj.VlSub);
            VL_ISNT = Convert.ToDecimal(spedObj.VlIsnt);
            VL_DED_BC = Convert.ToDecimal(spedObj.VlDedBc);
            VL_BC_ISS = Convert.ToDecimal(spedObj.VlBcIss);
            VL_BC_ISS_RT = Convert.ToDecimal(spedObj.VlBcIssRt);
            VL_ISS = Convert.ToDecimal(spedObj.VlIss);
            VL_ISS_RT = Convert.ToDecimal(spedObj.VlIssRt);
            VL_DED = Convert.ToDecimal(spedObj.VlDed);
            VL_ISS_REC = Convert.ToDecimal(spedObj.VlIssRec);
            VL_ISS_ST = Convert.ToDecimal(spedObj.VlIssSt);
            VL_ISS_REC_UNI = Convert.ToDecimal(spedObj.VlIssRecUni);
        }
    }
}
