/*
 * Flat record that copies a FiscalBr Registro1990, stored alongside the parent id, hash and line
 * number the caller passes in.
 */
using System;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfReg1990
{
    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }

    public string REG { get; set; }

    public string QTD_LIN_1 { get; set; }
    
    public SpfReg1990()
    {
    }
    
    public SpfReg1990(Registro1990 spedObj, long idPai, long hash, long linha)
    {
        ID = 0;
        ID_PAI = idPai;
        LINHA = linha;
        HASH = hash;
        // Reg and QtdLin1 are kept as strings, converted with Convert.ToString.
        REG = Convert.ToString(spedObj.Reg);
        QTD_LIN_1 = Convert.ToString(spedObj.QtdLin1);
    }
}
