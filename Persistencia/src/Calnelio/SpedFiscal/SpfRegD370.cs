/*
 * Flat row form of a D370 record, built empty or copied from a parsed RegistroD370 with the parent
 * ID, hash and line number passed in by the caller, in the same shape as SpfRegD365.
 */
using System;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD370
    {
        public SpfRegD370()
        {
        }

        public SpfRegD370(FiscalBr.EFDFiscal.BlocoD.RegistroD370 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
            // Each Convert.ToDecimal returns a plain decimal, so VL_SERV, VL_BC_ICMS and VL_ICMS
            // are never null after this constructor even though the properties allow it.
            VL_SERV = Convert.ToDecimal(spedObj.VlServ);
            QTD_BILH = Convert.ToString(spedObj.QtdBilh);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
        }


        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string? COD_MUN_ORIG { get; set; }
        public decimal? VL_SERV { get; set; }
        public string? QTD_BILH { get; set; }
        public decimal? VL_BC_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }
    }
}
