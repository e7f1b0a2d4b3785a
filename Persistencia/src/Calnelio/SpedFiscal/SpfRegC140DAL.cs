/*
 * Maps rows of the SQL Server table SpfRegC140 to SpfRegC140 objects and back, with static insert,
 * read, update, delete, list and count operations. Every method opens its own connection from
 * RegraNegocio.Conexao and disposes it on exit, so no state is shared between calls. Reads fill a
 * DataSet and pass each DataRow through ParseSpfRegC140. Alterar and Excluir first call Ler, so a
 * missing ID costs one query and returns false without touching the table.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Persistencia.Calnelio.SpedFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC140DAL
	{
		/// <summary>
		/// Builds an object from one row whose columns carry the table's names. ID, ID_PAI, LINHA
		/// and HASH are parsed from their text form, so a NULL in any of them throws
		/// FormatException. A NULL text column becomes an empty string, since DBNull.ToString()
		/// returns "".
		/// </summary>
		public static SpfRegC140 ParseSpfRegC140(DataRow row)
		{
			// VL_TIT is the only nullable column mapped to null: a NULL stays null instead of
			// being parsed.
			decimal? _VL_TIT = null; if (!row.IsNull("VL_TIT")) _VL_TIT = decimal.Parse(row["VL_TIT"].ToString());

			SpfRegC140 obj = new SpfRegC140()
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_EMIT = row["IND_EMIT"].ToString(),
				IND_TIT = row["IND_TIT"].ToString(),
				DESC_TIT = row["DESC_TIT"].ToString(),
				NUM_TIT = row["NUM_TIT"].ToString(),
				QTD_PARC = row["QTD_PARC"].ToString(),
				VL_TIT = _VL_TIT,
			};
			return obj;
		}

		/// <summary>
		/// Inserts every column except ID, which the database generates. Returns that new ID.
		/// </summary>
		public static long Incluir(SpfRegC140 _SpfRegC140)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText =
									@"INSERT INTO [dbo].[SpfRegC140]
						(
							[dbo].[SpfRegC140].[ID_PAI],
							[dbo].[SpfRegC140].[LINHA],
							[dbo].[SpfRegC140].[HASH],
							[dbo].[SpfRegC140].[REG],
							[dbo].[SpfRegC140].[IND_EMIT],
							[dbo].[SpfRegC140].[IND_TIT],
							[dbo].[SpfRegC140].[DESC_TIT],
							[dbo].[SpfRegC140].[NUM_TIT],
							[dbo].[SpfRegC140].[QTD_PARC],
							[dbo].[SpfRegC140].[VL_TIT]
						)
						VALUES
						(
							@p_ID_PAI,
							@p_LINHA,
							@p_HASH,
							@p_REG,
							@p_IND_EMIT,
							@p_IND_TIT,
							@p_DESC_TIT,
							@p_NUM_TIT,
							@p_QTD_PARC,
							@p_VL_TIT
						);
						SELECT CONVERT(bigint, scope_identity())";


						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC140.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC140.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC140.HASH;
						// A null string is sent as DBNull so the column stores NULL. The sizes
						// match the fixed-width NChar columns.
						cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegC140.REG != null) ? _SpfRegC140.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NChar, 1).Value = (_SpfRegC140.IND_EMIT != null) ? _SpfRegC140.IND_EMIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_TIT", SqlDbType.NChar, 2).Value = (_SpfRegC140.IND_TIT != null) ? _SpfRegC140.IND_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_DESC_TIT", SqlDbType.NChar, 255).Value = (_SpfRegC140.DESC_TIT != null) ? _SpfRegC140.DESC_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_NUM_TIT", SqlDbType.NChar, 255).Value = (_SpfRegC140.NUM_TIT != null) ? _SpfRegC140.NUM_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_QTD_PARC", SqlDbType.NChar, 2).Value = (_SpfRegC140.QTD_PARC != null) ? _SpfRegC140.QTD_PARC : (object)DBNull.Value;
						// A VL_TIT without a value is sent as NULL. Otherwise the boxed decimal is
						// passed.
						cmd.Parameters.Add("@p_VL_TIT", SqlDbType.Decimal).Value = (!_SpfRegC140.VL_TIT.HasValue) ? DBNull.Value : (object)_SpfRegC140.VL_TIT;

						var result = cmd.ExecuteScalar();
						return (long)result;
					}
					catch (Exception ex)
					{
						// Any failure is rethrown as a plain Exception carrying only the table
						// name and the original message.
						throw new Exception("[dbo].[SpfRegC140]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}

		}

		/// <summary>
		/// Looks up one record by primary key. Returns null when no row matches, which Alterar and
		/// Excluir rely on as their existence check.
		/// </summary>
		public static SpfRegC140 Ler(long SpfRegC140ID)
		{
			SpfRegC140 _SpfRegC140 = new SpfRegC140();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC140] WHERE [dbo].[SpfRegC140].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC140ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// An empty result set means the ID does not exist.
					if (ds.Tables[0].Rows.Count == 0) return null;
					_SpfRegC140 = ParseSpfRegC140(ds.Tables[0].Rows[0]);
					return _SpfRegC140;
				}
			}
		}

		/// <summary>
		/// Overwrites every column of the row whose ID matches. Returns false both when Ler finds
		/// no such row and when the UPDATE touches a row count other than 1.
		/// </summary>
		public static bool Alterar(SpfRegC140 _SpfRegC140)
		{
			// default for bool is false, so a missing record reports failure without running the
			// UPDATE.
			if (Ler(_SpfRegC140.ID) == null) return default;
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText =
									@"UPDATE [dbo].[SpfRegC140]
					SET
						[dbo].[SpfRegC140].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC140].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC140].[HASH] = @p_HASH,
						[dbo].[SpfRegC140].[REG] = @p_REG,
						[dbo].[SpfRegC140].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegC140].[IND_TIT] = @p_IND_TIT,
						[dbo].[SpfRegC140].[DESC_TIT] = @p_DESC_TIT,
						[dbo].[SpfRegC140].[NUM_TIT] = @p_NUM_TIT,
						[dbo].[SpfRegC140].[QTD_PARC] = @p_QTD_PARC,
						[dbo].[SpfRegC140].[VL_TIT] = @p_VL_TIT
					WHERE [dbo].[SpfRegC140].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC140.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC140.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC140.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC140.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegC140.REG != null) ? _SpfRegC140.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NChar, 1).Value = (_SpfRegC140.IND_EMIT != null) ? _SpfRegC140.IND_EMIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_TIT", SqlDbType.NChar, 2).Value = (_SpfRegC140.IND_TIT != null) ? _SpfRegC140.IND_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_DESC_TIT", SqlDbType.NChar, 255).Value = (_SpfRegC140.DESC_TIT != null) ? _SpfRegC140.DESC_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_NUM_TIT", SqlDbType.NChar, 255).Value = (_SpfRegC140.NUM_TIT != null) ? _SpfRegC140.NUM_TIT : (object)DBNull.Value;
						cmd.Parameters.Add("@p_QTD_PARC", SqlDbType.NChar, 2).Value = (_SpfRegC140.QTD_PARC != null) ? _SpfRegC140.QTD_PARC : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_TIT", SqlDbType.Decimal).Value = (!_SpfRegC140.VL_TIT.HasValue) ? DBNull.Value : (object)_SpfRegC140.VL_TIT;

						var result = cmd.ExecuteNonQuery();
						// True only when exactly one row was changed. For example, 1 gives true
						// and 0 gives false.
						return result == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC140]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Deletes by ID. Returns false if Ler finds no row, otherwise true only when exactly one
		/// row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegC140ID)
		{
			if (Ler(SpfRegC140ID) == null) return default;
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC140] WHERE [dbo].[SpfRegC140].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC140ID;
						var result = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return result == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC140]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Loads all rows, optionally narrowed or ordered by whereOrder. The result is an empty
		/// list when nothing matches.
		/// </summary>
		public static List<SpfRegC140> LerTodos(string whereOrder = null)
		{
			List<SpfRegC140> _listSpfRegC140 = new List<SpfRegC140>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC140]";

					// The text is appended after a single space, so the caller must include the
					// keywords itself, e.g. "WHERE ID_PAI = 5 ORDER BY LINHA".
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (System.Data.DataRow row in ds.Tables[0].Rows)
					{
						_listSpfRegC140.Add(ParseSpfRegC140(row));
					}
					return _listSpfRegC140;
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows in the table. COUNT(*) comes back as int, which matches
		/// the cast.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC140]";
					int result = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return result;
				}
			}
		}
	}
}
