/*
 * Maps rows of the SQL Server table [dbo].[SpfRegE115] to and from SpfRegE115 objects through
 * static methods. Every method except ParseSpfRegE115 opens its own connection from
 * RegraNegocio.Conexao inside using blocks, so it is disposed on return or exception.
 * ParseSpfRegE115 turns one DataRow into an object and is the shared reader for Ler and LerTodos.
 * Incluir inserts a row and returns the identity the database generated. Alterar and Excluir first
 * call Ler to confirm the ID exists, so each makes two round trips and returns false without
 * touching the table when the row is missing.
 */
using FiscalBr.EFDFiscal.BlocoE;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE115DAL
	{

		#region Parse

        /// <summary>
        /// Builds one SpfRegE115 from a row of a query that selects all table columns. ID, ID_PAI,
        /// LINHA and HASH are parsed from their text form, so these columns must hold values; a
        /// NULL in any of them makes long.Parse fail.
        /// </summary>
        public static SpfRegE115 ParseSpfRegE115(DataRow row)
        {
            // VL_INF_ADIC is the only column checked for NULL. It stays null in that case, so
            // Incluir and Alterar later write DBNull back and a missing value survives a round
            // trip.
            decimal? VL_INF_ADIC = null;
            if (!row.IsNull("VL_INF_ADIC"))
                VL_INF_ADIC = decimal.Parse(row["VL_INF_ADIC"].ToString());

            // Text columns go through ToString, which never yields null. A NULL REG, COD_INF_ADIC
            // or DESCR_COMPL_AJ therefore comes back as a non-null string, and Incluir or Alterar
            // would then write it as a value rather than DBNull.
            SpfRegE115 users = new SpfRegE115
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_INF_ADIC = row["COD_INF_ADIC"].ToString(),
                VL_INF_ADIC = VL_INF_ADIC,
                DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(),
            };



            return users;
        }
        #endregion

        #region CRUD
        /// <summary>
        /// Inserts every column except ID and returns the new ID. The passed object's ID is neither
        /// sent nor updated, so callers must use the return value.
        /// </summary>
        public static long Incluir(SpfRegE115 _SpfRegE115)
        {
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    // The connection is opened before the try, so a connection failure escapes
                    // unwrapped, while errors from the command itself get the table-name message
                    // below.
                    comm.Connection.Open();

                    try
                    {
                        // The INSERT and the SELECT run as one batch on one connection, so
                        // scope_identity() returns the identity produced by this insert.
                        // scope_identity alone is numeric and would box as decimal; CONVERT to
                        // bigint makes ExecuteScalar box a long, which the (long) cast at the
                        // return needs.
                        comm.CommandText = "INSERT INTO [dbo].[SpfRegE115]" +
                                                $"\r\n\t\t\t\t\t(" +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[ID_PAI]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[LINHA]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[HASH]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[REG]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[COD_INF_ADIC]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[VL_INF_ADIC]," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[DESCR_COMPL_AJ]" +
                                                $"\r\n\t\t\t\t\t)" +
                                                $"\r\n\t\t\t\t\tVALUES" +
                                                $"\r\n\t\t\t\t\t(" +
                                                $"\r\n\t\t\t\t\t\t@p_ID_PAI," +
                                                $"\r\n\t\t\t\t\t\t@p_LINHA," +
                                                $"\r\n\t\t\t\t\t\t@p_HASH," +
                                                $"\r\n\t\t\t\t\t\t@p_REG," +
                                                $"\r\n\t\t\t\t\t\t@p_COD_INF_ADIC," +
                                                $"\r\n\t\t\t\t\t\t@p_VL_INF_ADIC," +
                                                $"\r\n\t\t\t\t\t\t@p_DESCR_COMPL_AJ" +
                                                $"\r\n\t\t\t\t\t);" +
                                                $"\r\n\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";

                        comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.ID_PAI;
                        comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.LINHA;
                        comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.HASH;
                        // Reference-type fields map null to DBNull through the coalesce.
                        // VL_INF_ADIC is a nullable decimal, so it needs the explicit null test
                        // below: a boxed null is not DBNull.
                        comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfRegE115.REG ?? System.DBNull.Value;
                        comm.Parameters.Add("@p_COD_INF_ADIC", System.Data.SqlDbType.VarChar, 8).Value = (object)_SpfRegE115.COD_INF_ADIC ?? System.DBNull.Value;
                        comm.Parameters.Add("@p_VL_INF_ADIC", System.Data.SqlDbType.Decimal).Value = _SpfRegE115.VL_INF_ADIC == null ? System.DBNull.Value : (object)_SpfRegE115.VL_INF_ADIC;
                        comm.Parameters.Add("@p_DESCR_COMPL_AJ", System.Data.SqlDbType.VarChar, 255).Value = (object)_SpfRegE115.DESCR_COMPL_AJ ?? System.DBNull.Value;

                        // For example, if the table's last identity was 41 and it increments by
                        // one, ret is a boxed 42L and the method returns 42.
                        object ret = comm.ExecuteScalar();
                        return (long)ret;

                    }
                    catch (System.Exception ex)
                    {
                        // Wraps the failure as a plain Exception holding the table name, a
                        // Portuguese message and the original message text. The original exception
                        // object is not attached.
                        throw new System.Exception("[dbo].[SpfRegE115]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }

        }


        /// <summary>
        /// Returns the row with the given ID, or null when none exists. TOP 1 limits the result to
        /// a single row.
        /// </summary>
        public static SpfRegE115 Ler(long SpfRegE115ID)
        {
            var L = new SpfRegE115();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();

                    comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE115] WHERE [dbo].[SpfRegE115].[ID] = @p_ID";

                    comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegE115ID;

                    var da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    // Fill leaves an already open connection open, so it is closed here. The using
                    // blocks still dispose everything on return or exception.
                    conn.Close();

                    // Fill creates the result table even when no rows match, so Tables[0] exists
                    // and the empty case returns null here.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    L = ParseSpfRegE115(ds.Tables[0].Rows[0]);

                    return L;
                }
            }
        }

        /// <summary>
        /// Updates every column of the row whose ID matches the object's ID. It returns false both
        /// when Ler finds no such row and when the UPDATE affects any number of rows other than
        /// one.
        /// </summary>
        public static bool Alterar(SpfRegE115 _SpfRegE115)
        {
            // The existence check uses its own connection, so the row can change between this read
            // and the UPDATE. The ret == 1 test below still reports the actual outcome.
            if (Ler(_SpfRegE115.ID) != null)
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = $"UPDATE [dbo].[SpfRegE115]" +
                                                $"\r\n\t\t\t\t\tSET" +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[ID_PAI] = @p_ID_PAI," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[LINHA] = @p_LINHA," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[HASH] = @p_HASH," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[REG] = @p_REG," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[COD_INF_ADIC] = @p_COD_INF_ADIC," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[VL_INF_ADIC] = @p_VL_INF_ADIC," +
                                                $"\r\n\t\t\t\t\t\t[dbo].[SpfRegE115].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ" +
                                                $"\r\n\t\t\t\t\tWHERE [dbo].[SpfRegE115].[ID] = @p_ID";

                            comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.ID;
                            comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.ID_PAI;
                            comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.LINHA;
                            comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegE115.HASH;
                            comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfRegE115.REG ?? System.DBNull.Value;
                            comm.Parameters.Add("@p_COD_INF_ADIC", System.Data.SqlDbType.VarChar, 8).Value = (object)_SpfRegE115.COD_INF_ADIC ?? System.DBNull.Value;
                            comm.Parameters.Add("@p_VL_INF_ADIC", System.Data.SqlDbType.Decimal).Value = _SpfRegE115.VL_INF_ADIC == null ? System.DBNull.Value : (object)_SpfRegE115.VL_INF_ADIC;
                            comm.Parameters.Add("@p_DESCR_COMPL_AJ", System.Data.SqlDbType.VarChar, 255).Value = (object)_SpfRegE115.DESCR_COMPL_AJ ?? System.DBNull.Value;

                            int ret = comm.ExecuteNonQuery();

                            // For example, an ID present once updates 1 row and gives true. If the
                            // row was removed after the check, 0 rows are updated and the result
                            // is false.
                            return ret == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("[dbo].[SpfRegE115]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID. It returns true only when exactly one row is removed,
        /// and false when Ler finds no such row.
        /// </summary>
        public static bool Excluir(long SpfRegE115ID)
        {

            if (Ler(SpfRegE115ID) != null)
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {

                            comm.CommandText = @"DELETE FROM [dbo].[SpfRegE115] WHERE [dbo].[SpfRegE115].[ID] = @p_ID";

                            comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegE115ID;

                            int ret = comm.ExecuteNonQuery();
                            conn.Close();

                            return ret == 1 ? true : false;
                        }
                        catch (System.Exception ex)
                        {
                            // Wraps the failure in the same way as Alterar, with the same message
                            // text.
                            throw new System.Exception("[dbo].[SpfRegE115]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns every row parsed in result order, or an empty list when the table is empty or
        /// nothing matches.
        /// </summary>
        public static List<SpfRegE115> LerTodos(string whereOrder = null)
        {
            var L = new List<SpfRegE115>();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();

                    comm.CommandText = @"SELECT * FROM [dbo].[SpfRegE115]";
                    // whereOrder is appended verbatim after a space, so it must be a complete SQL
                    // clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
                    // [dbo].[SpfRegE115] WHERE ID_PAI = 5 ORDER BY LINHA.
                    if (whereOrder != null) comm.CommandText += " " + whereOrder;

                    var da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    conn.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        L.Add(ParseSpfRegE115(row));
                    }

                    return L;
                }
            }
        }


        /// <summary>
        /// Counts all rows in the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();

                    comm.CommandText = $"SELECT COUNT(*) FROM [dbo].[SpfRegE115]";

                    // COUNT(*) returns a SQL int, which ExecuteScalar boxes as Int32, so the
                    // direct cast to int is valid. An empty table returns 0.
                    var ret = (int)comm.ExecuteScalar();
                    conn.Close();

                    return ret;
                }
            }
        }
        #endregion
    }
}
