/*
 * Holds one SpfReg1922 table row as properties and can be filled from a FiscalBr EFD Fiscal
 * Registro1922.
 */
using System;
using SPED = FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1922
    {
        #region Propriedades
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string NUM_DA { get; set; }
        public string NUM_PROC { get; set; }
        public string IND_PROC { get; set; }
        public string PROCESSO { get; set; }
        public string TXT_COMPL { get; set; }
        #endregion

        public SpfReg1922() { }
        /// <summary>
        /// ID starts at 0 because Incluir does not send it and uses the identity the database
        /// returns. Register fields are converted to text with Convert.ToString. PROCESSO is set to
        /// an empty string, since no register field feeds it.
        /// </summary>
        public SpfReg1922(SPED.Bloco1.Registro1922 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            NUM_DA = Convert.ToString(spedObj.NumDa);
            NUM_PROC = Convert.ToString(spedObj.NumProc);
            IND_PROC = Convert.ToString(spedObj.IndProc);
            PROCESSO = String.Empty;
            TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
        }
    }
}
