/*
 * Maps rows of the [dbo].[SpfReg0450] table to SpfReg0450 objects and back, through static methods
 * that insert, read one row by ID, update, delete, list and count. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao and disposes it before returning, so calls share no
 * connection or state. Every read turns a DataRow into an object through ParseSpfReg0450. Alterar
 * and Excluir first call Ler to confirm the row exists, which costs a second round trip, and
 * return false without touching the table when it is missing.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfReg0450DAL {
		/// <summary>
		/// Expects a row holding all seven columns. The numeric columns go through ToString and
		/// long.Parse, so a NULL in any of them becomes an empty string and throws FormatException.
		/// A NULL in REG, COD_INF or TXT becomes "" instead of null, so a null written by Incluir
		/// comes back as "".
		/// </summary>
		public static SpfReg0450 ParseSpfReg0450(DataRow row) {

			SpfReg0450 _SpfReg0450 = new SpfReg0450() {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_INF = row["COD_INF"].ToString(),
				TXT = row["TXT"].ToString()
			};
			return _SpfReg0450;
		}
		/// <summary>
		/// Inserts one row and returns its new ID. ID is not sent. The trailing SELECT reads
		/// scope_identity(), the identity generated in this scope, so an insert made by a trigger
		/// does not change the returned value.
		/// </summary>
		public static long Incluir(SpfReg0450 _SpfReg0450) {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					try {
						cmd.CommandText =
					@"INSERT INTO [dbo].[SpfReg0450]
					(
						[dbo].[SpfReg0450].[ID_PAI],
						[dbo].[SpfReg0450].[LINHA],
						[dbo].[SpfReg0450].[HASH],
						[dbo].[SpfReg0450].[REG],
						[dbo].[SpfReg0450].[COD_INF],
						[dbo].[SpfReg0450].[TXT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_INF,
						@p_TXT
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0450.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0450.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0450.HASH;
						// A null string is sent as DBNull so the column gets SQL NULL. The
						// declared sizes of 4, 6 and 255 cap how many characters are transmitted
						// for each value.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0450.REG != null ? _SpfReg0450.REG : DBNull.Value;
						cmd.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = _SpfReg0450.COD_INF != null ? _SpfReg0450.COD_INF : DBNull.Value;
						cmd.Parameters.Add("@p_TXT", SqlDbType.VarChar, 255).Value = _SpfReg0450.TXT != null ? _SpfReg0450.TXT : DBNull.Value;

						// scope_identity() returns numeric. The CONVERT to bigint makes
						// ExecuteScalar hand back a boxed long, which this cast needs.
						return (long)cmd.ExecuteScalar();
					} catch (Exception ex) {
						// Only the original message is carried over; its type and stack trace are
						// lost. A failure in Open happens before the try and propagates unwrapped.
						throw new System.Exception("[dbo].[SpfReg0450]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns the row with this ID, or null when there is none. TOP 1 limits the result to a
		/// single row. Exceptions from this method are not wrapped.
		/// </summary>
		public static SpfReg0450 Ler(long SpfReg0450ID) {
			var _SpfReg0450 = new SpfReg0450();
			var ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0450] WHERE [dbo].[SpfReg0450].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0450ID;

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cmd.Connection.Close();
					// An empty result table means no match. The instance created at the top is
					// discarded on both paths.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					else
						_SpfReg0450 = ParseSpfReg0450(ds.Tables[0].Rows[0]);
					return _SpfReg0450;
				}
			}
		}
		/// <summary>
		/// Overwrites every column except ID in the row matching _SpfReg0450.ID. Returns false when
		/// Ler finds nothing. Returns true only when the UPDATE reports exactly one affected row,
		/// so a row deleted between the two calls yields 0 and false.
		/// </summary>
		public static bool Alterar(SpfReg0450 _SpfReg0450) {

			if (Ler(_SpfReg0450.ID) != null) {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand cmd = new SqlCommand()) {
						cmd.Connection = cn;
						cmd.Connection.Open();

						try {
							cmd.CommandText =
							@"UPDATE [dbo].[SpfReg0450]
					SET
						[dbo].[SpfReg0450].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0450].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0450].[HASH] = @p_HASH,
						[dbo].[SpfReg0450].[REG] = @p_REG,
						[dbo].[SpfReg0450].[COD_INF] = @p_COD_INF,
						[dbo].[SpfReg0450].[TXT] = @p_TXT
					WHERE [dbo].[SpfReg0450].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0450.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0450.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0450.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0450.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0450.REG != null ? _SpfReg0450.REG : DBNull.Value;
							cmd.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = _SpfReg0450.COD_INF != null ? _SpfReg0450.COD_INF : DBNull.Value;
							cmd.Parameters.Add("@p_TXT", SqlDbType.VarChar, 255).Value = _SpfReg0450.TXT != null ? _SpfReg0450.TXT : DBNull.Value;

							int nAlterados = cmd.ExecuteNonQuery();
							return (nAlterados == 1);
						} catch (Exception ex) {
							throw new System.Exception("[dbo].[SpfReg0450]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Follows the same pattern as Alterar: check with Ler first, then return true only if
		/// exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfReg0450ID) {
			if (Ler(SpfReg0450ID) != null) {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand cmd = new SqlCommand()) {
						cmd.Connection = cn;
						cmd.Connection.Open();

						try {
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0450] WHERE [dbo].[SpfReg0450].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0450ID;

							int nExcluidos = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return nExcluidos == 1;
						} catch (Exception ex) {
							throw new System.Exception("[dbo].[SpfReg0450]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended verbatim after a space and must continue the statement as valid
		/// SQL. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT * FROM
		/// [dbo].[SpfReg0450] WHERE ID_PAI = 7 ORDER BY LINHA. Null means no filter and no
		/// guaranteed order. No matches gives an empty list.
		/// </summary>
		public static List<SpfReg0450> LerTodos(string whereOrder = null) {
			List<SpfReg0450> _ListagemSpfReg0450 = new List<SpfReg0450>();
			var ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0450]" + (whereOrder != null ? (" " + whereOrder) : "");

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					// Fill has already buffered every row into ds, so the connection can close
					// before parsing.
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows) {
						_ListagemSpfReg0450.Add(ParseSpfReg0450(row));
					}
					return _ListagemSpfReg0450;
				}
			}
		}
		/// <summary>
		/// Counts every row with no filter. In SQL Server COUNT(*) yields int, which matches the
		/// cast below.
		/// </summary>
		public static int LerCount() {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0450]";

					int _SpfReg0450Count = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();

					return _SpfReg0450Count;
				}
			}
		}
	}
}
