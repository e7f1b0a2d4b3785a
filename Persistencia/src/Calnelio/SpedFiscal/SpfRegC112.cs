using FiscalBr.EFDFiscal.BlocoC;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{	
	/// <summary>
	/// In-memory form of a C112 record, the document tied to a parent note. Value and dates are
	/// nullable.
	/// </summary>
	public class SpfRegC112
    {
        #region Propriedades
        public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_DA { get; set; }
		public string UF { get; set; }
		public string NUM_DA { get; set; }
		public string COD_AUT { get; set; }
		public decimal? VL_DA { get; set; }
		public DateTime? DT_VCTO { get; set; }
		public DateTime? DT_PGTO { get; set; }
		#endregion

		#region Construtor
        public SpfRegC112()// Construtor vazio gerado para facilitar iniciar registros em outras rotinas
		{			
        }
		/*
		* Contrutor
		* O construtor recebe o objeto Orinal do componente importado(spedObj), 
		* o id do registro pai (idPai),
		* Id de HASH para identificar registros em blocos (hash),
		* Qual a linha que está sendo processado no arquivo (linha),
		* QUALQUER REGISTRO TEM ESTES ATRIBUTOS.---
		* 
		* Para convesão de tipos usar Convert.ToString/ToBoolean/.... evita exceções
		* Datas são sempre nullable
		*/
		public SpfRegC112(RegistroC112 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_DA = Convert.ToString(spedObj.CodDa);
			UF = Convert.ToString(spedObj.Uf);
			NUM_DA = Convert.ToString(spedObj.NumDa);
			COD_AUT = Convert.ToString(spedObj.CodAut);
			// Convert.ToDecimal turns a null into 0, so VL_DA is never null after this
			// constructor, even though the property allows it.
			VL_DA = Convert.ToDecimal(spedObj.VlDa);
			// The dates are copied as they are, so a missing date stays null.
			DT_VCTO = spedObj.DtVcto;
			DT_PGTO = spedObj.DtPgto;
		}
        #endregion
	}
}
