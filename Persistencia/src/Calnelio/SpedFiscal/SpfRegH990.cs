/*
 * Holds one SpfRegH990 record with its parent ID, hash and line number. It can be filled from a
 * RegistroH990 of the FiscalBr library, whose line count is kept as text in QTD_LIN_H through
 * Convert.ToString.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoH;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH990
    {
	    public long ID  { get; set; }	    
        public long ID_PAI  { get; set; }	    
        public long LINHA  { get; set; }	
        public long HASH  { get; set; }	
        public string  REG  { get; set; }	
        public string  QTD_LIN_H  { get; set; }	
        public SpfRegH990()
        {
			
        }
        public SpfRegH990(  RegistroH990 spedObj, long idPai, long hash, long linha)
        {
			ID = 0;
ID_PAI = idPai;
LINHA = linha;
HASH = hash;
REG = Convert.ToString( spedObj.Reg);
QTD_LIN_H = Convert.ToString( spedObj.QtdLinH);
        }
    }
}
