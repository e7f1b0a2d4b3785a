/*
 * Stores and loads SpfRegC190 entities in the SQL Server table [dbo].[SpfRegC190] through static
 * methods. Each method opens its own connection from RegraNegocio.Conexao and disposes it on
 * return. Ler and LerTodos both use ParseSpfRegC190 to turn result rows into entities. Alterar and
 * Excluir call Ler first and return false, without touching the table, when no row has the given
 * ID. Incluir ignores the entity's ID and returns the identity the database generated. Failures
 * inside the write methods' try blocks are rethrown as a plain Exception whose message starts with
 * the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC190DAL
    {
        /// <summary>
        /// NULL decimal columns stay null. Other decimal columns are formatted with ToString and
        /// parsed back with decimal.Parse, both under the current culture: 18.00 becomes "18,00"
        /// under a comma-decimal culture and parses back to 18.00. ID, ID_PAI, LINHA and HASH go
        /// through long.Parse, which throws if the column is NULL. Text columns use ToString, which
        /// gives an empty string for DBNull, so a null REG, CST_ICMS, CFOP or COD_OBS saved by
        /// Incluir comes back as empty text rather than null.
        /// </summary>
        public static SpfRegC190 ParseSpfRegC190(DataRow row)
        {
            decimal? indaliq_icms;
            indaliq_icms = null;
            if(!row.IsNull("ALIQ_ICMS")) indaliq_icms = decimal.Parse(row["ALIQ_ICMS"].ToString());
	   
            decimal? indvl_opr;
            indvl_opr = null;
            if(!row.IsNull("VL_OPR")) indvl_opr = decimal.Parse(row["VL_OPR"].ToString());
	   
            decimal? indvl_bc_icms;
            indvl_bc_icms = null;
            if(!row.IsNull("VL_BC_ICMS")) indvl_bc_icms = decimal.Parse(row["VL_BC_ICMS"].ToString());
	   
            decimal? indvl_icms;
            indvl_icms = null;
            if(!row.IsNull("VL_ICMS")) indvl_icms = decimal.Parse(row["VL_ICMS"].ToString());
	   
            decimal? indvl_bc_icms_st;
            indvl_bc_icms_st = null;
            if(!row.IsNull("VL_BC_ICMS_ST")) indvl_bc_icms_st = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
	   
            decimal? indvl_icms_st;
            indvl_icms_st = null;
            if(!row.IsNull("VL_ICMS_ST")) indvl_icms_st = decimal.Parse(row["VL_ICMS_ST"].ToString());
	   
            decimal? indvl_red_bc;
            indvl_red_bc = null;
            if(!row.IsNull("VL_RED_BC")) indvl_red_bc = decimal.Parse(row["VL_RED_BC"].ToString());
	   
            decimal? indvl_ipi;
            indvl_ipi = null;
            if(!row.IsNull("VL_IPI")) indvl_ipi = decimal.Parse(row["VL_IPI"].ToString());
	   
            SpfRegC190 _SpfRegC190 = new SpfRegC190
            {
	            ID = long.Parse(row["ID"].ToString()),
	            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
	            LINHA = long.Parse(row["LINHA"].ToString()),
	            HASH = long.Parse(row["HASH"].ToString()),
	            REG = row["REG"].ToString(),
	            CST_ICMS = row["CST_ICMS"].ToString(),
	            CFOP = row["CFOP"].ToString(),
	            ALIQ_ICMS = indaliq_icms,
	            VL_OPR = indvl_opr,
	            VL_BC_ICMS = indvl_bc_icms,
	            VL_ICMS = indvl_icms,
	            VL_BC_ICMS_ST = indvl_bc_icms_st,
	            VL_ICMS_ST = indvl_icms_st,
	            VL_RED_BC = indvl_red_bc,
	            VL_IPI = indvl_ipi,
	            COD_OBS = row["COD_OBS"].ToString(),
            };

            return _SpfRegC190;
        }

        /// <summary>
        /// Inserts every column except ID and returns the new ID. The passed entity's ID property
        /// is not updated, so callers must keep the return value.
        /// </summary>
        public static long Incluir(SpfRegC190 _SpfRegC190)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    // The connection opens before the try block. A failure to connect therefore
                    // reaches the caller as the original SqlException, not the wrapped message.
                    cmd.Connection.Open();
                    try
                    {
                    // After the INSERT, the batch selects scope_identity(), the identity generated
                    // in this scope. Identities created by triggers on the table are not returned.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC190]
					(
						[dbo].[SpfRegC190].[ID_PAI],
						[dbo].[SpfRegC190].[LINHA],
						[dbo].[SpfRegC190].[HASH],
						[dbo].[SpfRegC190].[REG],
						[dbo].[SpfRegC190].[CST_ICMS],
						[dbo].[SpfRegC190].[CFOP],
						[dbo].[SpfRegC190].[ALIQ_ICMS],
						[dbo].[SpfRegC190].[VL_OPR],
						[dbo].[SpfRegC190].[VL_BC_ICMS],
						[dbo].[SpfRegC190].[VL_ICMS],
						[dbo].[SpfRegC190].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC190].[VL_ICMS_ST],
						[dbo].[SpfRegC190].[VL_RED_BC],
						[dbo].[SpfRegC190].[VL_IPI],
						[dbo].[SpfRegC190].[COD_OBS]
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
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_VL_IPI,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value =_SpfRegC190.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value =_SpfRegC190.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value =_SpfRegC190.HASH;
                        // Null values are sent as DBNull.Value because SqlClient treats a
                        // parameter whose Value is null as not supplied and fails the command. The
                        // sizes 4, 3, 4 and 6 set the declared varchar length of each text
                        // parameter.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC190.REG == null ? System.DBNull.Value : _SpfRegC190.REG;
                        cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC190.CST_ICMS == null ? System.DBNull.Value : _SpfRegC190.CST_ICMS;
                        cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC190.CFOP == null ? System.DBNull.Value : _SpfRegC190.CFOP;
                        // No precision or scale is set on the decimal parameters, so SqlClient
                        // derives them from each value.
                        cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.ALIQ_ICMS == null ? System.DBNull.Value : _SpfRegC190.ALIQ_ICMS;
                        cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC190.VL_OPR == null ? System.DBNull.Value : _SpfRegC190.VL_OPR;
                        cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.VL_BC_ICMS == null ? System.DBNull.Value : _SpfRegC190.VL_BC_ICMS;
                        cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.VL_ICMS == null ? System.DBNull.Value : _SpfRegC190.VL_ICMS;
                        cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC190.VL_BC_ICMS_ST == null ? System.DBNull.Value : _SpfRegC190.VL_BC_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC190.VL_ICMS_ST == null ? System.DBNull.Value : _SpfRegC190.VL_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC190.VL_RED_BC == null ? System.DBNull.Value : _SpfRegC190.VL_RED_BC;
                        cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegC190.VL_IPI == null ? System.DBNull.Value : _SpfRegC190.VL_IPI;
                        cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegC190.COD_OBS == null ? System.DBNull.Value : _SpfRegC190.COD_OBS;
                        // ExecuteScalar returns the first column of the first row, here the
                        // CONVERT result. Converting to bigint on the server makes the boxed value
                        // an Int64, which the (long) unboxing requires; scope_identity() alone is
                        // numeric and would arrive as decimal.
                        object res = cmd.ExecuteScalar();
                        return (long)res;
                    }
                    catch (Exception ex)
                    {
                        // Only the original exception's message is kept. Its type and stack trace
                        // are not attached to the new Exception.
                        throw new Exception("[dbo].[SpfRegC190]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns the row with the given ID, or null when there is none. TOP 1 limits the result
        /// to one row, and only Rows[0] is parsed. The empty object created first is either
        /// replaced or discarded.
        /// </summary>
        public static SpfRegC190 Ler(long SpfRegC190ID)
        {
            SpfRegC190 _SpfRegC190 = new SpfRegC190();

            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC190] WHERE [dbo].[SpfRegC190].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC190ID;
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    // The SELECT always yields a result set, even an empty one. So ds.Tables[0]
                    // exists and the row-count check below can run.
                    adapter.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegC190 = SpfRegC190DAL.ParseSpfRegC190(ds.Tables[0].Rows[0]);

                    return _SpfRegC190;
                }
            }
        }

        /// <summary>
        /// Calls Ler first on a separate connection; a missing ID returns false without running the
        /// UPDATE. Every column except ID is overwritten, so null properties become NULL in the
        /// table. The check and the UPDATE are separate calls. If the row is deleted between them,
        /// the UPDATE affects 0 rows and the result is false. Exceptions from Ler itself are not
        /// wrapped.
        /// </summary>
        public static bool Alterar(SpfRegC190 _SpfRegC190)
        {
            if (Ler(_SpfRegC190.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegC190]
					SET
						[dbo].[SpfRegC190].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC190].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC190].[HASH] = @p_HASH,
						[dbo].[SpfRegC190].[REG] = @p_REG,
						[dbo].[SpfRegC190].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC190].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC190].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC190].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC190].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC190].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC190].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC190].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC190].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC190].[VL_IPI] = @p_VL_IPI,
						[dbo].[SpfRegC190].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC190].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value =_SpfRegC190.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value =_SpfRegC190.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value =_SpfRegC190.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value =_SpfRegC190.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC190.REG == null ? System.DBNull.Value : _SpfRegC190.REG;
                            cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC190.CST_ICMS == null ? System.DBNull.Value : _SpfRegC190.CST_ICMS;
                            cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC190.CFOP == null ? System.DBNull.Value : _SpfRegC190.CFOP;
                            cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.ALIQ_ICMS == null ? System.DBNull.Value : _SpfRegC190.ALIQ_ICMS;
                            cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC190.VL_OPR == null ? System.DBNull.Value : _SpfRegC190.VL_OPR;
                            cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.VL_BC_ICMS == null ? System.DBNull.Value : _SpfRegC190.VL_BC_ICMS;
                            cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC190.VL_ICMS == null ? System.DBNull.Value : _SpfRegC190.VL_ICMS;
                            cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC190.VL_BC_ICMS_ST == null ? System.DBNull.Value : _SpfRegC190.VL_BC_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC190.VL_ICMS_ST == null ? System.DBNull.Value : _SpfRegC190.VL_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC190.VL_RED_BC == null ? System.DBNull.Value : _SpfRegC190.VL_RED_BC;
                            cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegC190.VL_IPI == null ? System.DBNull.Value : _SpfRegC190.VL_IPI;
                            cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegC190.COD_OBS == null ? System.DBNull.Value : _SpfRegC190.COD_OBS;
                            
                            // True only when exactly one row changed. Because the WHERE matches on
                            // ID, 0 means the row disappeared after the existence check.
                            int LinhasAfetadas = cmd.ExecuteNonQuery();
                            return LinhasAfetadas == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC190]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Follows the same check-then-act pattern as Alterar. A missing ID returns false;
        /// otherwise the DELETE runs, and true means exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC190ID)
        {
            if (Ler(SpfRegC190ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC190] WHERE [dbo].[SpfRegC190].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC190ID;
                            int LinhasAfetadas = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            return LinhasAfetadas == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC190]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns every matching row as a list, or an empty list when none match. whereOrder is
        /// appended unchanged after one space: "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT *
        /// FROM [dbo].[SpfRegC190] WHERE ID_PAI = 7 ORDER BY LINHA. It must therefore be a complete
        /// clause that is valid after the FROM. Null means no filter.
        /// </summary>
        public static List<SpfRegC190> LerTodos(string whereOrder = null)
        {
            List<SpfRegC190> _lSpfRegC190 = new List<SpfRegC190>();
            
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC190]";
                    if (whereOrder != null) cmd.CommandText += @" " + whereOrder;
                    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                    adapter.Fill(ds);
                    cmd.Connection.Close();

                    // Each row goes through ParseSpfRegC190, so the same rules as in Ler apply:
                    // NULL handling, culture-based parsing and empty text for NULL strings.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _lSpfRegC190.Add(ParseSpfRegC190(row));
                    }

                    return _lSpfRegC190;
                }
            }
        }

        /// <summary>
        /// Counts all rows with no filter. COUNT(*) is a SQL int, which arrives boxed as Int32 and
        /// matches the (int) cast.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC190]";
                    int v_result = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return v_result;
                }
            }
        }

    }
}
