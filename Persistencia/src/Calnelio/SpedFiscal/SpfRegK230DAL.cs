/*
 * Maps rows of the [dbo].[SpfRegK230] table to SpfRegK230 objects and back through static methods,
 * each opening its own connection from Modelo.Configuracao.RegraNegocio.Conexao. Ler and LerTodos
 * fill a DataSet and turn each row into an object with ParseSpfRegK230, while Incluir and Alterar
 * bind the object's fields as typed parameters and send null strings, dates and quantity as
 * DBNull. Alterar and Excluir first call Ler, so each makes an extra query and returns false
 * without touching the table when the ID is not found. Errors in Incluir, Alterar and Excluir are
 * rethrown as a plain Exception that carries only the original message text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
    {
    public class SpfRegK230DAL
        {
        //**
        // * Retorna objeto fromatado para TIPO.
        //**
        public static SpfRegK230 ParseSpfRegK230(DataRow row)
            {
            // Only DT_INI_OP, DT_FIN_OP and QTD_ENC are checked with IsNull, since
            // DBNull.ToString() gives an empty string and Parse would throw on it. The value goes
            // through ToString and then Parse under the current culture, so formatting and parsing
            // agree, for example a decimal shown as "1,5" under pt-BR is read back as 1.5.
            DateTime? p_DT_INI_OP = null;
            if (!row.IsNull("DT_INI_OP"))p_DT_INI_OP = DateTime.Parse(row["DT_INI_OP"].ToString());
            DateTime? p_DT_FIN_OP = null;
            if (!row.IsNull("DT_FIN_OP"))p_DT_FIN_OP = DateTime.Parse(row["DT_FIN_OP"].ToString());
            decimal? p_QTD_ENC = null;
            if (!row.IsNull("QTD_ENC"))p_QTD_ENC = decimal.Parse(row["QTD_ENC"].ToString());
            // ID, ID_PAI, LINHA and HASH are parsed without a null check, so a NULL in any of them
            // makes long.Parse throw. A NULL REG, COD_DOC_OP or COD_ITEM comes back as an empty
            // string rather than null, because DBNull.ToString() returns String.Empty.
            SpfRegK230 SpfRegK230 = new SpfRegK230 { ID = long.Parse(row["ID"].ToString()), ID_PAI = long.Parse(row["ID_PAI"].ToString()), LINHA = long.Parse(row["LINHA"].ToString()), HASH = long.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), DT_INI_OP = p_DT_INI_OP, DT_FIN_OP = p_DT_FIN_OP, COD_DOC_OP = row["COD_DOC_OP"].ToString(), COD_ITEM = row["COD_ITEM"].ToString(), QTD_ENC = p_QTD_ENC };
            return SpfRegK230;
            }

        //**
        // * Incluir registro
        // * 
        // * SpfRegK230	: SpfRegK230
        // * Retorno		: SpfRegK230ID (long)
        //**
        public static long Incluir(SpfRegK230 _SpfRegK230)
            {
            // The using blocks dispose the command and connection, which closes the connection
            // even when the insert throws.
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                using (SqlCommand cmd = new SqlCommand())
                    {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    try
                        {
                        // ID is left out of the column list so the table generates it, and the
                        // SELECT in the same batch returns that new value. scope_identity() yields
                        // a decimal, and the CONVERT to bigint is what lets the later unboxing
                        // cast to long succeed, since unboxing a boxed decimal as long throws
                        // InvalidCastException.
                        cmd.CommandText = "INSERT INTO [dbo].[SpfRegK230]" + "\r\n" +
                        "					(" + "\r\n" +
                        "						[dbo].[SpfRegK230].[ID_PAI]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[LINHA]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[HASH]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[REG]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[DT_INI_OP]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[DT_FIN_OP]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[COD_DOC_OP]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[COD_ITEM]," + "\r\n" +
                        "						[dbo].[SpfRegK230].[QTD_ENC]" + "\r\n" +
                        "					)" + "\r\n" +
                        "					VALUES" + "\r\n" +
                        "					(" + "\r\n" +
                        "						@p_ID_PAI," + "\r\n" +
                        "						@p_LINHA," + "\r\n" +
                        "						@p_HASH," + "\r\n" +
                        "						@p_REG," + "\r\n" +
                        "						@p_DT_INI_OP," + "\r\n" +
                        "						@p_DT_FIN_OP," + "\r\n" +
                        "						@p_COD_DOC_OP," + "\r\n" +
                        "						@p_COD_ITEM," + "\r\n" +
                        "						@p_QTD_ENC" + "\r\n" +
                        "					);" + "\r\n" +
                        "					SELECT CONVERT(bigint, scope_identity())";
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK230.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK230.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK230.HASH;
                        // The sizes 4, 30 and 60 fix the varchar parameter length, and a longer
                        // input string is cut to that size before it is sent.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK230.REG == null ? (object)DBNull.Value : _SpfRegK230.REG;
                        // The nullable DateTime is boxed when it has a value, and SqlDbType.Date
                        // keeps only the date part, so any time of day is dropped on insert.
                        cmd.Parameters.Add("@p_DT_INI_OP", SqlDbType.Date).Value = _SpfRegK230.DT_INI_OP == null ? (object)DBNull.Value : (object)_SpfRegK230.DT_INI_OP;
                        cmd.Parameters.Add("@p_DT_FIN_OP", SqlDbType.Date).Value = _SpfRegK230.DT_FIN_OP == null ? (object)DBNull.Value : (object)_SpfRegK230.DT_FIN_OP;
                        cmd.Parameters.Add("@p_COD_DOC_OP", SqlDbType.VarChar, 30).Value = _SpfRegK230.COD_DOC_OP == null ? (object)DBNull.Value : _SpfRegK230.COD_DOC_OP;
                        cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK230.COD_ITEM == null ? (object)DBNull.Value : _SpfRegK230.COD_ITEM;
                        cmd.Parameters.Add("@p_QTD_ENC", SqlDbType.Decimal).Value = _SpfRegK230.QTD_ENC == null ? (object)DBNull.Value : (object)_SpfRegK230.QTD_ENC;
                        // ExecuteScalar returns the first column of the first row of the batch,
                        // which is the converted identity.
                        object resultado = cmd.ExecuteScalar();
                        return (long)resultado;
                        }
                    catch (Exception ex)
                        {
                        // The new exception keeps only ex.Message, so the original exception type
                        // and stack trace are not attached to it.
                        throw new Exception("[dbo].[SpfRegK230]DAL - Falha na inclusão no banco. \n" + ex.Message);
                        }
                    }
                }
            }

        //**
        // * Ler registro
        // * 
        // * SpfRegK230ID	: SpfRegK230ID
        // * Retorno		: SpfRegK230 (objeto)
        //**
        public static SpfRegK230 Ler(long SpfRegK230ID)
            {
            SpfRegK230 SpfRegK230 = new SpfRegK230();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                using (SqlCommand cmd = new SqlCommand())
                    {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    // The filter is on ID, so at most one row can match.
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK230] WHERE [dbo].[SpfRegK230].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK230ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // A missing ID gives null instead of an exception, and Alterar and Excluir
                    // rely on this as their existence test.
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    SpfRegK230 = SpfRegK230DAL.ParseSpfRegK230(ds.Tables[0].Rows[0]);
                    return SpfRegK230;
                    }
                }
            }

        //**
        // * Alterar registro
        // * 
        // * SpfRegK230	: objeto tipo SpfRegK230
        // * Retorno	: true|false
        //**
        public static bool Alterar(SpfRegK230 _SpfRegK230)
            {
            // The existence check runs on its own connection before the update, and an unknown ID
            // makes the method return false at the end without sending the UPDATE.
            SpfRegK230 itemExiste = Ler(_SpfRegK230.ID);
            if (itemExiste != null)
                {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                    {

                    using (SqlCommand cmd = new SqlCommand())
                        {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                            {
                            cmd.CommandText = "UPDATE [dbo].[SpfRegK230]" + "\r\n" +
                            "					SET" + "\r\n" +
                            "						[dbo].[SpfRegK230].[ID_PAI] = @p_ID_PAI," + "\r\n" +
                            "						[dbo].[SpfRegK230].[LINHA] = @p_LINHA," + "\r\n" +
                            "						[dbo].[SpfRegK230].[HASH] = @p_HASH," + "\r\n" +
                            "						[dbo].[SpfRegK230].[REG] = @p_REG," + "\r\n" +
                            "						[dbo].[SpfRegK230].[DT_INI_OP] = @p_DT_INI_OP," + "\r\n" +
                            "						[dbo].[SpfRegK230].[DT_FIN_OP] = @p_DT_FIN_OP," + "\r\n" +
                            "						[dbo].[SpfRegK230].[COD_DOC_OP] = @p_COD_DOC_OP," + "\r\n" +
                            "						[dbo].[SpfRegK230].[COD_ITEM] = @p_COD_ITEM," + "\r\n" +
                            "						[dbo].[SpfRegK230].[QTD_ENC] = @p_QTD_ENC" + "\r\n" +
                            "					WHERE [dbo].[SpfRegK230].[ID] = @p_ID";
                            // @p_ID is used only in the WHERE clause, so the row's ID itself is
                            // never changed, and every other column is overwritten, including with
                            // NULL where the object holds null.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK230.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK230.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK230.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK230.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK230.REG == null ? (object)DBNull.Value : _SpfRegK230.REG;
                            cmd.Parameters.Add("@p_DT_INI_OP", SqlDbType.Date).Value = _SpfRegK230.DT_INI_OP == null ? (object)DBNull.Value : (object)_SpfRegK230.DT_INI_OP;
                            cmd.Parameters.Add("@p_DT_FIN_OP", SqlDbType.Date).Value = _SpfRegK230.DT_FIN_OP == null ? (object)DBNull.Value : (object)_SpfRegK230.DT_FIN_OP;
                            cmd.Parameters.Add("@p_COD_DOC_OP", SqlDbType.VarChar, 30).Value = _SpfRegK230.COD_DOC_OP == null ? (object)DBNull.Value : _SpfRegK230.COD_DOC_OP;
                            cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK230.COD_ITEM == null ? (object)DBNull.Value : _SpfRegK230.COD_ITEM;
                            cmd.Parameters.Add("@p_QTD_ENC", SqlDbType.Decimal).Value = _SpfRegK230.QTD_ENC == null ? (object)DBNull.Value : (object)_SpfRegK230.QTD_ENC;
                            int retorno = cmd.ExecuteNonQuery();
                            // Only exactly one affected row counts as success, so a row that is
                            // removed between the Ler call and the UPDATE gives 0 and false.
                            return (retorno == 1) ? true : false;
                            }
                        catch (Exception ex)
                            {
                            throw new Exception("[dbo].[SpfRegK230]DAL - Falha na alteração no banco. \n" + ex.Message);
                            }
                        }
                    }
                }

            return false;
            }

        //**
        // * Excluir registro
        // * 
        // * SpfRegK230ID	: SpfRegK230ID
        // * Retorno	: true|false
        //**
        public static bool Excluir(long SpfRegK230ID)
            {
            // Works like Alterar: Ler checks for the row first, and the method returns false at
            // the end when the row is absent.
            SpfRegK230 itemExiste = Ler(SpfRegK230ID);
            if (itemExiste != null)
                {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                    {

                    using (SqlCommand cmd = new SqlCommand())
                        {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                            {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfRegK230] WHERE [dbo].[SpfRegK230].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK230ID;
                            int retorno = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            // The result is true only for exactly one deleted row.
                            return (retorno == 1) ? true : false;
                            }
                        catch (Exception ex)
                            {
                            throw new Exception("[dbo].[SpfRegK230]DAL - Falha na alteração no banco. \n" + ex.Message);
                            }
                        }
                    }
                }
            return false;
            }

        //**
        // * Ler registros
        // * 
        // * whereOrder		: <WHERE> <ORDER> como uma string formatada.
        // * Retorno		: lista de SpfRegK230 (List)
        //**
        public static List<SpfRegK230> LerTodos(string whereOrder = null)
            {
            List<SpfRegK230> SpfRegK230List = new List<SpfRegK230>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                using (SqlCommand cmd = new SqlCommand())
                    {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK230]";
                    // whereOrder is added verbatim after a space as SQL text, so it must begin
                    // with a WHERE or ORDER BY clause. For example, "WHERE ID_PAI = 5 ORDER BY
                    // LINHA" gives "SELECT * FROM [dbo].[SpfRegK230] WHERE ID_PAI = 5 ORDER BY
                    // LINHA". With null, every row is read in no set order.
                    if (whereOrder != null)
                        cmd.CommandText = cmd.CommandText + " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // An empty result gives an empty list, not null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                        {
                        SpfRegK230List.Add(SpfRegK230DAL.ParseSpfRegK230(row));
                        }
                    return SpfRegK230List;
                    }
                }
            }

        //**
        // * Returna a quantidade de registros 
        // * 
        // * 
        // * Retorno		: Número de registros (int)
        //**
        public static int LerCount()
            {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {

                using (SqlCommand cmd = new SqlCommand())
                    {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK230]";
                    // COUNT(*) returns an int, which is why the direct cast works, and a count
                    // above int's range makes SQL Server raise an arithmetic overflow error.
                    int ret = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return ret;
                    }
                }
            }
        }
    }
