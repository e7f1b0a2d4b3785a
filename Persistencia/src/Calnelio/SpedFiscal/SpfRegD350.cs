using System;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.BlocoD;
using Modelo.Configuracao;
using System.ComponentModel.DataAnnotations;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Objeto de negocio da tabela SpfRegD350 [SpfRegD350]
	/// </summary>	
	public class SpfRegD350
	{

		#region Propriedades
		/// <summary>
		/// [dbo].[SpfRegD350].[ID] bigint(19) PK Not Null
		/// </summary>
		public long ID { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD350].[ID_PAI] bigint(19) FK Not Null
		/// </summary>
		public long ID_PAI { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD350].[LINHA] int(10) UQ Not Null
		/// </summary>
		public long LINHA { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD350].[HASH] bigint(19) UQ Not Null
		/// </summary>
		public long HASH { get; set; } = new long();

		/// <summary>
		/// [dbo].[SpfRegD350].[REG] nvarchar(4)
		/// </summary>
		public string REG { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD350].[COD_MOD] nvarchar(31)
		/// </summary>
		public string COD_MOD { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD350].[ECF_MOD] nvarchar(255)
		/// </summary>
		public string ECF_MOD { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD350].[ECF_FAB] nvarchar(255)
		/// </summary>
		public string ECF_FAB { get; set; } = null;

		/// <summary>
		/// [dbo].[SpfRegD350].[ECF_CX] nvarchar(255)
		/// </summary>
		public string ECF_CX { get; set; } = null;

		#endregion

		#region Construtores

        /// <summary>
		/// Simple Constructor of SpfRegD350 instance
		/// </summary>
		public SpfRegD350()
		{
			// Construtor default nao faz nada.
		}

		/// <summary>
		/// Complete Constructor of SpfRegD350 instance
		/// </summary>
		public SpfRegD350(RegistroD350 spedObj, long idPai, long hash, long linha)
		{
            // ID stays 0 until the database assigns one on insert. idPai, hash and linha come from
            // the caller, not from spedObj.
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            // Values are copied without length checks. The columns hold at most 31 characters for
            // COD_MOD and 255 for each ECF field.
            COD_MOD = Convert.ToString(spedObj.CodMod);
            ECF_MOD = Convert.ToString(spedObj.EcfMod);
            ECF_FAB = Convert.ToString(spedObj.EcfFab);
            ECF_CX = Convert.ToString(spedObj.EcfCx);
        }

		#endregion
	}
}
