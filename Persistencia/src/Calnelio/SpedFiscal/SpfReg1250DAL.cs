/*
 * Maps rows of the SpfReg1250 table to SpfReg1250 objects and back, with static create, read,
 * update, delete, list and count operations. Every method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it at the end, so no connection or
 * transaction is shared between calls. ParseSpfReg1250 is the only row-to-object path, and both
 * Ler and LerTodos use it. Alterar and Excluir call Ler first, so each of them makes two round
 * trips. Insert and update use the same parameter mapping, in which null properties are sent as
 * DBNull.
 */
using Modelo;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1250DAL
    {
        #region Métodos
        /// <summary>
        /// Builds a SpfReg1250 from a row that must contain every column named below; if a column
        /// is missing, the indexer throws. The five decimal amounts stay null when the cell is
        /// DBNull. Otherwise the cell is turned into text and parsed back, so both steps use the
        /// current culture.
        /// </summary>
        public static SpfReg1250 ParseSpfReg1250(System.Data.DataRow row)
        {
            decimal? VL_CREDITO_ICMS_OP = null;
            if (!row.IsNull("VL_CREDITO_ICMS_OP"))
                VL_CREDITO_ICMS_OP = decimal.Parse(row["VL_CREDITO_ICMS_OP"].ToString());
            decimal? VL_ICMS_ST_REST = null;
            if (!row.IsNull("VL_ICMS_ST_REST"))
                VL_ICMS_ST_REST = decimal.Parse(row["VL_ICMS_ST_REST"].ToString());
            decimal? VL_FCP_ST_REST = null;
            if (!row.IsNull("VL_FCP_ST_REST"))
                VL_FCP_ST_REST = decimal.Parse(row["VL_FCP_ST_REST"].ToString());
            decimal? VL_ICMS_ST_COMPL = null;
            if (!row.IsNull("VL_ICMS_ST_COMPL"))
                VL_ICMS_ST_COMPL = decimal.Parse(row["VL_ICMS_ST_COMPL"].ToString());
            decimal? VL_FCP_ST_COMPL = null;
            if (!row.IsNull("VL_FCP_ST_COMPL"))
                VL_FCP_ST_COMPL = decimal.Parse(row["VL_FCP_ST_COMPL"].ToString());
            SpfReg1250 obj = new SpfReg1250
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                VL_CREDITO_ICMS_OP = VL_CREDITO_ICMS_OP,
                VL_ICMS_ST_REST = VL_ICMS_ST_REST,
                VL_FCP_ST_REST = VL_FCP_ST_REST,
                VL_ICMS_ST_COMPL = VL_ICMS_ST_COMPL,
                VL_FCP_ST_COMPL = VL_FCP_ST_COMPL,
            };
            return obj;
        }

        /// <summary>
        /// Inserts the object and returns the ID that the database generated. The ID property of
        /// the argument is ignored and is not updated, so callers must use the return value.
        /// </summary>
        public static long Incluir(SpfReg1250 _SpfReg1250)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    try
                    {
                        // ID is left out of the column list because the batch reads it back with
                        // scope_identity(). The CONVERT to bigint matters: scope_identity()
                        // returns numeric, which would arrive as decimal and make the (long) unbox
                        // below throw InvalidCastException.
                        comm.CommandText = @"INSERT INTO [dbo].[SpfReg1250]
					(
						[dbo].[SpfReg1250].[ID_PAI],
						[dbo].[SpfReg1250].[LINHA],
						[dbo].[SpfReg1250].[HASH],
						[dbo].[SpfReg1250].[REG],
						[dbo].[SpfReg1250].[VL_CREDITO_ICMS_OP],
						[dbo].[SpfReg1250].[VL_ICMS_ST_REST],
						[dbo].[SpfReg1250].[VL_FCP_ST_REST],
						[dbo].[SpfReg1250].[VL_ICMS_ST_COMPL],
						[dbo].[SpfReg1250].[VL_FCP_ST_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_CREDITO_ICMS_OP,
						@p_VL_ICMS_ST_REST,
						@p_VL_FCP_ST_REST,
						@p_VL_ICMS_ST_COMPL,
						@p_VL_FCP_ST_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

                        comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.ID_PAI;
                        comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.LINHA;
                        comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.HASH;
                        // Null values are sent as DBNull.Value because a parameter whose Value is
                        // null counts as not supplied, and the command then fails. Casting a
                        // nullable decimal with no value to object gives null, which is what each
                        // test checks. REG is declared as varchar with length 4.
                        comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = ((object)_SpfReg1250.REG) == null ? DBNull.Value : (object)_SpfReg1250.REG;
                        comm.Parameters.Add("@p_VL_CREDITO_ICMS_OP", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_CREDITO_ICMS_OP) == null ? DBNull.Value : (object)_SpfReg1250.VL_CREDITO_ICMS_OP;
                        comm.Parameters.Add("@p_VL_ICMS_ST_REST", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_ICMS_ST_REST) == null ? DBNull.Value : (object)_SpfReg1250.VL_ICMS_ST_REST;
                        comm.Parameters.Add("@p_VL_FCP_ST_REST", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_FCP_ST_REST) == null ? DBNull.Value : (object)_SpfReg1250.VL_FCP_ST_REST;
                        comm.Parameters.Add("@p_VL_ICMS_ST_COMPL", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_ICMS_ST_COMPL) == null ? DBNull.Value : (object)_SpfReg1250.VL_ICMS_ST_COMPL;
                        comm.Parameters.Add("@p_VL_FCP_ST_COMPL", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_FCP_ST_COMPL) == null ? DBNull.Value : (object)_SpfReg1250.VL_FCP_ST_COMPL;

                        object obid = comm.ExecuteScalar();
                        return (long)obid;
                    }
                    catch (Exception ex)
                    {
                        // Any failure after the connection has opened, including the cast of the
                        // returned ID, is rethrown as a plain Exception that carries only the
                        // original message text. The original exception is not attached as an
                        // inner exception, so its type and stack are not kept.
                        throw new Exception("[dbo].[SpfReg1250]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when there is none. TOP 1 keeps the result to
        /// a single row.
        /// </summary>
        public static SpfReg1250 Ler(long SpfReg1250ID)
        {
            SpfReg1250 obj = new SpfReg1250();
            System.Data.DataSet ds = new System.Data.DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1250] WHERE [dbo].[SpfReg1250].[ID] = @p_ID";
                    comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1250ID;
                    SqlDataAdapter da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    // The connection is closed before parsing. The using blocks would also release
                    // it, so this only ends the database work earlier.
                    comm.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    obj = ParseSpfReg1250(ds.Tables[0].Rows[0]);
                    return obj;
                }
            }
        }

        /// <summary>
        /// Updates every column except ID in the row whose ID matches the argument. It returns
        /// false without issuing the UPDATE when Ler finds no such row. Otherwise it returns true
        /// only if exactly one row changed, so an ID matching two rows would also give false.
        /// </summary>
        public static bool Alterar(SpfReg1250 _SpfReg1250)
        {
            if (Ler(_SpfReg1250.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = @"UPDATE [dbo].[SpfReg1250]
					SET
						[dbo].[SpfReg1250].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1250].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1250].[HASH] = @p_HASH,
						[dbo].[SpfReg1250].[REG] = @p_REG,
						[dbo].[SpfReg1250].[VL_CREDITO_ICMS_OP] = @p_VL_CREDITO_ICMS_OP,
						[dbo].[SpfReg1250].[VL_ICMS_ST_REST] = @p_VL_ICMS_ST_REST,
						[dbo].[SpfReg1250].[VL_FCP_ST_REST] = @p_VL_FCP_ST_REST,
						[dbo].[SpfReg1250].[VL_ICMS_ST_COMPL] = @p_VL_ICMS_ST_COMPL,
						[dbo].[SpfReg1250].[VL_FCP_ST_COMPL] = @p_VL_FCP_ST_COMPL
					WHERE [dbo].[SpfReg1250].[ID] = @p_ID";
                            // @p_ID only feeds the WHERE clause; the ID column itself is never
                            // rewritten.
                            comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.ID;
                            comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.ID_PAI;
                            comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.LINHA;
                            comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1250.HASH;
                            comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = ((object)_SpfReg1250.REG) == null ? DBNull.Value : (object)_SpfReg1250.REG;
                            comm.Parameters.Add("@p_VL_CREDITO_ICMS_OP", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_CREDITO_ICMS_OP) == null ? DBNull.Value : (object)_SpfReg1250.VL_CREDITO_ICMS_OP;
                            comm.Parameters.Add("@p_VL_ICMS_ST_REST", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_ICMS_ST_REST) == null ? DBNull.Value : (object)_SpfReg1250.VL_ICMS_ST_REST;
                            comm.Parameters.Add("@p_VL_FCP_ST_REST", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_FCP_ST_REST) == null ? DBNull.Value : (object)_SpfReg1250.VL_FCP_ST_REST;
                            comm.Parameters.Add("@p_VL_ICMS_ST_COMPL", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_ICMS_ST_COMPL) == null ? DBNull.Value : (object)_SpfReg1250.VL_ICMS_ST_COMPL;
                            comm.Parameters.Add("@p_VL_FCP_ST_COMPL", System.Data.SqlDbType.Decimal).Value = ((object)_SpfReg1250.VL_FCP_ST_COMPL) == null ? DBNull.Value : (object)_SpfReg1250.VL_FCP_ST_COMPL;

                            int result = comm.ExecuteNonQuery();
                            return result == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1250]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes by ID after the same existence check as Alterar. It returns false when Ler
        /// returns null, and otherwise true only when the DELETE affected exactly one row. Errors
        /// are wrapped in the same way as in Incluir.
        /// </summary>
        public static bool Excluir(long SpfReg1250ID)
        {
            if (Ler(SpfReg1250ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = "DELETE FROM [dbo].[SpfReg1250] WHERE [dbo].[SpfReg1250].[ID] = @p_ID";
                            comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1250ID;
                            int result = comm.ExecuteNonQuery();
                            comm.Connection.Close();
                            return result == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1250]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row as a new list, each one parsed by ParseSpfReg1250; an empty table
        /// gives an empty list, never null. A non-null whereOrder is appended as raw SQL text after
        /// one space, so it must be a complete clause, such as WHERE and/or ORDER BY, built by the
        /// caller.
        /// </summary>
        public static List<SpfReg1250> LerTodos(string whereOrder = null)
        {
            List<SpfReg1250> lSpfReg1250 = new List<SpfReg1250>();
            System.Data.DataSet ds = new System.Data.DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = @"SELECT * FROM [dbo].[SpfReg1250]";
                    if (whereOrder != null) comm.CommandText += $" {whereOrder}";
                    SqlDataAdapter da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    comm.Connection.Close();
                    foreach (System.Data.DataRow dr in ds.Tables[0].Rows)
                    {
                        lSpfReg1250.Add(ParseSpfReg1250(dr));
                    }
                    return lSpfReg1250;
                }
            }
        }

        /// <summary>
        /// Counts all rows in the table with no filter. COUNT(*) yields a SQL int, which is why the
        /// scalar can be unboxed straight to int.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1250]";
                    int result = (int)comm.ExecuteScalar();
                    comm.Connection.Close();
                    return result;
                }
            }
        }
        #endregion
    }
}
