/*
 * Maps rows of the SpfRegE210 table in SQL Server to SpfRegE210 objects and back, through static
 * methods that each open their own connection from RegraNegocio.Conexao. The read methods (Ler,
 * LerTodos) fill a DataSet and pass each DataRow to ParseSpfRegE210, which builds the object.
 * Incluir and Alterar bind the same set of parameters and send null strings and empty nullable
 * decimals as DBNull. Alterar and Excluir call Ler first, so a missing ID gives false without
 * running the write. No state is kept between calls.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using Microsoft.Data.SqlClient;
	using Modelo.Configuracao;
	using System;
	using System.Collections.Generic;
	using System.Data;

	public class SpfRegE210DAL
	{
		/// <summary>
		/// Builds an object from one row of the table. Each decimal column is parsed only when it
		/// is not DBNull, so a null column stays null instead of becoming zero. Values go through
		/// ToString and then decimal.Parse, which uses the current culture. The four long columns
		/// and the two strings have no null check, so a null ID, ID_PAI, LINHA or HASH makes
		/// long.Parse throw.
		/// </summary>
		public static SpfRegE210 ParseSpfRegE210(DataRow row)
		{
			decimal? m;
			m = default;
			if (!row.IsNull("VL_SLD_CRED_ANT_ST")) m = decimal.Parse(row["VL_SLD_CRED_ANT_ST"].ToString());
			decimal? q;
			q = default;
			if (!row.IsNull("VL_DEVOL_ST")) q = decimal.Parse(row["VL_DEVOL_ST"].ToString());
			decimal? s;
			s = default;
			if (!row.IsNull("VL_RESSARC_ST")) s = decimal.Parse(row["VL_RESSARC_ST"].ToString());
			decimal? x;
			x = default;
			if (!row.IsNull("VL_OUT_CRED_ST")) x = decimal.Parse(row["VL_OUT_CRED_ST"].ToString());
			decimal? y;
			y = default;
			if (!row.IsNull("VL_AJ_CREDITOS_ST")) y = decimal.Parse(row["VL_AJ_CREDITOS_ST"].ToString());
			decimal? aj;
			aj = default;
			if (!row.IsNull("VL_RETENCAO_ST")) aj = decimal.Parse(row["VL_RETENCAO_ST"].ToString());
			decimal? @as;
			@as = default;
			if (!row.IsNull("VL_OUT_DEB_ST")) @as = decimal.Parse(row["VL_OUT_DEB_ST"].ToString());
			decimal? by;
			by = default;
			if (!row.IsNull("VL_AJ_DEBITOS_ST")) by = decimal.Parse(row["VL_AJ_DEBITOS_ST"].ToString());
			decimal? cc;
			cc = default;
			if (!row.IsNull("VL_SLD_DEV_ANT_ST")) cc = decimal.Parse(row["VL_SLD_DEV_ANT_ST"].ToString());
			decimal? dd;
			dd = default;
			if (!row.IsNull("VL_DEDUCOES_ST")) dd = decimal.Parse(row["VL_DEDUCOES_ST"].ToString());
			decimal? de;
			de = default;
			if (!row.IsNull("VL_ICMS_RECOL_ST")) de = decimal.Parse(row["VL_ICMS_RECOL_ST"].ToString());
			decimal? df;
			df = default;
			if (!row.IsNull("VL_SLD_CRED_ST_TRANSPORTAR")) df = decimal.Parse(row["VL_SLD_CRED_ST_TRANSPORTAR"].ToString());
			decimal? dg;
			dg = default;
			if (!row.IsNull("DEB_ESP_ST")) dg = decimal.Parse(row["DEB_ESP_ST"].ToString());
			// Every column name used here must exist in the row's table. A missing column makes
			// IsNull or the indexer throw ArgumentException.
			SpfRegE210 dh = new()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_MOV_ST = row["IND_MOV_ST"].ToString(),
				VL_SLD_CRED_ANT_ST = m,
				VL_DEVOL_ST = q,
				VL_RESSARC_ST = s,
				VL_OUT_CRED_ST = x,
				VL_AJ_CREDITOS_ST = y,
				VL_RETENCAO_ST = aj,
				VL_OUT_DEB_ST = @as,
				VL_AJ_DEBITOS_ST = by,
				VL_SLD_DEV_ANT_ST = cc,
				VL_DEDUCOES_ST = dd,
				VL_ICMS_RECOL_ST = de,
				VL_SLD_CRED_ST_TRANSPORTAR = df,
				DEB_ESP_ST = dg
			};
			return dh;
		}

		/// <summary>
		/// Inserts a row and returns the ID that the database assigns to it. ID is not in the
		/// column list, so any value in the object's ID is ignored. The batch ends by selecting
		/// scope_identity converted to bigint, which is what ExecuteScalar returns, so the cast to
		/// long succeeds only when the insert produced an identity value.
		/// </summary>
		public static long Incluir(SpfRegE210 _SpfRegE210)
		{
			using SqlConnection m = new(RegraNegocio.Conexao);
			using SqlCommand q = new();
			q.Connection = m;
			q.Connection.Open();
			// The connection is opened before the try, so a failure to connect comes out as the
			// original exception. Errors from the command itself are wrapped in a plain Exception
			// that carries only the original message text.
			try
			{
				q.CommandText = @"INSERT INTO [dbo].[SpfRegE210]
					(
						[dbo].[SpfRegE210].[ID_PAI],
						[dbo].[SpfRegE210].[LINHA],
						[dbo].[SpfRegE210].[HASH],
						[dbo].[SpfRegE210].[REG],
						[dbo].[SpfRegE210].[IND_MOV_ST],
						[dbo].[SpfRegE210].[VL_SLD_CRED_ANT_ST],
						[dbo].[SpfRegE210].[VL_DEVOL_ST],
						[dbo].[SpfRegE210].[VL_RESSARC_ST],
						[dbo].[SpfRegE210].[VL_OUT_CRED_ST],
						[dbo].[SpfRegE210].[VL_AJ_CREDITOS_ST],
						[dbo].[SpfRegE210].[VL_RETENCAO_ST],
						[dbo].[SpfRegE210].[VL_OUT_DEB_ST],
						[dbo].[SpfRegE210].[VL_AJ_DEBITOS_ST],
						[dbo].[SpfRegE210].[VL_SLD_DEV_ANT_ST],
						[dbo].[SpfRegE210].[VL_DEDUCOES_ST],
						[dbo].[SpfRegE210].[VL_ICMS_RECOL_ST],
						[dbo].[SpfRegE210].[VL_SLD_CRED_ST_TRANSPORTAR],
						[dbo].[SpfRegE210].[DEB_ESP_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV_ST,
						@p_VL_SLD_CRED_ANT_ST,
						@p_VL_DEVOL_ST,
						@p_VL_RESSARC_ST,
						@p_VL_OUT_CRED_ST,
						@p_VL_AJ_CREDITOS_ST,
						@p_VL_RETENCAO_ST,
						@p_VL_OUT_DEB_ST,
						@p_VL_AJ_DEBITOS_ST,
						@p_VL_SLD_DEV_ANT_ST,
						@p_VL_DEDUCOES_ST,
						@p_VL_ICMS_RECOL_ST,
						@p_VL_SLD_CRED_ST_TRANSPORTAR,
						@p_DEB_ESP_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
				q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE210.ID_PAI;
				q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE210.LINHA;
				q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE210.HASH;
				// A null string is sent as DBNull, because a parameter whose Value is null counts
				// as not supplied and the command would fail.
				q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE210.REG != null ? _SpfRegE210.REG : DBNull.Value;
				q.Parameters.Add("@p_IND_MOV_ST", SqlDbType.VarChar, 1).Value = _SpfRegE210.IND_MOV_ST != null ? _SpfRegE210.IND_MOV_ST : DBNull.Value;
				// Nullable decimals follow the same rule: no value becomes DBNull, and otherwise
				// the decimal itself is sent.
				q.Parameters.Add("@p_VL_SLD_CRED_ANT_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_CRED_ANT_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_CRED_ANT_ST;
				q.Parameters.Add("@p_VL_DEVOL_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_DEVOL_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_DEVOL_ST;
				q.Parameters.Add("@p_VL_RESSARC_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_RESSARC_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_RESSARC_ST;
				q.Parameters.Add("@p_VL_OUT_CRED_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_OUT_CRED_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_OUT_CRED_ST;
				q.Parameters.Add("@p_VL_AJ_CREDITOS_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_AJ_CREDITOS_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_AJ_CREDITOS_ST;
				q.Parameters.Add("@p_VL_RETENCAO_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_RETENCAO_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_RETENCAO_ST;
				q.Parameters.Add("@p_VL_OUT_DEB_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_OUT_DEB_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_OUT_DEB_ST;
				q.Parameters.Add("@p_VL_AJ_DEBITOS_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_AJ_DEBITOS_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_AJ_DEBITOS_ST;
				q.Parameters.Add("@p_VL_SLD_DEV_ANT_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_DEV_ANT_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_DEV_ANT_ST;
				q.Parameters.Add("@p_VL_DEDUCOES_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_DEDUCOES_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_DEDUCOES_ST;
				q.Parameters.Add("@p_VL_ICMS_RECOL_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_ICMS_RECOL_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_ICMS_RECOL_ST;
				q.Parameters.Add("@p_VL_SLD_CRED_ST_TRANSPORTAR", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_CRED_ST_TRANSPORTAR.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_CRED_ST_TRANSPORTAR;
				q.Parameters.Add("@p_DEB_ESP_ST", SqlDbType.Decimal).Value = !_SpfRegE210.DEB_ESP_ST.HasValue ? DBNull.Value : _SpfRegE210.DEB_ESP_ST;
				object s = q.ExecuteScalar();
				return (long)s;
			}
			catch (Exception aj)
			{
				throw new Exception("[dbo].[SpfRegE210]DAL - Falha na inclusão no banco. \n" + aj.Message);
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null when none does. TOP 1 with the ID filter means
		/// at most one row is parsed, taken from the first table of the filled DataSet.
		/// </summary>
		public static SpfRegE210 Ler(long SpfRegE210ID)
		{
			SpfRegE210 m = new();
			DataSet q = new();
			using (SqlConnection s = new(RegraNegocio.Conexao))
			{
				using SqlCommand x = new();
				x.Connection = s;
				x.Connection.Open();
				x.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE210] WHERE [dbo].[SpfRegE210].[ID] = @p_ID";
				x.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE210ID;
				// Fill uses the connection that is already open and leaves it open, which is why
				// Close follows. Leaving the using block would also close it.
				SqlDataAdapter y = new(x);
				y.Fill(q);
				x.Connection.Close();
				if (q.Tables[0].Rows.Count == 0) return null;
				m = ParseSpfRegE210(q.Tables[0].Rows[0]);
				return m;
			}
		}

		/// <summary>
		/// Updates every column except ID for the row that has the object's ID. Ler runs first on a
		/// separate connection, so an absent row returns false without sending the UPDATE.
		/// Otherwise the result is true only when exactly one row was affected, so a row removed
		/// between the two calls gives false (0 rows).
		/// </summary>
		public static bool Alterar(SpfRegE210 _SpfRegE210)
		{
			if (Ler(_SpfRegE210.ID) != null)
			{
				using (SqlConnection q = new(RegraNegocio.Conexao))
				{
					using SqlCommand s = new();
					s.Connection = q;
					s.Connection.Open();
					try
					{
						s.CommandText = @"UPDATE [dbo].[SpfRegE210]
					SET
						[dbo].[SpfRegE210].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE210].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE210].[HASH] = @p_HASH,
						[dbo].[SpfRegE210].[REG] = @p_REG,
						[dbo].[SpfRegE210].[IND_MOV_ST] = @p_IND_MOV_ST,
						[dbo].[SpfRegE210].[VL_SLD_CRED_ANT_ST] = @p_VL_SLD_CRED_ANT_ST,
						[dbo].[SpfRegE210].[VL_DEVOL_ST] = @p_VL_DEVOL_ST,
						[dbo].[SpfRegE210].[VL_RESSARC_ST] = @p_VL_RESSARC_ST,
						[dbo].[SpfRegE210].[VL_OUT_CRED_ST] = @p_VL_OUT_CRED_ST,
						[dbo].[SpfRegE210].[VL_AJ_CREDITOS_ST] = @p_VL_AJ_CREDITOS_ST,
						[dbo].[SpfRegE210].[VL_RETENCAO_ST] = @p_VL_RETENCAO_ST,
						[dbo].[SpfRegE210].[VL_OUT_DEB_ST] = @p_VL_OUT_DEB_ST,
						[dbo].[SpfRegE210].[VL_AJ_DEBITOS_ST] = @p_VL_AJ_DEBITOS_ST,
						[dbo].[SpfRegE210].[VL_SLD_DEV_ANT_ST] = @p_VL_SLD_DEV_ANT_ST,
						[dbo].[SpfRegE210].[VL_DEDUCOES_ST] = @p_VL_DEDUCOES_ST,
						[dbo].[SpfRegE210].[VL_ICMS_RECOL_ST] = @p_VL_ICMS_RECOL_ST,
						[dbo].[SpfRegE210].[VL_SLD_CRED_ST_TRANSPORTAR] = @p_VL_SLD_CRED_ST_TRANSPORTAR,
						[dbo].[SpfRegE210].[DEB_ESP_ST] = @p_DEB_ESP_ST
					WHERE [dbo].[SpfRegE210].[ID] = @p_ID";
						// Parameters are matched by name, so adding @p_ID first, unlike its place
						// in the SQL text, makes no difference.
						s.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE210.ID;
						s.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE210.ID_PAI;
						s.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE210.LINHA;
						s.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE210.HASH;
						s.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegE210.REG != null ? _SpfRegE210.REG : DBNull.Value;
						s.Parameters.Add("@p_IND_MOV_ST", SqlDbType.VarChar, 1).Value = _SpfRegE210.IND_MOV_ST != null ? _SpfRegE210.IND_MOV_ST : DBNull.Value;
						s.Parameters.Add("@p_VL_SLD_CRED_ANT_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_CRED_ANT_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_CRED_ANT_ST;
						s.Parameters.Add("@p_VL_DEVOL_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_DEVOL_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_DEVOL_ST;
						s.Parameters.Add("@p_VL_RESSARC_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_RESSARC_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_RESSARC_ST;
						s.Parameters.Add("@p_VL_OUT_CRED_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_OUT_CRED_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_OUT_CRED_ST;
						s.Parameters.Add("@p_VL_AJ_CREDITOS_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_AJ_CREDITOS_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_AJ_CREDITOS_ST;
						s.Parameters.Add("@p_VL_RETENCAO_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_RETENCAO_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_RETENCAO_ST;
						s.Parameters.Add("@p_VL_OUT_DEB_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_OUT_DEB_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_OUT_DEB_ST;
						s.Parameters.Add("@p_VL_AJ_DEBITOS_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_AJ_DEBITOS_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_AJ_DEBITOS_ST;
						s.Parameters.Add("@p_VL_SLD_DEV_ANT_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_DEV_ANT_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_DEV_ANT_ST;
						s.Parameters.Add("@p_VL_DEDUCOES_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_DEDUCOES_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_DEDUCOES_ST;
						s.Parameters.Add("@p_VL_ICMS_RECOL_ST", SqlDbType.Decimal).Value = !_SpfRegE210.VL_ICMS_RECOL_ST.HasValue ? DBNull.Value : _SpfRegE210.VL_ICMS_RECOL_ST;
						s.Parameters.Add("@p_VL_SLD_CRED_ST_TRANSPORTAR", SqlDbType.Decimal).Value = !_SpfRegE210.VL_SLD_CRED_ST_TRANSPORTAR.HasValue ? DBNull.Value : _SpfRegE210.VL_SLD_CRED_ST_TRANSPORTAR;
						s.Parameters.Add("@p_DEB_ESP_ST", SqlDbType.Decimal).Value = !_SpfRegE210.DEB_ESP_ST.HasValue ? DBNull.Value : _SpfRegE210.DEB_ESP_ST;
						int x = s.ExecuteNonQuery();
						return x == 1;
					}
					catch (Exception @as)
					{
						throw new Exception("[dbo].[SpfRegE210]DAL - Falha na alteração no banco. \n" + @as.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID and makes the same Ler check as Alterar. It returns
		/// false when the row is absent, and otherwise true only when exactly one row was removed.
		/// Errors are wrapped as in Incluir, and opening the connection stays outside the try.
		/// </summary>
		public static bool Excluir(long SpfRegE210ID)
		{
			if (Ler(SpfRegE210ID) != null)
			{
				using (SqlConnection q = new(RegraNegocio.Conexao))
				{
					using SqlCommand s = new();
					s.Connection = q;
					s.Connection.Open();
					try
					{
						s.CommandText = "DELETE FROM [dbo].[SpfRegE210] WHERE [dbo].[SpfRegE210].[ID] = @p_ID";
						s.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE210ID;
						int x = s.ExecuteNonQuery();
						s.Connection.Close();
						return x == 1;
					}
					catch (Exception aj)
					{
						throw new Exception("[dbo].[SpfRegE210]DAL - Falha na alteração no banco. \n" + aj.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row as an object, in the order the query produces. When whereOrder is
		/// given, it is added after a space to the SELECT text exactly as passed, so it must be SQL
		/// that starts with a clause. For example, "WHERE ID_PAI = 5" gives SELECT * FROM
		/// [dbo].[SpfRegE210] WHERE ID_PAI = 5. A null whereOrder reads the whole table, and an
		/// empty table gives an empty list.
		/// </summary>
		public static List<SpfRegE210> LerTodos(string whereOrder = null)
		{
			List<SpfRegE210> m = new();
			DataSet q = new();
			using (SqlConnection s = new(RegraNegocio.Conexao))
			{
				using SqlCommand x = new();
				x.Connection = s;
				x.Connection.Open();
				x.CommandText = "SELECT * FROM [dbo].[SpfRegE210]";
				if (whereOrder != null) x.CommandText += " " + whereOrder;
				SqlDataAdapter y = new(x);
				y.Fill(q);
				x.Connection.Close();
				foreach (DataRow by in q.Tables[0].Rows)
				{
					m.Add(ParseSpfRegE210(by));
				}
				return m;
			}
		}

		/// <summary>
		/// Counts all rows of the table. In SQL Server, COUNT(*) returns int, which is why unboxing
		/// the scalar straight to int works.
		/// </summary>
		public static int LerCount()
		{
			using SqlConnection m = new(RegraNegocio.Conexao);
			using SqlCommand q = new();
			q.Connection = m;
			q.Connection.Open();
			q.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE210]";
			int s = (int)q.ExecuteScalar();
			q.Connection.Close();
			return s;
		}
	}
}
