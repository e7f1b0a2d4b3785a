/*
 * Maps rows of the SpfRegC595 table to SpfRegC595 objects through static ADO.NET calls. Each call
 * opens its own SqlConnection from RegraNegocio.Conexao and disposes it when its using block ends.
 * Reads fill a DataSet and pass each row to ParseSpfRegC595, so Ler and LerTodos share one
 * mapping. Alterar and Excluir call Ler first and write only when the ID is found. Failures in the
 * write methods are rethrown as a plain Exception carrying the table name and the original
 * message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC595DAL
	{
		/// <summary>
		/// Has no null handling: the string columns go through ToString, so a NULL in COD_OBS or
		/// TXT_COMPL does not come back as null. The four numeric columns are assumed non-null.
		/// </summary>
		public static SpfRegC595 ParseSpfRegC595(DataRow row)
		{
			//cria o objeto 
			SpfRegC595 _SpfRegC595 = new SpfRegC595
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OBS = row["COD_OBS"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString()
			};
			return _SpfRegC595;
		}
		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns that new ID.
		/// </summary>
		public static long Incluir(SpfRegC595 _SpfRegC595)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					try
					{

						// The SELECT in the same batch reads the identity this INSERT created.
						// CONVERT to bigint makes the scalar a boxed long, so the (long) cast
						// below can unbox it instead of failing on a decimal.
						com.CommandText = @"INSERT INTO [dbo].[SpfRegC595]
					(
						[dbo].[SpfRegC595].[ID_PAI],
						[dbo].[SpfRegC595].[LINHA],
						[dbo].[SpfRegC595].[HASH],
						[dbo].[SpfRegC595].[REG],
						[dbo].[SpfRegC595].[COD_OBS],
						[dbo].[SpfRegC595].[TXT_COMPL]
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
						com.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC595.ID_PAI;
						com.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC595.LINHA;
						com.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC595.HASH;
						// The parameters are declared as VarChar with sizes 4, 6 and 255; null
						// strings are sent as DBNull.Value.
						com.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC595.REG == null) ? (object)DBNull.Value : _SpfRegC595.REG;
						com.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (_SpfRegC595.COD_OBS == null) ? (object)DBNull.Value : _SpfRegC595.COD_OBS;
						com.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegC595.TXT_COMPL == null) ? (object)DBNull.Value : _SpfRegC595.TXT_COMPL;
						
						object objret = com.ExecuteScalar();
						return (long)objret;
					}
					catch (Exception ex)
					{
						// Only the message text of the caught error is kept in the new exception.
						throw new Exception("[dbo].[SpfRegC595]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID; TOP 1 limits the read to one row.
		/// </summary>
		public static SpfRegC595 Ler(long SpfRegC595ID)
		{
			SpfRegC595 _SpfRegC595 = new SpfRegC595();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC595] WHERE [dbo].[SpfRegC595].[ID] = @p_ID";

					com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC595ID;
				
					SqlDataAdapter da = new SqlDataAdapter(com);
					da.Fill(ds);
					// The DataSet already holds the rows, so the connection can close before they
					// are checked.
					com.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC595 = ParseSpfRegC595(ds.Tables[0].Rows[0]);
					return _SpfRegC595;
				}
			}
		}

		/// <summary>
		/// Returns false, with no UPDATE sent, when Ler finds no row for _SpfRegC595.ID. Otherwise
		/// every column except ID is replaced with the object's values.
		/// </summary>
		public static bool Alterar(SpfRegC595 _SpfRegC595)
		{
			if (Ler(_SpfRegC595.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand com = new SqlCommand())
					{
						com.Connection = con;
						com.Connection.Open();
						try
						{
							com.CommandText = @"UPDATE [dbo].[SpfRegC595]
					SET
						[dbo].[SpfRegC595].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC595].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC595].[HASH] = @p_HASH,
						[dbo].[SpfRegC595].[REG] = @p_REG,
						[dbo].[SpfRegC595].[COD_OBS] = @p_COD_OBS,
						[dbo].[SpfRegC595].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegC595].[ID] = @p_ID";
							com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC595.ID;
							com.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC595.ID_PAI;
							com.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC595.LINHA;
							com.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC595.HASH;
							com.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC595.REG == null) ? (object)DBNull.Value : _SpfRegC595.REG;
							com.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (_SpfRegC595.COD_OBS == null) ? (object)DBNull.Value : _SpfRegC595.COD_OBS;
							com.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegC595.TXT_COMPL == null) ? (object)DBNull.Value : _SpfRegC595.TXT_COMPL;
							
							int _regafetados = com.ExecuteNonQuery();

							// True only for exactly one affected row; a row removed after the Ler
							// check gives 0 and false.
							return _regafetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC595]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID only after Ler finds the row. Returns false when it is missing and true
		/// when exactly one row goes.
		/// </summary>
		public static bool Excluir(long SpfRegC595ID)
		{
			if (Ler(SpfRegC595ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand com = new SqlCommand())
					{
						com.Connection = con;
						com.Connection.Open();
						try
						{
							com.CommandText = "DELETE FROM [dbo].[SpfRegC595] WHERE [dbo].[SpfRegC595].[ID] = @p_ID";
							com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC595ID;
							int _regafetados = com.ExecuteNonQuery();
							con.Close();

							return _regafetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC595]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space and must be complete SQL text, such as a
		/// WHERE and/or ORDER BY clause. Null reads every row. The returned list may be empty but
		/// is never null.
		/// </summary>
		public static List<SpfRegC595> LerTodos(string whereOrder = null)
		{
			List<SpfRegC595> lista = new List<SpfRegC595>();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT * FROM [dbo].[SpfRegC595]";
					if (whereOrder != null)
						com.CommandText += " " + whereOrder;
					
					SqlDataAdapter da = new SqlDataAdapter(com);
					da.Fill(ds);
					com.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfRegC595(row));
					}
					return lista;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC595]";
					// COUNT(*) returns an int, so the ExecuteScalar result unboxes directly with
					// (int).
					int count = (int)com.ExecuteScalar();

					com.Connection.Close();
					return count;
				}
			}
		}
	}
}
