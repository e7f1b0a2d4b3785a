/*
 * Static data access for the SpfRegD420 table, where every method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and closes it with its using blocks. Read methods fill
 * a DataSet and turn each DataRow into an SpfRegD420 through ParseSpfRegD420. Alterar and Excluir
 * first call Ler on a separate connection and touch the table only when that lookup finds the row;
 * otherwise they return false. Incluir returns the identity value the database generates for the
 * new row, and LerTodos lets the caller append its own clause to the SELECT.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
    /// Camada DAL da tabela SpfRegD420.
    /// </summary>
    public class SpfRegD420DAL
	{

		/// <summary>
		/// Reads columns by name, so the row must come from a SELECT that includes all nine
		/// columns. Only the three amounts are null-checked; the four long columns are expected to
		/// hold values.
		/// </summary>
		public static SpfRegD420 ParseSpfRegD420(DataRow row)
		{
			// Each amount goes through its text form and back, so a NULL column gives a null
			// property and a stored 150.75 gives 150.75m.
			decimal? VL_SERV = null; if (!row.IsNull("VL_SERV")) VL_SERV = decimal.Parse(row["VL_SERV"].ToString());
			decimal? VL_BC_ICMS = null; if (!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? VL_ICMS = null; if (!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

			SpfRegD420 Obj = new SpfRegD420
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				VL_SERV = VL_SERV,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS
			};
			return Obj;
		}

		/// <summary>
        /// Inclui o objeto SpfRegD420 na base. 
        /// </summary>
        /// <param name="_SpfRegD420">Uma instância de objeto do tipo SpfRegD420</param>
        public static long Incluir(SpfRegD420 _SpfRegD420)
		{
			// The command is built and run inside the using blocks, so the connection is disposed
			// even when the wrapped exception below is thrown.
			using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlCon;
					sqlComm.Connection.Open();
					try
					{
						// Cria o objeto de string da instrução.
						sqlComm.CommandText = @"INSERT INTO [dbo].[SpfRegD420]
					(
						[dbo].[SpfRegD420].[ID_PAI],
						[dbo].[SpfRegD420].[LINHA],
						[dbo].[SpfRegD420].[HASH],
						[dbo].[SpfRegD420].[REG],
						[dbo].[SpfRegD420].[COD_MUN_ORIG],
						[dbo].[SpfRegD420].[VL_SERV],
						[dbo].[SpfRegD420].[VL_BC_ICMS],
						[dbo].[SpfRegD420].[VL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MUN_ORIG,
						@p_VL_SERV,
						@p_VL_BC_ICMS,
						@p_VL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Cria os parâmetros para a query 
						SqlParameter p_ID_PAI = sqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt); p_ID_PAI.Value = _SpfRegD420.ID_PAI;
						// Each parameter is bound with an explicit SqlDbType; the long values are
						// sent as they are, with no null case.
						SqlParameter p_LINHA = sqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt); p_LINHA.Value = _SpfRegD420.LINHA;
						SqlParameter p_HASH = sqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt); p_HASH.Value = _SpfRegD420.HASH;
						// REG is sized as a 4-character char and COD_MUN_ORIG as a 7-character
						// char; a null string is sent as DBNull so the column is stored as NULL.
						SqlParameter p_REG = sqlComm.Parameters.Add("@p_REG", SqlDbType.Char, 4); p_REG.Value = _SpfRegD420.REG ?? (object)DBNull.Value;
						SqlParameter p_COD_MUN_ORIG = sqlComm.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.Char, 7); p_COD_MUN_ORIG.Value = _SpfRegD420.COD_MUN_ORIG ?? (object)DBNull.Value;
						// A nullable amount without a value becomes DBNull; otherwise the decimal
						// itself is sent.
						sqlComm.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_SERV.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_SERV);
						sqlComm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_BC_ICMS);
						sqlComm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_ICMS);


						object retorno = sqlComm.ExecuteScalar();
						// This unboxing cast works because the query's last statement yields a
						// bigint, which arrives as a long.
						return (long)retorno;
					} catch (Exception objException) {
						// The original exception is not kept as an inner exception; only its
						// message survives, appended after the table prefix.
						throw new Exception("[dbo].[SpfRegD420]DAL - Falha na inclusão no banco. \n" + objException.Message);
					}
				}
			}
		}

		/// <summary>
        /// Ler um objeto SpfRegD420 da base de dados a partir da chave primária. 
        /// </summary>
        public static SpfRegD420 Ler(long SpfRegD420ID)
		{
			SpfRegD420 Obj = new SpfRegD420();
			DataSet retorno = new DataSet();
			using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlCon;
					sqlComm.Connection.Open();
					// The lookup is by primary key, so TOP 1 returns at most the single matching
					// row.
					sqlComm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD420] WHERE [dbo].[SpfRegD420].[ID] = @p_ID";
					SqlParameter p_ID = sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt); p_ID.Value = SpfRegD420ID;
					SqlDataAdapter adapter = new SqlDataAdapter(sqlComm);
					adapter.Fill(retorno);
					sqlComm.Connection.Close();
					// A missing ID gives null rather than an exception; Alterar and Excluir rely
					// on this null to decide whether to continue.
					if (retorno.Tables[0].Rows.Count == 0) return null;
					Obj = ParseSpfRegD420(retorno.Tables[0].Rows[0]);
					return Obj;
				}
			}
		}

		/// <summary>
        /// Altera o SpfRegD420 na base de dados.
        /// </summary>
        /// <param name="_SpfRegD420">Uma instância de objeto do tipo SpfRegD420</param>
        public static bool Alterar(SpfRegD420 _SpfRegD420)
		{
			// The existence check runs before this method opens its own connection, so two round
			// trips are made. When the ID is not found, the method skips the UPDATE and falls
			// through to return false.
			if (Ler(_SpfRegD420.ID) != null)
			{
				using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlComm = new SqlCommand())
					{
						sqlComm.Connection = sqlCon;
						sqlComm.Connection.Open();
						try
						{
							// Cria o objeto de string da instrução.
							sqlComm.CommandText = @"UPDATE [dbo].[SpfRegD420]
					SET
						[dbo].[SpfRegD420].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD420].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD420].[HASH] = @p_HASH,
						[dbo].[SpfRegD420].[REG] = @p_REG,
						[dbo].[SpfRegD420].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD420].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD420].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD420].[VL_ICMS] = @p_VL_ICMS
					WHERE [dbo].[SpfRegD420].[ID] = @p_ID";

							// Cria os parâmetros para a query 
							SqlParameter p_ID = sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt); p_ID.Value = _SpfRegD420.ID;
							SqlParameter p_ID_PAI = sqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt); p_ID_PAI.Value = _SpfRegD420.ID_PAI;
							SqlParameter p_LINHA = sqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt); p_LINHA.Value = _SpfRegD420.LINHA;
							SqlParameter p_HASH = sqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt); p_HASH.Value = _SpfRegD420.HASH;
							SqlParameter p_REG = sqlComm.Parameters.Add("@p_REG", SqlDbType.Char, 4); p_REG.Value = _SpfRegD420.REG ?? (object)DBNull.Value;
							SqlParameter p_COD_MUN_ORIG = sqlComm.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.Char, 7); p_COD_MUN_ORIG.Value = _SpfRegD420.COD_MUN_ORIG ?? (object)DBNull.Value;
							sqlComm.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_SERV.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_SERV);
							sqlComm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_BC_ICMS);
							sqlComm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegD420.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD420.VL_ICMS);

							// True is returned only when exactly one row was affected. For
							// example, if the row is deleted between the Ler check and this
							// UPDATE, zero rows are affected and the result is false.
							int retorno = sqlComm.ExecuteNonQuery();

							return retorno == 1 ? true : false;
						} catch (Exception objException) {
							throw new Exception("[dbo].[SpfRegD420]DAL - Falha na alteração no banco. \n" + objException.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
        /// Excluir o SpfRegD420 da base de dados.
        /// </summary>
        public static bool Excluir(long SpfRegD420ID)
		{
			// As in Alterar, a missing ID returns false without issuing the DELETE.
			if (Ler(SpfRegD420ID) != null)
			{
				using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlComm = new SqlCommand())
					{
						sqlComm.Connection = sqlCon;
						sqlComm.Connection.Open();
						try
						{
							// Cria o objeto de string da instrução.
							sqlComm.CommandText = @"DELETE FROM [dbo].[SpfRegD420] WHERE [dbo].[SpfRegD420].[ID] = @p_ID";

							// Cria os parâmetros para a query 
							SqlParameter p_ID = sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt); p_ID.Value = SpfRegD420ID;
							// A count of 1 means the row with this primary key was removed; any
							// other count returns false.
							int retorno = sqlComm.ExecuteNonQuery();
							sqlComm.Connection.Close();
							return retorno == 1 ? true : false;
						} catch (Exception objException) {
							throw new Exception("[dbo].[SpfRegD420]DAL - Falha na alteração no banco. \n" + objException.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
        /// Obtém uma lista com todos os registros da tabela SpfRegD420.
        /// </summary>
        public static List<SpfRegD420> LerTodos(string whereOrder = null)
		{
			// The whereOrder argument is appended verbatim after one space. For example, "WHERE
			// ID_PAI = 5 ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfRegD420] WHERE ID_PAI =
			// 5 ORDER BY LINHA".
			var lst = new List<SpfRegD420>();
			DataSet retorno = new DataSet();
			using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlCon;
					sqlComm.Connection.Open();
					sqlComm.CommandText = "SELECT * FROM [dbo].[SpfRegD420]";
					if (whereOrder != null) sqlComm.CommandText += " " + whereOrder;
					SqlDataAdapter adapter = new SqlDataAdapter(sqlComm);
					adapter.Fill(retorno);
					sqlComm.Connection.Close();
					// When no rows match, the result is an empty list, never null.
					foreach (DataRow row in retorno.Tables[0].Rows)
					{
						lst.Add(ParseSpfRegD420(row));
					}
					return lst;
				}
			}
		}

		/// <summary>
        /// Obtém a numeros de registros da tabela SpfRegD420.
        /// </summary>
        public static int LerCount()
		{
			using (var sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlCon;
					sqlComm.Connection.Open();
					sqlComm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD420]";
					// COUNT(*) returns an int in SQL Server, so unboxing straight to int matches
					// the scalar's type.
					int retorno = (int)sqlComm.ExecuteScalar();
					sqlComm.Connection.Close();
					return retorno;
				}
			}
		}
	}
}
