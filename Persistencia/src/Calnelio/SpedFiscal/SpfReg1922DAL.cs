/*
 * Moves rows of the SpfReg1922 table to and from SpfReg1922 objects through static insert, read,
 * update, delete, list and count methods. Every method opens a fresh SqlConnection from
 * RegraNegocio.Conexao and disposes it at the end of its using block, so calls share no connection
 * or transaction. Rows read by Ler and LerTodos pass through ParseSpfReg1922. Alterar and Excluir
 * depend on Ler for their existence check, and Incluir returns the identity that the database
 * generated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SPED = FiscalBr.EFDFiscal;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1922DAL
    {
        /// <summary>
        /// Every text column is read through ToString, so a DBNull becomes an empty string. After
        /// Ler followed by Alterar, a column that held NULL therefore holds ''. A DBNull in ID,
        /// ID_PAI, LINHA or HASH makes long.Parse throw FormatException.
        /// </summary>
        public static SpfReg1922 ParseSpfReg1922(DataRow row)
        {
            SpfReg1922 _SpfReg1922 = new SpfReg1922()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                NUM_DA = row["NUM_DA"].ToString(),
                NUM_PROC = row["NUM_PROC"].ToString(),
                IND_PROC = row["IND_PROC"].ToString(),
                PROCESSO = row["PROCESSO"].ToString(),
                TXT_COMPL = row["TXT_COMPL"].ToString(),
            };
            return _SpfReg1922;
        }

        /// <summary>
        /// Writes every column except ID and returns the ID created for the new row. The passed
        /// object is not updated with that ID.
        /// </summary>
        public static long Incluir(SpfReg1922 _SpfReg1922)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    // Failures are rethrown as a plain Exception carrying the table tag and the
                    // original message text only, without the original as InnerException.
                    try
                    {
                        // The trailing SELECT returns scope_identity() converted to bigint.
                        // ExecuteScalar therefore yields a boxed long, which the (long) unboxing
                        // below requires; an unconverted numeric would box as decimal and the cast
                        // would throw InvalidCastException.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1922]
					(
						[dbo].[SpfReg1922].[ID_PAI],
						[dbo].[SpfReg1922].[LINHA],
						[dbo].[SpfReg1922].[HASH],
						[dbo].[SpfReg1922].[REG],
						[dbo].[SpfReg1922].[NUM_DA],
						[dbo].[SpfReg1922].[NUM_PROC],
						[dbo].[SpfReg1922].[IND_PROC],
						[dbo].[SpfReg1922].[PROCESSO],
						[dbo].[SpfReg1922].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DA,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1922.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1922.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1922.HASH;
                        // Each null string property is sent as DBNull, so the column receives
                        // NULL. PROCESSO built by the SpfReg1922 constructor is an empty string
                        // and is stored as ''.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1922.REG == null) ? (Object)DBNull.Value : _SpfReg1922.REG;
                        cmd.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfReg1922.NUM_DA == null) ? (Object)DBNull.Value : _SpfReg1922.NUM_DA;
                        cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfReg1922.NUM_PROC == null) ? (Object)DBNull.Value : _SpfReg1922.NUM_PROC;
                        cmd.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfReg1922.IND_PROC == null) ? (Object)DBNull.Value : _SpfReg1922.IND_PROC;
                        cmd.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfReg1922.PROCESSO == null) ? (Object)DBNull.Value : _SpfReg1922.PROCESSO;
                        cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfReg1922.TXT_COMPL == null) ? (Object)DBNull.Value : _SpfReg1922.TXT_COMPL;

                        Object autoId = cmd.ExecuteScalar();
                        return (long)autoId;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfReg1922]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the single row with the given ID, or null when the query finds none. The object
        /// created up front never reaches the caller.
        /// </summary>
        public static SpfReg1922 Ler(long SpfReg1922ID)
        {
            SpfReg1922 _SpfReg1922 = new SpfReg1922();

            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1922] WHERE [dbo].[SpfReg1922].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1922ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // The adapter keeps an already open connection open, so it is closed
                    // explicitly here before the rows are parsed.
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // Fill creates Tables[0] from the result schema even when no row matched, so
                    // checking the row count is enough to choose null.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfReg1922 = ParseSpfReg1922(ds.Tables[0].Rows[0]);

                    return _SpfReg1922;
                }
            }
        }

        /// <summary>
        /// Updates the row matching the object's ID and returns true only when exactly one row
        /// changed. The existence check is a separate query on its own connection. A row deleted
        /// after that check makes the UPDATE affect 0 rows, and the method returns false.
        /// </summary>
        public static bool Alterar(SpfReg1922 _SpfReg1922)
        {
            if (SpfReg1922DAL.Ler(_SpfReg1922.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfReg1922]
					SET
						[dbo].[SpfReg1922].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1922].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1922].[HASH] = @p_HASH,
						[dbo].[SpfReg1922].[REG] = @p_REG,
						[dbo].[SpfReg1922].[NUM_DA] = @p_NUM_DA,
						[dbo].[SpfReg1922].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfReg1922].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfReg1922].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfReg1922].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfReg1922].[ID] = @p_ID";
                            // ID only selects the row. All nine other columns are replaced by the
                            // object's values, with nulls written as NULL.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1922.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1922.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1922.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1922.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1922.REG == null) ? (Object)DBNull.Value : _SpfReg1922.REG;
                            cmd.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = (_SpfReg1922.NUM_DA == null) ? (Object)DBNull.Value : _SpfReg1922.NUM_DA;
                            cmd.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfReg1922.NUM_PROC == null) ? (Object)DBNull.Value : _SpfReg1922.NUM_PROC;
                            cmd.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfReg1922.IND_PROC == null) ? (Object)DBNull.Value : _SpfReg1922.IND_PROC;
                            cmd.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfReg1922.PROCESSO == null) ? (Object)DBNull.Value : _SpfReg1922.PROCESSO;
                            cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfReg1922.TXT_COMPL == null) ? (Object)DBNull.Value : _SpfReg1922.TXT_COMPL;

                            int ret = cmd.ExecuteNonQuery();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1922]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true only when the DELETE removed exactly one row. An ID that Ler does not find
        /// returns false and issues no DELETE.
        /// </summary>
        public static bool Excluir(long SpfReg1922ID)
        {
            if (SpfReg1922DAL.Ler(SpfReg1922ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1922] WHERE [dbo].[SpfReg1922].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1922ID;

                            int ret = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1922]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns every matching row as an object, or an empty list when there is none. whereOrder
        /// is added unchanged after one space and must be valid SQL, for example "WHERE ID_PAI = 7
        /// ORDER BY LINHA". Without it, the order is whatever the server returns.
        /// </summary>
        public static List<SpfReg1922> LerTodos(String whereOrder = null)
        {
            List<SpfReg1922> _SpfReg1922s = new List<SpfReg1922>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1922]";
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _SpfReg1922s.Add(ParseSpfReg1922(row));
                    }
                    return _SpfReg1922s;
                }
            }
        }

        /// <summary>
        /// COUNT(*) returns a SQL int, so ExecuteScalar yields a boxed Int32 and the (int) unboxing
        /// matches it.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1922]";
                    int count = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
