/*
 * Holds one parsed Registro0005 record as a flat row of strings plus its parent ID, line number
 * and hash. The parameterless constructor leaves every field at its default. The other constructor
 * copies each field of the record through Convert.ToString.
 */
using FiscalBr.EFDFiscal.Bloco0;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0005
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public string REG { get; set; }
		public string FANTASIA { get; set; }
		public string CEP { get; set; }
		public string ENDERECO { get; set; }
		public string NUM { get; set; }
		public string COMPL { get; set; }
		public string BAIRRO { get; set; }
		public string FONE { get; set; }
		public string FAX { get; set; }
		public string EMAIL { get; set; }

		public SpfReg0005()
		{
		}

		public SpfReg0005(FiscalBr.EFDFiscal.Bloco0.Registro0005 spedObj, long idPai, long hash, long linha)
		{
			// ID is set to 0 rather than taken from spedObj. idPai, hash and linha come from the
			// caller, not from the record.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.FANTASIA = Convert.ToString(spedObj.Fantasia);
			this.CEP = Convert.ToString(spedObj.Cep);
			// The address is copied from the parsed record.
			this.ENDERECO = Convert.ToString(spedObj.End);
			this.NUM = Convert.ToString(spedObj.Num);
			this.COMPL = Convert.ToString(spedObj.Compl);
			this.BAIRRO = Convert.ToString(spedObj.Bairro);
			this.FONE = Convert.ToString(spedObj.Fone);
			this.FAX = Convert.ToString(spedObj.Fax);
			this.EMAIL = Convert.ToString(spedObj.Email);
		}

	}
}
