/*
 * SpfReg1960 holds one record with a parent ID, line number, hash, two text fields and eleven
 * nullable decimal fields. It can be filled directly through its properties or built from a
 * FiscalBr Registro1960 object.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1960
	{
		public SpfReg1960()
		{ }

		/// <summary>
		/// Copies the fields of spedObj and takes ID_PAI, LINHA and HASH from the caller.
		/// Convert.ToDecimal never returns null, so after this constructor every G1_ property holds
		/// a number, and null inputs yield 0.
		/// </summary>
		public SpfReg1960(FiscalBr.EFDFiscal.Bloco1.Registro1960 spedObj, long idPai, long hash, long linha)
		{
			// ID is set to 0 here and is not taken from spedObj.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			IND_AP = Convert.ToString(spedObj.IndAp);
			G1_01 = Convert.ToDecimal(spedObj.G101);
			G1_02 = Convert.ToDecimal(spedObj.G102);
			G1_03 = Convert.ToDecimal(spedObj.G103);
			G1_04 = Convert.ToDecimal(spedObj.G104);
			G1_05 = Convert.ToDecimal(spedObj.G105);
			G1_06 = Convert.ToDecimal(spedObj.G106);
			G1_07 = Convert.ToDecimal(spedObj.G107);
			G1_08 = Convert.ToDecimal(spedObj.G108);
			G1_09 = Convert.ToDecimal(spedObj.G109);
			G1_10 = Convert.ToDecimal(spedObj.G110);
			G1_11 = Convert.ToDecimal(spedObj.G111);
		}

		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public String REG { get; set; }
		public String IND_AP { get; set; }
		public decimal? G1_01 { get; set; }
		public decimal? G1_02 { get; set; }
		public decimal? G1_03 { get; set; }
		public decimal? G1_04 { get; set; }
		public decimal? G1_05 { get; set; }
		public decimal? G1_06 { get; set; }
		public decimal? G1_07 { get; set; }
		public decimal? G1_08 { get; set; }
		public decimal? G1_09 { get; set; }
		public decimal? G1_10 { get; set; }
		public decimal? G1_11 { get; set; }
	}
}
