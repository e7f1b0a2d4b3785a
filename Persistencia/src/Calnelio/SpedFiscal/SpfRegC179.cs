/*
 * Holds one SpfRegC179 table row with five nullable decimal amounts. The second constructor copies
 * a parsed C179 record and adds the parent key, hash and line number supplied by the caller,
 * leaving ID at 0.
 */
#region using's

using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC179
	{
		#region Propriedades Públicas

			public long ID { get; set; }
			public long ID_PAI { get; set; }
			public long LINHA { get; set; }
			public long HASH { get; set; }
			public string REG { get; set; }
			public decimal? BC_ST_ORIG_DEST { get; set; }
			public decimal? ICMS_ST_REP { get; set; }
			public decimal? ICMS_ST_COMPL { get; set; }
			public decimal? BC_RET { get; set; }
			public decimal? ICMS_RET { get; set; }
		#endregion

		#region Construtores

			public	SpfRegC179()
			{
			}

			public	SpfRegC179(FiscalBr.EFDFiscal.BlocoC.RegistroC179 spedObj, long idPai, long hash, long linha)
			{
				ID	= 0;
				ID_PAI	= idPai;
				LINHA	= linha;
				HASH	= hash;
				REG	= Convert.ToString(spedObj.Reg);
				// Each Convert.ToDecimal yields a plain decimal, so a row built from a record has
				// all five amounts set and none of them null.
				BC_ST_ORIG_DEST	= Convert.ToDecimal(spedObj.BcStOrigDest);
				ICMS_ST_REP	= Convert.ToDecimal(spedObj.IcmsStRep);
				ICMS_ST_COMPL	= Convert.ToDecimal(spedObj.IcmsStCompl);
				BC_RET	= Convert.ToDecimal(spedObj.BcRet);
				ICMS_RET	= Convert.ToDecimal(spedObj.IcmsRet);
			}
		#endregion
	}
}
