/*
 * Reads and writes SpfReg0206 rows with one short-lived SQL Server connection per call. Ler and
 * LerTodos share ParseSpfReg0206 to map rows. Alterar and Excluir call Ler first, so an unknown ID
 * yields false before any change is sent. Incluir returns the identity the database assigns.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0206DAL
	{
		#region Parse

		/// <summary>
		/// ID_PAI, LINHA and HASH must parse as long or the call throws. NULL in REG or COD_COMB
		/// comes back as an empty string, since DBNull.ToString() is empty.
		/// </summary>
		public static SpfReg0206 ParseSpfReg0206(DataRow row)
		{

			SpfReg0206 _SpfReg0206 = new SpfReg0206
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_COMB = row["COD_COMB"].ToString()
			};

			return _SpfReg0206;
		}

		#endregion

		#region Métodos

		/// <summary>
		/// Writes every column but ID and returns the new identity. The passed object's ID is left
		/// unchanged.
		/// </summary>
		public static long Incluir(SpfReg0206 _SpfReg0206)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();

					try
					{
						// The bigint CONVERT makes the scalar a boxed long. Raw scope_identity is
						// numeric, and the (long) unboxing would throw on it.
						cmm.CommandText = @"INSERT INTO [dbo].[SpfReg0206]
					(
						[dbo].[SpfReg0206].[ID_PAI],
						[dbo].[SpfReg0206].[LINHA],
						[dbo].[SpfReg0206].[HASH],
						[dbo].[SpfReg0206].[REG],
						[dbo].[SpfReg0206].[COD_COMB]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_COMB
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0206.ID_PAI;
						cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0206.LINHA;
						cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0206.HASH;
						// Null strings go as DBNull. Longer strings are cut by SqlParameter to the
						// declared size, 4 for REG and 255 for COD_COMB.
						cmm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0206.REG ?? (object)DBNull.Value;
						cmm.Parameters.Add("@p_COD_COMB", SqlDbType.VarChar, 255).Value = _SpfReg0206.COD_COMB ?? (object)DBNull.Value;
						object obj = cmm.ExecuteScalar();

						return (long)obj;
					}
					catch (Exception ex)
					{
						// Errors inside the try become a plain Exception holding this prefix and
						// the inner message. Errors from Open above are not wrapped.
						throw new Exception("[dbo].[SpfReg0206]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the first row with that ID, or null if there is none.
		/// </summary>
		public static SpfReg0206 Ler(long SpfReg0206ID)
		{
			SpfReg0206 _SPF_REG_0206 = new SpfReg0206();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{

					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0206] WHERE [dbo].[SpfReg0206].[ID] = @p_ID";
					cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0206ID;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					// Fill does not close a connection that was already open, hence the explicit
					// Close.
					cmm.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					_SPF_REG_0206 = ParseSpfReg0206(ds.Tables[0].Rows[0]);
					return _SPF_REG_0206;
				}
			}
		}

		/// <summary>
		/// Replaces all columns of the row matching the object's ID. Returns true only when exactly
		/// one row was updated, and false if Ler found nothing.
		/// </summary>
		public static bool Alterar(SpfReg0206 _SpfReg0206)
		{
			if (SpfReg0206DAL.Ler(_SpfReg0206.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = @"UPDATE [dbo].[SpfReg0206]
					SET
						[dbo].[SpfReg0206].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0206].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0206].[HASH] = @p_HASH,
						[dbo].[SpfReg0206].[REG] = @p_REG,
						[dbo].[SpfReg0206].[COD_COMB] = @p_COD_COMB
					WHERE [dbo].[SpfReg0206].[ID] = @p_ID";

							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0206.ID;
							cmm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0206.ID_PAI;
							cmm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0206.LINHA;
							cmm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0206.HASH;
							cmm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0206.REG ?? (object)DBNull.Value;
							cmm.Parameters.Add("@p_COD_COMB", SqlDbType.VarChar, 255).Value = _SpfReg0206.COD_COMB ?? (object)DBNull.Value;

							int RESULT = cmm.ExecuteNonQuery();

							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0206]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the row with that ID if Ler finds it. Returns true only when one row is deleted.
		/// </summary>
		public static bool Excluir(long SpfReg0206ID)
		{
			if (SpfReg0206DAL.Ler(SpfReg0206ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmm = new SqlCommand())
					{
						cmm.Connection = conn;
						cmm.Connection.Open();
						try
						{
							cmm.CommandText = "DELETE FROM [dbo].[SpfReg0206] WHERE [dbo].[SpfReg0206].[ID] = @p_ID";
							cmm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0206ID;

							int RESULT = cmm.ExecuteNonQuery();
							cmm.Connection.Close();
							return RESULT == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0206]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is pasted after the table name with a single space, so it must be valid SQL
		/// in that position, such as 'WHERE ID_PAI = 3'. Null returns every row.
		/// </summary>
		public static List<SpfReg0206> LerTodos(string whereOrder = null)
		{
			List<SpfReg0206> _SPF_REG_0206 = new List<SpfReg0206>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT * FROM [dbo].[SpfReg0206]";

					if (whereOrder != null)
						cmm.CommandText += " " + whereOrder;


					SqlDataAdapter da = new SqlDataAdapter(cmm);
					da.Fill(ds);
					cmm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						SpfReg0206 x = ParseSpfReg0206(row);
						_SPF_REG_0206.Add(x);
					}
					return _SPF_REG_0206;
				}
			}
		}


		/// <summary>
		/// The (int) unboxing matches COUNT(*), which SQL Server returns as int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmm = new SqlCommand())
				{
					cmm.Connection = conn;
					cmm.Connection.Open();
					cmm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0206]";
					var obj = (int)cmm.ExecuteScalar();
					cmm.Connection.Close();
					return obj;
				}
			}
		}
		#endregion
	}
}
