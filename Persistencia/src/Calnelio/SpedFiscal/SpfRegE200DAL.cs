/*
 * Maps rows of the [dbo].[SpfRegE200] table to and from SpfRegE200 objects through static ADO.NET
 * methods, each of which opens its own SqlConnection from RegraNegocio.Conexao and disposes it on
 * exit. ParseSpfRegE200 is the one row-to-object step shared by Ler and LerTodos, so a column
 * change there affects both reads. Incluir and Alterar bind the same seven columns as parameters,
 * and ID is never written. Alterar and Excluir first call Ler on a separate connection and skip
 * the write when the row is absent, so each costs two round trips and the check and the write do
 * not share a transaction.
 */
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegE200DAL
    {
        /// <summary>
        /// Builds an object from one row that must contain every column read below; indexing a
        /// DataRow by a column name it lacks throws ArgumentException.
        /// </summary>
        public static SpfRegE200 ParseSpfRegE200(DataRow row)
        {
            // The date is parsed from the value's string form, so the round trip depends on the
            // current culture; only DBNull becomes null.
            DateTime? DT_INI = null;
            if (!row.IsNull("DT_INI")) DT_INI = DateTime.Parse(row["DT_INI"].ToString());

            DateTime? DT_FIN = null;
            if (!row.IsNull("DT_FIN")) DT_FIN = DateTime.Parse(row["DT_FIN"].ToString());

            // ID, ID_PAI, LINHA and HASH go through long.Parse of ToString, so a DBNull in any of
            // them yields an empty string and a FormatException; REG and UF use ToString directly,
            // so a DBNull there becomes an empty string, not null.
            var SpfRegE200 = new SpfRegE200()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(), UF = row["UF"].ToString(), 
                DT_INI = DT_INI, 
                DT_FIN = DT_FIN, 
            };
            return SpfRegE200;
        }

        /// <summary>
        /// Inserts the object and returns the identity value generated for the new row; the
        /// object's own ID is neither sent nor updated here.
        /// </summary>
        public static long Incluir(SpfRegE200 _SpfRegE200)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    // Open sits outside the try, so connection failures reach the caller
                    // unwrapped.
                    comm.Connection.Open();

                    try
                    {
                        // scope_identity returns numeric, so the CONVERT to bigint makes
                        // ExecuteScalar hand back a boxed long that the (long) cast can unbox; a
                        // boxed decimal would throw InvalidCastException there.
                        comm.CommandText =
                            @"INSERT INTO [dbo].[SpfRegE200]
					(
						[dbo].[SpfRegE200].[ID_PAI],
						[dbo].[SpfRegE200].[LINHA],
						[dbo].[SpfRegE200].[HASH],
						[dbo].[SpfRegE200].[REG],
						[dbo].[SpfRegE200].[UF],
						[dbo].[SpfRegE200].[DT_INI],
						[dbo].[SpfRegE200].[DT_FIN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UF,
						@p_DT_INI,
						@p_DT_FIN
					);
					SELECT CONVERT(bigint, scope_identity())";

                        comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE200.ID_PAI;

                        comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE200.LINHA;

                        comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE200.HASH;

                        // The declared sizes cap REG at 4 and UF at 2 characters, and SqlClient
                        // truncates longer input to that size; a null string is sent as DBNull.
                        comm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE200.REG != null) ? _SpfRegE200.REG : (object)DBNull.Value;

                        comm.Parameters.Add("@p_UF", SqlDbType.NVarChar, 2).Value = (_SpfRegE200.UF != null) ? _SpfRegE200.UF : (object)DBNull.Value;

                        // A DateTime with a value is sent as-is, and SqlDbType.Date keeps only its
                        // date part, so a time of day is dropped on the server.
                        comm.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (_SpfRegE200.DT_INI == null) ? (object)DBNull.Value : _SpfRegE200.DT_INI;

                        comm.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (_SpfRegE200.DT_FIN == null) ? (object)DBNull.Value : _SpfRegE200.DT_FIN;

                        object retorno = comm.ExecuteScalar();
                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        // Only ex.Message is carried into the new exception, so the original type
                        // and stack trace are not attached.
                        throw new Exception("[dbo].[SpfRegE200]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Método que retorna um objeto cheio do tipo SpfRegE200 
        /// </summary>
        public static SpfRegE200 Ler(long SpfRegE200ID)
        {
            var SpfRegE200 = new SpfRegE200();
         
            var ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    // TOP 1 limits the result to a single row matched by ID.
                    comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE200] " +
                        "WHERE [dbo].[SpfRegE200].[ID] = @p_ID";
                    comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE200ID;
                    var da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    comm.Connection.Close();
                    // Returns null rather than throwing when no row has this ID; Alterar and
                    // Excluir use that null as their existence check.
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    SpfRegE200 = ParseSpfRegE200(ds.Tables[0].Rows[0]);
                    return SpfRegE200;
                }
            }
        }

        /// <summary>
        /// Method Alterar - Altera um registro do tipo SpfRegE200
        /// </summary>
        public static bool Alterar(SpfRegE200 _SpfRegE200)
        {
            // Existence check through Ler; a missing ID returns false without touching the table.
            if (Ler(_SpfRegE200.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText =
                                @"UPDATE [dbo].[SpfRegE200]
					SET
						[dbo].[SpfRegE200].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE200].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE200].[HASH] = @p_HASH,
						[dbo].[SpfRegE200].[REG] = @p_REG,
						[dbo].[SpfRegE200].[UF] = @p_UF,
						[dbo].[SpfRegE200].[DT_INI] = @p_DT_INI,
						[dbo].[SpfRegE200].[DT_FIN] = @p_DT_FIN
					WHERE [dbo].[SpfRegE200].[ID] = @p_ID";

                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE200.ID;

                            comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE200.ID_PAI;

                            comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE200.LINHA;

                            comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE200.HASH;

                            comm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegE200.REG != null) ? _SpfRegE200.REG : (object)DBNull.Value;

                            comm.Parameters.Add("@p_UF", SqlDbType.NVarChar, 2).Value = (_SpfRegE200.UF != null) ? _SpfRegE200.UF : (object)DBNull.Value;

                            comm.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (_SpfRegE200.DT_INI == null) ? (object)DBNull.Value : _SpfRegE200.DT_INI;

                            comm.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (_SpfRegE200.DT_FIN == null) ? (object)DBNull.Value : _SpfRegE200.DT_FIN;

                            int rows = comm.ExecuteNonQuery();
                            // True only when exactly one row changed; if the row was deleted
                            // between the check and this update, zero rows are affected and the
                            // result is false.
                            return (rows == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE200]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // Reached only when Ler found no row for the ID.
            return false;

        }

        /// <summary>
        /// Método de excluir o registro do tipo SpfRegE200 
        /// </summary>
        public static bool Excluir(long SpfRegE200ID)
        {
            // Same pre-check as Alterar: an unknown ID returns false without running the DELETE.
            if (Ler(SpfRegE200ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand comm = new SqlCommand())
                    {
                        comm.Connection = conn;
                        comm.Connection.Open();
                        try
                        {
                            comm.CommandText = "DELETE FROM [dbo].[SpfRegE200] WHERE [dbo].[SpfRegE200].[ID] = @p_ID";
                            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE200ID;
                            int rows = comm.ExecuteNonQuery(); 
                            comm.Connection.Close();
                            // Exactly one deleted row counts as success; zero rows, as when
                            // another caller removed it after the check, gives false.
                            return (rows == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegE200]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads every row when whereOrder is null; otherwise the text is appended verbatim after a
        /// space, so it must be a complete SQL tail such as "WHERE ID_PAI = 5 ORDER BY LINHA", and
        /// any values in it are not parameterized.
        /// </summary>
        public static List<SpfRegE200> LerTodos(string whereOrder = null)
        {
            var SpfRegE200s = new List<SpfRegE200>();
          
            var ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = "SELECT * FROM [dbo].[SpfRegE200]";
                    if (whereOrder != null)
                        comm.CommandText += " " + whereOrder;
                    var da = new SqlDataAdapter(comm);
                    da.Fill(ds);
                    comm.Connection.Close();
                    // An empty result yields an empty list, never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        SpfRegE200s.Add(ParseSpfRegE200(row));
                    }
                    return SpfRegE200s;
                }
            }
        }

        public static int LerCount()
        {
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var comm = new SqlCommand())
                {
                    comm.Connection = conn;
                    comm.Connection.Open();
                    comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE200]";
                    // COUNT(*) returns int, so the direct unbox to int matches the returned type.
                    var retorno = (int)comm.ExecuteScalar();
                    comm.Connection.Close();
                    return retorno;
                }
            }

        }
    }
}
