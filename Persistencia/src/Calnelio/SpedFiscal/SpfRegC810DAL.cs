/*
 * Maps rows of the SpfRegC810 SQL Server table to SpfRegC810 objects and back, through static
 * insert, read, update, delete, list and count operations. Each operation opens its own
 * SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using
 * blocks, so no connection or transaction is shared between calls. Reads fill a DataSet and pass
 * each DataRow to ParseSpfRegC810, the one row-to-object conversion. Alterar and Excluir first
 * call Ler to confirm the ID exists, so each makes two round trips and returns false without
 * writing when the row is absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
#pragma warning disable CA1050 // Declare types in namespaces.
	public class SpfRegC810DAL
    {
        
        /// <summary>
        /// Converts one DataRow into an SpfRegC810. Only QTD and VL_ITEM are checked for DBNull and
        /// become null. A DBNull in ID, ID_PAI, LINHA or HASH makes Int64.Parse throw a
        /// FormatException. A DBNull text column comes back as an empty string, because
        /// DBNull.ToString() returns "".
        /// </summary>
        public static SpfRegC810 ParseSpfRegC810(DataRow row)
        {
            decimal? QTD = null;
            // ToString and decimal.Parse both use the current culture, so a value such as 12.5
            // comes back unchanged as long as the culture is the same for both calls.
            if (!row.IsNull("QTD"))
                QTD = decimal.Parse(row["QTD"].ToString());
            decimal? VL_ITEM = null;
            if (!row.IsNull("VL_ITEM"))
                VL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
            // ID is read from the row here, while Incluir leaves ID out and lets the database
            // assign it.
            SpfRegC810 spfRegC810 = new SpfRegC810()
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                NUM_ITEM = row["NUM_ITEM"].ToString(),
                COD_ITEM = row["COD_ITEM"].ToString(),
                QTD = QTD,
                UNID = row["UNID"].ToString(),
                VL_ITEM = VL_ITEM,
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),
                
           };
            return spfRegC810;
        }

        /// <summary>
        /// Inserts the record and returns its new ID, ignoring the ID on the argument. The second
        /// statement of the batch, SELECT CONVERT(bigint, scope_identity()), returns the identity
        /// generated by this INSERT. scope_identity() alone yields a numeric value, and the CONVERT
        /// makes ExecuteScalar return a boxed long, so the (long) cast succeeds.
        /// </summary>
        public static long Incluir(SpfRegC810 _SpfRegC810)
        {
            //-- Insert using named INSERT
            using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using(SqlCommand cmdInserir = new())
                {
                    cmdInserir.Connection = conexaoComBanco;
                    // Open sits outside the try, so a failure to connect reaches the caller as the
                    // original exception rather than the wrapped message below.
                    cmdInserir.Connection.Open();
                    try
                    {
                        cmdInserir.CommandText = @"INSERT INTO [dbo].[SpfRegC810]
					(
						[dbo].[SpfRegC810].[ID_PAI],
						[dbo].[SpfRegC810].[LINHA],
						[dbo].[SpfRegC810].[HASH],
						[dbo].[SpfRegC810].[REG],
						[dbo].[SpfRegC810].[NUM_ITEM],
						[dbo].[SpfRegC810].[COD_ITEM],
						[dbo].[SpfRegC810].[QTD],
						[dbo].[SpfRegC810].[UNID],
						[dbo].[SpfRegC810].[VL_ITEM],
						[dbo].[SpfRegC810].[CST_ICMS],
						[dbo].[SpfRegC810].[CFOP]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_CST_ICMS,
						@p_CFOP
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Null strings and null decimals are sent as DBNull.Value, because
                        // SqlClient treats a parameter whose Value is null as not supplied rather
                        // than as SQL NULL. The Char sizes set the declared lengths: REG 4,
                        // NUM_ITEM 3, COD_ITEM 60, UNID 6, CST_ICMS 3 and CFOP 4.
                        cmdInserir.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC810.ID_PAI;
						cmdInserir.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC810.LINHA;
						cmdInserir.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC810.HASH;
						cmdInserir.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC810.REG == null ? (object)DBNull.Value : _SpfRegC810.REG);
						cmdInserir.Parameters.Add("@p_NUM_ITEM", SqlDbType.Char, 3).Value = (_SpfRegC810.NUM_ITEM == null ? (object)DBNull.Value : _SpfRegC810.NUM_ITEM);
						cmdInserir.Parameters.Add("@p_COD_ITEM", SqlDbType.Char, 60).Value = (_SpfRegC810.COD_ITEM == null ? (object)DBNull.Value : _SpfRegC810.COD_ITEM);
						cmdInserir.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = ((_SpfRegC810.QTD != null) ? (object)_SpfRegC810.QTD : DBNull.Value) ?? DBNull.Value;
						cmdInserir.Parameters.Add("@p_UNID", SqlDbType.Char, 6).Value = (_SpfRegC810.UNID == null ? (object)DBNull.Value : _SpfRegC810.UNID);
						cmdInserir.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = ((_SpfRegC810.VL_ITEM != null) ? (object)_SpfRegC810.VL_ITEM : DBNull.Value) ?? DBNull.Value;
						cmdInserir.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (_SpfRegC810.CST_ICMS == null ? (object)DBNull.Value : _SpfRegC810.CST_ICMS);
						cmdInserir.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (_SpfRegC810.CFOP == null ? (object)DBNull.Value : _SpfRegC810.CFOP);
						return (long)cmdInserir.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        // Callers receive a plain Exception whose message is the table name, the
                        // failure text and the original message. The original exception is not
                        // attached as InnerException.
                        throw new Exception("[dbo].[SpfRegC810]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none exists. Alterar and Excluir use
        /// that null as their existence test.
        /// </summary>
        public static SpfRegC810 Ler(long SpfRegC810ID)
        {
            SpfRegC810 spfRegC810 = new();
            DataSet dt = new();
            //-- Select using SELECT *
            using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using(SqlCommand cmdSelect = new())
                {
                    cmdSelect.Connection = conexaoComBanco;
                    cmdSelect.Connection.Open();
                    // TOP 1 keeps at most one row, and Rows[0] below reads it.
                    cmdSelect.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC810] WHERE [dbo].[SpfRegC810].[ID] = @p_ID";
                    cmdSelect.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC810ID;
                    SqlDataAdapter da = new(cmdSelect);
                    // Fill creates Tables[0] even when no row matches, so the Rows.Count check
                    // runs instead of an index error.
                    da.Fill(dt);
                    cmdSelect.Connection.Close();
                    if (dt.Tables[0].Rows.Count == 0)
                        return null;
                    spfRegC810 = ParseSpfRegC810(dt.Tables[0].Rows[0]);
                    return spfRegC810;
                }
            }
        }

        /// <summary>
        /// Overwrites every column except ID with the argument's values. Returns false when Ler
        /// finds no row with that ID; otherwise returns true only when exactly one row was updated.
        /// The existence check and the UPDATE run on separate connections.
        /// </summary>
        public static bool Alterar(SpfRegC810 _SpfRegC810)
        {
            if(Ler(_SpfRegC810.ID) != null)
            {
                //-- Atualiza um registro específico
                using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using(SqlCommand cmdUpdate = new SqlCommand())
                    {
                        cmdUpdate.Connection = conexaoComBanco;
                        cmdUpdate.Connection.Open();
                        try
                        {
                            cmdUpdate.CommandText = @"UPDATE [dbo].[SpfRegC810]
					SET
						[dbo].[SpfRegC810].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC810].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC810].[HASH] = @p_HASH,
						[dbo].[SpfRegC810].[REG] = @p_REG,
						[dbo].[SpfRegC810].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC810].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC810].[QTD] = @p_QTD,
						[dbo].[SpfRegC810].[UNID] = @p_UNID,
						[dbo].[SpfRegC810].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegC810].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC810].[CFOP] = @p_CFOP
					WHERE [dbo].[SpfRegC810].[ID] = @p_ID";
                            // @p_ID is added first, but SqlClient binds parameters by name, so the
                            // order of the Add calls does not matter.
                            cmdUpdate.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC810.ID;
							cmdUpdate.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC810.ID_PAI;
							cmdUpdate.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC810.LINHA;
							cmdUpdate.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC810.HASH;
							cmdUpdate.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC810.REG == null ? (object)DBNull.Value : _SpfRegC810.REG);
							cmdUpdate.Parameters.Add("@p_NUM_ITEM", SqlDbType.Char, 3).Value = (_SpfRegC810.NUM_ITEM == null ? (object)DBNull.Value : _SpfRegC810.NUM_ITEM);
							cmdUpdate.Parameters.Add("@p_COD_ITEM", SqlDbType.Char, 60).Value = (_SpfRegC810.COD_ITEM == null ? (object)DBNull.Value : _SpfRegC810.COD_ITEM);
							cmdUpdate.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = ((_SpfRegC810.QTD != null) ? (object)_SpfRegC810.QTD : DBNull.Value) ?? DBNull.Value;
							cmdUpdate.Parameters.Add("@p_UNID", SqlDbType.Char, 6).Value = (_SpfRegC810.UNID == null ? (object)DBNull.Value : _SpfRegC810.UNID);
							cmdUpdate.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = ((_SpfRegC810.VL_ITEM != null) ? (object)_SpfRegC810.VL_ITEM : DBNull.Value) ?? DBNull.Value;
							cmdUpdate.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (_SpfRegC810.CST_ICMS == null ? (object)DBNull.Value : _SpfRegC810.CST_ICMS);
							cmdUpdate.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (_SpfRegC810.CFOP == null ? (object)DBNull.Value : _SpfRegC810.CFOP);
							// resposta is the affected-row count. It is 1 when the ID matched, and
							// 0 if the row was removed between the Ler check and this statement.
							int resposta = cmdUpdate.ExecuteNonQuery();
                            return resposta == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC810]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID. Returns false when Ler finds none, and true only when
        /// exactly one row is removed.
        /// </summary>
        public static bool Excluir(long SpfRegC810ID)
        {
            if(Ler(SpfRegC810ID) != null)
            {
                using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using(SqlCommand cmdDelete = new())
                    {
                        cmdDelete.Connection = conexaoComBanco;
                        cmdDelete.Connection.Open();
                        try
                        {
                            cmdDelete.CommandText = @"DELETE FROM [dbo].[SpfRegC810] WHERE [dbo].[SpfRegC810].[ID] = @p_ID";
                            cmdDelete.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC810ID;
                            int resposta = cmdDelete.ExecuteNonQuery();
                            cmdDelete.Connection.Close();
                            return resposta == 1;
                        }
                        catch(Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC810]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns rows as a list, in the order the server returns them unless whereOrder adds an
        /// ORDER BY. whereOrder is appended as given after one space. For example, "WHERE ID_PAI =
        /// 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC810] WHERE ID_PAI = 5 ORDER BY
        /// LINHA. Null appends nothing, and an empty result gives an empty list.
        /// </summary>
        public static List<SpfRegC810> LerTodos(string whereOrder = null)
        {
            List<SpfRegC810> listaSpfRegC810 = new();
            DataSet dt = new();
            //-- Select using SELECT *
            using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using(SqlCommand cmdSelect = new())
                {
                    cmdSelect.Connection = conexaoComBanco;
                    cmdSelect.Connection.Open();
                    cmdSelect.CommandText = @"SELECT * FROM [dbo].[SpfRegC810]";
                    if (whereOrder != null)
                        cmdSelect.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new(cmdSelect);
                    da.Fill(dt);
                    cmdSelect.Connection.Close();
                    // Each row goes through ParseSpfRegC810, so one row that fails to parse ends
                    // the whole call and no partial list is returned.
                    foreach (DataRow row in dt.Tables[0].Rows)
                    {
                        listaSpfRegC810.Add(ParseSpfRegC810(row));
                    }
                    return listaSpfRegC810;
                }
            }
        }

        /// <summary>
        /// Counts every row in the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            //-- Select using SELECT COUNT(*)
            using(SqlConnection conexaoComBanco = new(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using(SqlCommand cmdSelect = new())
                {
                    cmdSelect.Connection = conexaoComBanco;
                    cmdSelect.Connection.Open();
                    cmdSelect.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC810]";
                    // COUNT(*) returns an SQL int, which ExecuteScalar boxes as Int32, so the
                    // direct cast to int holds.
                    int result = (int)cmdSelect.ExecuteScalar();
                    cmdSelect.Connection.Close();
                    return result; 
                }
            }
        }
    }
}
#pragma warning restore CA1050 // Declare types in namespaces.
