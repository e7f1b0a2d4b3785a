/*
 * Reads and writes rows of the [dbo].[SpfReg0305] table through ADO.NET. Each public method opens
 * its own SqlConnection from the shared string in Modelo.Configuracao.RegraNegocio.Conexao and
 * disposes it when the method ends. ParseSpfReg0305 turns a DataRow into a SpfReg0305 for both Ler
 * and LerTodos. Incluir lets the database assign ID and returns it. Alterar and Excluir first call
 * Ler to confirm the row exists, so each reaches the database twice, and their failures come back
 * as a plain Exception prefixed with the table name.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0305DAL
    {
        /// <summary>
        /// Expects every column to be present in the row. Numeric columns go through ToString and
        /// long.Parse, so a NULL numeric value becomes an empty string and throws FormatException.
        /// A NULL text column comes back as an empty string, not as null.
        /// </summary>
        public static SpfReg0305 ParseSpfReg0305(DataRow row)
        {
            SpfReg0305 m = new SpfReg0305 {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_CCUS = row["COD_CCUS"].ToString(),
				FUNC = row["FUNC"].ToString(),
				VIDA_UTIL = row["VIDA_UTIL"].ToString()
			};

            return m;
        }

        /// <summary>
        /// Inclui um(a) SpfReg0305 no banco de dados.
        /// <param name="_SpfReg0305">SpfReg0305 = objeto contendo os dados que serão inseridos</param>
        /// </summary>
        public static long Incluir(SpfReg0305 _SpfReg0305)
        {
            // The using blocks close and dispose the connection and the command even when the
            // catch below rethrows.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        // ID is left out of the column list so the table supplies it. The trailing
                        // SELECT returns SCOPE_IDENTITY(), the identity produced by this INSERT,
                        // converted to bigint so that the cast to long below unboxes cleanly.
                        cmd.CommandText =
							@"INSERT INTO [dbo].[SpfReg0305]
					(
						[dbo].[SpfReg0305].[ID_PAI],
						[dbo].[SpfReg0305].[LINHA],
						[dbo].[SpfReg0305].[HASH],
						[dbo].[SpfReg0305].[REG],
						[dbo].[SpfReg0305].[COD_CCUS],
						[dbo].[SpfReg0305].[FUNC],
						[dbo].[SpfReg0305].[VIDA_UTIL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_CCUS,
						@p_FUNC,
						@p_VIDA_UTIL
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Null strings are sent as DBNull.Value because SqlClient does not send a
                        // null parameter value as SQL NULL. The three long fields always carry a
                        // value, so they need no such check. The string widths 4, 60, 255 and 3
                        // are the declared parameter lengths.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0305.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0305.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0305.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0305.REG != null ? _SpfReg0305.REG : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_COD_CCUS", SqlDbType.VarChar, 60).Value = _SpfReg0305.COD_CCUS != null ? _SpfReg0305.COD_CCUS : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_FUNC", SqlDbType.VarChar, 255).Value = _SpfReg0305.FUNC != null ? _SpfReg0305.FUNC : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_VIDA_UTIL", SqlDbType.VarChar, 3).Value = _SpfReg0305.VIDA_UTIL != null ? _SpfReg0305.VIDA_UTIL : (object)System.DBNull.Value;

                        // The ID property of the passed object is not updated; callers must use
                        // the returned value.
                        object _ret = cmd.ExecuteScalar();

                        return (long)_ret;
                    }
                    catch (System.Exception ex)
                    {
                        // Only the original message is kept, placed after the table prefix and a
                        // line break.
                        throw new System.Exception("[dbo].[SpfReg0305]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }
		

        /// <summary>
        /// Busca e retorna um(a) SpfReg0305 no banco de dados.
        /// <param name="SpfReg0305ID">long = Código do(a) SpfReg0305 que será retornado.</param>
        /// </summary>
        public static SpfReg0305 Ler(long SpfReg0305ID)
        {
            SpfReg0305 _SpfReg0305 = new SpfReg0305();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    // TOP 1 limits the result to the first match, so at most one row reaches the
                    // parse below.
                    cmd.CommandText =
							@"SELECT TOP 1 * FROM [dbo].[SpfReg0305] WHERE [dbo].[SpfReg0305].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0305ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill creates ds.Tables[0] even when nothing matches, so checking its row
                    // count works on an empty result.
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // A missing ID gives null rather than an exception. Alterar and Excluir rely
                    // on this null to decide whether to act.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfReg0305 = ParseSpfReg0305(ds.Tables[0].Rows[0]);

                    return _SpfReg0305;
                }
            }
        }
		
        /// <summary>
        /// Altera um(a) SpfReg0305 no banco de dados.
        /// <param name="_SpfReg0305">SpfReg0305 = objeto contendo os dados que serão alterados.</param>
        /// </summary>
        public static bool Alterar(SpfReg0305 _SpfReg0305)
        {
            // Verifica se o SpfReg0305 existe
            if (Ler(_SpfReg0305.ID) != null)
            {
                // Reached only after Ler found the row. Ler has already closed its own connection,
                // so this opens a second one.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            // The WHERE clause uses the object's ID, so the object must carry the
                            // key of an existing row. All seven other columns are overwritten, and
                            // null strings become NULL.
                            cmd.CommandText =
							@"UPDATE [dbo].[SpfReg0305]
					SET
						[dbo].[SpfReg0305].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0305].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0305].[HASH] = @p_HASH,
						[dbo].[SpfReg0305].[REG] = @p_REG,
						[dbo].[SpfReg0305].[COD_CCUS] = @p_COD_CCUS,
						[dbo].[SpfReg0305].[FUNC] = @p_FUNC,
						[dbo].[SpfReg0305].[VIDA_UTIL] = @p_VIDA_UTIL
					WHERE [dbo].[SpfReg0305].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0305.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0305.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0305.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0305.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0305.REG != null ? _SpfReg0305.REG : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_COD_CCUS", SqlDbType.VarChar, 60).Value = _SpfReg0305.COD_CCUS != null ? _SpfReg0305.COD_CCUS : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_FUNC", SqlDbType.VarChar, 255).Value = _SpfReg0305.FUNC != null ? _SpfReg0305.FUNC : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_VIDA_UTIL", SqlDbType.VarChar, 3).Value = _SpfReg0305.VIDA_UTIL != null ? _SpfReg0305.VIDA_UTIL : (object)System.DBNull.Value;

                            int n = cmd.ExecuteNonQuery();

                            // True only when exactly one row changed. For example, if the row
                            // disappears between the Ler check and this UPDATE, n is 0 and the
                            // result is false.
                            return n == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfReg0305]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // Also false when Ler found no row, so callers see the same result for a missing row
            // and for an update that changed nothing.
            return false;
        }
		
        /// <summary>
        /// Exclui um(a) SpfReg0305 do banco de dados.
        /// <param name="SpfReg0305ID">long = Código do(a) SpfReg0305 que será excluído.</param>
        /// </summary>
        public static bool Excluir(long SpfReg0305ID)
        {
            // Verifica se o SpfReg0305 existe
            if (Ler(SpfReg0305ID) != null)
            {
                // Opened only after Ler confirmed the ID exists.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
							@"DELETE FROM [dbo].[SpfReg0305] WHERE [dbo].[SpfReg0305].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0305ID;

                            // The connection is closed explicitly here; disposal by the using
                            // block would also close it.
                            int n = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            // Gives 1 → true for a normal delete, and 0 → false if the row
                            // vanished after the existence check.
                            return n == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfReg0305]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // False when no row with this ID existed, without any DELETE being sent.
            return false;
        }
		
        /// <summary>
        /// Retorna uma coleção de SpfReg0305 do banco de dados.
        /// </summary>
        public static List<SpfReg0305> LerTodos(string whereOrder = null)
        {
            List<SpfReg0305> _SpfReg0305List = new List<SpfReg0305>();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    // Selects every column so ParseSpfReg0305 finds all the names it reads.
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0305]";

                    // whereOrder is appended verbatim after a space, so it must be a complete SQL
                    // tail such as "WHERE ID_PAI = 5 ORDER BY LINHA". With null, the whole table
                    // is read in whatever order the server returns.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // Rows are parsed in the order they were returned. An empty table yields an
                    // empty list, never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                         _SpfReg0305List.Add(ParseSpfReg0305(row));
					}

                    return _SpfReg0305List;
                }
            }
        }
		
         /// <summary>
         /// Retorna o número de registros da tabela [dbo].[SpfReg0305].
         /// </summary>
         public static int LerCount()
         {
             using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
             {
                 using (SqlCommand cmd = new SqlCommand())
                 {
                     cmd.Connection = conn;
                     cmd.Connection.Open();

                     cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0305]";

                     // COUNT(*) returns an int, so the boxed scalar unboxes directly to int.
                     int n = (int)cmd.ExecuteScalar();
                     cmd.Connection.Close();

                     return n;
                 }
             }
		 }
		
    }
}
