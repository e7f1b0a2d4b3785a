/*
 * Reads and writes [dbo].[SpfRegD365] rows through static methods that each open their own
 * SqlConnection from RegraNegocio.Conexao and dispose it before returning. Incluir inserts a row
 * and returns the identity the table generated, which is the key that Ler, Alterar and Excluir
 * take. Ler, LerTodos and the existence checks in Alterar and Excluir all build objects through
 * ParseSpfRegD365, so a column change has to be made there, in the INSERT and UPDATE texts and in
 * SpfRegD365 together. Insert, update and delete failures are rethrown as a plain Exception whose
 * message carries the table name and the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD365DAL
    {
        /// <summary>
        /// Parse de DataRow para Objeto SpfRegD365
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <returns>Objeto SpfRegD365</returns>
        public static SpfRegD365 ParseSpfRegD365(DataRow row)
        {
            // Only VLR_ACUM_TOT is treated as nullable. A NULL in any other column reaches
            // ToString as DBNull, which gives an empty string, so NULL strings come back as "" and
            // a NULL ID, ID_PAI, LINHA or HASH makes long.Parse throw.
            decimal? VLR_ACUM_TOT = null;
            // The decimal goes through ToString and decimal.Parse under the same current culture,
            // so a stored 1234.56 comes back as 1234.56.
            if (!row.IsNull("VLR_ACUM_TOT")) VLR_ACUM_TOT = decimal.Parse(row["VLR_ACUM_TOT"].ToString());

            SpfRegD365 _SpfRegD365 = new SpfRegD365 {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
            COD_TOT_PAR = row["COD_TOT_PAR"].ToString(),
            VLR_ACUM_TOT = VLR_ACUM_TOT,
            NR_TOT = row["NR_TOT"].ToString(),
            DESCR_NR_TOT = row["DESCR_NR_TOT"].ToString(),
            };

            return _SpfRegD365;
        }

        /// <summary>
        /// Incluir
        /// </summary>
        /// <param name="_SpfRegD365">SpfRegD365 a ser incluido no banco</param>
        /// <returns>SpFRegD365 ID</returns>
        public static long Incluir(SpfRegD365 _SpfRegD365)
        {
            // The connection is opened before the try block, so a failure to connect escapes
            // unwrapped, while errors from the command itself are wrapped below.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    try
                    {
                        // ID is left out of the column list because the table assigns it. The
                        // SELECT in the same batch reads that value with scope_identity, which
                        // only sees identities created in this scope, and CONVERT to bigint lets
                        // the result unbox straight to long.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD365]
					(
						[dbo].[SpfRegD365].[ID_PAI],
						[dbo].[SpfRegD365].[LINHA],
						[dbo].[SpfRegD365].[HASH],
						[dbo].[SpfRegD365].[REG],
						[dbo].[SpfRegD365].[COD_TOT_PAR],
						[dbo].[SpfRegD365].[VLR_ACUM_TOT],
						[dbo].[SpfRegD365].[NR_TOT],
						[dbo].[SpfRegD365].[DESCR_NR_TOT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_TOT_PAR,
						@p_VLR_ACUM_TOT,
						@p_NR_TOT,
						@p_DESCR_NR_TOT
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD365.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD365.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD365.HASH;
                        // The lengths 4, 7, 2 and 255 are repeated in Alterar, so a column resize
                        // has to change both places.
                        cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD365.REG ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_TOT_PAR", SqlDbType.NVarChar, 7).Value = _SpfRegD365.COD_TOT_PAR ?? (object)DBNull.Value;
                        // Casting the nullable decimal to object turns an empty VLR_ACUM_TOT into
                        // null, which ?? then replaces with DBNull.Value so the column gets NULL;
                        // the string parameters get the same treatment.
                        cmd.Parameters.Add("@p_VLR_ACUM_TOT", SqlDbType.Decimal).Value = (object)_SpfRegD365.VLR_ACUM_TOT ?? DBNull.Value;
                        cmd.Parameters.Add("@p_NR_TOT", SqlDbType.NVarChar, 2).Value = _SpfRegD365.NR_TOT ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_DESCR_NR_TOT", SqlDbType.NVarChar, 255).Value = _SpfRegD365.DESCR_NR_TOT ?? (object)DBNull.Value;

                        return (long)cmd.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        // Only the message text of the original exception is kept; callers see the
                        // table name, a fixed Portuguese phrase and that text.
                        throw new Exception("[dbo].[SpfRegD365]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Ler um objeto SpfRegD365
        /// </summary>
        /// <param name="SpfRegD365ID">Chave do objeto a ser lido</param>
        /// <returns></returns>
        public static SpfRegD365 Ler(long SpfRegD365ID)
        {
            // This object is replaced by the parsed row, or discarded when no row exists, in which
            // case Ler returns null rather than an empty object.
            SpfRegD365 _SpfRegD365 = new SpfRegD365();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD365] WHERE [dbo].[SpfRegD365].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD365ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    _SpfRegD365 = ParseSpfRegD365(ds.Tables[0].Rows[0]);
                    return _SpfRegD365;
                }
            }
        }

        /// <summary>
        /// Altera os valores de um objeto SpfRegD365 de acordo com a chave.
        /// </summary>
        /// <param name="_SpfRegD365">Objeto a ser alterado</param>
        /// <returns>TRUE - SUCESSO, FALSE - FALHA</returns>
        public static bool Alterar(SpfRegD365 _SpfRegD365)
        {
            // The existence check runs Ler on a separate connection before the update; an ID with
            // no row returns false without sending the UPDATE.
            if (Ler(_SpfRegD365.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            // ID appears only in WHERE and is never rewritten, so the object's ID
                            // selects which row receives every other field.
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegD365]
					SET
						[dbo].[SpfRegD365].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD365].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD365].[HASH] = @p_HASH,
						[dbo].[SpfRegD365].[REG] = @p_REG,
						[dbo].[SpfRegD365].[COD_TOT_PAR] = @p_COD_TOT_PAR,
						[dbo].[SpfRegD365].[VLR_ACUM_TOT] = @p_VLR_ACUM_TOT,
						[dbo].[SpfRegD365].[NR_TOT] = @p_NR_TOT,
						[dbo].[SpfRegD365].[DESCR_NR_TOT] = @p_DESCR_NR_TOT
					WHERE [dbo].[SpfRegD365].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD365.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD365.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD365.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD365.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD365.REG ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_COD_TOT_PAR", SqlDbType.NVarChar, 7).Value = _SpfRegD365.COD_TOT_PAR ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_VLR_ACUM_TOT", SqlDbType.Decimal).Value = (object)_SpfRegD365.VLR_ACUM_TOT ?? DBNull.Value;
                            cmd.Parameters.Add("@p_NR_TOT", SqlDbType.NVarChar, 2).Value = _SpfRegD365.NR_TOT ?? (object)DBNull.Value;
                            cmd.Parameters.Add("@p_DESCR_NR_TOT", SqlDbType.NVarChar, 255).Value = _SpfRegD365.DESCR_NR_TOT ?? (object)DBNull.Value;

                            int LinhasAfetadas = cmd.ExecuteNonQuery();
                            // True only when exactly one row changed; zero rows, as when the row
                            // is removed between the check and the UPDATE, gives false.
                            return LinhasAfetadas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD365]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Exclui um objeto SpfRegD365 a partir de um chave especifica.
        /// </summary>
        /// <param name="SpfRegD365ID">ID do objeto a ser deletado</param>
        /// <returns>TRUE - Objeto deletado. FALSE - Falha ao tentar deletar.</returns>
        public static bool Excluir(long SpfRegD365ID)
        {
            // As in Alterar, a missing ID is detected through Ler and returns false before any
            // DELETE is sent; otherwise the result is true only if exactly one row was deleted.
            if (Ler(SpfRegD365ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfRegD365] WHERE [dbo].[SpfRegD365].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD365ID;
                            int LinhasAfetadas = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return LinhasAfetadas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD365]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Realiza uma busca da tabela SpfRegD365, para localizar uma linha específica, é necessário informar o WHERE ex.: WHERE REG = 'D365' e ORDER BY opcional. Caso não informado, ele retorna todas as linhas para criar uma coleção de objetos.
        /// </summary>
        /// <param name="whereOrder">Clausula WHERE ex.: WHERE REG = XXX.</param>
        /// <returns>Coleção com os objetos localizados dentro da busca.</returns>
        public static List<SpfRegD365> LerTodos(string? whereOrder = null)
        {
            List<SpfRegD365> SpfRegD365s = new List<SpfRegD365>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD365]";
                    // whereOrder is appended verbatim after a single space, so it must carry its
                    // own WHERE or ORDER BY keywords; e.g. "WHERE ID_PAI = 10 ORDER BY LINHA"
                    // gives "SELECT * FROM [dbo].[SpfRegD365] WHERE ID_PAI = 10 ORDER BY LINHA",
                    // and null or an empty string returns every row.
                    if (whereOrder != null) cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // Rows are parsed in the order SQL Server returns them, which is unspecified
                    // unless whereOrder includes ORDER BY; no rows gives an empty list, never
                    // null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        SpfRegD365s.Add(ParseSpfRegD365(row));
                    }

                    return SpfRegD365s;
                }
            }
        }

        /// <summary>
        /// Obter todos registros
        /// </summary>
        /// <returns>int quantidade registros</returns>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD365]";
                    // COUNT(*) returns int in SQL Server, so the boxed value unboxes directly to
                    // int; the count covers the whole table with no filter.
                    var count = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
