/*
 * Holds one row of [dbo].[SpfRegC490]. ID, ID_PAI, LINHA and HASH are non-nullable 64-bit values,
 * the codes are strings and the amounts are nullable decimals, matching how the DAL reads and
 * writes them.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    public partial class SpfRegC490
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
    	public string REG { get; set; }
    	public string CST_ICMS { get; set; }
    	public string CFOP { get; set; }
    	public decimal? ALIQ_ICMS { get; set; }
    	public decimal? VL_OPR { get; set; }
    	public decimal? VL_BC_ICMS { get; set; }
    	public decimal? VL_ICMS { get; set; }
    	public string COD_OBS { get; set; }
    }
}
