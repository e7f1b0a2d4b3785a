/*
 * Reads and writes rows of the dbo.SpfRegC177 table through SqlClient, with each public method
 * opening its own connection from RegraNegocio.Conexao. Every read passes through ParseSpfRegC177
 * to turn a DataRow into an SpfRegC177. Alterar and Excluir first call Ler to confirm that the ID
 * exists, so each makes two round trips and returns false without touching the table when the row
 * is missing. Incluir lets the database assign ID and returns it, and write failures are rethrown
 * as a plain Exception that carries the original message.
 */
#region using's

using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC177DAL
	{
		#region Rotina TO

			/// <summary>
			/// Each long column goes through ToString and then long.Parse, so a NULL in ID, ID_PAI,
			/// LINHA or HASH makes long.Parse throw on the empty string. NULL text columns come
			/// back as empty strings, not null.
			/// </summary>
			public static SpfRegC177 ParseSpfRegC177(DataRow row)
			{
			SpfRegC177 _SpfRegC177 = new SpfRegC177
			{
				ID	= long.Parse(row["ID"].ToString()),
				ID_PAI	= long.Parse(row["ID_PAI"].ToString()),
				LINHA	= long.Parse(row["LINHA"].ToString()),
				HASH	= long.Parse(row["HASH"].ToString()),
				REG	= row["REG"].ToString(),
				COD_INF_ITEM	= row["COD_INF_ITEM"].ToString(),
			};
			return _SpfRegC177;
			}
		#endregion

		#region Métodos Públicos

			/// <summary>
			/// Returns the identity the server generated for the new row. The object's own ID is
			/// neither sent nor updated.
			/// </summary>
			public	static long Incluir(SpfRegC177 _SpfRegC177)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						// Open runs before the try, so a connection failure surfaces as the
						// original exception rather than the wrapped message.
						comm.Connection.Open();
						try
						{
							// scope_identity returns numeric, so the CONVERT to bigint is what
							// lets ExecuteScalar's boxed result unbox with the (long) cast below;
							// a boxed decimal would throw InvalidCastException.
							comm.CommandText = @"INSERT INTO [dbo].[SpfRegC177]
					(
						[dbo].[SpfRegC177].[ID_PAI],
						[dbo].[SpfRegC177].[LINHA],
						[dbo].[SpfRegC177].[HASH],
						[dbo].[SpfRegC177].[REG],
						[dbo].[SpfRegC177].[COD_INF_ITEM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_INF_ITEM
					);
					SELECT CONVERT(bigint, scope_identity())";
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC177.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC177.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC177.HASH;
							// A null REG is sent as DBNull, which stores NULL in the column.
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = _SpfRegC177.REG != null ? (object)_SpfRegC177.REG : DBNull.Value;
							comm.Parameters.Add("@p_COD_INF_ITEM", SqlDbType.VarChar,8).Value = _SpfRegC177.COD_INF_ITEM != null ? (object)_SpfRegC177.COD_INF_ITEM : DBNull.Value;
var k = comm.ExecuteScalar();
return (long)k;
						}
						catch (Exception ex)
						{
							// The new exception keeps only ex.Message; the original is not
							// attached as InnerException.
							throw new Exception("[dbo].[SpfRegC177]DAL - Falha na inclusão no banco. \n" + ex.Message);
						}
					}
				}
			}

			/// <summary>
			/// Returns the row with this ID, or null when none exists. Errors raised here are not
			/// wrapped.
			/// </summary>
			public	static SpfRegC177 Ler(long SpfRegC177ID)
			{
				SpfRegC177 _SpfRegC177 = new SpfRegC177();
				DataSet ds = new DataSet();
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC177] WHERE [dbo].[SpfRegC177].[ID] = @p_ID";
						comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC177ID;
						SqlDataAdapter da = new SqlDataAdapter(comm);
						da.Fill(ds);
						comm.Connection.Close();
						if (ds.Tables[0].Rows.Count == 0)
							return null;
			_SpfRegC177 = ParseSpfRegC177(ds.Tables[0].Rows[0]);
			return _SpfRegC177;
					}
				}
			}

			/// <summary>
			/// Returns true only when the pre-check finds the row and the UPDATE reports exactly
			/// one affected row. Every column except ID is overwritten from the object.
			/// </summary>
			public	static bool Alterar(SpfRegC177 _SpfRegC177)
			{
				if (Ler(_SpfRegC177.ID) != null)
				{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
						using (SqlCommand comm = new SqlCommand())
						{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
				comm.CommandText = @"UPDATE [dbo].[SpfRegC177]
					SET
						[dbo].[SpfRegC177].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC177].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC177].[HASH] = @p_HASH,
						[dbo].[SpfRegC177].[REG] = @p_REG,
						[dbo].[SpfRegC177].[COD_INF_ITEM] = @p_COD_INF_ITEM
					WHERE [dbo].[SpfRegC177].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC177.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC177.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC177.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC177.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = _SpfRegC177.REG != null ? (object)_SpfRegC177.REG : DBNull.Value;
							comm.Parameters.Add("@p_COD_INF_ITEM", SqlDbType.VarChar,8).Value = _SpfRegC177.COD_INF_ITEM != null ? (object)_SpfRegC177.COD_INF_ITEM : DBNull.Value;
			int f = comm.ExecuteNonQuery() ;
			return (f == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC177]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
						}
					}
				}
				// Reached when Ler found no row with this ID.
				return false;
			}

			/// <summary>
			/// Deletes by ID after the same existence check as Alterar, and returns true only when
			/// exactly one row was deleted.
			/// </summary>
			public	static bool Excluir(long SpfRegC177ID)
			{
				if (Ler(SpfRegC177ID) != null)
				{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
						using (SqlCommand comm = new SqlCommand())
						{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfRegC177] WHERE [dbo].[SpfRegC177].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC177ID;
						int f = comm.ExecuteNonQuery();
						comm.Connection.Close();
						return (f == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC177]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
						}
					}
				}
				return false;
			}

			/// <summary>
			/// whereOrder is appended verbatim after a space, so it must be a complete SQL clause,
			/// for example "WHERE ID_PAI = 5 ORDER BY LINHA". When it is null, the whole table is
			/// read. An empty result gives an empty list, never null.
			/// </summary>
			public	static List<SpfRegC177> LerTodos(string whereOrder = null)
			{
				List<SpfRegC177> csl = new List<SpfRegC177>();
				DataSet ds = new DataSet();
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT * FROM [dbo].[SpfRegC177]";
							if (whereOrder != null)
			comm.CommandText = comm.CommandText + " " + whereOrder;
						SqlDataAdapter da = new SqlDataAdapter(comm);
						da.Fill(ds);
						comm.Connection.Close();
						foreach (DataRow row in ds.Tables[0].Rows)
						{
			csl.Add(ParseSpfRegC177(row));
						}
			return csl;
					}
				}
			}

			/// <summary>
			/// SQL Server's COUNT(*) returns int, so the scalar unboxes directly to int.
			/// </summary>
			public	static int LerCount()
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC177]";
var b = comm.ExecuteScalar();
int c = (int)b;
			comm.Connection.Close();
			return c;
					}
				}
			}
		#endregion
	}
}
