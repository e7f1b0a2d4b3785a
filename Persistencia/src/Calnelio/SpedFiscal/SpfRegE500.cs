/*
 * Holds the fields of one E500 record for persistence. It can be created empty or filled from a
 * FiscalBr RegistroE500 together with the parent ID, hash and line number supplied by the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoE;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE500
    {
        #region attributes

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_APUR { get; set; }
        public DateTime? DT_INI { get; set; }
        public DateTime? DT_FIN { get; set; }

        #endregion

        #region CONSTRUTOR

        public SpfRegE500()
        {

        }

        /// <summary>
        /// Sets ID to 0 for a row not yet inserted. Reg and IndApur are converted with
        /// Convert.ToString, and DtIni and DtFin with Convert.ToDateTime, before being stored in
        /// the nullable properties.
        /// </summary>
        public SpfRegE500(RegistroE500 spedObj, long idPai, long hash, long linha)
        {
            this.ID = 0;
            this.ID_PAI = idPai;
            this.LINHA = linha;
            this.HASH = hash;
            this.REG = Convert.ToString(spedObj.Reg);
            this.IND_APUR = Convert.ToString(spedObj.IndApur);
            this.DT_INI = Convert.ToDateTime(spedObj.DtIni);
            this.DT_FIN = Convert.ToDateTime(spedObj.DtFin);
        }

        #endregion
    }
}
