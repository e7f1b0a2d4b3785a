/*
 * Reads and writes rows of the SpfRegD001 table as SpfRegD001 models. Each public method opens its
 * own SqlConnection from RegraNegocio.Conexao and disposes it through using blocks, so calls share
 * no connection or transaction. ParseSpfRegD001 is the one mapping from a DataRow to the model,
 * and both Ler and LerTodos use it. Alterar and Excluir first call Ler to confirm the row exists,
 * then run their statement on a second connection, so the check and the change are separate round
 * trips. Incluir returns the identity the database assigned, which later Ler, Alterar or Excluir
 * calls need as the ID.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;

using Modelo;
using Modelo.Configuracao;

using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD001DAL
    {
        /// <summary>
        /// Numeric columns go through ToString and long.Parse. A NULL in ID, ID_PAI, LINHA or HASH
        /// becomes an empty string and makes long.Parse throw FormatException. A NULL in REG or
        /// IND_MOV becomes an empty string rather than null.
        /// </summary>
        public static SpfRegD001 ParseSpfRegD001(DataRow row)
        {
            SpfRegD001 m = new SpfRegD001
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_MOV = row["IND_MOV"].ToString()
            };

            return m;
        }
        //--------------------------------
        public static long Incluir(SpfRegD001 _SpfRegD001)
        {
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand comandoSQL = new SqlCommand())
            {
                comandoSQL.Connection = objConexao;
                // Open sits outside the try, so a connection failure escapes as its original
                // exception, while errors from the INSERT itself are rewrapped below.
                comandoSQL.Connection.Open();

                try
                {
                    // ID is left out of the column list because the database generates it. The
                    // trailing SELECT returns the new value through scope_identity, converted to
                    // bigint so that ExecuteScalar yields a boxed long the cast below accepts.
                    comandoSQL.CommandText = @"INSERT INTO [dbo].[SpfRegD001]
					(
						[dbo].[SpfRegD001].[ID_PAI],
						[dbo].[SpfRegD001].[LINHA],
						[dbo].[SpfRegD001].[HASH],
						[dbo].[SpfRegD001].[REG],
						[dbo].[SpfRegD001].[IND_MOV]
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

                    comandoSQL.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD001.ID_PAI;
                    comandoSQL.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD001.LINHA;
                    comandoSQL.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD001.HASH;
                    // A null REG or IND_MOV is sent as DBNull so the column receives SQL NULL. The
                    // declared sizes of 4 and 1 are repeated in Alterar, so both places must
                    // change together.
                    comandoSQL.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD001.REG) ?? DBNull.Value;
                    comandoSQL.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = ((object)_SpfRegD001.IND_MOV) ?? DBNull.Value;

                    long identity = (long)comandoSQL.ExecuteScalar();
                    return (long)identity;
                }
                catch (Exception ex)
                {
                    // Only the inner message is kept in the new exception, so callers lose the
                    // original exception type and stack trace.
                    throw new Exception("[dbo].[SpfRegD001]DAL - Falha na inclusão no banco. \n" + ex.Message);
                }
            }
        }
        //--------------------------------
        public static SpfRegD001 Ler(long SpfRegD001ID)
        {
            SpfRegD001 m = new SpfRegD001();
            DataSet ds = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand objSQLCmd = new SqlCommand())
            {
                objSQLCmd.Connection = objConexao;
                objSQLCmd.Connection.Open();
                // TOP 1 keeps at most one row, and only Rows[0] is parsed below.
                objSQLCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD001] WHERE [dbo].[SpfRegD001].[ID] = @p_ID";
                objSQLCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD001ID;

                SqlDataAdapter da = new SqlDataAdapter(objSQLCmd);
                da.Fill(ds);
                objSQLCmd.Connection.Close();

                // An empty result means no row has that ID, and null is returned instead of the
                // empty model created above; Alterar and Excluir rely on this null as their
                // existence test.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;

                m = ParseSpfRegD001(ds.Tables[0].Rows[0]);

                return m;
            }
        }
        //--------------------------------
        public static bool Alterar(SpfRegD001 _SpfRegD001)
        {
            // The existence check runs on its own connection before the UPDATE, so a missing ID
            // returns false without opening a second connection.
            if (SpfRegD001DAL.Ler(_SpfRegD001.ID) != null)
            {
                using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand comandoSQL = new SqlCommand())
                {
                    comandoSQL.Connection = objConexao;
                    comandoSQL.Connection.Open();

                    try
                    {
                        comandoSQL.CommandText = @"UPDATE [dbo].[SpfRegD001]
					SET
						[dbo].[SpfRegD001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD001].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD001].[HASH] = @p_HASH,
						[dbo].[SpfRegD001].[REG] = @p_REG,
						[dbo].[SpfRegD001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfRegD001].[ID] = @p_ID";

                        comandoSQL.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD001.ID;
                        comandoSQL.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD001.ID_PAI;
                        comandoSQL.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD001.LINHA;
                        comandoSQL.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD001.HASH;
                        comandoSQL.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((object)_SpfRegD001.REG) ?? DBNull.Value;
                        comandoSQL.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = ((object)_SpfRegD001.IND_MOV) ?? DBNull.Value;

                        var retorno = comandoSQL.ExecuteNonQuery();
                        // The method returns true only when exactly one row was updated. Zero rows
                        // gives false, for example when the row was deleted between the Ler check
                        // and the UPDATE.
                        return (retorno == 1) ? true : false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegD001]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
            return false;
        }
        //--------------------------------
        public static bool Excluir(long SpfRegD001ID)
        {
            // This follows the same pattern as Alterar: a missing ID returns false and the DELETE
            // never runs.
            if (SpfRegD001DAL.Ler(SpfRegD001ID) != null)
            {
                using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand comandoSQL = new SqlCommand())
                {
                    comandoSQL.Connection = objConexao;
                    comandoSQL.Connection.Open();

                    try
                    {
                        comandoSQL.CommandText = "DELETE FROM [dbo].[SpfRegD001] WHERE [dbo].[SpfRegD001].[ID] = @p_ID";
                        comandoSQL.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD001ID;

                        var retorno = comandoSQL.ExecuteNonQuery();
                        comandoSQL.Connection.Close();
                        // The method returns true only when exactly one row was removed.
                        return (retorno == 1) ? true : false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegD001]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
            return false;
        }
        //--------------------------------
        public static List<SpfRegD001> LerTodos(string whereOrder = null)
        {
            List<SpfRegD001> lista = new List<SpfRegD001>();
            DataSet ds = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand objSQLCmd = new SqlCommand())
            {
                objSQLCmd.Connection = objConexao;
                objSQLCmd.Connection.Open();
                objSQLCmd.CommandText = "SELECT * FROM [dbo].[SpfRegD001]";
                // whereOrder is appended verbatim after a space, so it must be a complete clause
                // such as "WHERE ID_PAI = 5 ORDER BY LINHA". A null value returns every row in the
                // table.
                if (whereOrder != null)
                    objSQLCmd.CommandText += " " + whereOrder;

                SqlDataAdapter da = new SqlDataAdapter(objSQLCmd);
                da.Fill(ds);
                objSQLCmd.Connection.Close();

                // Each row, in the order the query returned it, is mapped through ParseSpfRegD001.
                // No rows gives an empty list, never null.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    lista.Add(ParseSpfRegD001(row));
                }
                return lista;
            }
        }
        //--------------------------------
        public static int LerCount()
        {
            using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand objSQLCmd = new SqlCommand())
            {
                objSQLCmd.Connection = objConexao;
                objSQLCmd.Connection.Open();
                objSQLCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD001]";
                // On SQL Server, COUNT(*) yields an int, which is why the result is unboxed as
                // int. The count covers the whole table and takes no filter.
                int count = (int)objSQLCmd.ExecuteScalar();
                objSQLCmd.Connection.Close();
                return count;
            }
        }
    }
}
