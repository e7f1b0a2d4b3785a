/*
 * Holds one G110 record as a flat row for persistence. The constructor copies the FiscalBr
 * RegistroG110 fields into properties, converting dates with Convert.ToDateTime and amounts with
 * Convert.ToDecimal, and takes ID_PAI, LINHA and HASH from the caller. The parameterless
 * constructor leaves every nullable property null.
 */
using System;
using FiscalBr.EFDFiscal.BlocoG;
using RegistroG110Sped = FiscalBr.EFDFiscal.BlocoG.RegistroG110;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegG110
    {
        #region PROPRIEDADES

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public DateTime? DT_INI { get; set; }
        public DateTime? DT_FIN { get; set; }
        public decimal? SALDO_IN_ICMS { get; set; }
        public decimal? SOM_PARC { get; set; }
        public decimal? VL_TRIB_EXP { get; set; }
        public decimal? VL_TOTAL { get; set; }
        public decimal? IND_PER_SAI { get; set; }
        public decimal? ICMS_APROP { get; set; }
        public decimal? SOM_ICMS_OC { get; set; }
        #endregion PROPRIEDADES

        #region Construtores
        public SpfRegG110() { }
        public SpfRegG110(RegistroG110Sped spedObj, long idPai, long hash, long linha)
        {
            // ID stays 0 until the database assigns one.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // Convert.ToDateTime and Convert.ToDecimal return non-nullable values. An instance
            // built by this constructor therefore never has a null date or amount, even though the
            // properties allow null.
            DT_INI = Convert.ToDateTime(spedObj.DtIni);
            DT_FIN = Convert.ToDateTime(spedObj.DtFin);
            SALDO_IN_ICMS = Convert.ToDecimal(spedObj.SaldoInIcms);
            SOM_PARC = Convert.ToDecimal(spedObj.SomParc);
            VL_TRIB_EXP = Convert.ToDecimal(spedObj.VlTribExp);
            VL_TOTAL = Convert.ToDecimal(spedObj.VlTotal);
            IND_PER_SAI = Convert.ToDecimal(spedObj.IndPerSai);
            ICMS_APROP = Convert.ToDecimal(spedObj.IcmsAprop);
            SOM_ICMS_OC = Convert.ToDecimal(spedObj.SomIcmsOc);
        }
        #endregion Construtores

    }
}
