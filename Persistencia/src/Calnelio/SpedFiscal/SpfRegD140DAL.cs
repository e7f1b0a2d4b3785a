/*
 * Maps rows of the dbo.SpfRegD140 table to SpfRegD140 objects and back, through static methods
 * that each open their own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao. Reads
 * (Ler, LerTodos) fill a DataSet and pass each row to ParseSpfRegD140. Writes (Incluir, Alterar)
 * bind the same seventeen non-ID columns as typed parameters, sending null strings and empty
 * decimals as DBNull. Alterar and Excluir call Ler first, so each makes two round trips and
 * returns false without touching the table when the ID is absent. In Incluir, Alterar and Excluir,
 * errors raised after the connection opens are rethrown as a plain Exception that carries the
 * table name and the original message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;



namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD140DAL
    {
		/// <summary>
		/// Builds an SpfRegD140 from a row that holds every column of the table. ID, ID_PAI, LINHA
		/// and HASH must be non-null: DBNull.ToString() gives an empty string, and long.Parse then
		/// throws FormatException.
		/// </summary>
		public static SpfRegD140 ParseSpfRegD140(DataRow row)
		{
			// Each money column is parsed only when it is not DBNull, so a NULL stays null in the
			// object instead of failing in decimal.Parse. The value goes through ToString and
			// Parse under the same current culture, so 12.50 in the table comes back as 12.50.
			decimal? d140_VL_FRT_LIQ = null;
			if (!row.IsNull("VL_FRT_LIQ"))
				d140_VL_FRT_LIQ = decimal.Parse(row["VL_FRT_LIQ"].ToString());

			decimal? d140_VL_DESP_PORT = null;
			if (!row.IsNull("VL_DESP_PORT"))
				d140_VL_DESP_PORT = decimal.Parse(row["VL_DESP_PORT"].ToString());

			decimal? d140_VL_DESP_CAR_DESC = null;
			if (!row.IsNull("VL_DESP_CAR_DESC"))
				d140_VL_DESP_CAR_DESC = decimal.Parse(row["VL_DESP_CAR_DESC"].ToString());

			decimal? d140_VL_OUT = null;
			if (!row.IsNull("VL_OUT"))
				d140_VL_OUT = decimal.Parse(row["VL_OUT"].ToString());

			decimal? d140_VL_FRT_BRT = null;
			if (!row.IsNull("VL_FRT_BRT"))
				d140_VL_FRT_BRT = decimal.Parse(row["VL_FRT_BRT"].ToString());

			decimal? d140_VL_FRT_MM = null;
			if (!row.IsNull("VL_FRT_MM"))
				d140_VL_FRT_MM = decimal.Parse(row["VL_FRT_MM"].ToString());

			// String columns are copied with ToString(), so a NULL in the database becomes an
			// empty string, not null. A later Alterar then writes that empty string back rather
			// than DBNull.
			SpfRegD140 retorno = new SpfRegD140
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART_CONSG = row["COD_PART_CONSG"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				IND_VEIC = row["IND_VEIC"].ToString(),
				VEIC_ID = row["VEIC_ID"].ToString(),
				IND_NAV = row["IND_NAV"].ToString(),
				VIAGEM = row["VIAGEM"].ToString(),
				VL_FRT_LIQ = d140_VL_FRT_LIQ,
				VL_DESP_PORT = d140_VL_DESP_PORT,
				VL_DESP_CAR_DESC = d140_VL_DESP_CAR_DESC,
				VL_OUT = d140_VL_OUT,
				VL_FRT_BRT = d140_VL_FRT_BRT,
				VL_FRT_MM = d140_VL_FRT_MM,
			};
			return retorno;
		}

		/// <summary>
		/// Inserts the record without its ID and returns the identity value the database generated.
		/// The batch ends with SELECT CONVERT(bigint, scope_identity()), so ExecuteScalar yields a
		/// boxed long that the cast unboxes. The ID property of the argument is ignored and is not
		/// updated.
		/// </summary>
		public static long Incluir(SpfRegD140 _SpfRegD140)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					// Open runs outside the try, so a connection failure propagates as the
					// original SqlException, not as the wrapped Exception below.
					cmd.Connection.Open();

					try
					{
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD140]
					(
						[dbo].[SpfRegD140].[ID_PAI],
						[dbo].[SpfRegD140].[LINHA],
						[dbo].[SpfRegD140].[HASH],
						[dbo].[SpfRegD140].[REG],
						[dbo].[SpfRegD140].[COD_PART_CONSG],
						[dbo].[SpfRegD140].[COD_MUN_ORIG],
						[dbo].[SpfRegD140].[COD_MUN_DEST],
						[dbo].[SpfRegD140].[IND_VEIC],
						[dbo].[SpfRegD140].[VEIC_ID],
						[dbo].[SpfRegD140].[IND_NAV],
						[dbo].[SpfRegD140].[VIAGEM],
						[dbo].[SpfRegD140].[VL_FRT_LIQ],
						[dbo].[SpfRegD140].[VL_DESP_PORT],
						[dbo].[SpfRegD140].[VL_DESP_CAR_DESC],
						[dbo].[SpfRegD140].[VL_OUT],
						[dbo].[SpfRegD140].[VL_FRT_BRT],
						[dbo].[SpfRegD140].[VL_FRT_MM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART_CONSG,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST,
						@p_IND_VEIC,
						@p_VEIC_ID,
						@p_IND_NAV,
						@p_VIAGEM,
						@p_VL_FRT_LIQ,
						@p_VL_DESP_PORT,
						@p_VL_DESP_CAR_DESC,
						@p_VL_OUT,
						@p_VL_FRT_BRT,
						@p_VL_FRT_MM
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Parameter names must match the @p_ placeholders in the SQL text one for
						// one. The NChar sizes set each parameter's length, for example 4 for REG
						// and 1 for the two indicator fields.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD140.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD140.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD140.HASH;
						// Null strings are sent as DBNull.Value. The cast to object is needed
						// because the two branches of the conditional otherwise have no common
						// type.
						cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegD140.REG == null ? (object)DBNull.Value : _SpfRegD140.REG);
						cmd.Parameters.Add("@p_COD_PART_CONSG", SqlDbType.NChar, 60).Value = (_SpfRegD140.COD_PART_CONSG == null ? (object)DBNull.Value : _SpfRegD140.COD_PART_CONSG);
						cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NChar, 7).Value = (_SpfRegD140.COD_MUN_ORIG == null ? (object)DBNull.Value : _SpfRegD140.COD_MUN_ORIG);
						cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NChar, 7).Value = (_SpfRegD140.COD_MUN_DEST == null ? (object)DBNull.Value : _SpfRegD140.COD_MUN_DEST);
						cmd.Parameters.Add("@p_IND_VEIC", SqlDbType.NChar, 1).Value = (_SpfRegD140.IND_VEIC == null ? (object)DBNull.Value : _SpfRegD140.IND_VEIC);
						cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NChar, 255).Value = (_SpfRegD140.VEIC_ID == null ? (object)DBNull.Value : _SpfRegD140.VEIC_ID);
						cmd.Parameters.Add("@p_IND_NAV", SqlDbType.NChar, 1).Value = (_SpfRegD140.IND_NAV == null ? (object)DBNull.Value : _SpfRegD140.IND_NAV);
						cmd.Parameters.Add("@p_VIAGEM", SqlDbType.NChar, 255).Value = (_SpfRegD140.VIAGEM == null ? (object)DBNull.Value : _SpfRegD140.VIAGEM);
						// A nullable decimal without a value is sent as DBNull; a nullable decimal
						// with a value is boxed as its decimal.
						cmd.Parameters.Add("@p_VL_FRT_LIQ", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_LIQ.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_LIQ);
						cmd.Parameters.Add("@p_VL_DESP_PORT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_DESP_PORT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_DESP_PORT);
						cmd.Parameters.Add("@p_VL_DESP_CAR_DESC", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_DESP_CAR_DESC.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_DESP_CAR_DESC);
						cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_OUT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_OUT);
						cmd.Parameters.Add("@p_VL_FRT_BRT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_BRT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_BRT);
						cmd.Parameters.Add("@p_VL_FRT_MM", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_MM.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_MM);

						var _id = cmd.ExecuteScalar();
						return (long)_id;
					}
					catch (Exception ex)
					{
						// The original exception is not kept as InnerException; only its Message
						// is appended after a newline.
						throw new Exception("[dbo].[SpfRegD140]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, parsed by ParseSpfRegD140, or null when no row
		/// matches. TOP 1 limits the result to a single row.
		/// </summary>
		public static SpfRegD140 Ler(long SpfRegD140ID)
		{
			SpfRegD140 _SpfRegD140 = new SpfRegD140();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD140] WHERE [dbo].[SpfRegD140].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD140ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					// Fill puts the result in ds.Tables[0]. Because the connection is already
					// open, Fill leaves it open until the explicit Close below.
					da.Fill(ds);

					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegD140 = ParseSpfRegD140(ds.Tables[0].Rows[0]);
					return _SpfRegD140;
				}
			}
		}

		/// <summary>
		/// Updates every non-ID column of the row whose ID equals the argument's ID. When Ler finds
		/// no such row, it returns false without issuing the UPDATE. Otherwise it returns true only
		/// when exactly one row was affected, so a row deleted between the check and the update
		/// also yields false.
		/// </summary>
		public static bool Alterar(SpfRegD140 _SpfRegD140)
		{
			if (Ler(_SpfRegD140.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD140]
					SET
						[dbo].[SpfRegD140].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD140].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD140].[HASH] = @p_HASH,
						[dbo].[SpfRegD140].[REG] = @p_REG,
						[dbo].[SpfRegD140].[COD_PART_CONSG] = @p_COD_PART_CONSG,
						[dbo].[SpfRegD140].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD140].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD140].[IND_VEIC] = @p_IND_VEIC,
						[dbo].[SpfRegD140].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegD140].[IND_NAV] = @p_IND_NAV,
						[dbo].[SpfRegD140].[VIAGEM] = @p_VIAGEM,
						[dbo].[SpfRegD140].[VL_FRT_LIQ] = @p_VL_FRT_LIQ,
						[dbo].[SpfRegD140].[VL_DESP_PORT] = @p_VL_DESP_PORT,
						[dbo].[SpfRegD140].[VL_DESP_CAR_DESC] = @p_VL_DESP_CAR_DESC,
						[dbo].[SpfRegD140].[VL_OUT] = @p_VL_OUT,
						[dbo].[SpfRegD140].[VL_FRT_BRT] = @p_VL_FRT_BRT,
						[dbo].[SpfRegD140].[VL_FRT_MM] = @p_VL_FRT_MM
					WHERE [dbo].[SpfRegD140].[ID] = @p_ID";
							// @p_ID selects the row in the WHERE clause; the other parameters
							// mirror those in Incluir.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD140.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD140.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD140.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD140.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegD140.REG == null ? (object)DBNull.Value : _SpfRegD140.REG);
							cmd.Parameters.Add("@p_COD_PART_CONSG", SqlDbType.NChar, 60).Value = (_SpfRegD140.COD_PART_CONSG == null ? (object)DBNull.Value : _SpfRegD140.COD_PART_CONSG);
							cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NChar, 7).Value = (_SpfRegD140.COD_MUN_ORIG == null ? (object)DBNull.Value : _SpfRegD140.COD_MUN_ORIG);
							cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NChar, 7).Value = (_SpfRegD140.COD_MUN_DEST == null ? (object)DBNull.Value : _SpfRegD140.COD_MUN_DEST);
							cmd.Parameters.Add("@p_IND_VEIC", SqlDbType.NChar, 1).Value = (_SpfRegD140.IND_VEIC == null ? (object)DBNull.Value : _SpfRegD140.IND_VEIC);
							cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NChar, 255).Value = (_SpfRegD140.VEIC_ID == null ? (object)DBNull.Value : _SpfRegD140.VEIC_ID);
							cmd.Parameters.Add("@p_IND_NAV", SqlDbType.NChar, 1).Value = (_SpfRegD140.IND_NAV == null ? (object)DBNull.Value : _SpfRegD140.IND_NAV);
							cmd.Parameters.Add("@p_VIAGEM", SqlDbType.NChar, 255).Value = (_SpfRegD140.VIAGEM == null ? (object)DBNull.Value : _SpfRegD140.VIAGEM);
							cmd.Parameters.Add("@p_VL_FRT_LIQ", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_LIQ.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_LIQ);
							cmd.Parameters.Add("@p_VL_DESP_PORT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_DESP_PORT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_DESP_PORT);
							cmd.Parameters.Add("@p_VL_DESP_CAR_DESC", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_DESP_CAR_DESC.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_DESP_CAR_DESC);
							cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_OUT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_OUT);
							cmd.Parameters.Add("@p_VL_FRT_BRT", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_BRT.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_BRT);
							cmd.Parameters.Add("@p_VL_FRT_MM", SqlDbType.Decimal).Value = (!_SpfRegD140.VL_FRT_MM.HasValue ? DBNull.Value : (object)_SpfRegD140.VL_FRT_MM);

							var _id = cmd.ExecuteNonQuery();
							return _id == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD140]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID. Like Alterar, it checks existence with Ler first and
		/// returns false when the row is missing. Otherwise it returns true only when exactly one
		/// row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegD140ID)
		{
			if (Ler(SpfRegD140ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD140] WHERE [dbo].[SpfRegD140].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD140ID;
							var _id = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (_id == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegD140]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row that matches, each parsed by ParseSpfRegD140; an empty result gives an
		/// empty list, not null. When whereOrder is given, it is appended verbatim after the SELECT
		/// with one space between, so it must be valid SQL text such as "WHERE ID_PAI = 5 ORDER BY
		/// LINHA".
		/// </summary>
		public static List<SpfRegD140> LerTodos(string whereOrder = null)
		{
			List<SpfRegD140> Itens = new List<SpfRegD140>();

			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD140]";
					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);

					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						Itens.Add(ParseSpfRegD140(row));
					}

					return Itens;
				}
			}
		}

		/// <summary>
		/// Counts the rows of the whole table. COUNT(*) returns an int, so the result of
		/// ExecuteScalar unboxes directly to int.
		/// </summary>
		public static int LerCount()
		{

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD140]";

					int retorno = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return retorno;
				}
			}
		}
	}
}
