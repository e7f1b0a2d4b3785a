/*
 * Maps rows of the [dbo].[SpfRegC790] table to SpfRegC790 objects and back, using static ADO.NET
 * calls against the connection string in Modelo.Configuracao.RegraNegocio.Conexao. Every method
 * opens its own SqlConnection inside using blocks, so no connection or transaction is shared
 * between calls. Reads fill a DataSet through SqlDataAdapter, and ParseSpfRegC790 turns each row
 * into an object. Writes bind every column as a typed parameter and send DBNull for null strings
 * and decimals. Alterar and Excluir call Ler first and return false without touching the table
 * when the ID is not found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.Data.SqlClient;
using System.Data.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC790DAL
    {
        /// <summary>
        /// Builds an object from a row that must carry every column of the table by name, so any
        /// SELECT that feeds it needs the full column set; Ler and LerTodos use SELECT *. The seven
        /// decimal columns keep database nulls as null. The four long columns are parsed with
        /// long.Parse with no null check, so a null there reaches long.Parse as empty text and
        /// throws FormatException.
        /// </summary>
        public static SpfRegC790 ParseSpfRegC790(DataRow row)
        {
            // Para campos nulos do banco, inicializa o tipo primitivo como nulo.
            decimal? ALIQ_ICMS = null;
            // Each value is turned into text and parsed back under the same current culture, so a
            // stored 18.00 comes back as 18.00 with its scale kept.
            if (!row.IsNull("ALIQ_ICMS")) ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
            decimal? VL_OPR = null;
            if (!row.IsNull("VL_OPR")) VL_OPR = decimal.Parse(row["VL_OPR"].ToString());
            decimal? VL_BC_ICMS = null;
            if (!row.IsNull("VL_BC_ICMS")) VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
            decimal? VL_ICMS = null;
            if (!row.IsNull("VL_ICMS")) VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
            decimal? VL_BC_ICMS_ST = null;
            if (!row.IsNull("VL_BC_ICMS_ST")) VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
            decimal? VL_ICMS_ST = null;
            if (!row.IsNull("VL_ICMS_ST")) VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
            decimal? VL_RED_BC = null;
            if (!row.IsNull("VL_RED_BC")) VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());

            // The string columns are read with ToString and no null check, so a database null does
            // not arrive here as a C# null, unlike the decimals above.
            SpfRegC790 _SpfRegC790 = new SpfRegC790
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),
                ALIQ_ICMS = ALIQ_ICMS,
                VL_OPR = VL_OPR,
                VL_BC_ICMS = VL_BC_ICMS,
                VL_ICMS = VL_ICMS,
                VL_BC_ICMS_ST = VL_BC_ICMS_ST,
                VL_ICMS_ST = VL_ICMS_ST,
                VL_RED_BC = VL_RED_BC,
                COD_OBS = row["COD_OBS"].ToString()
            };

            return _SpfRegC790;
        }

        /// <summary>
        /// Inserts one row and returns the ID the database generated for it. The object's own ID is
        /// not sent, so any value it holds is ignored.
        /// </summary>
        public static long Incluir(SpfRegC790 _SpfRegC790)
        {
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    // The connection is opened before the try, so a failure to connect reaches the
                    // caller as the original exception, while failures inside the try are wrapped.
                    command.Connection.Open();

                    try
                    {
                        // Both statements run as one batch on this command, so scope_identity()
                        // returns the identity created by this INSERT. CONVERT to bigint makes
                        // ExecuteScalar return a boxed long, which the cast below needs.
                        command.CommandText =   @"INSERT INTO [dbo].[SpfRegC790]
					(
						[dbo].[SpfRegC790].[ID_PAI],
						[dbo].[SpfRegC790].[LINHA],
						[dbo].[SpfRegC790].[HASH],
						[dbo].[SpfRegC790].[REG],
						[dbo].[SpfRegC790].[CST_ICMS],
						[dbo].[SpfRegC790].[CFOP],
						[dbo].[SpfRegC790].[ALIQ_ICMS],
						[dbo].[SpfRegC790].[VL_OPR],
						[dbo].[SpfRegC790].[VL_BC_ICMS],
						[dbo].[SpfRegC790].[VL_ICMS],
						[dbo].[SpfRegC790].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC790].[VL_ICMS_ST],
						[dbo].[SpfRegC790].[VL_RED_BC],
						[dbo].[SpfRegC790].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

                        command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC790.ID_PAI;
                        command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC790.LINHA;
                        command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC790.HASH;
                        // String columns are sent as NVarChar with sizes 4, 3, 4 and 6 for REG,
                        // CST_ICMS, CFOP and COD_OBS, and a null property becomes DBNull.
                        command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC790.REG != null ? _SpfRegC790.REG : (object)DBNull.Value;
                        command.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC790.CST_ICMS != null ? _SpfRegC790.CST_ICMS : (object)DBNull.Value;
                        command.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC790.CFOP != null ? _SpfRegC790.CFOP : (object)DBNull.Value;
                        // Decimal parameters get no precision or scale here. A null nullable value
                        // is replaced by DBNull; otherwise the boxed decimal is sent.
                        command.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.ALIQ_ICMS == null ? (object)DBNull.Value : _SpfRegC790.ALIQ_ICMS;
                        command.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC790.VL_OPR == null ? (object)DBNull.Value : _SpfRegC790.VL_OPR;
                        command.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.VL_BC_ICMS == null ? (object)DBNull.Value : _SpfRegC790.VL_BC_ICMS;
                        command.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.VL_ICMS == null ? (object)DBNull.Value : _SpfRegC790.VL_ICMS;
                        command.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC790.VL_BC_ICMS_ST == null ? (object)DBNull.Value : _SpfRegC790.VL_BC_ICMS_ST;
                        command.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC790.VL_ICMS_ST == null ? (object)DBNull.Value : _SpfRegC790.VL_ICMS_ST;
                        command.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC790.VL_RED_BC == null ? (object)DBNull.Value : _SpfRegC790.VL_RED_BC;
                        command.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC790.COD_OBS != null ? _SpfRegC790.COD_OBS : (object)DBNull.Value;

                        Object retorno = command.ExecuteScalar();

                        // The unboxing cast needs exactly a long, and a null result makes it
                        // throw. The catch below wraps that case too.
                        return (long)retorno;

                    }
                    catch (Exception erro)
                    {
                        // Only the inner message is kept, because the new exception gets no
                        // InnerException. Callers see a plain Exception whose text is this prefix,
                        // a line break and the original message.
                        throw new Exception("[dbo].[SpfRegC790]DAL - Falha na inclusão no banco. \n" + erro.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID parsed into an object, or null when no row matches.
        /// </summary>
        public static SpfRegC790 Ler(long SpfRegC790ID)
        {
            SpfRegC790 _SpfRegC790 = new SpfRegC790();
            DataSet dataSet = new DataSet();

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC790] WHERE [dbo].[SpfRegC790].[ID] = @p_ID";
                    command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC790ID;
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
                    // Fill loads the result into a new DataTable at Tables[0], and with TOP 1 that
                    // table holds at most one row.
                    dataAdapter.Fill(dataSet);
                    command.Connection.Close();

                    if (dataSet.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfRegC790 = ParseSpfRegC790(dataSet.Tables[0].Rows[0]);
                    return _SpfRegC790;
                }
            }
        }

        /// <summary>
        /// Updates every column of the row whose ID equals the object's ID and returns true only
        /// when exactly one row changed. It first reads the row through Ler on a separate
        /// connection, so a missing ID returns false without running the UPDATE. A row removed
        /// between the two calls leaves ExecuteNonQuery at 0, which also returns false.
        /// </summary>
        public static bool Alterar(SpfRegC790 _SpfRegC790)
        {
            if (Ler(_SpfRegC790.ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();

                        try
                        {
                            command.CommandText =   @"UPDATE [dbo].[SpfRegC790]
					SET
						[dbo].[SpfRegC790].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC790].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC790].[HASH] = @p_HASH,
						[dbo].[SpfRegC790].[REG] = @p_REG,
						[dbo].[SpfRegC790].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC790].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC790].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC790].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC790].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC790].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC790].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC790].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC790].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC790].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC790].[ID] = @p_ID";

                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC790.ID;
                            command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC790.ID_PAI;
                            command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC790.LINHA;
                            command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC790.HASH;
                            command.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC790.REG != null ? _SpfRegC790.REG : (object)DBNull.Value;
                            command.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC790.CST_ICMS != null ? _SpfRegC790.CST_ICMS : (object)DBNull.Value;
                            command.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC790.CFOP != null ? _SpfRegC790.CFOP : (object)DBNull.Value;
                            command.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.ALIQ_ICMS == null ? (object)DBNull.Value : _SpfRegC790.ALIQ_ICMS;
                            command.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC790.VL_OPR == null ? (object)DBNull.Value : _SpfRegC790.VL_OPR;
                            command.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.VL_BC_ICMS == null ? (object)DBNull.Value : _SpfRegC790.VL_BC_ICMS;
                            command.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC790.VL_ICMS == null ? (object)DBNull.Value : _SpfRegC790.VL_ICMS;
                            command.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC790.VL_BC_ICMS_ST == null ? (object)DBNull.Value : _SpfRegC790.VL_BC_ICMS_ST;
                            command.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC790.VL_ICMS_ST == null ? (object)DBNull.Value : _SpfRegC790.VL_ICMS_ST;
                            command.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = _SpfRegC790.VL_RED_BC == null ? (object)DBNull.Value : _SpfRegC790.VL_RED_BC;
                            command.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC790.COD_OBS != null ? _SpfRegC790.COD_OBS : (object)DBNull.Value;

                            int retorno = command.ExecuteNonQuery();

                            return (retorno == 1 ? true : false);

                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfRegC790]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID after Ler confirms that it exists. Returns false for
        /// an unknown ID and true only when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC790ID)
        {
            if (Ler(SpfRegC790ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        try
                        {
                            command.CommandText = "DELETE FROM [dbo].[SpfRegC790] WHERE [dbo].[SpfRegC790].[ID] = @p_ID";
                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC790ID;
                            int retorno = command.ExecuteNonQuery();
                            command.Connection.Close();
                            return (retorno == 1 ? true : false);

                        }
                        catch (Exception erro)
                        {
                            throw new Exception("[dbo].[SpfRegC790]DAL - Falha na alteração no banco. \n" + erro.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads all rows, or a subset when whereOrder is given. The text is appended after a
        /// single space, so it must be a complete SQL clause such as WHERE ID_PAI = 5 ORDER BY
        /// LINHA, giving SELECT * FROM [dbo].[SpfRegC790] WHERE ID_PAI = 5 ORDER BY LINHA. An empty
        /// result returns an empty list, never null.
        /// </summary>
        public static List<SpfRegC790> LerTodos(string whereOrder = null)
        {
            List<SpfRegC790> _SpfRegC790List = new List<SpfRegC790>();
            DataSet dataSet = new DataSet();

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT * FROM [dbo].[SpfRegC790]";
                    if (whereOrder != null)
                        command.CommandText += " " + whereOrder;
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(command);
                    dataAdapter.Fill(dataSet);
                    command.Connection.Close();


                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        _SpfRegC790List.Add(ParseSpfRegC790(row));
                    }


                    return _SpfRegC790List;
                }
            }
        }


        /// <summary>
        /// Returns the number of rows in the whole table. COUNT(*) yields an SQL int, which
        /// ExecuteScalar boxes as Int32, so the direct cast works. Unlike the write methods, errors
        /// here are not wrapped.
        /// </summary>
        public static int LerCount()
        {

            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC790]";
                    int retorno = (int)command.ExecuteScalar();
                    command.Connection.Close();
                    return retorno;
                }
            }

        }
    }
}
