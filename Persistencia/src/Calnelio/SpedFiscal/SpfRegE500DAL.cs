/*
 * Maps rows of the SpfRegE500 table to SpfRegE500 objects and back through static methods for
 * insert, single read, update, delete, full listing and row count. Each database method opens its
 * own connection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it on return, so calls
 * share no connection or transaction. ParseSpfRegE500 is the row-to-object converter that both Ler
 * and LerTodos use. Alterar and Excluir first call Ler to confirm the ID exists, and return false
 * without touching the table when it does not.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using BlocoE = FiscalBr.EFDFiscal.BlocoE;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE500DAL
    {
        /// <summary>
        /// Builds an SpfRegE500 from one result row. ID, ID_PAI, LINHA and HASH go through ToString
        /// and long.Parse, so a database null in any of them throws FormatException. A null in REG
        /// or IND_APUR comes back as an empty string rather than null, because DBNull.ToString
        /// returns an empty string, so a null written by Incluir does not read back as null.
        /// </summary>
        public static SpfRegE500 ParseSpfRegE500(DataRow row)
        {
            // Each date is null-checked first so a missing value stays null instead of failing in
            // DateTime.Parse; the text round trip depends on formatting and parsing running under
            // the same current culture.
            DateTime? DT_INI = null;
            if (!row.IsNull("DT_INI")) DT_INI = DateTime.Parse(row["DT_INI"].ToString());

            DateTime? DT_FIN = null;
            if (!row.IsNull("DT_FIN")) DT_FIN = DateTime.Parse(row["DT_FIN"].ToString());

            SpfRegE500 _SpfRegE500 = new SpfRegE500()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),  
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),  
                REG = row["REG"].ToString(),
                IND_APUR = row["IND_APUR"].ToString(),
                DT_INI = DT_INI,
                DT_FIN = DT_FIN
            };

            return _SpfRegE500;
        }

        /// <summary>
        /// Inserts the record and returns the identity value the database assigned to it; the ID
        /// property itself is neither sent nor updated on the object. The INSERT and the trailing
        /// SELECT run as one batch on one command, so scope_identity() sees this insert, and
        /// CONVERT to bigint makes the boxed result an Int64 that casts straight to long.
        /// </summary>
        public static Int64 Incluir(SpfRegE500 _SpfRegE500)
        {
            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    // Opening happens before the try, so a failure to connect propagates
                    // unwrapped; only errors from building and running the command get the
                    // table-specific message.
                    sqlCmd.Connection.Open();
                    try
                    {
                        sqlCmd.CommandText =  "INSERT INTO [dbo].[SpfRegE500]" + "\r\n" +
											  "\t\t\t\t\t(" + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[ID_PAI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[LINHA]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[HASH]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[REG]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[IND_APUR]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[DT_INI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE500].[DT_FIN]" + "\r\n" +
											  "\t\t\t\t\t)" + "\r\n" +
											  "\t\t\t\t\tVALUES" + "\r\n" +
											  "\t\t\t\t\t(" + "\r\n" +
                              				  "\t\t\t\t\t\t@p_ID_PAI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_LINHA," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_HASH," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_REG," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_IND_APUR," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_DT_INI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_DT_FIN" + "\r\n" +
											  "\t\t\t\t\t);" + "\r\n" +
                              				  "\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";

                        // Strings and dates that are null are sent as DBNull.Value, because
                        // SqlClient treats a parameter whose Value is null as not supplied rather
                        // than as SQL NULL.
                        sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE500.ID_PAI;
                        sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE500.LINHA;
                        sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE500.HASH;
                        sqlCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE500.REG == null ? DBNull.Value : _SpfRegE500. REG;
                        sqlCmd.Parameters.Add("@p_IND_APUR", SqlDbType.Char, 1).Value = _SpfRegE500.IND_APUR == null ? DBNull.Value : _SpfRegE500. IND_APUR;
                        sqlCmd.Parameters.Add("@p_DT_INI", SqlDbType.DateTime).Value = !_SpfRegE500.DT_INI.HasValue ? DBNull.Value : _SpfRegE500.DT_INI;
                        sqlCmd.Parameters.Add("@p_DT_FIN", SqlDbType.DateTime).Value = !_SpfRegE500.DT_FIN.HasValue ? DBNull.Value : _SpfRegE500.DT_FIN;

                        // ExecuteScalar returns the first column of the first row, which here is
                        // the new ID produced by the SELECT.
                        var identify_field = sqlCmd.ExecuteScalar();
                        return (long) identify_field;
                    }
                    catch (Exception ex)
                    {
                        // Callers receive a plain Exception whose message joins the table name
                        // with the original message text.
                        throw new Exception("[dbo].[SpfRegE500]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the row with the given ID, or returns null when none matches. The object created
        /// first is replaced by the parsed row, so any non-null result comes from ParseSpfRegE500.
        /// </summary>
        public static SpfRegE500 Ler(Int64 SpfRegE500ID)
        {
            SpfRegE500 _SpfRegE500 = new SpfRegE500();
            DataSet dtSet = new DataSet();

            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE500] WHERE [dbo].[SpfRegE500].[ID] = @p_ID";
                    sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE500ID;
                    SqlDataAdapter daStaff = new SqlDataAdapter(sqlCmd);
                    // Fill puts the result into a new table at index 0 of the DataSet; TOP 1 keeps
                    // it to at most one row.
                    daStaff.Fill(dtSet);
                    sqlCmd.Connection.Close();

                    if (dtSet.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegE500 = ParseSpfRegE500(dtSet.Tables[0].Rows[0]);

                    return _SpfRegE500;
                }
            }
        }

        /// <summary>
        /// Overwrites every column except ID on the row whose ID matches. Ler runs first on its own
        /// connection, and the UPDATE is skipped when it finds nothing. The check and the update
        /// are separate round trips with no transaction, so a row removed in between makes
        /// ExecuteNonQuery report 0 and the method returns false.
        /// </summary>
        public static Boolean Alterar(SpfRegE500 _SpfRegE500)
        {
            if (Ler(_SpfRegE500.ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText =  "UPDATE [dbo].[SpfRegE500]" + "\r\n" +
												  "\t\t\t\t\tSET" + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[ID_PAI] = @p_ID_PAI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[LINHA] = @p_LINHA," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[HASH] = @p_HASH," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[REG] = @p_REG," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[IND_APUR] = @p_IND_APUR," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[DT_INI] = @p_DT_INI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE500].[DT_FIN] = @p_DT_FIN" + "\r\n" +
												  "\t\t\t\t\tWHERE [dbo].[SpfRegE500].[ID] = @p_ID";

                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE500.ID;
                            sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE500.ID_PAI;
                            sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE500.LINHA;
                            sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE500.HASH;
                            sqlCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE500.REG == null ? DBNull.Value : _SpfRegE500. REG;
                            sqlCmd.Parameters.Add("@p_IND_APUR", SqlDbType.Char, 1).Value = _SpfRegE500.IND_APUR == null ? DBNull.Value : _SpfRegE500. IND_APUR;
                            sqlCmd.Parameters.Add("@p_DT_INI", SqlDbType.DateTime).Value = !_SpfRegE500.DT_INI.HasValue ? DBNull.Value : _SpfRegE500.DT_INI;
                            sqlCmd.Parameters.Add("@p_DT_FIN", SqlDbType.DateTime).Value = !_SpfRegE500.DT_FIN.HasValue ? DBNull.Value : _SpfRegE500.DT_FIN;

                            int rows = sqlCmd.ExecuteNonQuery();
                            // True only when exactly one row was changed.
                            return rows == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE500]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes by ID after the same existence check as Alterar: false when Ler finds no row,
        /// otherwise true only when exactly one row was removed.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegE500ID)
        {
            if (Ler(SpfRegE500ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = "DELETE FROM [dbo].[SpfRegE500] WHERE [dbo].[SpfRegE500].[ID] = @p_ID";
                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE500ID;

                            int rows = sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                            return rows == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE500]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every matching row as an object, or an empty list when nothing matches.
        /// whereOrder is appended verbatim after a space and must carry its own keywords: passing
        /// "WHERE ID_PAI = 5 ORDER BY LINHA" runs SELECT * FROM [dbo].[SpfRegE500] WHERE ID_PAI = 5
        /// ORDER BY LINHA.
        /// </summary>
        public static List<SpfRegE500> LerTodos(string whereOrder = null)
        {
            List<SpfRegE500> _SpfRegE500 = new List<SpfRegE500>();
            DataSet dtSet = new DataSet();

            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT * FROM [dbo].[SpfRegE500]";
                    if (whereOrder != null) sqlCmd.CommandText += " " + whereOrder;
                    SqlDataAdapter daStaff = new SqlDataAdapter(sqlCmd);
                    daStaff.Fill(dtSet);
                    sqlCmd.Connection.Close();

                    foreach (DataRow dtRow in dtSet.Tables[0].Rows)
                    {
                        _SpfRegE500.Add(ParseSpfRegE500(dtRow));
                    }

                    return _SpfRegE500;
                }
            }
        }
 
        /// <summary>
        /// COUNT(*) yields a SQL int, which ExecuteScalar returns boxed as Int32, so the direct
        /// cast to int holds.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE500]";
                    int count = (int)sqlCmd.ExecuteScalar();
                    sqlCmd.Connection.Close();

                    return count;
                }
            }
        }
    }
}
