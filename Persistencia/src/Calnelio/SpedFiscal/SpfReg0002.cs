/*
 * Holds one parsed Registro0002 record as a flat row for the SpfReg0002 table, keeping its parent
 * ID, line number and hash alongside the record's own fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0002
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public string REG { get; set; }
		public string CLAS_ESTAB_IND { get; set; }

		public SpfReg0002()
		{
		}

		public SpfReg0002(Registro0002 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 because SpfReg0002DAL.Incluir never sends it and returns the key the
			// database generates instead.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			// The classification is copied from the parsed record.
			this.CLAS_ESTAB_IND = Convert.ToString(spedObj.ClasEstabInd);

		}


	}
}
