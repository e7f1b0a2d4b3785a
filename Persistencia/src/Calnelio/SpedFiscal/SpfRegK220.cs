/*
 * Holds the fields of one SpfRegK220 record: database ID, parent ID, line and hash, plus the
 * values the second constructor copies from a RegistroK220. The empty constructor leaves every
 * field at its default.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoK;
using System;
namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK220
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public DateTime? DT_MOV { get; set; }
		public string COD_ITEM_ORI { get; set; }
		public string COD_ITEM_DEST { get; set; }
		public decimal? QTD_ORI { get; set; }
		public decimal? QTD_DEST { get; set; }

		public SpfRegK220()
		{
		}
		public SpfRegK220(RegistroK220 spedObj, long idPai, long hash, long linha)
		{
			ID = 0; // Referente ao ID da tabela no banco de dados
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			// Convert.ToDateTime and Convert.ToDecimal return non-nullable values, so DT_MOV,
			// QTD_ORI and QTD_DEST are always set here even though the properties allow null.
			DT_MOV = Convert.ToDateTime(spedObj.DtMov);
			COD_ITEM_ORI = Convert.ToString(spedObj.CodItemOri);
			COD_ITEM_DEST = Convert.ToString(spedObj.CodItemDest);
			QTD_ORI = Convert.ToDecimal(spedObj.QtdOri);
			QTD_DEST = Convert.ToDecimal(spedObj.QtdDest);
		}
	}
}
