/*
 * Maps rows of [dbo].[SpfReg1900] to SpfReg1900 objects through static methods for insert, read,
 * update, delete, list and count. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it when done. Every read path passes
 * DataRow values through ParseSpfReg1900, so the column-to-property rules live in one place.
 * Alterar and Excluir first call Ler to confirm the row exists, so a missing ID yields false
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1900DAL
	{
		/// <summary>
		/// Builds the object by converting each column through its string form. ID, ID_PAI, LINHA
		/// and HASH must hold numbers: a DBNull becomes an empty string, which long.Parse rejects
		/// with a FormatException. For the text columns a DBNull also becomes an empty string, so a
		/// REG stored as NULL reads back as "" rather than null.
		/// </summary>
		public static SpfReg1900 ParseSpfReg1900(DataRow row)
		{
			SpfReg1900 m = new SpfReg1900();
			m.ID = long.Parse(row["ID"].ToString());
			m.ID_PAI = long.Parse(row["ID_PAI"].ToString());
			m.LINHA = long.Parse(row["LINHA"].ToString());
			m.HASH = long.Parse(row["HASH"].ToString());
			m.REG = row["REG"].ToString();
			m.IND_APUR_ICMS = row["IND_APUR_ICMS"].ToString();
			m.DESCR_COMPL_OUT_APUR = row["DESCR_COMPL_OUT_APUR"].ToString();
			return m;
		}

		/// <summary>
		/// Inserts every column except ID and returns the identity the database generated. The
		/// caller's object keeps its old ID, so copy the result into ID before passing the object
		/// to Alterar.
		/// </summary>
		public static long Incluir(SpfReg1900 _SpfReg1900)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					// Open runs before the try, so a connection failure surfaces as the original
					// exception. Only failures inside the try are rethrown with the table-tagged
					// message.
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity() sees
						// this insert. Converting it to bigint lets the (long) unboxing cast below
						// succeed.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1900]
					(
						[dbo].[SpfReg1900].[ID_PAI],
						[dbo].[SpfReg1900].[LINHA],
						[dbo].[SpfReg1900].[HASH],
						[dbo].[SpfReg1900].[REG],
						[dbo].[SpfReg1900].[IND_APUR_ICMS],
						[dbo].[SpfReg1900].[DESCR_COMPL_OUT_APUR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_APUR_ICMS,
						@p_DESCR_COMPL_OUT_APUR
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1900.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1900.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1900.HASH;
						// A null string is sent as DBNull.Value so the column stores NULL. The
						// (object) cast gives the conditional a common type for string and DBNull.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1900.REG != null) ? _SpfReg1900.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_APUR_ICMS", SqlDbType.VarChar, 1).Value = (_SpfReg1900.IND_APUR_ICMS != null) ? _SpfReg1900.IND_APUR_ICMS : (object)DBNull.Value;
						cmd.Parameters.Add("@p_DESCR_COMPL_OUT_APUR", SqlDbType.VarChar, 255).Value = (_SpfReg1900.DESCR_COMPL_OUT_APUR != null) ? _SpfReg1900.DESCR_COMPL_OUT_APUR : (object)DBNull.Value;
						object res = cmd.ExecuteScalar();
						return (long)res;
					}
					catch (Exception e) { throw new Exception("[dbo].[SpfReg1900]DAL - Falha na inclusão no banco. \n" + e.Message); }
				}
			}
		}

		/// <summary>
		/// Returns the row with this ID parsed by ParseSpfReg1900, or null when none matches.
		/// Alterar and Excluir rely on that null to decide whether to proceed.
		/// </summary>
		public static SpfReg1900 Ler(long SpfReg1900ID)
		{
			SpfReg1900 m = new SpfReg1900();
			DataSet dt = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1900] WHERE [dbo].[SpfReg1900].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1900ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					cmd.Connection.Close();
					if (dt.Tables[0].Rows.Count == 0) return null;
					m = ParseSpfReg1900(dt.Tables[0].Rows[0]);
					return m;
				}
			}
		}

		/// <summary>
		/// Rewrites every column of the matching row, and a null string property sets its column to
		/// NULL, so pass a fully loaded object. Returns false when Ler finds no row, and true only
		/// when exactly one row was updated.
		/// </summary>
		public static bool Alterar(SpfReg1900 _SpfReg1900)
		{
			if (Ler(_SpfReg1900.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1900]
					SET
						[dbo].[SpfReg1900].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1900].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1900].[HASH] = @p_HASH,
						[dbo].[SpfReg1900].[REG] = @p_REG,
						[dbo].[SpfReg1900].[IND_APUR_ICMS] = @p_IND_APUR_ICMS,
						[dbo].[SpfReg1900].[DESCR_COMPL_OUT_APUR] = @p_DESCR_COMPL_OUT_APUR
					WHERE [dbo].[SpfReg1900].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1900.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1900.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1900.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1900.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1900.REG != null) ? _SpfReg1900.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_APUR_ICMS", SqlDbType.VarChar, 1).Value = (_SpfReg1900.IND_APUR_ICMS != null) ? _SpfReg1900.IND_APUR_ICMS : (object)DBNull.Value;
							cmd.Parameters.Add("@p_DESCR_COMPL_OUT_APUR", SqlDbType.VarChar, 255).Value = (_SpfReg1900.DESCR_COMPL_OUT_APUR != null) ? _SpfReg1900.DESCR_COMPL_OUT_APUR : (object)DBNull.Value;
							int rows = cmd.ExecuteNonQuery();
							return (rows == 1);
						}
						catch (Exception e) { throw new Exception("[dbo].[SpfReg1900]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID. Returns false when Ler finds nothing, and otherwise reports whether
		/// exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg1900ID)
		{
			if (Ler(SpfReg1900ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg1900] WHERE [dbo].[SpfReg1900].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1900ID;
							int rows = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (rows == 1);
						}
						catch (Exception e) { throw new Exception("[dbo].[SpfReg1900]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}
			return false;
		}

		public static List<SpfReg1900> LerTodos(string whereOrder = null)
		{
			List<SpfReg1900> I = new List<SpfReg1900>();
			DataSet dt = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1900]";
					// whereOrder is appended verbatim after one space, so it must be complete SQL.
					// For example, "WHERE ID_PAI = 7 ORDER BY LINHA" yields SELECT * FROM
					// [dbo].[SpfReg1900] WHERE ID_PAI = 7 ORDER BY LINHA.
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					cmd.Connection.Close();
					foreach (DataRow row in dt.Tables[0].Rows)
					{
						I.Add(ParseSpfReg1900(row));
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
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1900]";
					// COUNT(*) comes back as an int, which is why this direct unboxing cast works.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
