using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	///<Summary>
	///SPED C001
	///</Summary>
	public class SpfRegC001
	{
		/// <summary>
		/// Campo chave da tabela, será gerado automático no banco.
		/// </summary>
		public long ID { get; set; }

		/// <summary>
		/// ID do bloco ou registro pai ao qual este registro se liga na hierarquia do arquivo SPED.
		/// </summary>
		public long ID_PAI { get; set; }

		/// <summary>
		/// Campo para guardar o número da linha do arquivo que originou o registro dentro da hierarquia do arquivo SPED.
		/// </summary>
		public long LINHA { get; set; }

		/// <summary>
		/// Campo para guardar o número hash do registro (conteúdo do registro transformado em número através de função criptográfica) para permitir identificação
		/// das alterações feitas pelo contribuinte em linhas de registros individuais.
		/// </summary>
		public long HASH { get; set; }

		/// <summary>
		/// REG
		/// </summary>
		public string REG { get; set; }

		/// <summary>
		/// IND_MOV
		/// </summary>
		public string IND_MOV { get; set; }

		/// <summary>
		/// O construtor default.
		/// </summary>
		public SpfRegC001()
		{}

		/// <summary>
		/// Construtor de incialização especial para copiar os dados do objeto da API. Usando isso o Banco não pega na API.
		/// </summary>
		/// <param name="spedObj"></param>
		/// <param name="idPai"></param>
		/// <param name="hash"></param>
		/// <param name="linha"></param>
		public SpfRegC001(FiscalBr.EFDFiscal.BlocoC.RegistroC001 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 until the record is inserted; Incluir never sends it, and the database
			// generates it.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString turns a null source value into an empty string, so these text
			// columns get "" rather than NULL when the field is missing.
			this.REG = Convert.ToString(spedObj.Reg);
			this.IND_MOV = Convert.ToString(spedObj.IndMov);
		}
	}	
}
