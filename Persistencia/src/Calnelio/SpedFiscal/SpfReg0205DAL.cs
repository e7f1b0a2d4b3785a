/*
 * Moves SpfReg0205 rows between SQL Server and objects. Each public method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao, runs one parameterized statement and
 * lets the using blocks dispose it. ParseSpfReg0205 is the one row-to-object mapping, and both Ler
 * and LerTodos use it. Alterar and Excluir first call Ler to confirm the ID exists, so each costs
 * two round trips and returns false without touching the table when the row is missing. Incluir
 * lets the database assign ID and returns it.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0205DAL
	{
		#region Parse

		/// <summary>
		/// Every column is converted through its text form. ID, ID_PAI, LINHA and HASH must be
		/// present and parse as long, or long.Parse throws. A NULL string column becomes an empty
		/// string, because DBNull.ToString() returns empty, so REG, DESCR_ANT_ITEM and COD_ANT_ITEM
		/// are never null here.
		/// </summary>
		public static SpfReg0205 ParseSpfReg0205(DataRow row)
		{
			// The dates also go to text and back with DateTime.Parse under the current culture.
			// Only a NULL column leaves the value null.
			var DT_INI = (DateTime?)null;
			if (!row.IsNull("DT_INI"))
				DT_INI = DateTime.Parse(row["DT_INI"].ToString());

			var DT_FIM = (DateTime?)null;
			if (!row.IsNull("DT_FIM"))
				DT_FIM = DateTime.Parse(row["DT_FIM"].ToString());


			SpfReg0205 _SpfReg0205 = new SpfReg0205
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DESCR_ANT_ITEM = row["DESCR_ANT_ITEM"].ToString(),
				DT_INI = DT_INI,
				DT_FIM = DT_FIM,
				COD_ANT_ITEM = row["COD_ANT_ITEM"].ToString()
			};

			return _SpfReg0205;
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Inserts every column except ID and returns the identity the database generated for the
		/// new row. The object's own ID is neither read nor updated.
		/// </summary>
		public static long Incluir(SpfReg0205 _SpfReg0205)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					// Open sits before the try, so a connection failure reaches the caller as the
					// raw SqlException and not as the wrapped message below.
					cmm.Connection.Open();

					try
					{
						// scope_identity returns numeric, so it is converted to bigint in SQL.
						// Without the CONVERT the boxed result would be a decimal, and the (long)
						// unboxing below would throw.
						cmm.CommandText = @"INSERT INTO [dbo].[SpfReg0205]
					(
						[dbo].[SpfReg0205].[ID_PAI],
						[dbo].[SpfReg0205].[LINHA],
						[dbo].[SpfReg0205].[HASH],
						[dbo].[SpfReg0205].[REG],
						[dbo].[SpfReg0205].[DESCR_ANT_ITEM],
						[dbo].[SpfReg0205].[DT_INI],
						[dbo].[SpfReg0205].[DT_FIM],
						[dbo].[SpfReg0205].[COD_ANT_ITEM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DESCR_ANT_ITEM,
						@p_DT_INI,
						@p_DT_FIM,
						@p_COD_ANT_ITEM
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0205.ID_PAI;
						cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0205.LINHA;
						cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0205.HASH;
						// Null strings are sent as DBNull so the column stores NULL. A string
						// longer than the declared size (4, 255, 60) is cut to that size by
						// SqlParameter.
						cmm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0205.REG ?? (object)DBNull.Value;
						cmm.Parameters.Add("@p_DESCR_ANT_ITEM", SqlDbType.VarChar, 255).Value = _SpfReg0205.DESCR_ANT_ITEM ?? (object)DBNull.Value;
						// The ternary is needed because a null DateTime? boxes to a plain null
						// reference, and SqlClient does not send that as DBNull.
						cmm.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (_SpfReg0205.DT_INI == null) ? DBNull.Value : (object)_SpfReg0205.DT_INI;
						cmm.Parameters.Add("@p_DT_FIM", SqlDbType.Date).Value = (_SpfReg0205.DT_FIM == null) ? DBNull.Value : (object)_SpfReg0205.DT_FIM;
						cmm.Parameters.Add("@p_COD_ANT_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg0205.COD_ANT_ITEM ?? (object)DBNull.Value;
						object obj = cmm.ExecuteScalar();

						return (long)obj;
					}
					catch (Exception ex)
					{
						// Any failure inside the try is rethrown as a plain Exception whose text
						// is this prefix plus the original message. The original exception object
						// is not attached.
						throw new Exception("[dbo].[SpfReg0205]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none exists. The instance created first
		/// is either replaced by the parsed one or discarded.
		/// </summary>
		public static SpfReg0205 Ler(long SpfReg0205ID)
		{
			SpfReg0205 _SPF_REG_0205 = new SpfReg0205();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{

					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0205] WHERE [dbo].[SpfReg0205].[ID] = @p_ID";
					cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0205ID;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					// Fill leaves an already open connection open, so it is closed here. The using
					// blocks would dispose it anyway.
					cmm.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					_SPF_REG_0205 = ParseSpfReg0205(ds.Tables[0].Rows[0]);
					return _SPF_REG_0205;
				}
			}
		}

		/// <summary>
		/// Overwrites every column of the row whose ID matches the object's ID. Returns false when
		/// Ler finds no such row, and true only if the UPDATE touched exactly one row.
		/// </summary>
		public static bool Alterar(SpfReg0205 _SpfReg0205)
		{
			if (SpfReg0205DAL.Ler(_SpfReg0205.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = @"UPDATE [dbo].[SpfReg0205]
					SET
						[dbo].[SpfReg0205].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0205].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0205].[HASH] = @p_HASH,
						[dbo].[SpfReg0205].[REG] = @p_REG,
						[dbo].[SpfReg0205].[DESCR_ANT_ITEM] = @p_DESCR_ANT_ITEM,
						[dbo].[SpfReg0205].[DT_INI] = @p_DT_INI,
						[dbo].[SpfReg0205].[DT_FIM] = @p_DT_FIM,
						[dbo].[SpfReg0205].[COD_ANT_ITEM] = @p_COD_ANT_ITEM
					WHERE [dbo].[SpfReg0205].[ID] = @p_ID";

							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0205.ID;
							cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0205.ID_PAI;
							cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0205.LINHA;
							cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0205.HASH;
							cmm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0205.REG ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_DESCR_ANT_ITEM", SqlDbType.VarChar, 255).Value = _SpfReg0205.DESCR_ANT_ITEM ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (_SpfReg0205.DT_INI == null) ? DBNull.Value : (object)_SpfReg0205.DT_INI;
							cmm.Parameters.Add("@p_DT_FIM", SqlDbType.Date).Value = (_SpfReg0205.DT_FIM == null) ? DBNull.Value : (object)_SpfReg0205.DT_FIM;
							cmm.Parameters.Add("@p_COD_ANT_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg0205.COD_ANT_ITEM ?? (object)DBNull.Value;

							int RESULT = cmm.ExecuteNonQuery();

							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0205]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID after the same existence check. Returns false for an unknown ID, and true
		/// only when exactly one row is removed.
		/// </summary>
		public static bool Excluir(long SpfReg0205ID)
		{
			if (SpfReg0205DAL.Ler(SpfReg0205ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = "DELETE FROM [dbo].[SpfReg0205] WHERE [dbo].[SpfReg0205].[ID] = @p_ID";
							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0205ID;

							int RESULT = cmm.ExecuteNonQuery();
							cmm.Connection.Close();
							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0205]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Loads rows, optionally filtered or sorted by whereOrder, which is appended verbatim
		/// after one space. For example, 'WHERE ID_PAI = 7 ORDER BY LINHA' yields SELECT * FROM
		/// [dbo].[SpfReg0205] WHERE ID_PAI = 7 ORDER BY LINHA. Null reads the whole table, and no
		/// match gives an empty list.
		/// </summary>
		public static List<SpfReg0205> LerTodos(string whereOrder = null)
		{
			List<SpfReg0205> _SPF_REG_0205 = new List<SpfReg0205>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT * FROM [dbo].[SpfReg0205]";

					if (whereOrder != null)
						cmm.CommandText += " " + whereOrder;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					cmm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						SpfReg0205 x = ParseSpfReg0205(row);
						_SPF_REG_0205.Add(x);
					}
					return _SPF_REG_0205;
				}
			}
		}


		/// <summary>
		/// COUNT(*) returns int in SQL Server, which is why the scalar can be unboxed straight to
		/// int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0205]";
					var obj = (int)cmm.ExecuteScalar();
					cmm.Connection.Close();
					return obj;
				}
			}
		}
		#endregion
	}
}
