/*
 * Holds one G140 record in the shape of its table row: the SPED fields plus ID, ID_PAI, LINHA and
 * HASH. The second constructor copies a FiscalBr RegistroG140 into it, with idPai, hash and linha
 * supplied by the caller.
 */
using FiscalBr.EFDFiscal.BlocoG;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegG140
    {
        public long ID { get; set; }    
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_ITEM { get; set; }
        public string COD_ITEM { get; set; }
        public decimal? QTDE { get; set; }
        public string UNID { get; set; }
        public decimal? VL_ICMS_OP_APLICADO { get; set; }
        public decimal? VL_ICMS_ST_APLICADO { get; set; }
        public decimal? VL_ICMS_FRT_APLICADO { get; set; }
        public decimal? VL_ICMS_DIF_APLICADO { get; set; }

        public SpfRegG140(){}

        public SpfRegG140(RegistroG140 spedObj, long idPai, long hash, long linha)
        {
            // ID is set to 0 and is not taken from spedObj.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_ITEM = Convert.ToString(spedObj.NumItem);
            COD_ITEM = Convert.ToString(spedObj.CodItem);
            // Convert.ToDecimal returns a non-nullable decimal, so after this constructor QTDE and
            // the four VL_ICMS values are never null. They are null only when the parameterless
            // constructor is used.
            QTDE = Convert.ToDecimal(spedObj.Qtde);
            UNID = Convert.ToString(spedObj.Unid);
            VL_ICMS_OP_APLICADO = Convert.ToDecimal(spedObj.VlIcmsOpAplicado);
            VL_ICMS_ST_APLICADO = Convert.ToDecimal(spedObj.VlIcmsStAplicado);
            VL_ICMS_FRT_APLICADO = Convert.ToDecimal(spedObj.VlIcmsFrtAplicado);
            VL_ICMS_DIF_APLICADO = Convert.ToDecimal(spedObj.VlIcmsDifAplicado);
        }
    }
}
