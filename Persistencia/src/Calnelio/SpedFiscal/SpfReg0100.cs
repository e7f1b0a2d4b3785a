/*
 * Holds one 0100 row as flat properties mirroring the table's columns, with ID_PAI, LINHA and HASH
 * beside the text fields. The empty constructor serves blank models. The other builds a model from
 * a FiscalBr Registro0100, passing each source property through Convert.ToString.
 */
using FiscalBr.EFDFiscal.Bloco0;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0100
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string NOME { get; set; }
		public string CPF { get; set; }
		public string CRC { get; set; }
		public string CNPJ { get; set; }
		public string CEP { get; set; }
		public string ENDERECO { get; set; }
		public string NUM { get; set; }
		public string COMPL { get; set; }
		public string BAIRRO { get; set; }
		public string FONE { get; set; }
		public string FAX { get; set; }
		public string EMAIL { get; set; }
		public string COD_MUN { get; set; }

		public SpfReg0100() { }

		/// <summary>
		/// ID is set to 0 here. idPai, hash and linha come from the caller rather than from
		/// spedObj. The parameters take hash before linha, which differs from the property order,
		/// so positional calls must follow the parameter list.
		/// </summary>
		public SpfReg0100(Registro0100 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.NOME = Convert.ToString(spedObj.Nome);
			this.CPF = Convert.ToString(spedObj.Cpf);
			this.CRC = Convert.ToString(spedObj.Crc);
			this.CNPJ = Convert.ToString(spedObj.Cnpj);
			this.CEP = Convert.ToString(spedObj.Cep);
			// The address is copied from the source record.
			this.ENDERECO = Convert.ToString(spedObj.End);
			this.NUM = Convert.ToString(spedObj.Num);
			this.COMPL = Convert.ToString(spedObj.Compl);
			this.BAIRRO = Convert.ToString(spedObj.Bairro);
			this.FONE = Convert.ToString(spedObj.Fone);
			this.FAX = Convert.ToString(spedObj.Fax);
			this.EMAIL = Convert.ToString(spedObj.Email);
			this.COD_MUN = Convert.ToString(spedObj.CodMun);
		}
	}
}
