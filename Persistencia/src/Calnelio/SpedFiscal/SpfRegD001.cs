/*
 * Holds one D001 record as a row with parent ID, line number and hash, filled either by a reader
 * or from a RegistroD001.
 */
using System;
using FiscalBr.EFDFiscal.BlocoD;
using FiscalBr.EFDFiscal;
using FiscalBr.Common.Sped;
using FiscalBr.Common;
using Persistencia;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD001
    {
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string IND_MOV { get; set; }
		public SpfRegD001() { }
		/// <summary>
		/// ID starts at 0, while the parent ID, hash and line number come from the caller; Reg and
		/// IndMov are kept in their string form through Convert.ToString.
		/// </summary>
		public SpfRegD001(RegistroD001 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_MOV = Convert.ToString(spedObj.IndMov);
		}
    }
}
