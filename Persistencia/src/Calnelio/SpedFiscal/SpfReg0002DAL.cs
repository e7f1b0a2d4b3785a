/*
 * Moves SpfReg0002 objects to and from the SpfReg0002 table through static methods, each opening
 * and disposing its own connection from RegraNegocio.Conexao. ParseSpfReg0002 is the single
 * row-to-object step behind Ler and LerTodos. Alterar and Excluir first call Ler to confirm the ID
 * exists, then issue their write on a second connection. Calls share no state and can run in any
 * order.
 */
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0002DAL
	{

		/// <summary>
		/// All six columns must be present. ID, ID_PAI, LINHA and HASH are parsed from their text
		/// form, so a NULL in any of them throws FormatException. A NULL REG or CLAS_ESTAB_IND
		/// becomes an empty string.
		/// </summary>
		public static SpfReg0002 ParseSpfReg0002(DataRow row)
		{
			SpfReg0002 m_SpfReg0002 = new SpfReg0002()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString() ,
				CLAS_ESTAB_IND = row["CLAS_ESTAB_IND"].ToString() ,
			};
			return m_SpfReg0002;
		}
		
		/// <summary>
		/// Sends every field but ID and returns the identity value the database assigned to the new
		/// row. The argument's ID property is left as it was.
		/// </summary>
		public static long Incluir(SpfReg0002 _SpfReg0002)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch, so ExecuteScalar returns the
						// new key. The CONVERT to bigint is what makes the (long) unbox below
						// succeed, since SCOPE_IDENTITY alone is numeric.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg0002]
					(
						[dbo].[SpfReg0002].[ID_PAI],
						[dbo].[SpfReg0002].[LINHA],
						[dbo].[SpfReg0002].[HASH],
						[dbo].[SpfReg0002].[REG],
						[dbo].[SpfReg0002].[CLAS_ESTAB_IND]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CLAS_ESTAB_IND
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0002.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0002.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0002.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0002.REG != null ? (object)_SpfReg0002.REG : DBNull.Value;
						// A null string becomes DBNull, storing NULL. The sizes 4 and 2 make
						// SqlParameter cut longer values; for example, a three-character
						// classification is sent as its first two characters.
						cmd.Parameters.Add("@p_CLAS_ESTAB_IND", SqlDbType.VarChar, 2).Value = _SpfReg0002.CLAS_ESTAB_IND != null ? (object)_SpfReg0002.CLAS_ESTAB_IND : DBNull.Value;
						object result = cmd.ExecuteScalar();
						return (long)result;
					}
					catch (Exception E)
					{
						// The original exception is not attached; only its message is appended to
						// the new one. Open sits before the try, so connection failures are not
						// wrapped.
						throw new Exception("[dbo].[SpfReg0002]DAL - Falha na inclusão no banco. \n" + E.Message);
					}
				}
			}
		}

		/// <summary>
		/// Fetches at most one row by ID and returns null when the table has none with that ID.
		/// </summary>
		public static SpfReg0002 Ler(long SpfReg0002ID)
		{
			SpfReg0002 m_SpfReg0002 = new SpfReg0002();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0002] WHERE [dbo].[SpfReg0002].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0002ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;
					m_SpfReg0002 = ParseSpfReg0002(ds.Tables[0].Rows[0]);
					return m_SpfReg0002;
				}
			}
		}
		
		/// <summary>
		/// Writes every column of the row matching the object's ID. Returns false when Ler finds no
		/// such row, without sending the UPDATE. Otherwise returns true only if exactly one row
		/// changed.
		/// </summary>
		public static bool Alterar(SpfReg0002 _SpfReg0002)
		{
			if (Ler(_SpfReg0002.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg0002]
					SET
						[dbo].[SpfReg0002].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0002].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0002].[HASH] = @p_HASH,
						[dbo].[SpfReg0002].[REG] = @p_REG,
						[dbo].[SpfReg0002].[CLAS_ESTAB_IND] = @p_CLAS_ESTAB_IND
					WHERE [dbo].[SpfReg0002].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0002.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0002.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0002.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0002.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0002.REG != null ? (object)_SpfReg0002.REG : DBNull.Value;
							cmd.Parameters.Add("@p_CLAS_ESTAB_IND", SqlDbType.VarChar, 2).Value = _SpfReg0002.CLAS_ESTAB_IND != null ? (object)_SpfReg0002.CLAS_ESTAB_IND : DBNull.Value;
							int x = cmd.ExecuteNonQuery();
							return x == 1 ? true : false;
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfReg0002]DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns false for an unknown ID after the Ler check. Otherwise deletes the row and
		/// returns true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg0002ID)
		{
			if (Ler(SpfReg0002ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0002] WHERE [dbo].[SpfReg0002].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0002ID;
							int x = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return x == 1 ? true : false;
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfReg0002]DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is concatenated raw after a single space, so the caller supplies the full
		/// clause. For example, "WHERE ID_PAI = 7" returns only children of parent 7. Null reads
		/// the whole table, and an empty result gives an empty list.
		/// </summary>
		public static List<SpfReg0002> LerTodos(string whereOrder = null)
		{
			List<SpfReg0002> lista = new List<SpfReg0002>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0002]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfReg0002(row));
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
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0002]";
					// COUNT(*) is typed int in SQL Server, so ExecuteScalar returns a boxed Int32
					// and this cast succeeds.
					int result = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return result;
				}
			}
		}
	}
}
