/*
 * Reads and writes rows of the SpfRegC400 table with ADO.NET, using the connection string from
 * Modelo.Configuracao.RegraNegocio.Conexao. Each method opens its own connection and command
 * inside using blocks and holds no state between calls. Reads fill a DataSet and turn each row
 * into a SpfRegC400 through ParseSpfRegC400. Alterar and Excluir first call Ler to confirm the ID
 * exists, so they use two connections per call. Insert, update and delete failures are rethrown as
 * a plain Exception whose message joins a fixed table prefix and the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Persistencia.Calnelio;

///<summary>
///Métodos manipuladores da tabela [dbo].[SpfRegC400]
///</summary>
namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC400DAL
	{
		/// <summary>
		/// Popular dados no objeto via DataRow
		/// </summary>
		public static SpfRegC400 ParseSpfRegC400(DataRow row)
		{
			// Numeric columns go through ToString and then long.Parse, so each of them needs a
			// value that parses as a long.
			SpfRegC400 m = new SpfRegC400()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				ECF_MOD = row["ECF_MOD"].ToString(),
				ECF_FAB = row["ECF_FAB"].ToString(),
				ECF_CX = row["ECF_CX"].ToString()
			};
			return m;
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static long Incluir(SpfRegC400 _SpfRegC400)
		{
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;
					cmd.Connection.Open();
					try
					{
						// The ID column is not listed, so the database generates it. The trailing
						// SELECT returns it in the same batch and session.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC400]
					(
						[dbo].[SpfRegC400].[ID_PAI],
						[dbo].[SpfRegC400].[LINHA],
						[dbo].[SpfRegC400].[HASH],
						[dbo].[SpfRegC400].[REG],
						[dbo].[SpfRegC400].[COD_MOD],
						[dbo].[SpfRegC400].[ECF_MOD],
						[dbo].[SpfRegC400].[ECF_FAB],
						[dbo].[SpfRegC400].[ECF_CX]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_ECF_MOD,
						@p_ECF_FAB,
						@p_ECF_CX
					);
					SELECT CONVERT(bigint, scope_identity())";
						// Null strings are sent as DBNull, so the column stores NULL. The VarChar
						// sizes (4, 2, 20, 21, 3) set the declared parameter lengths.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC400.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC400.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC400.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC400.REG != null ? _SpfRegC400.REG : (Object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC400.COD_MOD != null ? _SpfRegC400.COD_MOD : (Object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_MOD", SqlDbType.VarChar, 20).Value = _SpfRegC400.ECF_MOD != null ? _SpfRegC400.ECF_MOD : (Object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = _SpfRegC400.ECF_FAB != null ? _SpfRegC400.ECF_FAB : (Object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = _SpfRegC400.ECF_CX != null ? _SpfRegC400.ECF_CX : (Object)DBNull.Value;

						// SCOPE_IDENTITY yields a numeric value. Converting it to bigint in the
						// SQL is what lets the boxed result be unboxed directly to long.
						return (long)cmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// Only the original message is kept in the new exception. The connection
						// is still disposed by the enclosing using blocks.
						throw new Exception("[dbo].[SpfRegC400]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static SpfRegC400 Ler(long SpfRegC400ID)
		{
			// This initial instance is always replaced or discarded. The method returns null when
			// no row matches and the parsed row otherwise.
			SpfRegC400 m = new SpfRegC400();
			DataSet ds = new DataSet();
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;
					cmd.Connection.Open();
					// TOP 1 limits the result to a single row even if ID were not unique.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC400] WHERE [dbo].[SpfRegC400].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC400ID;
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0) return null;
					m = ParseSpfRegC400(ds.Tables[0].Rows[0]);
					return m;
				}
			}
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static bool Alterar(SpfRegC400 _SpfRegC400)
		{
			// Checking for the row first means a missing ID returns false without running the
			// UPDATE.
			if (SpfRegC400DAL.Ler(_SpfRegC400.ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = connection;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC400]
					SET
						[dbo].[SpfRegC400].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC400].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC400].[HASH] = @p_HASH,
						[dbo].[SpfRegC400].[REG] = @p_REG,
						[dbo].[SpfRegC400].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC400].[ECF_MOD] = @p_ECF_MOD,
						[dbo].[SpfRegC400].[ECF_FAB] = @p_ECF_FAB,
						[dbo].[SpfRegC400].[ECF_CX] = @p_ECF_CX
					WHERE [dbo].[SpfRegC400].[ID] = @p_ID";
							// Every column except ID is overwritten from the object, so any field
							// left null or zero is written as NULL or 0.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC400.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC400.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC400.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC400.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC400.REG != null ? _SpfRegC400.REG : (Object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC400.COD_MOD != null ? _SpfRegC400.COD_MOD : (Object)DBNull.Value;
							cmd.Parameters.Add("@p_ECF_MOD", SqlDbType.VarChar, 20).Value = _SpfRegC400.ECF_MOD != null ? _SpfRegC400.ECF_MOD : (Object)DBNull.Value;
							cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = _SpfRegC400.ECF_FAB != null ? _SpfRegC400.ECF_FAB : (Object)DBNull.Value;
							cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = _SpfRegC400.ECF_CX != null ? _SpfRegC400.ECF_CX : (Object)DBNull.Value;

							// The result is true only when exactly one row was affected. An UPDATE
							// that matches zero rows, because the row vanished after the check,
							// returns false.
							return cmd.ExecuteNonQuery() == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC400]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static bool Excluir(long SpfRegC400ID)
		{
			// A missing ID returns false before any DELETE is sent.
			if (SpfRegC400DAL.Ler(SpfRegC400ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = connection;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegC400] WHERE [dbo].[SpfRegC400].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC400ID;
							int retorno = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							// The result is true only for exactly one deleted row.
							return retorno == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC400]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
				return false;
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static List<SpfRegC400> LerTodos(string whereOrder = null)
		{
			List<SpfRegC400> l = new List<SpfRegC400>();
			DataSet ds = new DataSet();
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;
					cmd.Connection.Open();
					// The optional argument is appended verbatim after a single space. It must
					// therefore be complete SQL text such as a WHERE and/or ORDER BY clause, for
					// example "WHERE ID_PAI = 5 ORDER BY LINHA".
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC400]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();

					// Rows are parsed in the order the query returns them. With no matching rows,
					// the result is an empty list, not null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						l.Add(ParseSpfRegC400(row));
					}

					return l;
				}
			}
		}

		/// <summary>
		///  [dbo].[SpfRegC400]
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = connection;
					cmd.Connection.Open();
					// COUNT(*) returns an int, which matches the direct (int) cast of the scalar.
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC400]";

					int result = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return result;
				}
			}
		}
	}
}
