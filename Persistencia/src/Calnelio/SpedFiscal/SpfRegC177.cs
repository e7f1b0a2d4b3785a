/*
 * Holds one SpfRegC177 table row in memory. The parameterless constructor is used by
 * SpfRegC177DAL's row parser, and the other copies a parsed C177 record together with the caller's
 * parent key, hash and line number.
 */
#region using's

using System;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC177
	{
		#region Propriedades Públicas

			public long ID { get; set; }
			public long ID_PAI { get; set; }
			public long LINHA { get; set; }
			public long HASH { get; set; }
			public string REG { get; set; }
			public string COD_INF_ITEM { get; set; }
		#endregion

		#region Construtores

			public	SpfRegC177()
			{
			}

			public	SpfRegC177(FiscalBr.EFDFiscal.BlocoC.RegistroC177 spedObj, long idPai, long hash, long linha)
			{
				ID	= 0;
				ID_PAI	= idPai;
				LINHA	= linha;
				HASH	= hash;
				REG	= Convert.ToString(spedObj.Reg);
				// COD_INF_ITEM starts as an empty string rather than null, so Incluir writes ''
				// instead of NULL.
				COD_INF_ITEM	= String.Empty;
			}
		#endregion
	}
}
