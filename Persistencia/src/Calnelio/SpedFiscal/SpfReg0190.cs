/*
 * Holds one register row read from the FiscalBr Registro0190 object, plus the ID, parent ID, line
 * and hash that link it to its place in the stored data.
 */
using System;

using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0190
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string UNID { get; set; }
		public string DESCR { get; set; }

		public SpfReg0190() { }

		public SpfReg0190(FiscalBr.EFDFiscal.Bloco0.Registro0190 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until the database assigns one; Incluir returns that value without
			// setting it here.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.UNID = Convert.ToString(spedObj.Unid);
			this.DESCR = Convert.ToString(spedObj.Descr);
		}
	}
}
