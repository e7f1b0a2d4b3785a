/*
 * Holds one SpfRegH030 record as stored in the [dbo].[SpfRegH030] table. It can be built from a
 * RegistroH030 of the FiscalBr library together with its parent ID, hash and line number.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoH;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH030
    {
	    public long ID  { get; set; }	    
        public long ID_PAI  { get; set; }	    
        public long LINHA  { get; set; }	
        public long HASH  { get; set; }	
        public string  REG  { get; set; }	
        public decimal? VL_ICMS_OP  { get; set; }	
        public decimal? VL_BC_ICMS_ST  { get; set; }	
        public decimal? VL_ICMS_ST  { get; set; }	
        public decimal? VL_FCP  { get; set; }	
        public SpfRegH030()
        {
			
        }
        /// <summary>
        /// Copies the record type and the four monetary values through Convert. ID is set to 0;
        /// SpfRegH030DAL.Incluir never sends it and instead returns the identity the database
        /// assigns.
        /// </summary>
        public SpfRegH030(  RegistroH030 spedObj, long idPai, long hash, long linha)
        {
			ID = 0;
ID_PAI = idPai;
LINHA = linha;
HASH = hash;
REG = Convert.ToString( spedObj.Reg);
VL_ICMS_OP = Convert.ToDecimal( spedObj.VlIcmsOp);
VL_BC_ICMS_ST = Convert.ToDecimal( spedObj.VlBcIcmsSt);
VL_ICMS_ST = Convert.ToDecimal( spedObj.VlIcmsSt);
VL_FCP = Convert.ToDecimal( spedObj.VlFcp);
        }
    }
}
