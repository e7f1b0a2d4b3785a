/*
 * Maps rows of the [dbo].[SpfRegC700] table to SpfRegC700 objects and back, with static operations
 * to insert, read one, update, delete, list and count. Each operation opens and disposes its own
 * SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao, so no connection or state is shared
 * between calls. ParseSpfRegC700 is the row-to-object mapping used by Ler and LerTodos, and
 * Alterar and Excluir call Ler first, returning false without touching the table when the ID is
 * absent. Incluir and Alterar bind the same twelve column parameters with the same types and
 * sizes, so a column change has to be made in both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC700DAL
    {
        /// <summary>
        /// Needs a row holding every column named here, as SELECT * gives. ID, ID_PAI, LINHA and
        /// HASH go through ToString and Int64.Parse, so a DBNull there throws FormatException.
        /// DBNull in a text column becomes "" rather than null, because DBNull.ToString returns an
        /// empty string.
        /// </summary>
        public static SpfRegC700 ParseSpfRegC700(DataRow row)
        {
            // Only the two date columns keep null for DBNull. DateTime.Parse reads back the text
            // that ToString wrote, and both use the current culture.
            DateTime? DT_DOC_INI = null;
            if (!row.IsNull("DT_DOC_INI")) DT_DOC_INI = DateTime.Parse(row["DT_DOC_INI"].ToString());
            DateTime? DT_DOC_FIN = null;
            if (!row.IsNull("DT_DOC_FIN")) DT_DOC_FIN = DateTime.Parse(row["DT_DOC_FIN"].ToString());
            SpfRegC700 _SpfRegC700 = new SpfRegC700
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOD = row["COD_MOD"].ToString(),
                SER = row["SER"].ToString(),
                NRO_ORD_INI = row["NRO_ORD_INI"].ToString(),
                NRO_ORD_FIN = row["NRO_ORD_FIN"].ToString(),
                DT_DOC_INI = DT_DOC_INI,
                DT_DOC_FIN = DT_DOC_FIN,
                NOM_MEST = row["NOM_MEST"].ToString(),
                CHV_COD_DIG = row["CHV_COD_DIG"].ToString(),
            };
            return _SpfRegC700;
        }

        /// <summary>
        /// Sends every column except ID, so the table generates the key. Returns the new ID, read
        /// by the SELECT that follows the INSERT in the same batch. scope_identity only reports
        /// identities created in this scope, so a trigger that inserts into another table does not
        /// change the result.
        /// </summary>
        public static Int64 Incluir(SpfRegC700 _SpfRegC700)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // Open runs before the try, so a connection failure surfaces as the original
                    // SqlException and not as the wrapped message below.
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText =
                @"INSERT INTO [dbo].[SpfRegC700]
					(
						[dbo].[SpfRegC700].[ID_PAI],
						[dbo].[SpfRegC700].[LINHA],
						[dbo].[SpfRegC700].[HASH],
						[dbo].[SpfRegC700].[REG],
						[dbo].[SpfRegC700].[COD_MOD],
						[dbo].[SpfRegC700].[SER],
						[dbo].[SpfRegC700].[NRO_ORD_INI],
						[dbo].[SpfRegC700].[NRO_ORD_FIN],
						[dbo].[SpfRegC700].[DT_DOC_INI],
						[dbo].[SpfRegC700].[DT_DOC_FIN],
						[dbo].[SpfRegC700].[NOM_MEST],
						[dbo].[SpfRegC700].[CHV_COD_DIG]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_NRO_ORD_INI,
						@p_NRO_ORD_FIN,
						@p_DT_DOC_INI,
						@p_DT_DOC_FIN,
						@p_NOM_MEST,
						@p_CHV_COD_DIG
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.LINHA;
                        cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.HASH;
                        // A null string is sent as DBNull so the column stores NULL. The size
                        // given with each VarChar parameter (4, 2, 4, 9, 9, 33, 32) caps how much
                        // of the string is transmitted.
                        cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC700.REG != null ? (object)_SpfRegC700.REG : DBNull.Value);
                        cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = (_SpfRegC700.COD_MOD != null ? (object)_SpfRegC700.COD_MOD : DBNull.Value);
                        cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC700.SER != null ? (object)_SpfRegC700.SER : DBNull.Value);
                        cmd.Parameters.Add("@p_NRO_ORD_INI", System.Data.SqlDbType.VarChar, 9).Value = (_SpfRegC700.NRO_ORD_INI != null ? (object)_SpfRegC700.NRO_ORD_INI : DBNull.Value);
                        cmd.Parameters.Add("@p_NRO_ORD_FIN", System.Data.SqlDbType.VarChar, 9).Value = (_SpfRegC700.NRO_ORD_FIN != null ? (object)_SpfRegC700.NRO_ORD_FIN : DBNull.Value);
                        // Null dates become DBNull. The value goes as SqlDbType.Date, so any time
                        // of day is dropped.
                        cmd.Parameters.Add("@p_DT_DOC_INI", System.Data.SqlDbType.Date).Value = (_SpfRegC700.DT_DOC_INI == null ? DBNull.Value : (object)_SpfRegC700.DT_DOC_INI);
                        cmd.Parameters.Add("@p_DT_DOC_FIN", System.Data.SqlDbType.Date).Value = (_SpfRegC700.DT_DOC_FIN == null ? DBNull.Value : (object)_SpfRegC700.DT_DOC_FIN);
                        cmd.Parameters.Add("@p_NOM_MEST", System.Data.SqlDbType.VarChar, 33).Value = (_SpfRegC700.NOM_MEST != null ? (object)_SpfRegC700.NOM_MEST : DBNull.Value);
                        cmd.Parameters.Add("@p_CHV_COD_DIG", System.Data.SqlDbType.VarChar, 32).Value = (_SpfRegC700.CHV_COD_DIG != null ? (object)_SpfRegC700.CHV_COD_DIG : DBNull.Value);

                        object result = cmd.ExecuteScalar();
                        // CONVERT to bigint is what lets the boxed value unbox straight to Int64.
                        // scope_identity alone returns numeric, which would come back as decimal
                        // and make this cast throw.
                        return (Int64)result;
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the try, a failed cast included, is rethrown as a
                        // plain Exception. It carries only the original message text after the
                        // table prefix.
                        throw new Exception("[dbo].[SpfRegC700]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when no row has the given ID. TOP 1 limits the result to a single row. The
        /// adapter fills through the connection already opened above.
        /// </summary>
        public static SpfRegC700 Ler(Int64 SpfRegC700ID)
        {
            SpfRegC700 _SpfRegC700 = new SpfRegC700();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                    @"SELECT TOP 1 * FROM [dbo].[SpfRegC700] WHERE [dbo].[SpfRegC700].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC700ID;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // Fill always creates Tables[0] for a SELECT, even when it returns no rows, so
                    // checking the row count is enough.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    _SpfRegC700 = ParseSpfRegC700(ds.Tables[0].Rows[0]);
                    return _SpfRegC700;
                }
            }
        }

        /// <summary>
        /// Returns false without running UPDATE when Ler finds no row with this ID. Otherwise it
        /// returns true only when exactly one row changed. ID is used only in the WHERE clause, so
        /// it is never rewritten. The existence check and the update run on separate connections
        /// without a transaction. If the row is deleted in between, the UPDATE affects 0 rows and
        /// the method returns false.
        /// </summary>
        public static bool Alterar(SpfRegC700 _SpfRegC700)
        {
            if (Ler(_SpfRegC700.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
                    @"UPDATE [dbo].[SpfRegC700]
					SET
						[dbo].[SpfRegC700].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC700].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC700].[HASH] = @p_HASH,
						[dbo].[SpfRegC700].[REG] = @p_REG,
						[dbo].[SpfRegC700].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC700].[SER] = @p_SER,
						[dbo].[SpfRegC700].[NRO_ORD_INI] = @p_NRO_ORD_INI,
						[dbo].[SpfRegC700].[NRO_ORD_FIN] = @p_NRO_ORD_FIN,
						[dbo].[SpfRegC700].[DT_DOC_INI] = @p_DT_DOC_INI,
						[dbo].[SpfRegC700].[DT_DOC_FIN] = @p_DT_DOC_FIN,
						[dbo].[SpfRegC700].[NOM_MEST] = @p_NOM_MEST,
						[dbo].[SpfRegC700].[CHV_COD_DIG] = @p_CHV_COD_DIG
					WHERE [dbo].[SpfRegC700].[ID] = @p_ID";
                            // Parameters are bound by name, so adding @p_ID first and the column
                            // parameters after it does not depend on their order in the SQL.
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.ID;
                            cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.LINHA;
                            cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC700.HASH;
                            cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC700.REG != null ? (object)_SpfRegC700.REG : DBNull.Value);
                            cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = (_SpfRegC700.COD_MOD != null ? (object)_SpfRegC700.COD_MOD : DBNull.Value);
                            cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC700.SER != null ? (object)_SpfRegC700.SER : DBNull.Value);
                            cmd.Parameters.Add("@p_NRO_ORD_INI", System.Data.SqlDbType.VarChar, 9).Value = (_SpfRegC700.NRO_ORD_INI != null ? (object)_SpfRegC700.NRO_ORD_INI : DBNull.Value);
                            cmd.Parameters.Add("@p_NRO_ORD_FIN", System.Data.SqlDbType.VarChar, 9).Value = (_SpfRegC700.NRO_ORD_FIN != null ? (object)_SpfRegC700.NRO_ORD_FIN : DBNull.Value);
                            cmd.Parameters.Add("@p_DT_DOC_INI", System.Data.SqlDbType.Date).Value = (_SpfRegC700.DT_DOC_INI == null ? DBNull.Value : (object)_SpfRegC700.DT_DOC_INI);
                            cmd.Parameters.Add("@p_DT_DOC_FIN", System.Data.SqlDbType.Date).Value = (_SpfRegC700.DT_DOC_FIN == null ? DBNull.Value : (object)_SpfRegC700.DT_DOC_FIN);
                            cmd.Parameters.Add("@p_NOM_MEST", System.Data.SqlDbType.VarChar, 33).Value = (_SpfRegC700.NOM_MEST != null ? (object)_SpfRegC700.NOM_MEST : DBNull.Value);
                            cmd.Parameters.Add("@p_CHV_COD_DIG", System.Data.SqlDbType.VarChar, 32).Value = (_SpfRegC700.CHV_COD_DIG != null ? (object)_SpfRegC700.CHV_COD_DIG : DBNull.Value);

                            int result = cmd.ExecuteNonQuery();
                            return (result == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC700]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same check-then-act pattern as Alterar: false for a missing ID, true only when
        /// exactly one row is deleted. Exceptions raised after Open are wrapped the same way as in
        /// Alterar.
        /// </summary>
        public static bool Excluir(Int64 SpfRegC700ID)
        {
            if (Ler(SpfRegC700ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
                                @"DELETE FROM [dbo].[SpfRegC700] WHERE [dbo].[SpfRegC700].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC700ID;

                            Int32 result = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return (result == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC700]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Appends whereOrder after a single space, exactly as given, so it must be a complete SQL
        /// tail such as "WHERE ID_PAI = 5 ORDER BY LINHA". No parameters are bound for it. With
        /// null the whole table is read. When nothing matches, the result is an empty list, never
        /// null.
        /// </summary>
        public static List<SpfRegC700> LerTodos(string whereOrder = null)
        {
            List<SpfRegC700> listSpfRegC700 = new List<SpfRegC700>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                    @"SELECT * FROM [dbo].[SpfRegC700]";
                    // An empty string still passes this check, and it only adds a trailing space
                    // to the query.
                    if (whereOrder != null) cmd.CommandText += @" " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // Rows are parsed in the order the query returns them, so any ordering has to
                    // come from whereOrder.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        listSpfRegC700.Add(ParseSpfRegC700(row));
                    }
                    return listSpfRegC700;
                }
            }
        }

        /// <summary>
        /// Counts every row in the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                    @"SELECT COUNT(*) FROM [dbo].[SpfRegC700]";
                    // COUNT(*) returns an int in SQL Server, so the boxed value unboxes directly
                    // to int. Casting it to long instead would throw.
                    int result = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return result;
                }
            }
        }
    }
}
