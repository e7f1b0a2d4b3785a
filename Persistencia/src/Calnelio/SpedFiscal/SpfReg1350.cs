/*
 * Holds one row of the SpfReg1350 table as properties and fills them from a FiscalBr Registro1350
 * record.
 */
using FiscalBr.Common.Sped;
using System;
using P1SpedFiscalBloco1 = FiscalBr.EFDFiscal.Bloco1;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1350
	{
		//Colunas
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String SERIE { get; set; }
		public String FABRICANTE { get; set; }
		public String MODELO { get; set; }
		public String TIPO_MEDICAO { get; set; }

		public SpfReg1350()
		{
		}

		/// <summary>
		/// Copies the record's fields through Convert.ToString and takes ID_PAI, HASH and LINHA
		/// from the caller. ID starts at 0 for a row not yet stored.
		/// </summary>
		public SpfReg1350(P1SpedFiscalBloco1.Registro1350 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.SERIE = Convert.ToString(spedObj.Serie);
			this.FABRICANTE = Convert.ToString(spedObj.Fabricante);
			this.MODELO = Convert.ToString(spedObj.Modelo);
			this.TIPO_MEDICAO = Convert.ToString(spedObj.TipoMedicao);
		}
	}
}
