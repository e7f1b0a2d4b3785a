/*
 * Reads and writes rows of the [dbo].[SpfRegE520] table as SpfRegE520 objects through SQL Server
 * commands. Each public method opens its own connection from RegraNegocio.Conexao and runs one
 * parameterised statement, except LerTodos, which adds caller text to a base query. The using
 * blocks dispose the connection when the method exits. ParseSpfRegE520 maps rows returned by Ler
 * and LerTodos back into objects. Alterar and Excluir call Ler first, so each makes two round
 * trips and returns false without touching the table when the ID is not found.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe DAL da tabela 'SpfRegE520'
	/// </summary>
	public class SpfRegE520DAL
	{

		#region ParseObject

		/// <summary>
		/// Converts each column through its string form; ID, ID_PAI, LINHA and HASH must be
		/// non-null, because DBNull turns into an empty string and Int64.Parse then throws.
		/// </summary>
		public static SpfRegE520 ParseSpfRegE520(DataRow row)
		{
			// The value columns keep SQL NULL as a null Decimal? instead of turning it into zero,
			// so a later Alterar writes NULL back unchanged.
			return new SpfRegE520 {
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_SD_ANT_IPI = row.IsNull("VL_SD_ANT_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_SD_ANT_IPI"].ToString()),
				VL_DEB_IPI = row.IsNull("VL_DEB_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_DEB_IPI"].ToString()),
				VL_CRED_IPI = row.IsNull("VL_CRED_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_CRED_IPI"].ToString()),
				VL_OD_IPI = row.IsNull("VL_OD_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_OD_IPI"].ToString()),
				VL_OC_IPI = row.IsNull("VL_OC_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_OC_IPI"].ToString()),
				VL_SC_IPI = row.IsNull("VL_SC_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_SC_IPI"].ToString()),
				VL_SD_IPI = row.IsNull("VL_SD_IPI") ? (Decimal?)null : Decimal.Parse(row["VL_SD_IPI"].ToString())
			};
		}

		#endregion

		#region ACTION

		#region INCLUIR

		/// <summary>
		/// Returns the ID that the database generates for the new row; the ID property of the
		/// argument is not sent and is not updated.
		/// </summary>
		public static Int64 Incluir(SpfRegE520 _SpfRegE520)
		{
			using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					// The connection is opened outside the try block, so a connection failure
					// reaches the caller as the original exception, not the wrapped one below.
					Comm.Connection.Open();
					try
					{
						Comm.CommandText = @"INSERT INTO [dbo].[SpfRegE520]
					(
						[dbo].[SpfRegE520].[ID_PAI],
						[dbo].[SpfRegE520].[LINHA],
						[dbo].[SpfRegE520].[HASH],
						[dbo].[SpfRegE520].[REG],
						[dbo].[SpfRegE520].[VL_SD_ANT_IPI],
						[dbo].[SpfRegE520].[VL_DEB_IPI],
						[dbo].[SpfRegE520].[VL_CRED_IPI],
						[dbo].[SpfRegE520].[VL_OD_IPI],
						[dbo].[SpfRegE520].[VL_OC_IPI],
						[dbo].[SpfRegE520].[VL_SC_IPI],
						[dbo].[SpfRegE520].[VL_SD_IPI]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_SD_ANT_IPI,
						@p_VL_DEB_IPI,
						@p_VL_CRED_IPI,
						@p_VL_OD_IPI,
						@p_VL_OC_IPI,
						@p_VL_SC_IPI,
						@p_VL_SD_IPI
					);
					SELECT CONVERT(bigint, scope_identity())";

						Comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE520.ID_PAI;
						Comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE520.LINHA;
						Comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE520.HASH;
						// A null REG is sent as DBNull.Value; the cast to object is needed because
						// the two branches of the conditional have no common type otherwise.
						Comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE520.REG is null ? DBNull.Value : (object)_SpfRegE520.REG;
						// Each nullable decimal follows the same rule: null becomes SQL NULL, and
						// any other value is sent boxed.
						Comm.Parameters.Add("@p_VL_SD_ANT_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SD_ANT_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SD_ANT_IPI;
						Comm.Parameters.Add("@p_VL_DEB_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_DEB_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_DEB_IPI;
						Comm.Parameters.Add("@p_VL_CRED_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_CRED_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_CRED_IPI;
						Comm.Parameters.Add("@p_VL_OD_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_OD_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_OD_IPI;
						Comm.Parameters.Add("@p_VL_OC_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_OC_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_OC_IPI;
						Comm.Parameters.Add("@p_VL_SC_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SC_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SC_IPI;
						Comm.Parameters.Add("@p_VL_SD_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SD_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SD_IPI;
						// scope_identity() yields a numeric value, and the SQL converts it to
						// bigint so the boxed result can be unboxed straight to Int64; for
						// example, a new identity of 42 comes back as 42L.
						return (Int64)Comm.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// Only the message text of the inner error is kept, prefixed with the
						// table name and a line break.
						throw new Exception("[dbo].[SpfRegE520]DAL - Falha na inclusão no banco. " + "\n" + ex.Message);
					}
				}
			}
			// Fim using
		}

		#endregion

		#region LER

		/// <summary>
		/// Returns null when no row has this ID; otherwise returns the single matching row mapped
		/// by ParseSpfRegE520.
		/// </summary>
		public static SpfRegE520 Ler(Int64 SpfRegE520ID)
		{
			SpfRegE520 obj = new SpfRegE520();
			DataSet DS = new DataSet();

			using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();
					Comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE520] WHERE [dbo].[SpfRegE520].[ID] = @p_ID";

					Comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE520ID;

					SqlDataAdapter Adap = new SqlDataAdapter(Comm);
					Adap.Fill(DS);
					Comm.Connection.Close();

					// Fill always creates a table for the SELECT, so Tables[0] exists even when
					// there are no rows.
					if (DS.Tables[0].Rows.Count == 0)
						return null;

					obj = ParseSpfRegE520(DS.Tables[0].Rows[0]);
					return obj;
				}
			}
			// Fim using
		}

		#endregion

		#region ALTERAR

		/// <summary>
		/// Returns true only when the UPDATE changes exactly one row; returns false when Ler finds
		/// no row with this ID.
		/// </summary>
		public static bool Alterar(SpfRegE520 _SpfRegE520)
		{
			// The existence check runs on its own connection before the update connection is
			// opened.
			if (Ler(_SpfRegE520.ID) != null)
			{

				using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Comm = new SqlCommand())
					{
						Comm.Connection = Conn;
						Comm.Connection.Open();
						try
						{
							Comm.CommandText = @"UPDATE [dbo].[SpfRegE520]
					SET
						[dbo].[SpfRegE520].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE520].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE520].[HASH] = @p_HASH,
						[dbo].[SpfRegE520].[REG] = @p_REG,
						[dbo].[SpfRegE520].[VL_SD_ANT_IPI] = @p_VL_SD_ANT_IPI,
						[dbo].[SpfRegE520].[VL_DEB_IPI] = @p_VL_DEB_IPI,
						[dbo].[SpfRegE520].[VL_CRED_IPI] = @p_VL_CRED_IPI,
						[dbo].[SpfRegE520].[VL_OD_IPI] = @p_VL_OD_IPI,
						[dbo].[SpfRegE520].[VL_OC_IPI] = @p_VL_OC_IPI,
						[dbo].[SpfRegE520].[VL_SC_IPI] = @p_VL_SC_IPI,
						[dbo].[SpfRegE520].[VL_SD_IPI] = @p_VL_SD_IPI
					WHERE [dbo].[SpfRegE520].[ID] = @p_ID";

							// Every column except ID is overwritten, so a caller must fill all
							// properties, not only the ones it wants to change.
							Comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE520.ID;
							Comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE520.ID_PAI;
							Comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE520.LINHA;
							Comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE520.HASH;
							Comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE520.REG is null ? DBNull.Value : (object)_SpfRegE520.REG;
							Comm.Parameters.Add("@p_VL_SD_ANT_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SD_ANT_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SD_ANT_IPI;
							Comm.Parameters.Add("@p_VL_DEB_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_DEB_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_DEB_IPI;
							Comm.Parameters.Add("@p_VL_CRED_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_CRED_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_CRED_IPI;
							Comm.Parameters.Add("@p_VL_OD_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_OD_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_OD_IPI;
							Comm.Parameters.Add("@p_VL_OC_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_OC_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_OC_IPI;
							Comm.Parameters.Add("@p_VL_SC_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SC_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SC_IPI;
							Comm.Parameters.Add("@p_VL_SD_IPI", SqlDbType.Decimal).Value = _SpfRegE520.VL_SD_IPI is null ? DBNull.Value : (object)_SpfRegE520.VL_SD_IPI;
							var Altered = Comm.ExecuteNonQuery();
							// A count other than one, such as zero when the row was deleted after
							// the Ler check, gives false.
							return Altered == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE520]DAL - Falha na alteração no banco. " + "\n" + ex.Message);
						}
					}
				}
				// Fim using
			}
			return false;
		}

		#endregion

		#region EXCLUIR

		/// <summary>
		/// Deletes by ID and returns true only when exactly one row is removed; an unknown ID
		/// returns false after the Ler lookup.
		/// </summary>
		public static bool Excluir(Int64 SpfRegE520ID)
		{
			if (Ler(SpfRegE520ID) != null)
			{

				using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand Comm = new SqlCommand())
					{
						Comm.Connection = Conn;
						Comm.Connection.Open();
						try
						{
							Comm.CommandText = "DELETE FROM [dbo].[SpfRegE520] WHERE [dbo].[SpfRegE520].[ID] = @p_ID";

							Comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE520ID;
							var Altered = Comm.ExecuteNonQuery();
							Comm.Connection.Close();
							return Altered == 1 ? true : false;
						}
						catch (Exception ex)
						{
							// Errors during the delete are wrapped with the same prefix and
							// message as Alterar.
							throw new Exception("[dbo].[SpfRegE520]DAL - Falha na alteração no banco. " + "\n" + ex.Message);
						}
					}
				}
				// Fim using
			}
			return false;
		}

		#endregion

		#region LERTODOS

		/// <summary>
		/// Returns every row mapped to objects, in the order the database returns them, or an empty
		/// list when the table has no rows.
		/// </summary>
		public static List<SpfRegE520> LerTodos(string whereOrder = null)
		{
			List<SpfRegE520> listObj = new List<SpfRegE520>();
			DataSet DS = new DataSet();
			using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();
					Comm.CommandText = "SELECT * FROM [dbo].[SpfRegE520]";
					// whereOrder is added after a single space with no parameters; for example
					// "WHERE HASH = 7 ORDER BY LINHA" gives "SELECT * FROM [dbo].[SpfRegE520]
					// WHERE HASH = 7 ORDER BY LINHA".
					if (whereOrder != null)
						Comm.CommandText += " " + whereOrder;

					SqlDataAdapter Adap = new SqlDataAdapter(Comm);
					Adap.Fill(DS);
					Comm.Connection.Close();

					foreach (DataRow row in DS.Tables[0].Rows)
					{
						listObj.Add(ParseSpfRegE520(row));
					}

					return listObj;
				}
			}
			// Fim using
		}

		#endregion

		#region LERCOUNT

		/// <summary>
		/// Counts all rows in the table, with no filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection Conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand Comm = new SqlCommand())
				{
					Comm.Connection = Conn;
					Comm.Connection.Open();
					Comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE520]";

					// COUNT(*) returns a SQL int, so the result unboxes directly to int.
					var result = (int)Comm.ExecuteScalar();
					Comm.Connection.Close();
					return result;
				}
			}
			// Fim using
		}

		#endregion

		#endregion

	}
}
