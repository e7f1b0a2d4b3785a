/*
 * Maps rows of the [dbo].[SpfRegK990] table to SpfRegK990 objects and back, with static methods to
 * insert, read by ID, update, delete, list with an optional filter and count rows. Each method
 * opens its own SqlConnection from RegraNegocio.Conexao, so calls share no state and none of them
 * joins an outer transaction. Reads fill a DataSet and turn each row into an object through
 * ParseSpfRegK990. Alterar and Excluir first call Ler to confirm the ID exists and return false
 * when it does not. Insert, update and delete failures are rethrown as a plain Exception that
 * carries only the inner message.
 */
using System;
using System.Collections.Generic;
using Modelo;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK990DAL
    {
        #region [ Parsers ]

        /// <summary>Interpreta uma linha de consulta ao Banco de Dados</summary>
        /// <returns>Objeto carregado</returns>
        /// <param name="row">Linha do DataSet</param>
        public static SpfRegK990 ParseSpfRegK990(DataRow row)
        {
            // Numeric columns are read through ToString and long.Parse, so a NULL in ID, ID_PAI,
            // LINHA or HASH becomes an empty string and makes Parse throw a FormatException; a
            // NULL in REG or QTD_LIN_K comes back as an empty string rather than null.
            var m = new SpfRegK990()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                QTD_LIN_K = row["QTD_LIN_K"].ToString(),
            };
            return m;
        }

        #endregion 

        #region [ Incluir ]

        /// <summary>Inlui dados no Banco de Dados</summary>
        /// <returns>ID de retorno</returns>
        /// <param name="_SpfRegK990">Objeto para execução no Banco de Dados</param>
        public static long Incluir(SpfRegK990 _SpfRegK990)
        { 
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand q = new SqlCommand())
                {
                    q.Connection = conn;
                    // The connection is opened before the try, so a failure to connect escapes as
                    // the raw SqlException instead of being wrapped with the DAL message.
                    q.Connection.Open();
                    try
                    {
                        // ID is left out of the column list so the database assigns it;
                        // scope_identity() then returns the identity generated by this insert, and
                        // the CONVERT to bigint is what lets the result be unboxed straight to
                        // long below.
                        q.CommandText = @"INSERT INTO [dbo].[SpfRegK990]
					(
						[dbo].[SpfRegK990].[ID_PAI],
						[dbo].[SpfRegK990].[LINHA],
						[dbo].[SpfRegK990].[HASH],
						[dbo].[SpfRegK990].[REG],
						[dbo].[SpfRegK990].[QTD_LIN_K]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_K
					);
					SELECT CONVERT(bigint, scope_identity())";
                        q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK990.ID_PAI;
                        q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK990.LINHA;
                        q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK990.HASH;
                        // A null string is sent as DBNull so the column stores NULL;
                        // ParseSpfRegK990 will later read that NULL back as an empty string.
                        q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK990.REG != null ? (object)_SpfRegK990.REG : DBNull.Value);
                        q.Parameters.Add("@p_QTD_LIN_K", SqlDbType.VarChar, 255).Value = (_SpfRegK990.QTD_LIN_K != null ? (object)_SpfRegK990.QTD_LIN_K : DBNull.Value);
                        object result = q.ExecuteScalar();
                        // ExecuteScalar returns the first column of the SELECT that follows the
                        // INSERT, i.e. the new ID, not the insert's row count.
                        return (long)result;
                    }
                    catch (Exception ex)
                    {
                        // Only ex.Message is copied into the new exception; the original exception
                        // is not attached as InnerException, so its type and stack trace are lost
                        // to callers.
                        throw new Exception("[dbo].[SpfRegK990]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        #endregion 

        #region [ Ler ]

        /// <summary>Lê dados do Banco de Dados</summary>
        /// <returns>Objeto carregado</returns>
        /// <param name="SpfRegK990ID">ID de SpfRegK990</param>
        public static SpfRegK990 Ler(long SpfRegK990ID)
        { 
            SpfRegK990 _SpfRegK990 = new SpfRegK990();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand q = new SqlCommand())
                {
                    q.Connection = conn;
                    q.Connection.Open();
                    // An equality filter on ID with TOP 1 yields at most one row.
                    q.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK990] WHERE [dbo].[SpfRegK990].[ID] = @p_ID";
                    q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK990ID;
                    SqlDataAdapter da = new SqlDataAdapter(q);
                    // The adapter uses the connection that is already open and leaves it open, so
                    // it is closed explicitly and again released by the using blocks.
                    da.Fill(ds);
                    q.Connection.Close();
                    // An unknown ID gives null instead of an exception; Alterar and Excluir rely
                    // on this to decide whether to run their statements.
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    _SpfRegK990 = ParseSpfRegK990(ds.Tables[0].Rows[0]);
                    return _SpfRegK990;
                }
            }
        }

        #endregion 

        #region [ Alterar ]

        /// <summary>Altera dados no Banco de Dados</summary>
        /// <returns>Sucesso ou falha ao realizar alteração</returns>
        /// <param name="_SpfRegK990">Objeto para execução no Banco de Dados</param>
        public static bool Alterar(SpfRegK990 _SpfRegK990)
        {
            // The existence check runs on its own connection before this one is opened; an unknown
            // ID returns false without sending the UPDATE.
            if (Ler(_SpfRegK990.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand q = new SqlCommand())
                    {
                        q.Connection = conn;
                        q.Connection.Open();
                        try
                        {
                            q.CommandText = @"UPDATE [dbo].[SpfRegK990]
					SET
						[dbo].[SpfRegK990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK990].[HASH] = @p_HASH,
						[dbo].[SpfRegK990].[REG] = @p_REG,
						[dbo].[SpfRegK990].[QTD_LIN_K] = @p_QTD_LIN_K
					WHERE [dbo].[SpfRegK990].[ID] = @p_ID";
                            // Every column except ID is overwritten, so fields the caller left at
                            // default values replace what is stored, and a null REG or QTD_LIN_K
                            // sets the column to NULL.
                            q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK990.ID;
                            q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK990.ID_PAI;
                            q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK990.LINHA;
                            q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK990.HASH;
                            q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK990.REG != null ? (object)_SpfRegK990.REG : DBNull.Value);
                            q.Parameters.Add("@p_QTD_LIN_K", SqlDbType.VarChar, 255).Value = (_SpfRegK990.QTD_LIN_K != null ? (object)_SpfRegK990.QTD_LIN_K : DBNull.Value);
                            int retorno = q.ExecuteNonQuery();
                            // True only when exactly one row was affected.
                            return retorno == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK990]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        #endregion 

        #region [ Excluir ]

        /// <summary>Exclui um objeto no Banco de Dados</summary>
        /// <returns>Sucesso ou falha ao realizar exclusão</returns>
        /// <param name="SpfRegK990ID">Excluir em SpfRegK990 pelo número sequencial</param>
        public static bool Excluir(long SpfRegK990ID)
        {
            // As in Alterar, the row is looked up first and an unknown ID returns false without
            // issuing the DELETE.
            if (Ler(SpfRegK990ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand q = new SqlCommand())
                    {
                        q.Connection = conn;
                        q.Connection.Open();
                        try
                        {
                            q.CommandText = @"DELETE FROM [dbo].[SpfRegK990] WHERE [dbo].[SpfRegK990].[ID] = @p_ID";
                            q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK990ID;
                            int retorno = q.ExecuteNonQuery();
                            q.Connection.Close();
                            // True only when exactly one row was deleted; a row removed by someone
                            // else between the Ler check and this DELETE yields false.
                            return (retorno == 1 ? true : false);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK990]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        #endregion 

        #region [ LerTodos ]

        /// <summary>Retorna um conjunto de objetos</summary>
        /// <returns>Lista com os objetos solicitados</returns>
        /// <param name="whereOrder">Com um Where ou Order By caso necessite um filtro</param>
        public static List<SpfRegK990> LerTodos(string whereOrder = null)
        {
            List<SpfRegK990> retorno = new List<SpfRegK990>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand q = new SqlCommand())
                {
                    q.Connection = conn;
                    q.Connection.Open();
                    q.CommandText = @"SELECT * FROM [dbo].[SpfRegK990]";
                    // whereOrder is appended verbatim after one space, so it must be complete SQL:
                    // for example "WHERE ID_PAI = 5 ORDER BY LINHA" produces SELECT * FROM
                    // [dbo].[SpfRegK990] WHERE ID_PAI = 5 ORDER BY LINHA, and null returns every
                    // row.
                    if (whereOrder != null) q.CommandText += (" " + whereOrder);
                    SqlDataAdapter da = new SqlDataAdapter(q);
                    da.Fill(ds);
                    q.Connection.Close();
                    // With no matching rows the loop is skipped and an empty list is returned,
                    // never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        retorno.Add(ParseSpfRegK990(row));
                    }
                    return retorno;
                }
            }
        }

        #endregion 

        #region [ LerCount ]

        /// <summary>Retorna a quantidade de registros no Banco de Dados</summary>
        /// <returns>Quantidade de registros</returns>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand q = new SqlCommand())
                {
                    q.Connection = conn;
                    q.Connection.Open();
                    q.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK990]";
                    // COUNT(*) yields an SQL int, which arrives as a boxed Int32, so the direct
                    // cast to int holds.
                    int retorno = (int)q.ExecuteScalar();
                    q.Connection.Close();
                    return retorno;
                }
            }
        }

        #endregion 
    }
}
