/*
 * Reads and writes rows of the SpfReg9900 table in SQL Server. Each call opens and disposes its
 * own connection, built from the connection string in RegraNegocio.Conexao. Ler and LerTodos share
 * ParseSpfReg9900 to turn a DataRow into an object. Alterar and Excluir first call Ler on a
 * separate connection and only touch the table when that row exists, so changing an existing row
 * costs two connections in turn. Insert, update and delete failures are rethrown as a plain
 * Exception that names the table and carries the original message.
 */
using FiscalBr.EFDFiscal.Bloco9;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg9900DAL
	{
		/// <summary>
		/// Columns are read by name. The four numeric ones go through ToString and long.Parse, so a
		/// DBNull there prints as an empty string and throws FormatException. A DBNull in a text
		/// column becomes an empty string, not null.
		/// </summary>
		public static SpfReg9900? ParseSpfReg9900(DataRow row)
		{
			SpfReg9900? _SpfReg9900 = new SpfReg9900()
			{
				ID = long.Parse(row["ID"].ToString()!),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()!),
				LINHA = long.Parse(row["LINHA"].ToString()!),
				HASH = long.Parse(row["HASH"].ToString()!),
				REG = row["REG"].ToString(),
				SpfRegBLC = row["SpfRegBLC"].ToString(),
				QTD_SpfRegBLC = row["QTD_SpfRegBLC"].ToString(),
			};
			return _SpfReg9900;
		}

		public static long Incluir(SpfReg9900 _SpfReg9900)
		{
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand sqlCommand = new()
			{
				Connection = sqlConnection
			};
			sqlCommand.Connection.Open();
			try
			{
				// ID is not inserted because scope_identity() supplies it after the insert.
				// scope_identity() returns numeric, so CONVERT to bigint makes ExecuteScalar box a
				// long, which lets the (long) cast below succeed.
				sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfReg9900]
					(
						[dbo].[SpfReg9900].[ID_PAI],
						[dbo].[SpfReg9900].[LINHA],
						[dbo].[SpfReg9900].[HASH],
						[dbo].[SpfReg9900].[REG],
						[dbo].[SpfReg9900].[SpfRegBLC],
						[dbo].[SpfReg9900].[QTD_SpfRegBLC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_SpfRegBLC,
						@p_QTD_SpfRegBLC
					);
					SELECT CONVERT(bigint, scope_identity())";

				sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9900.ID_PAI;
				sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9900.LINHA;
				sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9900.HASH;
				// A null string is swapped for DBNull.Value because a parameter whose Value is
				// null is reported as not supplied rather than sent as SQL NULL. With a size of 4,
				// longer text is cut to 4 characters when sent.
				sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9900.REG != null ? _SpfReg9900.REG : DBNull.Value;
				sqlCommand.Parameters.Add("@p_SpfRegBLC", SqlDbType.VarChar, 4).Value = _SpfReg9900.SpfRegBLC != null ? _SpfReg9900.SpfRegBLC : DBNull.Value;
				sqlCommand.Parameters.Add("@p_QTD_SpfRegBLC", SqlDbType.VarChar, 255).Value = _SpfReg9900.QTD_SpfRegBLC != null ? _SpfReg9900.QTD_SpfRegBLC : DBNull.Value;
				object retIncluir = sqlCommand.ExecuteScalar();

				return (long)retIncluir;
			}
			catch (Exception e)
			{
				// Only e.Message is copied into the new exception, so callers lose the original
				// exception type and stack trace.
				throw new Exception("[dbo].[SpfReg9900]DAL - Falha na inclusão no banco. \n" + e.Message);
			}
		}

		/// <summary>
		/// Returns null when no row has this ID, otherwise the parsed first row. Fill leaves an
		/// already open connection open, hence the explicit Close after it.
		/// </summary>
		public static SpfReg9900? Ler(long SpfReg9900ID)
		{
			SpfReg9900? SpfReg9900 = new();
			DataSet dsConsultar = new();
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand cmd = new()
			{
				Connection = sqlConnection
			};
			cmd.Connection.Open();
			cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg9900] WHERE [dbo].[SpfReg9900].[ID] = @p_ID";

			cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9900ID;

			SqlDataAdapter da = new(cmd);
			da.Fill(dsConsultar);
			cmd.Connection.Close();

			if (dsConsultar.Tables[0].Rows.Count == 0)
				return null;
			SpfReg9900 = ParseSpfReg9900(dsConsultar.Tables[0].Rows[0]);

			return SpfReg9900;
		}

		/// <summary>
		/// Returns false without running the UPDATE when Ler finds no row with this ID. Otherwise
		/// it returns true only if exactly one row was affected. If the row disappears between the
		/// read and the update, the count is 0 and the result is false.
		/// </summary>
		public static bool Alterar(SpfReg9900 _SpfReg9900)
		{
			SpfReg9900? _SpfReg9900_Antigo = Ler(_SpfReg9900.ID);
			if (_SpfReg9900_Antigo != null)
			{
				using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
				using SqlCommand cmd = new()
				{
					Connection = sqlConnection
				};
				cmd.Connection.Open();

				try
				{
					cmd.CommandText = @"UPDATE [dbo].[SpfReg9900]
					SET
						[dbo].[SpfReg9900].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg9900].[LINHA] = @p_LINHA,
						[dbo].[SpfReg9900].[HASH] = @p_HASH,
						[dbo].[SpfReg9900].[REG] = @p_REG,
						[dbo].[SpfReg9900].[SpfRegBLC] = @p_SpfRegBLC,
						[dbo].[SpfReg9900].[QTD_SpfRegBLC] = @p_QTD_SpfRegBLC
					WHERE [dbo].[SpfReg9900].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg9900.ID;
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9900.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9900.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9900.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9900.REG != null ? _SpfReg9900.REG : DBNull.Value;
					cmd.Parameters.Add("@p_SpfRegBLC", SqlDbType.VarChar, 4).Value = _SpfReg9900.SpfRegBLC != null ? _SpfReg9900.SpfRegBLC : DBNull.Value;
					cmd.Parameters.Add("@p_QTD_SpfRegBLC", SqlDbType.VarChar, 255).Value = _SpfReg9900.QTD_SpfRegBLC != null ? _SpfReg9900.QTD_SpfRegBLC : DBNull.Value;
					int retAlterar = cmd.ExecuteNonQuery();

					return retAlterar == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg9900]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}

			return false;
		}

		/// <summary>
		/// Same pattern as Alterar: a missing ID returns false before any DELETE runs, and success
		/// means exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg9900ID)
		{
			SpfReg9900? _SpfReg9900_Antigo = Ler(SpfReg9900ID);
			if (_SpfReg9900_Antigo != null)
			{
				using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
				using SqlCommand cmd = new()
				{
					Connection = sqlConnection,
				};
				cmd.Connection.Open();

				try
				{
					cmd.CommandText = @"DELETE FROM [dbo].[SpfReg9900] WHERE [dbo].[SpfReg9900].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9900ID;

					int ret = cmd.ExecuteNonQuery();
					cmd!.Connection!.Close();

					return ret == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg9900]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}

			return false;
		}

		/// <summary>
		/// whereOrder is appended after a single space as raw SQL, so it must be a complete clause.
		/// For example, "WHERE ID_PAI = 7 ORDER BY LINHA" produces "SELECT * FROM
		/// [dbo].[SpfReg9900] WHERE ID_PAI = 7 ORDER BY LINHA". When no rows match, the result is
		/// an empty list.
		/// </summary>
		public static List<SpfReg9900> LerTodos(string? whereOrder = null)
		{
			List<SpfReg9900> lista = new();
			DataSet dsConsultar = new();
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand cmd = new()
			{
				Connection = sqlConnection
			};
			cmd.Connection.Open();
			cmd.CommandText = @$"SELECT * FROM [dbo].[SpfReg9900]";
			if (whereOrder != null)
				cmd.CommandText += " " + whereOrder;

			SqlDataAdapter da = new(cmd);
			da.Fill(dsConsultar);
			cmd.Connection.Close();

			foreach (DataRow row in dsConsultar.Tables[0].Rows)
			{
				lista.Add(ParseSpfReg9900(row)!);
			}

			return lista;
		}

		public static int LerCount()
		{
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand cmd = new()
			{
				Connection = sqlConnection
			};
			cmd.Connection.Open();
			cmd.CommandText = @$"SELECT COUNT(*) FROM [dbo].[SpfReg9900]";
			// COUNT(*) yields an int, so the unboxing cast matches. The count covers the whole
			// table, with no filter.
			int ret = (int)cmd.ExecuteScalar()!;
			cmd.Connection.Close();

			return ret;
		}
	}
}
