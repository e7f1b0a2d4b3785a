using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using MODELOSPED = FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe de entidade 'SpfRegE530'
	/// </summary>
	public class SpfRegE530
	{

		#region Propriedades

		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String IND_AJ { get; set; }
		public Decimal? VL_AJ { get; set; }
		public String COD_AJ { get; set; }
		public string IND_DOC { get; set; }
		public String NUM_DOC { get; set; }
		public String DESCR_AJ { get; set; }

		#endregion

		#region Construtores

		public SpfRegE530() { }

		/// <summary>
		/// Construtor método para popular objetos de SPED Fiscal
		/// </summary>
		/// <param name="spedObj">Objeto de SPEd Fiscal referente à tabela: SpfRegE530</param>
		/// <param name="idPai">ID do Pai, caso exista</param>
		/// <param name="hash">ID Hash referente ao Arquivo SPEd carregado</param>
		/// <param name="linha">Número da linha, do arquivo, que gerou o objeto</param>
		public SpfRegE530(MODELOSPED.BlocoE.RegistroE530 spedObj, long idPai, long hash, long linha)
		{
			// ID is left at 0 so the database can assign it when the row is inserted.
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			IND_AJ = Convert.ToString(spedObj.IndAj);
			// Convert.ToDecimal turns a null adjustment value into 0, so VL_AJ built here is never
			// null, even when the source field is absent.
			VL_AJ = Convert.ToDecimal(spedObj.VlAj);
			COD_AJ = Convert.ToString(spedObj.CodAj);
			IND_DOC = Convert.ToString(spedObj.IndDoc);
			NUM_DOC = Convert.ToString(spedObj.NumDoc);
			DESCR_AJ = Convert.ToString(spedObj.DescrAj);
		}

		#endregion

	}
}
