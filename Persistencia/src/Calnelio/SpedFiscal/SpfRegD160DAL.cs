/*
 * Maps rows of the SpfRegD160 table to SpfRegD160 objects and back. Each static method opens its
 * own SqlConnection from RegraNegocio.Conexao, runs one parameterized statement, and disposes the
 * connection when the using block ends. Reads fill a DataSet through SqlDataAdapter, and
 * ParseSpfRegD160 turns each row into an object. Alterar and Excluir first call Ler on a separate
 * connection and return false without touching the table when the ID is absent. Incluir never
 * sends the object's ID, so callers must take the new key from its return value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Stateless static data-access class; every call is independent and shares nothing but the
    /// connection string.
    /// </summary>
    public class SpfRegD160DAL
    {
        
        /// <summary>
        /// Integer columns go through ToString and Int64.Parse, so a NULL in ID, ID_PAI, LINHA or
        /// HASH makes this throw; a NULL in a string column arrives as DBNull, whose ToString
        /// yields an empty string rather than null.
        /// </summary>
        public static SpfRegD160 ParseSpfRegD160(DataRow row)
        {
            SpfRegD160 objSpfRegD160 = new SpfRegD160 
            {
                ID = Int64.Parse(row["ID"].ToString()), 
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), 
                LINHA = Int64.Parse(row["LINHA"].ToString()), 
                HASH = Int64.Parse(row["HASH"].ToString()), 
                REG = row["REG"].ToString(), 
                DESPACHO = row["DESPACHO"].ToString(), 
                CNPJ_CPF_REM = row["CNPJ_CPF_REM"].ToString(), 
                IE_REM = row["IE_REM"].ToString(), 
                COD_MUN_ORI = row["COD_MUN_ORI"].ToString(), 
                CNPJ_CPF_DEST = row["CNPJ_CPF_DEST"].ToString(), 
                IE_DEST = row["IE_DEST"].ToString(), 
                COD_MUN_DEST = row["COD_MUN_DEST"].ToString()
            };
            return objSpfRegD160;
        }


        /// <summary>
        /// Inserts every column except ID and returns the identity value the table generated for
        /// the new row.
        /// </summary>
        public static Int64 Incluir(SpfRegD160 _SpfRegD160)
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
				    // The connection is opened before the try block, so a failure to connect
				    // escapes as the raw SqlException rather than the wrapped message below.
				    cmd.Connection.Open();

                    try
                    {
                        // The trailing SELECT runs in the same batch, so scope_identity returns
                        // the ID created by this INSERT only; CONVERT to bigint makes
                        // ExecuteScalar yield a boxed Int64 that the cast below can unbox
                        // directly.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD160]
					(
						[dbo].[SpfRegD160].[ID_PAI],
						[dbo].[SpfRegD160].[LINHA],
						[dbo].[SpfRegD160].[HASH],
						[dbo].[SpfRegD160].[REG],
						[dbo].[SpfRegD160].[DESPACHO],
						[dbo].[SpfRegD160].[CNPJ_CPF_REM],
						[dbo].[SpfRegD160].[IE_REM],
						[dbo].[SpfRegD160].[COD_MUN_ORI],
						[dbo].[SpfRegD160].[CNPJ_CPF_DEST],
						[dbo].[SpfRegD160].[IE_DEST],
						[dbo].[SpfRegD160].[COD_MUN_DEST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DESPACHO,
						@p_CNPJ_CPF_REM,
						@p_IE_REM,
						@p_COD_MUN_ORI,
						@p_CNPJ_CPF_DEST,
						@p_IE_DEST,
						@p_COD_MUN_DEST
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD160.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD160.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD160.HASH;
                        // A null string is sent as DBNull so the column stores NULL; the declared
                        // VarChar sizes (4, 255, 14, 7) bound how many characters are transmitted
                        // for each value.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD160.REG == null ? DBNull.Value : _SpfRegD160.REG;
                        cmd.Parameters.Add("@p_DESPACHO", SqlDbType.VarChar, 255).Value = _SpfRegD160.DESPACHO == null ? DBNull.Value : _SpfRegD160.DESPACHO;
                        cmd.Parameters.Add("@p_CNPJ_CPF_REM", SqlDbType.VarChar, 14).Value = _SpfRegD160.CNPJ_CPF_REM == null ? DBNull.Value : _SpfRegD160.CNPJ_CPF_REM;
                        cmd.Parameters.Add("@p_IE_REM", SqlDbType.VarChar, 14).Value = _SpfRegD160.IE_REM == null ? DBNull.Value : _SpfRegD160.IE_REM;
                        cmd.Parameters.Add("@p_COD_MUN_ORI", SqlDbType.VarChar, 7).Value = _SpfRegD160.COD_MUN_ORI == null ? DBNull.Value : _SpfRegD160.COD_MUN_ORI;
                        cmd.Parameters.Add("@p_CNPJ_CPF_DEST", SqlDbType.VarChar, 14).Value = _SpfRegD160.CNPJ_CPF_DEST == null ? DBNull.Value : _SpfRegD160.CNPJ_CPF_DEST;
                        cmd.Parameters.Add("@p_IE_DEST", SqlDbType.VarChar, 14).Value = _SpfRegD160.IE_DEST == null ? DBNull.Value : _SpfRegD160.IE_DEST;
                        cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = _SpfRegD160.COD_MUN_DEST == null ? DBNull.Value : _SpfRegD160.COD_MUN_DEST;

                        // The object's ID property is left unchanged here; only the returned value
                        // holds the new key.
                        Object resultado = cmd.ExecuteScalar();

                        return (Int64) resultado;
                    }
                    catch (Exception ex)
                    {
                        // Any failure is rethrown as a plain Exception whose text carries the
                        // original message; the original exception object is not attached.
                        throw new Exception("[dbo].[SpfRegD160]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }


        /// <summary>
        /// Looks up one row by primary key and returns it parsed, or null when no row has that ID.
        /// </summary>
        public static SpfRegD160 Ler(Int64 SpfRegD160ID)
        {
            SpfRegD160 objSpfRegD160 = new SpfRegD160();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
					cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD160] WHERE [dbo].[SpfRegD160].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD160ID;

                    var da = new SqlDataAdapter(cmd);
                    // Fill runs the query and loads the result into the DataSet's first table,
                    // which the code below reads.
                    da.Fill(ds);
                    cmd.Connection.Close();

                    if (ds.Tables[0].Rows.Count == 0)
					{
						return null;
					}

                    objSpfRegD160 = ParseSpfRegD160(ds.Tables[0].Rows[0]);
                    return objSpfRegD160;
                }
            }
        }


        /// <summary>
        /// Overwrites every column except ID for the row whose ID matches the object's, returning
        /// true only when exactly one row changed.
        /// </summary>
        public static Boolean Alterar(SpfRegD160 _SpfRegD160)
        {
            // The existence check uses its own connection and query; if the row is missing, the
            // method skips the UPDATE and returns false.
            if (Ler(_SpfRegD160.ID) != null)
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
							@"UPDATE [dbo].[SpfRegD160]
					SET
						[dbo].[SpfRegD160].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD160].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD160].[HASH] = @p_HASH,
						[dbo].[SpfRegD160].[REG] = @p_REG,
						[dbo].[SpfRegD160].[DESPACHO] = @p_DESPACHO,
						[dbo].[SpfRegD160].[CNPJ_CPF_REM] = @p_CNPJ_CPF_REM,
						[dbo].[SpfRegD160].[IE_REM] = @p_IE_REM,
						[dbo].[SpfRegD160].[COD_MUN_ORI] = @p_COD_MUN_ORI,
						[dbo].[SpfRegD160].[CNPJ_CPF_DEST] = @p_CNPJ_CPF_DEST,
						[dbo].[SpfRegD160].[IE_DEST] = @p_IE_DEST,
						[dbo].[SpfRegD160].[COD_MUN_DEST] = @p_COD_MUN_DEST
					WHERE [dbo].[SpfRegD160].[ID] = @p_ID";

                            // ID is bound only for the WHERE clause, so the key itself is never
                            // rewritten.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD160.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD160.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD160.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD160.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD160.REG == null ? DBNull.Value : _SpfRegD160.REG;
                            cmd.Parameters.Add("@p_DESPACHO", SqlDbType.VarChar, 255).Value = _SpfRegD160.DESPACHO == null ? DBNull.Value : _SpfRegD160.DESPACHO;
                            cmd.Parameters.Add("@p_CNPJ_CPF_REM", SqlDbType.VarChar, 14).Value = _SpfRegD160.CNPJ_CPF_REM == null ? DBNull.Value : _SpfRegD160.CNPJ_CPF_REM;
                            cmd.Parameters.Add("@p_IE_REM", SqlDbType.VarChar, 14).Value = _SpfRegD160.IE_REM == null ? DBNull.Value : _SpfRegD160.IE_REM;
                            cmd.Parameters.Add("@p_COD_MUN_ORI", SqlDbType.VarChar, 7).Value = _SpfRegD160.COD_MUN_ORI == null ? DBNull.Value : _SpfRegD160.COD_MUN_ORI;
                            cmd.Parameters.Add("@p_CNPJ_CPF_DEST", SqlDbType.VarChar, 14).Value = _SpfRegD160.CNPJ_CPF_DEST == null ? DBNull.Value : _SpfRegD160.CNPJ_CPF_DEST;
                            cmd.Parameters.Add("@p_IE_DEST", SqlDbType.VarChar, 14).Value = _SpfRegD160.IE_DEST == null ? DBNull.Value : _SpfRegD160.IE_DEST;
                            cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = _SpfRegD160.COD_MUN_DEST == null ? DBNull.Value : _SpfRegD160.COD_MUN_DEST;

                            int resultado = cmd.ExecuteNonQuery();

                            // Zero affected rows, for example if the row was deleted between the
                            // check and the UPDATE, yields false instead of an exception.
                            return (resultado == 1 ? true : false);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD160]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Deletes the row with the given ID; returns false when Ler finds no such row, otherwise
        /// true only if exactly one row was removed.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegD160ID)
        {
            if (Ler(SpfRegD160ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
						cmd.Connection.Open();

                        try 
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD160] WHERE [dbo].[SpfRegD160].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD160ID;

                            int resultado = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            return (resultado == 1 ? true : false);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD160]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Returns all rows, or an empty list when the table has none; whereOrder is appended
        /// verbatim after a space, so a value like "WHERE ID_PAI = 5 ORDER BY LINHA" produces
        /// "SELECT * FROM [dbo].[SpfRegD160] WHERE ID_PAI = 5 ORDER BY LINHA".
        /// </summary>
        public static List<SpfRegD160> LerTodos(string whereOrder = null)
        {
            List<SpfRegD160> lstSpfRegD160 = new List<SpfRegD160>();
            DataSet ds = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
					cmd.Connection.Open();

                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD160]";

                    // Only null skips the suffix; an empty string still appends a lone space,
                    // which leaves the query unchanged in meaning.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    var da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // Each row is parsed in result order, so any ORDER BY in whereOrder carries
                    // through to the list.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        lstSpfRegD160.Add(ParseSpfRegD160(dr));
                    }

                    return lstSpfRegD160;
                }
            }
        }


        /// <summary>
        /// Returns the total number of rows in the table.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
					cmd.Connection.Open();

                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD160]";

                    // COUNT(*) yields a SQL int, which ExecuteScalar returns as a boxed Int32,
                    // matching this cast.
                    Int32 count = (Int32) cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    return count;
                }
            }
        }
    }
}
