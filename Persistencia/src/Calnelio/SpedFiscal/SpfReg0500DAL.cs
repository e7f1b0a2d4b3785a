/*
 * Reads and writes rows of the dbo.SpfReg0500 table, mapping them to and from SpfReg0500 objects.
 * Each database method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao,
 * so no connection or transaction is shared between calls. ParseSpfReg0500 is the one
 * row-to-object mapper, used by Ler and LerTodos. Ler also serves as the existence check that
 * Alterar and Excluir run before writing. Insert, update and delete failures are rethrown as a
 * plain Exception carrying the table name and the original message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0500DAL
	{
		/// <summary>
		/// Maps one DataRow to a SpfReg0500. ID, ID_PAI, LINHA and HASH go through Int64.Parse of
		/// their string form, so a DBNull there gives an empty string and a FormatException. Text
		/// columns that are DBNull come back as empty strings, not null.
		/// </summary>
		public static SpfReg0500 ParseSpfReg0500(System.Data.DataRow row)
		{
			// DT_ALT stays null for a DBNull column; otherwise it is parsed from its string form
			// under the current culture.
			DateTime? dtAltSpf = null;

			if (!row.IsNull("DT_ALT"))
				dtAltSpf = DateTime.Parse(row["DT_ALT"].ToString());

			SpfReg0500 t = new SpfReg0500()
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_ALT = dtAltSpf,
				COD_NAT_CC = row["COD_NAT_CC"].ToString(),
				IND_CTA = row["IND_CTA"].ToString(),
				NIVEL = row["NIVEL"].ToString(),
				COD_CTA = row["COD_CTA"].ToString(),
				NOME_CTA = row["NOME_CTA"].ToString()
			};

			return t;
		}

		/// <summary>
		/// Inserts every column except ID and returns the new ID. The SELECT after the INSERT runs
		/// in the same batch, so scope_identity sees this insert.
		/// </summary>
		public static System.Int64 Incluir(SpfReg0500 _SpfReg0500)
		{
			using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;

					// The connection is opened before the try, so a failure to open is not wrapped
					// by the catch below.
					cmd.Connection.Open();

					try
					{
						// The table assigns ID, so it is not in the column list. CONVERT to bigint
						// matters because scope_identity alone returns a decimal, and the (Int64)
						// unboxing cast below would then fail.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0500]
					(
						[dbo].[SpfReg0500].[ID_PAI],
						[dbo].[SpfReg0500].[LINHA],
						[dbo].[SpfReg0500].[HASH],
						[dbo].[SpfReg0500].[REG],
						[dbo].[SpfReg0500].[DT_ALT],
						[dbo].[SpfReg0500].[COD_NAT_CC],
						[dbo].[SpfReg0500].[IND_CTA],
						[dbo].[SpfReg0500].[NIVEL],
						[dbo].[SpfReg0500].[COD_CTA],
						[dbo].[SpfReg0500].[NOME_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_ALT,
						@p_COD_NAT_CC,
						@p_IND_CTA,
						@p_NIVEL,
						@p_COD_CTA,
						@p_NOME_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0500.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0500.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0500.HASH;
						// A null string or a null DT_ALT is sent as DBNull so the column stores
						// NULL. The VarChar sizes (4, 2, 1, 5, 60, 60) match the insert and update
						// parameters.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg0500.REG == null) ? (object)DBNull.Value : _SpfReg0500.REG;

						cmd.Parameters.Add("@p_DT_ALT", SqlDbType.Date).Value = (_SpfReg0500.DT_ALT == null) ? (object)DBNull.Value : _SpfReg0500.DT_ALT;

						cmd.Parameters.Add("@p_COD_NAT_CC", SqlDbType.VarChar, 2).Value = (_SpfReg0500.COD_NAT_CC == null) ? (object)DBNull.Value : _SpfReg0500.COD_NAT_CC;
						cmd.Parameters.Add("@p_IND_CTA", SqlDbType.VarChar, 1).Value = (_SpfReg0500.IND_CTA == null) ? (object)DBNull.Value : _SpfReg0500.IND_CTA;
						cmd.Parameters.Add("@p_NIVEL", SqlDbType.VarChar, 5).Value = (_SpfReg0500.NIVEL == null) ? (object)DBNull.Value : _SpfReg0500.NIVEL;
						cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 60).Value = (_SpfReg0500.COD_CTA == null) ? (object)DBNull.Value : _SpfReg0500.COD_CTA;
						cmd.Parameters.Add("@p_NOME_CTA", SqlDbType.VarChar, 60).Value = (_SpfReg0500.NOME_CTA == null) ? (object)DBNull.Value : _SpfReg0500.NOME_CTA;

						var insertedID = cmd.ExecuteScalar();

						return ((Int64)insertedID);
					}
					catch (Exception ex)
					{
						// Only the inner message is copied into the new exception; the original
						// exception object is not attached.
						throw new Exception("[dbo].[SpfReg0500]DAL - Falha na inclusão no banco. " + "\n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none exists.
		/// </summary>
		public static SpfReg0500 Ler(System.Int64 SpfReg0500ID)
		{
			SpfReg0500 t = new SpfReg0500();

			DataSet ds = new DataSet();

			using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;

					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0500] WHERE [dbo].[SpfReg0500].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0500ID;
					
					SqlDataAdapter sqlAdap1 = new SqlDataAdapter(cmd);
					sqlAdap1.Fill(ds);

					cmd.Connection.Close();

					// An empty result means no row has this ID, so the caller gets null rather
					// than an object.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					t = ParseSpfReg0500(ds.Tables[0].Rows[0]);

					return t;
				}


			}
		}

		/// <summary>
		/// Returns false without touching the table when Ler finds no row with this ID. Otherwise
		/// it overwrites every column of that row and returns true only when exactly one row
		/// changed. The check and the update use separate connections.
		/// </summary>
		public static bool Alterar(SpfReg0500 _SpfReg0500)
		{
			if (SpfReg0500DAL.Ler(_SpfReg0500.ID) != null)
			{
				using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = Conn;

						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg0500]
					SET
						[dbo].[SpfReg0500].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0500].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0500].[HASH] = @p_HASH,
						[dbo].[SpfReg0500].[REG] = @p_REG,
						[dbo].[SpfReg0500].[DT_ALT] = @p_DT_ALT,
						[dbo].[SpfReg0500].[COD_NAT_CC] = @p_COD_NAT_CC,
						[dbo].[SpfReg0500].[IND_CTA] = @p_IND_CTA,
						[dbo].[SpfReg0500].[NIVEL] = @p_NIVEL,
						[dbo].[SpfReg0500].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfReg0500].[NOME_CTA] = @p_NOME_CTA
					WHERE [dbo].[SpfReg0500].[ID] = @p_ID";

							// @p_ID drives only the WHERE clause. ID itself is never updated.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0500.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0500.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0500.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0500.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg0500.REG == null) ? (object)DBNull.Value : _SpfReg0500.REG;

							cmd.Parameters.Add("@p_DT_ALT", SqlDbType.Date).Value = (_SpfReg0500.DT_ALT == null) ? (object)DBNull.Value : _SpfReg0500.DT_ALT;

							cmd.Parameters.Add("@p_COD_NAT_CC", SqlDbType.VarChar, 2).Value = (_SpfReg0500.COD_NAT_CC == null) ? (object)DBNull.Value : _SpfReg0500.COD_NAT_CC;
							cmd.Parameters.Add("@p_IND_CTA", SqlDbType.VarChar, 1).Value = (_SpfReg0500.IND_CTA == null) ? (object)DBNull.Value : _SpfReg0500.IND_CTA;
							cmd.Parameters.Add("@p_NIVEL", SqlDbType.VarChar, 5).Value = (_SpfReg0500.NIVEL == null) ? (object)DBNull.Value : _SpfReg0500.NIVEL;
							cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 60).Value = (_SpfReg0500.COD_CTA == null) ? (object)DBNull.Value : _SpfReg0500.COD_CTA;
							cmd.Parameters.Add("@p_NOME_CTA", SqlDbType.VarChar, 60).Value = (_SpfReg0500.NOME_CTA == null) ? (object)DBNull.Value : _SpfReg0500.NOME_CTA;

							int rowsAffected = cmd.ExecuteNonQuery();

							return ((rowsAffected == 1) ? (true) : (false));
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0500]DAL - Falha na alteração no banco. " + "\n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Same flow as Alterar: the Ler lookup gates the delete, a missing ID gives false, and the
		/// result is true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(System.Int64 SpfReg0500ID)
		{
			if (SpfReg0500DAL.Ler(SpfReg0500ID) != null)
			{
				using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = Conn;

						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg0500] WHERE [dbo].[SpfReg0500].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0500ID;

							int rowsAffected = cmd.ExecuteNonQuery();

							cmd.Connection.Close();

							return ((rowsAffected == 1) ? (true) : (false));
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0500]DAL - Falha na alteração no banco. " + "\n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns all rows, or an empty list when the table is empty.
		/// </summary>
		public static List<SpfReg0500> LerTodos(string whereOrder = null)
		{
			List<SpfReg0500> t = new List<SpfReg0500>();

			DataSet ds = new DataSet();

			using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;

					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg0500]";

					// whereOrder is appended verbatim after a space, so it must be complete SQL
					// text such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null leaves the plain
					// SELECT.
					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter sqlAdap1 = new SqlDataAdapter(cmd);
					sqlAdap1.Fill(ds);

					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						t.Add(ParseSpfReg0500(row));
					}

					return t;
				}


			}
		}

		public static int LerCount()
		{
			using (SqlConnection Conn = new Microsoft.Data.SqlClient.SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = Conn;

					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0500]";

					// COUNT(*) yields an int, so the direct cast works. A table above int range
					// would need COUNT_BIG.
					int numRecords = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();

					return numRecords;
				}
			}
		}
	}

}
