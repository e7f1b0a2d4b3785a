/*
 * Holds one record's values in a plain object with one property per field. It can be filled from a
 * RegistroC114 together with a parent id, hash and line number that the caller supplies.
 */
using System;

using Microsoft.Data.SqlClient;
using Modelo;
using FiscalBr.EFDFiscal.BlocoC;
using FiscalBr.EFDFiscal;
using FiscalBr.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC114
    {
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public string REG { get; set; }
		public string COD_MOD { get; set; }
		public string ECF_FAB { get; set; }
		public string ECF_CX { get; set; }
		public string NUM_DOC { get; set; }
		public DateTime? DT_DOC { get; set; }
		
     	public SpfRegC114(){}
		
		/// <summary>
		/// Copies the record's fields, passing REG, COD_MOD, ECF_FAB, ECF_CX and NUM_DOC through
		/// Convert.ToString and taking DtDoc as is. ID is set to 0.
		/// </summary>
		public SpfRegC114(RegistroC114 spedObj, Int64 idPai, Int64 hash, Int64 linha)
        {
        	this.ID = 0;
       		this.ID_PAI = idPai;
       		this.LINHA = linha;
       		this.HASH = hash;
       		this.REG = Convert.ToString(spedObj.Reg);
       		this.COD_MOD = Convert.ToString(spedObj.CodMod);
       		this.ECF_FAB = Convert.ToString(spedObj.EcfFab);
       		this.ECF_CX = Convert.ToString(spedObj.EcfCx);
       		this.NUM_DOC = Convert.ToString(spedObj.NumDoc);
       		this.DT_DOC = spedObj.DtDoc;
        }
	}
}
