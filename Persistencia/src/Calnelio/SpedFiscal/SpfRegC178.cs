/*
 * Holds one SpfRegC178 table row, with nullable decimals for VL_UNID and QUANT_PAD. The second
 * constructor copies a parsed C178 record and adds the parent key, hash and line number supplied
 * by the caller, leaving ID at 0.
 */
#region using's

using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC178
	{
		#region Propriedades Públicas

			public long ID { get; set; }
			public long ID_PAI { get; set; }
			public long LINHA { get; set; }
			public long HASH { get; set; }
			public string REG { get; set; }
			public string CL_ENQ { get; set; }
			public decimal? VL_UNID { get; set; }
			public decimal? QUANT_PAD { get; set; }
		#endregion

		#region Construtores

			public	SpfRegC178()
			{
			}

			public	SpfRegC178(FiscalBr.EFDFiscal.BlocoC.RegistroC178 spedObj, long idPai, long hash, long linha)
			{
				ID	= 0;
				ID_PAI	= idPai;
				LINHA	= linha;
				HASH	= hash;
				REG	= Convert.ToString(spedObj.Reg);
				CL_ENQ	= Convert.ToString(spedObj.ClEnq);
				// Convert.ToDecimal returns a plain decimal, so a row built here never has null
				// amounts.
				VL_UNID	= Convert.ToDecimal(spedObj.VlUnid);
				QUANT_PAD	= Convert.ToDecimal(spedObj.QuantPad);
			}
		#endregion
	}
}
