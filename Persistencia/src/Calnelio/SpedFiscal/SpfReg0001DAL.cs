/*
 * Maps rows of the SpfReg0001 table to SpfReg0001 objects and back through static methods, each
 * opening its own connection from RegraNegocio.Conexao and disposing it on exit. Ler and LerTodos
 * both build objects through ParseSpfReg0001. Alterar and Excluir call Ler first as an existence
 * check, so a successful write costs two round trips. No state is kept between calls.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0001DAL
	{

		/// <summary>
		/// The row must hold all six columns. Numeric columns go through ToString and long.Parse,
		/// so a NULL there becomes an empty string and throws FormatException. A NULL REG or
		/// IND_MOV comes back as an empty string, not null.
		/// </summary>
		public static SpfReg0001 ParseSpfReg0001(DataRow row)
		{
			SpfReg0001 m_SpfReg0001 = new SpfReg0001()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString() ,
				IND_MOV = row["IND_MOV"].ToString() ,
			};
			return m_SpfReg0001;
		}
		
		/// <summary>
		/// Inserts every field except ID and returns the key the database generated. The passed
		/// object's ID is neither read nor updated.
		/// </summary>
		public static long Incluir(SpfReg0001 _SpfReg0001)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// SCOPE_IDENTITY yields a numeric value. Converting it to bigint lets the
						// boxed result unbox as long below; without it the cast would throw
						// InvalidCastException.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0001]
					(
						[dbo].[SpfReg0001].[ID_PAI],
						[dbo].[SpfReg0001].[LINHA],
						[dbo].[SpfReg0001].[HASH],
						[dbo].[SpfReg0001].[REG],
						[dbo].[SpfReg0001].[IND_MOV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0001.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0001.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0001.HASH;
						// A null string is sent as DBNull so the column stores NULL. With the
						// declared sizes (4 here, 1 for IND_MOV), SqlParameter cuts longer values
						// to that length.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0001.REG != null ? (object)_SpfReg0001.REG : DBNull.Value;
						cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfReg0001.IND_MOV != null ? (object)_SpfReg0001.IND_MOV : DBNull.Value;
						object result = cmd.ExecuteScalar();
						return (long)result;
					}
					catch (Exception E)
					{
						// Only the inner message is carried into the new exception. Errors from
						// Open, which runs before the try, propagate unwrapped.
						throw new Exception("[dbo].[SpfReg0001]DAL - Falha na inclusão no banco. \n" + E.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none matches. The empty instance created
		/// first is never returned.
		/// </summary>
		public static SpfReg0001 Ler(long SpfReg0001ID)
		{
			SpfReg0001 m_SpfReg0001 = new SpfReg0001();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0001] WHERE [dbo].[SpfReg0001].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0001ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;
					m_SpfReg0001 = ParseSpfReg0001(ds.Tables[0].Rows[0]);
					return m_SpfReg0001;
				}
			}
		}
		
		/// <summary>
		/// Updates all columns of the row with the object's ID and returns true only when exactly
		/// one row was affected. If Ler finds no such row, it returns false without sending the
		/// UPDATE.
		/// </summary>
		public static bool Alterar(SpfReg0001 _SpfReg0001)
		{
			if (Ler(_SpfReg0001.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg0001]
					SET
						[dbo].[SpfReg0001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0001].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0001].[HASH] = @p_HASH,
						[dbo].[SpfReg0001].[REG] = @p_REG,
						[dbo].[SpfReg0001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfReg0001].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0001.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0001.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0001.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0001.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0001.REG != null ? (object)_SpfReg0001.REG : DBNull.Value;
							cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfReg0001.IND_MOV != null ? (object)_SpfReg0001.IND_MOV : DBNull.Value;
							int x = cmd.ExecuteNonQuery();
							return x == 1 ? true : false;
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfReg0001]DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Uses the same pre-check as Alterar. Returns false for an unknown ID; otherwise returns
		/// true only when exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfReg0001ID)
		{
			if (Ler(SpfReg0001ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0001] WHERE [dbo].[SpfReg0001].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0001ID;
							int x = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return x == 1 ? true : false;
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfReg0001]DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space, so it must be a complete SQL tail. For
		/// example, "WHERE ID_PAI = 5 ORDER BY LINHA" queries only those rows in line order. Null
		/// returns every row, and no match returns an empty list.
		/// </summary>
		public static List<SpfReg0001> LerTodos(string whereOrder = null)
		{
			List<SpfReg0001> lista = new List<SpfReg0001>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0001]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfReg0001(row));
					}
					return lista;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0001]";
					// COUNT(*) returns an SQL int, which ExecuteScalar boxes as Int32, so the
					// direct cast holds.
					int result = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return result;
				}
			}
		}


	}
}
