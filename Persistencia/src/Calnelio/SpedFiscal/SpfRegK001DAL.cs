/*
 * Reads and writes [dbo].[SpfRegK001] rows as SpfRegK001 objects through static ADO.NET methods,
 * each with its own SqlConnection built from RegraNegocio.Conexao and disposed by using blocks.
 * Every read path, single or list, converts DataRows through ParseSpfRegK001. Alterar and Excluir
 * call Ler first on a separate connection and return false without changing anything when the ID
 * is absent. Failures inside the try blocks surface as a plain Exception prefixed with the table
 * name, while a failure in Open is not wrapped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegK001DAL
    {
        #region OPERAÇÕES BÁSICAS - ADO .NET

        /// <summary>
        /// Builds a SpfRegK001 from a table row. ID, ID_PAI, LINHA and HASH are parsed with
        /// long.Parse from their string form, so a NULL in any of them throws FormatException. A
        /// NULL REG or IND_MOV becomes an empty string.
        /// </summary>
        public static SpfRegK001 ParseSpfRegK001(DataRow row)
        {
            SpfRegK001 obj = new SpfRegK001
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_MOV = row["IND_MOV"].ToString(),

            };

            return obj;
        }

        /// <summary>
        /// Inserts ID_PAI, LINHA, HASH, REG and IND_MOV and returns the new identity value. The
        /// object passed in keeps whatever ID it had, so the caller must use the returned number.
        /// </summary>
        public static long Incluir(SpfRegK001 _SpfRegK001)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    //Passa a String de Conexao
                    cmd.Connection = conn;

                    //Abre a Conexão
                    cmd.Connection.Open();
                    // Open above is outside this try, so a connection failure reaches the caller
                    // as the original exception.
                    try
                    {
                        //Define o Comando
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK001]
					(
						[dbo].[SpfRegK001].[ID_PAI],
						[dbo].[SpfRegK001].[LINHA],
						[dbo].[SpfRegK001].[HASH],
						[dbo].[SpfRegK001].[REG],
						[dbo].[SpfRegK001].[IND_MOV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV
					);
					SELECT CONVERT(bigint, scope_identity())";
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK001.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK001.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK001.HASH;
                        // REG is sized 4 and IND_MOV is sized 1 as NVarChar. Null strings become
                        // DBNull.Value so the columns store SQL NULL.
                        cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegK001.REG != null) ? _SpfRegK001.REG : DBNull.Value;
                        cmd.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = (_SpfRegK001.IND_MOV != null) ? _SpfRegK001.IND_MOV : DBNull.Value;

                        //Retorna o ID criado
                        var retorno = cmd.ExecuteScalar();
                        // The CONVERT to bigint turns the numeric result of scope_identity() into
                        // an Int64, which this unboxing cast requires. scope_identity() also
                        // ignores identities created by triggers.
                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        // The new Exception carries the table prefix, a line break and the inner
                        // message text.
                        throw new Exception("[dbo].[SpfRegK001]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the matching row or null. Alterar and Excluir treat a null result as "row not
        /// found".
        /// </summary>
        public static SpfRegK001 Ler(long SpfRegK001ID)
        {
            SpfRegK001 obj = new SpfRegK001();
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
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK001] WHERE [dbo].[SpfRegK001].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK001ID;

                    //Preenche o Dataset
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill creates Tables[0] even for an empty result, so the count check below is
                    // always valid.
                    da.Fill(ds);

                    //Fecha a Conexão
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0) return default;

                    //Preenche o Objeto com o Dataset
                    obj = ParseSpfRegK001(ds.Tables[0].Rows[0]);

                    return obj;
                }
            }
        }

        /// <summary>
        /// Rewrites all columns of the row keyed by the object's ID and returns true only when
        /// exactly one row was affected. When Ler finds no row, it returns false and issues no
        /// UPDATE.
        /// </summary>
        public static bool Alterar(SpfRegK001 _SpfRegK001)
        {
            if (Ler(_SpfRegK001.ID) != null)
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
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegK001]
					SET
						[dbo].[SpfRegK001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK001].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK001].[HASH] = @p_HASH,
						[dbo].[SpfRegK001].[REG] = @p_REG,
						[dbo].[SpfRegK001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfRegK001].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK001.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK001.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK001.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK001.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegK001.REG != null) ? _SpfRegK001.REG : DBNull.Value;
                            cmd.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = (_SpfRegK001.IND_MOV != null) ? _SpfRegK001.IND_MOV : DBNull.Value;

                            //Executa o Comando
                            int result = cmd.ExecuteNonQuery();
                            // A result of 0, for example when the row vanished after the Ler
                            // check, gives false.
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK001]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the row with the given ID and returns true only when exactly one row was
        /// deleted. An unknown ID returns false after the Ler lookup alone.
        /// </summary>
        public static bool Excluir(long SpfRegK001ID)
        {
            //Verifica se o Registro Existe antes de Excluir.
            if (Ler(SpfRegK001ID) != null)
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
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegK001] WHERE [dbo].[SpfRegK001].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK001ID;

                            //Executa o Comando
                            int result = cmd.ExecuteNonQuery();

                            //Fecha a Conexão
                            cmd.Connection.Close();
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegK001]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns all rows, optionally filtered or ordered by whereOrder. No rows gives an empty
        /// list, never null.
        /// </summary>
        public static List<SpfRegK001> LerTodos(string whereOrder = null)
        {
            List<SpfRegK001> lista = new List<SpfRegK001>();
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
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK001]";
                    // whereOrder is concatenated after a space as raw SQL, so it must be a full
                    // clause such as "WHERE ID_PAI = 7 ORDER BY LINHA".
                    if (whereOrder != null) cmd.CommandText += " " + whereOrder;

                    //Preenche o Dataset
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    //Fecha a Conexão
                    cmd.Connection.Close();

                    //Preenche a Lista com o Dataset
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfRegK001(row));
                    }
                    return lista;
                }
            }
        }

        /// <summary>
        /// Counts every row in the table with no filter. The SQL int from COUNT(*) matches the
        /// (int) cast below.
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
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK001]";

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
