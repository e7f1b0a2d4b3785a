/*
 * Maps rows of the SQL Server table [dbo].[SpfReg0200] to SpfReg0200 objects and back, through
 * static insert, read, update, delete, list and count methods. Each public method opens its own
 * connection from RegraNegocio.Conexao and disposes it before returning, so no connection or
 * transaction is shared between calls. Reads go through a DataSet filled by a SqlDataAdapter, and
 * every row becomes an object through ParseSpfReg0200. Alterar and Excluir first call Ler with the
 * same ID and touch the table only when that lookup finds a row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Stateless helper: every member is static and keeps no fields, so calls may come in any
	/// order.
	/// </summary>
	public class SpfReg0200DAL
	{
		/// <summary>
		/// Builds one SpfReg0200 from a row that must carry every column named here. Any missing
		/// column makes the indexer throw. ID, ID_PAI, LINHA and HASH go through long.Parse, so a
		/// NULL in any of them throws instead of giving 0. A NULL in a text column comes back as an
		/// empty string, not null.
		/// </summary>
		public static SpfReg0200 ParseSpfReg0200(DataRow row)
		{
			// ALIQ_ICMS is the only nullable column here: a database NULL stays null instead of
			// failing in decimal.Parse.
			decimal? aliq = null;
			// Text goes through ToString and decimal.Parse, both using the current culture, so the
			// value survives the trip. For example, 18.00 under pt-BR becomes "18,00" and parses
			// back to 18.00.
			if (!row.IsNull("ALIQ_ICMS")) aliq = decimal.Parse(row["ALIQ_ICMS"].ToString());

			SpfReg0200 objRetorno = new SpfReg0200
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				DESCR_ITEM = row["DESCR_ITEM"].ToString(),
				COD_BARRA = row["COD_BARRA"].ToString(),
				COD_ANT_ITEM = row["COD_ANT_ITEM"].ToString(),
				UNID_INV = row["UNID_INV"].ToString(),
				TIPO_ITEM = row["TIPO_ITEM"].ToString(),
				COD_NCM = row["COD_NCM"].ToString(),
				EX_IPI = row["EX_IPI"].ToString(),
				COD_GEN = row["COD_GEN"].ToString(),
				COD_LST = row["COD_LST"].ToString(),
				ALIQ_ICMS = aliq,
				CEST = row["CEST"].ToString()
			};
			return objRetorno;
		}

		/// <summary>
		/// Inserts every field except ID, which the database assigns, and returns that new ID. The
		/// ID property of the argument is neither read nor updated.
		/// </summary>
		public static long Incluir(SpfReg0200 _SpfReg0200)
		{
			using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConn;
					sqlCmd.Connection.Open();
					// The trailing SELECT of scope_identity() returns the identity made by this
					// INSERT in this scope. CONVERT to bigint makes ExecuteScalar return a boxed
					// long, so the later cast works.
					sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfReg0200]
					(
						[dbo].[SpfReg0200].[ID_PAI],
						[dbo].[SpfReg0200].[LINHA],
						[dbo].[SpfReg0200].[HASH],
						[dbo].[SpfReg0200].[REG],
						[dbo].[SpfReg0200].[COD_ITEM],
						[dbo].[SpfReg0200].[DESCR_ITEM],
						[dbo].[SpfReg0200].[COD_BARRA],
						[dbo].[SpfReg0200].[COD_ANT_ITEM],
						[dbo].[SpfReg0200].[UNID_INV],
						[dbo].[SpfReg0200].[TIPO_ITEM],
						[dbo].[SpfReg0200].[COD_NCM],
						[dbo].[SpfReg0200].[EX_IPI],
						[dbo].[SpfReg0200].[COD_GEN],
						[dbo].[SpfReg0200].[COD_LST],
						[dbo].[SpfReg0200].[ALIQ_ICMS],
						[dbo].[SpfReg0200].[CEST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_DESCR_ITEM,
						@p_COD_BARRA,
						@p_COD_ANT_ITEM,
						@p_UNID_INV,
						@p_TIPO_ITEM,
						@p_COD_NCM,
						@p_EX_IPI,
						@p_COD_GEN,
						@p_COD_LST,
						@p_ALIQ_ICMS,
						@p_CEST
					);
					SELECT CONVERT(bigint, scope_identity())";
					sqlCmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.ID_PAI;
					sqlCmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.LINHA;
					sqlCmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.HASH;
					// Each null string is sent as DBNull so the column gets SQL NULL. The number
					// after Char is the parameter size and matches the field width used again in
					// Alterar.
					sqlCmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = (_SpfReg0200.REG != null) ? _SpfReg0200.REG : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.Char, 60).Value = (_SpfReg0200.COD_ITEM != null) ? _SpfReg0200.COD_ITEM : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_DESCR_ITEM", System.Data.SqlDbType.Char, 255).Value = (_SpfReg0200.DESCR_ITEM != null) ? _SpfReg0200.DESCR_ITEM : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_BARRA", System.Data.SqlDbType.Char, 20).Value = (_SpfReg0200.COD_BARRA != null) ? _SpfReg0200.COD_BARRA : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_ANT_ITEM", System.Data.SqlDbType.Char, 60).Value = (_SpfReg0200.COD_ANT_ITEM != null) ? _SpfReg0200.COD_ANT_ITEM : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_UNID_INV", System.Data.SqlDbType.Char, 6).Value = (_SpfReg0200.UNID_INV != null) ? _SpfReg0200.UNID_INV : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_TIPO_ITEM", System.Data.SqlDbType.Char, 2).Value = (_SpfReg0200.TIPO_ITEM != null) ? _SpfReg0200.TIPO_ITEM : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_NCM", System.Data.SqlDbType.Char, 8).Value = (_SpfReg0200.COD_NCM != null) ? _SpfReg0200.COD_NCM : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_EX_IPI", System.Data.SqlDbType.Char, 3).Value = (_SpfReg0200.EX_IPI != null) ? _SpfReg0200.EX_IPI : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_GEN", System.Data.SqlDbType.Char, 2).Value = (_SpfReg0200.COD_GEN != null) ? _SpfReg0200.COD_GEN : (object)DBNull.Value;
					sqlCmd.Parameters.Add("@p_COD_LST", System.Data.SqlDbType.Char, 5).Value = (_SpfReg0200.COD_LST != null) ? _SpfReg0200.COD_LST : (object)DBNull.Value;
					// A missing rate is sent as NULL. A present rate is boxed as decimal and sent
					// as Money.
					sqlCmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Money).Value = !_SpfReg0200.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfReg0200.ALIQ_ICMS;
					sqlCmd.Parameters.Add("@p_CEST", System.Data.SqlDbType.Char, 7).Value = (_SpfReg0200.CEST != null) ? _SpfReg0200.CEST : (object)DBNull.Value;

					try
					{
						// Any failure, including a constraint or connection error, is rethrown as
						// a plain Exception. Its message adds the original message after a
						// newline.
						return (long)sqlCmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfReg0200]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns the row with this ID, or null when none exists. TOP 1 limits the result to one
		/// row even if the ID were repeated.
		/// </summary>
		public static SpfReg0200 Ler(long SpfReg0200ID)
		{
			SpfReg0200 objRegistro = new SpfReg0200();
			var ds = new DataSet();
			using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConn;
					sqlCmd.Connection.Open();
					sqlCmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0200] WHERE [dbo].[SpfReg0200].[ID] = @p_ID";
					sqlCmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0200ID;

					var adap = new SqlDataAdapter(sqlCmd);
					adap.Fill(ds);
					sqlCmd.Connection.Close();

					// An ID with no row gives an empty first table, and the method returns null
					// instead of throwing.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					objRegistro = ParseSpfReg0200(ds.Tables[0].Rows[0]);
					return objRegistro;
				}
			}
		}
		/// <summary>
		/// Writes every column of the row whose ID equals the argument's ID. It returns false
		/// without running the UPDATE when Ler finds no such row. The lookup and the update use
		/// separate connections.
		/// </summary>
		public static bool Alterar(SpfReg0200 _SpfReg0200)
		{
			if(Ler(_SpfReg0200.ID) != null)
			{
				using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConn;
						sqlCmd.Connection.Open();
						sqlCmd.CommandText = @"UPDATE [dbo].[SpfReg0200]
					SET
						[dbo].[SpfReg0200].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0200].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0200].[HASH] = @p_HASH,
						[dbo].[SpfReg0200].[REG] = @p_REG,
						[dbo].[SpfReg0200].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfReg0200].[DESCR_ITEM] = @p_DESCR_ITEM,
						[dbo].[SpfReg0200].[COD_BARRA] = @p_COD_BARRA,
						[dbo].[SpfReg0200].[COD_ANT_ITEM] = @p_COD_ANT_ITEM,
						[dbo].[SpfReg0200].[UNID_INV] = @p_UNID_INV,
						[dbo].[SpfReg0200].[TIPO_ITEM] = @p_TIPO_ITEM,
						[dbo].[SpfReg0200].[COD_NCM] = @p_COD_NCM,
						[dbo].[SpfReg0200].[EX_IPI] = @p_EX_IPI,
						[dbo].[SpfReg0200].[COD_GEN] = @p_COD_GEN,
						[dbo].[SpfReg0200].[COD_LST] = @p_COD_LST,
						[dbo].[SpfReg0200].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfReg0200].[CEST] = @p_CEST
					WHERE [dbo].[SpfReg0200].[ID] = @p_ID";
						// @p_ID only picks the row in the WHERE clause, so the ID itself is never
						// changed.
						sqlCmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.ID;
						sqlCmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.ID_PAI;
						sqlCmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.LINHA;
						sqlCmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0200.HASH;
						sqlCmd.Parameters.Add("@p_REG", System.Data.SqlDbType.Char, 4).Value = (_SpfReg0200.REG != null) ? _SpfReg0200.REG : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.Char, 60).Value = (_SpfReg0200.COD_ITEM != null) ? _SpfReg0200.COD_ITEM : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_DESCR_ITEM", System.Data.SqlDbType.Char, 255).Value = (_SpfReg0200.DESCR_ITEM != null) ? _SpfReg0200.DESCR_ITEM : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_BARRA", System.Data.SqlDbType.Char, 20).Value = (_SpfReg0200.COD_BARRA != null) ? _SpfReg0200.COD_BARRA : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_ANT_ITEM", System.Data.SqlDbType.Char, 60).Value = (_SpfReg0200.COD_ANT_ITEM != null) ? _SpfReg0200.COD_ANT_ITEM : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_UNID_INV", System.Data.SqlDbType.Char, 6).Value = (_SpfReg0200.UNID_INV != null) ? _SpfReg0200.UNID_INV : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_TIPO_ITEM", System.Data.SqlDbType.Char, 2).Value = (_SpfReg0200.TIPO_ITEM != null) ? _SpfReg0200.TIPO_ITEM : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_NCM", System.Data.SqlDbType.Char, 8).Value = (_SpfReg0200.COD_NCM != null) ? _SpfReg0200.COD_NCM : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_EX_IPI", System.Data.SqlDbType.Char, 3).Value = (_SpfReg0200.EX_IPI != null) ? _SpfReg0200.EX_IPI : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_GEN", System.Data.SqlDbType.Char, 2).Value = (_SpfReg0200.COD_GEN != null) ? _SpfReg0200.COD_GEN : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_COD_LST", System.Data.SqlDbType.Char, 5).Value = (_SpfReg0200.COD_LST != null) ? _SpfReg0200.COD_LST : (object)DBNull.Value;
						sqlCmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Money).Value = !_SpfReg0200.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfReg0200.ALIQ_ICMS;
						sqlCmd.Parameters.Add("@p_CEST", System.Data.SqlDbType.Char, 7).Value = (_SpfReg0200.CEST != null) ? _SpfReg0200.CEST : (object)DBNull.Value;

						try
						{
							var result = sqlCmd.ExecuteNonQuery();
							// True only when exactly one row changed. If the row is deleted
							// between the lookup and this statement, zero rows change and the
							// result is false.
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0200]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when the preliminary Ler returned null.
			return false;
		}
		
		/// <summary>
		/// Deletes the row with this ID. It returns true only when exactly one row is removed, and
		/// false when Ler finds nothing or the DELETE affects no row.
		/// </summary>
		public static bool Excluir(long SpfReg0200ID)
		{
			if(Ler(SpfReg0200ID) != null)
			{
				using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConn;
						sqlCmd.Connection.Open();
						sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfReg0200] WHERE [dbo].[SpfReg0200].[ID] = @p_ID";
						sqlCmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0200ID;

						try
						{
							var result = sqlCmd.ExecuteNonQuery();
							// Closing here comes before the using blocks dispose the connection.
							// Disposing would close it as well.
							sqlCmd.Connection.Close();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0200]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Exemplo: LerTodos("ORDER BY [dbo].[SpfReg0200].[COD_ITEM] ASC")
		/// </summary>
		public static List<SpfReg0200> LerTodos(string whereOrder = null)
		{
			// Each call returns a new list, and it is empty rather than null when the table has no
			// rows.
			List<SpfReg0200> lstRegistro = new List<SpfReg0200>();
			var ds = new DataSet();
			using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConn;
					sqlCmd.Connection.Open();
					sqlCmd.CommandText = @"SELECT * FROM [dbo].[SpfReg0200]";

					// whereOrder is appended to the SQL text as it stands, after one space. With
					// null the query returns every row in whatever order the server gives.
					if (whereOrder != null)
						sqlCmd.CommandText += " " + whereOrder;

					var adap = new SqlDataAdapter(sqlCmd);
					adap.Fill(ds);
					sqlCmd.Connection.Close();

					// Each row goes through ParseSpfReg0200, so one row with a NULL ID, ID_PAI,
					// LINHA or HASH makes the whole call throw.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lstRegistro.Add(ParseSpfReg0200(row));
					}

					return lstRegistro;
				}
			}
		}
		/// <summary>
		/// Returns the number of rows in the table with no filter, in one COUNT(*) query.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConn;
					sqlCmd.Connection.Open();
					sqlCmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0200]";

					// COUNT(*) gives a SQL int, so ExecuteScalar returns a boxed Int32 and the
					// direct cast to int works.
					int quantidade = (int)sqlCmd.ExecuteScalar();
					sqlCmd.Connection.Close();
					return quantidade;
				}
			}
		}
	}
}
