/*
 * Maps rows of the SpfRegE510 table to SpfRegE510 objects and back through static methods for
 * insert, single read, update, delete, full listing and row count. Each database method opens and
 * disposes its own connection from Modelo.Configuracao.RegraNegocio.Conexao, so calls share no
 * connection or transaction. ParseSpfRegE510 converts each row for Ler and LerTodos, turning the
 * three amount columns into nullable decimals. Alterar and Excluir check existence through Ler
 * before writing and return false when the ID is absent.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using BlocoE = FiscalBr.EFDFiscal.BlocoE;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE510DAL
    {
        /// <summary>
        /// Builds an SpfRegE510 from one result row. ID, ID_PAI, LINHA and HASH go through
        /// long.Parse on their text, so a database null there throws FormatException. Nulls in REG,
        /// CFOP or CST_IPI come back as empty strings rather than null, since DBNull.ToString
        /// returns an empty string.
        /// </summary>
        public static SpfRegE510 ParseSpfRegE510(DataRow row)
        {
            // Each amount is null-checked so a missing value stays null; non-null values are
            // formatted and parsed back under the same current culture, so 1234.56 leaves and
            // returns as 1234.56.
            decimal? VL_CONT_IPI = null;
            if (!row.IsNull("VL_CONT_IPI")) VL_CONT_IPI = decimal.Parse(row["VL_CONT_IPI"].ToString());

            decimal? VL_BC_IPI = null;
            if (!row.IsNull("VL_BC_IPI")) VL_BC_IPI = decimal.Parse(row["VL_BC_IPI"].ToString());

            decimal? VL_IPI = null;
            if (!row.IsNull("VL_IPI")) VL_IPI = decimal.Parse(row["VL_IPI"].ToString());

            SpfRegE510 _SpfRegE510 = new SpfRegE510()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),  
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),  
                REG = row["REG"].ToString(),
                CFOP = row["CFOP"].ToString(),
                CST_IPI = row["CST_IPI"].ToString(),
                VL_CONT_IPI = VL_CONT_IPI,
                VL_BC_IPI = VL_BC_IPI,
                VL_IPI = VL_IPI
            };

            return _SpfRegE510;
        }

        /// <summary>
        /// Inserts the record and returns the database-assigned identity; ID is neither sent nor
        /// written back to the object. The INSERT and the trailing SELECT share one batch, so
        /// scope_identity() reports this insert, and CONVERT to bigint makes the scalar an Int64
        /// that casts straight to long.
        /// </summary>
        public static Int64 Incluir(SpfRegE510 _SpfRegE510)
        {
            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    // The connection opens outside the try, so a connection failure propagates
                    // unwrapped, while errors from running the command get the table-specific
                    // message.
                    sqlCmd.Connection.Open();
                    try
                    {
                        sqlCmd.CommandText =  "INSERT INTO [dbo].[SpfRegE510]" + "\r\n" +
											  "\t\t\t\t\t(" + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[ID_PAI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[LINHA]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[HASH]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[REG]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[CFOP]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[CST_IPI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_CONT_IPI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_BC_IPI]," + "\r\n" +
                              				  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_IPI]" + "\r\n" +
											  "\t\t\t\t\t)" + "\r\n" +
											  "\t\t\t\t\tVALUES" + "\r\n" +
											  "\t\t\t\t\t(" + "\r\n" +
                              				  "\t\t\t\t\t\t@p_ID_PAI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_LINHA," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_HASH," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_REG," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_CFOP," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_CST_IPI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_VL_CONT_IPI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_VL_BC_IPI," + "\r\n" +
                              				  "\t\t\t\t\t\t@p_VL_IPI" + "\r\n" +
											  "\t\t\t\t\t);" + "\r\n" +
                              				  "\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";

                        // REG and CFOP go as Char(4) and CST_IPI as Char(2); any null string or
                        // amount is sent as DBNull.Value, because SqlClient treats a null Value as
                        // a missing parameter rather than SQL NULL.
                        sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE510.ID_PAI;
                        sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE510.LINHA;
                        sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE510.HASH;
                        sqlCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE510.REG == null ? DBNull.Value : _SpfRegE510. REG;
                        sqlCmd.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = _SpfRegE510.CFOP == null ? DBNull.Value : _SpfRegE510. CFOP;
                        sqlCmd.Parameters.Add("@p_CST_IPI", SqlDbType.Char, 2).Value = _SpfRegE510.CST_IPI == null ? DBNull.Value : _SpfRegE510. CST_IPI;
                        sqlCmd.Parameters.Add("@p_VL_CONT_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_CONT_IPI == null ? DBNull.Value : _SpfRegE510. VL_CONT_IPI;
                        sqlCmd.Parameters.Add("@p_VL_BC_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_BC_IPI == null ? DBNull.Value : _SpfRegE510. VL_BC_IPI;
                        sqlCmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_IPI == null ? DBNull.Value : _SpfRegE510. VL_IPI;

                        // ExecuteScalar reads the first column of the first row, which is the new
                        // ID from the SELECT.
                        var identify_field = sqlCmd.ExecuteScalar();
                        return (long) identify_field;
                    }
                    catch (Exception ex)
                    {
                        // Callers receive a plain Exception whose message joins the table name
                        // with the original message text.
                        throw new Exception("[dbo].[SpfRegE510]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the row with the given ID, or returns null when none matches; the object created
        /// at the start is discarded in favour of the parsed row.
        /// </summary>
        public static SpfRegE510 Ler(Int64 SpfRegE510ID)
        {
            SpfRegE510 _SpfRegE510 = new SpfRegE510();
            DataSet dtSet = new DataSet();

            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE510] WHERE [dbo].[SpfRegE510].[ID] = @p_ID";
                    sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE510ID;
                    SqlDataAdapter daStaff = new SqlDataAdapter(sqlCmd);
                    // Fill loads the result into table 0 of the DataSet, and TOP 1 keeps it to at
                    // most one row.
                    daStaff.Fill(dtSet);
                    sqlCmd.Connection.Close();

                    if (dtSet.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegE510 = ParseSpfRegE510(dtSet.Tables[0].Rows[0]);

                    return _SpfRegE510;
                }
            }
        }

        /// <summary>
        /// Overwrites every column except ID on the matching row. A Ler call on a separate
        /// connection runs first, and the UPDATE is skipped when it returns null. With no
        /// transaction around the two steps, a row deleted in between leaves ExecuteNonQuery at 0
        /// and the result false.
        /// </summary>
        public static Boolean Alterar(SpfRegE510 _SpfRegE510)
        {
            if (Ler(_SpfRegE510.ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText =  "UPDATE [dbo].[SpfRegE510]" + "\r\n" +
												  "\t\t\t\t\tSET" + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[ID_PAI] = @p_ID_PAI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[LINHA] = @p_LINHA," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[HASH] = @p_HASH," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[REG] = @p_REG," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[CFOP] = @p_CFOP," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[CST_IPI] = @p_CST_IPI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_CONT_IPI] = @p_VL_CONT_IPI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_BC_IPI] = @p_VL_BC_IPI," + "\r\n" +
                                			  	  "\t\t\t\t\t\t[dbo].[SpfRegE510].[VL_IPI] = @p_VL_IPI" + "\r\n" +
												  "\t\t\t\t\tWHERE [dbo].[SpfRegE510].[ID] = @p_ID";

                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE510.ID;
                            sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE510.ID_PAI;
                            sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE510.LINHA;
                            sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE510.HASH;
                            sqlCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE510.REG == null ? DBNull.Value : _SpfRegE510. REG;
                            sqlCmd.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = _SpfRegE510.CFOP == null ? DBNull.Value : _SpfRegE510. CFOP;
                            sqlCmd.Parameters.Add("@p_CST_IPI", SqlDbType.Char, 2).Value = _SpfRegE510.CST_IPI == null ? DBNull.Value : _SpfRegE510. CST_IPI;
                            sqlCmd.Parameters.Add("@p_VL_CONT_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_CONT_IPI == null ? DBNull.Value : _SpfRegE510. VL_CONT_IPI;
                            sqlCmd.Parameters.Add("@p_VL_BC_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_BC_IPI == null ? DBNull.Value : _SpfRegE510. VL_BC_IPI;
                            sqlCmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegE510.VL_IPI == null ? DBNull.Value : _SpfRegE510. VL_IPI;

                            int rows = sqlCmd.ExecuteNonQuery();
                            // True only when exactly one row was changed.
                            return rows == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE510]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes by ID after the same existence check as Alterar: false when Ler finds nothing,
        /// otherwise true only when exactly one row was removed.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegE510ID)
        {
            if (Ler(SpfRegE510ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = "DELETE FROM [dbo].[SpfRegE510] WHERE [dbo].[SpfRegE510].[ID] = @p_ID";
                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE510ID;

                            int rows = sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                            return rows == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE510]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every matching row as an object, or an empty list when none match. whereOrder is
        /// appended verbatim after a space and must include its own keywords: "WHERE ID_PAI = 7"
        /// becomes SELECT * FROM [dbo].[SpfRegE510] WHERE ID_PAI = 7.
        /// </summary>
        public static List<SpfRegE510> LerTodos(string whereOrder = null)
        {
            List<SpfRegE510> _SpfRegE510 = new List<SpfRegE510>();
            DataSet dtSet = new DataSet();

            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT * FROM [dbo].[SpfRegE510]";
                    if (whereOrder != null) sqlCmd.CommandText += " " + whereOrder;
                    SqlDataAdapter daStaff = new SqlDataAdapter(sqlCmd);
                    daStaff.Fill(dtSet);
                    sqlCmd.Connection.Close();

                    foreach (DataRow dtRow in dtSet.Tables[0].Rows)
                    {
                        _SpfRegE510.Add(ParseSpfRegE510(dtRow));
                    }

                    return _SpfRegE510;
                }
            }
        }
 
        /// <summary>
        /// COUNT(*) returns a SQL int, which ExecuteScalar boxes as Int32, so the cast to int
        /// holds.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection sqlCon = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE510]";
                    int count = (int)sqlCmd.ExecuteScalar();
                    sqlCmd.Connection.Close();

                    return count;
                }
            }
        }
    }
}
