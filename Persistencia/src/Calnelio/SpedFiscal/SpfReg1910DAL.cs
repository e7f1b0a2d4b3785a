/*
 * Reads and writes [dbo].[SpfReg1910] rows as SpfReg1910 objects through static methods. Each
 * method opens and disposes its own SqlConnection built from
 * Modelo.Configuracao.RegraNegocio.Conexao. Ler and LerTodos pass rows through ParseSpfReg1910,
 * and Incluir returns the generated identity. Alterar and Excluir call Ler first and return false
 * when the ID is absent. The two dates travel as DateTime?, with DBNull on the database side
 * standing for null in both directions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1910DAL
	{
		public static SpfReg1910 ParseSpfReg1910(DataRow row)
		{
			System.DateTime? vDT_INI = null;
			// Each date is checked with IsNull before parsing, because DBNull.ToString() gives an
			// empty string that DateTime.Parse would reject. A stored value makes a round trip
			// through its text form under the current culture.
			if (!row.IsNull("DT_INI")) vDT_INI = DateTime.Parse(row["DT_INI"].ToString());
			System.DateTime? vDT_FIN = null;
			if (!row.IsNull("DT_FIN")) vDT_FIN = DateTime.Parse(row["DT_FIN"].ToString());
			SpfReg1910 m = new SpfReg1910();
			m.ID = long.Parse(row["ID"].ToString());
			m.ID_PAI = long.Parse(row["ID_PAI"].ToString());
			m.LINHA = long.Parse(row["LINHA"].ToString());
			m.HASH = long.Parse(row["HASH"].ToString());
			// A NULL REG reads back as an empty string, not null.
			m.REG = row["REG"].ToString();
			m.DT_INI = vDT_INI;
			m.DT_FIN = vDT_FIN;
			return m;
		}

		/// <summary>
		/// Inserts all columns except ID and returns the identity. The passed object keeps ID 0, so
		/// set it from the result before updating.
		/// </summary>
		public static long Incluir(SpfReg1910 _SpfReg1910)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1910]
					(
						[dbo].[SpfReg1910].[ID_PAI],
						[dbo].[SpfReg1910].[LINHA],
						[dbo].[SpfReg1910].[HASH],
						[dbo].[SpfReg1910].[REG],
						[dbo].[SpfReg1910].[DT_INI],
						[dbo].[SpfReg1910].[DT_FIN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INI,
						@p_DT_FIN
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1910.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1910.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1910.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1910.REG != null) ? _SpfReg1910.REG : (object)DBNull.Value;
						// SqlDbType.Date sends only the day part, so any time of day on DT_INI or
						// DT_FIN is not stored. A DateTime? without a value is sent as DBNull.
						cmd.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (!_SpfReg1910.DT_INI.HasValue) ? (object)DBNull.Value : (object)_SpfReg1910.DT_INI;
						cmd.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (!_SpfReg1910.DT_FIN.HasValue) ? (object)DBNull.Value : (object)_SpfReg1910.DT_FIN;
						object res = cmd.ExecuteScalar();
						// The query converts scope_identity() to bigint so that this unboxing cast
						// to long succeeds.
						return (long)res;
					}
					catch (Exception e) { throw new Exception("[dbo].[SpfReg1910]DAL - Falha na inclusão no banco. \n" + e.Message); }
				}
			}
		}

		/// <summary>
		/// Returns the parsed row with this ID, or null when no row matches.
		/// </summary>
		public static SpfReg1910 Ler(long SpfReg1910ID)
		{
			SpfReg1910 m = new SpfReg1910();
			DataSet dt = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1910] WHERE [dbo].[SpfReg1910].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1910ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					cmd.Connection.Close();
					if (dt.Tables[0].Rows.Count == 0) return null;
					m = ParseSpfReg1910(dt.Tables[0].Rows[0]);
					return m;
				}
			}
		}

		/// <summary>
		/// Overwrites every column of the matching row from the object, so null properties clear
		/// their columns. False means either that Ler found no row or that the UPDATE affected a
		/// count other than one.
		/// </summary>
		public static bool Alterar(SpfReg1910 _SpfReg1910)
		{
			if (Ler(_SpfReg1910.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1910]
					SET
						[dbo].[SpfReg1910].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1910].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1910].[HASH] = @p_HASH,
						[dbo].[SpfReg1910].[REG] = @p_REG,
						[dbo].[SpfReg1910].[DT_INI] = @p_DT_INI,
						[dbo].[SpfReg1910].[DT_FIN] = @p_DT_FIN
					WHERE [dbo].[SpfReg1910].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1910.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1910.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1910.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1910.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1910.REG != null) ? _SpfReg1910.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (!_SpfReg1910.DT_INI.HasValue) ? (object)DBNull.Value : (object)_SpfReg1910.DT_INI;
							cmd.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (!_SpfReg1910.DT_FIN.HasValue) ? (object)DBNull.Value : (object)_SpfReg1910.DT_FIN;
							int rows = cmd.ExecuteNonQuery();
							return (rows == 1);
						}
						catch (Exception e) { throw new Exception("[dbo].[SpfReg1910]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row only after Ler confirms it exists. The check and the DELETE use separate
		/// connections, so a row removed in between makes this return false through the row count.
		/// </summary>
		public static bool Excluir(long SpfReg1910ID)
		{
			if (Ler(SpfReg1910ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg1910] WHERE [dbo].[SpfReg1910].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1910ID;
							int rows = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (rows == 1);
						}
						catch (Exception e) { throw new Exception("[dbo].[SpfReg1910]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder, when given, is appended after a space as raw SQL, such as "WHERE ID_PAI =
		/// 3". A null value returns every row, and no matches give an empty list rather than null.
		/// </summary>
		public static List<SpfReg1910> LerTodos(string whereOrder = null)
		{
			List<SpfReg1910> I = new List<SpfReg1910>();
			DataSet dt = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1910]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					cmd.Connection.Close();
					foreach (DataRow row in dt.Tables[0].Rows)
					{
						I.Add(ParseSpfReg1910(row));
					}
					return I;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1910]";
					// COUNT(*) yields an int, so this unboxing cast matches the scalar's type.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
