/*
 * Holds one record built from FiscalBr's RegistroC370, together with a parent id, hash and line
 * number supplied by the caller. Its layout and conversion rules follow SpfRegC350.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC370
	{

		public Int64 ID { set; get; }
		public Int64 ID_PAI { set; get; }
		public Int64 LINHA { set; get; }
		public Int64 HASH { set; get; }
		public System.String REG { set; get; }
		public System.String NUM_ITEM { set; get; }
		public System.String COD_ITEM { set; get; }
		public System.Decimal? QTD { set; get; }
		public System.String UNID { set; get; }
		public System.Decimal? VL_ITEM { set; get; }
		public System.Decimal? VL_DESC { set; get; }

		public SpfRegC370() { }

		/// <summary>
		/// As in SpfRegC350, ID starts at 0 for the database to assign. Convert.ToDecimal turns a
		/// null QTD, VL_ITEM or VL_DESC source into 0 rather than leaving it null.
		/// </summary>
		public SpfRegC370(FiscalBr.EFDFiscal.BlocoC.RegistroC370 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.NUM_ITEM = Convert.ToString(spedObj.NumItem);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.QTD = Convert.ToDecimal(spedObj.Qtd);
			this.UNID = Convert.ToString(spedObj.Unid);
			this.VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
			this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
		}
    }
}
