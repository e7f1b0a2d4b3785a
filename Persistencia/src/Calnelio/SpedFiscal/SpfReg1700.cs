/*
 * Holds one SPED fiscal register 1700 record as a flat row with parent id, hash and line number,
 * filled from a FiscalBr Registro1700 by copying every register field through Convert.ToString.
 */
using System;
using Microsoft.Data.SqlClient;

using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1700
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }

		public String REG { get; set; }
		public String COD_DISP { get; set; }
		public String COD_MOD { get; set; }
		public String SER { get; set; }
		public String SUB { get; set; }
		public String NUM_DOC_INI { get; set; }
		public String NUM_DOC_FIN { get; set; }
		public String NUM_AUT { get; set; }

		public SpfReg1700() { }
		/// <summary>
		/// ID starts at 0, and ID_PAI, LINHA and HASH come from the caller rather than from the
		/// register itself.
		/// </summary>
		public SpfReg1700(Registro1700 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

			REG = Convert.ToString(spedObj.Reg);
			COD_DISP = Convert.ToString(spedObj.CodDisp);
			COD_MOD = Convert.ToString(spedObj.CodMod);
			SER = Convert.ToString(spedObj.Ser);
			SUB = Convert.ToString(spedObj.Sub);
			NUM_DOC_INI = Convert.ToString(spedObj.NumDocIni);
			NUM_DOC_FIN = Convert.ToString(spedObj.NumDocFin);
			NUM_AUT = Convert.ToString(spedObj.NumAut);
		}
	}
}
