/*
 * Holds one SpfRegK215 record with its database ID, parent ID, line and hash. It is built empty by
 * ParseSpfRegK215 or from a RegistroK215 by the second constructor.
 */
using System;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoK;
namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK215
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_ITEM_DEST { get; set; }
		public decimal? QTD_DES { get; set; }
		public SpfRegK215()
		{
		}
		public SpfRegK215(RegistroK215 spedObj, long idPai, long hash, long linha)
		{
			ID = 0; // Referente ao ID da tabela no banco de dados
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;
			REG = Convert.ToString(spedObj.Reg);
			COD_ITEM_DEST = Convert.ToString(spedObj.CodItemDes);
			// Convert.ToDecimal returns a plain decimal, so this constructor never leaves QTD_DES
			// null.
			QTD_DES = Convert.ToDecimal(spedObj.QtdDes);
		}
	}
}
