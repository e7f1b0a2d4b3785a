/*
 * Stores and retrieves SpfRegC174 objects in the [dbo].[SpfRegC174] SQL Server table through
 * static insert, read, update, delete, list and count methods. Each method opens its own
 * connection from RegraNegocio.Conexao, so no connection or transaction is shared between calls.
 * Rows fetched by Ler and LerTodos become objects through ParseSpfRegC174. Alterar and Excluir
 * call Ler first and return false without touching the table when the ID is absent. Failures
 * inside the insert, update and delete commands are rethrown as a plain Exception that carries
 * only the SQL error message.
 */
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoC;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC174DAL
    {
        /// <summary>
        /// Maps one result row to an object by column name. The four numeric columns go through
        /// ToString and long.Parse, so a DBNull in any of them becomes an empty string and
        /// long.Parse throws FormatException. A DBNull text column becomes an empty string, so a
        /// null written by Incluir reads back as "", not null.
        /// </summary>
        public static SpfRegC174 ParseSpfRegC174(DataRow row)
        {
            SpfRegC174 m = new SpfRegC174()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_ARM = row["IND_ARM"].ToString(),
                NUM_ARM = row["NUM_ARM"].ToString(),
                DESCR_COMPL = row["DESCR_COMPL"].ToString(),
            };
            return m;
        }

        /// <summary>
        /// Inserts every column except ID, which the table generates, and returns the new ID. The
        /// argument's ID property is neither sent nor updated, so callers must keep the return
        /// value.
        /// </summary>
        public static long Incluir(SpfRegC174 _SpfRegC174)
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    // The connection opens before the try block, so a failure to connect escapes
                    // as the raw exception rather than the wrapped message below.
                    cmd.Connection.Open();

                    try
                    {
                        // The batch inserts and then selects scope_identity() in the same scope,
                        // so the scalar is this row's identity even if a trigger inserts into
                        // another identity table. CONVERT to bigint makes it arrive as a boxed
                        // long.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC174]
					(
						[dbo].[SpfRegC174].[ID_PAI],
						[dbo].[SpfRegC174].[LINHA],
						[dbo].[SpfRegC174].[HASH],
						[dbo].[SpfRegC174].[REG],
						[dbo].[SpfRegC174].[IND_ARM],
						[dbo].[SpfRegC174].[NUM_ARM],
						[dbo].[SpfRegC174].[DESCR_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_ARM,
						@p_NUM_ARM,
						@p_DESCR_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC174.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC174.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC174.HASH;
                        // Null strings are sent as DBNull so the column stores SQL NULL. The
                        // parameters are declared as char of 4, 1, 255 and 255 characters.
                        cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC174.REG == null ? DBNull.Value : _SpfRegC174.REG;
                        cmd.Parameters.Add("@p_IND_ARM", SqlDbType.Char, 1).Value = _SpfRegC174.IND_ARM == null ? DBNull.Value : _SpfRegC174.IND_ARM;
                        cmd.Parameters.Add("@p_NUM_ARM", SqlDbType.Char, 255).Value = _SpfRegC174.NUM_ARM == null ? DBNull.Value : _SpfRegC174.NUM_ARM;
                        cmd.Parameters.Add("@p_DESCR_COMPL", SqlDbType.Char, 255).Value = _SpfRegC174.DESCR_COMPL == null ? DBNull.Value : _SpfRegC174.DESCR_COMPL;

                        var id = cmd.ExecuteScalar();
                        // The (long) unbox depends on the bigint CONVERT above, because
                        // scope_identity() on its own yields a numeric value that arrives as
                        // decimal and would fail this cast.
                        return (long)id;
                    }
                    catch (Exception ex)
                    {
                        // Only ex.Message is kept and the original exception is not attached as
                        // InnerException, so its type and stack trace do not reach callers.
                        throw new Exception("[dbo].[SpfRegC174]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row whose ID matches, or null when there is none; TOP 1 caps the result at a
        /// single row.
        /// </summary>
        public static SpfRegC174 Ler(long SpfRegC174ID)
        {
            SpfRegC174 m = new SpfRegC174();

            DataSet ds = new DataSet();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC174] WHERE [dbo].[SpfRegC174].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC174ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    m = ParseSpfRegC174(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row identified by ID with the object's values, nulls
        /// included. It first calls Ler, an extra round trip on a separate connection, and returns
        /// false when the row is missing. Otherwise it returns true only when exactly one row was
        /// affected.
        /// </summary>
        public static bool Alterar(SpfRegC174 _SpfRegC174)
        {
            SpfRegC174 objBase = Ler(_SpfRegC174.ID);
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
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegC174]
					SET
						[dbo].[SpfRegC174].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC174].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC174].[HASH] = @p_HASH,
						[dbo].[SpfRegC174].[REG] = @p_REG,
						[dbo].[SpfRegC174].[IND_ARM] = @p_IND_ARM,
						[dbo].[SpfRegC174].[NUM_ARM] = @p_NUM_ARM,
						[dbo].[SpfRegC174].[DESCR_COMPL] = @p_DESCR_COMPL
					WHERE [dbo].[SpfRegC174].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC174.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC174.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC174.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC174.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC174.REG == null ? DBNull.Value : _SpfRegC174.REG;
                            cmd.Parameters.Add("@p_IND_ARM", SqlDbType.Char, 1).Value = _SpfRegC174.IND_ARM == null ? DBNull.Value : _SpfRegC174.IND_ARM;
                            cmd.Parameters.Add("@p_NUM_ARM", SqlDbType.Char, 255).Value = _SpfRegC174.NUM_ARM == null ? DBNull.Value : _SpfRegC174.NUM_ARM;
                            cmd.Parameters.Add("@p_DESCR_COMPL", SqlDbType.Char, 255).Value = _SpfRegC174.DESCR_COMPL == null ? DBNull.Value : _SpfRegC174.DESCR_COMPL;

                            int numLinhas = cmd.ExecuteNonQuery();
                            return numLinhas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC174]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes by ID after the same existence check as Alterar. It returns false if Ler finds
        /// nothing and true only if the DELETE affected exactly one row.
        /// </summary>
        public static bool Excluir(long SpfRegC174ID)
        {
            SpfRegC174 objBase = Ler(SpfRegC174ID);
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
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC174] WHERE [dbo].[SpfRegC174].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC174ID;
                            int numLinhas = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();
                            return numLinhas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC174]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row, optionally filtered or ordered by whereOrder, which is appended
        /// verbatim after a space rather than passed as a parameter. It must be complete SQL:
        /// "WHERE ID_PAI = 10 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC174] WHERE ID_PAI
        /// = 10 ORDER BY LINHA. No matching rows gives an empty list.
        /// </summary>
        public static List<SpfRegC174> LerTodos(string whereOrder = null)
        {
            List<SpfRegC174> lista = new List<SpfRegC174>();
            DataSet ds = new DataSet();
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC174]";
                    if(whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfRegC174(row));
                    }

                    return lista;
                }
            }
        }

        /// <summary>
        /// COUNT(*) returns SQL int, so the scalar unboxes directly to int. Errors here are not
        /// wrapped.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = connection;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC174]";
                    int count = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
