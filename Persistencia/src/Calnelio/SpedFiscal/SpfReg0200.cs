/*
 * Holds one item register row copied from the FiscalBr Registro0200 object, plus ID, parent ID,
 * line and hash fields for its stored position.
 */
using System;

using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0200
	{
		public long ID { get; set; }
		public long ID_PAI { get; set; }
		public long LINHA { get; set; }
		public long HASH { get; set; }
		public string REG { get; set; }
		public string COD_ITEM { get; set; }
		public string DESCR_ITEM { get; set; }
		public string COD_BARRA { get; set; }
		public string COD_ANT_ITEM { get; set; }
		public string UNID_INV { get; set; }
		public string TIPO_ITEM { get; set; }
		public string COD_NCM { get; set; }
		public string EX_IPI { get; set; }
		public string COD_GEN { get; set; }
		public string COD_LST { get; set; }
		/// <summary>
		/// ALIQ_ICMS is the only numeric register field; the parameterless constructor leaves it
		/// null.
		/// </summary>
		public decimal? ALIQ_ICMS { get; set; }
		public string CEST { get; set; }

		public SpfReg0200() { }

		/// <summary>
		/// ID starts at 0 for a row not yet stored. Every register field except ALIQ_ICMS is copied
		/// with Convert.ToString. Because Convert.ToDecimal always returns a decimal, ALIQ_ICMS is
		/// never null when built here.
		/// </summary>
		public SpfReg0200(FiscalBr.EFDFiscal.Bloco0.Registro0200 spedObj, long idPai, long hash, long linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_ITEM = Convert.ToString(spedObj.CodItem);
			this.DESCR_ITEM = Convert.ToString(spedObj.DescrItem);
			this.COD_BARRA = Convert.ToString(spedObj.CodBarra);
			this.COD_ANT_ITEM = Convert.ToString(spedObj.CodAntItem);
			this.UNID_INV = Convert.ToString(spedObj.UnidInv);
			this.TIPO_ITEM = Convert.ToString(spedObj.TipoItem);
			this.COD_NCM = Convert.ToString(spedObj.CodNcm);
			this.EX_IPI = Convert.ToString(spedObj.ExIpi);
			this.COD_GEN = Convert.ToString(spedObj.CodGen);
			this.COD_LST = Convert.ToString(spedObj.CodLst);
			this.ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
			this.CEST = Convert.ToString(spedObj.Cest);
		}
	}
}
