/*
 * Reads and writes rows of the [dbo].[SpfReg1970] SQL Server table as SpfReg1970 objects, through
 * static methods that share no state. Every database call opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks. ParseSpfReg1970
 * turns one DataRow into an object, and Ler and LerTodos build their results through it. Alterar
 * and Excluir first call Ler to confirm the ID exists, so each makes two round trips on two
 * separate connections. They return false without touching the table when the row is absent.
 * Incluir hands back the new identity value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1970DAL
	{
		#region ParseSpfReg1970

		/// <summary>
		/// Builds an object from a row that must contain every column named below, or the lookup
		/// throws. ID, ID_PAI, LINHA and HASH are parsed without a null check, so a NULL in any of
		/// them makes the parse throw. REG and IND_AP are read with ToString as they come.
		/// </summary>
		public static SpfReg1970 ParseSpfReg1970(DataRow row)
		{
			// Each decimal column keeps SQL NULL as a null property instead of zero. A value is
			// turned to text and parsed back under the same current culture, so 12.50 returns as
			// 12.50.
			decimal? _G3_01 = null;
			if (!row.IsNull("G3_01"))
				_G3_01 = decimal.Parse(row["G3_01"].ToString());

			decimal? _G3_02 = null;
			if (!row.IsNull("G3_02"))
				_G3_02 = decimal.Parse(row["G3_02"].ToString());

			decimal? _G3_03 = null;
			if (!row.IsNull("G3_03"))
				_G3_03 = decimal.Parse(row["G3_03"].ToString());

			decimal? _G3_04 = null;
			if (!row.IsNull("G3_04"))
				_G3_04 = decimal.Parse(row["G3_04"].ToString());

			decimal? _G3_05 = null;
			if (!row.IsNull("G3_05"))
				_G3_05 = decimal.Parse(row["G3_05"].ToString());

			decimal? _G3_06 = null;
			if (!row.IsNull("G3_06"))
				_G3_06 = decimal.Parse(row["G3_06"].ToString());

			decimal? _G3_07 = null;
			if (!row.IsNull("G3_07"))
				_G3_07 = decimal.Parse(row["G3_07"].ToString());

			decimal? _G3_T = null;
			if (!row.IsNull("G3_T"))
				_G3_T = decimal.Parse(row["G3_T"].ToString());

			decimal? _G3_08 = null;
			if (!row.IsNull("G3_08"))
				_G3_08 = decimal.Parse(row["G3_08"].ToString());

			decimal? _G3_09 = null;
			if (!row.IsNull("G3_09"))
				_G3_09 = decimal.Parse(row["G3_09"].ToString());

			SpfReg1970 oSpfReg1970 = new SpfReg1970()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_AP = row["IND_AP"].ToString(),
				G3_01 = _G3_01,
				G3_02 = _G3_02,
				G3_03 = _G3_03,
				G3_04 = _G3_04,
				G3_05 = _G3_05,
				G3_06 = _G3_06,
				G3_07 = _G3_07,
				G3_T = _G3_T,
				G3_08 = _G3_08,
				G3_09 = _G3_09

			};

			return oSpfReg1970;
		}

		#endregion

		#region Incluir

		/// <summary>
		/// Inserts every column except ID and returns the identity the database gave the new row.
		/// The ID on the passed object is neither sent nor updated.
		/// </summary>
		public static long Incluir(SpfReg1970 _SpfReg1970)
		{
			using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = oConnection;
					// The connection opens before the try, so a failure to connect surfaces as the
					// original exception rather than the wrapped one.
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT makes ExecuteScalar return the new identity. The
						// CONVERT to bigint lets the result be unboxed to long; scope_identity
						// alone yields a numeric value that would come back as a decimal.
						cmd.CommandText =
							@"INSERT INTO [dbo].[SpfReg1970]
					(
						[dbo].[SpfReg1970].[ID_PAI],
						[dbo].[SpfReg1970].[LINHA],
						[dbo].[SpfReg1970].[HASH],
						[dbo].[SpfReg1970].[REG],
						[dbo].[SpfReg1970].[IND_AP],
						[dbo].[SpfReg1970].[G3_01],
						[dbo].[SpfReg1970].[G3_02],
						[dbo].[SpfReg1970].[G3_03],
						[dbo].[SpfReg1970].[G3_04],
						[dbo].[SpfReg1970].[G3_05],
						[dbo].[SpfReg1970].[G3_06],
						[dbo].[SpfReg1970].[G3_07],
						[dbo].[SpfReg1970].[G3_T],
						[dbo].[SpfReg1970].[G3_08],
						[dbo].[SpfReg1970].[G3_09]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_AP,
						@p_G3_01,
						@p_G3_02,
						@p_G3_03,
						@p_G3_04,
						@p_G3_05,
						@p_G3_06,
						@p_G3_07,
						@p_G3_T,
						@p_G3_08,
						@p_G3_09
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1970.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1970.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1970.HASH;
						// A null string is sent as DBNull.Value, so the column receives SQL NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = ((object)_SpfReg1970.REG) ?? DBNull.Value;
						cmd.Parameters.Add("@p_IND_AP", SqlDbType.NVarChar, 2).Value = ((object)_SpfReg1970.IND_AP) ?? DBNull.Value;
						// Nullable decimals follow the same rule: no value maps to DBNull.Value,
						// otherwise the boxed decimal is sent.
						cmd.Parameters.Add("@p_G3_01", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_01.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_01);
						cmd.Parameters.Add("@p_G3_02", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_02.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_02);
						cmd.Parameters.Add("@p_G3_03", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_03.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_03);
						cmd.Parameters.Add("@p_G3_04", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_04.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_04);
						cmd.Parameters.Add("@p_G3_05", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_05.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_05);
						cmd.Parameters.Add("@p_G3_06", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_06.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_06);
						cmd.Parameters.Add("@p_G3_07", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_07.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_07);
						cmd.Parameters.Add("@p_G3_T", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_T.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_T);
						cmd.Parameters.Add("@p_G3_08", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_08.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_08);
						cmd.Parameters.Add("@p_G3_09", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_09.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_09);
						object o = cmd.ExecuteScalar();
						return (long)(o);
					}
					catch (Exception e)
					{
						// Any failure inside the try, including the unboxing, is rethrown as a
						// plain Exception whose message names the table and appends the original
						// message.
						throw new Exception("[dbo].[SpfReg1970]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}

		#endregion

		#region Ler

		/// <summary>
		/// Returns the row with the given ID, or null when none exists. Alterar and Excluir depend
		/// on that null to decide whether to act.
		/// </summary>
		public static SpfReg1970 Ler(long SpfReg1970ID)
		{
			SpfReg1970 _SpfReg1970 = new SpfReg1970();
			DataSet ds = new DataSet();
			using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = oConnection;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1970] WHERE [dbo].[SpfReg1970].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1970ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					// Fill runs the query on the already open connection and puts the result into
					// the first table of the DataSet, which is why Tables[0] is read below.
					da.Fill(ds);
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;
					_SpfReg1970 = ParseSpfReg1970(ds.Tables[0].Rows[0]);
					return _SpfReg1970;
				}
			}

		}

		#endregion

		#region Alterar

		/// <summary>
		/// Overwrites every column of the row matching the object's ID and returns true only when
		/// exactly one row changed. The existence check and the update use separate connections
		/// with no transaction between them. A row removed in between therefore leads to zero
		/// affected rows and a false result.
		/// </summary>
		public static bool Alterar(SpfReg1970 _SpfReg1970)
		{
			if (Ler(_SpfReg1970.ID) != null)
			{
				using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = oConnection;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1970]
					SET
						[dbo].[SpfReg1970].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1970].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1970].[HASH] = @p_HASH,
						[dbo].[SpfReg1970].[REG] = @p_REG,
						[dbo].[SpfReg1970].[IND_AP] = @p_IND_AP,
						[dbo].[SpfReg1970].[G3_01] = @p_G3_01,
						[dbo].[SpfReg1970].[G3_02] = @p_G3_02,
						[dbo].[SpfReg1970].[G3_03] = @p_G3_03,
						[dbo].[SpfReg1970].[G3_04] = @p_G3_04,
						[dbo].[SpfReg1970].[G3_05] = @p_G3_05,
						[dbo].[SpfReg1970].[G3_06] = @p_G3_06,
						[dbo].[SpfReg1970].[G3_07] = @p_G3_07,
						[dbo].[SpfReg1970].[G3_T] = @p_G3_T,
						[dbo].[SpfReg1970].[G3_08] = @p_G3_08,
						[dbo].[SpfReg1970].[G3_09] = @p_G3_09
					WHERE [dbo].[SpfReg1970].[ID] = @p_ID";
							// ID is used only in the WHERE clause, so this update never changes
							// the key itself.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1970.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1970.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1970.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1970.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = ((object)_SpfReg1970.REG) ?? DBNull.Value;
							cmd.Parameters.Add("@p_IND_AP", SqlDbType.NVarChar, 2).Value = ((object)_SpfReg1970.IND_AP) ?? DBNull.Value;
							cmd.Parameters.Add("@p_G3_01", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_01.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_01);
							cmd.Parameters.Add("@p_G3_02", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_02.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_02);
							cmd.Parameters.Add("@p_G3_03", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_03.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_03);
							cmd.Parameters.Add("@p_G3_04", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_04.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_04);
							cmd.Parameters.Add("@p_G3_05", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_05.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_05);
							cmd.Parameters.Add("@p_G3_06", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_06.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_06);
							cmd.Parameters.Add("@p_G3_07", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_07.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_07);
							cmd.Parameters.Add("@p_G3_T", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_T.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_T);
							cmd.Parameters.Add("@p_G3_08", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_08.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_08);
							cmd.Parameters.Add("@p_G3_09", SqlDbType.Decimal).Value = (!_SpfReg1970.G3_09.HasValue ? DBNull.Value : (object)_SpfReg1970.G3_09);
							int afetados = cmd.ExecuteNonQuery();
							return (afetados == 1);
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1970]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			// Reached only when Ler found no row for the ID, so no update is attempted.
			return false;
		}

		#endregion

		#region Excluir

		/// <summary>
		/// Deletes the row with the given ID after the same existence check that Alterar uses. True
		/// means exactly one row was removed; false means the row was absent or nothing was
		/// deleted.
		/// </summary>
		public static bool Excluir(long SpfReg1970ID)
		{
			if (Ler(SpfReg1970ID) != null)
			{
				using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = oConnection;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1970] WHERE [dbo].[SpfReg1970].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1970ID;
							int afetados = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (afetados == 1);
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1970]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		#endregion

		#region LerTodos

		/// <summary>
		/// Returns every row as objects, or an empty list when the table is empty. whereOrder is
		/// appended verbatim after one space, so it must be a complete clause. For example, "WHERE
		/// ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfReg1970] WHERE ID_PAI = 5
		/// ORDER BY LINHA.
		/// </summary>
		public static List<SpfReg1970> LerTodos(string whereOrder = null)
		{
			List<SpfReg1970> ListSpfReg1970 = new List<SpfReg1970>();
			DataSet ds = new DataSet();
			using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = oConnection;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1970]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow _row in ds.Tables[0].Rows)
					{
						ListSpfReg1970.Add(ParseSpfReg1970(_row));
					}
					return ListSpfReg1970;
				}
			}

		}

		#endregion

		#region LerCount

		/// <summary>
		/// Counts all rows of the table with no filter. COUNT(*) returns an SQL int, which is why
		/// the scalar can be unboxed straight to int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection oConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = oConnection;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1970]";
					int quantidade = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return quantidade;
				}
			}

		}

		#endregion

	}
}
