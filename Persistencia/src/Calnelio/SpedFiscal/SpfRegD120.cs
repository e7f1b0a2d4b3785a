/*
 * Holds one SpfRegD120 table row, with a constructor that copies a parsed RegistroD120 plus its
 * parent key, hash and line.
 */
using System;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD120
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_MUN_ORIG { get; set; }
		public string COD_MUN_DEST { get; set; }
		public string VEIC_ID { get; set; }
		public string UF_ID { get; set; }

		public SpfRegD120()
		{
		}

		public SpfRegD120(RegistroD120 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until the row is inserted; SpfRegD120DAL.Incluir returns the real key.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
			COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
			VEIC_ID = Convert.ToString(spedObj.VeicId);
			UF_ID = Convert.ToString(spedObj.UfId);
		}
	}
}
