/*
 * Maps rows of [dbo].[SpfRegH990] to SpfRegH990 objects and back through static ADO.NET methods,
 * each opening its own SqlConnection from RegraNegocio.Conexao inside using blocks that dispose
 * it. Ler and LerTodos fill a DataSet and turn each DataRow into an object through
 * ParseSpfRegH990, so every read goes through that one method. Alterar and Excluir first call Ler
 * on a separate connection and return false without touching the table when the ID is not found.
 * Errors raised inside the try blocks are rethrown as a plain Exception whose message starts with
 * the table name, while errors from opening the connection reach the caller unwrapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH990DAL
    {
        #region OPERAÇÕES BÁSICAS - ADO .NET

        /// <summary>
        /// Builds a SpfRegH990 from a table row. The four numeric columns go through ToString and
        /// long.Parse, so a NULL in any of them becomes an empty string and throws FormatException.
        /// A NULL REG or QTD_LIN_H comes back as an empty string, not null.
        /// </summary>
        public static SpfRegH990 ParseSpfRegH990(DataRow row)
        {
            SpfRegH990 obj = new SpfRegH990
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                QTD_LIN_H = row["QTD_LIN_H"].ToString(),
            };

            return obj;
        }

        /// <summary>
        /// Inserts every column except ID and returns the identity the database assigned. The
        /// object's own ID is neither sent nor updated, so callers must keep the returned value
        /// themselves.
        /// </summary>
        public static long Incluir(SpfRegH990 _SpfRegH990)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    //Passa a String de Conexao
                    cmd.Connection = conn;

                    //Abre a Conexão
                    cmd.Connection.Open();
                    // Only the command setup and execution sit inside this try; an exception from
                    // Open above is not wrapped.
                    try
                    {
                        //Define o Comando
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegH990]
					(
						[dbo].[SpfRegH990].[ID_PAI],
						[dbo].[SpfRegH990].[LINHA],
						[dbo].[SpfRegH990].[HASH],
						[dbo].[SpfRegH990].[REG],
						[dbo].[SpfRegH990].[QTD_LIN_H]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_H
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Parameters bind by name, so their order here does not have to match the
                        // column list in the statement.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH990.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH990.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH990.HASH;
                        // REG is declared as NVarChar of size 4 and QTD_LIN_H as size 255. A null
                        // string is sent as DBNull.Value, so the column receives SQL NULL instead
                        // of an empty string.
                        cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegH990.REG != null) ? _SpfRegH990.REG : DBNull.Value;
                        cmd.Parameters.Add("@p_QTD_LIN_H", SqlDbType.NVarChar, 255).Value = (_SpfRegH990.QTD_LIN_H != null) ? _SpfRegH990.QTD_LIN_H : DBNull.Value;

                        //Retorna o ID criado
                        var retorno = cmd.ExecuteScalar();
                        // scope_identity() yields a numeric value, and the CONVERT to bigint in
                        // the statement makes ExecuteScalar return a boxed Int64, which this
                        // unboxing cast needs. It also returns the identity from this insert
                        // rather than one from any trigger it fires.
                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        // Callers get a plain Exception whose message is the table prefix, a line
                        // break, and then the original message.
                        throw new Exception("[dbo].[SpfRegH990]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the matching ID, or null when none exists. Alterar and Excluir rely
        /// on that null as their existence check.
        /// </summary>
        public static SpfRegH990 Ler(long SpfRegH990ID)
        {
            SpfRegH990 obj = new SpfRegH990();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    //Passa a String de Conexao
                    cmd.Connection = conn;

                    //Abre a Conexão
                    cmd.Connection.Open();

                    //Define o Comando
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegH990] WHERE [dbo].[SpfRegH990].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH990ID;

                    //Preenche o Dataset
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill runs the SELECT and creates Tables[0] even when no row matches, so the
                    // row-count test below has a table to read.
                    da.Fill(ds);

                    //Fecha a Conexão
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0) return default;

                    //Preenche o Objeto com o Dataset
                    obj = ParseSpfRegH990(ds.Tables[0].Rows[0]);

                    return obj;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row identified by the object's ID and returns true only
        /// when exactly one row changed. When Ler finds no such ID, it returns false without
        /// running the UPDATE.
        /// </summary>
        public static bool Alterar(SpfRegH990 _SpfRegH990)
        {
            if (Ler(_SpfRegH990.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        //Passa a String de Conexao
                        cmd.Connection = conn;

                        //Abre a Conexão
                        cmd.Connection.Open();
                        try
                        {
                            //Define o Comando
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegH990]
					SET
						[dbo].[SpfRegH990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH990].[HASH] = @p_HASH,
						[dbo].[SpfRegH990].[REG] = @p_REG,
						[dbo].[SpfRegH990].[QTD_LIN_H] = @p_QTD_LIN_H
					WHERE [dbo].[SpfRegH990].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegH990.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH990.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH990.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH990.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegH990.REG != null) ? _SpfRegH990.REG : DBNull.Value;
                            cmd.Parameters.Add("@p_QTD_LIN_H", SqlDbType.NVarChar, 255).Value = (_SpfRegH990.QTD_LIN_H != null) ? _SpfRegH990.QTD_LIN_H : DBNull.Value;

                            //Executa o Comando
                            int result = cmd.ExecuteNonQuery();
                            // ID is the WHERE key, so any result other than 1 gives false. For
                            // example, the result is 0 if the row is gone by the time the UPDATE
                            // runs.
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegH990]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes by ID and returns true only when exactly one row was removed. An ID that Ler
        /// does not find returns false and opens no second connection.
        /// </summary>
        public static bool Excluir(long SpfRegH990ID)
        {
            //Verifica se o Registro Existe antes de Excluir.
            if (Ler(SpfRegH990ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        //Passa a String de Conexao
                        cmd.Connection = conn;

                        //Abre a Conexão
                        cmd.Connection.Open();
                        try
                        {
                            //Define o Comando
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegH990] WHERE [dbo].[SpfRegH990].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH990ID;

                            //Executa o Comando
                            int result = cmd.ExecuteNonQuery();

                            //Fecha a Conexão
                            cmd.Connection.Close();
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegH990]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row, in whatever order the database yields unless whereOrder supplies one.
        /// An empty table gives an empty list, not null.
        /// </summary>
        public static List<SpfRegH990> LerTodos(string whereOrder = null)
        {
            List<SpfRegH990> lista = new List<SpfRegH990>();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    //Passa a String de Conexao
                    cmd.Connection = conn;

                    //Abre a Conexão
                    cmd.Connection.Open();

                    //Define o Comando
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegH990]";
                    // whereOrder is appended verbatim after a space, so it must be complete SQL
                    // text such as "WHERE ID_PAI = 5 ORDER BY LINHA". It is not passed as a
                    // parameter.
                    if (whereOrder != null) cmd.CommandText += " " + whereOrder;

                    //Preenche o Dataset
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    //Fecha a Conexão
                    cmd.Connection.Close();

                    //Preenche a Lista com o Dataset
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfRegH990(row));
                    }
                    return lista;
                }
            }
        }

        /// <summary>
        /// Counts all rows of the table with no filter. COUNT(*) comes back as a SQL int, which
        /// matches the (int) unboxing cast below.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    //Passa a String de Conexao
                    cmd.Connection = conn;

                    //Abre a Conexão
                    cmd.Connection.Open();

                    //Define o Comando
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegH990]";

                    //Retorna o valor contado do banco.
                    int QtdRegistros = (int)cmd.ExecuteScalar();

                    //Fecha a Conexão
                    cmd.Connection.Close();

                    return QtdRegistros;
                }
            }
        }

        #endregion
    }
}
