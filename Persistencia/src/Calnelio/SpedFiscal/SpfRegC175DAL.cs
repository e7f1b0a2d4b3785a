/*
 * Maps SpfRegC175 objects to and from the [dbo].[SpfRegC175] SQL Server table with static methods
 * that each open, use and dispose their own connection from RegraNegocio.Conexao. Incluir and
 * Alterar turn the object's fields into typed parameters. Ler and LerTodos fill a DataSet and
 * convert its rows with ParseSpfRegC175. Alterar and Excluir depend on Ler to confirm the row
 * exists before writing. The insert, update and delete paths rethrow failures as a new Exception
 * carrying only the original message.
 */
using FiscalBr.EFDFiscal.BlocoC;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC175DAL
    {
        /// <summary>
        /// Builds an object from one row. ID, ID_PAI, LINHA and HASH are parsed from their text
        /// form, so a NULL in any of them makes long.Parse throw. A NULL in the text columns comes
        /// back as an empty string, not null.
        /// </summary>
        public static SpfRegC175 ParseSpfRegC175(DataRow row)
        {
            SpfRegC175 m = new SpfRegC175()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_VEIC_OPER = row["IND_VEIC_OPER"].ToString(),
                CNPJ = row["CNPJ"].ToString(),
                UF = row["UF"].ToString(),
                CHASSI_VEIC = row["CHASSI_VEIC"].ToString(),
            };
            return m;
        }

        /// <summary>
        /// Inserts all columns but ID and returns the identity the table generated for the new row.
        /// The passed object's ID is left unchanged, so the returned value is the only way to learn
        /// it.
        /// </summary>
        public static long Incluir(SpfRegC175 _SpfRegC175)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    // Opening happens outside the try, so connection failures propagate unwrapped,
                    // while statement failures get the message prefix below.
                    cmd.Connection.Open();

                    try
                    {
                        // Selecting scope_identity() in the same batch returns the identity
                        // created by this INSERT, not one created by a trigger. CONVERT to bigint
                        // lets the result be unboxed straight to long.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC175]
					(
						[dbo].[SpfRegC175].[ID_PAI],
						[dbo].[SpfRegC175].[LINHA],
						[dbo].[SpfRegC175].[HASH],
						[dbo].[SpfRegC175].[REG],
						[dbo].[SpfRegC175].[IND_VEIC_OPER],
						[dbo].[SpfRegC175].[CNPJ],
						[dbo].[SpfRegC175].[UF],
						[dbo].[SpfRegC175].[CHASSI_VEIC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_VEIC_OPER,
						@p_CNPJ,
						@p_UF,
						@p_CHASSI_VEIC
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC175.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC175.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC175.HASH;
                        // A null property becomes DBNull, so the column is written as SQL NULL
                        // rather than failing parameter conversion.
                        cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC175.REG == null ? DBNull.Value : _SpfRegC175.REG;
                        cmd.Parameters.Add("@p_IND_VEIC_OPER", SqlDbType.Char, 1).Value = _SpfRegC175.IND_VEIC_OPER == null ? DBNull.Value : _SpfRegC175.IND_VEIC_OPER;
                        // CNPJ, UF and CHASSI_VEIC are declared as char of 14, 2 and 17
                        // characters, and IND_VEIC_OPER as a single char.
                        cmd.Parameters.Add("@p_CNPJ", SqlDbType.Char, 14).Value = _SpfRegC175.CNPJ == null ? DBNull.Value : _SpfRegC175.CNPJ;
                        cmd.Parameters.Add("@p_UF", SqlDbType.Char, 2).Value = _SpfRegC175.UF == null ? DBNull.Value : _SpfRegC175.UF;
                        cmd.Parameters.Add("@p_CHASSI_VEIC", SqlDbType.Char, 17).Value = _SpfRegC175.CHASSI_VEIC == null ? DBNull.Value : _SpfRegC175.CHASSI_VEIC;

                        var id = cmd.ExecuteScalar();
                        // Without the bigint CONVERT the scalar would come back as decimal and
                        // this unbox to long would throw InvalidCastException.
                        return (long)id;
                    }
                    catch (Exception ex)
                    {
                        // Wrapping keeps only the message text; the original exception type and
                        // stack trace are not attached.
                        throw new Exception("[dbo].[SpfRegC175]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up one row by ID and returns null when the table has no such row; otherwise the
        /// first row is parsed.
        /// </summary>
        public static SpfRegC175 Ler(long SpfRegC175ID)
        {
            SpfRegC175 m = new SpfRegC175();

            DataSet ds = new DataSet();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC175] WHERE [dbo].[SpfRegC175].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC175ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    m = ParseSpfRegC175(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }

        /// <summary>
        /// Replaces all stored values of the row with this ID, nulls included, so a partially
        /// filled object clears the columns it leaves null. It returns false if Ler finds no row,
        /// and true only when the UPDATE reports exactly one affected row.
        /// </summary>
        public static bool Alterar(SpfRegC175 _SpfRegC175)
        {
            SpfRegC175 objBase = Ler(_SpfRegC175.ID);
            if (objBase != null)
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegC175]
					SET
						[dbo].[SpfRegC175].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC175].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC175].[HASH] = @p_HASH,
						[dbo].[SpfRegC175].[REG] = @p_REG,
						[dbo].[SpfRegC175].[IND_VEIC_OPER] = @p_IND_VEIC_OPER,
						[dbo].[SpfRegC175].[CNPJ] = @p_CNPJ,
						[dbo].[SpfRegC175].[UF] = @p_UF,
						[dbo].[SpfRegC175].[CHASSI_VEIC] = @p_CHASSI_VEIC
					WHERE [dbo].[SpfRegC175].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC175.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC175.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC175.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC175.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC175.REG == null ? DBNull.Value : _SpfRegC175.REG;
                            cmd.Parameters.Add("@p_IND_VEIC_OPER", SqlDbType.Char, 1).Value = _SpfRegC175.IND_VEIC_OPER == null ? DBNull.Value : _SpfRegC175.IND_VEIC_OPER;
                            cmd.Parameters.Add("@p_CNPJ", SqlDbType.Char, 14).Value = _SpfRegC175.CNPJ == null ? DBNull.Value : _SpfRegC175.CNPJ;
                            cmd.Parameters.Add("@p_UF", SqlDbType.Char, 2).Value = _SpfRegC175.UF == null ? DBNull.Value : _SpfRegC175.UF;
                            cmd.Parameters.Add("@p_CHASSI_VEIC", SqlDbType.Char, 17).Value = _SpfRegC175.CHASSI_VEIC == null ? DBNull.Value : _SpfRegC175.CHASSI_VEIC;

                            int numLinhas = cmd.ExecuteNonQuery();
                            return numLinhas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC175]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the row with this ID. It checks existence through Ler first, so a missing ID
        /// returns false without running the DELETE, and a successful delete returns true only when
        /// one row was affected.
        /// </summary>
        public static bool Excluir(long SpfRegC175ID)
        {
            SpfRegC175 objBase = Ler(SpfRegC175ID);
            if (objBase != null)
            {
                using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = connection;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC175] WHERE [dbo].[SpfRegC175].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC175ID;
                            int numLinhas = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();
                            return numLinhas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC175]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Lists rows, appending whereOrder after a single space exactly as given and
        /// unparameterized. For example, "WHERE ID_PAI = 7" returns only rows whose ID_PAI is 7,
        /// and a null argument returns the whole table. An empty result is an empty list.
        /// </summary>
        public static List<SpfRegC175> LerTodos(string whereOrder = null)
        {
            List<SpfRegC175> lista = new List<SpfRegC175>();
            DataSet ds = new DataSet();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC175]";
                    if(whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfRegC175(row));
                    }

                    return lista;
                }
            }
        }

        /// <summary>
        /// Returns the table's total row count. COUNT(*) yields SQL int, which matches the (int)
        /// unbox, and any error propagates unwrapped.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC175]";
                    int count = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
