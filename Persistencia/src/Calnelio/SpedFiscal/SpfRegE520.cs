using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using MODELOSPED = FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe de entidade 'SpfRegE520'
	/// </summary>
	public class SpfRegE520
	{

		#region Propriedades

		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public Decimal? VL_SD_ANT_IPI { get; set; }
		public Decimal? VL_DEB_IPI { get; set; }
		public Decimal? VL_CRED_IPI { get; set; }
		public Decimal? VL_OD_IPI { get; set; }
		public Decimal? VL_OC_IPI { get; set; }
		public Decimal? VL_SC_IPI { get; set; }
		public Decimal? VL_SD_IPI { get; set; }

		#endregion

		#region Construtores

		public SpfRegE520() { }

		/// <summary>
		/// Construtor método para popular objetos de SPED Fiscal
		/// </summary>
		/// <param name="spedObj">Objeto de SPEd Fiscal referente à tabela: SpfRegE520</param>
		/// <param name="idPai">ID do Pai, caso exista</param>
		/// <param name="hash">ID Hash referente ao Arquivo SPEd carregado</param>
		/// <param name="linha">Número da linha, do arquivo, que gerou o objeto</param>
		public SpfRegE520(MODELOSPED.BlocoE.RegistroE520 spedObj, long idPai, long hash, long linha)
		{
			// ID stays 0 here because the database assigns it on insert. Incluir does not send
			// this value and returns the generated one instead.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDecimal turns a null source value into 0, so every amount built by this
			// constructor is non-null, and a missing field is stored as 0 rather than NULL.
			VL_SD_ANT_IPI = Convert.ToDecimal(spedObj.VlSdAntIpi);
			VL_DEB_IPI = Convert.ToDecimal(spedObj.VlDebIpi);
			VL_CRED_IPI = Convert.ToDecimal(spedObj.VlCredIpi);
			VL_OD_IPI = Convert.ToDecimal(spedObj.VlOdIpi);
			VL_OC_IPI = Convert.ToDecimal(spedObj.VlOcIpi);
			VL_SC_IPI = Convert.ToDecimal(spedObj.VlScIpi);
			VL_SD_IPI = Convert.ToDecimal(spedObj.VlSdIpi);
		}

		#endregion

	}
}
