/*
 * Reads and writes rows of the [dbo].[SpfRegK270] SQL Server table as SpfRegK270 objects through
 * static methods. Each method opens its own connection from RegraNegocio.Conexao and disposes it
 * when done. Both read paths, Ler and LerTodos, fill a DataSet and hand each row to
 * ParseSpfRegK270, so the mapping from columns to properties lives in one place. Alterar and
 * Excluir first call Ler on a separate connection and touch the table only when the row exists, so
 * each costs two round trips. No state is kept between calls.
 */
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK270DAL
    {
        /// <summary>
        /// Maps one DataRow to an SpfRegK270. The four nullable columns are checked with IsNull and
        /// left null when empty. The Int64 columns are parsed from their string form, so a DBNull
        /// there reaches Int64.Parse as an empty string and throws FormatException. String columns
        /// are read with ToString, so a NULL REG, COD_OP_OS, COD_ITEM or ORIGEM comes back as an
        /// empty string, not null.
        /// </summary>
        public static SpfRegK270 ParseSpfRegK270(DataRow row)
        {
            DateTime? dtIni = null;
            // The date goes through ToString and DateTime.Parse, which both use the current
            // culture, so the text is parsed in the same format it was printed in.
            if (!row.IsNull("DT_INI_AP")) dtIni = DateTime.Parse(row["DT_INI_AP"].ToString());
            
            DateTime? dtFin = null;
            if (!row.IsNull("DT_FIN_AP")) dtFin = DateTime.Parse(row["DT_FIN_AP"].ToString());
            
            decimal? qtdPos = null;
            if (!row.IsNull("QTD_COR_POS")) qtdPos = Decimal.Parse(row["QTD_COR_POS"].ToString());
            
            decimal? qtdNeg = null;
            if (!row.IsNull("QTD_COR_NEG")) qtdNeg = Decimal.Parse(row["QTD_COR_NEG"].ToString());

            SpfRegK270 item = new SpfRegK270()
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                DT_INI_AP = dtIni,
                DT_FIN_AP = dtFin,
                COD_OP_OS = row["COD_OP_OS"].ToString(),
                COD_ITEM = row["COD_ITEM"].ToString(),
                QTD_COR_POS = qtdPos,
                QTD_COR_NEG = qtdNeg,
                ORIGEM = row["ORIGEM"].ToString()
            };

            return item;
        }

        /// <summary>
        /// Inserts every column except ID, which the database assigns, and returns that new ID.
        /// </summary>
        public static long Incluir(SpfRegK270 _SpfRegK270)
        {
            long result = 0;
            using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCmdSql = new SqlCommand())
                {
                    objCmdSql.Connection = objConn;
                    // The connection is opened before the try, so a failure to connect escapes as
                    // the raw exception rather than with the wrapped message below.
                    objCmdSql.Connection.Open();
                    try
                    {
                        // scope_identity returns numeric, so CONVERT to bigint makes ExecuteScalar
                        // hand back a boxed Int64, which the (long) unboxing below accepts; a
                        // boxed decimal would throw InvalidCastException there.
                        objCmdSql.CommandText = @"INSERT INTO [dbo].[SpfRegK270]
					(
						[dbo].[SpfRegK270].[ID_PAI],
						[dbo].[SpfRegK270].[LINHA],
						[dbo].[SpfRegK270].[HASH],
						[dbo].[SpfRegK270].[REG],
						[dbo].[SpfRegK270].[DT_INI_AP],
						[dbo].[SpfRegK270].[DT_FIN_AP],
						[dbo].[SpfRegK270].[COD_OP_OS],
						[dbo].[SpfRegK270].[COD_ITEM],
						[dbo].[SpfRegK270].[QTD_COR_POS],
						[dbo].[SpfRegK270].[QTD_COR_NEG],
						[dbo].[SpfRegK270].[ORIGEM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INI_AP,
						@p_DT_FIN_AP,
						@p_COD_OP_OS,
						@p_COD_ITEM,
						@p_QTD_COR_POS,
						@p_QTD_COR_NEG,
						@p_ORIGEM
					);
					SELECT CONVERT(bigint, scope_identity())";

                        objCmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK270.ID_PAI;
                        objCmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK270.LINHA;
                        objCmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK270.HASH;
                        // A parameter whose Value is null is not sent at all, so each nullable
                        // field is swapped for DBNull.Value to write an explicit NULL. The sizes
                        // 4, 30, 60 and 1 set the declared varchar lengths of the parameters.
                        objCmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK270.REG != null ? (object)_SpfRegK270.REG : DBNull.Value);
                        objCmdSql.Parameters.Add("@p_DT_INI_AP", SqlDbType.Date).Value = (_SpfRegK270.DT_INI_AP == null ? DBNull.Value : (object)_SpfRegK270.DT_INI_AP);
                        objCmdSql.Parameters.Add("@p_DT_FIN_AP", SqlDbType.Date).Value = (_SpfRegK270.DT_FIN_AP == null ? DBNull.Value : (object)_SpfRegK270.DT_FIN_AP);
                        objCmdSql.Parameters.Add("@p_COD_OP_OS", SqlDbType.VarChar, 30).Value = (_SpfRegK270.COD_OP_OS != null ? (object)_SpfRegK270.COD_OP_OS : DBNull.Value);
                        objCmdSql.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK270.COD_ITEM != null ? (object)_SpfRegK270.COD_ITEM : DBNull.Value);
                        objCmdSql.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (_SpfRegK270.QTD_COR_POS == null ? DBNull.Value : (object)_SpfRegK270.QTD_COR_POS);
                        objCmdSql.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (_SpfRegK270.QTD_COR_NEG == null ? DBNull.Value : (object)_SpfRegK270.QTD_COR_NEG);
                        objCmdSql.Parameters.Add("@p_ORIGEM", SqlDbType.VarChar, 1).Value = (_SpfRegK270.ORIGEM != null ? (object)_SpfRegK270.ORIGEM : DBNull.Value);

                        Object objResult = objCmdSql.ExecuteScalar();
                        result = (long)objResult;
                        return result;
                    }
                    catch (Exception ex)
                    {
                        // Any failure is rethrown as a plain Exception that carries only the
                        // original message, so callers see the table and the operation but not the
                        // inner exception type.
                        throw new Exception("[dbo].[SpfRegK270]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row whose ID matches, or null when none does; the default object created
        /// first is replaced only when a row is found.
        /// </summary>
        public static SpfRegK270 Ler(Int64 SpfRegK270ID)
        {
            var item = new SpfRegK270();

            DataSet tabelaResult = new DataSet();
            using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCmdSql = new SqlCommand())
                {
                    objCmdSql.Connection = objConn;
                    objCmdSql.Connection.Open();
                    objCmdSql.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK270] WHERE [dbo].[SpfRegK270].[ID] = @p_ID";
                    objCmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK270ID;
                    SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(objCmdSql);
                    // Fill uses the connection that is already open and leaves it open, hence the
                    // explicit Close. A SELECT with no matches still yields Tables[0] with zero
                    // rows, so the index does not fail on an empty result.
                    sqlDataAdapter.Fill(tabelaResult);
                    objCmdSql.Connection.Close();
                    if (tabelaResult.Tables[0].Rows.Count == 0)
                        return null;
                    item = SpfRegK270DAL.ParseSpfRegK270(tabelaResult.Tables[0].Rows[0]);
                    return item;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID equals the object's ID. Returns false
        /// without running the UPDATE when Ler finds no such row; otherwise returns true only when
        /// exactly one row changed. A row deleted between the check and the UPDATE gives 0 rows and
        /// so false.
        /// </summary>
        public static Boolean Alterar(SpfRegK270 _SpfRegK270)
        {
            if (Ler(_SpfRegK270.ID) != null)
            {
                using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand objCmdSql = new SqlCommand())
                    {
                        objCmdSql.Connection = objConn;
                        objCmdSql.Connection.Open();
                        try
                        {
                            objCmdSql.CommandText = @"UPDATE [dbo].[SpfRegK270]
					SET
						[dbo].[SpfRegK270].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK270].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK270].[HASH] = @p_HASH,
						[dbo].[SpfRegK270].[REG] = @p_REG,
						[dbo].[SpfRegK270].[DT_INI_AP] = @p_DT_INI_AP,
						[dbo].[SpfRegK270].[DT_FIN_AP] = @p_DT_FIN_AP,
						[dbo].[SpfRegK270].[COD_OP_OS] = @p_COD_OP_OS,
						[dbo].[SpfRegK270].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK270].[QTD_COR_POS] = @p_QTD_COR_POS,
						[dbo].[SpfRegK270].[QTD_COR_NEG] = @p_QTD_COR_NEG,
						[dbo].[SpfRegK270].[ORIGEM] = @p_ORIGEM
					WHERE [dbo].[SpfRegK270].[ID] = @p_ID";

                            objCmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK270.ID;
                            objCmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK270.ID_PAI;
                            objCmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK270.LINHA;
                            objCmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK270.HASH;
                            objCmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK270.REG != null ? (object)_SpfRegK270.REG : DBNull.Value);
                            objCmdSql.Parameters.Add("@p_DT_INI_AP", SqlDbType.Date).Value = (_SpfRegK270.DT_INI_AP == null ? DBNull.Value : (object)_SpfRegK270.DT_INI_AP);
                            objCmdSql.Parameters.Add("@p_DT_FIN_AP", SqlDbType.Date).Value = (_SpfRegK270.DT_FIN_AP == null ? DBNull.Value : (object)_SpfRegK270.DT_FIN_AP);
                            objCmdSql.Parameters.Add("@p_COD_OP_OS", SqlDbType.VarChar, 30).Value = (_SpfRegK270.COD_OP_OS != null ? (object)_SpfRegK270.COD_OP_OS : DBNull.Value);
                            objCmdSql.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK270.COD_ITEM != null ? (object)_SpfRegK270.COD_ITEM : DBNull.Value);
                            objCmdSql.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (_SpfRegK270.QTD_COR_POS == null ? DBNull.Value : (object)_SpfRegK270.QTD_COR_POS);
                            objCmdSql.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (_SpfRegK270.QTD_COR_NEG == null ? DBNull.Value : (object)_SpfRegK270.QTD_COR_NEG);
                            objCmdSql.Parameters.Add("@p_ORIGEM", SqlDbType.VarChar, 1).Value = (_SpfRegK270.ORIGEM != null ? (object)_SpfRegK270.ORIGEM : DBNull.Value);

                            var rowsAffected = objCmdSql.ExecuteNonQuery();
                            return rowsAffected == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK270]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row by ID after the same existence check as Alterar: false if Ler finds
        /// nothing, otherwise true only when exactly one row was removed. SQL errors are wrapped
        /// with the same message text that Alterar uses.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegK270ID)
        {
            if (Ler(SpfRegK270ID) != null)
            {
                using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand objCmdSql = new SqlCommand())
                    {
                        objCmdSql.Connection = objConn;
                        objCmdSql.Connection.Open();
                        try
                        {
                            objCmdSql.CommandText = @"DELETE FROM [dbo].[SpfRegK270] WHERE [dbo].[SpfRegK270].[ID] = @p_ID";
                            objCmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK270ID;
                            var rowsAffected = objCmdSql.ExecuteNonQuery();
                            objCmdSql.Connection.Close();
                            return rowsAffected == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK270]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// whereOrder is appended after a single space with no checks, so it must be SQL that can
        /// follow the FROM clause. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT *
        /// FROM [dbo].[SpfRegK270] WHERE ID_PAI = 7 ORDER BY LINHA. Null returns every row, and no
        /// matches give an empty list, never null.
        /// </summary>
        public static List<SpfRegK270> LerTodos(string whereOrder = null)
        {
            var items = new List<SpfRegK270>();

            DataSet tabelaResult = new DataSet();
            using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCmdSql = new SqlCommand())
                {
                    objCmdSql.Connection = objConn;
                    objCmdSql.Connection.Open();
                    objCmdSql.CommandText = "SELECT * FROM [dbo].[SpfRegK270]";
                    if (whereOrder != null) objCmdSql.CommandText += " " + whereOrder;
                    SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(objCmdSql);
                    sqlDataAdapter.Fill(tabelaResult);
                    objCmdSql.Connection.Close();

                    foreach (DataRow row in tabelaResult.Tables[0].Rows)
                    {
                        items.Add(SpfRegK270DAL.ParseSpfRegK270(row));
                    }
                    return items;
                }
            }
        }

        /// <summary>
        /// COUNT(*) is typed int in SQL Server, so ExecuteScalar returns a boxed Int32 that the
        /// direct (int) cast unboxes.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection objConn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCmdSql = new SqlCommand())
                {
                    objCmdSql.Connection = objConn;
                    objCmdSql.Connection.Open();
                    objCmdSql.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK270]";
                    int c = (int)objCmdSql.ExecuteScalar();
                    objCmdSql.Connection.Close();
                    return c;
                }
            }
        }
    }
}
