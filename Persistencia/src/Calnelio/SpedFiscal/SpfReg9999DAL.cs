/*
 * Maps rows of the SpfReg9999 table to SpfReg9999 objects and back through static create, read,
 * update, delete, list and count operations. Each database method opens its own SqlConnection from
 * the RegraNegocio.Conexao connection string and disposes it through using, so no connection or
 * transaction is shared between calls. ParseSpfReg9999 is the one row-to-object mapper, used by
 * Ler and LerTodos. Alterar and Excluir call Ler first, so an update or delete costs two round
 * trips and returns false when the ID is absent. Errors raised after the connection opens in
 * Incluir, Alterar and Excluir are rethrown as a plain Exception whose message starts with the
 * table name.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg9999DAL
    {
        /// <summary>
        /// Copies one row into a new object by column name, so the row must carry all six columns.
        /// The four Int64 columns go through ToString and Int64.Parse, so a DBNull there becomes an
        /// empty string and throws FormatException. REG and QTD_LIN become empty strings, not null,
        /// when the column is DBNull.
        /// </summary>
        public static SpfReg9999 ParseSpfReg9999(DataRow row)
        {
            SpfReg9999 m = new SpfReg9999();            
            m.ID = Int64.Parse(row["ID"].ToString());
            m.ID_PAI = Int64.Parse(row["ID_PAI"].ToString());
            m.LINHA = Int64.Parse(row["LINHA"].ToString());
            m.HASH = Int64.Parse(row["HASH"].ToString());
            m.REG = row["REG"].ToString();
            m.QTD_LIN = row["QTD_LIN"].ToString();
            return m;
        }

        public static Int64 Incluir(SpfReg9999 _SpfReg9999)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();

                    try
                    {
                        // ID is left out of the column list because the database generates it, and
                        // the trailing SELECT returns it in the same batch. The CONVERT to bigint
                        // matters because scope_identity() yields a numeric value that would
                        // arrive as a boxed Decimal and fail the Int64 unboxing cast below.
                        cmd.CommandText =
                        @"INSERT INTO [dbo].[SpfReg9999]
					(
						[dbo].[SpfReg9999].[ID_PAI],
						[dbo].[SpfReg9999].[LINHA],
						[dbo].[SpfReg9999].[HASH],
						[dbo].[SpfReg9999].[REG],
						[dbo].[SpfReg9999].[QTD_LIN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9999.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9999.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9999.HASH;
                        // A null string is sent as DBNull. The declared sizes set the parameter
                        // lengths, 4 for REG and 255 for QTD_LIN.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9999.REG != null ? _SpfReg9999.REG : (Object)DBNull.Value;
                        cmd.Parameters.Add("@p_QTD_LIN", SqlDbType.VarChar, 255).Value = _SpfReg9999.QTD_LIN != null ? _SpfReg9999.QTD_LIN : (Object)DBNull.Value;
                        Object resultado = cmd.ExecuteScalar();
                        // ExecuteScalar reads the first column of the first row, which is the new
                        // ID. That key is only returned and never written back into _SpfReg9999,
                        // so the caller must store it.
                        return (Int64)(resultado);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfReg9999]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when no row matches. SqlDataAdapter buffers
        /// the result into the DataSet before parsing, which is why the connection can be closed
        /// before the row is read.
        /// </summary>
        public static SpfReg9999 Ler(Int64 SpfReg9999ID)
        {
            SpfReg9999 m = new SpfReg9999();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg9999] WHERE [dbo].[SpfReg9999].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9999ID;
                    SqlDataAdapter ada = new SqlDataAdapter(cmd);
                    ada.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    m = ParseSpfReg9999(ds.Tables[0].Rows[0]);
                    return m;
                }
            }
        }

        /// <summary>
        /// When Ler finds no row with _SpfReg9999.ID, this returns false without running the
        /// UPDATE. Otherwise it overwrites every column except ID, and a null REG or QTD_LIN on the
        /// object sets that column to NULL.
        /// </summary>
        public static Boolean Alterar(SpfReg9999 _SpfReg9999)
        {
            if (Ler(_SpfReg9999.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText =
                            @"UPDATE [dbo].[SpfReg9999]
					SET
						[dbo].[SpfReg9999].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg9999].[LINHA] = @p_LINHA,
						[dbo].[SpfReg9999].[HASH] = @p_HASH,
						[dbo].[SpfReg9999].[REG] = @p_REG,
						[dbo].[SpfReg9999].[QTD_LIN] = @p_QTD_LIN
					WHERE [dbo].[SpfReg9999].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg9999.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg9999.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg9999.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg9999.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg9999.REG != null ? _SpfReg9999.REG : (Object)DBNull.Value;
                            cmd.Parameters.Add("@p_QTD_LIN", SqlDbType.VarChar, 255).Value = _SpfReg9999.QTD_LIN != null ? _SpfReg9999.QTD_LIN : (Object)DBNull.Value;
                            int resultado = cmd.ExecuteNonQuery();
                            // True only when exactly one row changed. If the row is deleted
                            // between the Ler check and this UPDATE, zero rows match and the
                            // result is false.
                            return (resultado == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg9999]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same existence check through Ler as Alterar, then deletes by ID and reports
        /// whether exactly one row was removed.
        /// </summary>
        public static Boolean Excluir(Int64 SpfReg9999ID)
        {
            if (Ler(SpfReg9999ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfReg9999] WHERE [dbo].[SpfReg9999].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg9999ID;
                            int resultado = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return (resultado == 1);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg9999]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// whereOrder is appended verbatim after a space, so it must be SQL that can follow the
        /// SELECT, for example "WHERE ID_PAI = 5 ORDER BY LINHA". With null, every row comes back
        /// in no guaranteed order, and an empty table yields an empty list.
        /// </summary>
        public static List<SpfReg9999> LerTodos(String whereOrder = null)
        {
            List<SpfReg9999> m = new List<SpfReg9999>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                { 
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg9999]";
                    if (whereOrder != null)
                        cmd.CommandText = cmd.CommandText + " " + whereOrder;
                    SqlDataAdapter ada = new SqlDataAdapter(cmd);
                    ada.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        var spp = ParseSpfReg9999(dr);
                        m.Add(spp);
                    }
                    return m;
                }
            }
        }

        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg9999]";
                    // COUNT(*) comes back as a SQL int, so the boxed result unboxes directly to
                    // int.
                    int res = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return res;
                }
            }
        }
    }
}
