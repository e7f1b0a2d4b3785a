/*
 * Converts between rows of the SpfRegE230 table and SpfRegE230 objects, all of whose non-key
 * values are strings. It runs insert, read-by-ID, update, delete, read-all and count statements.
 * Each database method creates and disposes its own connection from RegraNegocio.Conexao, so calls
 * share no state. ParseSpfRegE230 maps rows for Ler and LerTodos. Alterar and Excluir depend on
 * Ler returning null for an absent ID to decide whether to write at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE230DAL
	{
		/// <summary>
		/// Reads columns by name from a SELECT * row. The four numeric columns are parsed with
		/// long.Parse and throw on NULL or non-numeric text. The six text columns go through
		/// ToString, so NULL becomes an empty string and an object read and saved again writes
		/// empty strings where NULLs were.
		/// </summary>
		public static SpfRegE230 ParseSpfRegE230(DataRow row)
		{
			SpfRegE230 obj = new SpfRegE230
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_DA = row["NUM_DA"].ToString(),
				NUM_PROC = row["NUM_PROC"].ToString(),
				IND_PROC = row["IND_PROC"].ToString(),
				PROCESSO = row["PROCESSO"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),
			};
			return obj;
		}

		/// <summary>
		/// Inserts all fields but ID and returns the identity the database generated for the new
		/// row. The passed object's ID keeps whatever value it had, 0 when built by the
		/// RegistroE230 constructor.
		/// </summary>
		public static long Incluir(SpfRegE230 _SpfRegE230)
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				// Only exceptions raised after Open are caught here. They are rethrown as a new
				// Exception whose message joins the table name with the original message.
				try
				{
					// The batch ends with SELECT CONVERT(bigint, scope_identity()).
					// scope_identity() alone returns a numeric that would arrive as a decimal, and
					// unboxing that to long would throw.
					objComando.CommandText = "INSERT INTO [dbo].[SpfRegE230]" + "\r\n"
						+ "	(" + "\r\n"
						+ "		[dbo].[SpfRegE230].[ID_PAI]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[LINHA]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[HASH]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[REG]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[NUM_DA]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[NUM_PROC]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[IND_PROC]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[PROCESSO]," + "\r\n"
						+ "		[dbo].[SpfRegE230].[TXT_COMPL]" + "\r\n"
						+ "	)" + "\r\n"
						+ "	VALUES" + "\r\n"
						+ "	(" + "\r\n"
						+ "		@p_ID_PAI," + "\r\n"
						+ "		@p_LINHA," + "\r\n"
						+ "		@p_HASH," + "\r\n"
						+ "		@p_REG," + "\r\n"
						+ "		@p_NUM_DA," + "\r\n"
						+ "		@p_NUM_PROC," + "\r\n"
						+ "		@p_IND_PROC," + "\r\n"
						+ "		@p_PROCESSO," + "\r\n"
						+ "		@p_TXT_COMPL" + "\r\n"
						+ "	);" + "\r\n"
						+ "	SELECT CONVERT(bigint, scope_identity())";

					objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE230.ID_PAI;
					objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE230.LINHA;
					objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE230.HASH;
					// Null strings become DBNull and so NULL in the table. The declared sizes cap
					// each value at 4, 255, 15, 1, 255 and 255 characters for REG, NUM_DA,
					// NUM_PROC, IND_PROC, PROCESSO and TXT_COMPL.
					objComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE230.REG ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = _SpfRegE230.NUM_DA ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = _SpfRegE230.NUM_PROC ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = _SpfRegE230.IND_PROC ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = _SpfRegE230.PROCESSO ?? System.DBNull.Value as object;
					objComando.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = _SpfRegE230.TXT_COMPL ?? System.DBNull.Value as object;

					object identity = objComando.ExecuteScalar();
					return (long)identity;

				}
				catch (Exception ex)
				{
					throw new Exception($"[dbo].[SpfRegE230]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Looks up one row by ID with TOP 1 and maps it through ParseSpfRegE230.
		/// </summary>
		public static SpfRegE230 Ler(long SpfRegE230ID)
		{
			SpfRegE230 localSpfRegE230 = new SpfRegE230();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE230] WHERE [dbo].[SpfRegE230].[ID] = @p_ID";

				objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE230ID;

				SqlDataAdapter objAdapter = new SqlDataAdapter(objComando);
				objAdapter.Fill(objDataSet);
				objComando.Connection.Close();

				// No matching row returns null rather than an empty object. Alterar and Excluir
				// rely on that to skip their writes.
				if (objDataSet.Tables[0].Rows.Count == 0) return null;

				localSpfRegE230 = ParseSpfRegE230(objDataSet.Tables[0].Rows[0]);
				return localSpfRegE230;
			}
		}

		/// <summary>
		/// Replaces every non-key column of the row whose ID matches. An object missing values,
		/// such as one built by hand, blanks or nulls those columns. Returns false without touching
		/// the table when Ler finds nothing.
		/// </summary>
		public static bool Alterar(SpfRegE230 _SpfRegE230)
		{
			if (Ler(_SpfRegE230.ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand objComando = new SqlCommand())
				{
					objComando.Connection = objConexao;
					objComando.Connection.Open();
					try
					{
						objComando.CommandText = "UPDATE [dbo].[SpfRegE230]" + "\r\n"
							+ "	SET" + "\r\n"
							+ "		[dbo].[SpfRegE230].[ID_PAI] = @p_ID_PAI," + "\r\n"
							+ "		[dbo].[SpfRegE230].[LINHA] = @p_LINHA," + "\r\n"
							+ "		[dbo].[SpfRegE230].[HASH] = @p_HASH," + "\r\n"
							+ "		[dbo].[SpfRegE230].[REG] = @p_REG," + "\r\n"
							+ "		[dbo].[SpfRegE230].[NUM_DA] = @p_NUM_DA," + "\r\n"
							+ "		[dbo].[SpfRegE230].[NUM_PROC] = @p_NUM_PROC," + "\r\n"
							+ "		[dbo].[SpfRegE230].[IND_PROC] = @p_IND_PROC," + "\r\n"
							+ "		[dbo].[SpfRegE230].[PROCESSO] = @p_PROCESSO," + "\r\n"
							+ "		[dbo].[SpfRegE230].[TXT_COMPL] = @p_TXT_COMPL" + "\r\n"
							+ "	WHERE [dbo].[SpfRegE230].[ID] = @p_ID";

						objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE230.ID;
						objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE230.ID_PAI;
						objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE230.LINHA;
						objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE230.HASH;
						objComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE230.REG ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = _SpfRegE230.NUM_DA ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = _SpfRegE230.NUM_PROC ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = _SpfRegE230.IND_PROC ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = _SpfRegE230.PROCESSO ?? System.DBNull.Value as object;
						objComando.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = _SpfRegE230.TXT_COMPL ?? System.DBNull.Value as object;

						// True only when exactly one row changed. If another caller deletes the
						// row after the Ler check, the UPDATE affects 0 rows and the method
						// returns false.
						int result = objComando.ExecuteNonQuery();
						return result == 1;

					}
					catch (Exception ex)
					{
						throw new Exception($"[dbo].[SpfRegE230]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Runs the DELETE only after Ler finds the row, so an absent ID returns false without a
		/// second statement. Two calls for the same ID give true and then false.
		/// </summary>
		public static bool Excluir(long SpfRegE230ID)
		{
			if (Ler(SpfRegE230ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand objComando = new SqlCommand())
				{
					objComando.Connection = objConexao;
					objComando.Connection.Open();
					try
					{
						objComando.CommandText = "DELETE FROM [dbo].[SpfRegE230] WHERE [dbo].[SpfRegE230].[ID] = @p_ID";

						objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE230ID;

						int result = objComando.ExecuteNonQuery();
						objComando.Connection.Close();

						return result == 1;
					}
					catch (Exception ex)
					{
						throw new Exception($"[dbo].[SpfRegE230]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Loads all rows, then maps each through ParseSpfRegE230 in the order the query returns
		/// them. An empty table yields an empty list.
		/// </summary>
		public static List<SpfRegE230> LerTodos(string whereOrder = null)
		{
			List<SpfRegE230> localListSpfRegE230 = new List<SpfRegE230>();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT * FROM [dbo].[SpfRegE230]";

				// whereOrder is appended as raw SQL after one space. For example, "WHERE ID_PAI =
				// 3" produces SELECT * FROM [dbo].[SpfRegE230] WHERE ID_PAI = 3. Null leaves the
				// plain SELECT.
				if (whereOrder != null) objComando.CommandText += " " + whereOrder;

				SqlDataAdapter objAdapter = new SqlDataAdapter(objComando);
				objAdapter.Fill(objDataSet);
				objComando.Connection.Close();

				foreach (DataRow row in objDataSet.Tables[0].Rows)
				{
					localListSpfRegE230.Add(ParseSpfRegE230(row));
				}

				return localListSpfRegE230;
			}
		}

		/// <summary>
		/// Counts all rows in the table. SQL Server's COUNT(*) produces int, matching the (int)
		/// unboxing cast. A query returning bigint would make that cast throw.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand objComando = new SqlCommand())
			{
				objComando.Connection = objConexao;
				objComando.Connection.Open();
				objComando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE230]";

				int count = (int)objComando.ExecuteScalar();
				objComando.Connection.Close();

				return count;
			}
		}
	}
}
