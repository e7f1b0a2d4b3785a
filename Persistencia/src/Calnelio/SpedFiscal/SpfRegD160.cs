/*
 * Holds the fields of one D160 register as flat properties. They can be filled by hand through the
 * empty constructor or copied from a FiscalBr RegistroD160 together with the caller's parent ID,
 * hash and line number. Every property is marked NotMapped and has a Display name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD160
	{
		#region propriedades efd

		[NotMapped]
		[Display(Name = "Id")]
		public long ID { get; set; }

		[NotMapped]
		[Display(Name = "IdPai")]
		public long ID_PAI { get; set; }

		[NotMapped]
		[Display(Name = "Linha")]
		public long LINHA { get; set; }

		[NotMapped]
		[Display(Name = "Hash")]
		public long HASH { get; set; }

		[NotMapped]
		[Display(Name = "REG")]
		public string REG { get; set; }

		[NotMapped]
		[Display(Name = "Despacho")]
		public string DESPACHO { get; set; }

		[NotMapped]
		[Display(Name = "CnpjCpfRem")]
		public string CNPJ_CPF_REM { get; set; }

		[NotMapped]
		[Display(Name = "IeRem")]
		public string IE_REM { get; set; }

		[NotMapped]
		[Display(Name = "CodMunOri")]
		public string COD_MUN_ORI { get; set; }

		[NotMapped]
		[Display(Name = "CnpjCpfDest")]
		public string CNPJ_CPF_DEST { get; set; }

		[NotMapped]
		[Display(Name = "IeDest")]
		public string IE_DEST { get; set; }

		[NotMapped]
		[Display(Name = "CodMunDest")]
		public string COD_MUN_DEST { get; set; }


		#endregion

		#region construtores

		public SpfRegD160() { }

		/// <summary>
		/// Copies each field of the FiscalBr register into a string with Convert.ToString. Parent
		/// ID, hash and line are not taken from the register and come from the caller.
		/// </summary>
		public SpfRegD160(
			FiscalBr.EFDFiscal.BlocoD.RegistroD160 spedObj,
			long idPai,
			long hash,
			long linha)
		{

			// Starts at 0 because this object is built from the parsed register, not read from a
			// stored row.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			DESPACHO = Convert.ToString(spedObj.Despacho);
			CNPJ_CPF_REM = Convert.ToString(spedObj.CnpjCpfRem);
			IE_REM = Convert.ToString(spedObj.IeRem);
			COD_MUN_ORI = Convert.ToString(spedObj.CodMunOri);
			CNPJ_CPF_DEST = Convert.ToString(spedObj.CnpjCpfDest);
			IE_DEST = Convert.ToString(spedObj.IeDest);
			COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);

		}
		#endregion
	}
}
