/*
 * Holds one row of dbo.SpfReg1370 and builds it from a parsed Registro1370 entry, its parent
 * record's ID, a hash and a line number.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1370 
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String NUM_BICO { get; set; }
		public String COD_ITEM { get; set; }
		public String NUM_TANQUE { get; set; }

		public SpfReg1370()
		{
		}

		public SpfReg1370(Registro1370 spedObj, long idPai, long hash, long linha)
		{
			// ID is left at 0 because a new record has no database identity yet. Reg, NumBico,
			// CodItem and NumTanque are stored in their string forms.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.NUM_BICO = Convert.ToString(spedObj.NumBico);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.NUM_TANQUE = Convert.ToString(spedObj.NumTanque);
		}
	}
}
