/*
 * Maps the [dbo].[SpfReg0400] table to SpfReg0400 objects with insert, single read, update,
 * delete, filtered list and count operations. Every method opens and disposes its own connection
 * from Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfReg0400 is shared by Ler and LerTodos.
 * Alterar and Excluir call Ler first and act only when it returns a row. Errors in the write
 * methods are rethrown as a plain Exception carrying the table prefix and the original message.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg0400DAL
    {
        /// <summary>
        /// long.Parse on ToString output throws FormatException for NULL in ID, ID_PAI, LINHA or
        /// HASH, since DBNull turns into an empty string. NULL COD_NAT, DESCR_NAT or REG become
        /// empty strings.
        /// </summary>
        public static SpfReg0400 ParseSpfReg0400(DataRow row)
        {
            SpfReg0400 m = new SpfReg0400 {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_NAT = row["COD_NAT"].ToString(),
				DESCR_NAT = row["DESCR_NAT"].ToString()
			};

            return m;
        }

        /// <summary>
        /// Inclui um(a) SpfReg0400 no banco de dados.
        /// <param name="_SpfReg0400">SpfReg0400 = objeto contendo os dados que serão inseridos</param>
        /// </summary>
        public static long Incluir(SpfReg0400 _SpfReg0400)
        {
            // Disposal by the using blocks closes the connection on both the return and the
            // rethrow path.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        // ID is omitted so the table generates it. SCOPE_IDENTITY() returns the
                        // identity created by this INSERT, and CONVERT to bigint makes the later
                        // cast to long valid.
                        cmd.CommandText =
							@"INSERT INTO [dbo].[SpfReg0400]
					(
						[dbo].[SpfReg0400].[ID_PAI],
						[dbo].[SpfReg0400].[LINHA],
						[dbo].[SpfReg0400].[HASH],
						[dbo].[SpfReg0400].[REG],
						[dbo].[SpfReg0400].[COD_NAT],
						[dbo].[SpfReg0400].[DESCR_NAT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_NAT,
						@p_DESCR_NAT
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Null strings are mapped to DBNull.Value so they are stored as SQL NULL
                        // instead of being rejected as missing parameters. The declared lengths
                        // are 4 for REG, 10 for COD_NAT and 255 for DESCR_NAT.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0400.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0400.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0400.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0400.REG != null ? _SpfReg0400.REG : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_COD_NAT", SqlDbType.VarChar, 10).Value = _SpfReg0400.COD_NAT != null ? _SpfReg0400.COD_NAT : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_DESCR_NAT", SqlDbType.VarChar, 255).Value = _SpfReg0400.DESCR_NAT != null ? _SpfReg0400.DESCR_NAT : (object)System.DBNull.Value;

                        object _ret = cmd.ExecuteScalar();

                        // The new ID is only returned; the object passed in keeps its old ID.
                        return (long)_ret;
                    }
                    catch (System.Exception ex)
                    {
                        // Any failure after the connection opened, including the insert itself,
                        // ends up here with only its message kept.
                        throw new System.Exception("[dbo].[SpfReg0400]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }
		

        /// <summary>
        /// Busca e retorna um(a) SpfReg0400 no banco de dados.
        /// <param name="SpfReg0400ID">long = Código do(a) SpfReg0400 que será retornado.</param>
        /// </summary>
        public static SpfReg0400 Ler(long SpfReg0400ID)
        {
            SpfReg0400 _SpfReg0400 = new SpfReg0400();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    // TOP 1 keeps at most one row, so only the first match is parsed.
                    cmd.CommandText =
							@"SELECT TOP 1 * FROM [dbo].[SpfReg0400] WHERE [dbo].[SpfReg0400].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0400ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // No matching row gives null. This null is the existence signal that Alterar
                    // and Excluir check.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfReg0400 = ParseSpfReg0400(ds.Tables[0].Rows[0]);

                    return _SpfReg0400;
                }
            }
        }
		
        /// <summary>
        /// Altera um(a) SpfReg0400 no banco de dados.
        /// <param name="_SpfReg0400">SpfReg0400 = objeto contendo os dados que serão alterados.</param>
        /// </summary>
        public static bool Alterar(SpfReg0400 _SpfReg0400)
        {
            // Verifica se o SpfReg0400 existe
            if (Ler(_SpfReg0400.ID) != null)
            {
                // Runs only when Ler returned a row. That check used its own, already closed
                // connection.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            // Matches on the object's ID and overwrites all six other columns.
                            // Null strings clear the stored values to NULL.
                            cmd.CommandText =
							@"UPDATE [dbo].[SpfReg0400]
					SET
						[dbo].[SpfReg0400].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0400].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0400].[HASH] = @p_HASH,
						[dbo].[SpfReg0400].[REG] = @p_REG,
						[dbo].[SpfReg0400].[COD_NAT] = @p_COD_NAT,
						[dbo].[SpfReg0400].[DESCR_NAT] = @p_DESCR_NAT
					WHERE [dbo].[SpfReg0400].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0400.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0400.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0400.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0400.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0400.REG != null ? _SpfReg0400.REG : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_COD_NAT", SqlDbType.VarChar, 10).Value = _SpfReg0400.COD_NAT != null ? _SpfReg0400.COD_NAT : (object)System.DBNull.Value;
						cmd.Parameters.Add("@p_DESCR_NAT", SqlDbType.VarChar, 255).Value = _SpfReg0400.DESCR_NAT != null ? _SpfReg0400.DESCR_NAT : (object)System.DBNull.Value;

                            int n = cmd.ExecuteNonQuery();

                            // Exactly one affected row gives true. Zero, for instance after a
                            // concurrent delete following the Ler check, gives false.
                            return n == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfReg0400]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // Returned without sending an UPDATE when the ID was not found.
            return false;
        }
		
        /// <summary>
        /// Exclui um(a) SpfReg0400 do banco de dados.
        /// <param name="SpfReg0400ID">long = Código do(a) SpfReg0400 que será excluído.</param>
        /// </summary>
        public static bool Excluir(long SpfReg0400ID)
        {
            // Verifica se o SpfReg0400 existe
            if (Ler(SpfReg0400ID) != null)
            {
                // Opened only after the existence check passed.
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
							@"DELETE FROM [dbo].[SpfReg0400] WHERE [dbo].[SpfReg0400].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0400ID;

                            // The explicit Close runs before the result is returned; the using
                            // block would also close the connection.
                            int n = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            // One deleted row → true; zero → false.
                            return n == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfReg0400]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // No row with this ID existed, so nothing was deleted.
            return false;
        }
		
        /// <summary>
        /// Retorna uma coleção de SpfReg0400 do banco de dados.
        /// </summary>
        public static List<SpfReg0400> LerTodos(string whereOrder = null)
        {
            List<SpfReg0400> _SpfReg0400List = new List<SpfReg0400>();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    // All columns are selected because ParseSpfReg0400 reads each of them by name.
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfReg0400]";

                    // The caller's text is appended as is after a space, e.g. "WHERE ID_PAI = 7
                    // ORDER BY LINHA". Null returns every row in server order.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // One object per returned row, in the same order. No rows gives an empty list.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                         _SpfReg0400List.Add(ParseSpfReg0400(row));
					}

                    return _SpfReg0400List;
                }
            }
        }
		
         /// <summary>
         /// Retorna o número de registros da tabela [dbo].[SpfReg0400].
         /// </summary>
         public static int LerCount()
         {
             using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
             {
                 using (SqlCommand cmd = new SqlCommand())
                 {
                     cmd.Connection = conn;
                     cmd.Connection.Open();

                     cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0400]";

                     // COUNT(*) yields an int, so the unboxing cast matches the scalar's type.
                     int n = (int)cmd.ExecuteScalar();
                     cmd.Connection.Close();

                     return n;
                 }
             }
		 }
		
    }
}
