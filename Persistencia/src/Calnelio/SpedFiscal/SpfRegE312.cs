/*
 * Holds one E312 record, copied from a parsed EFD.RegistroE312 together with the caller's parent
 * id, hash and line number. ID is left at 0 so that storage can assign it.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using System;
	using Microsoft.Data.SqlClient;
	using System.ComponentModel.DataAnnotations.Schema;
	using Modelo.Configuracao;
	using FiscalBr.Common.Sped;
	using EFDFiscal = FiscalBr.EFDFiscal;
	using EFD = FiscalBr.EFDFiscal.BlocoE;

	public class SpfRegE312
	{
		#region [ PROPRIEDADES ]
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NUM_DA { get; set; }
		public string NUM_PROC { get; set; }
		public string IND_PROC { get; set; }
		public string PROCESSO { get; set; }
		public string TXT_COMPL { get; set; }
		#endregion

		#region [ CONSTRUTORES ]
		public SpfRegE312() { }

		public SpfRegE312(EFD.RegistroE312 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			NUM_DA = Convert.ToString(spedObj.NumDa);
			NUM_PROC = Convert.ToString(spedObj.NumProc);
			IND_PROC = Convert.ToString(spedObj.IndProc);
			// PROCESSO is not taken from the source record and always starts as an empty string
			// here.
			PROCESSO = string.Empty;
			TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
		}

		#endregion
	}
}
