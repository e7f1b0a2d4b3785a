using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>Representação da tabela <c>SpfRegD600</c> do banco de dados</summary>
	public class SpfRegD600
	{
		/// <summary>Id autoincremento</summary>
		public long ID { get; set; }

		/// <summary>Associação da tabela SpfRegD600[ID_PAI] -> SpfRegD001[ID]</summary>
		public long ID_PAI { get; set; }

		/// <summary>Linha do arquivo Sped original</summary>
		public long LINHA { get; set; }

		/// <summary>Hash da linha</summary>
		public long HASH { get; set; }

		/// <summary>Coluna: REG do tipo: Texto COMUM</summary>
		public string REG { get; set; }

		/// <summary>Coluna: COD_MOD do tipo: Texto COMUM</summary>
		public string COD_MOD { get; set; }

		/// <summary>Coluna: COD_MUN do tipo: Texto COMUM</summary>
		public string COD_MUN { get; set; }

		/// <summary>Coluna: SER do tipo: Texto COMUM</summary>
		public string SER { get; set; }

		/// <summary>Coluna: SUB do tipo: Texto COMUM</summary>
		public string SUB { get; set; }

		/// <summary>Coluna: COD_CONS do tipo: Texto COMUM</summary>
		public string COD_CONS { get; set; }

		/// <summary>Coluna: QTD_CONS do tipo: Texto COMUM</summary>
		public string QTD_CONS { get; set; }

		/// <summary>Coluna: DT_DOC do tipo: Data ANULAVEL</summary>
		public System.Nullable<DateTime> DT_DOC { get; set; }

		/// <summary>Coluna: VL_DOC do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_DOC { get; set; }

		/// <summary>Coluna: VL_DESC do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_DESC { get; set; }

		/// <summary>Coluna: VL_SERV do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_SERV { get; set; }

		/// <summary>Coluna: VL_SERV_NT do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_SERV_NT { get; set; }

		/// <summary>Coluna: VL_TERC do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_TERC { get; set; }

		/// <summary>Coluna: VL_DA do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_DA { get; set; }

		/// <summary>Coluna: VL_BC_ICMS do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_BC_ICMS { get; set; }

		/// <summary>Coluna: VL_ICMS do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_ICMS { get; set; }

		/// <summary>Coluna: VL_PIS do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_PIS { get; set; }

		/// <summary>Coluna: VL_COFINS do tipo: Decimal ANULAVEL</summary>
		public System.Nullable<decimal> VL_COFINS { get; set; }


		/// <summary>Construtor vazio</summary>
		public SpfRegD600()
        {
        }
		
		/// <summary>Construtor com o objeto SPED</summary>
		public SpfRegD600(FiscalBr.EFDFiscal.BlocoD.RegistroD600 spedObj, long idPai, long hash, long linha)
        {
			
			// ID stays 0 here because the table assigns it on insert; a DAL insert for this record
			// would return the real value.
			this.ID = 0;
			// idPai is the ID of the parent SpfRegD001 row, so that row must be saved first to
			// have a valid key.
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			// Convert.ToString returns an empty string for a null source, never null, so these
			// text columns are never null when built from the parsed line.
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_MOD = Convert.ToString(spedObj.CodMod);
			this.COD_MUN = Convert.ToString(spedObj.CodMun);
			this.SER = Convert.ToString(spedObj.Ser);
			this.SUB = Convert.ToString(spedObj.Sub);
			this.COD_CONS = Convert.ToString(spedObj.CodCons);
			this.QTD_CONS = Convert.ToString(spedObj.QtdCons);
			// Convert.ToDateTime turns a null source into DateTime.MinValue, not null, so a
			// missing date still fills DT_DOC with a value.
			this.DT_DOC = Convert.ToDateTime(spedObj.DtDoc);
			// Convert.ToDecimal turns a null source into 0, so these nullable columns hold 0
			// rather than null when the line has no value.
			this.VL_DOC = Convert.ToDecimal(spedObj.VlDoc);
			this.VL_DESC = Convert.ToDecimal(spedObj.VlDesc);
			this.VL_SERV = Convert.ToDecimal(spedObj.VlServ);
			this.VL_SERV_NT = Convert.ToDecimal(spedObj.VlServNt);
			this.VL_TERC = Convert.ToDecimal(spedObj.VlTerc);
			this.VL_DA = Convert.ToDecimal(spedObj.VlDa);
			this.VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
			this.VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
			this.VL_PIS = Convert.ToDecimal(spedObj.VlPis);
			this.VL_COFINS= Convert.ToDecimal (spedObj.VlCofins);
        }

    }
}
