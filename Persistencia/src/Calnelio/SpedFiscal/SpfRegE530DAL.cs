/*
 * Reads and writes rows of the [dbo].[SpfRegE530] SQL Server table through static insert,
 * read-by-id, update, delete, filtered list and count methods. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao and disposes it when its using block ends, so calls
 * share no connection or transaction. Reads fill a DataSet and turn each DataRow into an
 * SpfRegE530 through ParseSpfRegE530. Alterar and Excluir first call Ler on a separate connection
 * and change the table only when that lookup finds the row.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe SpfRegE530DAL
	/// </summary>
	public class SpfRegE530DAL
	{
		/// <summary>
		/// Builds an SpfRegE530 from a row named after the table's columns; each value goes through
		/// ToString and then Parse, so numbers are read in the current culture.
		/// </summary>
		public static SpfRegE530 ParseSpfRegE530(DataRow row)
		{
			// VL_AJ is the only column checked for NULL. A NULL there leaves the property null,
			// but a NULL in ID, ID_PAI, LINHA or HASH becomes an empty string, which long.Parse
			// rejects with a FormatException.
			decimal? VL_AJ;
			VL_AJ = default;
			if (!row.IsNull("VL_AJ"))
				VL_AJ = decimal.Parse(row["VL_AJ"].ToString());

			// String columns are copied through ToString, so a NULL in REG, IND_AJ, COD_AJ,
			// IND_DOC, NUM_DOC or DESCR_AJ comes back as an empty string, not null.
			var _SpfRegE530 = new SpfRegE530
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_AJ = row["IND_AJ"].ToString(),
				VL_AJ = VL_AJ,
				COD_AJ = row["COD_AJ"].ToString(),
				IND_DOC = row["IND_DOC"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DESCR_AJ = row["DESCR_AJ"].ToString(),
			};
			return _SpfRegE530;
		}

		/// <summary>
		/// Inclui um objeto SpfRegE530 na base e retorna o Id gerado
		/// </summary>
		/// <param name="_SpfRegE530">Objeto</param>
		/// <returns>Id do objeto ou -1 se falhar</returns>
		public static long Incluir(SpfRegE530 _SpfRegE530)
		{
			using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var command = new SqlCommand())
				{
					command.Connection = sqlConn;
					// The connection is opened before the try, so a failure to connect is raised
					// as it is; only errors from the command itself are rewrapped below.
					command.Connection.Open();

					try
					{
						// ID is left out because the table generates it. The trailing SELECT
						// returns the new identity converted to bigint, so ExecuteScalar yields a
						// boxed long that the cast at the end can unbox.
						command.CommandText =
							@"INSERT INTO [dbo].[SpfRegE530]
					(
						[dbo].[SpfRegE530].[ID_PAI],
						[dbo].[SpfRegE530].[LINHA],
						[dbo].[SpfRegE530].[HASH],
						[dbo].[SpfRegE530].[REG],
						[dbo].[SpfRegE530].[IND_AJ],
						[dbo].[SpfRegE530].[VL_AJ],
						[dbo].[SpfRegE530].[COD_AJ],
						[dbo].[SpfRegE530].[IND_DOC],
						[dbo].[SpfRegE530].[NUM_DOC],
						[dbo].[SpfRegE530].[DESCR_AJ]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_AJ,
						@p_VL_AJ,
						@p_COD_AJ,
						@p_IND_DOC,
						@p_NUM_DOC,
						@p_DESCR_AJ
					);
					SELECT CONVERT(bigint, scope_identity())";
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE530.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE530.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE530.HASH;
						// Null strings are sent as DBNull.Value, because a parameter whose Value
						// is null is treated as not supplied and the command fails.
						command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE530.REG ?? (object)DBNull.Value;
						command.Parameters.Add("@p_IND_AJ", SqlDbType.VarChar, 1).Value = _SpfRegE530.IND_AJ ?? (object)DBNull.Value;
						// A VL_AJ with no value is stored as NULL, which ParseSpfRegE530 reads
						// back as a null VL_AJ.
						command.Parameters.Add("@p_VL_AJ", SqlDbType.Decimal).Value = _SpfRegE530.VL_AJ.HasValue ? _SpfRegE530.VL_AJ : DBNull.Value;
						command.Parameters.Add("@p_COD_AJ", SqlDbType.VarChar, 3).Value = _SpfRegE530.COD_AJ ?? (object)DBNull.Value;
						command.Parameters.Add("@p_IND_DOC", SqlDbType.VarChar, 1).Value = _SpfRegE530.IND_DOC ?? (object)DBNull.Value;
						command.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 255).Value = _SpfRegE530.NUM_DOC ?? (object)DBNull.Value;
						command.Parameters.Add("@p_DESCR_AJ", SqlDbType.VarChar, 255).Value = _SpfRegE530.DESCR_AJ ?? (object)DBNull.Value;

						object Id = command.ExecuteScalar();
						return (long)Id;
					}
					catch (Exception ex)
					{
						// Callers get a plain Exception that carries only the original message,
						// with no inner exception attached.
						throw new Exception("[dbo].[SpfRegE530]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Busca um SpfRegE530 pelo Id
		/// </summary>
		/// <param name="SpfRegE530ID">Id do objeto</param>
		/// <returns>Objeto preenchido</returns>
		public static SpfRegE530 Ler(long SpfRegE530ID)
		{
			SpfRegE530 _SpfRegE530 = new SpfRegE530();
			var ds = new DataSet();

			using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = sqlConn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE530] WHERE [dbo].[SpfRegE530].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE530ID;

					var adapt = new SqlDataAdapter(cmd);
					adapt.Fill(ds);

					cmd.Connection.Close();

					// When no row matches, the method returns null instead of the empty object
					// created above.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegE530 = ParseSpfRegE530(ds.Tables[0].Rows[0]);
				}
			}

			return _SpfRegE530;
		}

		/// <summary>
		/// Altera um SpfRegE530 na base
		/// </summary>
		/// <param name="_SpfRegE530">Objeto</param>
		/// <returns>true se alterar</returns>
		public static bool Alterar(SpfRegE530 _SpfRegE530)
		{
			// The existence check is its own query on its own connection. If nothing is found, the
			// method returns false and no UPDATE is sent.
			if (Ler(_SpfRegE530.ID) != null)
			{
				using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = sqlConn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText =
								@"UPDATE [dbo].[SpfRegE530]
					SET
						[dbo].[SpfRegE530].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE530].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE530].[HASH] = @p_HASH,
						[dbo].[SpfRegE530].[REG] = @p_REG,
						[dbo].[SpfRegE530].[IND_AJ] = @p_IND_AJ,
						[dbo].[SpfRegE530].[VL_AJ] = @p_VL_AJ,
						[dbo].[SpfRegE530].[COD_AJ] = @p_COD_AJ,
						[dbo].[SpfRegE530].[IND_DOC] = @p_IND_DOC,
						[dbo].[SpfRegE530].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegE530].[DESCR_AJ] = @p_DESCR_AJ
					WHERE [dbo].[SpfRegE530].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE530.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE530.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE530.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE530.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE530.REG ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_AJ", SqlDbType.VarChar, 1).Value = _SpfRegE530.IND_AJ ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_AJ", SqlDbType.Decimal).Value = _SpfRegE530.VL_AJ.HasValue ? _SpfRegE530.VL_AJ : DBNull.Value;
							cmd.Parameters.Add("@p_COD_AJ", SqlDbType.VarChar, 3).Value = _SpfRegE530.COD_AJ ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_DOC", SqlDbType.VarChar, 1).Value = _SpfRegE530.IND_DOC ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 255).Value = _SpfRegE530.NUM_DOC ?? (object)DBNull.Value;
							cmd.Parameters.Add("@p_DESCR_AJ", SqlDbType.VarChar, 255).Value = _SpfRegE530.DESCR_AJ ?? (object)DBNull.Value;

							int rowCount = cmd.ExecuteNonQuery();

							// Returns true only when exactly one row changed. A row deleted
							// between the check and the UPDATE gives a count of 0, so the method
							// returns false.
							return (rowCount == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE530]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exclui (físico) um SpfRegE530 na base pelo Id
		/// </summary>
		/// <param name="SpfRegE530ID">Id do objeto</param>
		/// <returns>true se excluir</returns>
		public static bool Excluir(long SpfRegE530ID)
		{
			// This is the same check as in Alterar: an unknown ID returns false and no DELETE is
			// sent.
			if (Ler(SpfRegE530ID) != null)
			{
				using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var command = new SqlCommand())
					{
						command.Connection = sqlConn;
						command.Connection.Open();

						try
						{
							command.CommandText = @"DELETE FROM [dbo].[SpfRegE530] WHERE [dbo].[SpfRegE530].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE530ID;

							int rowCount = command.ExecuteNonQuery();
							command.Connection.Close();
							// The delete is physical, and the method returns true only when one
							// row was removed.
							return (rowCount == 1) ? true : false;

						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE530]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Retorna todos registro ou os de acordo com a cláusula where (o sistema concatena " " + whereOrder)
		/// </summary>
		/// <param name="whereOrder">Condição para o SQL</param>
		/// <returns>Lista preenchida</returns>
		public static List<SpfRegE530> LerTodos(string whereOrder = null)
		{
			List<SpfRegE530> listaObjetos = new List<SpfRegE530>();
			var ds = new DataSet();

			using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = sqlConn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE530]";

					// whereOrder is appended as given, after a space, so it can hold a WHERE
					// clause, an ORDER BY or both. For example, "WHERE ID_PAI = 7 ORDER BY LINHA"
					// gives SELECT * FROM [dbo].[SpfRegE530] WHERE ID_PAI = 7 ORDER BY LINHA. With
					// null, the whole table is returned.
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					var adapt = new SqlDataAdapter(cmd);
					adapt.Fill(ds);
					cmd.Connection.Close();
					// An empty result gives an empty list, not null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						listaObjetos.Add(ParseSpfRegE530(row));
					}
					return listaObjetos;
				}
			}
		}

		public static int LerCount()
		{
			using (var sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = sqlConn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE530]";

					// COUNT(*) comes back as a SQL int, so the scalar unboxes to int. The count
					// covers the whole table with no filter.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
