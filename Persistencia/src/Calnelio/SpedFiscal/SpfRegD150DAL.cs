/*
 * Reads and writes rows of the [dbo].[SpfRegD150] table as SpfRegD150 objects. Every public method
 * opens its own SqlConnection from RegraNegocio.Conexao, runs one command and lets the using
 * blocks dispose it, so the class keeps no state between calls. Ler and LerTodos both build their
 * results through ParseSpfRegD150. Alterar and Excluir first call Ler on the ID, which takes a
 * separate connection, and return false without touching the table when no row matches. Incluir,
 * Alterar and Excluir wrap database errors in a new Exception, while the read methods let errors
 * pass to the caller unchanged.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Data;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD150DAL
    {

		#region parse

		/// <summary>
		/// Column names must match the table exactly, because a missing column throws. NULL in ID,
		/// ID_PAI, LINHA or HASH turns into an empty string through ToString, and long.Parse then
		/// throws. NULL in a text column reads back as an empty string rather than null.
		/// </summary>
		public static SpfRegD150 ParseSpfRegD150(System.Data.DataRow row)
        {

			// Each decimal column is checked for NULL before parsing, so a NULL stays null instead
			// of going to decimal.Parse as an empty string. A non-null value is turned into text
			// and parsed back into a decimal.
			decimal? vL_PESO_TX = null;
			if (!row.IsNull("VL_PESO_TX")) { vL_PESO_TX = decimal.Parse(row["VL_PESO_TX"].ToString());}
			decimal? vL_TX_TERR = null;
			if (!row.IsNull("VL_TX_TERR")) { vL_TX_TERR = decimal.Parse(row["VL_TX_TERR"].ToString());}
			decimal? vL_TX_RED = null;
			if (!row.IsNull("VL_TX_RED")) { vL_TX_RED = decimal.Parse(row["VL_TX_RED"].ToString());}
			decimal? vL_OUT = null;
			if (!row.IsNull("VL_OUT")) { vL_OUT = decimal.Parse(row["VL_OUT"].ToString());}
			decimal? vL_TX_ADV = null;
			if (!row.IsNull("VL_TX_ADV")) { vL_TX_ADV = decimal.Parse(row["VL_TX_ADV"].ToString());}

			// ID comes from the row here. Incluir ignores the model's ID and Alterar uses it only
			// in the WHERE clause.
			SpfRegD150 retorno = new SpfRegD150()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				VEIC_ID = row["VEIC_ID"].ToString(),
				VIAGEM = row["VIAGEM"].ToString(),
				IND_TFA = row["IND_TFA"].ToString(),
				VL_PESO_TX = vL_PESO_TX,
				VL_TX_TERR = vL_TX_TERR,
				VL_TX_RED = vL_TX_RED,
				VL_OUT = vL_OUT,
				VL_TX_ADV = vL_TX_ADV,
			};

			return retorno;

		}
		#endregion
		#region métodos

		/// <summary>
		/// Returns the identity the database gives the new row. The ID set on the argument is
		/// neither sent nor updated.
		/// </summary>
		public static long Incluir(SpfRegD150 _SpfRegD150)
        {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
                {
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
                    {
						// The trailing SELECT runs in the same batch, so scope_identity() returns
						// the identity made by this INSERT. CONVERT to bigint lets the boxed
						// result be unboxed directly as long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD150]
					(
						[dbo].[SpfRegD150].[ID_PAI],
						[dbo].[SpfRegD150].[LINHA],
						[dbo].[SpfRegD150].[HASH],
						[dbo].[SpfRegD150].[REG],
						[dbo].[SpfRegD150].[COD_MUN_ORIG],
						[dbo].[SpfRegD150].[COD_MUN_DEST],
						[dbo].[SpfRegD150].[VEIC_ID],
						[dbo].[SpfRegD150].[VIAGEM],
						[dbo].[SpfRegD150].[IND_TFA],
						[dbo].[SpfRegD150].[VL_PESO_TX],
						[dbo].[SpfRegD150].[VL_TX_TERR],
						[dbo].[SpfRegD150].[VL_TX_RED],
						[dbo].[SpfRegD150].[VL_OUT],
						[dbo].[SpfRegD150].[VL_TX_ADV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST,
						@p_VEIC_ID,
						@p_VIAGEM,
						@p_IND_TFA,
						@p_VL_PESO_TX,
						@p_VL_TX_TERR,
						@p_VL_TX_RED,
						@p_VL_OUT,
						@p_VL_TX_ADV
					);
					SELECT CONVERT(bigint, scope_identity())";

						// The three key columns are sent as they are, with no null handling,
						// because they are non-nullable longs on the model.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD150.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD150.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD150.HASH;
						// A null string is sent as DBNull so the column gets SQL NULL. The sizes
						// 4, 7, 255 and 1 declare the NVarChar lengths of the parameters.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD150.REG ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = (object)_SpfRegD150.COD_MUN_ORIG ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NVarChar, 7).Value = (object)_SpfRegD150.COD_MUN_DEST ?? DBNull.Value;
						cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NVarChar, 255).Value = (object)_SpfRegD150.VEIC_ID ?? DBNull.Value;
						cmd.Parameters.Add("@p_VIAGEM", SqlDbType.NVarChar, 255).Value = (object)_SpfRegD150.VIAGEM ?? DBNull.Value;
						cmd.Parameters.Add("@p_IND_TFA", SqlDbType.NVarChar, 1).Value = (object)_SpfRegD150.IND_TFA ?? DBNull.Value;
						// The ternary boxes a present value as object so both branches share one
						// type. A null nullable decimal becomes SQL NULL.
						cmd.Parameters.Add("@p_VL_PESO_TX", SqlDbType.Decimal).Value = (_SpfRegD150.VL_PESO_TX == null) ? DBNull.Value : (object)_SpfRegD150.VL_PESO_TX;
						cmd.Parameters.Add("@p_VL_TX_TERR", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_TERR == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_TERR;
						cmd.Parameters.Add("@p_VL_TX_RED", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_RED == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_RED;
						cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (_SpfRegD150.VL_OUT == null) ? DBNull.Value : (object)_SpfRegD150.VL_OUT;
						cmd.Parameters.Add("@p_VL_TX_ADV", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_ADV == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_ADV;

						object resul = cmd.ExecuteScalar();

						// An unboxing cast, so the scalar must be a bigint. If it were DBNull or
						// another type, the cast would throw and the catch below would wrap that
						// error.
						return (long)resul;
					}
					catch (Exception ex)
					{
						// Only the inner message is carried into the new exception, after the
						// table prefix and a line break.
						throw new Exception("[dbo].[SpfRegD150]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID, and the callers below depend on that. Errors from
		/// Open or Fill reach the caller unwrapped.
		/// </summary>
		public static SpfRegD150 Ler(long SpfRegD150ID)
        {
			SpfRegD150 retorno = new SpfRegD150();
			DataSet ds = new DataSet();
			
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
                {
					cmd.Connection = cn;
					cmd.Connection.Open();

					// TOP 1 limits the read to a single row, and only Rows[0] is parsed.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD150] WHERE [dbo].[SpfRegD150].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD150ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					//Caso não tenha retorno, retorna-se null
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					//Chama parse para converter DataRow para a model
					retorno = ParseSpfRegD150(ds.Tables[0].Rows[0]);
					return retorno;
				}
			}
		}

		/// <summary>
		/// The existence check runs before the connection below is opened. Returns false when Ler
		/// finds nothing, and true only when the UPDATE reports exactly one affected row.
		/// </summary>
		public static bool Alterar(SpfRegD150 _SpfRegD150)
        {
			if (Ler(_SpfRegD150.ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
					using (SqlCommand cmd = new SqlCommand())
                    {
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
                        {
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD150]
					SET
						[dbo].[SpfRegD150].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD150].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD150].[HASH] = @p_HASH,
						[dbo].[SpfRegD150].[REG] = @p_REG,
						[dbo].[SpfRegD150].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD150].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD150].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegD150].[VIAGEM] = @p_VIAGEM,
						[dbo].[SpfRegD150].[IND_TFA] = @p_IND_TFA,
						[dbo].[SpfRegD150].[VL_PESO_TX] = @p_VL_PESO_TX,
						[dbo].[SpfRegD150].[VL_TX_TERR] = @p_VL_TX_TERR,
						[dbo].[SpfRegD150].[VL_TX_RED] = @p_VL_TX_RED,
						[dbo].[SpfRegD150].[VL_OUT] = @p_VL_OUT,
						[dbo].[SpfRegD150].[VL_TX_ADV] = @p_VL_TX_ADV
					WHERE [dbo].[SpfRegD150].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD150.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD150.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD150.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD150.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegD150.REG ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = (object)_SpfRegD150.COD_MUN_ORIG ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NVarChar, 7).Value = (object)_SpfRegD150.COD_MUN_DEST ?? DBNull.Value;
							cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NVarChar, 255).Value = (object)_SpfRegD150.VEIC_ID ?? DBNull.Value;
							cmd.Parameters.Add("@p_VIAGEM", SqlDbType.NVarChar, 255).Value = (object)_SpfRegD150.VIAGEM ?? DBNull.Value;
							cmd.Parameters.Add("@p_IND_TFA", SqlDbType.NVarChar, 1).Value = (object)_SpfRegD150.IND_TFA ?? DBNull.Value;
							cmd.Parameters.Add("@p_VL_PESO_TX", SqlDbType.Decimal).Value = (_SpfRegD150.VL_PESO_TX == null) ? DBNull.Value : (object)_SpfRegD150.VL_PESO_TX;
							cmd.Parameters.Add("@p_VL_TX_TERR", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_TERR == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_TERR;
							cmd.Parameters.Add("@p_VL_TX_RED", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_RED == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_RED;
							cmd.Parameters.Add("@p_VL_OUT", SqlDbType.Decimal).Value = (_SpfRegD150.VL_OUT == null) ? DBNull.Value : (object)_SpfRegD150.VL_OUT;
							cmd.Parameters.Add("@p_VL_TX_ADV", SqlDbType.Decimal).Value = (_SpfRegD150.VL_TX_ADV == null) ? DBNull.Value : (object)_SpfRegD150.VL_TX_ADV;

							// This can be 0 if the row disappears between the Ler call and the
							// UPDATE, in which case the method returns false.
							int resul = cmd.ExecuteNonQuery();

							return (resul == 1);
						}
						catch (Exception ex)
                        {
							throw new Exception("[dbo].[SpfRegD150]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when Ler returned null, so no UPDATE was sent.
			return false;
		}

		/// <summary>
		/// Same pattern as Alterar: a Ler check first, then a DELETE by ID. Returns true only when
		/// one row is removed and false when the ID is not found.
		/// </summary>
		public static bool Excluir(long SpfRegD150ID)
        {
			if (Ler(SpfRegD150ID) != null)
            {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
					using (SqlCommand cmd = new SqlCommand())
                    {
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
                        {
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD150] WHERE [dbo].[SpfRegD150].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD150ID;

							int retorno = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (retorno == 1);
						}
						catch (Exception ex)
                        {
							// Uses the same message text as Alterar, so the text alone does not
							// tell a delete failure from an update failure.
							throw new Exception("[dbo].[SpfRegD150]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended to the SELECT as raw SQL after one space. For example, "WHERE
		/// ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM [dbo].[SpfRegD150] WHERE ID_PAI = 5
		/// ORDER BY LINHA". Null means every row in table order.
		/// </summary>
		public static List<SpfRegD150> LerTodos(string whereOrder = null)
        {
			List<SpfRegD150> retorno = new List<SpfRegD150>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
                {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD150]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					//Lê todos os registros encontrados para adicionar na lista de retorno
					foreach (DataRow row in ds.Tables[0].Rows)
                    {
						// With no matching rows the loop does nothing and an empty list is
						// returned, never null.
						retorno.Add(ParseSpfRegD150(row));
					}
					return retorno;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table, with no filter.
		/// </summary>
		public static int LerCount()
        {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
				using (SqlCommand cmd = new SqlCommand())
                {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD150]";
					// COUNT(*) yields an SQL int, so the boxed result unboxes directly as int.
					int retorno = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return retorno;
				}
			}

		}
		#endregion
	}
}
