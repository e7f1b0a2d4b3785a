/*
 * Maps rows of the [dbo].[SpfRegC112] table to SpfRegC112 objects and back, with one static method
 * per operation: insert, read by ID, update, delete, read all with an optional SQL suffix, and
 * count. Each method opens its own SqlConnection from RegraNegocio.Conexao and disposes it before
 * returning, so no connection or transaction is shared between calls. ParseSpfRegC112 is the
 * row-to-object conversion used by Ler and LerTodos. Alterar and Excluir call Ler first as an
 * existence check before they write.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Data;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC112DAL
	{
		/// <summary>
		/// Builds one SpfRegC112 from a row that must contain every column named below; a missing
		/// column makes the indexer throw. Each value goes through ToString and then a Parse call,
		/// so the text is read with the current culture.
		/// </summary>
		public static SpfRegC112 ParseSpfRegC112(DataRow row)
		{
			decimal? __VL_DA = null;
			// Only VL_DA, DT_VCTO and DT_PGTO are checked for NULL; a NULL in these leaves the
			// property null instead of being parsed.
			if (!row.IsNull("VL_DA")) __VL_DA = decimal.Parse(row["VL_DA"].ToString());

			DateTime? __DT_VCTO = null;
			if (!row.IsNull("DT_VCTO")) __DT_VCTO = DateTime.Parse(row["DT_VCTO"].ToString());

			DateTime? __DT_PGTO = null;
			if (!row.IsNull("DT_PGTO")) __DT_PGTO = DateTime.Parse(row["DT_PGTO"].ToString());

			
			// The four long columns are parsed without a null check, so a NULL there becomes an
			// empty string and long.Parse throws FormatException. A NULL string column comes back
			// as an empty string rather than null, because DBNull.ToString returns an empty
			// string.
			SpfRegC112 _SpfRegC112 = new SpfRegC112
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_DA = row["COD_DA"].ToString(),
				UF = row["UF"].ToString(),
				NUM_DA = row["NUM_DA"].ToString(),
				COD_AUT = row["COD_AUT"].ToString(),
				VL_DA = __VL_DA,
				DT_VCTO = __DT_VCTO,
				DT_PGTO = __DT_PGTO
			};
				
			return _SpfRegC112;
		}
		/// <summary>
		/// Inserts the record without its ID, which the table generates, and returns that new ID;
		/// the ID property of the argument is neither read nor updated.
		/// </summary>
		public static long Incluir(SpfRegC112 _SpfRegC112)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// SCOPE_IDENTITY gives the identity created by this INSERT in this scope;
						// converting it to bigint lets the boxed result of ExecuteScalar be
						// unboxed as long.
						cmd.CommandText =
							@"INSERT INTO [dbo].[SpfRegC112]
					(
						[dbo].[SpfRegC112].[ID_PAI],
						[dbo].[SpfRegC112].[LINHA],
						[dbo].[SpfRegC112].[HASH],
						[dbo].[SpfRegC112].[REG],
						[dbo].[SpfRegC112].[COD_DA],
						[dbo].[SpfRegC112].[UF],
						[dbo].[SpfRegC112].[NUM_DA],
						[dbo].[SpfRegC112].[COD_AUT],
						[dbo].[SpfRegC112].[VL_DA],
						[dbo].[SpfRegC112].[DT_VCTO],
						[dbo].[SpfRegC112].[DT_PGTO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_DA,
						@p_UF,
						@p_NUM_DA,
						@p_COD_AUT,
						@p_VL_DA,
						@p_DT_VCTO,
						@p_DT_PGTO
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC112.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC112.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC112.HASH;
						// Null strings and null nullable values are sent as DBNull so the columns
						// receive SQL NULL; the VarChar sizes 4, 1, 2 and 255 set the declared
						// parameter lengths.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC112.REG == null) ? DBNull.Value : (object)_SpfRegC112.REG;
						cmd.Parameters.Add("@p_COD_DA", SqlDbType.VarChar, 1).Value = (_SpfRegC112.COD_DA == null) ? DBNull.Value : (object)_SpfRegC112.COD_DA;
						cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = (_SpfRegC112.UF == null) ? DBNull.Value : (object)_SpfRegC112.UF;
						cmd.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfRegC112.NUM_DA == null) ? DBNull.Value : (object)_SpfRegC112.NUM_DA;
						cmd.Parameters.Add("@p_COD_AUT", SqlDbType.VarChar, 255).Value = (_SpfRegC112.COD_AUT == null) ? DBNull.Value : (object)_SpfRegC112.COD_AUT;
						cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = _SpfRegC112.VL_DA == null ? DBNull.Value : (object)_SpfRegC112.VL_DA;
						cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = _SpfRegC112.DT_VCTO == null ? DBNull.Value : (object)_SpfRegC112.DT_VCTO;
						cmd.Parameters.Add("@p_DT_PGTO", SqlDbType.Date).Value = _SpfRegC112.DT_PGTO == null ? DBNull.Value : (object)_SpfRegC112.DT_PGTO;

						var result = cmd.ExecuteScalar();
						return (long)result;
					}

					catch (Exception e)
					{
						// Any failure in the block is rethrown as a plain Exception whose text
						// ends with the original message; only that message text is carried over.
						throw new Exception("[dbo].[SpfRegC112]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns the row with the given ID, parsed by ParseSpfRegC112, or null when no row
		/// matches.
		/// </summary>
		public static SpfRegC112 Ler(long SpfRegC112ID)
		{
			SpfRegC112 _SpfRegC112 = new SpfRegC112();
			var ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = $"SELECT TOP 1 * FROM [dbo].[SpfRegC112] WHERE [dbo].[SpfRegC112].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC112ID;
					

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC112 = ParseSpfRegC112(ds.Tables[0].Rows[0]);

					return _SpfRegC112;
				}
			}
		}

		/// <summary>
		/// Updates every column except ID in the row whose ID matches the argument. Returns false
		/// without running the UPDATE when Ler finds no such row, true when the UPDATE affects
		/// exactly one row, and false for any other count. The existence check and the UPDATE run
		/// on separate connections.
		/// </summary>
		public static bool Alterar(SpfRegC112 _SpfRegC112)
		{
			if (SpfRegC112DAL.Ler(_SpfRegC112.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText =
					@"UPDATE [dbo].[SpfRegC112]
					SET
						[dbo].[SpfRegC112].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC112].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC112].[HASH] = @p_HASH,
						[dbo].[SpfRegC112].[REG] = @p_REG,
						[dbo].[SpfRegC112].[COD_DA] = @p_COD_DA,
						[dbo].[SpfRegC112].[UF] = @p_UF,
						[dbo].[SpfRegC112].[NUM_DA] = @p_NUM_DA,
						[dbo].[SpfRegC112].[COD_AUT] = @p_COD_AUT,
						[dbo].[SpfRegC112].[VL_DA] = @p_VL_DA,
						[dbo].[SpfRegC112].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfRegC112].[DT_PGTO] = @p_DT_PGTO
					WHERE [dbo].[SpfRegC112].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC112.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC112.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC112.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC112.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC112.REG == null) ? DBNull.Value : (object)_SpfRegC112.REG;
							cmd.Parameters.Add("@p_COD_DA", SqlDbType.VarChar, 1).Value = (_SpfRegC112.COD_DA == null) ? DBNull.Value : (object)_SpfRegC112.COD_DA;
							cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = (_SpfRegC112.UF == null) ? DBNull.Value : (object)_SpfRegC112.UF;
							cmd.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfRegC112.NUM_DA == null) ? DBNull.Value : (object)_SpfRegC112.NUM_DA;
							cmd.Parameters.Add("@p_COD_AUT", SqlDbType.VarChar, 255).Value = (_SpfRegC112.COD_AUT == null) ? DBNull.Value : (object)_SpfRegC112.COD_AUT;
							cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = _SpfRegC112.VL_DA == null ? DBNull.Value : (object)_SpfRegC112.VL_DA;
							cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = _SpfRegC112.DT_VCTO == null ? DBNull.Value : (object)_SpfRegC112.DT_VCTO;
							cmd.Parameters.Add("@p_DT_PGTO", SqlDbType.Date).Value = _SpfRegC112.DT_PGTO == null ? DBNull.Value : (object)_SpfRegC112.DT_PGTO;

							int success = cmd.ExecuteNonQuery();
							return success == 1 ? true : false;
						}

						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegC112]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID in the same pattern as Alterar: false when Ler finds
		/// nothing, otherwise true only if exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfRegC112ID)
		{
			if (SpfRegC112DAL.Ler(SpfRegC112ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = $"DELETE FROM [dbo].[SpfRegC112] WHERE [dbo].[SpfRegC112].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC112ID;
							int success = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return success == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegC112]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row, or a subset when whereOrder is given. whereOrder is appended as raw
		/// SQL after one space, so "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
		/// [dbo].[SpfRegC112] WHERE ID_PAI = 5 ORDER BY LINHA. No matching rows gives an empty
		/// list, not null.
		/// </summary>
		public static List<SpfRegC112> LerTodos(string whereOrder = null)
		{
			List<SpfRegC112> _SpfRegC112s = new List<SpfRegC112>();
			var ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = $"SELECT * FROM [dbo].[SpfRegC112]";
					if (whereOrder != null)
						cmd.CommandText += $" {whereOrder}";

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						_SpfRegC112s.Add(ParseSpfRegC112(dr));
					}

					return _SpfRegC112s;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = $"SELECT COUNT(*) FROM [dbo].[SpfRegC112]";

					// COUNT(*) returns int in SQL Server, so the boxed scalar unboxes directly as
					// int; a cast to long here would throw InvalidCastException.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return count;
				}
			}
		}
	}
}
