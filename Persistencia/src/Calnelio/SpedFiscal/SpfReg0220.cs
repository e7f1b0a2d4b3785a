using System;
using FiscalBr.EFDFiscal.Bloco0;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Unidades de Medidas de Conversão
	/// Tabela utilizada para controle da unidade de medidas, quando a unidade informada no registro 0200 
	/// for diferente da unidade de estoques da empresa
	/// </summary>
	public class SpfReg0220
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string UNID_CONV { get; set; }
		public decimal? FAT_CONV { get; set; }
		public string COD_BARRA { get; set; }

		public SpfReg0220()
		{
		}

		/// <summary>
		/// Builds an unsaved row from the parsed record; ID stays 0 until Incluir returns the
		/// generated one.
		/// </summary>
		public SpfReg0220(Registro0220 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.UNID_CONV = Convert.ToString(spedObj.UnidConv);
			this.FAT_CONV = Convert.ToDecimal(spedObj.FatConv);
			// The barcode is not taken from the parsed record, so it is always stored as an empty
			// string, never null.
			this.COD_BARRA = string.Empty;
		}
	}//Final da classe
}
