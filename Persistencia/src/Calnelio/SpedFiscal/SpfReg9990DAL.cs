/*
 * Provides insert, read, update, delete, list and count operations on the SpfReg9990 table, one
 * short-lived SQL Server connection per call, taken from RegraNegocio.Conexao. ParseSpfReg9990 is
 * the one mapping from DataRow to object, used by both Ler and LerTodos. Alterar and Excluir look
 * the row up with Ler first and return false when it is absent. Failures inside the insert, update
 * and delete blocks surface as a plain Exception prefixed with the table name.
 */
using FiscalBr.EFDFiscal.Bloco9;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg9990DAL
	{
		/// <summary>
		/// long.Parse runs on the ToString of ID, ID_PAI, LINHA and HASH, so any DBNull there
		/// becomes an empty string and throws. DBNull in REG or QTD_LIN_9 is stored as an empty
		/// string.
		/// </summary>
		public static SpfReg9990? ParseSpfReg9990(DataRow row)
		{
			SpfReg9990? _SpfReg9990 = new SpfReg9990()
			{
				ID = long.Parse(row["ID"].ToString()!),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()!),
				LINHA = long.Parse(row["LINHA"].ToString()!),
				HASH = long.Parse(row["HASH"].ToString()!),
				REG = row["REG"].ToString(),
				QTD_LIN_9 = row["QTD_LIN_9"].ToString(),
			};
			return _SpfReg9990;
		}

		public static long Incluir(SpfReg9990 _SpfReg9990)
		{
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand sqlCommand = new()
			{
				Connection = sqlConnection
			};
			sqlCommand.Connection.Open();
			try
			{
				// The trailing SELECT returns the generated identity converted to bigint. Without
				// the CONVERT, scope_identity() would come back as a decimal and the (long)
				// unboxing would throw InvalidCastException.
				sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfReg9990]
					(
						[dbo].[SpfReg9990].[ID_PAI],
						[dbo].[SpfReg9990].[LINHA],
						[dbo].[SpfReg9990].[HASH],
						[dbo].[SpfReg9990].[REG],
						[dbo].[SpfReg9990].[QTD_LIN_9]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_9
					);
					SELECT CONVERT(bigint, scope_identity())";

				sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9990.ID_PAI;
				sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9990.LINHA;
				sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9990.HASH;
				// Null text is sent as DBNull.Value because SqlClient treats a null Value as a
				// missing parameter. REG is capped at 4 characters and QTD_LIN_9 at 255.
				sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9990.REG != null ? _SpfReg9990.REG : DBNull.Value;
				sqlCommand.Parameters.Add("@p_QTD_LIN_9", SqlDbType.VarChar, 255).Value = _SpfReg9990.QTD_LIN_9 != null ? _SpfReg9990.QTD_LIN_9 : DBNull.Value;
				object retIncluir = sqlCommand.ExecuteScalar();

				return (long)retIncluir;
			}
			catch (Exception e)
			{
				// The wrapper keeps only the inner message text, so the original exception object
				// is not attached.
				throw new Exception("[dbo].[SpfReg9990]DAL - Falha na inclusão no banco. \n" + e.Message);
			}
		}

		/// <summary>
		/// TOP 1 by ID. An ID with no row yields null rather than an empty object. Close is called
		/// because Fill does not close a connection that was already open.
		/// </summary>
		public static SpfReg9990? Ler(long SpfReg9990ID)
		{
			SpfReg9990? SpfReg9990 = new();
			DataSet dsConsultar = new();
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand cmd = new()
			{
				Connection = sqlConnection
			};
			cmd.Connection.Open();
			cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg9990] WHERE [dbo].[SpfReg9990].[ID] = @p_ID";

			cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9990ID;

			SqlDataAdapter da = new(cmd);
			da.Fill(dsConsultar);
			cmd.Connection.Close();

			if (dsConsultar.Tables[0].Rows.Count == 0)
				return null;
			SpfReg9990 = ParseSpfReg9990(dsConsultar.Tables[0].Rows[0]);

			return SpfReg9990;
		}

		/// <summary>
		/// Each branch gives a plain result. A missing ID returns false with no UPDATE sent, and
		/// otherwise the method returns true only when one row was affected. A row deleted after
		/// the Ler check yields 0 rows and false.
		/// </summary>
		public static bool Alterar(SpfReg9990 _SpfReg9990)
		{
			SpfReg9990? _SpfReg9990_Antigo = Ler(_SpfReg9990.ID);
			if (_SpfReg9990_Antigo != null)
			{
				using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
				using SqlCommand cmd = new()
				{
					Connection = sqlConnection
				};
				cmd.Connection.Open();

				try
				{
					cmd.CommandText = @"UPDATE [dbo].[SpfReg9990]
					SET
						[dbo].[SpfReg9990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg9990].[LINHA] = @p_LINHA,
						[dbo].[SpfReg9990].[HASH] = @p_HASH,
						[dbo].[SpfReg9990].[REG] = @p_REG,
						[dbo].[SpfReg9990].[QTD_LIN_9] = @p_QTD_LIN_9
					WHERE [dbo].[SpfReg9990].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg9990.ID;
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9990.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9990.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9990.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9990.REG != null ? _SpfReg9990.REG : DBNull.Value;
					cmd.Parameters.Add("@p_QTD_LIN_9", SqlDbType.VarChar, 255).Value = _SpfReg9990.QTD_LIN_9 != null ? _SpfReg9990.QTD_LIN_9 : DBNull.Value;
					int retAlterar = cmd.ExecuteNonQuery();

					return retAlterar == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg9990]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}

			return false;
		}

		/// <summary>
		/// A missing ID returns false before the DELETE. Otherwise the result is true only when
		/// exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfReg9990ID)
		{
			SpfReg9990? _SpfReg9990_Antigo = Ler(SpfReg9990ID);
			if (_SpfReg9990_Antigo != null)
			{
				using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
				using SqlCommand cmd = new()
				{
					Connection = sqlConnection,
				};
				cmd.Connection.Open();

				try
				{
					cmd.CommandText = @"DELETE FROM [dbo].[SpfReg9990] WHERE [dbo].[SpfReg9990].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9990ID;

					int ret = cmd.ExecuteNonQuery();
					cmd!.Connection!.Close();

					return ret == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg9990]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}

			return false;
		}

		/// <summary>
		/// Any whereOrder text is added verbatim after a space. For example, "ORDER BY LINHA" gives
		/// "SELECT * FROM [dbo].[SpfReg9990] ORDER BY LINHA". Rows keep the order the query returns
		/// them in, and no rows yields an empty list.
		/// </summary>
		public static List<SpfReg9990> LerTodos(string? whereOrder = null)
		{
			List<SpfReg9990> lista = new();
			DataSet dsConsultar = new();
			using SqlConnection sqlConnection = new(RegraNegocio.Conexao);
			using SqlCommand cmd = new()
			{
				Connection = sqlConnection
			};
			cmd.Connection.Open();
			cmd.CommandText = @$"SELECT * FROM [dbo].[SpfReg9990]";
			if (whereOrder != null)
				cmd.CommandText += " " + whereOrder;

			SqlDataAdapter da = new(cmd);
			da.Fill(dsConsultar);
			cmd.Connection.Close();

			foreach (DataRow row in dsConsultar.Tables[0].Rows)
			{
				lista.Add(ParseSpfReg9990(row)!);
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
			cmd.CommandText = @$"SELECT COUNT(*) FROM [dbo].[SpfReg9990]";
			// SQL Server returns COUNT(*) as int, matching the cast. Every row in the table is
			// counted.
			int ret = (int)cmd.ExecuteScalar()!;
			cmd.Connection.Close();

			return ret;
		}
	}
}
