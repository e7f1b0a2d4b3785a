/*
 * Maps rows of the [dbo].[SpfReg0300] table to SpfReg0300 objects and back, with insert, read by
 * ID, update, delete, list and count. Every method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it on exit, so no connection is shared between calls. Ler and
 * LerTodos both turn rows into objects through ParseSpfReg0300. Alterar and Excluir call Ler first
 * and only write to the database when the row exists.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0300DAL
	{	

		/// <summary>
		/// Builds a SpfReg0300 from a row by column name, so the row must carry all eleven columns.
		/// The four numeric columns are parsed from their text form, so a NULL in ID, ID_PAI, LINHA
		/// or HASH makes long.Parse throw. Text columns holding NULL come back as empty strings,
		/// not null.
		/// </summary>
		public static SpfReg0300 ParseSpfReg0300(DataRow row)
		{
			var m = new SpfReg0300
			{
				 ID = long.Parse((row["ID"].ToString()))
				,ID_PAI = long.Parse((row["ID_PAI"].ToString()))
				,LINHA = long.Parse((row["LINHA"].ToString()))
				,HASH = long.Parse((row["HASH"].ToString()))
				,REG = row["REG"].ToString()
				,COD_IND_BEM = row["COD_IND_BEM"].ToString()
				,IDENT_MERC = row["IDENT_MERC"].ToString()
				,DESCR_ITEM = row["DESCR_ITEM"].ToString()
				,COD_PRNC = row["COD_PRNC"].ToString()
				,COD_CTA = row["COD_CTA"].ToString()
				,NR_PARC = row["NR_PARC"].ToString()
			};
			return m;
		}

		/// <summary>
		/// Inserts the record and returns its new ID. ID itself is not sent because the database
		/// assigns it. The trailing SELECT of scope_identity in the same batch returns that value,
		/// converted to bigint so that the cast to long after ExecuteScalar succeeds.
		/// </summary>
		public static long Incluir(SpfReg0300 _SpfReg0300)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = conn;
					sqlCommand.Connection.Open();
					try
					{
						sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfReg0300]
					(
						[dbo].[SpfReg0300].[ID_PAI],
						[dbo].[SpfReg0300].[LINHA],
						[dbo].[SpfReg0300].[HASH],
						[dbo].[SpfReg0300].[REG],
						[dbo].[SpfReg0300].[COD_IND_BEM],
						[dbo].[SpfReg0300].[IDENT_MERC],
						[dbo].[SpfReg0300].[DESCR_ITEM],
						[dbo].[SpfReg0300].[COD_PRNC],
						[dbo].[SpfReg0300].[COD_CTA],
						[dbo].[SpfReg0300].[NR_PARC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_IND_BEM,
						@p_IDENT_MERC,
						@p_DESCR_ITEM,
						@p_COD_PRNC,
						@p_COD_CTA,
						@p_NR_PARC
					);
					SELECT CONVERT(bigint, scope_identity())";
						sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0300.ID_PAI;
						sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0300.LINHA;
						sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0300.HASH;
						// Null strings are sent as DBNull so the column receives SQL NULL. Each
						// text parameter carries a fixed size, for example 4 for REG and 255 for
						// DESCR_ITEM.
						sqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg0300.REG != null ? _SpfReg0300.REG : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_IND_BEM", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_IND_BEM != null ? _SpfReg0300.COD_IND_BEM : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_IDENT_MERC", SqlDbType.NVarChar, 1).Value = _SpfReg0300.IDENT_MERC != null ? _SpfReg0300.IDENT_MERC : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_DESCR_ITEM", SqlDbType.NVarChar, 255).Value = _SpfReg0300.DESCR_ITEM != null ? _SpfReg0300.DESCR_ITEM : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_PRNC", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_PRNC != null ? _SpfReg0300.COD_PRNC : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_CTA", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_CTA != null ? _SpfReg0300.COD_CTA : (object)DBNull.Value;
						sqlCommand.Parameters.Add("@p_NR_PARC", SqlDbType.NVarChar, 3).Value = _SpfReg0300.NR_PARC != null ? _SpfReg0300.NR_PARC : (object)DBNull.Value;
						return (long)sqlCommand.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// A failure inside the try, including a failed cast of the scalar, is
						// rethrown as a plain Exception whose message joins the table name, a
						// fixed text and the original message. Connection.Open runs before the
						// try, so a failed open surfaces unwrapped.
						throw new Exception("[dbo].[SpfReg0300]" + "DAL - " + "Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none matches. The DataSet is filled by a
		/// SqlDataAdapter over the already open connection, and TOP 1 keeps the result to a single
		/// row.
		/// </summary>
		public static SpfReg0300 Ler(long SpfReg0300ID)
		{
			var model = new SpfReg0300();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = conn;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0300] WHERE [dbo].[SpfReg0300].[ID] = @p_ID";
					sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0300ID;

					SqlDataAdapter sqlDataAdap = new SqlDataAdapter(sqlCommand);
					sqlDataAdap.Fill(ds);
					sqlCommand.Connection.Close();

					// An empty first table means no match. Alterar and Excluir rely on this null
					// to return false.
					if (ds.Tables[0].Rows.Count == 0) return null;
					model = SpfReg0300DAL.ParseSpfReg0300(ds.Tables[0].Rows[0]);
					return model;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID with the values of the given object, keyed by its ID.
		/// Returns false without writing when Ler finds no row, and otherwise returns true only
		/// when exactly one row changed. The existence check and the UPDATE run on separate
		/// connections, with no transaction between them.
		/// </summary>
		public static bool Alterar(SpfReg0300 _SpfReg0300)
		{
			var _db = SpfReg0300DAL.Ler(_SpfReg0300.ID);
			if (_db != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = conn;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"UPDATE [dbo].[SpfReg0300]
					SET
						[dbo].[SpfReg0300].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0300].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0300].[HASH] = @p_HASH,
						[dbo].[SpfReg0300].[REG] = @p_REG,
						[dbo].[SpfReg0300].[COD_IND_BEM] = @p_COD_IND_BEM,
						[dbo].[SpfReg0300].[IDENT_MERC] = @p_IDENT_MERC,
						[dbo].[SpfReg0300].[DESCR_ITEM] = @p_DESCR_ITEM,
						[dbo].[SpfReg0300].[COD_PRNC] = @p_COD_PRNC,
						[dbo].[SpfReg0300].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfReg0300].[NR_PARC] = @p_NR_PARC
					WHERE [dbo].[SpfReg0300].[ID] = @p_ID";
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0300.ID;
							sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0300.ID_PAI;
							sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0300.LINHA;
							sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0300.HASH;
							sqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg0300.REG != null ? _SpfReg0300.REG : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_IND_BEM", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_IND_BEM != null ? _SpfReg0300.COD_IND_BEM : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_IDENT_MERC", SqlDbType.NVarChar, 1).Value = _SpfReg0300.IDENT_MERC != null ? _SpfReg0300.IDENT_MERC : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_DESCR_ITEM", SqlDbType.NVarChar, 255).Value = _SpfReg0300.DESCR_ITEM != null ? _SpfReg0300.DESCR_ITEM : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_PRNC", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_PRNC != null ? _SpfReg0300.COD_PRNC : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_CTA", SqlDbType.NVarChar, 60).Value = _SpfReg0300.COD_CTA != null ? _SpfReg0300.COD_CTA : (object)DBNull.Value;
							sqlCommand.Parameters.Add("@p_NR_PARC", SqlDbType.NVarChar, 3).Value = _SpfReg0300.NR_PARC != null ? _SpfReg0300.NR_PARC : (object)DBNull.Value;
							int result = sqlCommand.ExecuteNonQuery();
							return (result == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0300]" + "DAL - " + "Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Deletes the row with this ID after Ler confirms that it exists. Returns false when the
		/// row is absent, and true only if exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg0300ID)
		{
			var _db = SpfReg0300DAL.Ler(SpfReg0300ID);
			if (_db != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = conn;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"DELETE FROM [dbo].[SpfReg0300] WHERE [dbo].[SpfReg0300].[ID] = @p_ID";
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0300ID;
							int result = sqlCommand.ExecuteNonQuery();
							sqlCommand.Connection.Close();
							return (result == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0300]" + "DAL - " + "Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns all rows, or only those the optional clause selects. whereOrder is appended
		/// verbatim after a space, so it must be a complete SQL clause. For example, "WHERE ID_PAI
		/// = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfReg0300] WHERE ID_PAI = 5 ORDER BY
		/// LINHA. With no clause, the row order is whatever the server returns. When no rows are
		/// found, the result is an empty list, not null.
		/// </summary>
		public static List<SpfReg0300> LerTodos(string whereOrder = null)
		{
			var model = new List<SpfReg0300>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = conn;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = "SELECT * FROM [dbo].[SpfReg0300]";
					if (whereOrder != null)
						sqlCommand.CommandText += " " + whereOrder;

					SqlDataAdapter sqlDataAdap = new SqlDataAdapter(sqlCommand);
					sqlDataAdap.Fill(ds);
					sqlCommand.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						model.Add(SpfReg0300DAL.ParseSpfReg0300(row));
					}

					return model;
				}
			}
		}
        
		/// <summary>
		/// Counts all rows of the table. COUNT(*) yields an int, which is why the ExecuteScalar
		/// result is cast to Int32 rather than to long.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = conn;
					sqlCommand.Connection.Open();
					sqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0300]";
					int count = (Int32)sqlCommand.ExecuteScalar();
					sqlCommand.Connection.Close();

					return count;
				}
			}
		}

	}
}
