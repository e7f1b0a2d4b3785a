/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC610] to SpfRegC610 objects and back through
 * static create, read, update, delete, list and count methods. Each public method opens its own
 * SqlConnection from the shared connection string and disposes it on exit, so no connection or
 * transaction spans two calls. Reads fill a DataSet and hand each DataRow to ParseSpfRegC610.
 * Writes bind each property to a typed parameter and turn null into DBNull. Alterar and Excluir
 * first call Ler to check that the ID exists, and return false without touching the table when it
 * does not.
 */
using Microsoft.Data.SqlClient;
using Persistencia.Calnelio.SpedFiscal;
using System;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// The class has no fields and every method is static, so calls share nothing but the database.
    /// </summary>
    public class SpfRegC610DAL
    {
        /// <summary>
        /// Builds a SpfRegC610 from one row; the row must contain every column read below, or the
        /// indexer throws. Nullable decimal columns become null on DBNull. ID, ID_PAI, LINHA and
        /// HASH are parsed without a check, so a DBNull there reaches long.Parse as an empty string
        /// and throws a FormatException.
        /// </summary>
        public static SpfRegC610 ParseSpfRegC610(System.Data.DataRow row)
        {
            decimal? nullQTD;
            nullQTD = null;
            // Each decimal goes through ToString and then decimal.Parse, both under the current
            // culture, so the text written and the text read use the same separators. The same
            // pattern repeats for each nullable decimal below.
            if (row["QTD"] != System.DBNull.Value) { nullQTD = decimal.Parse(row["QTD"].ToString()); }
            decimal? nullVL_ITEM;
            nullVL_ITEM = null;
            if (row["VL_ITEM"] != System.DBNull.Value) { nullVL_ITEM = decimal.Parse(row["VL_ITEM"].ToString()); }
            decimal? nullVL_DESC;
            nullVL_DESC = null;
            if (row["VL_DESC"] != System.DBNull.Value) { nullVL_DESC = decimal.Parse(row["VL_DESC"].ToString()); }
            decimal? nullALIQ_ICMS;
            nullALIQ_ICMS = null;
            if (row["ALIQ_ICMS"] != System.DBNull.Value) { nullALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString()); }
            decimal? nullVL_BC_ICMS;
            nullVL_BC_ICMS = null;
            if (row["VL_BC_ICMS"] != System.DBNull.Value) { nullVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString()); }
            decimal? nullVL_ICMS;
            nullVL_ICMS = null;
            if (row["VL_ICMS"] != System.DBNull.Value) { nullVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString()); }
            decimal? nullVL_BC_ICMS_ST;
            nullVL_BC_ICMS_ST = null;
            if (row["VL_BC_ICMS_ST"] != System.DBNull.Value) { nullVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString()); }
            decimal? nullVL_ICMS_ST;
            nullVL_ICMS_ST = null;
            if (row["VL_ICMS_ST"] != System.DBNull.Value) { nullVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString()); }
            decimal? nullVL_PIS;
            nullVL_PIS = null;
            if (row["VL_PIS"] != System.DBNull.Value) { nullVL_PIS = decimal.Parse(row["VL_PIS"].ToString()); }
            decimal? nullVL_COFINS;
            nullVL_COFINS = null;
            if (row["VL_COFINS"] != System.DBNull.Value) { nullVL_COFINS = decimal.Parse(row["VL_COFINS"].ToString()); }
            // String columns are copied with ToString, and DBNull.ToString returns an empty
            // string. A NULL text column therefore comes back as "" rather than null, and passing
            // that object to Incluir or Alterar stores an empty string instead of NULL.
            SpfRegC610 _SpfRegC610 = new SpfRegC610()
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_CLASS = row["COD_CLASS"].ToString(),
                COD_ITEM = row["COD_ITEM"].ToString(),
                QTD = nullQTD,
                UNID = row["UNID"].ToString(),
                VL_ITEM = nullVL_ITEM,
                VL_DESC = nullVL_DESC,
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),
                ALIQ_ICMS = nullALIQ_ICMS,
                VL_BC_ICMS = nullVL_BC_ICMS,
                VL_ICMS = nullVL_ICMS,
                VL_BC_ICMS_ST = nullVL_BC_ICMS_ST,
                VL_ICMS_ST = nullVL_ICMS_ST,
                VL_PIS = nullVL_PIS,
                VL_COFINS = nullVL_COFINS,
                COD_CTA = row["COD_CTA"].ToString()
            };
            return _SpfRegC610;
        }


        /// <summary>
        /// Inserts one row from the object's properties and returns the ID the database assigned.
        /// The object's own ID is neither sent nor updated, so the caller must keep the returned
        /// value if it needs it.
        /// </summary>
        public static long Incluir( SpfRegC610 _SpfRegC610 )
        { 
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    // The connection is opened before the try, so a failure to connect reaches the
                    // caller as the raw exception rather than the wrapped message below.
                    cmd.Connection.Open();
                    try
                    {
                        // The INSERT and a SELECT of scope_identity run as one batch, so the value
                        // returned is the identity produced by this insert in this scope, not one
                        // from a trigger or another session. CONVERT turns its numeric result into
                        // bigint so that it unboxes as long.
                        cmd.CommandText =
                @"INSERT INTO [dbo].[SpfRegC610]
					(
						[dbo].[SpfRegC610].[ID_PAI],
						[dbo].[SpfRegC610].[LINHA],
						[dbo].[SpfRegC610].[HASH],
						[dbo].[SpfRegC610].[REG],
						[dbo].[SpfRegC610].[COD_CLASS],
						[dbo].[SpfRegC610].[COD_ITEM],
						[dbo].[SpfRegC610].[QTD],
						[dbo].[SpfRegC610].[UNID],
						[dbo].[SpfRegC610].[VL_ITEM],
						[dbo].[SpfRegC610].[VL_DESC],
						[dbo].[SpfRegC610].[CST_ICMS],
						[dbo].[SpfRegC610].[CFOP],
						[dbo].[SpfRegC610].[ALIQ_ICMS],
						[dbo].[SpfRegC610].[VL_BC_ICMS],
						[dbo].[SpfRegC610].[VL_ICMS],
						[dbo].[SpfRegC610].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC610].[VL_ICMS_ST],
						[dbo].[SpfRegC610].[VL_PIS],
						[dbo].[SpfRegC610].[VL_COFINS],
						[dbo].[SpfRegC610].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_CLASS,
						@p_COD_ITEM,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";
                        cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.LINHA;
                        cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.HASH;
                        // Each string parameter gets DBNull when the property is null; the cast to
                        // object gives both branches of the conditional one type.
                        cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.REG != null ? _SpfRegC610.REG : (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_COD_CLASS", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.COD_CLASS != null ? _SpfRegC610.COD_CLASS : (object)System.DBNull.Value;
                        // Size sets the declared length of the parameter, here 60 characters; a
                        // longer string is truncated to that length when it is sent.
                        cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NChar, 60).Value = _SpfRegC610.COD_ITEM != null ? _SpfRegC610.COD_ITEM : (object)System.DBNull.Value;
                        // Nullable decimals send DBNull when they have no value and the boxed
                        // decimal otherwise; no precision or scale is set on these parameters.
                        cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.QTD == null ? System.DBNull.Value : (object)_SpfRegC610.QTD;
                        cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.NChar, 6).Value = _SpfRegC610.UNID != null ? _SpfRegC610.UNID : (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ITEM == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ITEM;
                        cmd.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_DESC == null ? System.DBNull.Value : (object)_SpfRegC610.VL_DESC;
                        cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.NChar, 3).Value = _SpfRegC610.CST_ICMS != null ? _SpfRegC610.CST_ICMS : (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.CFOP != null ? _SpfRegC610.CFOP : (object)System.DBNull.Value;
                        cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.ALIQ_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.ALIQ_ICMS;
                        cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_BC_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_BC_ICMS;
                        cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ICMS;
                        cmd.Parameters.Add("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_BC_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegC610.VL_BC_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_PIS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_PIS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_PIS;
                        cmd.Parameters.Add("@p_VL_COFINS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_COFINS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_COFINS;
                        cmd.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.NChar, 255).Value = _SpfRegC610.COD_CTA != null ? _SpfRegC610.COD_CTA : (object)System.DBNull.Value;

                        System.Object executeScalar = cmd.ExecuteScalar();
                        // ExecuteScalar returns the first column of the first row, which is the
                        // converted identity. If no identity was generated it would be DBNull, and
                        // the unboxing cast would throw an InvalidCastException that the catch
                        // below wraps.
                        return (long)executeScalar;

                    }
                    catch (System.Exception excp)
                    {
                        // Any failure after opening, from the statement or from the cast, is
                        // rethrown as a plain Exception whose message is this prefix, a newline
                        // and the original message. Callers see only that text, not the original
                        // exception type.
                        throw new System.Exception("[dbo].[SpfRegC610]DAL - Falha na inclusão no banco. \n" + excp.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the row with the given ID and returns it parsed, or null when no row matches.
        /// Alterar and Excluir use the null result as an existence test.
        /// </summary>
        public static SpfRegC610 Ler( long SpfRegC610ID )
        {
            SpfRegC610   _SpfRegC610   = new SpfRegC610();
            System.Data.DataSet dtsSpfRegC610 = new System.Data.DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                @"SELECT TOP 1 * FROM [dbo].[SpfRegC610] WHERE [dbo].[SpfRegC610].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC610ID;

                    SqlDataAdapter sqlAdapt = new SqlDataAdapter(cmd);
                    // Fill creates a table in the DataSet from the result set, even when the query
                    // returns no rows, so Tables[0] can be read below.
                    sqlAdapt.Fill(dtsSpfRegC610);

                    cmd.Connection.Close();
                    // An ID with no row returns null rather than an empty object, so the
                    // SpfRegC610 created above is discarded.
                    if (dtsSpfRegC610.Tables[0].Rows.Count == 0){  return null;  }

                    _SpfRegC610 = ParseSpfRegC610(dtsSpfRegC610.Tables[0].Rows[0]);

                    return _SpfRegC610;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches the object's ID and returns true
        /// when exactly one row changed. This costs two round trips. Ler first confirms the row
        /// exists and parses it, so a row with a NULL long column makes this method throw before
        /// any update. When the row is missing, the method returns false without running the
        /// UPDATE.
        /// </summary>
        public static bool Alterar(SpfRegC610 _SpfRegC610 )
        {
            if (Ler(_SpfRegC610.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    { 
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            // The SET list covers every column except ID, so properties left null
                            // or unset on the object overwrite the stored values. To keep the
                            // other fields, load the row with Ler and change only the fields
                            // needed before calling this.
                            cmd.CommandText =
                        @"UPDATE [dbo].[SpfRegC610]
					SET
						[dbo].[SpfRegC610].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC610].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC610].[HASH] = @p_HASH,
						[dbo].[SpfRegC610].[REG] = @p_REG,
						[dbo].[SpfRegC610].[COD_CLASS] = @p_COD_CLASS,
						[dbo].[SpfRegC610].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC610].[QTD] = @p_QTD,
						[dbo].[SpfRegC610].[UNID] = @p_UNID,
						[dbo].[SpfRegC610].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegC610].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC610].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC610].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC610].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC610].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC610].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC610].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC610].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC610].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC610].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC610].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegC610].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.ID;

                            cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.LINHA;
                            cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC610.HASH;
                            cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.REG != null ? _SpfRegC610.REG : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_COD_CLASS", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.COD_CLASS != null ? _SpfRegC610.COD_CLASS : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.NChar, 60).Value = _SpfRegC610.COD_ITEM != null ? _SpfRegC610.COD_ITEM : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_QTD", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.QTD == null ? System.DBNull.Value : (object)_SpfRegC610.QTD;
                            cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.NChar, 6).Value = _SpfRegC610.UNID != null ? _SpfRegC610.UNID : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_VL_ITEM", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ITEM == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ITEM;
                            cmd.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_DESC == null ? System.DBNull.Value : (object)_SpfRegC610.VL_DESC;
                            cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.NChar, 3).Value = _SpfRegC610.CST_ICMS != null ? _SpfRegC610.CST_ICMS : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.NChar, 4).Value = _SpfRegC610.CFOP != null ? _SpfRegC610.CFOP : (object)System.DBNull.Value;
                            cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.ALIQ_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.ALIQ_ICMS;
                            cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_BC_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_BC_ICMS;
                            cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ICMS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ICMS;
                            cmd.Parameters.Add("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_BC_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegC610.VL_BC_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_ICMS_ST == null ? System.DBNull.Value : (object)_SpfRegC610.VL_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_PIS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_PIS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_PIS;
                            cmd.Parameters.Add("@p_VL_COFINS", System.Data.SqlDbType.Decimal).Value = _SpfRegC610.VL_COFINS == null ? System.DBNull.Value : (object)_SpfRegC610.VL_COFINS;
                            cmd.Parameters.Add("@p_COD_CTA", System.Data.SqlDbType.NChar, 255).Value = _SpfRegC610.COD_CTA != null ? _SpfRegC610.COD_CTA : (object)System.DBNull.Value;

                            int executeNonQuery = cmd.ExecuteNonQuery();
                            // If the row was deleted between the Ler check and this UPDATE, zero
                            // rows are affected and the result is false.
                            return executeNonQuery == 1 ? true : false;

                        }
                        catch (System.Exception excp)
                        {
                            throw new System.Exception("[dbo].[SpfRegC610]DAL - Falha na alteração no banco. \n" + excp.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID and returns true when exactly one row was removed.
        /// Like Alterar, it first calls Ler: a missing ID returns false without running the DELETE,
        /// and a row that fails to parse makes the call throw.
        /// </summary>
        public static bool Excluir(long SpfRegC610ID)
        {
            if (Ler(SpfRegC610ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();
                        try
                        {
                            cmd.CommandText =
                        @"DELETE FROM [dbo].[SpfRegC610] WHERE [dbo].[SpfRegC610].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC610ID;

                            int executeNonQuery = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            // A row removed by another session after the Ler check gives zero
                            // affected rows and false.
                            return executeNonQuery == 1 ? true : false;

                        }
                        catch (System.Exception excp)
                        {
                            // Wrapped the same way as in Incluir: only the message of the original
                            // exception reaches the caller.
                            throw new System.Exception("[dbo].[SpfRegC610]DAL - Falha na alteração no banco. \n" + excp.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the table's rows as objects, in whatever order the server gives unless
        /// whereOrder sets one. An empty table gives an empty list, not null.
        /// </summary>
        public static List<SpfRegC610> LerTodos(string whereOrder = null)
        {
            List<SpfRegC610> _SpfRegC610_c = new List<SpfRegC610>();
            System.Data.DataSet dtsSpfRegC610 = new System.Data.DataSet();
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                @"SELECT * FROM [dbo].[SpfRegC610]";

                    // whereOrder is raw SQL appended after one space, so it must be a complete
                    // clause using real column names. For example, "WHERE ID_PAI = 7 ORDER BY
                    // LINHA" yields SELECT * FROM [dbo].[SpfRegC610] WHERE ID_PAI = 7 ORDER BY
                    // LINHA. An empty string only adds a trailing space and returns every row.
                    if (whereOrder != null) { cmd.CommandText += " " + whereOrder; }

                    SqlDataAdapter sqlAdapt = new SqlDataAdapter(cmd);
                    sqlAdapt.Fill(dtsSpfRegC610);

                    cmd.Connection.Close();

                    // Each row goes through ParseSpfRegC610, so a single row with a NULL long
                    // column makes the whole call throw and return nothing.
                    foreach (System.Data.DataRow row in dtsSpfRegC610.Tables[0].Rows)
                    {
                        _SpfRegC610_c.Add(ParseSpfRegC610(row));
                    }

                    return _SpfRegC610_c;
                }
            }
        }

        /// <summary>
        /// Counts every row in the table with no filter, so the result can differ from the size of
        /// a filtered LerTodos list.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC610]";

                    System.Object executeScalar = cmd.ExecuteScalar();
                    cmd.Connection.Close();

                    // COUNT(*) yields a SQL int, which ExecuteScalar boxes as Int32, so the
                    // unboxing cast to int matches exactly.
                    return (int)executeScalar;
                }
            }
        }
    }
}
