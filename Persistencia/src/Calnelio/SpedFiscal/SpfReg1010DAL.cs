/*
 * Maps rows of the SpfReg1010 SQL Server table to SpfReg1010 objects and back, with static methods
 * to insert, read one row, update, delete, list with an optional filter and count. Each method
 * opens its own connection from RegraNegocio.Conexao and disposes it when done, so calls share no
 * state. ParseSpfReg1010 is the single row-to-object conversion, used by both Ler and LerTodos.
 * Incluir and Alterar bind the same seventeen non-key columns as typed parameters. Alterar and
 * Excluir first call Ler to confirm the row exists, so each of them opens two connections.
 */
using System;
using System.Collections.Generic;
using Modelo;
using Modelo.Configuracao;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1010DAL
    {
        /// <summary>
        /// Builds a SpfReg1010 from a row that must carry every column named below, since a missing
        /// column makes the indexer throw ArgumentException. The four numeric columns go through
        /// ToString and long.Parse, so a NULL there becomes an empty string and long.Parse throws
        /// FormatException. A NULL text column becomes an empty string rather than null.
        /// </summary>
        public static SpfReg1010 ParseSpfReg1010(DataRow row)
        {
            SpfReg1010 m = new SpfReg1010()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                IND_EXP = row["IND_EXP"].ToString(),
                IND_CCRF = row["IND_CCRF"].ToString(),
                IND_COMB = row["IND_COMB"].ToString(),
                IND_USINA = row["IND_USINA"].ToString(),
                IND_VA = row["IND_VA"].ToString(),
                IND_EE = row["IND_EE"].ToString(),
                IND_CART = row["IND_CART"].ToString(),
                IND_FORM = row["IND_FORM"].ToString(),
                IND_AER = row["IND_AER"].ToString(),
                IND_GIAF1 = row["IND_GIAF1"].ToString(),
                IND_GIAF3 = row["IND_GIAF3"].ToString(),
                IND_GIAF4 = row["IND_GIAF4"].ToString(),
                IND_REST_RESSARC_COMPL_ICMS = row["IND_REST_RESSARC_COMPL_ICMS"].ToString()};
            return m;
        }

        /// <summary>
        /// Inserts a new row and returns the identity value the database assigned to it; the
        /// object's own ID is neither sent nor updated. The connection is opened before the try
        /// block, so a failure to open propagates as the original exception instead of the wrapped
        /// message.
        /// </summary>
        public static long Incluir(SpfReg1010 _SpfReg1010)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    try
                    {
                        // The trailing SELECT runs in the same batch, so scope_identity returns
                        // the identity created by this INSERT. The CONVERT to bigint makes
                        // ExecuteScalar yield a boxed long instead of the decimal that
                        // scope_identity returns natively; without it the cast to long below would
                        // throw InvalidCastException.
                        cm.CommandText = @"INSERT INTO [dbo].[SpfReg1010]
					(
						[dbo].[SpfReg1010].[ID_PAI],
						[dbo].[SpfReg1010].[LINHA],
						[dbo].[SpfReg1010].[HASH],
						[dbo].[SpfReg1010].[REG],
						[dbo].[SpfReg1010].[IND_EXP],
						[dbo].[SpfReg1010].[IND_CCRF],
						[dbo].[SpfReg1010].[IND_COMB],
						[dbo].[SpfReg1010].[IND_USINA],
						[dbo].[SpfReg1010].[IND_VA],
						[dbo].[SpfReg1010].[IND_EE],
						[dbo].[SpfReg1010].[IND_CART],
						[dbo].[SpfReg1010].[IND_FORM],
						[dbo].[SpfReg1010].[IND_AER],
						[dbo].[SpfReg1010].[IND_GIAF1],
						[dbo].[SpfReg1010].[IND_GIAF3],
						[dbo].[SpfReg1010].[IND_GIAF4],
						[dbo].[SpfReg1010].[IND_REST_RESSARC_COMPL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_EXP,
						@p_IND_CCRF,
						@p_IND_COMB,
						@p_IND_USINA,
						@p_IND_VA,
						@p_IND_EE,
						@p_IND_CART,
						@p_IND_FORM,
						@p_IND_AER,
						@p_IND_GIAF1,
						@p_IND_GIAF3,
						@p_IND_GIAF4,
						@p_IND_REST_RESSARC_COMPL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";
                        cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1010.ID_PAI;
                        cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1010.LINHA;
                        cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1010.HASH;
                        // A parameter whose Value is null counts as not supplied and makes the
                        // command fail, so a null string is replaced with DBNull.Value and the
                        // column stores NULL instead.
                        cm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfReg1010.REG ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_EXP", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_EXP ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_CCRF", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_CCRF ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_COMB", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_COMB ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_USINA", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_USINA ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_VA", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_VA ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_EE", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_EE ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_CART", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_CART ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_FORM", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_FORM ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_AER", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_AER ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_GIAF1", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF1 ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_GIAF3", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF3 ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_GIAF4", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF4 ?? (object)DBNull.Value;
                        cm.Parameters.Add("@p_IND_REST_RESSARC_COMPL_ICMS", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_REST_RESSARC_COMPL_ICMS ?? (object)DBNull.Value;
                        object o = cm.ExecuteScalar();
                        return (long)o;
                    }
                    catch (System.Exception e)
                    {
                        // Any failure is rethrown as a plain Exception carrying only the table tag
                        // and the original message; the original exception is not attached as
                        // InnerException, so its type and stack trace do not reach callers.
                        throw new System.Exception("[dbo].[SpfReg1010]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none exists; TOP 1 limits the result to
        /// the first match. Fill uses the already open connection and leaves it open, hence the
        /// explicit Close, though the using block would also dispose it.
        /// </summary>
        public static SpfReg1010 Ler(long SpfReg1010ID)
        {
            SpfReg1010 m = new SpfReg1010();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    cm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1010] WHERE [dbo].[SpfReg1010].[ID] = @p_ID";
                    cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1010ID;
                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    cm.Connection.Close();
                    // An ID with no matching row yields an empty first table rather than an
                    // exception, and Alterar and Excluir rely on this null to return false.
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return null;
                    }

                    m = ParseSpfReg1010(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }

        /// <summary>
        /// Overwrites every non-key column of the row whose ID matches the object's ID. Returns
        /// false without opening the update connection when Ler finds no such row; otherwise it
        /// returns true only if exactly one row changed, so a row deleted between the Ler check and
        /// the UPDATE also gives false.
        /// </summary>
        public static bool Alterar(SpfReg1010 _SpfReg1010)
        {
            if (Ler(_SpfReg1010.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.Connection.Open();
                        try
                        {
                            cm.CommandText = @"UPDATE [dbo].[SpfReg1010]
					SET
						[dbo].[SpfReg1010].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1010].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1010].[HASH] = @p_HASH,
						[dbo].[SpfReg1010].[REG] = @p_REG,
						[dbo].[SpfReg1010].[IND_EXP] = @p_IND_EXP,
						[dbo].[SpfReg1010].[IND_CCRF] = @p_IND_CCRF,
						[dbo].[SpfReg1010].[IND_COMB] = @p_IND_COMB,
						[dbo].[SpfReg1010].[IND_USINA] = @p_IND_USINA,
						[dbo].[SpfReg1010].[IND_VA] = @p_IND_VA,
						[dbo].[SpfReg1010].[IND_EE] = @p_IND_EE,
						[dbo].[SpfReg1010].[IND_CART] = @p_IND_CART,
						[dbo].[SpfReg1010].[IND_FORM] = @p_IND_FORM,
						[dbo].[SpfReg1010].[IND_AER] = @p_IND_AER,
						[dbo].[SpfReg1010].[IND_GIAF1] = @p_IND_GIAF1,
						[dbo].[SpfReg1010].[IND_GIAF3] = @p_IND_GIAF3,
						[dbo].[SpfReg1010].[IND_GIAF4] = @p_IND_GIAF4,
						[dbo].[SpfReg1010].[IND_REST_RESSARC_COMPL_ICMS] = @p_IND_REST_RESSARC_COMPL_ICMS
					WHERE [dbo].[SpfReg1010].[ID] = @p_ID";
                            // ID appears only in the WHERE clause, so this method never changes
                            // the key itself.
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1010.ID;
                            cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1010.ID_PAI;
                            cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1010.LINHA;
                            cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1010.HASH;
                            cm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfReg1010.REG ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_EXP", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_EXP ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_CCRF", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_CCRF ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_COMB", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_COMB ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_USINA", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_USINA ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_VA", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_VA ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_EE", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_EE ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_CART", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_CART ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_FORM", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_FORM ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_AER", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_AER ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_GIAF1", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF1 ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_GIAF3", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF3 ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_GIAF4", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_GIAF4 ?? (object)DBNull.Value;
                            cm.Parameters.Add("@p_IND_REST_RESSARC_COMPL_ICMS", SqlDbType.VarChar, 1).Value = (object)_SpfReg1010.IND_REST_RESSARC_COMPL_ICMS ?? (object)DBNull.Value;
                            int numRows = cm.ExecuteNonQuery();
                            return numRows == 1;
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfReg1010]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID, returning false when Ler finds no such row and
        /// otherwise whether exactly one row was removed. Failures during the DELETE are rethrown
        /// with the same wrapping as in Alterar.
        /// </summary>
        public static bool Excluir(long SpfReg1010ID)
        {
            if (Ler(SpfReg1010ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.Connection.Open();
                        try
                        {
                            cm.CommandText = "DELETE FROM [dbo].[SpfReg1010] WHERE [dbo].[SpfReg1010].[ID] = @p_ID";
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1010ID;
                            int numRows = cm.ExecuteNonQuery();
                            cm.Connection.Close();
                            return numRows == 1;
                        }
                        catch (System.Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfReg1010]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Returns every row, optionally narrowed or ordered by whereOrder, which is appended
        /// verbatim after one space and so must be complete SQL text such as a WHERE or ORDER BY
        /// clause. For example, whereOrder = "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT *
        /// FROM [dbo].[SpfReg1010] WHERE ID_PAI = 7 ORDER BY LINHA. A null argument lists the whole
        /// table, and no matching rows give an empty list.
        /// </summary>
        public static List<SpfReg1010> LerTodos(string whereOrder = null)
        {
            List<SpfReg1010> lista = new List<SpfReg1010>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    cm.CommandText = "SELECT * FROM [dbo].[SpfReg1010]";
                    if (whereOrder != null)
                    {
                        cm.CommandText += " " + whereOrder;
                    }

                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(ds);
                    cm.Connection.Close();
                    // Rows are converted in the order the query returned them; without an ORDER BY
                    // in whereOrder, SQL Server does not guarantee that order.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfReg1010(row));
                    }

                    return lista;
                }
            }
        }

        /// <summary>
        /// Counts all rows of the table, returning 0 for an empty one; in SQL Server COUNT(*)
        /// returns an int, which is why the direct cast to int succeeds.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();
                    cm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1010]";
                    int count = (int)cm.ExecuteScalar();
                    cm.Connection.Close();
                    return count;
                }
            }
        }
    }
}
