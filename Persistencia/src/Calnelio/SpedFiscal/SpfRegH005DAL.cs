/*
 * Maps rows of the dbo.SpfRegH005 table to SpfRegH005 objects and back with plain ADO.NET. Each
 * method opens its own SqlConnection from RegraNegocio.Conexao and disposes it at the end of its
 * using block. ParseSpfRegH005 is the one row-to-object converter, shared by Ler and LerTodos.
 * Alterar and Excluir call Ler first to confirm the row exists, so each costs two round trips and
 * returns false without touching the table when the ID is missing. Database errors in Incluir,
 * Alterar and Excluir are rethrown as a plain Exception whose message carries the table name and
 * the inner message, but not the inner exception object.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Static-only data access class that keeps no state between calls.
    /// </summary>
    public class SpfRegH005DAL
	{
		/// <summary>
		/// Expects a row carrying every column read here. Each value is turned into text and parsed
		/// back, so a null in ID, ID_PAI, LINHA or HASH throws, and the date and decimal parses
		/// follow the current culture. DT_INV and VL_INV stay null for a null column, but REG and
		/// MOT_INV become empty strings because DBNull converts to an empty string.
		/// </summary>
		public static SpfRegH005 ParseSpfRegH005(DataRow row)
		{
			SpfRegH005 RetObj = new SpfRegH005
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_INV = row.IsNull("DT_INV") ? null : DateTime.Parse(row["DT_INV"].ToString()),
				VL_INV = row.IsNull("VL_INV") ? null : decimal.Parse(row["VL_INV"].ToString()),
				MOT_INV = row["MOT_INV"].ToString()
			};

            return RetObj;
		}

		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns that new key.
		/// The ID property of the argument is left unchanged, so callers must use the returned
		/// value.
		/// </summary>
		public static long Incluir(SpfRegH005 _SpfRegH005)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();

				try
				{
					// The trailing SELECT CONVERT(bigint, scope_identity()) makes ExecuteScalar
					// yield the new identity as a bigint so the cast to long succeeds; for
					// example, a row given identity 42 returns 42.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegH005]
					(
						[dbo].[SpfRegH005].[ID_PAI],
						[dbo].[SpfRegH005].[LINHA],
						[dbo].[SpfRegH005].[HASH],
						[dbo].[SpfRegH005].[REG],
						[dbo].[SpfRegH005].[DT_INV],
						[dbo].[SpfRegH005].[VL_INV],
						[dbo].[SpfRegH005].[MOT_INV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INV,
						@p_VL_INV,
						@p_MOT_INV
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.HASH;
					// Null strings, dates and values are sent as DBNull so the column is stored as
					// NULL rather than failing parameter conversion.
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfRegH005.REG == null ? System.DBNull.Value : (object)_SpfRegH005.REG;
					cmd.Parameters.Add("@p_DT_INV", System.Data.SqlDbType.Date).Value = _SpfRegH005.DT_INV == null ? System.DBNull.Value : (object)_SpfRegH005.DT_INV;
					cmd.Parameters.Add("@p_VL_INV", System.Data.SqlDbType.Decimal).Value = _SpfRegH005.VL_INV == null ? System.DBNull.Value : (object)_SpfRegH005.VL_INV;
					cmd.Parameters.Add("@p_MOT_INV", System.Data.SqlDbType.NVarChar, 2).Value = _SpfRegH005.MOT_INV == null ? System.DBNull.Value : (object)_SpfRegH005.MOT_INV;

                    object result = cmd.ExecuteScalar();
                    return (long)result;
				}
				catch (Exception ex)
				{
					// Only the message text of the inner exception survives; its type and stack
					// trace are dropped.
					throw new Exception("[dbo].[SpfRegH005]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
				
			}
		}
		/// <summary>
		/// Returns null when no row has this ID, which is how Alterar and Excluir test for
		/// existence; TOP 1 keeps the result to at most one row.
		/// </summary>
		public static SpfRegH005 Ler(long SpfRegH005ID)
		{
			#region DTO SpfRegH005
			SpfRegH005 RetObj = new SpfRegH005();
			#endregion

			#region DS SpfRegH005
			DataSet ds = new DataSet();
			#endregion

			#region Conexão
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegH005] WHERE [dbo].[SpfRegH005].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegH005ID;
				SqlDataAdapter SpfRegH005DA = new SqlDataAdapter(cmd);

				SpfRegH005DA.Fill(ds);
				cmd.Connection.Close();

				if (ds.Tables[0].Rows.Count == 0)
					return null;

				RetObj = ParseSpfRegH005(ds.Tables[0].Rows[0]);
			}
			#endregion

			#region Retorno
			return RetObj;
			#endregion
		}
		/// <summary>
		/// Returns false when Ler finds no row with this ID. Otherwise it rewrites all seven
		/// non-key columns from the object and returns true only if exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegH005 _SpfRegH005)
		{
			if (Ler(_SpfRegH005.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegH005]
					SET
						[dbo].[SpfRegH005].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH005].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH005].[HASH] = @p_HASH,
						[dbo].[SpfRegH005].[REG] = @p_REG,
						[dbo].[SpfRegH005].[DT_INV] = @p_DT_INV,
						[dbo].[SpfRegH005].[VL_INV] = @p_VL_INV,
						[dbo].[SpfRegH005].[MOT_INV] = @p_MOT_INV
					WHERE [dbo].[SpfRegH005].[ID] = @p_ID";
						// ID goes only into the WHERE clause, so the key itself is never changed.
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.ID;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegH005.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfRegH005.REG == null ? System.DBNull.Value : (object)_SpfRegH005.REG;
						cmd.Parameters.Add("@p_DT_INV", System.Data.SqlDbType.Date).Value = _SpfRegH005.DT_INV == null ? System.DBNull.Value : (object)_SpfRegH005.DT_INV;
						cmd.Parameters.Add("@p_VL_INV", System.Data.SqlDbType.Decimal).Value = _SpfRegH005.VL_INV == null ? System.DBNull.Value : (object)_SpfRegH005.VL_INV;
						cmd.Parameters.Add("@p_MOT_INV", System.Data.SqlDbType.NVarChar, 2).Value = _SpfRegH005.MOT_INV == null ? System.DBNull.Value : (object)_SpfRegH005.MOT_INV;

						int rows = cmd.ExecuteNonQuery();

						return (rows == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegH005]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Same existence check as Alterar; returns true only when exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfRegH005ID)
		{
			if (Ler(SpfRegH005ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegH005] WHERE [dbo].[SpfRegH005].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegH005ID;

						int rows = cmd.ExecuteNonQuery();
						cmd.Connection.Close();

						return (rows == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegH005]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a single space, so it must be complete SQL text
		/// such as "WHERE ID_PAI = 7 ORDER BY LINHA". Null returns every row, and an empty list
		/// comes back when nothing matches.
		/// </summary>
		public static List<SpfRegH005> LerTodos(string whereOrder = null)
		{
			List<SpfRegH005> RetList = new List<SpfRegH005>();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = cn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegH005]";
				if (whereOrder != null) cmd.CommandText += " " + whereOrder;
				SqlDataAdapter SpfRegH005DA = new SqlDataAdapter(cmd);

				SpfRegH005DA.Fill(ds);
				cmd.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					RetList.Add(ParseSpfRegH005(row));
				}


			}
			return RetList;
		}

        /// <summary>
        /// Counts every row of the table with no filter; for example, a table holding 3 rows
        /// returns 3.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();

                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegH005]";

                // COUNT(*) returns an SQL int, so ExecuteScalar boxes an Int32 and the direct cast
                // to int is valid.
                int result = (int)cmd.ExecuteScalar();

                cmd.Connection.Close();

                return result;
            }
        }
    }
}
