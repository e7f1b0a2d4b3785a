/*
 * Holds one H020 record row for persistence. The parameterless constructor is used for loading;
 * the other copies a FiscalBr RegistroH020, and the caller supplies the parent ID, hash and line
 * number.
 */
using FiscalBr.EFDFiscal.BlocoH;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH020
    {

        #region Propriedades

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string CST_ICMS { get; set; }
        public decimal? BL_ICMS { get; set; }
        public decimal? VL_ICMS { get; set; }

        #endregion

        #region Construtores

        public SpfRegH020() { }

        public SpfRegH020(RegistroH020 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            // Convert.ToDecimal gives 0 for a null source, so BL_ICMS and VL_ICMS always hold a
            // number after this constructor.
            decimal baseICMS = Convert.ToDecimal(spedObj.BcIcms);
            BL_ICMS = baseICMS;
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);

        }

        #endregion

    }
}
