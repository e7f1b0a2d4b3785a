/*
 * Moves records between the SpfRegE312 table and SpfRegE312 objects with plain SQL. Every method
 * opens its own connection from the connection string in Modelo.Configuracao.RegraNegocio.Conexao,
 * and nothing is kept between calls. Ler and LerTodos fill a DataSet and turn each row into an
 * object through ParseSpfRegE312. Alterar and Excluir first call Ler to check that the ID exists,
 * so each of them uses two separate connections. Incluir leaves out ID so that the database
 * assigns it, and returns the new value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE312DAL
	{
		/// <summary>
		/// The four numeric columns are read through ToString and long.Parse, so a DBNull in any of
		/// them gives an empty string and a FormatException. A NULL text column becomes an empty
		/// string, not null.
		/// </summary>
		public static SpfRegE312 ParseSpfRegE312(DataRow row)
		{
			return new SpfRegE312(){
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = (row["REG"].ToString()),
				NUM_DA = (row["NUM_DA"].ToString()),
				NUM_PROC = (row["NUM_PROC"].ToString()),
				IND_PROC = (row["IND_PROC"].ToString()),
				PROCESSO = (row["PROCESSO"].ToString()),
				TXT_COMPL = (row["TXT_COMPL"].ToString()),
			};
		}

		public static long Incluir(SpfRegE312 _SpfRegE312)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					conn.Open();
					try
					{
						// The batch inserts the row and then selects SCOPE_IDENTITY as bigint in
						// the same command, so ExecuteScalar returns the ID assigned to this
						// insert.
						comm.CommandText = @"INSERT INTO [dbo].[SpfRegE312]
					(
						[dbo].[SpfRegE312].[ID_PAI],
						[dbo].[SpfRegE312].[LINHA],
						[dbo].[SpfRegE312].[HASH],
						[dbo].[SpfRegE312].[REG],
						[dbo].[SpfRegE312].[NUM_DA],
						[dbo].[SpfRegE312].[NUM_PROC],
						[dbo].[SpfRegE312].[IND_PROC],
						[dbo].[SpfRegE312].[PROCESSO],
						[dbo].[SpfRegE312].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DA,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";
						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE312.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE312.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE312.HASH;
						// A null string is sent as DBNull so that the column stores NULL. The
						// VarChar sizes (4, 255, 15, 1, 255, 255) match the column limits used
						// again in Alterar.
						comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE312.REG == null ? DBNull.Value : _SpfRegE312.REG);
						comm.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfRegE312.NUM_DA == null ? DBNull.Value : _SpfRegE312.NUM_DA);
						comm.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfRegE312.NUM_PROC == null ? DBNull.Value : _SpfRegE312.NUM_PROC);
						comm.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfRegE312.IND_PROC == null ? DBNull.Value : _SpfRegE312.IND_PROC);
						comm.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfRegE312.PROCESSO == null ? DBNull.Value : _SpfRegE312.PROCESSO);
						comm.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegE312.TXT_COMPL == null ? DBNull.Value : _SpfRegE312.TXT_COMPL);
						object scalar = comm.ExecuteScalar();
						// The unboxing cast to long works because the SQL converts the identity to
						// bigint.
						return (long)scalar;
					}
					catch (Exception ex)
					{
						// Any failure is rethrown as a plain Exception, with this table prefix
						// added to the original message.
						throw new Exception("[dbo].[SpfRegE312]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID. Otherwise it returns the first matching row,
		/// parsed.
		/// </summary>
		public static SpfRegE312 Ler(long SpfRegE312ID)
		{
			SpfRegE312 objSpfRegE312 = new SpfRegE312();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					conn.Open();

					comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE312] WHERE [dbo].[SpfRegE312].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE312ID;

					SqlDataAdapter da = new SqlDataAdapter(comm);

					// Fill runs the query and leaves the result in ds.Tables[0], even when there
					// are no rows.
					da.Fill(ds);
					conn.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;
					objSpfRegE312 = ParseSpfRegE312(ds.Tables[0].Rows[0]);
				}
			}
			return objSpfRegE312;
		}

		/// <summary>
		/// Returns false without touching the database again when Ler finds no row for
		/// _SpfRegE312.ID. Otherwise it overwrites every column except ID.
		/// </summary>
		public static bool Alterar(SpfRegE312 _SpfRegE312)
		{
			if (Ler(_SpfRegE312.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						conn.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfRegE312]
					SET
						[dbo].[SpfRegE312].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE312].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE312].[HASH] = @p_HASH,
						[dbo].[SpfRegE312].[REG] = @p_REG,
						[dbo].[SpfRegE312].[NUM_DA] = @p_NUM_DA,
						[dbo].[SpfRegE312].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegE312].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegE312].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegE312].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegE312].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE312.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE312.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE312.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE312.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE312.REG == null ? DBNull.Value : _SpfRegE312.REG);
							comm.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfRegE312.NUM_DA == null ? DBNull.Value : _SpfRegE312.NUM_DA);
							comm.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfRegE312.NUM_PROC == null ? DBNull.Value : _SpfRegE312.NUM_PROC);
							comm.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfRegE312.IND_PROC == null ? DBNull.Value : _SpfRegE312.IND_PROC);
							comm.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfRegE312.PROCESSO == null ? DBNull.Value : _SpfRegE312.PROCESSO);
							comm.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegE312.TXT_COMPL == null ? DBNull.Value : _SpfRegE312.TXT_COMPL);
							int result = comm.ExecuteNonQuery();
							// The result is true only when exactly one row was affected. Zero
							// rows, for example after a concurrent delete between the Ler check
							// and this UPDATE, gives false.
							return result == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE312]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else return false;
		}

		/// <summary>
		/// Follows the same pattern as Alterar: an existence check through Ler, then a DELETE by ID
		/// that returns true only when one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegE312ID)
		{
			if (Ler(SpfRegE312ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						conn.Open();
						try
						{
							comm.CommandText = "DELETE FROM [dbo].[SpfRegE312] WHERE [dbo].[SpfRegE312].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE312ID;
							int result = comm.ExecuteNonQuery();
							conn.Close();
							return result == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE312]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else return false;
		}

		/// <summary>
		/// whereOrder is appended as written after a single space. For example, "WHERE ID_PAI = 5
		/// ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfRegE312] WHERE ID_PAI = 5 ORDER BY
		/// LINHA". Null means all rows in server order. An empty table gives an empty list, not
		/// null.
		/// </summary>
		public static List<SpfRegE312> LerTodos(string whereOrder = null)
		{
			List<SpfRegE312> objSpfRegE312s = new List<SpfRegE312>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					conn.Open();

					comm.CommandText = "SELECT * FROM [dbo].[SpfRegE312]";
					if (whereOrder != null) comm.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(comm);

					da.Fill(ds);
					conn.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objSpfRegE312s.Add(ParseSpfRegE312(row));
					}
				}
			}
			return objSpfRegE312s;
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					conn.Open();

					comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE312]";
					// COUNT(*) returns an int in SQL Server, so the direct cast matches the
					// scalar's type.
					int totalRegistros = (int)comm.ExecuteScalar();
					conn.Close();
					return totalRegistros;
				}
			}

		}
	}
}
