/*
 * Maps rows of the [dbo].[SpfRegE531] table to SpfRegE531 objects and back, opening a new
 * connection from Modelo.Configuracao.RegraNegocio.Conexao in each call. ParseSpfRegE531 turns a
 * DataRow into an object and is shared by Ler and LerTodos. Incluir inserts a row and returns the
 * ID the database generated. Alterar and Excluir first call Ler to confirm the ID exists, then run
 * their own command on a second connection, returning false when the row is absent. Failures in
 * Incluir, Alterar and Excluir are rethrown as a plain Exception that carries only the inner
 * message.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
namespace Persistencia.Calnelio.SpedFiscal

{
    public class SpfRegE531DAL
	{
		/// <summary>
		/// Expects a row holding every column of the table. ID, ID_PAI, LINHA and HASH are parsed
		/// from their text, so a DBNull there throws. String columns go through ToString, so a
		/// DBNull becomes an empty string, not null. Only DT_DOC and VL_AJ_ITEM can come back as
		/// null.
		/// </summary>
		public static SpfRegE531 ParseSpfRegE531(DataRow row)
		{
			DateTime? _DT_DOC;
			_DT_DOC = null;
			if (!row.IsNull("DT_DOC"))
				_DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

			decimal? _VL_AJ_ITEM;
			_VL_AJ_ITEM = null;
			if (!row.IsNull("VL_AJ_ITEM"))
				_VL_AJ_ITEM = decimal.Parse(row["VL_AJ_ITEM"].ToString());

			SpfRegE531 _SpfRegE531 = new SpfRegE531
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = _DT_DOC,
				COD_ITEM = row["COD_ITEM"].ToString(),
				VL_AJ_ITEM = _VL_AJ_ITEM,
				CHV_NFE = row["CHV_NFE"].ToString(),
			};

			return _SpfRegE531;
		}

		/// <summary>
		/// Leaves ID out of the column list because the table generates it. The trailing SELECT
		/// makes ExecuteScalar return that new ID.
		/// </summary>
		public static long Incluir(SpfRegE531 _SpfRegE531)
		{
			using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var SqlComm = new SqlCommand())
			{
				SqlComm.Connection = SqlConn;
				SqlComm.Connection.Open();
				try
				{
					SqlComm.CommandText = @"INSERT INTO [dbo].[SpfRegE531]
					(
						[dbo].[SpfRegE531].[ID_PAI],
						[dbo].[SpfRegE531].[LINHA],
						[dbo].[SpfRegE531].[HASH],
						[dbo].[SpfRegE531].[REG],
						[dbo].[SpfRegE531].[COD_PART],
						[dbo].[SpfRegE531].[COD_MOD],
						[dbo].[SpfRegE531].[SER],
						[dbo].[SpfRegE531].[SUB],
						[dbo].[SpfRegE531].[NUM_DOC],
						[dbo].[SpfRegE531].[DT_DOC],
						[dbo].[SpfRegE531].[COD_ITEM],
						[dbo].[SpfRegE531].[VL_AJ_ITEM],
						[dbo].[SpfRegE531].[CHV_NFE]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PART,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_COD_ITEM,
						@p_VL_AJ_ITEM,
						@p_CHV_NFE
					);
					SELECT CONVERT(bigint, scope_identity())";
					// Null strings are sent as DBNull. Each VarChar size matches the width given
					// for that column in the parameter list.
					SqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE531.ID_PAI;
					SqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE531.LINHA;
					SqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE531.HASH;
					SqlComm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE531.REG != null) ? _SpfRegE531.REG : DBNull.Value;
					SqlComm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = (_SpfRegE531.COD_PART != null) ? _SpfRegE531.COD_PART : DBNull.Value;
					SqlComm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegE531.COD_MOD != null) ? _SpfRegE531.COD_MOD : DBNull.Value;
					SqlComm.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = (_SpfRegE531.SER != null) ? _SpfRegE531.SER : DBNull.Value;
					SqlComm.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = (_SpfRegE531.SUB != null) ? _SpfRegE531.SUB : DBNull.Value;
					SqlComm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = (_SpfRegE531.NUM_DOC != null) ? _SpfRegE531.NUM_DOC : DBNull.Value;
					// A nullable date or decimal is compared with null so that an empty value
					// becomes DBNull. Otherwise the boxed value is sent.
					SqlComm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegE531.DT_DOC == null) ? DBNull.Value : _SpfRegE531.DT_DOC;
					SqlComm.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 255).Value = (_SpfRegE531.COD_ITEM != null) ? _SpfRegE531.COD_ITEM : DBNull.Value;
					SqlComm.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = (_SpfRegE531.VL_AJ_ITEM == null) ? DBNull.Value : _SpfRegE531.VL_AJ_ITEM;
					SqlComm.Parameters.Add("@p_CHV_NFE", SqlDbType.VarChar, 44).Value = (_SpfRegE531.CHV_NFE != null) ? _SpfRegE531.CHV_NFE : DBNull.Value;

					object result = SqlComm.ExecuteScalar();

					// The unboxing cast to long works only because the query converts
					// scope_identity() to bigint. Without that conversion the result would be a
					// decimal and the cast would throw.
					return (long)result;
				}
				catch (Exception ex)
				{
					// Only the message text is kept. The original exception is not attached as an
					// inner exception.
					throw new Exception("[dbo].[SpfRegE531]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns the matching entity, or null when no row has this ID. SELECT * supplies every
		/// column the parser reads.
		/// </summary>
		public static SpfRegE531 Ler(long SpfRegE531ID)
		{
			SpfRegE531 _SpfRegE531 = new SpfRegE531();
			DataSet ds = new DataSet();
			using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var SqlComm = new SqlCommand())
			{
				SqlComm.Connection = SqlConn;
				SqlComm.Connection.Open();
				SqlComm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE531] WHERE [dbo].[SpfRegE531].[ID] = @p_ID";
				SqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE531ID;
				SqlDataAdapter adapter = new SqlDataAdapter(SqlComm);
				adapter.Fill(ds);
				// The connection is closed before parsing because the data is already held in the
				// DataSet.
				SqlComm.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0)
					return null;

				_SpfRegE531 = ParseSpfRegE531(ds.Tables[0].Rows[0]);

				return _SpfRegE531;
			}
		}

		/// <summary>
		/// Every column is overwritten, so null fields on the object clear the stored values.
		/// Returns true only when exactly one row changed, and false when Ler finds no row.
		/// </summary>
		public static bool Alterar(SpfRegE531 _SpfRegE531)
		{
			// The existence check and the UPDATE are separate round trips on different
			// connections.
			if (Ler(_SpfRegE531.ID) != null)
				using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var SqlComm = new SqlCommand())
				{
					SqlComm.Connection = SqlConn;
					SqlComm.Connection.Open();
					try
					{
						SqlComm.CommandText = @"UPDATE [dbo].[SpfRegE531]
					SET
						[dbo].[SpfRegE531].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE531].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE531].[HASH] = @p_HASH,
						[dbo].[SpfRegE531].[REG] = @p_REG,
						[dbo].[SpfRegE531].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegE531].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegE531].[SER] = @p_SER,
						[dbo].[SpfRegE531].[SUB] = @p_SUB,
						[dbo].[SpfRegE531].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegE531].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegE531].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegE531].[VL_AJ_ITEM] = @p_VL_AJ_ITEM,
						[dbo].[SpfRegE531].[CHV_NFE] = @p_CHV_NFE
					WHERE [dbo].[SpfRegE531].[ID] = @p_ID";
						SqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE531.ID;
						SqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE531.ID_PAI;
						SqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE531.LINHA;
						SqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE531.HASH;
						SqlComm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE531.REG != null) ? _SpfRegE531.REG : DBNull.Value;
						SqlComm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = (_SpfRegE531.COD_PART != null) ? _SpfRegE531.COD_PART : DBNull.Value;
						SqlComm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegE531.COD_MOD != null) ? _SpfRegE531.COD_MOD : DBNull.Value;
						SqlComm.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = (_SpfRegE531.SER != null) ? _SpfRegE531.SER : DBNull.Value;
						SqlComm.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = (_SpfRegE531.SUB != null) ? _SpfRegE531.SUB : DBNull.Value;
						SqlComm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = (_SpfRegE531.NUM_DOC != null) ? _SpfRegE531.NUM_DOC : DBNull.Value;
						SqlComm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegE531.DT_DOC == null) ? DBNull.Value : _SpfRegE531.DT_DOC;
						SqlComm.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 255).Value = (_SpfRegE531.COD_ITEM != null) ? _SpfRegE531.COD_ITEM : DBNull.Value;
						SqlComm.Parameters.Add("@p_VL_AJ_ITEM", SqlDbType.Decimal).Value = (_SpfRegE531.VL_AJ_ITEM == null) ? DBNull.Value : _SpfRegE531.VL_AJ_ITEM;
						SqlComm.Parameters.Add("@p_CHV_NFE", SqlDbType.VarChar, 44).Value = (_SpfRegE531.CHV_NFE != null) ? _SpfRegE531.CHV_NFE : DBNull.Value;

						int rowsAffected = SqlComm.ExecuteNonQuery();

						return (rowsAffected == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegE531]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			return false;
		}

		/// <summary>
		/// Follows the same pattern as Alterar. Returns false for an unknown ID, and true only when
		/// exactly one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfRegE531ID)
		{
			if (Ler(SpfRegE531ID) != null)
				using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var SqlComm = new SqlCommand())
				{
					SqlComm.Connection = SqlConn;
					SqlComm.Connection.Open();
					try
					{
						SqlComm.CommandText = @"DELETE FROM [dbo].[SpfRegE531] WHERE [dbo].[SpfRegE531].[ID] = @p_ID";
						SqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE531ID;

						int rowsAffected = SqlComm.ExecuteNonQuery();

						SqlComm.Connection.Close();

						return (rowsAffected == 1);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegE531]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a single space, so the caller passes whole
		/// clauses, for example "WHERE ID_PAI = 5 ORDER BY LINHA". A null whereOrder reads the
		/// whole table. An empty result gives an empty list.
		/// </summary>
		public static List<SpfRegE531> LerTodos(string whereOrder = null)
		{
			List<SpfRegE531> _SpfRegE531s = new List<SpfRegE531>();
			DataSet ds = new DataSet();
			using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var SqlComm = new SqlCommand())
			{
				SqlComm.Connection = SqlConn;
				SqlComm.Connection.Open();
				SqlComm.CommandText = @"SELECT * FROM [dbo].[SpfRegE531]";
				if (whereOrder != null)
					SqlComm.CommandText += " " + whereOrder;
				SqlDataAdapter adapter = new SqlDataAdapter(SqlComm);
				adapter.Fill(ds);
				SqlComm.Connection.Close();
				// Each row is converted by ParseSpfRegE531, so one unparsable row aborts the whole
				// read.
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					_SpfRegE531s.Add(ParseSpfRegE531(row));
				}

				return _SpfRegE531s;
			}
		}

		public static int LerCount()
		{
			using (SqlConnection SqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var SqlComm = new SqlCommand())
			{
				SqlComm.Connection = SqlConn;
				SqlComm.Connection.Open();
				SqlComm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE531]";
				// COUNT(*) yields an int, which is why the direct cast is valid. The count covers
				// the whole table, with no filter.
				int count = (int)SqlComm.ExecuteScalar();
				SqlComm.Connection.Close();
				return count;
			}
		}
	}

}
