using System;
using FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK250
	{
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public DateTime? DT_PROD { get; set; }
		public String COD_ITEM { get; set; }
		public decimal? QTD { get; set; }


		/// <summary>
        /// Construtor vazio
        /// </summary>
		public SpfRegK250()
		{

		}

		/// <summary>
        /// Construtor que importa dados de um objeto SPED Fiscal
        /// </summary>
        /// <param name="spedObj">Objeto SPED</param>
        /// <param name="idPai">ID SPED Pai</param>
        /// <param name="hash">Hash calculado da linha (Utilizado para comparação entre arquivos comparação de linhas modificadas e excluídas)</param>
        /// <param name="linha">Número da linha no arquivo SPED Fiscal</param>
		public SpfRegK250(RegistroK250 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDateTime on a null DtProd gives DateTime.MinValue, not null, so DT_PROD is
			// never null here.
			DT_PROD = Convert.ToDateTime(spedObj.DtProd);
			COD_ITEM = Convert.ToString(spedObj.CodItem);
			// Convert.ToDecimal on null gives 0, so a missing quantity is stored as 0.
			QTD = Convert.ToDecimal(spedObj.Qtd);
		}
	}
}
