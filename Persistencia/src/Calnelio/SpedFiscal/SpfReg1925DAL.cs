/*
 * Maps rows of the SpfReg1925 SQL Server table to SpfReg1925 objects and back, offering insert,
 * read by ID, update, delete, a filtered list and a row count. Each method opens its own
 * connection from RegraNegocio.Conexao inside using blocks, so nothing is shared between calls.
 * Every read path ends in ParseSpfReg1925, which turns one DataRow into the model. Alterar and
 * Excluir first call Ler to check that the ID exists, so each costs two round trips and returns
 * false for an unknown ID. Incluir, Alterar and the parser all list the same seven data columns,
 * so a column change must be made in all three.
 */
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
    using Microsoft.Data.SqlClient;
    using System.Data;
    using System.Collections.Generic;
    using Modelo.Configuracao;

    public class SpfReg1925DAL
    {
        
        /// <summary>
        /// Builds one model from a row that must contain every column read here; ID, ID_PAI, LINHA
        /// and HASH are parsed from text and must hold numbers, while a NULL text column comes back
        /// as an empty string rather than null.
        /// </summary>
        public static SpfReg1925 ParseSpfReg1925(DataRow row)
        {
            // VL_INF_ADIC is the only nullable column, so it stays null unless the row holds a
            // value; the ToString and Parse pair both use the current culture, so they read back
            // the same number.
            decimal? _VL_INF_ADIC;
            _VL_INF_ADIC = null;
            if (!row.IsNull("VL_INF_ADIC"))
                _VL_INF_ADIC = decimal.Parse(row["VL_INF_ADIC"].ToString());
            
            SpfReg1925 _SpfReg1925 = new SpfReg1925()
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_INF_ADIC = row["COD_INF_ADIC"].ToString(),
                VL_INF_ADIC = _VL_INF_ADIC,
                DESC_COMPL_AJ = row["DESC_COMPL_AJ"].ToString(),
            };
            return _SpfReg1925;
        }

        /// <summary>
        /// Inclui um novo objeto SpfReg1925
        /// </summary>
        public static long Incluir(SpfReg1925 _SpfReg1925)
        {
            // A new connection per call; the using blocks dispose it even when the command throws.
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCommand = new SqlCommand())
                {
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    try
                    {
                        // ID is omitted because the database assigns it, and the trailing SELECT
                        // returns that new identity in the same batch.
                        sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfReg1925]
					(
						[dbo].[SpfReg1925].[ID_PAI],
						[dbo].[SpfReg1925].[LINHA],
						[dbo].[SpfReg1925].[HASH],
						[dbo].[SpfReg1925].[REG],
						[dbo].[SpfReg1925].[COD_INF_ADIC],
						[dbo].[SpfReg1925].[VL_INF_ADIC],
						[dbo].[SpfReg1925].[DESC_COMPL_AJ]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_INF_ADIC,
						@p_VL_INF_ADIC,
						@p_DESC_COMPL_AJ
					);
					SELECT CONVERT(bigint, scope_identity())";
                        sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1925.ID_PAI;
                        sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1925.LINHA;
                        sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1925.HASH;
                        // Null strings are sent as DBNull so the column gets SQL NULL; the sizes
                        // 4, 8 and 255 are declared per parameter and repeated in Alterar.
                        sqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1925.REG == null ? DBNull.Value : _SpfReg1925.REG;
                        sqlCommand.Parameters.Add("@p_COD_INF_ADIC", SqlDbType.NVarChar, 8).Value = _SpfReg1925.COD_INF_ADIC == null ? DBNull.Value : _SpfReg1925.COD_INF_ADIC;
                        // The cast to object is needed because both branches of the conditional
                        // must have one type, and DBNull and decimal? share only object.
                        sqlCommand.Parameters.Add("@p_VL_INF_ADIC", SqlDbType.Decimal).Value = (_SpfReg1925.VL_INF_ADIC == null) ? DBNull.Value : (object)_SpfReg1925.VL_INF_ADIC;
                        sqlCommand.Parameters.Add("@p_DESC_COMPL_AJ", SqlDbType.NVarChar, 255).Value = _SpfReg1925.DESC_COMPL_AJ == null ? DBNull.Value : _SpfReg1925.DESC_COMPL_AJ;
                        object id = sqlCommand.ExecuteScalar();
                        // Unboxing to long only works for a boxed Int64, which is why the SQL
                        // converts scope_identity to bigint before returning it.
                        return (long)id;
                    }
                    catch (Exception e)
                    {
                        // Only failures after Open are wrapped here; the new exception keeps
                        // e.Message as text but not e as its inner exception.
                        throw new Exception("[dbo].[SpfReg1925]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }

        /// <summary>
        ///  Carrega um objeto SpfReg1925 preenchido a partir do banco de dados SQL Server.
        /// </summary>
        public static SpfReg1925 Ler(long SpfReg1925ID)
        {
            SpfReg1925 _SpfReg1925 = new SpfReg1925();
            // Cria um DataSet para armazenar os dados do objeto solicitado
            DataSet dSet = new DataSet();
            // Cria conexão com o SQL Server usando a instrução using
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Cria o objeto Command
                using (SqlCommand sqlCommand = new SqlCommand())
                {
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    // TOP 1 limits the result to a single row even if the filter were to match
                    // several.
                    sqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1925] WHERE [dbo].[SpfReg1925].[ID] = @p_ID";
                    sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1925ID;
                    SqlDataAdapter dAdap = new SqlDataAdapter(sqlCommand);
                    dAdap.Fill(dSet);
                    sqlCommand.Connection.Close();
                    // A missing ID yields null, and Alterar and Excluir use exactly this null as
                    // their existence test.
                    if (dSet.Tables[0].Rows.Count == 0)
                        return null;
                    // Chama o método ParseSpfReg1925 para preencher um objeto SpfReg1925
                    _SpfReg1925 = ParseSpfReg1925(dSet.Tables[0].Rows[0]);
                    // Retorna o objeto preenchido
                    return _SpfReg1925;
                }
            }
        }

        /// <summary>
        /// Altera um objeto SpfReg1925
        /// </summary>
        public static bool Alterar(SpfReg1925 _SpfReg1925)
        {
            // Skips the UPDATE and returns false when no row with this ID exists, which costs a
            // second connection.
            if (Ler(_SpfReg1925.ID) != null)
            {
                using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCommand = new SqlCommand())
                    {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Connection.Open();
                        try
                        {
                            sqlCommand.CommandText = @"UPDATE [dbo].[SpfReg1925]
					SET
						[dbo].[SpfReg1925].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1925].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1925].[HASH] = @p_HASH,
						[dbo].[SpfReg1925].[REG] = @p_REG,
						[dbo].[SpfReg1925].[COD_INF_ADIC] = @p_COD_INF_ADIC,
						[dbo].[SpfReg1925].[VL_INF_ADIC] = @p_VL_INF_ADIC,
						[dbo].[SpfReg1925].[DESC_COMPL_AJ] = @p_DESC_COMPL_AJ
					WHERE [dbo].[SpfReg1925].[ID] = @p_ID";
                            // @p_ID selects the row to change; all seven other columns are
                            // overwritten with the object's current values, including nulls.
                            sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1925.ID;
                            sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1925.ID_PAI;
                            sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1925.LINHA;
                            sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1925.HASH;
                            sqlCommand.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1925.REG == null ? DBNull.Value : _SpfReg1925.REG;
                            sqlCommand.Parameters.Add("@p_COD_INF_ADIC", SqlDbType.NVarChar, 8).Value = _SpfReg1925.COD_INF_ADIC == null ? DBNull.Value : _SpfReg1925.COD_INF_ADIC;
                            sqlCommand.Parameters.Add("@p_VL_INF_ADIC", SqlDbType.Decimal).Value = (_SpfReg1925.VL_INF_ADIC == null) ? DBNull.Value : (object)_SpfReg1925.VL_INF_ADIC;
                            sqlCommand.Parameters.Add("@p_DESC_COMPL_AJ", SqlDbType.NVarChar, 255).Value = _SpfReg1925.DESC_COMPL_AJ == null ? DBNull.Value : _SpfReg1925.DESC_COMPL_AJ;
                            int i = sqlCommand.ExecuteNonQuery();
                            // True only when exactly one row was changed.
                            return i == 1;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfReg1925]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Exclui um objeto SpfReg1925
        /// </summary>
        public static bool Excluir(long SpfReg1925ID)
        {
            // Checks that the row exists first, so an unknown ID returns false without running the
            // DELETE.
            if (Ler(SpfReg1925ID) != null)
            {
                using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCommand = new SqlCommand())
                    {
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.Connection.Open();
                        try
                        {
                            sqlCommand.CommandText = "DELETE FROM [dbo].[SpfReg1925] WHERE [dbo].[SpfReg1925].[ID] = @p_ID";
                            sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1925ID;
                            int i = sqlCommand.ExecuteNonQuery();
                            sqlCommand.Connection.Close();
                            return i == 1;
                        }
                        catch (Exception e)
                        {
                            // Errors after Open are rethrown with the table name and the original
                            // message.
                            throw new Exception("[dbo].[SpfReg1925]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Retorna uma lista de objetos SpfReg1925
        /// </summary>
        public static List<SpfReg1925> LerTodos(string whereOrder = null)
        {
            // Cria um novo Elenco de um objeto SpfReg1925
	        List<SpfReg1925> listSpfReg1925 = new List<SpfReg1925>();
	        // Cria um DataSet para armazenar os dados do objeto solicitado
	        DataSet dSet = new DataSet();
	        // Cria conexão com o SQL Server usando a instrução using
	        using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Cria o objeto Command
                using (SqlCommand sqlCommand = new SqlCommand())
                {
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    // whereOrder is appended verbatim after a space, so it must be complete SQL
                    // clause text, for example "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT *
                    // FROM [dbo].[SpfReg1925] WHERE ID_PAI = 5 ORDER BY LINHA".
                    sqlCommand.CommandText = "SELECT * FROM [dbo].[SpfReg1925]";
                    //adiciona parametros na consulta
                    if (whereOrder != null)
                        sqlCommand.CommandText += " " +whereOrder;
                    SqlDataAdapter dAdap = new SqlDataAdapter(sqlCommand);
                    dAdap.Fill(dSet);
                    sqlCommand.Connection.Close();
                    // Percorre cada Linha de dentro do conjunto de dados
                    foreach (DataRow dRow in dSet.Tables[0].Rows)
                    {
                        // Chama o método ParseSpfReg1925 passando a linha de dados
                        listSpfReg1925.Add(ParseSpfReg1925(dRow));
                    }
                    // Retorna o elenco preenchido
                    return listSpfReg1925;
                }
            }
        }

        public static int LerCount()
        {
            int val;
            using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                // Cria o objeto Command
                using (SqlCommand sqlCommand = new SqlCommand())
                {
                    //Abre conexão
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.Connection.Open();
                    sqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1925]";
                    // COUNT(*) returns a SQL int, so the boxed result unboxes directly to int.
                    val = (int)sqlCommand.ExecuteScalar();
                    //fecha a conexão
                    sqlCommand.Connection.Close();
                    return val;
                }
            }
        }
    }
}
