/*
 * Holds one C500 record. It has four non-nullable 64-bit values (ID, ID_PAI, LINHA, HASH), string
 * codes, two nullable dates and nullable decimal amounts. The RegistroBase constructor fills all
 * of these from a FiscalBr RegistroC500, except for a few fields at the end that it sets to fixed
 * values.
 */
using System;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;

namespace Persistencia.Calnelio.SpedFiscal
{
    public partial class SpfRegC500
    {
        public Int64 ID { get; set; }
        public Int64 ID_PAI { get; set; }
        public Int64 LINHA { get; set; }
        public Int64 HASH { get; set; }
    	public string REG { get; set; }
    	public string IND_OPER { get; set; }
    	public string IND_EMIT { get; set; }
    	public string COD_PART { get; set; }
    	public string COD_MOD { get; set; }
    	public string COD_SIT { get; set; }
    	public string SER { get; set; }
    	public string SUB { get; set; }
    	public string COD_CONS { get; set; }
    	public string NUM_DOC { get; set; }
    	/// <summary>
    	/// Unlike the amounts, these dates are copied unchanged from the source register by the
    	/// constructor, so they can remain null after construction.
    	/// </summary>
    	public DateTime? DT_DOC { get; set; }
    	public DateTime? DT_E_S { get; set; }
    	public decimal? VL_DOC { get; set; }
    	public decimal? VL_DESC { get; set; }
    	public decimal? VL_FORN { get; set; }
    	public decimal? VL_SERV_NT { get; set; }
    	public decimal? VL_TERC { get; set; }
    	public decimal? VL_DA { get; set; }
    	public decimal? VL_BC_ICMS { get; set; }
    	public decimal? VL_ICMS { get; set; }
    	public decimal? VL_BC_ICMS_ST { get; set; }
    	public decimal? VL_ICMS_ST { get; set; }
    	public string COD_INF { get; set; }
    	public decimal? VL_PIS { get; set; }
    	public decimal? VL_COFINS { get; set; }
    	public string TP_LIGACAO { get; set; }
    	public string COD_GRUPO_TENSAO { get; set; }
    	public string CHV_DOCE { get; set; }
    	public string FIN_DOCE { get; set; }
    	public string CHV_DOCE_REF { get; set; }
    	public string IND_DEST { get; set; }
    	public string COD_MUN_DEST { get; set; }
    	public string COD_CTA { get; set; }
    	/// <summary>
    	/// COD_MOD_DOC_REF, HASH_DOC_REF, SER_DOC_REF, NUM_DOC_REF and MES_DOC_REF are strings that
    	/// the constructor always sets to empty strings, not values read from the register.
    	/// </summary>
    	public string COD_MOD_DOC_REF { get; set; }
    	public string HASH_DOC_REF { get; set; }
    	public string SER_DOC_REF { get; set; }
    	public string NUM_DOC_REF { get; set; }
    	public string MES_DOC_REF { get; set; }
    	/// <summary>
    	/// ENER_INJET and OUTRAS_DED are nullable, but the constructor always sets both to 0.
    	/// </summary>
    	public decimal? ENER_INJET { get; set; }
    	public decimal? OUTRAS_DED { get; set; }
    }
}
