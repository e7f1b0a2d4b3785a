using System;
using FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1921
	{
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public Int64 ID { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public Int64 ID_PAI { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public Int64 LINHA { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public Int64 HASH { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public String REG { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public String COD_AJ_APUR { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public String DESCR_COMPL_AJ { get; set; }
		/// <summary>
		///Propriedade pública, geral, para preenchimento da classe
		/// </summary>
		public Decimal? VL_AJ_APUR { get; set; }
		/// <summary>
		///Construtor da classe
		/// </summary>
		public SpfReg1921()
		{ }

		/// <summary>
		/// Construtor da Classe, recebendo as propriedades
		/// </summary>
		public SpfReg1921(Registro1921 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			// ID stays 0 until the record is stored, because the database assigns it when Incluir
			// runs.
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString turns a null source string into null, and REG, COD_AJ_APUR and
			// DESCR_COMPL_AJ keep that null. They are stored as DBNull.
			this.REG = System.Convert.ToString(spedObj.Reg);
			this.COD_AJ_APUR = System.Convert.ToString(spedObj.CodAjApur);
			this.DESCR_COMPL_AJ = System.Convert.ToString(spedObj.DescrComplAj);
			// Convert.ToDecimal turns a null into 0, so a missing adjustment value is saved as
			// 0.00, not null, even though the property is nullable.
			this.VL_AJ_APUR = System.Convert.ToDecimal(spedObj.VlAjApur);
		}

	}
}
