/*
 * Moves rows of the dbo.SpfRegB460 table to and from SpfRegB460 objects with plain SQL, and each
 * public method opens its own SqlConnection from RegraNegocio.Conexao inside a using block. Every
 * read, whether Ler or LerTodos, turns rows into objects through ParseSpfRegB460. Alterar and
 * Excluir first call Ler on a separate connection, so an unknown ID returns false without sending
 * any write. Incluir, Alterar and Excluir catch any failure and throw a new Exception whose text
 * is a fixed table prefix followed by the inner message.
 */
using Modelo;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegB460DAL
    {
        /// <summary>
        /// Função auxiliar para converter o datarow em um objeto da classe
        /// </summary>
        /// <param name="row">linha a ser convertida</param>
        /// <returns>objeto gerado</returns>
        public static SpfRegB460 ParseSpfRegB460(DataRow row)
        {
            // VL_DED is the only column checked for NULL before parsing, because a NULL cell
            // becomes an empty string through ToString and Decimal.Parse would throw
            // FormatException on it.
            decimal? tmp_VL_DED = null;
            // Parsing the cell's ToString text uses the current culture on both sides, so the
            // decimal separator written by ToString is the one Decimal.Parse expects.
            if (!row.IsNull("VL_DED")) tmp_VL_DED = Decimal.Parse(row["VL_DED"].ToString());
            // String columns go through ToString, so a NULL text column comes back as an empty
            // string rather than null, and a NULL in ID, ID_PAI, LINHA or HASH makes long.Parse
            // throw.
            var tmp_obj = new SpfRegB460
            {
                  ID          = long.Parse(row["ID"].ToString())
                , ID_PAI      = long.Parse(row["ID_PAI"].ToString())
                , LINHA       = long.Parse(row["LINHA"].ToString())
                , HASH        = long.Parse(row["HASH"].ToString())
                , REG         = row["REG"].ToString()
                , IND_DED     = row["IND_DED"].ToString()
                , VL_DED      = tmp_VL_DED
                , NUM_PROC    = row["NUM_PROC"].ToString()
                , IND_PROC    = row["IND_PROC"].ToString()
                , PROCESSO    = row["PROCESSO"].ToString()
                , COD_INF_OBS = row["COD_INF_OBS"].ToString()
                , IND_OBR     = row["IND_OBR"].ToString()
            };
            return tmp_obj;
        }

        /// <summary>
        /// Função de inclusão dos dados no banco de dados
        /// </summary>
        /// <param name="_SpfRegB460">Objeto a ser incluso no banco</param>
        /// <returns></returns>
        public static Int64 Incluir(SpfRegB460 _SpfRegB460)
        {
            // The connection is disposed when the block ends, including when the catch below
            // rethrows, so the method never leaves a connection open.
            using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand tmp_cmd = new SqlCommand())
                {
                    tmp_cmd.Connection = tmp_conn;
                    tmp_cmd.Connection.Open();

                    try
                    {
                        // ID is not in the column list and comes back from SCOPE_IDENTITY instead;
                        // CONVERT to bigint matters because SCOPE_IDENTITY alone returns numeric,
                        // which ExecuteScalar would box as decimal and the (long) cast below would
                        // then throw InvalidCastException.
                        tmp_cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB460]
					(
						[dbo].[SpfRegB460].[ID_PAI],
						[dbo].[SpfRegB460].[LINHA],
						[dbo].[SpfRegB460].[HASH],
						[dbo].[SpfRegB460].[REG],
						[dbo].[SpfRegB460].[IND_DED],
						[dbo].[SpfRegB460].[VL_DED],
						[dbo].[SpfRegB460].[NUM_PROC],
						[dbo].[SpfRegB460].[IND_PROC],
						[dbo].[SpfRegB460].[PROCESSO],
						[dbo].[SpfRegB460].[COD_INF_OBS],
						[dbo].[SpfRegB460].[IND_OBR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_DED,
						@p_VL_DED,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_COD_INF_OBS,
						@p_IND_OBR
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // The object's own ID is ignored here, and null strings are sent as DBNull
                        // so those columns are stored as NULL.
                        tmp_cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt         ).Value = _SpfRegB460.ID_PAI;
                        tmp_cmd.Parameters.Add("@p_LINHA",  SqlDbType.BigInt         ).Value = _SpfRegB460.LINHA;
                        tmp_cmd.Parameters.Add("@p_HASH",   SqlDbType.BigInt         ).Value = _SpfRegB460.HASH;
                        tmp_cmd.Parameters.Add("@p_REG",    SqlDbType.NVarChar, 4    ).Value = _SpfRegB460.REG ?? (object)DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_IND_DED",SqlDbType.NVarChar, 1    ).Value = _SpfRegB460.IND_DED ?? (object)DBNull.Value;
                        // The cast to object is needed because decimal? and DBNull share no type
                        // for ??; an empty VL_DED boxes to null, so DBNull is sent, while 12.50m
                        // is sent as 12.50.
                        tmp_cmd.Parameters.Add("@p_VL_DED", SqlDbType.Decimal        ).Value = (object)_SpfRegB460.VL_DED ?? DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_NUM_PROC",SqlDbType.NVarChar, 255 ).Value = _SpfRegB460.NUM_PROC ?? (object)DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_IND_PROC",SqlDbType.NVarChar, 1   ).Value = _SpfRegB460.IND_PROC ?? (object)DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_PROCESSO",SqlDbType.NVarChar, 255 ).Value = _SpfRegB460.PROCESSO ?? (object)DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_COD_INF_OBS",SqlDbType.NVarChar, 6).Value      = _SpfRegB460.COD_INF_OBS ?? (object)DBNull.Value;
                        tmp_cmd.Parameters.Add("@p_IND_OBR",SqlDbType.NVarChar,   1).Value       = _SpfRegB460.IND_OBR ?? (object)DBNull.Value;


                        // ExecuteScalar returns the first column of the first row, which is the
                        // identity produced by the trailing SELECT in the batch.
                        return (long)tmp_cmd.ExecuteScalar();
                    }
                    catch (Exception Exc)
                    {
                        throw new Exception("[dbo].[SpfRegB460]DAL - Falha na inclusão no banco. \n" + Exc.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Função de leitura da classe com base em um ID passado por parâmetro
        /// </summary>
        /// <param name="SpfRegB460ID">ID da classe</param>
        /// <returns>objeto completo</returns>
        public static SpfRegB460 Ler(Int64 SpfRegB460ID)
        {
            // This instance is replaced by the parsed row or dropped when null is returned, so its
            // default values never reach the caller.
            SpfRegB460 tmp_obj = new SpfRegB460();

            DataSet dsDados = new DataSet();
            using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand tmp_cmd = new SqlCommand())
                {
                    tmp_cmd.Connection = tmp_conn;
                    tmp_cmd.Connection.Open();

                    tmp_cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegB460] WHERE [dbo].[SpfRegB460].[ID] = @p_ID";
                    tmp_cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB460ID;

                    // When the adapter receives an already open connection it leaves it open, so
                    // it is closed explicitly after Fill.
                    SqlDataAdapter daDados = new SqlDataAdapter(tmp_cmd);
                    daDados.Fill(dsDados);
                    tmp_cmd.Connection.Close();

                    // Null here is the signal Alterar and Excluir check to decide whether to run
                    // their write at all.
                    if (dsDados.Tables[0].Rows.Count == 0) return null;

                    tmp_obj = SpfRegB460DAL.ParseSpfRegB460(dsDados.Tables[0].Rows[0]);

                    return tmp_obj;
                }
            }
        }

        /// <summary>
        /// Função de alteração dos dados passados por parâmetro no banco com base no ID do objeto
        /// </summary>
        /// <param name="_SpfRegB460">Objeto a ser alterado</param>
        /// <returns>booleano indicando sucesso ou não da alteração</returns>
        public static bool Alterar(SpfRegB460 _SpfRegB460)
        {
            // The lookup runs on its own connection before the UPDATE opens another one, and when
            // the row is missing the method skips straight to returning false.
            SpfRegB460 tmp_obj = SpfRegB460DAL.Ler(_SpfRegB460.ID);

            if (tmp_obj != null)
            {
                using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand tmp_cmd = new SqlCommand())
                    {
                        tmp_cmd.Connection = tmp_conn;
                        tmp_cmd.Connection.Open();

                        try
                        {
                            tmp_cmd.CommandText = @"UPDATE [dbo].[SpfRegB460]
					SET
						[dbo].[SpfRegB460].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB460].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB460].[HASH] = @p_HASH,
						[dbo].[SpfRegB460].[REG] = @p_REG,
						[dbo].[SpfRegB460].[IND_DED] = @p_IND_DED,
						[dbo].[SpfRegB460].[VL_DED] = @p_VL_DED,
						[dbo].[SpfRegB460].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegB460].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegB460].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegB460].[COD_INF_OBS] = @p_COD_INF_OBS,
						[dbo].[SpfRegB460].[IND_OBR] = @p_IND_OBR
					WHERE [dbo].[SpfRegB460].[ID] = @p_ID";
                            // All eleven data columns are overwritten from the object, so a caller
                            // changing one field should start from a record loaded with Ler, or
                            // the other columns take whatever the object holds, with nulls stored
                            // as NULL.
                            tmp_cmd.Parameters.Add("@p_ID",          SqlDbType.BigInt   ).Value = _SpfRegB460.ID;
                            tmp_cmd.Parameters.Add("@p_ID_PAI",       SqlDbType.BigInt   ).Value = _SpfRegB460.ID_PAI;
                            tmp_cmd.Parameters.Add("@p_LINHA",        SqlDbType.BigInt   ).Value = _SpfRegB460.LINHA;
                            tmp_cmd.Parameters.Add("@p_HASH",         SqlDbType.BigInt   ).Value = _SpfRegB460.HASH;
                            tmp_cmd.Parameters.Add("@p_REG",      SqlDbType.NVarChar, 4     ).Value = _SpfRegB460.REG ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_IND_DED",   SqlDbType.NVarChar, 1     ).Value = _SpfRegB460.IND_DED ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_VL_DED",     SqlDbType.Decimal   ).Value = (object)_SpfRegB460.VL_DED ?? DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_NUM_PROC",  SqlDbType.NVarChar, 255    ).Value = _SpfRegB460.NUM_PROC ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_IND_PROC",   SqlDbType.NVarChar, 1     ).Value = _SpfRegB460.IND_PROC ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_PROCESSO",    SqlDbType.NVarChar, 255   ).Value = _SpfRegB460.PROCESSO ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_COD_INF_OBS", SqlDbType.NVarChar, 6     ).Value = _SpfRegB460.COD_INF_OBS ?? (object)DBNull.Value;
                            tmp_cmd.Parameters.Add("@p_IND_OBR",    SqlDbType.NVarChar, 1     ).Value = _SpfRegB460.IND_OBR ?? (object)DBNull.Value;


                            // True only when exactly one row changed; zero, for example when the
                            // row was deleted after the Ler check, gives false.
                            int linhasafetadas = tmp_cmd.ExecuteNonQuery();
                            return linhasafetadas == 1 ? true : false;
                        }
                        catch (Exception Exc)
                        {
                            throw new Exception("[dbo].[SpfRegB460]DAL - Falha na alteração no banco. \n" + Exc.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Função de exclusão da classe com base em um ID passado por parâmetro
        /// </summary>
        /// <param name="SpfRegB460ID">ID da classe</param>
        /// <returns>booleano indicando sucesso ou não da exclusão</returns>
        public static bool Excluir(Int64 SpfRegB460ID)
        {
            // The existence check mirrors Alterar, so deleting an ID that is not found returns
            // false without a DELETE being sent.
            SpfRegB460 tmp_obj = SpfRegB460DAL.Ler(SpfRegB460ID);

            if (tmp_obj != null)
            {
                using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand tmp_cmd = new SqlCommand())
                    {
                        tmp_cmd.Connection = tmp_conn;
                        tmp_cmd.Connection.Open();

                        try
                        {

                            tmp_cmd.CommandText = @"DELETE FROM [dbo].[SpfRegB460] WHERE [dbo].[SpfRegB460].[ID] = @p_ID";
                            tmp_cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB460ID;

                            // As in Alterar, only a count of exactly one affected row is reported
                            // as success.
                            int linhasafetadas = tmp_cmd.ExecuteNonQuery();
                            tmp_cmd.Connection.Close();

                            return linhasafetadas == 1 ? true : false;
                        }
                        catch (Exception Exc)
                        {
                            throw new Exception("[dbo].[SpfRegB460]DAL - Falha na alteração no banco. \n" + Exc.Message);
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Função de leitura de todos os objetos
        /// </summary>
        /// <returns>Lista de objetos do tipo SpfRegB460</returns>
        public static List<SpfRegB460> LerTodos(string whereOrder = null)
        {
            var tmp_lstobj = new List<SpfRegB460>();

            DataSet dsDados = new DataSet();
            using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand tmp_cmd = new SqlCommand())
                {
                    tmp_cmd.Connection = tmp_conn;
                    tmp_cmd.Connection.Open();

                    tmp_cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegB460]";
                    // The text is appended after a single space, so "WHERE ID_PAI = 5 ORDER BY
                    // LINHA" produces SELECT * FROM [dbo].[SpfRegB460] WHERE ID_PAI = 5 ORDER BY
                    // LINHA, while null reads the whole table in server order.
                    if (whereOrder != null) tmp_cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter daDados = new SqlDataAdapter(tmp_cmd);
                    daDados.Fill(dsDados);
                    tmp_cmd.Connection.Close();

                    // The rows are parsed one by one into the list, so an empty table returns an
                    // empty list, not null.
                    foreach (DataRow dr in dsDados.Tables[0].Rows)
                    {
                        tmp_lstobj.Add(SpfRegB460DAL.ParseSpfRegB460(dr));
                    }
                    return tmp_lstobj;
                }
            }
        }

        /// <summary>
        /// Função que faz a leitura do total de registros da tabela
        /// </summary>
        /// <returns>inteiro com o total de registros da tabela</returns>
        public static int LerCount()
        {
            using (SqlConnection tmp_conn = new SqlConnection(RegraNegocio.Conexao))
            {
                tmp_conn.Open();

                using (SqlCommand tmp_cmd = new SqlCommand())
                {
                    tmp_cmd.Connection = tmp_conn;
                    tmp_cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegB460]";
                    // COUNT(*) yields an int in SQL Server, so the boxed result unboxes directly
                    // with the (int) cast.
                    int tmp_total = (int)tmp_cmd.ExecuteScalar();
                    tmp_cmd.Connection.Close();

                    return tmp_total;
                }
            }
        }
    }
}
