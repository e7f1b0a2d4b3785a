/*
 * Maps rows of [dbo].[SpfReg0460] to SpfReg0460 objects and back, through static methods that
 * insert, read by ID, update, delete, list and count. Each call opens and disposes its own
 * SqlConnection from RegraNegocio.Conexao, so nothing is shared between calls. All reads convert
 * rows through ParseSpfReg0460. Alterar and Excluir first call Ler, return false when the row is
 * missing, and otherwise run their statement on a second connection.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal {
	public class SpfReg0460DAL {
		/// <summary>
		/// Needs all seven columns in the row. ID, ID_PAI, LINHA and HASH are parsed from their
		/// string form, so a NULL there throws FormatException. A NULL in REG, COD_OBS or TXT
		/// becomes "", so a null stored by Incluir reads back as "".
		/// </summary>
		public static SpfReg0460 ParseSpfReg0460(DataRow row) {

			SpfReg0460 _SpfReg0460 = new SpfReg0460() {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OBS = row["COD_OBS"].ToString(),
				TXT = row["TXT"].ToString()
			};
			return _SpfReg0460;
		}
		/// <summary>
		/// Inserts without ID and returns the identity that scope_identity() reports for this
		/// batch. An identity created by a trigger does not change the result.
		/// </summary>
		public static long Incluir(SpfReg0460 _SpfReg0460) {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					try {
						cmd.CommandText =
					@"INSERT INTO [dbo].[SpfReg0460]
					(
						[dbo].[SpfReg0460].[ID_PAI],
						[dbo].[SpfReg0460].[LINHA],
						[dbo].[SpfReg0460].[HASH],
						[dbo].[SpfReg0460].[REG],
						[dbo].[SpfReg0460].[COD_OBS],
						[dbo].[SpfReg0460].[TXT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OBS,
						@p_TXT
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0460.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0460.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0460.HASH;
						// Null strings go to the database as DBNull. The sizes 4, 6 and 255 cap
						// how many characters are transmitted for each value.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0460.REG != null ? _SpfReg0460.REG : DBNull.Value;
						cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfReg0460.COD_OBS != null ? _SpfReg0460.COD_OBS : DBNull.Value;
						cmd.Parameters.Add("@p_TXT", SqlDbType.VarChar, 255).Value = _SpfReg0460.TXT != null ? _SpfReg0460.TXT : DBNull.Value;

						// The CONVERT to bigint in the SQL makes ExecuteScalar return a boxed long
						// rather than the numeric that scope_identity() yields, so this cast
						// works.
						return (long)cmd.ExecuteScalar();
					} catch (Exception ex) {
						// The new exception keeps only the message of the original. Errors from
						// Open happen outside the try and keep their own type.
						throw new System.Exception("[dbo].[SpfReg0460]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has this ID. Otherwise it parses the single row that TOP 1
		/// allows. Errors propagate as raised.
		/// </summary>
		public static SpfReg0460 Ler(long SpfReg0460ID) {
			var _SpfReg0460 = new SpfReg0460();
			var ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg0460] WHERE [dbo].[SpfReg0460].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0460ID;

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cmd.Connection.Close();
					// The empty-table test is the not-found case. The placeholder instance from
					// the top is never returned.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					else
						_SpfReg0460 = ParseSpfReg0460(ds.Tables[0].Rows[0]);
					return _SpfReg0460;
				}
			}
		}
		/// <summary>
		/// Updates every column except ID of the row whose ID matches. Returns false if Ler sees no
		/// row. Returns true only if exactly one row changed; if the row disappears after the
		/// check, the count is 0 and the result is false.
		/// </summary>
		public static bool Alterar(SpfReg0460 _SpfReg0460) {

			if (Ler(_SpfReg0460.ID) != null) {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand cmd = new SqlCommand()) {
						cmd.Connection = cn;
						cmd.Connection.Open();

						try {
							cmd.CommandText =
							@"UPDATE [dbo].[SpfReg0460]
					SET
						[dbo].[SpfReg0460].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0460].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0460].[HASH] = @p_HASH,
						[dbo].[SpfReg0460].[REG] = @p_REG,
						[dbo].[SpfReg0460].[COD_OBS] = @p_COD_OBS,
						[dbo].[SpfReg0460].[TXT] = @p_TXT
					WHERE [dbo].[SpfReg0460].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0460.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0460.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0460.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0460.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0460.REG != null ? _SpfReg0460.REG : DBNull.Value;
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfReg0460.COD_OBS != null ? _SpfReg0460.COD_OBS : DBNull.Value;
							cmd.Parameters.Add("@p_TXT", SqlDbType.VarChar, 255).Value = _SpfReg0460.TXT != null ? _SpfReg0460.TXT : DBNull.Value;

							int nAlterados = cmd.ExecuteNonQuery();
							return (nAlterados == 1);
						} catch (Exception ex) {
							throw new System.Exception("[dbo].[SpfReg0460]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Checks with Ler, then deletes. Returns true only when exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfReg0460ID) {
			if (Ler(SpfReg0460ID) != null) {
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand cmd = new SqlCommand()) {
						cmd.Connection = cn;
						cmd.Connection.Open();

						try {
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg0460] WHERE [dbo].[SpfReg0460].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0460ID;

							int nExcluidos = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return nExcluidos == 1;
						} catch (Exception ex) {
							throw new System.Exception("[dbo].[SpfReg0460]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// The optional clause is appended after a space with no changes. "WHERE ID_PAI = 3" gives
		/// SELECT * FROM [dbo].[SpfReg0460] WHERE ID_PAI = 3. Null returns all rows in no set
		/// order. An empty result gives an empty list, not null.
		/// </summary>
		public static List<SpfReg0460> LerTodos(string whereOrder = null) {
			List<SpfReg0460> _ListagemSpfReg0460 = new List<SpfReg0460>();
			var ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0460]" + (whereOrder != null ? (" " + whereOrder) : "");

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					// All rows are already held in ds, so the connection can close before the
					// loop.
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows) {
						_ListagemSpfReg0460.Add(ParseSpfReg0460(row));
					}
					return _ListagemSpfReg0460;
				}
			}
		}
		/// <summary>
		/// Counts every row in the table. SQL Server returns COUNT(*) as int, so the cast holds.
		/// </summary>
		public static int LerCount() {
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand cmd = new SqlCommand()) {
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg0460]";

					int _SpfReg0460Count = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();

					return _SpfReg0460Count;
				}
			}
		}
	}
}
