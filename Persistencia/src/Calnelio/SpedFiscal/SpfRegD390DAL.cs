/*
 * Converts between rows of the SQL Server table [dbo].[SpfRegD390] and SpfRegD390 objects, using
 * static methods that each open their own connection from RegraNegocio.Conexao. Reads go through
 * ParseSpfRegD390, which Ler and LerTodos call for each DataRow. Writes bind every column as a
 * typed parameter and send DBNull for null strings and empty nullable decimals. Alterar and
 * Excluir first call Ler to confirm the ID exists, so each makes two round trips and returns false
 * without touching the table when the row is missing. The methods share no state and need no
 * particular call order.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD390DAL
    {
        /// <summary>
        /// Builds an object from one DataRow whose columns carry the table's column names. Every
        /// value goes through ToString and is then parsed, so the row may hold the native SQL types
        /// or their text form.
        /// </summary>
        public static SpfRegD390 ParseSpfRegD390(DataRow row)
        {
            // Each nullable column follows the same pattern: a database NULL stays null, and
            // anything else is parsed, so a stored 18.00 becomes 18.00m and an absent value never
            // becomes 0.
            decimal? ALIQ_ICMS=null;
            if (!row.IsNull("ALIQ_ICMS"))
                ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
            decimal? VL_OPR=null;
            if (!row.IsNull("VL_OPR"))
                VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
            decimal? VL_BC_ISSQN=null;
            if (!row.IsNull("VL_BC_ISSQN"))
                VL_BC_ISSQN = decimal.Parse(row["VL_BC_ISSQN"].ToString());
            decimal? ALIQ_ISSQN=null;
            if (!row.IsNull("ALIQ_ISSQN"))
                ALIQ_ISSQN = decimal.Parse(row["ALIQ_ISSQN"].ToString());
            decimal? VL_ISSQN=null;
            if (!row.IsNull("VL_ISSQN"))
                VL_ISSQN = decimal.Parse(row["VL_ISSQN"].ToString());
            decimal? VL_BC_ICMS=null;
            if (!row.IsNull("VL_BC_ICMS"))
                VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
            decimal? VL_ICMS=null;
            if (!row.IsNull("VL_ICMS"))
                VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
            // ID, ID_PAI, LINHA and HASH are not null-checked, so a NULL in any of them gives
            // long.Parse an empty string and it throws. The string columns turn a NULL into an
            // empty string, because DBNull.ToString returns "", never null.
            SpfRegD390 _SpfRegD390 = new SpfRegD390
            {
                ID=long.Parse( row["ID"].ToString()),
                ID_PAI=long.Parse( row["ID_PAI"].ToString()),
                LINHA=long.Parse( row["LINHA"].ToString()),
                HASH=long.Parse( row["HASH"].ToString()),
                REG=row["REG"].ToString(),
                CST_ICMS=row["CST_ICMS"].ToString(),
                CFOP=row["CFOP"].ToString(),
                ALIQ_ICMS=ALIQ_ICMS,
                VL_OPR=VL_OPR,
                VL_BC_ISSQN=VL_BC_ISSQN,
                ALIQ_ISSQN=ALIQ_ISSQN,
                VL_ISSQN=VL_ISSQN,
                VL_BC_ICMS=VL_BC_ICMS,
                VL_ICMS=VL_ICMS,
                COD_OBS=row["COD_OBS"].ToString()
            };
            return _SpfRegD390;
        }

        /// <summary>
        /// Inserts one record and returns the identity value the database generated for it; any ID
        /// already on the object is ignored.
        /// </summary>
        public static long Incluir(SpfRegD390 _SpfRegD390)
        {
            using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = sqlConn;
                    // The connection opens before the try block, so a failure to connect reaches
                    // the caller unwrapped, not with the inclusion message.
                    comm.Connection.Open();
                    try
                    {
                        // ID is left out of the column list because the database assigns it. The
                        // trailing SELECT returns scope_identity() converted to bigint, which is
                        // why the result can be unboxed straight to long.
                        comm.CommandText = @"INSERT INTO [dbo].[SpfRegD390]
					(
						[dbo].[SpfRegD390].[ID_PAI],
						[dbo].[SpfRegD390].[LINHA],
						[dbo].[SpfRegD390].[HASH],
						[dbo].[SpfRegD390].[REG],
						[dbo].[SpfRegD390].[CST_ICMS],
						[dbo].[SpfRegD390].[CFOP],
						[dbo].[SpfRegD390].[ALIQ_ICMS],
						[dbo].[SpfRegD390].[VL_OPR],
						[dbo].[SpfRegD390].[VL_BC_ISSQN],
						[dbo].[SpfRegD390].[ALIQ_ISSQN],
						[dbo].[SpfRegD390].[VL_ISSQN],
						[dbo].[SpfRegD390].[VL_BC_ICMS],
						[dbo].[SpfRegD390].[VL_ICMS],
						[dbo].[SpfRegD390].[COD_OBS]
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
						@p_VL_BC_ISSQN,
						@p_ALIQ_ISSQN,
						@p_VL_ISSQN,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
                    
                        comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD390.ID_PAI;
                        comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD390.LINHA;
                        comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD390.HASH;
                        // The NChar lengths (4, 3, 4 and 6 below) set the parameter sizes. Only a
                        // null string is sent as NULL; an empty string, such as one produced by
                        // ParseSpfRegD390 from a NULL column, is stored as an empty value.
                        comm.Parameters.Add("@p_REG", SqlDbType.NChar,4).Value = _SpfRegD390.REG!=null? _SpfRegD390.REG:DBNull.Value;
                        comm.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar,3).Value = _SpfRegD390.CST_ICMS!=null? _SpfRegD390.CST_ICMS:DBNull.Value;
                        comm.Parameters.Add("@p_CFOP", SqlDbType.NChar,4).Value = _SpfRegD390.CFOP!=null? _SpfRegD390.CFOP:DBNull.Value;
                        // A nullable decimal without a value is sent as DBNull; otherwise the
                        // boxed decimal is sent as is.
                        comm.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.ALIQ_ICMS.HasValue? _SpfRegD390.ALIQ_ICMS:DBNull.Value;
                        comm.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegD390.VL_OPR.HasValue? _SpfRegD390.VL_OPR:DBNull.Value;
                        comm.Parameters.Add("@p_VL_BC_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.VL_BC_ISSQN.HasValue? _SpfRegD390.VL_BC_ISSQN:DBNull.Value;
                        comm.Parameters.Add("@p_ALIQ_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.ALIQ_ISSQN.HasValue? _SpfRegD390.ALIQ_ISSQN:DBNull.Value;
                        comm.Parameters.Add("@p_VL_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.VL_ISSQN.HasValue? _SpfRegD390.VL_ISSQN:DBNull.Value;
                        comm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.VL_BC_ICMS.HasValue? _SpfRegD390.VL_BC_ICMS:DBNull.Value;
                        comm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.VL_ICMS.HasValue? _SpfRegD390.VL_ICMS:DBNull.Value;
                        comm.Parameters.Add("@p_COD_OBS", SqlDbType.NChar,6).Value = _SpfRegD390.COD_OBS!=null? _SpfRegD390.COD_OBS:DBNull.Value;
                        Object res = comm.ExecuteScalar();
                        return (long)res;
                    }
                    catch (Exception ex)
                    {
                        // Any failure during the insert is rethrown as a plain Exception whose
                        // text holds only the original message, so the original exception type is
                        // not kept.
                        throw new Exception("[dbo].[SpfRegD390]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when no row matches. The DataSet is filled
        /// through a SqlDataAdapter and parsed after the connection is closed.
        /// </summary>
        public static SpfRegD390 Ler(long SpfRegD390ID)
        {
            SpfRegD390 _SpfRegD390 = new SpfRegD390();
            DataSet ds = new DataSet();
            using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlComm = new SqlCommand())
                {
                    sqlComm.Connection = sqlConn;
                    sqlComm.Connection.Open();
                    sqlComm.CommandText = "" +
                        "SELECT TOP 1 * FROM [dbo].[SpfRegD390] WHERE [dbo].[SpfRegD390].[ID] = @p_ID";
                    sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD390ID;
                    SqlDataAdapter sda = new SqlDataAdapter(sqlComm);
                    sda.Fill(ds);
                    sqlComm.Connection.Close();
                    // An unknown ID yields an empty table here, which is the only path that
                    // returns null.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegD390 = ParseSpfRegD390(ds.Tables[0].Rows[0]);
                    return _SpfRegD390;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row identified by the object's ID and returns true only
        /// when exactly one row was changed.
        /// </summary>
        public static Boolean Alterar(SpfRegD390 _SpfRegD390)
        {
            // The existence check uses its own connection before the update opens another, so a
            // missing ID returns false without running the UPDATE.
            if (Ler(_SpfRegD390.ID) != null)
            {
                using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = sqlConn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = @"UPDATE [dbo].[SpfRegD390]
					SET
						[dbo].[SpfRegD390].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD390].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD390].[HASH] = @p_HASH,
						[dbo].[SpfRegD390].[REG] = @p_REG,
						[dbo].[SpfRegD390].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD390].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD390].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD390].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD390].[VL_BC_ISSQN] = @p_VL_BC_ISSQN,
						[dbo].[SpfRegD390].[ALIQ_ISSQN] = @p_ALIQ_ISSQN,
						[dbo].[SpfRegD390].[VL_ISSQN] = @p_VL_ISSQN,
						[dbo].[SpfRegD390].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD390].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD390].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegD390].[ID] = @p_ID";
                            
                            // The object's ID only selects the row in the WHERE clause; it is
                            // never written.
                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD390.ID;
                            comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD390.ID_PAI;
                            comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD390.LINHA;
                            comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD390.HASH;
                            comm.Parameters.Add("@p_REG", SqlDbType.NChar,4).Value = _SpfRegD390.REG!=null? _SpfRegD390.REG:DBNull.Value;
                            comm.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar,3).Value = _SpfRegD390.CST_ICMS!=null? _SpfRegD390.CST_ICMS:DBNull.Value;
                            comm.Parameters.Add("@p_CFOP", SqlDbType.NChar,4).Value = _SpfRegD390.CFOP!=null? _SpfRegD390.CFOP:DBNull.Value;
                            comm.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.ALIQ_ICMS.HasValue? _SpfRegD390.ALIQ_ICMS:DBNull.Value;
                            comm.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegD390.VL_OPR.HasValue? _SpfRegD390.VL_OPR:DBNull.Value;
                            comm.Parameters.Add("@p_VL_BC_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.VL_BC_ISSQN.HasValue? _SpfRegD390.VL_BC_ISSQN:DBNull.Value;
                            comm.Parameters.Add("@p_ALIQ_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.ALIQ_ISSQN.HasValue? _SpfRegD390.ALIQ_ISSQN:DBNull.Value;
                            comm.Parameters.Add("@p_VL_ISSQN", SqlDbType.Decimal).Value = _SpfRegD390.VL_ISSQN.HasValue? _SpfRegD390.VL_ISSQN:DBNull.Value;
                            comm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.VL_BC_ICMS.HasValue? _SpfRegD390.VL_BC_ICMS:DBNull.Value;
                            comm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegD390.VL_ICMS.HasValue? _SpfRegD390.VL_ICMS:DBNull.Value;
                            comm.Parameters.Add("@p_COD_OBS", SqlDbType.NChar,6).Value = _SpfRegD390.COD_OBS!=null? _SpfRegD390.COD_OBS:DBNull.Value;
                            Int32 rowsaffected = comm.ExecuteNonQuery();
                            // Zero affected rows, for example when the row was deleted between the
                            // Ler check and this statement, returns false instead of throwing.
                            return rowsaffected == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD390]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID after the same existence check as Alterar, returning
        /// false when it is absent and otherwise true only if exactly one row was removed.
        /// </summary>
        public static Boolean Excluir(long SpfRegD390ID)
        {
            if (Ler(SpfRegD390ID) != null)
            {
                using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = sqlConn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = "DELETE FROM [dbo].[SpfRegD390] WHERE [dbo].[SpfRegD390].[ID] = @p_ID";
                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD390ID;
                            Int32 rowsaffected = comm.ExecuteNonQuery();
                            sqlConn.Close();
                            return rowsaffected == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD390]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row, optionally narrowed or ordered by raw SQL text. The text is appended
        /// verbatim after a space, so "WHERE ID_PAI = 7 ORDER BY LINHA" produces "SELECT * FROM
        /// [dbo].[SpfRegD390] WHERE ID_PAI = 7 ORDER BY LINHA".
        /// </summary>
        public static List<SpfRegD390> LerTodos(string whereOrder=null)
        {
            List<SpfRegD390> PlacasList = new List<SpfRegD390>();
            DataSet ds = new DataSet();
            using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlComm = new SqlCommand())
                {
                    sqlComm.Connection = sqlConn;
                    sqlComm.Connection.Open();
                    sqlComm.CommandText = "SELECT * FROM [dbo].[SpfRegD390]";
                    // Null means no clause; an empty string only appends a trailing space and
                    // still reads all rows.
                    if (whereOrder!=null) 
                        sqlComm.CommandText += " "+whereOrder;
                    SqlDataAdapter sda = new SqlDataAdapter(sqlComm);
                    sda.Fill(ds);
                    sqlComm.Connection.Close();
                    // All rows are loaded into memory before parsing, and a table with no rows
                    // gives an empty list, not null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        PlacasList.Add(ParseSpfRegD390(row));
                    }
                    return PlacasList;
                }
            }
        }

        public static Int32 LerCount()
        {
            using (SqlConnection sqlConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlComm = new SqlCommand())
                {
                    sqlComm.Connection = sqlConn;
                    sqlComm.Connection.Open();
                    sqlComm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD390]";
                    // COUNT(*) returns an SQL int, so the unboxing cast to Int32 matches the
                    // scalar's type.
                    Int32 qtd = (Int32)sqlComm.ExecuteScalar();
                    sqlConn.Close();
                    return qtd;
                }
            }
        }
    }
}
