/*
 * Reads and writes rows of the [dbo].[SpfRegC320] table as SpfRegC320 objects through static
 * methods. Each method opens its own SqlConnection from RegraNegocio.Conexao, and using blocks
 * dispose it. ParseSpfRegC320 turns a DataRow into an object and is shared by Ler and LerTodos.
 * Alterar and Excluir first call Ler to check that the ID exists, so each opens two connections
 * and returns false without touching the table when no row matches. Incluir, Alterar and Excluir
 * catch any exception in their try blocks and rethrow a plain Exception that carries the table
 * name and the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC320DAL
    {
        /// <summary>
        /// Maps a row that must contain every named column, since indexing a missing column throws.
        /// ID, ID_PAI, LINHA and HASH are parsed without a null check, so a DB NULL in any of them
        /// becomes an empty string that long.Parse rejects with a FormatException.
        /// </summary>
        public static SpfRegC320 ParseSpfRegC320(DataRow row)
            {
                // Each decimal column is tested with IsNull first because DBNull.ToString() yields
                // an empty string, which decimal.Parse would reject. A NULL therefore maps to a
                // null property instead of an error.
                decimal? _ALIQ_ICMS = null;
                if (!row.IsNull("ALIQ_ICMS")) _ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
                decimal? _VL_OPR = null;
                if (!row.IsNull("VL_OPR")) _VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
                decimal? _VL_BC_ICMS = null;
                if (!row.IsNull("VL_BC_ICMS")) _VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
                decimal? _VL_ICMS = null;
                if (!row.IsNull("VL_ICMS")) _VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
                decimal? _VL_RED_BC = null;
                if (!row.IsNull("VL_RED_BC")) _VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());
            
                // Text columns are read with ToString, so a DB NULL in REG, CST_ICMS, CFOP or
                // COD_OBS comes back as an empty string, not null. Passing that object to Incluir
                // or Alterar writes empty text rather than NULL.
                SpfRegC320 obj = new SpfRegC320
                {
                    ID = long.Parse(row["ID"].ToString()),
                    ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                    LINHA = long.Parse(row["LINHA"].ToString()),
                    HASH = long.Parse(row["HASH"].ToString()),
                    REG = row["REG"].ToString(),
                    CST_ICMS = row["CST_ICMS"].ToString(),
                    CFOP = row["CFOP"].ToString(),
                    ALIQ_ICMS = _ALIQ_ICMS,
                    VL_OPR = _VL_OPR,
                    VL_BC_ICMS = _VL_BC_ICMS,
                    VL_ICMS = _VL_ICMS,
                    VL_RED_BC = _VL_RED_BC,
                    COD_OBS = row["COD_OBS"].ToString(),
            
        };
                return obj;
            }

        /// <summary>
        /// Inserts every column except ID, so the object's ID value is ignored. The batch ends with
        /// SELECT CONVERT(bigint, scope_identity()), which returns the identity created by this
        /// insert in this scope as a bigint, so ExecuteScalar yields a boxed long and the cast to
        /// long matches.
        /// </summary>
        public static long Incluir(SpfRegC320 _SpfRegC320)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // The connection is opened before the try, so a failure to connect escapes
                    // without the table-name wrapper.
                    cmd.Connection.Open();

                    try
                    {
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC320]
					(
						[dbo].[SpfRegC320].[ID_PAI],
						[dbo].[SpfRegC320].[LINHA],
						[dbo].[SpfRegC320].[HASH],
						[dbo].[SpfRegC320].[REG],
						[dbo].[SpfRegC320].[CST_ICMS],
						[dbo].[SpfRegC320].[CFOP],
						[dbo].[SpfRegC320].[ALIQ_ICMS],
						[dbo].[SpfRegC320].[VL_OPR],
						[dbo].[SpfRegC320].[VL_BC_ICMS],
						[dbo].[SpfRegC320].[VL_ICMS],
						[dbo].[SpfRegC320].[VL_RED_BC],
						[dbo].[SpfRegC320].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

					// Null strings and null decimals are sent as DBNull.Value, so the column
					// receives NULL. The NChar sizes 4, 3, 4 and 6 set the parameter lengths for
					// REG, CST_ICMS, CFOP and COD_OBS.
					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC320.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC320.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC320.HASH;
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC320.REG != null ? _SpfRegC320.REG : (object)DBNull.Value;
					cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.NChar, 3).Value = _SpfRegC320.CST_ICMS != null ? _SpfRegC320.CST_ICMS : (object)DBNull.Value;
					cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC320.CFOP != null ? _SpfRegC320.CFOP : (object)DBNull.Value;
					// The (object) cast gives both branches of the conditional the common type
					// object, so a null decimal? is replaced by DBNull.Value and a set value is
					// boxed as decimal.
					cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.ALIQ_ICMS == null ? (object)DBNull.Value : _SpfRegC320.ALIQ_ICMS;
					cmd.Parameters.Add("@p_VL_OPR", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_OPR == null ? (object)DBNull.Value : _SpfRegC320.VL_OPR;
					cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_BC_ICMS == null ? (object)DBNull.Value : _SpfRegC320.VL_BC_ICMS;
					cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_ICMS == null ? (object)DBNull.Value : _SpfRegC320.VL_ICMS;
					cmd.Parameters.Add("@p_VL_RED_BC", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_RED_BC == null ? (object)DBNull.Value : _SpfRegC320.VL_RED_BC;
					cmd.Parameters.Add("@p_COD_OBS", System.Data.SqlDbType.NChar, 6).Value = _SpfRegC320.COD_OBS != null ? _SpfRegC320.COD_OBS : (object)DBNull.Value;


                        object ret = cmd.ExecuteScalar();
                        // ExecuteScalar returns the first column of the first row of the last
                        // result set, which here is the converted identity.
                        return (long)ret;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegC320]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the row whose ID matches and returns it parsed, or null when there is none. The
        /// object created at the start is only a placeholder and is replaced on success.
        /// </summary>
        public static SpfRegC320 Ler(long SpfRegC320ID)
        {
            SpfRegC320 obj = new SpfRegC320();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC320] WHERE [dbo].[SpfRegC320].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC320ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // Fill has copied the rows into the DataSet, so the connection can close
                    // before the rows are parsed.
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0) //não achou registro
                    {
                        return null;
                    }
                    else
                    {
                        obj = ParseSpfRegC320(ds.Tables[0].Rows[0]);
                        return obj;
                    }
                }
            }

        }

        /// <summary>
        /// Returns false without an UPDATE when Ler finds no row with the object's ID. Otherwise it
        /// rewrites all columns except ID and returns true only if exactly one row was affected.
        /// The check and the UPDATE run on separate connections, so a row deleted in between makes
        /// the row count 0 and the result false.
        /// </summary>
        public static bool Alterar(SpfRegC320 _SpfRegC320)
        {
            if (Ler(_SpfRegC320.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegC320]
					SET
						[dbo].[SpfRegC320].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC320].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC320].[HASH] = @p_HASH,
						[dbo].[SpfRegC320].[REG] = @p_REG,
						[dbo].[SpfRegC320].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC320].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC320].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC320].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC320].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC320].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC320].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC320].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC320].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC320.ID;

							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC320.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC320.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC320.HASH;
							cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC320.REG != null ? _SpfRegC320.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.NChar, 3).Value = _SpfRegC320.CST_ICMS != null ? _SpfRegC320.CST_ICMS : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC320.CFOP != null ? _SpfRegC320.CFOP : (object)DBNull.Value;
							cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.ALIQ_ICMS == null ? (object)DBNull.Value : _SpfRegC320.ALIQ_ICMS;
							cmd.Parameters.Add("@p_VL_OPR", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_OPR == null ? (object)DBNull.Value : _SpfRegC320.VL_OPR;
							cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_BC_ICMS == null ? (object)DBNull.Value : _SpfRegC320.VL_BC_ICMS;
							cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_ICMS == null ? (object)DBNull.Value : _SpfRegC320.VL_ICMS;
							cmd.Parameters.Add("@p_VL_RED_BC", System.Data.SqlDbType.Decimal).Value = _SpfRegC320.VL_RED_BC == null ? (object)DBNull.Value : _SpfRegC320.VL_RED_BC;
							cmd.Parameters.Add("@p_COD_OBS", System.Data.SqlDbType.NChar, 6).Value = _SpfRegC320.COD_OBS != null ? _SpfRegC320.COD_OBS : (object)DBNull.Value;

                            int ret = cmd.ExecuteNonQuery();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC320]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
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
        /// Deletes by ID after the same existence check as Alterar, returning true only when
        /// exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC320ID)
        {
            if (Ler(SpfRegC320ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC320] WHERE [dbo].[SpfRegC320].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC320ID;

                            int ret = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC320]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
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
        /// Returns every row, or the rows that whereOrder selects. whereOrder is appended as text
        /// after a space, so it must be a complete SQL tail such as "WHERE ID_PAI = 5 ORDER BY
        /// LINHA". An empty result gives an empty list, not null.
        /// </summary>
        public static List<SpfRegC320> LerTodos(String whereOrder = null)
        {
            List<SpfRegC320> colecao = new List<SpfRegC320>();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC320]";
                    
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                    
                    

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();


                    // Rows are parsed in the order the query returned them, so any ORDER BY in
                    // whereOrder carries over to the list.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        SpfRegC320 obj = ParseSpfRegC320(row);
                        colecao.Add(obj);
                    }

                    return colecao;
                }
            }

        }
        /// <summary>
        /// Counts all rows in the table and takes no filter. COUNT(*) yields a SQL int, which
        /// ExecuteScalar returns boxed as Int32, so the cast matches.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC320]";


                    Int32 count = (Int32)cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return count;
                }
            }
        }
    }
}
