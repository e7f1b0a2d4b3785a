/*
 * Holds one row of [dbo].[SpfReg1910]: ID, parent link, line, hash, REG and optional start and end
 * dates. The second constructor copies a parsed Registro1910 with the caller's parent, hash and
 * line, and leaves ID at 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	[Guid("922c2506-c9b7-42ec-b267-22596c32b6cd")]
	public class SpfReg1910
	{
		public long ID { get; set; }

		public long ID_PAI { get; set; }

		public long LINHA { get; set; }

		public long HASH { get; set; }

		public string REG { get; set; }

		public DateTime? DT_INI { get; set; }

		public DateTime? DT_FIN { get; set; }


		public SpfReg1910() { }

		public SpfReg1910(Registro1910 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			DT_INI = spedObj.DtIni;
			DT_FIN = spedObj.DtFin;
		}
	}
}
