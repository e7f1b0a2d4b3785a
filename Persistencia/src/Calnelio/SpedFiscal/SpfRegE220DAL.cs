/*
 * Converts between rows of the SpfRegE220 table and SpfRegE220 objects and runs the usual insert,
 * read-by-ID, update, delete, read-all and count statements against it. Each database method opens
 * its own connection from RegraNegocio.Conexao inside a using block, so no connection or command
 * is shared between calls. ParseSpfRegE220 is the one row-to-object mapper, used by both Ler and
 * LerTodos. Alterar and Excluir call Ler on a separate connection first and write only when that
 * lookup finds the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE220DAL
	{
		/// <summary>
		/// Expects a row from SELECT * on this table, with these exact column names. Each value is
		/// turned into a string and parsed back. A NULL in ID, ID_PAI, LINHA or HASH therefore
		/// makes long.Parse throw. A NULL text column comes back as an empty string rather than
		/// null, so saving the object again through Alterar stores an empty string, not NULL.
		/// </summary>
		public static SpfRegE220 ParseSpfRegE220(DataRow row)
		{
			// VL_AJ_APUR is the only nullable value here. It stays null when the column is NULL.
			// Otherwise the text form of the decimal is parsed back.
			decimal? _VL_AJ_APUR = null;
			if (!row.IsNull("VL_AJ_APUR")) _VL_AJ_APUR = decimal.Parse(row["VL_AJ_APUR"].ToString());

			SpfRegE220 obj = new SpfRegE220
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_AJ_APUR = row["COD_AJ_APUR"].ToString(),
				DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(),
				VL_AJ_APUR = _VL_AJ_APUR,
			};
			return obj;
		}

		/// <summary>
		/// Inserts all fields except ID, which the database assigns, and returns that new ID. The
		/// object's own ID property is not updated, so callers must use the return value.
		/// </summary>
		public static long Incluir(SpfRegE220 _SpfRegE220)
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				// Open is outside the try, so a connection failure surfaces as the original
				// exception. Failures after that are rethrown as a plain Exception whose message
				// starts with the table name followed by the original message.
				try
				{
					// scope_identity() yields a numeric value, and the trailing CONVERT turns it
					// into bigint. That way ExecuteScalar hands back a boxed long and the (long)
					// cast below succeeds. Without the CONVERT the value would arrive as a decimal
					// and the unboxing cast would throw.
					objComando.CommandText = "INSERT INTO [dbo].[SpfRegE220]" + "\r\n"
						+ "	(" + "\r\n"
						+ "		[dbo].[SpfRegE220].[ID_PAI]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[LINHA]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[HASH]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[REG]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[COD_AJ_APUR]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[DESCR_COMPL_AJ]," + "\r\n"
						+ "		[dbo].[SpfRegE220].[VL_AJ_APUR]" + "\r\n"
						+ "	)" + "\r\n"
						+ "	VALUES" + "\r\n"
						+ "	(" + "\r\n"
						+ "		@p_ID_PAI," + "\r\n"
						+ "		@p_LINHA," + "\r\n"
						+ "		@p_HASH," + "\r\n"
						+ "		@p_REG," + "\r\n"
						+ "		@p_COD_AJ_APUR," + "\r\n"
						+ "		@p_DESCR_COMPL_AJ," + "\r\n"
						+ "		@p_VL_AJ_APUR" + "\r\n"
						+ "	);" + "\r\n"
						+ "	SELECT CONVERT(bigint, scope_identity())";

					objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE220.ID_PAI;
					objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE220.LINHA;
					objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE220.HASH;
					// A null string is sent as DBNull so the column gets NULL. The sizes 4, 8 and
					// 255 bound how many characters of each string are sent.
					objComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE220.REG ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = _SpfRegE220.COD_AJ_APUR ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = _SpfRegE220.DESCR_COMPL_AJ ?? System.DBNull.Value as object;
					// An empty VL_AJ_APUR is written as NULL, which ParseSpfRegE220 later reads
					// back as null.
					objComando.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = !_SpfRegE220.VL_AJ_APUR.HasValue ? System.DBNull.Value as object : _SpfRegE220.VL_AJ_APUR;

					object identity = objComando.ExecuteScalar();
					return (long)identity;

				}
				catch (Exception ex)
				{
					throw new Exception($"[dbo].[SpfRegE220]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Fills a DataSet with at most one row matching the ID and maps it through
		/// ParseSpfRegE220.
		/// </summary>
		public static SpfRegE220 Ler(long SpfRegE220ID)
		{
			SpfRegE220 localSpfRegE220 = new SpfRegE220();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE220] WHERE [dbo].[SpfRegE220].[ID] = @p_ID";

				objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE220ID;

				SqlDataAdapter objAdapter = new SqlDataAdapter(objComando);
				objAdapter.Fill(objDataSet);
				objComando.Connection.Close();

				// An unknown ID gives an empty table and a null result, which is the value Alterar
				// and Excluir test for.
				if (objDataSet.Tables[0].Rows.Count == 0) return null;

				localSpfRegE220 = ParseSpfRegE220(objDataSet.Tables[0].Rows[0]);
				return localSpfRegE220;
			}
		}

		/// <summary>
		/// Overwrites every non-key column of the row with the given ID. The object must therefore
		/// carry complete values, for example one first obtained from Ler. Returns false without
		/// writing when Ler finds no such row.
		/// </summary>
		public static bool Alterar(SpfRegE220 _SpfRegE220)
		{
			if (Ler(_SpfRegE220.ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand objComando = new SqlCommand())
				{
					objComando.Connection = objConexao;
					objComando.Connection.Open();
					try
					{
						objComando.CommandText = "UPDATE [dbo].[SpfRegE220]" + "\r\n"
							+ "	SET" + "\r\n"
							+ "		[dbo].[SpfRegE220].[ID_PAI] = @p_ID_PAI," + "\r\n"
							+ "		[dbo].[SpfRegE220].[LINHA] = @p_LINHA," + "\r\n"
							+ "		[dbo].[SpfRegE220].[HASH] = @p_HASH," + "\r\n"
							+ "		[dbo].[SpfRegE220].[REG] = @p_REG," + "\r\n"
							+ "		[dbo].[SpfRegE220].[COD_AJ_APUR] = @p_COD_AJ_APUR," + "\r\n"
							+ "		[dbo].[SpfRegE220].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ," + "\r\n"
							+ "		[dbo].[SpfRegE220].[VL_AJ_APUR] = @p_VL_AJ_APUR" + "\r\n"
							+ "	WHERE [dbo].[SpfRegE220].[ID] = @p_ID";

						objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE220.ID;
						objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE220.ID_PAI;
						objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE220.LINHA;
						objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE220.HASH;
						objComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE220.REG ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = _SpfRegE220.COD_AJ_APUR ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = _SpfRegE220.DESCR_COMPL_AJ ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = !_SpfRegE220.VL_AJ_APUR.HasValue ? System.DBNull.Value as object : _SpfRegE220.VL_AJ_APUR;

						// ExecuteNonQuery gives the number of affected rows. A row removed between
						// the Ler check and this UPDATE yields 0 and so false.
						int result = objComando.ExecuteNonQuery();
						return result == 1;

					}
					catch (Exception ex)
					{
						throw new Exception($"[dbo].[SpfRegE220]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID only after Ler confirms the row exists. Returns false when it does not,
		/// and true when the DELETE removed exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegE220ID)
		{
			if (Ler(SpfRegE220ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand objComando = new SqlCommand())
				{
					objComando.Connection = objConexao;
					objComando.Connection.Open();
					try
					{
						objComando.CommandText = "DELETE FROM [dbo].[SpfRegE220] WHERE [dbo].[SpfRegE220].[ID] = @p_ID";

						objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE220ID;

						int result = objComando.ExecuteNonQuery();
						objComando.Connection.Close();

						return result == 1;
					}
					catch (Exception ex)
					{
						throw new Exception($"[dbo].[SpfRegE220]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Reads every row, or the subset chosen by whereOrder, which is appended verbatim after a
		/// space. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" yields SELECT * FROM
		/// [dbo].[SpfRegE220] WHERE ID_PAI = 7 ORDER BY LINHA. The text must be valid SQL for that
		/// position and cannot use parameters. No matching rows gives an empty list, not null.
		/// </summary>
		public static List<SpfRegE220> LerTodos(string whereOrder = null)
		{
			List<SpfRegE220> localListSpfRegE220 = new List<SpfRegE220>();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT * FROM [dbo].[SpfRegE220]";

				if (whereOrder != null) objComando.CommandText += " " + whereOrder;

				SqlDataAdapter objAdapter = new SqlDataAdapter(objComando);
				objAdapter.Fill(objDataSet);
				objComando.Connection.Close();

				foreach (DataRow row in objDataSet.Tables[0].Rows)
				{
					localListSpfRegE220.Add(ParseSpfRegE220(row));
				}

				return localListSpfRegE220;
			}
		}

		/// <summary>
		/// In SQL Server, COUNT(*) returns int, which is why the unboxing cast to int succeeds.
		/// COUNT_BIG would return bigint and the cast would throw.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE220]";

				int count = (int)objComando.ExecuteScalar();
				objComando.Connection.Close();

				return count;
			}
		}
	}
}
