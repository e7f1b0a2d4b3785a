/*
 * Holds one record of collection and delivery location data as strings, plus bookkeeping keys:
 * ID_PAI links it to a SpfRegD160 row, and LINHA and HASH record the source line it came from. The
 * parameterless constructor leaves everything at defaults; the other copies a RegistroD161 field
 * by field.
 */
using System;
using System.ComponentModel;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// D161 - IDENTIFICAÇÃO DO LOCAL DA COLETA E ENTREGA
	/// </summary>
	public class SpfRegD161
	{
		public Int64 ID { get; set; }

		/// <summary>
		/// Bookkeeping keys are marked Browsable(false) so property grids hide them; ID has no
		/// attribute and stays visible.
		/// </summary>
		[Browsable(false),
		Description("Chave da tabela SpfRegD160")]
		public Int64 ID_PAI { get; set; }

		[Browsable(false),
		Description("Linha do arquivo alvo")]
		public Int64 LINHA { get; set; }

		[Browsable(false),
		Description("Hash da linha")]
		public Int64 HASH { get; set; }

		[Browsable(false),
		Description("")]
		public String REG { get; set; }

		[Browsable(true),
		Description("")]
		public String IND_CARGA { get; set; }

		[Browsable(true),
		Description("")]
		public String CNPJ_CPF_COL { get; set; }

		[Browsable(true),
		Description("")]
		public String IE_COL { get; set; }

		[Browsable(true),
		Description("")]
		public String COD_MUN_COL { get; set; }

		[Browsable(true),
		Description("")]
		public String CNPJ_CPF_ENTG { get; set; }

		[Browsable(true),
		Description("")]
		public String IE_ENTG { get; set; }

		[Browsable(true),
		Description("")]
		public String COD_MUN_ENTG { get; set; }

		public SpfRegD161()
		{
		}


		/// <summary>
		/// ID is set to 0, and each field of spedObj passes through Convert.ToString whatever its
		/// source type.
		/// </summary>
		public SpfRegD161(
			FiscalBr.EFDFiscal.BlocoD.RegistroD161 spedObj,
			Int64 idPai,
			Int64 hash,
			Int64 linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			IND_CARGA = Convert.ToString(spedObj.IndCarga);
			CNPJ_CPF_COL = Convert.ToString(spedObj.CnpjCpfCol);
			IE_COL = Convert.ToString(spedObj.IeCol);
			COD_MUN_COL = Convert.ToString(spedObj.CodMunCol);
			CNPJ_CPF_ENTG = Convert.ToString(spedObj.CnpjCpfEntg);
			IE_ENTG = Convert.ToString(spedObj.IeEntg);
			COD_MUN_ENTG = Convert.ToString(spedObj.CodMunEntg);
		}
	}
}
