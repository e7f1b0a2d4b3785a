/*
 * Holds the REG and IND_MOV values of a FiscalBr Registro0001 with caller-supplied ID_PAI, HASH
 * and LINHA, built either empty or by copying from that object.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0001
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
        public string REG { get; set; }
        public string IND_MOV { get; set; }
        public SpfReg0001() { }

        public SpfReg0001(FiscalBr.EFDFiscal.Bloco0.Registro0001 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
            // ID is left at 0 here; only a caller sets it.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            IND_MOV = Convert.ToString(spedObj.IndMov);
        }
    }
}
