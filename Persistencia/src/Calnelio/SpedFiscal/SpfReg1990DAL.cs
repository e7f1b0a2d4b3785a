/*
 * Maps rows of the [dbo].[SpfReg1990] SQL Server table to SpfReg1990 objects and back, with
 * insert, read by ID, update, delete, filtered listing and a row count. Every public method opens
 * its own connection from RegraNegocio.Conexao and disposes of it before returning, so calls share
 * no connection or state. Reads fill a disconnected DataSet and turn each DataRow into an object
 * through ParseSpfReg1990. Alterar and Excluir first call Ler to confirm that the ID exists and
 * return false when it does not, so each costs two round trips. Failures inside the insert, update
 * and delete commands are rethrown as a plain Exception carrying the table name and the original
 * message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

using FiscalBr.EFDFiscal.Bloco1;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal;


namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1990DAL
    {

        /// <summary>
        /// Builds an SpfReg1990 by calling ToString on each column. The four numeric columns then
        /// go through Int64.Parse, so a NULL in any of them becomes an empty string and throws
        /// FormatException. A NULL in REG or QTD_LIN_1 comes back as an empty string rather than
        /// null.
        /// </summary>
        public static SpfReg1990 ParseSpfReg1990(DataRow row)
        {
            SpfReg1990 m = new SpfReg1990() { ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), QTD_LIN_1 = row["QTD_LIN_1"].ToString() };
            return m;
        }

        /// <summary>
        /// Faz a Inclusão do objeto no banco de dados.
        /// </summary>
        /// <param name="_SpfReg1990"></param>
        /// <returns></returns>
        public static Int64 Incluir(SpfReg1990 _SpfReg1990)
        {

            // The using blocks dispose of the command and the connection even when the catch below
            // rethrows.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    // Open sits outside the try, so a failure to connect surfaces as the original
                    // exception rather than the wrapped one.
                    cmdSql.Connection.Open();
                    try
                    {


                        // ID is left out of the column list because the database generates it, and
                        // the trailing SELECT returns that value in the same batch. scope_identity
                        // limits the value to this insert, not one made by a trigger. The CONVERT
                        // is needed because scope_identity yields numeric, which would arrive as
                        // decimal and fail the (Int64) unboxing below.
                        cmdSql.CommandText = @"INSERT INTO [dbo].[SpfReg1990]
					(
						[dbo].[SpfReg1990].[ID_PAI],
						[dbo].[SpfReg1990].[LINHA],
						[dbo].[SpfReg1990].[HASH],
						[dbo].[SpfReg1990].[REG],
						[dbo].[SpfReg1990].[QTD_LIN_1]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_1
					);
					SELECT CONVERT(bigint, scope_identity())";
                        cmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1990.ID_PAI;
                        cmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1990.LINHA;
                        cmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1990.HASH;
                        // A null REG is sent as DBNull so the column gets NULL, and the declared
                        // size of 4 caps the text sent for this parameter.
                        cmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1990.REG ?? (object)DBNull.Value;
                        // QTD_LIN_1 gets the same null handling, capped at 255 characters.
                        cmdSql.Parameters.Add("@p_QTD_LIN_1", SqlDbType.VarChar, 255).Value = _SpfReg1990.QTD_LIN_1 ?? (object)DBNull.Value;
                        object retorno = cmdSql.ExecuteScalar();
                        // The CONVERT makes the result a boxed long, so this cast unboxes it
                        // directly. The object passed in keeps its old ID; only this return value
                        // carries the new one.
                        return (Int64)retorno;
                    }
                    catch (Exception erro)
                    {
                        // The new Exception keeps only the message text, after a prefix and a
                        // newline; the original exception is not attached as an inner exception.
                        throw new Exception("[dbo].[SpfReg1990]DAL - Falha na inclusão no banco. \n" + erro.Message);
                    }
                }
            }

        }


        /// <summary>
        /// Efetua a leitura do objeto no banco de dados baseado na chave primária informada no argumento da entrada do método.
        /// Sua chave primária é a Coluna ID -> ID.
        /// </summary>
        /// <param name="SpfReg1990ID"></param>
        /// <returns></returns>
        public static SpfReg1990 Ler(Int64 SpfReg1990ID)
        {
            SpfReg1990 _SpfReg1990 = new SpfReg1990();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    cmdSql.Connection.Open();
                    // An equality test on the key with TOP 1 yields at most one row, and the
                    // parameter is typed BigInt to match the column.
                    cmdSql.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1990] WHERE [dbo].[SpfReg1990].[ID] = @p_ID";
                    cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1990ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmdSql);
                    // Fill copies the results into ds, so the connection can be closed before
                    // parsing starts.
                    da.Fill(ds);
                    cmdSql.Connection.Close();

                    // A missing ID gives null, not an empty object, and Alterar and Excluir test
                    // for exactly that.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    _SpfReg1990 = ParseSpfReg1990(ds.Tables[0].Rows[0]);
                    return _SpfReg1990;
                }
            }
        }


        /// <summary>
        /// Faz alteração das informações de um objeto no banco de dados.
        /// Obs, a alteração é feita com base na chave primária SpfReg1990ID do objeto.
        /// </summary>
        /// <param name="_SpfReg1990"></param>
        public static Boolean Alterar(SpfReg1990 _SpfReg1990)
        {
            // This existence check runs Ler on its own connection, opened and closed before this
            // method's connection opens. An absent ID skips the UPDATE and falls through to return
            // false.
            if (Ler(_SpfReg1990.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdSql = new SqlCommand())
                    {
                        cmdSql.Connection = conn;
                        cmdSql.Connection.Open();
                        try
                        {


                            // All five data columns are overwritten from the object, so a null REG
                            // or QTD_LIN_1 in the object sets that column to NULL; ID only selects
                            // the row.
                            cmdSql.CommandText = @"UPDATE [dbo].[SpfReg1990]
					SET
						[dbo].[SpfReg1990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1990].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1990].[HASH] = @p_HASH,
						[dbo].[SpfReg1990].[REG] = @p_REG,
						[dbo].[SpfReg1990].[QTD_LIN_1] = @p_QTD_LIN_1
					WHERE [dbo].[SpfReg1990].[ID] = @p_ID";
                            cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1990.ID;
                            cmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1990.ID_PAI;
                            cmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1990.LINHA;
                            cmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1990.HASH;
                            cmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1990.REG ?? (object)DBNull.Value;
                            cmdSql.Parameters.Add("@p_QTD_LIN_1", SqlDbType.VarChar, 255).Value = _SpfReg1990.QTD_LIN_1 ?? (object)DBNull.Value;
                            Int32 retorno = cmdSql.ExecuteNonQuery();
                            // True only when exactly one row changed.
                            return retorno == 1;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfReg1990]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with that ID.
            return false;
        }


        /// <summary>
        /// Efetua a exclusão do objeto no banco de dados baseado na chave primária informada no argumento da entrada do método.
        /// Sua chave primária é a Coluna ID -> ID.
        /// </summary>
        /// <param name="SpfReg1990ID"></param>
        /// <returns></returns>
        public static Boolean Excluir(Int64 SpfReg1990ID)
        {
            // This is the same existence check as in Alterar; an unknown ID returns false without
            // issuing the DELETE.
            if (Ler(SpfReg1990ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdSql = new SqlCommand())
                    {
                        cmdSql.Connection = conn;
                        cmdSql.Connection.Open();
                        try
                        {
                            cmdSql.CommandText = "DELETE FROM [dbo].[SpfReg1990] WHERE [dbo].[SpfReg1990].[ID] = @p_ID";
                            cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1990ID;
                            Int32 retorno = cmdSql.ExecuteNonQuery();
                            cmdSql.Connection.Close();
                            // True only when exactly one row was deleted.
                            return retorno == 1;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfReg1990]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// Efetua a leitura de todos os dados da tabela SpfReg1990 no banco de dados e os retorna em forma de uma Lista.
        /// </summary>
        /// <returns></returns>
        public static List<SpfReg1990> LerTodos(string whereOrder = null)
        {
            List<SpfReg1990> _SpfReg1990s = new List<SpfReg1990>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    cmdSql.Connection.Open();
                    cmdSql.CommandText = @"SELECT * FROM [dbo].[SpfReg1990]";
                    // whereOrder is appended verbatim after one space, so it must carry its own
                    // keywords. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" yields "SELECT *
                    // FROM [dbo].[SpfReg1990] WHERE ID_PAI = 7 ORDER BY LINHA". A null whereOrder
                    // returns every row.
                    if (whereOrder != null) cmdSql.CommandText = cmdSql.CommandText + " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmdSql);
                    da.Fill(ds);
                    cmdSql.Connection.Close();

                    // Row order is only defined when whereOrder includes ORDER BY, and a query
                    // with no matching rows returns an empty list, not null.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        _SpfReg1990s.Add(ParseSpfReg1990(dr));
                    }
                    return _SpfReg1990s;
                }
            }
        }

        /// <summary>
        /// Conta o número de linhas na tabela
		/// </summary>
        /// <returns></returns>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    cmdSql.Connection.Open();
                    cmdSql.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1990]";
                    // COUNT(*) comes back as an int, so the direct cast matches, and the count
                    // covers the whole table with no filter.
                    int retorno = (int)cmdSql.ExecuteScalar();
                    cmdSql.Connection.Close();
                    return retorno;
                }
            }
        }
    }
}
