/*
 * Holds one H010 record of Bloco H of an EFD Fiscal file as a flat object. It can be built from
 * the FiscalBr RegistroH010 object by copying each field through Convert, alongside the row
 * bookkeeping values ID, ID_PAI, LINHA and HASH.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoH;
using System;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH010
	{
		#region Propriedades

		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }

		public string REG { get; set; }

		public string COD_ITEM { get; set; }

		public string UNID { get; set; }

		public decimal? QTD { get; set; }

		public decimal? VL_UNIT { get; set; }

		public decimal? VL_ITEM { get; set; }

		public string IND_PROP { get; set; }

		public string COD_PART { get; set; }

		public string TXT_COMPL { get; set; }

		public string COD_CTA { get; set; }

		public decimal? VL_ITEM_IR { get; set; }
		#endregion

		#region Construtores
		public SpfRegH010() { }
		/// <summary>
		/// Copies the library record into a not-yet-saved object. ID is 0, and the caller supplies
		/// the parent key, hash and line number, which the library object does not carry.
		/// </summary>
		public SpfRegH010(RegistroH010 spedObj, long idPai, long hash, long linha)
		{
			ID = 0;
			ID_PAI = idPai;
			LINHA = linha;
			HASH = hash;

		REG = Convert.ToString(spedObj.Reg);
		COD_ITEM = Convert.ToString(spedObj.CodItem);
		UNID = Convert.ToString(spedObj.Unid);
		QTD = Convert.ToDecimal(spedObj.Qtd);
		VL_UNIT = Convert.ToDecimal(spedObj.VlUnit);
		VL_ITEM = Convert.ToDecimal(spedObj.VlItem);
		IND_PROP = Convert.ToString(spedObj.IndProp);
		COD_PART = Convert.ToString(spedObj.CodPart);
		TXT_COMPL = Convert.ToString(spedObj.TxtCompl);
		COD_CTA = Convert.ToString(spedObj.CodCta);
		VL_ITEM_IR = Convert.ToDecimal(spedObj.VlItemIr);
		}
		#endregion
	}
}
