/*
 * Holds one G001 record as a flat row for persistence. The constructor copies Reg and IndMov from
 * the FiscalBr RegistroG001 object as text and takes ID_PAI, LINHA and HASH from the caller.
 */
using System;
using FiscalBr.EFDFiscal.BlocoG;
using RegistroG001Sped = FiscalBr.EFDFiscal.BlocoG.RegistroG001;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegG001
    {
        #region PROPRIEDADES

        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_MOV { get; set; }
        #endregion PROPRIEDADES

        #region Construtores
        public SpfRegG001() { }
        public SpfRegG001(RegistroG001Sped spedObj, long idPai, long hash, long linha)
        {
            // ID starts at 0 until the row is stored.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_MOV = Convert.ToString(spedObj.IndMov);
        }
        #endregion Construtores

    }
}
