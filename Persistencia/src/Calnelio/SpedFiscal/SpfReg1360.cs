/*
 * Holds one row of dbo.SpfReg1360 and builds it from a parsed Registro1360 entry together with its
 * parent ID, hash and line number.
 */
using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1360 
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String NUM_LACRE { get; set; }
		public DateTime? DAT_APLICACAO { get; set; }

		public SpfReg1360()
		{
		}

		public SpfReg1360(Registro1360 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until the caller stores the identity value that SpfReg1360DAL.Incluir
			// returns.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.NUM_LACRE = Convert.ToString(spedObj.NumLacre);
			// The application date is read from the parsed entry.
			this.DAT_APLICACAO = spedObj.DatAplicacao;
		}
	}
}
