/*
 * Reads and writes the SpfRegC195 table for SpfRegC195 objects through static methods, each
 * opening and disposing its own connection from RegraNegocio.Conexao. ParseSpfRegC195 converts a
 * DataRow for Ler and LerTodos. Incluir returns the new identity, and Alterar and Excluir look the
 * row up with Ler before changing it.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC195DAL
    {
		/// <summary>
		/// Essa classe deve ser sobreposta na Models\Calnelio\SpedFiscalBll\SpfRegC195.cs
		/// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
		/// Para que o partialclass assuma a sobreescrita do metodo Parse().
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static SpfRegC195 ParseSpfRegC195(DataRow row)
		{
			// The ID, ID_PAI, LINHA and HASH columns must be non-NULL or long.Parse throws
			// FormatException. The text columns go through ToString, so a NULL REG, COD_OBS or
			// TXT_COMPL comes back as an empty string rather than null.
			SpfRegC195 x = new SpfRegC195
			{				
				ID						= long.Parse(row["ID"].ToString()),				
				ID_PAI					= long.Parse(row["ID_PAI"].ToString()),				
				LINHA					= long.Parse(row["LINHA"].ToString()),				
				HASH					= long.Parse(row["HASH"].ToString()),				
				REG						= row["REG"].ToString(),				
				COD_OBS					= row["COD_OBS"].ToString(),				
				TXT_COMPL				= row["TXT_COMPL"].ToString()				
			};

			return x;
		}

		public static long Incluir(SpfRegC195 _SpfRegC195)
		{
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					try
					{
						// The identity comes back through SCOPE_IDENTITY converted to bigint, so
						// ExecuteScalar yields a boxed long for the cast below.
						comm.CommandText = @"INSERT INTO [dbo].[SpfRegC195]
					(
						[dbo].[SpfRegC195].[ID_PAI],
						[dbo].[SpfRegC195].[LINHA],
						[dbo].[SpfRegC195].[HASH],
						[dbo].[SpfRegC195].[REG],
						[dbo].[SpfRegC195].[COD_OBS],
						[dbo].[SpfRegC195].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OBS,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC195.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC195.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC195.HASH;
						// Null strings are stored as NULL through DBNull; the sizes 4, 6 and 255
						// cap how many characters of REG, COD_OBS and TXT_COMPL are sent.
						comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC195.REG ?? DBNull.Value;
						comm.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (object)_SpfRegC195.COD_OBS ?? DBNull.Value;
						comm.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (object)_SpfRegC195.TXT_COMPL ?? DBNull.Value;

						return (long)comm.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// Errors from the insert or the identity cast are rethrown as a plain
						// Exception with the table name and the original message only.
						throw new Exception("[dbo].[SpfRegC195]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Yields null when no row has this ID, otherwise the row parsed by ParseSpfRegC195.
		/// </summary>
		public static SpfRegC195 Ler(long SpfRegC195ID)
		{
			SpfRegC195 obj = new SpfRegC195();
			DataSet ds = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC195] WHERE [dbo].[SpfRegC195].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC195ID;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					// Fill keeps the explicitly opened connection open, hence the Close; Tables[0]
					// exists even when empty, which the Count check relies on.
					da.Fill(ds);
					conn.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					obj = ParseSpfRegC195(ds.Tables[0].Rows[0]);
					return obj;
				}
			}
		}

		/// <summary>
		/// Every column but ID is overwritten from the object. A missing row gives false without
		/// running the UPDATE.
		/// </summary>
		public static bool Alterar(SpfRegC195 _SpfRegC195)
		{
			if (Ler(_SpfRegC195.ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfRegC195]
					SET
						[dbo].[SpfRegC195].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC195].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC195].[HASH] = @p_HASH,
						[dbo].[SpfRegC195].[REG] = @p_REG,
						[dbo].[SpfRegC195].[COD_OBS] = @p_COD_OBS,
						[dbo].[SpfRegC195].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegC195].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC195.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC195.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC195.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC195.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC195.REG ?? DBNull.Value;
							comm.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (object)_SpfRegC195.COD_OBS ?? DBNull.Value;
							comm.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (object)_SpfRegC195.TXT_COMPL ?? DBNull.Value;

							int ret = comm.ExecuteNonQuery();

							// True only when exactly one row changed; 0 rows, as when the row
							// vanished after the Ler check, gives false.
							return ret == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC195]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A missing ID returns false without running the DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC195ID)
		{
			if (Ler(SpfRegC195ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = "DELETE FROM [dbo].[SpfRegC195] WHERE [dbo].[SpfRegC195].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC195ID;
							int ret = comm.ExecuteNonQuery();
							conn.Close();

							// Exactly one deleted row gives true; any other count gives false.
							return ret == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC195]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		public static List<SpfRegC195> LerTodos(string whereOrder = null)
		{
			List<SpfRegC195> objLista = new List<SpfRegC195>();
			DataSet ds = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT * FROM [dbo].[SpfRegC195]";
					// The clause is appended as plain text, e.g. "ORDER BY LINHA" gives SELECT *
					// FROM [dbo].[SpfRegC195] ORDER BY LINHA. With null, every row of the table is
					// listed.
					if (whereOrder != null) comm.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					conn.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objLista.Add(ParseSpfRegC195(row));
					}
					return objLista;
				}
			}
		}

		public static int LerCount()
		{
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC195]";
					// The unboxing cast to int works because COUNT(*) returns a SQL int.
					int ret = (int)comm.ExecuteScalar();
					conn.Close();
					return ret;
				}
			}
		}
	}
}
