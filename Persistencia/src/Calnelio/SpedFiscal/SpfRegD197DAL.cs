/*
 * Maps rows of the SpfRegD197 table to SpfRegD197 objects and back, with insert, read by ID,
 * update, delete, filtered listing and row count. Every method is static and opens its own
 * SqlConnection from RegraNegocio.Conexao, so no connection or transaction is shared between
 * calls. ParseSpfRegD197 is the single row-to-object conversion used by Ler and LerTodos. Alterar
 * and Excluir each call Ler first, on a separate connection, and touch the table only when that
 * read finds the row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD197DAL
	{
        /// <summary>
        /// Builds an entity from a row that must contain every column named below. ID, ID_PAI,
        /// LINHA and HASH go through ToString and long.Parse, so a NULL in any of them throws a
        /// FormatException instead of yielding 0.
        /// </summary>
        public static SpfRegD197 ParseSpfRegD197(DataRow row)
        {
            // Each of the four decimal columns stays null when the column is NULL. Otherwise the
            // value is turned into text and parsed back as a decimal, so 1234.50 read from the row
            // becomes 1234.50m.
            decimal? _VL_BC_ICMS = null;
            if (!row.IsNull("VL_BC_ICMS")) _VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());

            decimal? _ALIQ_ICMS = null;
            if (!row.IsNull("ALIQ_ICMS")) _ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());

            decimal? _VL_ICMS = null;
            if (!row.IsNull("VL_ICMS")) _VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

            decimal? _VL_OUTROS = null;
            if (!row.IsNull("VL_OUTROS")) _VL_OUTROS = decimal.Parse(row["VL_OUTROS"].ToString());

            // Text columns are not null-checked, and DBNull.ToString returns String.Empty. A NULL
            // REG, COD_AJ, DESCR_COMPL_AJ or COD_ITEM therefore comes back as an empty string, so
            // a null text value never survives a read.
            SpfRegD197 _SpfRegD197 = new SpfRegD197
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_AJ = row["COD_AJ"].ToString(),
				DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				VL_BC_ICMS = _VL_BC_ICMS,
				ALIQ_ICMS = _ALIQ_ICMS,
				VL_ICMS = _VL_ICMS,
				VL_OUTROS = _VL_OUTROS
            };
            return _SpfRegD197;
        }

		/// <summary>
		/// Inserts the record and returns the new key. The argument's ID property is neither read
		/// nor updated, so callers must use the return value to know which row was created.
		/// </summary>
		public static long Incluir(SpfRegD197 _SpfRegD197)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
                cmd.Connection = conn;
				cmd.Connection.Open();
				try
				{

					// ID is left out of the column list. SCOPE_IDENTITY, run in the same batch,
					// returns the identity made by this INSERT. It is converted to bigint so that
					// the boxed scalar unboxes directly with the (long) cast; SCOPE_IDENTITY's own
					// numeric result would not unbox to long.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD197]
					(
						[dbo].[SpfRegD197].[ID_PAI],
						[dbo].[SpfRegD197].[LINHA],
						[dbo].[SpfRegD197].[HASH],
						[dbo].[SpfRegD197].[REG],
						[dbo].[SpfRegD197].[COD_AJ],
						[dbo].[SpfRegD197].[DESCR_COMPL_AJ],
						[dbo].[SpfRegD197].[COD_ITEM],
						[dbo].[SpfRegD197].[VL_BC_ICMS],
						[dbo].[SpfRegD197].[ALIQ_ICMS],
						[dbo].[SpfRegD197].[VL_ICMS],
						[dbo].[SpfRegD197].[VL_OUTROS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ,
						@p_DESCR_COMPL_AJ,
						@p_COD_ITEM,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_OUTROS
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD197.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD197.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD197.HASH;
					// Null strings and empty nullable decimals are sent as DBNull.Value. The cast
					// to object gives both branches of each conditional one common type.
					cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD197.REG != null ? (object)_SpfRegD197.REG : DBNull.Value;
					cmd.Parameters.Add("@p_COD_AJ", SqlDbType.NVarChar, 10).Value = _SpfRegD197.COD_AJ != null ? (object)_SpfRegD197.COD_AJ : DBNull.Value;
					cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.NVarChar, 255).Value = _SpfRegD197.DESCR_COMPL_AJ != null ? (object)_SpfRegD197.DESCR_COMPL_AJ : DBNull.Value;
					cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegD197.COD_ITEM != null ? (object)_SpfRegD197.COD_ITEM : DBNull.Value;
					cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_BC_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_BC_ICMS;
					cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.ALIQ_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.ALIQ_ICMS;
					cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_ICMS;
					cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_OUTROS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_OUTROS;
                    object retornoExec = cmd.ExecuteScalar();
					return (long)retornoExec;
				}
				catch (Exception ex)
				{
					// Only failures inside the try are rewrapped, so an error from Open surfaces
					// unchanged. The new Exception carries the table prefix and the inner message
					// only, without setting InnerException.
					throw new Exception("[dbo].[SpfRegD197]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID equals SpfRegD197ID, or null when there is none. For example,
		/// an ID already removed by Excluir gives null.
		/// </summary>
		public static SpfRegD197 Ler(long SpfRegD197ID)
		{
			SpfRegD197 _SpfRegD197 = new SpfRegD197();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
                cmd.Connection = conn;
				cmd.Connection.Open();
				cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD197] WHERE [dbo].[SpfRegD197].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD197ID;

				SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
				sqlDataAdapter.SelectCommand = cmd;
				// The connection is already open, so Fill leaves it open afterwards. That is why
				// it is closed explicitly before the row is parsed.
				sqlDataAdapter.Fill(ds);

				cmd.Connection.Close();
				// An empty result means no record has that ID, and null is returned rather than a
				// default object.
				if (ds.Tables[0].Rows.Count == 0) return null;
				_SpfRegD197 = ParseSpfRegD197(ds.Tables[0].Rows[0]);
				return _SpfRegD197;
			}
		}

        /// <summary>
        /// Overwrites every column except ID in the row that has the same ID. Returns false without
        /// writing when Ler finds no such row. Otherwise it returns true only if the UPDATE reports
        /// exactly one affected row; a count of 0 gives false.
        /// </summary>
        public static bool Alterar(SpfRegD197 _SpfRegD197)
        {
			if (Ler(_SpfRegD197.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
                    cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegD197]
					SET
						[dbo].[SpfRegD197].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD197].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD197].[HASH] = @p_HASH,
						[dbo].[SpfRegD197].[REG] = @p_REG,
						[dbo].[SpfRegD197].[COD_AJ] = @p_COD_AJ,
						[dbo].[SpfRegD197].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfRegD197].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegD197].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD197].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD197].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD197].[VL_OUTROS] = @p_VL_OUTROS
					WHERE [dbo].[SpfRegD197].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD197.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD197.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD197.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD197.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD197.REG != null ? (object)_SpfRegD197.REG : DBNull.Value;
						cmd.Parameters.Add("@p_COD_AJ", SqlDbType.NVarChar, 10).Value = _SpfRegD197.COD_AJ != null ? (object)_SpfRegD197.COD_AJ : DBNull.Value;
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.NVarChar, 255).Value = _SpfRegD197.DESCR_COMPL_AJ != null ? (object)_SpfRegD197.DESCR_COMPL_AJ : DBNull.Value;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = _SpfRegD197.COD_ITEM != null ? (object)_SpfRegD197.COD_ITEM : DBNull.Value;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_BC_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_BC_ICMS;
						cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.ALIQ_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.ALIQ_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_ICMS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_ICMS;
						cmd.Parameters.Add("@p_VL_OUTROS", SqlDbType.Decimal).Value = !_SpfRegD197.VL_OUTROS.HasValue ? (object)DBNull.Value : _SpfRegD197.VL_OUTROS;
						int retornoExec = cmd.ExecuteNonQuery();
						return retornoExec == 1 ? true : false;
					}
					catch (Exception ex)
					{
						// Wraps UPDATE failures the same way as Incluir, keeping only the inner
						// message.
						throw new Exception("[dbo].[SpfRegD197]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
        }

        /// <summary>
        /// Deletes by ID, with the same check first as Alterar. Returns false when Ler finds
        /// nothing, and otherwise true only when exactly one row was deleted.
        /// </summary>
        public static bool Excluir(long SpfRegD197ID)
        {
			if (Ler(SpfRegD197ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
                    cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD197] WHERE [dbo].[SpfRegD197].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD197ID;

						int retornoExec = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return retornoExec == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegD197]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
        }

        /// <summary>
        /// Returns every row, optionally filtered or sorted by whereOrder. That text is appended
        /// after one space as given, so it must carry its own keywords. For example, "WHERE ID_PAI
        /// = 7 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegD197] WHERE ID_PAI = 7 ORDER BY
        /// LINHA. No matching rows gives an empty list, not null.
        /// </summary>
        public static List<SpfRegD197> LerTodos(string whereOrder = null)
        {
            List<SpfRegD197> lst = new List<SpfRegD197>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD197]";
                if (whereOrder != null) cmd.CommandText += " " + whereOrder;

                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter();
                sqlDataAdapter.SelectCommand = cmd;
                sqlDataAdapter.Fill(ds);

                cmd.Connection.Close();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    lst.Add(ParseSpfRegD197(dr));
                }
                return lst;
            }
        }

        /// <summary>
        /// Counts all rows without a filter. COUNT(*) returns a SQL int, which is why the boxed
        /// scalar is unboxed straight to int.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD197]";
                int retornoExec = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();
                return retornoExec;
            }
        }
	}
}
