/*
 * Maps rows of the [dbo].[SpfRegD190] table to and from SpfRegD190 objects with plain ADO.NET
 * commands, and each method opens its own connection from RegraNegocio.Conexao. ParseSpfRegD190
 * turns one DataRow into an object and is shared by Ler and LerTodos. Alterar and Excluir call Ler
 * first and write only when the row exists. Incluir leaves ID to the database and returns the
 * generated value, and write failures are rethrown as a plain Exception that carries the table
 * name and the original message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD190DAL
	{
		#region "Metodos Staticos"

		/// <summary>
		/// Builds an SpfRegD190 from a row read with SELECT *, so the row must contain every column
		/// named here. The five decimal columns stay null when the cell is DBNull. ID, ID_PAI,
		/// LINHA and HASH are parsed unconditionally, so a NULL in any of them makes long.Parse
		/// throw. Values are parsed back from their ToString text: a cell holding 12.50 becomes the
		/// text "12.50" and then 12.50m.
		/// </summary>
		public static SpfRegD190 ParseSpfRegD190(DataRow row)
		{
			decimal? ALIQ_ICMS = null;
			if (!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? VL_OPR = null;
			if (!row.IsNull("VL_OPR")) VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
			decimal? VL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? VL_ICMS = null;
			if (!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? VL_RED_BC = null;
			if (!row.IsNull("VL_RED_BC")) VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());

			// The string columns are read with ToString, and DBNull.ToString() gives an empty
			// string. A NULL REG, CST_ICMS, CFOP or COD_OBS therefore arrives as "" rather than
			// null, and saving that object again writes "" instead of NULL.
			SpfRegD190 o = new SpfRegD190()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = ALIQ_ICMS,
				VL_OPR = VL_OPR,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS,
				VL_RED_BC = VL_RED_BC,
				COD_OBS = row["COD_OBS"].ToString()
			};
			return o;
		}

		/// <summary>
		/// Inserts the object as a new row and returns the identity value the database assigned.
		/// The ID property is neither read nor updated, so a caller that needs the new ID must take
		/// the returned value.
		/// </summary>
		public static long Incluir(SpfRegD190 _SpfRegD190)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT converts scope_identity() to bigint so that
						// ExecuteScalar yields a boxed long and the cast below succeeds; without
						// the conversion scope_identity() comes back as a decimal.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD190]
					(
						[dbo].[SpfRegD190].[ID_PAI],
						[dbo].[SpfRegD190].[LINHA],
						[dbo].[SpfRegD190].[HASH],
						[dbo].[SpfRegD190].[REG],
						[dbo].[SpfRegD190].[CST_ICMS],
						[dbo].[SpfRegD190].[CFOP],
						[dbo].[SpfRegD190].[ALIQ_ICMS],
						[dbo].[SpfRegD190].[VL_OPR],
						[dbo].[SpfRegD190].[VL_BC_ICMS],
						[dbo].[SpfRegD190].[VL_ICMS],
						[dbo].[SpfRegD190].[VL_RED_BC],
						[dbo].[SpfRegD190].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD190.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD190.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD190.HASH;
						// Null strings are sent as DBNull.Value, because a parameter whose Value
						// is null is not sent as SQL NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD190.REG != null ? _SpfRegD190.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegD190.CST_ICMS != null ? _SpfRegD190.CST_ICMS : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegD190.CFOP != null ? _SpfRegD190.CFOP : (object)DBNull.Value;
						// Nullable decimals without a value go as DBNull; one with a value boxes
						// as its underlying decimal.
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.ALIQ_ICMS;
						cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = !_SpfRegD190.VL_OPR.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_OPR;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_BC_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_ICMS;
						cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = !_SpfRegD190.VL_RED_BC.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_RED_BC;
						cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD190.COD_OBS != null ? _SpfRegD190.COD_OBS : (object)DBNull.Value;
						object obj = cmd.ExecuteScalar();
						return (long)obj;
					}
					catch (Exception e)
					{
						// Any failure, including one in parameter setup or in the cast, is
						// replaced by a plain Exception whose message puts the table name before
						// the original message. Callers receive only that text.
						throw new Exception("[dbo].[SpfRegD190]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Fetches the row with the given ID and returns it parsed, or null when no row matches.
		/// Database errors propagate unwrapped because this method has no try block.
		/// </summary>
		public static SpfRegD190 Ler(long SpfRegD190ID)
		{
			SpfRegD190 o = new SpfRegD190();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD190] WHERE [dbo].[SpfRegD190].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD190ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0) return null;
					o = SpfRegD190DAL.ParseSpfRegD190(ds.Tables[0].Rows[0]);
					return o;
				}
			}
		}

		/// <summary>
		/// Updates every column except ID on the row whose ID matches the object. An existence
		/// check through Ler runs first on its own connection, so a missing row returns false
		/// without running the UPDATE. True means exactly one row was changed.
		/// </summary>
		public static bool Alterar(SpfRegD190 _SpfRegD190)
		{
			if (SpfRegD190DAL.Ler(_SpfRegD190.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD190]
					SET
						[dbo].[SpfRegD190].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD190].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD190].[HASH] = @p_HASH,
						[dbo].[SpfRegD190].[REG] = @p_REG,
						[dbo].[SpfRegD190].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD190].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD190].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD190].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD190].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD190].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD190].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD190].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegD190].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD190.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD190.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD190.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD190.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD190.REG != null ? _SpfRegD190.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegD190.CST_ICMS != null ? _SpfRegD190.CST_ICMS : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegD190.CFOP != null ? _SpfRegD190.CFOP : (object)DBNull.Value;
							cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.ALIQ_ICMS;
							cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = !_SpfRegD190.VL_OPR.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_OPR;
							cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_BC_ICMS;
							cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD190.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_ICMS;
							cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = !_SpfRegD190.VL_RED_BC.HasValue ? DBNull.Value : (object)_SpfRegD190.VL_RED_BC;
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD190.COD_OBS != null ? _SpfRegD190.COD_OBS : (object)DBNull.Value;
							int i = cmd.ExecuteNonQuery();
							// If the row disappears between the Ler check and this UPDATE, zero
							// rows are affected and the method returns false.
							return (i == 1);
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegD190]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID after the same Ler existence check that Alterar uses.
		/// It returns false when the row is missing and true when exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegD190ID)
		{
			if (SpfRegD190DAL.Ler(SpfRegD190ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD190] WHERE [dbo].[SpfRegD190].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD190ID;
							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (i == 1);
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegD190]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row, each parsed through ParseSpfRegD190, or an empty list when nothing
		/// matches. whereOrder is appended verbatim after a space, so it must be a complete SQL
		/// tail: "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegD190] WHERE
		/// ID_PAI = 7 ORDER BY LINHA. Null adds nothing.
		/// </summary>
		public static List<SpfRegD190> LerTodos(string whereOrder = null)
		{
			List<SpfRegD190> lista = new List<SpfRegD190>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD190]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(SpfRegD190DAL.ParseSpfRegD190(row));
					}
					return lista;
				}
			}
		}

		/// <summary>
		/// Counts all rows in the table with no filter. COUNT(*) returns an int, which is why the
		/// direct cast to int works.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD190]";
					int i = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return i;
				}
			}
		}

		#endregion
	}
}
