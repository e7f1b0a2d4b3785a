/*
 * Maps rows of the SpfRegC465 table to SpfRegC465 objects and back through static methods, each
 * opening and disposing its own connection built from RegraNegocio.Conexao. ParseSpfRegC465 turns
 * one DataRow into an object and is shared by Ler and LerTodos. Incluir inserts a row and returns
 * the identity the database generated for it. Alterar and Excluir first call Ler to confirm the ID
 * exists, then run an UPDATE or DELETE keyed on ID. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Has no fields and every member is static, so calls are independent of each other and share
    /// nothing but the connection string.
    /// </summary>
    public class SpfRegC465DAL
    {
        #region Metodos Staticos

        /// <summary>
        /// Método para carregar o objeto a partir dos dados da tabela
        /// </summary>
        /// <param name="row">Linha com dados da tabela a ser atribuída ao objeto</param>
        public static SpfRegC465 ParseSpfRegC465(DataRow row)
        {
            // Numeric columns go through ToString and then Int64.Parse, so a DBNull in ID, ID_PAI,
            // LINHA or HASH becomes an empty string and Parse throws FormatException. String
            // columns holding DBNull come back as empty strings, not null.
            SpfRegC465 objSpfRegC465 = new SpfRegC465
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                CHV_CFE = row["CHV_CFE"].ToString(),
                NUM_CCF = row["NUM_CCF"].ToString()
            };
            return objSpfRegC465;
        }

        /// <summary>
        /// Método estático para incluir no banco de dados.
        /// </summary>
        /// <param name="_SpfRegC465">Objeto a ser inserido no banco de dados.</param>
        /// <returns>Identificador único no banco de dados (long).</returns>
        public static Int64 Incluir(SpfRegC465 _SpfRegC465)
        {
            // The using blocks dispose the command and close the connection even when the catch
            // below rethrows.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    try
                    {
                        // scope_identity returns the identity generated in this batch's scope as a
                        // decimal. CONVERT to bigint is what lets the unboxing cast to Int64 after
                        // ExecuteScalar succeed, because unboxing a boxed decimal as Int64 would
                        // throw.
                        comm.CommandText = @"INSERT INTO [dbo].[SpfRegC465]
					(
						[dbo].[SpfRegC465].[ID_PAI],
						[dbo].[SpfRegC465].[LINHA],
						[dbo].[SpfRegC465].[HASH],
						[dbo].[SpfRegC465].[REG],
						[dbo].[SpfRegC465].[CHV_CFE],
						[dbo].[SpfRegC465].[NUM_CCF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CHV_CFE,
						@p_NUM_CCF
					);
					SELECT CONVERT(bigint, scope_identity())";

                        comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC465.ID_PAI;
                        comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC465.LINHA;
                        comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC465.HASH;
                        // A null string is sent as DBNull, so the column receives NULL. The
                        // declared lengths of 4, 44 and 9 are repeated in Alterar and must stay in
                        // step with them.
                        comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC465.REG != null) ? (object)_SpfRegC465.REG : DBNull.Value;
                        comm.Parameters.Add("@p_CHV_CFE", SqlDbType.VarChar, 44).Value = (_SpfRegC465.CHV_CFE != null) ? (object)_SpfRegC465.CHV_CFE : DBNull.Value;
                        comm.Parameters.Add("@p_NUM_CCF", SqlDbType.VarChar, 9).Value = (_SpfRegC465.NUM_CCF != null) ? (object)_SpfRegC465.NUM_CCF : DBNull.Value;

                        // ExecuteScalar returns the first column of the first row of the last
                        // result, which is the identity SELECT, not the INSERT.
                        var info_novo = comm.ExecuteScalar();
                        return (Int64)info_novo;
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including a failed cast of the returned value, is rethrown
                        // as a plain Exception that keeps only the original message text, not its
                        // type or stack.
                        throw (new Exception("[dbo].[SpfRegC465]DAL - Falha na inclusão no banco. \n" + ex.Message));
                    }
                }
            }
        }


        /// <summary>
        /// Método estático para ler do banco de dados.
        /// </summary>
        /// <param name="SpfRegC465ID">Identificador único no banco de dados (long).</param>
        /// <returns>Objeto preenchido ou nulo caso nao exista no banco de dados.</returns>
        public static SpfRegC465 Ler(Int64 SpfRegC465ID)
        {
            SpfRegC465 objSpfRegC465 = new SpfRegC465();

            DataSet dataSetLocal = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    // The ID filter means at most one row can match, so the caller gets either
                    // that row or nothing.
                    comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC465] WHERE [dbo].[SpfRegC465].[ID] = @p_ID";

                    comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC465ID;

                    // The adapter places the result in Tables[0]. ParseSpfRegC465 reads columns by
                    // name, so SELECT * must return all seven columns it reads.
                    SqlDataAdapter da = new SqlDataAdapter(comm);
                    da.Fill(dataSetLocal);
                    comm.Connection.Close();

                    // An empty result means no row has that ID. Alterar and Excluir rely on this
                    // null to decide whether to proceed.
                    if (dataSetLocal.Tables[0].Rows.Count == 0)
                        return null;

                    objSpfRegC465 = ParseSpfRegC465(dataSetLocal.Tables[0].Rows[0]);
                    return objSpfRegC465;
                }
            }
        }

        /// <summary>
        /// Método estático para alterar no banco de dados.
        /// </summary>
        /// <param name="_SpfRegC465">Objeto a ser alterado no banco de dados.</param>
        /// <returns>Boolean indicando se a alteração funcionou</returns>
        public static bool Alterar(SpfRegC465 _SpfRegC465)
        {
            // The existence check runs on its own connection through Ler before the update
            // connection is opened.
            if (Ler(_SpfRegC465.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();

                        try
                        {
                            // Every column except ID is overwritten from the object, so any
                            // property the caller left at its default is written as 0 or as NULL.
                            comm.CommandText = @"UPDATE [dbo].[SpfRegC465]
					SET
						[dbo].[SpfRegC465].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC465].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC465].[HASH] = @p_HASH,
						[dbo].[SpfRegC465].[REG] = @p_REG,
						[dbo].[SpfRegC465].[CHV_CFE] = @p_CHV_CFE,
						[dbo].[SpfRegC465].[NUM_CCF] = @p_NUM_CCF
					WHERE [dbo].[SpfRegC465].[ID] = @p_ID";

                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC465.ID;
                            comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC465.ID_PAI;
                            comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC465.LINHA;
                            comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC465.HASH;
                            comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC465.REG != null) ? (object)_SpfRegC465.REG : DBNull.Value;
                            comm.Parameters.Add("@p_CHV_CFE", SqlDbType.VarChar, 44).Value = (_SpfRegC465.CHV_CFE != null) ? (object)_SpfRegC465.CHV_CFE : DBNull.Value;
                            comm.Parameters.Add("@p_NUM_CCF", SqlDbType.VarChar, 9).Value = (_SpfRegC465.NUM_CCF != null) ? (object)_SpfRegC465.NUM_CCF : DBNull.Value;

                            // Returns true only when exactly one row was changed.
                            int result = comm.ExecuteNonQuery();
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw (new Exception("[dbo].[SpfRegC465]DAL - Falha na alteração no banco. \n" + ex.Message));
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID; no UPDATE is sent.
            return false;
        }

        /// <summary>
        /// Método para deletar tabela SpfRegC465 no banco de dados.
        /// </summary>
        /// <returns>Boolean indicando se a exclusao funcionou</returns>
        public static bool Excluir(Int64 SpfRegC465ID)
        {
            // As in Alterar, Ler confirms the row exists first; if it is missing, the method
            // returns false without sending a DELETE.
            if (Ler(SpfRegC465ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();

                        try
                        {
                            comm.CommandText = "DELETE FROM [dbo].[SpfRegC465] WHERE [dbo].[SpfRegC465].[ID] = @p_ID";

                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC465ID;

                            int result = comm.ExecuteNonQuery();
                            comm.Connection.Close();
                            return result == 1;
                        }
                        catch (Exception ex)
                        {
                            throw (new Exception("[dbo].[SpfRegC465]DAL - Falha na alteração no banco. \n" + ex.Message));
                        }
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// Método estático para ler do banco de dados todas as linhas da tabela.
        /// </summary><returns>Lista de objetos preenchidos (vazia caso nao existam no banco de dados)</returns>
        public static List<SpfRegC465> LerTodos(string whereOrder = null)
        {
            // The list starts empty and is returned empty when the query yields no rows.
            List<SpfRegC465> lst = new List<SpfRegC465>();

            DataSet dataSetLocal = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = "SELECT * FROM [dbo].[SpfRegC465]";

                    // whereOrder is appended verbatim after a single space. For example, "WHERE
                    // ID_PAI = 5 ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfRegC465] WHERE
                    // ID_PAI = 5 ORDER BY LINHA", so the argument must be valid SQL for the
                    // position after the table name.
                    if (whereOrder != null)
                        comm.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(comm);
                    da.Fill(dataSetLocal);
                    comm.Connection.Close();

                    // Rows are parsed and added in the order the query returned them. Without an
                    // ORDER BY in whereOrder, that order is whatever the server produces.
                    foreach (DataRow row in dataSetLocal.Tables[0].Rows)
                    {
                        lst.Add(ParseSpfRegC465(row));
                    }
                    return lst;
                }
            }
        }


        /// <summary>
        /// Método estático para ler a quantidade de registros no banco de dados.
        /// </summary>
        /// <returns>Quantidade de registros na tabela.</returns>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC465]";

                    // COUNT(*) yields a SQL int, which comes back boxed as Int32, so the unboxing
                    // cast to int matches.
                    var count = (int)comm.ExecuteScalar();
                    comm.Connection.Close();

                    return count;
                }
            }

        }

        #endregion
    }
}
