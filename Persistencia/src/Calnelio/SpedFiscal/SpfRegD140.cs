/*
 * Holds the fields of one D140 record from the FiscalBr EFD Fiscal model, laid out like
 * dbo.SpfRegD130's columns. The second constructor copies a RegistroD140 along with a parent id,
 * hash and line number supplied by the caller.
 */
using System;
using Microsoft.Data.SqlClient;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD140
	{
		// Propriedades
		public Int64 ID { get; set; }
		public Int64 ID_PAI { get; set; }
		public Int64 LINHA { get; set; }
		public Int64 HASH { get; set; }
		public String REG { get; set; }
		public String COD_PART_CONSG { get; set; }
		public String COD_MUN_ORIG { get; set; }
		public String COD_MUN_DEST { get; set; }
		public String IND_VEIC { get; set; }
		public String VEIC_ID { get; set; }
		public String IND_NAV { get; set; }
		public String VIAGEM { get; set; }
		public Decimal? VL_FRT_LIQ { get; set; }
		public Decimal? VL_DESP_PORT { get; set; }
		public Decimal? VL_DESP_CAR_DESC { get; set; }
		public Decimal? VL_OUT { get; set; }
		public Decimal? VL_FRT_BRT { get; set; }
		public Decimal? VL_FRT_MM { get; set; }

		// Construtor padrão
		public SpfRegD140()
		{
		}

		/// <summary>
		/// ID starts at 0 and ID_PAI, LINHA and HASH come from the arguments, not from spedObj.
		/// </summary>
		public SpfRegD140(FiscalBr.EFDFiscal.BlocoD.RegistroD140 spedObj, Int64 idPai, Int64 hash, Int64 linha)
		{
			this.ID = 0;
			this.ID_PAI = idPai;
			this.LINHA = linha;
			this.HASH = hash;
			this.REG = Convert.ToString(spedObj.Reg);
			this.COD_PART_CONSG = Convert.ToString(spedObj.CodPartConsg);
			this.COD_MUN_ORIG = Convert.ToString(spedObj.CodMunOrig);
			this.COD_MUN_DEST = Convert.ToString(spedObj.CodMunDest);
			this.IND_VEIC = Convert.ToString(spedObj.IndVeic);
			this.VEIC_ID = Convert.ToString(spedObj.VeicId);
			this.IND_NAV = Convert.ToString(spedObj.IndNav);
			this.VIAGEM = Convert.ToString(spedObj.Viagem);
			// Convert.ToDecimal returns a non-nullable decimal, so after this constructor the six
			// value properties always hold a number and are never null.
			this.VL_FRT_LIQ = Convert.ToDecimal(spedObj.VlFrtLiq);
			this.VL_DESP_PORT = Convert.ToDecimal(spedObj.VlDespPort);
			this.VL_DESP_CAR_DESC = Convert.ToDecimal(spedObj.VlDespCarDesC);
			this.VL_OUT = Convert.ToDecimal(spedObj.VlOut);
			this.VL_FRT_BRT = Convert.ToDecimal(spedObj.VlFrtBrt);
			this.VL_FRT_MM = Convert.ToDecimal(spedObj.VlFrtMm);
		}

	}

}
