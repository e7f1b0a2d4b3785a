using FiscalBr.EFDFiscal.BlocoD;
using Microsoft.Data.SqlClient;
using System;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Mapeamento do registro D690 para o banco de dados conforme layout funcional
	/// </summary>
	public class SpfRegD690
	{
		//--------------------------------------------------------------------------------------------------
		//  Propriedades
		//--------------------------------------------------------------------------------------------------
		public long ID { get; set; }
		/// <summary>
		/// ID_PAI, HASH and LINHA come from the constructor arguments, not from the FiscalBr
		/// record.
		/// </summary>
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }

		/// <summary>
		///  CST válido da Tabela indicada no item 4.3.1.
		/// </summary>
		public string CST_ICMS { get; set; }

		/// <summary>
		///  Código fiscal de operação e prestação do agrupamento de itens
		/// </summary>
		public string CFOP { get; set; }

		/// <summary>
		///  Alíquota do ICMS
		/// </summary>
		public decimal? ALIQ_ICMS { get; set; }

		/// <summary>
		///  Valor da operação na combinação de CST_ICMS, CFOP e alíquota do ICMS.
		/// </summary>
		public decimal? VL_OPR { get; set; }

		/// <summary>
		///  Parcela da operação que corresponde ao valor da base de cálculo do ICMS.
		/// </summary>
		public decimal? VL_BC_ICMS { get; set; }

		/// <summary>
		///  Valor do ICMS creditado/debitado.
		/// </summary>
		public decimal? VL_ICMS { get; set; }

		/// <summary>
		///  Parcela correspondente ao "Valor da base de cálculo do ICMS" referente à substituição tributária.
		/// </summary>
		public decimal? VL_BC_ICMS_ST { get; set; }

		/// <summary>
		///  Parcela correspondente ao valor creditado/debitado do ICMS de Substituição Tributária.
		/// </summary>
		public decimal? VL_ICMS_ST { get; set; }

		/// <summary>
		///  Valor não tributado em função da redução da base de cálculo do ICMS.
		/// </summary>
		public decimal? VL_RED_BC { get; set; }

		/// <summary>
		///  Código da observação do lançamento fiscal (campo 02 do registro 0460).
		/// </summary>
		public string COD_OBS { get; set; }


		/// <summary>
		/// Construtor vazio
		/// </summary>
		public SpfRegD690() { }

		/// <summary>
		/// Construtor que recebe um objeto de RegistroD690 do pacote FiscalBr.EFDFiscal
		/// </summary>
		public SpfRegD690(RegistroD690 spedObj, long idPai, long hash, long linha)
		{
			// ID starts at 0 and is never read from spedObj.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			CST_ICMS = Convert.ToString(spedObj.CstIcms);
			CFOP = Convert.ToString(spedObj.Cfop);
			// Convert.ToDecimal always returns a non-nullable decimal, so these properties are
			// never null after this constructor; a null source value becomes 0.
			ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
			VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			// The two ST values are always set to zero, whatever spedObj holds; nothing is read
			// from the record for them.
			VL_BC_ICMS_ST = decimal.Zero;
			VL_ICMS_ST = decimal.Zero;
			VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
			COD_OBS = Convert.ToString(spedObj.CodObs);

		}
	}

}
