/*
 * Reads and writes the [dbo].[SpfReg9001] table as SpfReg9001 objects, offering insert, lookup by
 * ID, update, delete, a filtered list and a row count. Each method builds a fresh connection from
 * RegraNegocio.Conexao inside using blocks, so nothing is kept between calls. Query results land
 * in a DataSet, and ParseSpfReg9001 converts each row. Update and delete go through Ler first and
 * report false for an unknown ID. The insert, update and delete commands wrap their errors in a
 * plain Exception that names the table.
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
    public class SpfReg9001DAL
    {

        /// <summary>
        /// Every column is read through ToString, so Int64.Parse throws FormatException if ID,
        /// ID_PAI, LINHA or HASH is NULL, while a NULL REG or IND_MOV turns into an empty string.
        /// </summary>
        public static SpfReg9001 ParseSpfReg9001(DataRow row)
        {
            SpfReg9001 m = new SpfReg9001() { ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), IND_MOV = row["IND_MOV"].ToString() };
            return m;
        }

        /// <summary>
        /// Faz a Inclusão do objeto no banco de dados.
        /// </summary>
        /// <param name="_SpfReg9001"></param>
        /// <returns></returns>
        public static Int64 Incluir(SpfReg9001 _SpfReg9001)
        {

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    // Opening happens before the try, so connection errors escape unwrapped.
                    cmdSql.Connection.Open();
                    try
                    {


                        // The database supplies ID, which is why it is absent from the insert
                        // list. The batch ends by selecting scope_identity for this insert only.
                        // The value is converted to bigint because scope_identity is numeric and
                        // would otherwise come back as a decimal that cannot be unboxed to Int64.
                        cmdSql.CommandText = @"INSERT INTO [dbo].[SpfReg9001]
					(
						[dbo].[SpfReg9001].[ID_PAI],
						[dbo].[SpfReg9001].[LINHA],
						[dbo].[SpfReg9001].[HASH],
						[dbo].[SpfReg9001].[REG],
						[dbo].[SpfReg9001].[IND_MOV]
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
                        cmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9001.ID_PAI;
                        cmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9001.LINHA;
                        cmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9001.HASH;
                        // A null is stored as NULL, and the parameter is declared four characters
                        // wide.
                        cmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9001.REG ?? (object)DBNull.Value;
                        // IND_MOV is declared one character wide, so it holds a single indicator
                        // character; null becomes NULL.
                        cmdSql.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfReg9001.IND_MOV ?? (object)DBNull.Value;
                        object retorno = cmdSql.ExecuteScalar();
                        // The result is returned as the new key, and the argument's ID property is
                        // not updated.
                        return (Int64)retorno;
                    }
                    catch (Exception erro)
                    {
                        // Only the message text survives, prefixed with the table name and a
                        // newline, and no inner exception is attached.
                        throw new Exception("[dbo].[SpfReg9001]DAL - Falha na inclusão no banco. \n" + erro.Message);
                    }
                }
            }

        }


        /// <summary>
        /// Efetua a leitura do objeto no banco de dados baseado na chave primária informada no argumento da entrada do método.
        /// Sua chave primária é a Coluna ID -> ID.
        /// </summary>
        /// <param name="SpfReg9001ID"></param>
        /// <returns></returns>
        public static SpfReg9001 Ler(Int64 SpfReg9001ID)
        {
            SpfReg9001 _SpfReg9001 = new SpfReg9001();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    cmdSql.Connection.Open();
                    // The key comparison with TOP 1 returns zero or one row.
                    cmdSql.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg9001] WHERE [dbo].[SpfReg9001].[ID] = @p_ID";
                    cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9001ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmdSql);
                    da.Fill(ds);
                    // The connection is closed as soon as Fill has copied the data, because
                    // parsing works on the DataSet alone.
                    cmdSql.Connection.Close();

                    // null signals that no row exists, which is how Alterar and Excluir detect an
                    // unknown ID.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    _SpfReg9001 = ParseSpfReg9001(ds.Tables[0].Rows[0]);
                    return _SpfReg9001;
                }
            }
        }


        /// <summary>
        /// Faz alteração das informações de um objeto no banco de dados.
        /// Obs, a alteração é feita com base na chave primária SpfReg9001ID do objeto.
        /// </summary>
        /// <param name="_SpfReg9001"></param>
        public static Boolean Alterar(SpfReg9001 _SpfReg9001)
        {
            // Ler runs on a separate connection before this one opens; if it finds nothing, the
            // method returns false without sending the UPDATE.
            if (Ler(_SpfReg9001.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdSql = new SqlCommand())
                    {
                        cmdSql.Connection = conn;
                        cmdSql.Connection.Open();
                        try
                        {


                            // The update writes every data column from the object, and ID is used
                            // only in the WHERE clause.
                            cmdSql.CommandText = @"UPDATE [dbo].[SpfReg9001]
					SET
						[dbo].[SpfReg9001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg9001].[LINHA] = @p_LINHA,
						[dbo].[SpfReg9001].[HASH] = @p_HASH,
						[dbo].[SpfReg9001].[REG] = @p_REG,
						[dbo].[SpfReg9001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfReg9001].[ID] = @p_ID";
                            cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg9001.ID;
                            cmdSql.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9001.ID_PAI;
                            cmdSql.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9001.LINHA;
                            cmdSql.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9001.HASH;
                            cmdSql.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9001.REG ?? (object)DBNull.Value;
                            cmdSql.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = _SpfReg9001.IND_MOV ?? (object)DBNull.Value;
                            Int32 retorno = cmdSql.ExecuteNonQuery();
                            // Success means exactly one affected row.
                            return retorno == 1;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfReg9001]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            // Only an ID that Ler could not find leads here.
            return false;
        }


        /// <summary>
        /// Efetua a exclusão do objeto no banco de dados baseado na chave primária informada no argumento da entrada do método.
        /// Sua chave primária é a Coluna ID -> ID.
        /// </summary>
        /// <param name="SpfReg9001ID"></param>
        /// <returns></returns>
        public static Boolean Excluir(Int64 SpfReg9001ID)
        {
            // The ID must exist before the DELETE is sent; otherwise false is returned.
            if (Ler(SpfReg9001ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdSql = new SqlCommand())
                    {
                        cmdSql.Connection = conn;
                        cmdSql.Connection.Open();
                        try
                        {
                            cmdSql.CommandText = "DELETE FROM [dbo].[SpfReg9001] WHERE [dbo].[SpfReg9001].[ID] = @p_ID";
                            cmdSql.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9001ID;
                            Int32 retorno = cmdSql.ExecuteNonQuery();
                            cmdSql.Connection.Close();
                            // The result reports whether exactly one row was removed.
                            return retorno == 1;
                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfReg9001]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }




        /// <summary>
        /// Efetua a leitura de todos os dados da tabela SpfReg9001 no banco de dados e os retorna em forma de uma Lista.
        /// </summary>
        /// <returns></returns>
        public static List<SpfReg9001> LerTodos(string whereOrder = null)
        {
            List<SpfReg9001> _SpfReg9001s = new List<SpfReg9001>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSql = new SqlCommand())
                {
                    cmdSql.Connection = conn;
                    cmdSql.Connection.Open();
                    cmdSql.CommandText = @"SELECT * FROM [dbo].[SpfReg9001]";
                    // The text is joined after a single space with no parameters, so the caller
                    // writes the whole clause. For example, "WHERE ID_PAI = 3" gives "SELECT *
                    // FROM [dbo].[SpfReg9001] WHERE ID_PAI = 3", and null lists the full table.
                    if (whereOrder != null) cmdSql.CommandText = cmdSql.CommandText + " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmdSql);
                    da.Fill(ds);
                    cmdSql.Connection.Close();

                    // Without an ORDER BY in whereOrder the order is whatever the server returns,
                    // and no rows yields an empty list.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        _SpfReg9001s.Add(ParseSpfReg9001(dr));
                    }
                    return _SpfReg9001s;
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
                    cmdSql.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg9001]";
                    // COUNT(*) is returned by the server as int, which is why this cast succeeds;
                    // it counts all rows with no filter.
                    int retorno = (int)cmdSql.ExecuteScalar();
                    cmdSql.Connection.Close();
                    return retorno;
                }
            }
        }
    }
}
