/*
 * Maps rows of the SpfReg1320 table to SpfReg1320 objects and back, opening one short-lived
 * SqlConnection from RegraNegocio.Conexao per call. ParseSpfReg1320 is the single row-to-object
 * converter, shared by Ler and LerTodos. Incluir and Alterar send the same fourteen data columns
 * as typed parameters, turning null strings and empty nullable decimals into DBNull. Alterar and
 * Excluir first call Ler on a separate connection and return false without touching the table when
 * the ID is absent. Database failures in Incluir, Alterar and Excluir are rethrown as a plain
 * Exception whose message carries a table prefix and the original message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Every member except the empty constructor is static, so no connection, command or cache is
	/// shared between calls.
	/// </summary>
	public class SpfReg1320DAL
	{
		/// <summary>
		/// Builds a SpfReg1320 from a row that must contain every column named below. The four
		/// Int64 columns are parsed from their text form, so a DBNull there gives an empty string
		/// and long.Parse throws FormatException. String columns use ToString directly, so a NULL
		/// text column comes back as an empty string rather than null.
		/// </summary>
		public static SpfReg1320 ParseSpfReg1320(DataRow row)
		{
			// Each nullable decimal is parsed only after an IsNull check: a VAL_FECHA cell holding
			// 12.5 becomes 12.5m, while a NULL cell leaves p_dVAL_FECHA at null.
			decimal? p_dVAL_FECHA=null;
			if (!row.IsNull("VAL_FECHA")) { p_dVAL_FECHA = decimal.Parse(row["VAL_FECHA"].ToString()); }
			decimal? p_dVAL_ABERT=null;
			if (!row.IsNull("VAL_ABERT")) { p_dVAL_ABERT = decimal.Parse(row["VAL_ABERT"].ToString()); }
			decimal? p_dVOL_AFERI=null;
			if (!row.IsNull("VOL_AFERI")) { p_dVOL_AFERI = decimal.Parse(row["VOL_AFERI"].ToString()); }
			decimal? p_dVOL_VENDAS=null;
			if (!row.IsNull("VOL_VENDAS")) { p_dVOL_VENDAS = decimal.Parse(row["VOL_VENDAS"].ToString()); }

			SpfReg1320 _SpfReg1320 = new SpfReg1320
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_BICO = row["NUM_BICO"].ToString(),
				NR_INTERV = row["NR_INTERV"].ToString(),
				MOT_INTERV = row["MOT_INTERV"].ToString(),
				NOM_INTERV = row["NOM_INTERV"].ToString(),
				CNPJ_INTERV = row["CNPJ_INTERV"].ToString(),
				CPF_INTERV = row["CPF_INTERV"].ToString(),
				VAL_FECHA = p_dVAL_FECHA,
				VAL_ABERT = p_dVAL_ABERT,
				VOL_AFERI = p_dVOL_AFERI,
				VOL_VENDAS = p_dVOL_VENDAS
			};
			return _SpfReg1320;
		}

		/// <summary>
		/// Inserts the object as a new row and returns the identity the database assigned. The
		/// object's own ID is neither sent nor updated, so callers must use the return value.
		/// </summary>
		public static Int64 Incluir(SpfReg1320 _SpfReg1320)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity() yields
						// the identity created by this INSERT. CONVERT to bigint makes the scalar
						// match the Int64 cast on ExecuteScalar.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1320]
					(
						[dbo].[SpfReg1320].[ID_PAI],
						[dbo].[SpfReg1320].[LINHA],
						[dbo].[SpfReg1320].[HASH],
						[dbo].[SpfReg1320].[REG],
						[dbo].[SpfReg1320].[NUM_BICO],
						[dbo].[SpfReg1320].[NR_INTERV],
						[dbo].[SpfReg1320].[MOT_INTERV],
						[dbo].[SpfReg1320].[NOM_INTERV],
						[dbo].[SpfReg1320].[CNPJ_INTERV],
						[dbo].[SpfReg1320].[CPF_INTERV],
						[dbo].[SpfReg1320].[VAL_FECHA],
						[dbo].[SpfReg1320].[VAL_ABERT],
						[dbo].[SpfReg1320].[VOL_AFERI],
						[dbo].[SpfReg1320].[VOL_VENDAS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_BICO,
						@p_NR_INTERV,
						@p_MOT_INTERV,
						@p_NOM_INTERV,
						@p_CNPJ_INTERV,
						@p_CPF_INTERV,
						@p_VAL_FECHA,
						@p_VAL_ABERT,
						@p_VOL_AFERI,
						@p_VOL_VENDAS
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.HASH;
						// A null string becomes DBNull so the column receives SQL NULL. The
						// (object) cast gives both branches of the conditional a common type.
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg1320.REG == null ? (object)System.DBNull.Value : _SpfReg1320.REG;
						cmd.Parameters.Add("@p_NUM_BICO", System.Data.SqlDbType.NVarChar, 255).Value = _SpfReg1320.NUM_BICO == null ? (object)System.DBNull.Value : _SpfReg1320.NUM_BICO;
						cmd.Parameters.Add("@p_NR_INTERV", System.Data.SqlDbType.NVarChar, 255).Value = _SpfReg1320.NR_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.NR_INTERV;
						cmd.Parameters.Add("@p_MOT_INTERV", System.Data.SqlDbType.NVarChar, 50).Value = _SpfReg1320.MOT_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.MOT_INTERV;
						cmd.Parameters.Add("@p_NOM_INTERV", System.Data.SqlDbType.NVarChar, 30).Value = _SpfReg1320.NOM_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.NOM_INTERV;
						cmd.Parameters.Add("@p_CNPJ_INTERV", System.Data.SqlDbType.NVarChar, 14).Value = _SpfReg1320.CNPJ_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.CNPJ_INTERV;
						cmd.Parameters.Add("@p_CPF_INTERV", System.Data.SqlDbType.NVarChar, 11).Value = _SpfReg1320.CPF_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.CPF_INTERV;
						// A nullable decimal without a value is sent as DBNull; otherwise the
						// boxed decimal is sent.
						cmd.Parameters.Add("@p_VAL_FECHA", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VAL_FECHA.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VAL_FECHA;
						cmd.Parameters.Add("@p_VAL_ABERT", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VAL_ABERT.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VAL_ABERT;
						cmd.Parameters.Add("@p_VOL_AFERI", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VOL_AFERI.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VOL_AFERI;
						cmd.Parameters.Add("@p_VOL_VENDAS", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VOL_VENDAS.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VOL_VENDAS;

						Int64 _ID = (Int64)cmd.ExecuteScalar();

						return _ID;
					}
					catch (Exception ex)
					{
						// The new exception keeps only the original message text, after the table
						// prefix and a newline. The original exception is not attached as
						// InnerException.
						throw new Exception("[dbo].[SpfReg1320]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null when none exists. Alterar and Excluir use this
		/// null result as their existence check.
		/// </summary>
		public static SpfReg1320 Ler(Int64 SpfReg1320ID)
		{
			SpfReg1320 _SpfReg1320 = new SpfReg1320();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1320] WHERE [dbo].[SpfReg1320].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1320ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);

					// The connection is closed once the DataSet is filled, so parsing works only
					// on the in-memory rows.
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfReg1320 = ParseSpfReg1320(ds.Tables[0].Rows[0]);

					return _SpfReg1320;
				}
			}
		}

		/// <summary>
		/// Updates the row with the object's ID and returns true only when exactly one row changed.
		/// If Ler finds no such ID, it returns false and sends no UPDATE. The check and the UPDATE
		/// run on separate connections, so a row removed in between makes ExecuteNonQuery report 0
		/// and the result false.
		/// </summary>
		public static Boolean Alterar(SpfReg1320 _SpfReg1320)
		{
			if (Ler(_SpfReg1320.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							// Every column except ID is overwritten, so properties left unset on
							// the passed object replace stored values with their defaults or NULL.
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1320]
					SET
						[dbo].[SpfReg1320].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1320].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1320].[HASH] = @p_HASH,
						[dbo].[SpfReg1320].[REG] = @p_REG,
						[dbo].[SpfReg1320].[NUM_BICO] = @p_NUM_BICO,
						[dbo].[SpfReg1320].[NR_INTERV] = @p_NR_INTERV,
						[dbo].[SpfReg1320].[MOT_INTERV] = @p_MOT_INTERV,
						[dbo].[SpfReg1320].[NOM_INTERV] = @p_NOM_INTERV,
						[dbo].[SpfReg1320].[CNPJ_INTERV] = @p_CNPJ_INTERV,
						[dbo].[SpfReg1320].[CPF_INTERV] = @p_CPF_INTERV,
						[dbo].[SpfReg1320].[VAL_FECHA] = @p_VAL_FECHA,
						[dbo].[SpfReg1320].[VAL_ABERT] = @p_VAL_ABERT,
						[dbo].[SpfReg1320].[VOL_AFERI] = @p_VOL_AFERI,
						[dbo].[SpfReg1320].[VOL_VENDAS] = @p_VOL_VENDAS
					WHERE [dbo].[SpfReg1320].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.ID;
							cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.LINHA;
							cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1320.HASH;
							cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg1320.REG == null ? (object)System.DBNull.Value : _SpfReg1320.REG;
							cmd.Parameters.Add("@p_NUM_BICO", System.Data.SqlDbType.NVarChar, 255).Value = _SpfReg1320.NUM_BICO == null ? (object)System.DBNull.Value : _SpfReg1320.NUM_BICO;
							cmd.Parameters.Add("@p_NR_INTERV", System.Data.SqlDbType.NVarChar, 255).Value = _SpfReg1320.NR_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.NR_INTERV;
							cmd.Parameters.Add("@p_MOT_INTERV", System.Data.SqlDbType.NVarChar, 50).Value = _SpfReg1320.MOT_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.MOT_INTERV;
							cmd.Parameters.Add("@p_NOM_INTERV", System.Data.SqlDbType.NVarChar, 30).Value = _SpfReg1320.NOM_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.NOM_INTERV;
							cmd.Parameters.Add("@p_CNPJ_INTERV", System.Data.SqlDbType.NVarChar, 14).Value = _SpfReg1320.CNPJ_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.CNPJ_INTERV;
							cmd.Parameters.Add("@p_CPF_INTERV", System.Data.SqlDbType.NVarChar, 11).Value = _SpfReg1320.CPF_INTERV == null ? (object)System.DBNull.Value : _SpfReg1320.CPF_INTERV;
							cmd.Parameters.Add("@p_VAL_FECHA", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VAL_FECHA.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VAL_FECHA;
							cmd.Parameters.Add("@p_VAL_ABERT", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VAL_ABERT.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VAL_ABERT;
							cmd.Parameters.Add("@p_VOL_AFERI", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VOL_AFERI.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VOL_AFERI;
							cmd.Parameters.Add("@p_VOL_VENDAS", System.Data.SqlDbType.Decimal).Value = !_SpfReg1320.VOL_VENDAS.HasValue ? System.DBNull.Value : (object)_SpfReg1320.VOL_VENDAS;

							int res = cmd.ExecuteNonQuery();
							return (res == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1320]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes the row with the given ID. It returns false when Ler finds no such row, and true
		/// only when the DELETE affects exactly one row.
		/// </summary>
		public static Boolean Excluir(Int64 SpfReg1320ID)
		{
			if (Ler(SpfReg1320ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1320] WHERE [dbo].[SpfReg1320].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1320ID;

							int res = cmd.ExecuteNonQuery();

							cmd.Connection.Close();

							return (res == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1320]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Loads rows into a list in the order the database returns them. An empty table yields an
		/// empty list, never null.
		/// </summary>
		public static List<SpfReg1320> LerTodos(string whereOrder = null)
		{
			List<SpfReg1320> SpfReg1320_list = new List<SpfReg1320>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1320]";

					// whereOrder is appended as is after one space, so it must be complete SQL
					// text such as "WHERE ID_PAI = 5 ORDER BY LINHA".
					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(cmd);

					da.Fill(ds);

					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						SpfReg1320_list.Add(ParseSpfReg1320(row));
					}
					return SpfReg1320_list;
				}
			}
		}

		/// <summary>
		/// Returns the table's row count. COUNT(*) yields an SQL int, which is why the scalar can
		/// be cast straight to Int32.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1320]";


					Int32 totalRegistros = (Int32)cmd.ExecuteScalar();

					cmd.Connection.Close();

					return totalRegistros;

				}
			}
		}

		public SpfReg1320DAL()
		{
		}
	}
}
