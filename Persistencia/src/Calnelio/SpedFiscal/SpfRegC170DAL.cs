/*
 * Maps rows of the [dbo].[SpfRegC170] SQL Server table to SpfRegC170 objects and back, with an
 * insert, a read by ID, a full update, a delete, a filtered listing and a row count. Every method
 * is static and opens its own SqlConnection from RegraNegocio.Conexao inside a using block, so no
 * connection or transaction is shared between calls. Reads fill a DataSet through a SqlDataAdapter
 * and then hand each DataRow to ParseSpfRegC170. Writes bind each column as a typed parameter,
 * sending DBNull for null strings and for empty nullable decimals. Alterar and Excluir first call
 * Ler to confirm the ID exists, and they return false without touching the table when it does not.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Declares no fields, so each call keeps all of its state in locals and a new connection.
    /// </summary>
    public class SpfRegC170DAL
    {
        /// <summary>
        /// Builds a SpfRegC170 from one DataRow whose column names match the table, and both Ler
        /// and LerTodos use it. Each numeric cell is formatted with ToString and then parsed back,
        /// and both steps use the current culture, so the value round-trips. For example, a decimal
        /// 12.5 becomes "12,5" under a comma-decimal culture and parses back to 12.5. A column name
        /// that is missing from the row throws ArgumentException from IsNull or from the indexer.
        /// </summary>
        public static SpfRegC170 ParseSpfRegC170(DataRow row)
        {
// Each nullable decimal starts as null and is parsed only when the cell is not DBNull. A NULL
// column therefore stays null on the object. Without this check, decimal.Parse would receive the
// empty string that DBNull.ToString() yields and would throw FormatException.
decimal? varQTD = null;
            if (!row.IsNull("QTD")) varQTD = decimal.Parse(row["QTD"].ToString());
decimal? varVL_ITEM = null;
            if (!row.IsNull("VL_ITEM")) varVL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
decimal? varVL_DESC = null;
            if (!row.IsNull("VL_DESC")) varVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
decimal? varVL_BC_ICMS = null;
            if (!row.IsNull("VL_BC_ICMS")) varVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
decimal? varALIQ_ICMS = null;
            if (!row.IsNull("ALIQ_ICMS")) varALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
decimal? varVL_ICMS = null;
            if (!row.IsNull("VL_ICMS")) varVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
decimal? varVL_BC_ICMS_ST = null;
            if (!row.IsNull("VL_BC_ICMS_ST")) varVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
decimal? varALIQ_ST = null;
            if (!row.IsNull("ALIQ_ST")) varALIQ_ST = decimal.Parse(row["ALIQ_ST"].ToString());
decimal? varVL_ICMS_ST = null;
            if (!row.IsNull("VL_ICMS_ST")) varVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
decimal? varVL_BC_IPI = null;
            if (!row.IsNull("VL_BC_IPI")) varVL_BC_IPI = decimal.Parse(row["VL_BC_IPI"].ToString());
decimal? varALIQ_IPI = null;
            if (!row.IsNull("ALIQ_IPI")) varALIQ_IPI = decimal.Parse(row["ALIQ_IPI"].ToString());
decimal? varVL_IPI = null;
            if (!row.IsNull("VL_IPI")) varVL_IPI = decimal.Parse(row["VL_IPI"].ToString());
decimal? varVL_BC_PIS = null;
            if (!row.IsNull("VL_BC_PIS")) varVL_BC_PIS = decimal.Parse(row["VL_BC_PIS"].ToString());
// The PIS and COFINS columns follow the same pattern. No value is checked against the others, so a
// stored VL_PIS is loaded as it is, even if it disagrees with its base and rate.
decimal? varALIQ_PIS_PERC = null;
            if (!row.IsNull("ALIQ_PIS_PERC")) varALIQ_PIS_PERC = decimal.Parse(row["ALIQ_PIS_PERC"].ToString());
decimal? varQUANT_BC_PIS = null;
            if (!row.IsNull("QUANT_BC_PIS")) varQUANT_BC_PIS = decimal.Parse(row["QUANT_BC_PIS"].ToString());
decimal? varALIQ_PIS_REAIS = null;
            if (!row.IsNull("ALIQ_PIS_REAIS")) varALIQ_PIS_REAIS = decimal.Parse(row["ALIQ_PIS_REAIS"].ToString());
decimal? varVL_PIS = null;
            if (!row.IsNull("VL_PIS")) varVL_PIS = decimal.Parse(row["VL_PIS"].ToString());
decimal? varVL_BC_COFINS = null;
            if (!row.IsNull("VL_BC_COFINS")) varVL_BC_COFINS = decimal.Parse(row["VL_BC_COFINS"].ToString());
decimal? varALIQ_COFINS_PERC = null;
            if (!row.IsNull("ALIQ_COFINS_PERC")) varALIQ_COFINS_PERC = decimal.Parse(row["ALIQ_COFINS_PERC"].ToString());
decimal? varQUANT_BC_COFINS = null;
            if (!row.IsNull("QUANT_BC_COFINS")) varQUANT_BC_COFINS = decimal.Parse(row["QUANT_BC_COFINS"].ToString());
decimal? varALIQ_COFINS_REAIS = null;
            if (!row.IsNull("ALIQ_COFINS_REAIS")) varALIQ_COFINS_REAIS = decimal.Parse(row["ALIQ_COFINS_REAIS"].ToString());
decimal? varVL_COFINS = null;
            if (!row.IsNull("VL_COFINS")) varVL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
// Adding a decimal column means adding a pair like this one, a property in the initializer below,
// and matching entries in the INSERT text, the UPDATE text and both parameter lists.
decimal? varVL_ABAT_NT = null;
            if (!row.IsNull("VL_ABAT_NT")) varVL_ABAT_NT = decimal.Parse(row["VL_ABAT_NT"].ToString());
            // ID, ID_PAI, LINHA and HASH go through long.Parse with no null check, so those
            // columns must hold values; a NULL would become an empty string and throw
            // FormatException. String columns use ToString directly, so a NULL there becomes an
            // empty string rather than null. As a result, reading a row and passing it to Alterar
            // stores '' where NULL was.
            SpfRegC170 SpfRegC170 = new SpfRegC170
            {
ID = long.Parse(row["ID"].ToString()),
ID_PAI = long.Parse(row["ID_PAI"].ToString()),
LINHA = long.Parse(row["LINHA"].ToString()),
HASH = long.Parse(row["HASH"].ToString()),
REG = row["REG"].ToString(),
NUM_ITEM = row["NUM_ITEM"].ToString(),
COD_ITEM = row["COD_ITEM"].ToString(),
DESCR_COMPL = row["DESCR_COMPL"].ToString(),
QTD = varQTD,
UNID = row["UNID"].ToString(),
VL_ITEM = varVL_ITEM,
VL_DESC = varVL_DESC,
IND_MOV = row["IND_MOV"].ToString(),
CST_ICMS = row["CST_ICMS"].ToString(),
CFOP = row["CFOP"].ToString(),
COD_NAT = row["COD_NAT"].ToString(),
VL_BC_ICMS = varVL_BC_ICMS,
ALIQ_ICMS = varALIQ_ICMS,
VL_ICMS = varVL_ICMS,
VL_BC_ICMS_ST = varVL_BC_ICMS_ST,
ALIQ_ST = varALIQ_ST,
VL_ICMS_ST = varVL_ICMS_ST,
IND_APUR = row["IND_APUR"].ToString(),
CST_IPI = row["CST_IPI"].ToString(),
COD_ENQ = row["COD_ENQ"].ToString(),
VL_BC_IPI = varVL_BC_IPI,
ALIQ_IPI = varALIQ_IPI,
VL_IPI = varVL_IPI,
CST_PIS = row["CST_PIS"].ToString(),
VL_BC_PIS = varVL_BC_PIS,
ALIQ_PIS_PERC = varALIQ_PIS_PERC,
QUANT_BC_PIS = varQUANT_BC_PIS,
ALIQ_PIS_REAIS = varALIQ_PIS_REAIS,
VL_PIS = varVL_PIS,
CST_COFINS = row["CST_COFINS"].ToString(),
VL_BC_COFINS = varVL_BC_COFINS,
ALIQ_COFINS_PERC = varALIQ_COFINS_PERC,
QUANT_BC_COFINS = varQUANT_BC_COFINS,
ALIQ_COFINS_REAIS = varALIQ_COFINS_REAIS,
VL_COFINS = varVL_COFINS,
COD_CTA = row["COD_CTA"].ToString(),
VL_ABAT_NT = varVL_ABAT_NT
            };
            return SpfRegC170;
        }
        /// <summary>
        /// Inserts one row from every property except ID and returns the identity value that SQL
        /// Server assigned to it. The ID property of the argument is ignored and is not set to the
        /// new value, so the returned long is the only place the new key appears.
        /// </summary>
        public static long Incluir(SpfRegC170 _SpfRegC170)
        {
            // Uses a fresh connection per call. The using blocks dispose the command and the
            // connection even when the catch below rethrows.
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conexao;
                    // Open sits outside the try, so a failure to connect surfaces as the original
                    // exception rather than as the wrapped message below.
                    cmd.Connection.Open();

                    try
                    {
                        // The batch runs the INSERT and then SELECT CONVERT(bigint,
                        // scope_identity()) in the same command, so the value read back is the
                        // identity generated by this insert in this scope. scope_identity returns
                        // numeric, and the CONVERT makes it a bigint so that the (long) unboxing
                        // cast on the result succeeds.
                        cmd.CommandText =
@"INSERT INTO [dbo].[SpfRegC170]
					(
						[dbo].[SpfRegC170].[ID_PAI],
						[dbo].[SpfRegC170].[LINHA],
						[dbo].[SpfRegC170].[HASH],
						[dbo].[SpfRegC170].[REG],
						[dbo].[SpfRegC170].[NUM_ITEM],
						[dbo].[SpfRegC170].[COD_ITEM],
						[dbo].[SpfRegC170].[DESCR_COMPL],
						[dbo].[SpfRegC170].[QTD],
						[dbo].[SpfRegC170].[UNID],
						[dbo].[SpfRegC170].[VL_ITEM],
						[dbo].[SpfRegC170].[VL_DESC],
						[dbo].[SpfRegC170].[IND_MOV],
						[dbo].[SpfRegC170].[CST_ICMS],
						[dbo].[SpfRegC170].[CFOP],
						[dbo].[SpfRegC170].[COD_NAT],
						[dbo].[SpfRegC170].[VL_BC_ICMS],
						[dbo].[SpfRegC170].[ALIQ_ICMS],
						[dbo].[SpfRegC170].[VL_ICMS],
						[dbo].[SpfRegC170].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC170].[ALIQ_ST],
						[dbo].[SpfRegC170].[VL_ICMS_ST],
						[dbo].[SpfRegC170].[IND_APUR],
						[dbo].[SpfRegC170].[CST_IPI],
						[dbo].[SpfRegC170].[COD_ENQ],
						[dbo].[SpfRegC170].[VL_BC_IPI],
						[dbo].[SpfRegC170].[ALIQ_IPI],
						[dbo].[SpfRegC170].[VL_IPI],
						[dbo].[SpfRegC170].[CST_PIS],
						[dbo].[SpfRegC170].[VL_BC_PIS],
						[dbo].[SpfRegC170].[ALIQ_PIS_PERC],
						[dbo].[SpfRegC170].[QUANT_BC_PIS],
						[dbo].[SpfRegC170].[ALIQ_PIS_REAIS],
						[dbo].[SpfRegC170].[VL_PIS],
						[dbo].[SpfRegC170].[CST_COFINS],
						[dbo].[SpfRegC170].[VL_BC_COFINS],
						[dbo].[SpfRegC170].[ALIQ_COFINS_PERC],
						[dbo].[SpfRegC170].[QUANT_BC_COFINS],
						[dbo].[SpfRegC170].[ALIQ_COFINS_REAIS],
						[dbo].[SpfRegC170].[VL_COFINS],
						[dbo].[SpfRegC170].[COD_CTA],
						[dbo].[SpfRegC170].[VL_ABAT_NT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_DESCR_COMPL,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC,
						@p_IND_MOV,
						@p_CST_ICMS,
						@p_CFOP,
						@p_COD_NAT,
						@p_VL_BC_ICMS,
						@p_ALIQ_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_ALIQ_ST,
						@p_VL_ICMS_ST,
						@p_IND_APUR,
						@p_CST_IPI,
						@p_COD_ENQ,
						@p_VL_BC_IPI,
						@p_ALIQ_IPI,
						@p_VL_IPI,
						@p_CST_PIS,
						@p_VL_BC_PIS,
						@p_ALIQ_PIS_PERC,
						@p_QUANT_BC_PIS,
						@p_ALIQ_PIS_REAIS,
						@p_VL_PIS,
						@p_CST_COFINS,
						@p_VL_BC_COFINS,
						@p_ALIQ_COFINS_PERC,
						@p_QUANT_BC_COFINS,
						@p_ALIQ_COFINS_REAIS,
						@p_VL_COFINS,
						@p_COD_CTA,
						@p_VL_ABAT_NT
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // ID_PAI, LINHA and HASH are non-nullable longs and are bound directly.
                        // Every other parameter maps a null string or an empty decimal? to
                        // DBNull.Value, because a parameter whose Value is a CLR null is not sent
                        // as SQL NULL.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC170.ID_PAI;
cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC170.LINHA;
cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC170.HASH;
// The VarChar sizes given here (4 for REG, 3 for NUM_ITEM, 60 for COD_ITEM, 255 for DESCR_COMPL
// and COD_CTA) must stay in step with the column definitions and with the identical lines in
// Alterar.
cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC170.REG != null) ? (object)_SpfRegC170.REG : DBNull.Value;
cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = (_SpfRegC170.NUM_ITEM != null) ? (object)_SpfRegC170.NUM_ITEM : DBNull.Value;
cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegC170.COD_ITEM != null) ? (object)_SpfRegC170.COD_ITEM : DBNull.Value;
cmd.Parameters.Add("@p_DESCR_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegC170.DESCR_COMPL != null) ? (object)_SpfRegC170.DESCR_COMPL : DBNull.Value;
// The (object) cast gives both branches of the conditional a common type with DBNull.Value. A
// boxed decimal? that has a value boxes as a plain decimal.
cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = !_SpfRegC170.QTD.HasValue ? DBNull.Value : (object)_SpfRegC170.QTD;
cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC170.UNID != null) ? (object)_SpfRegC170.UNID : DBNull.Value;
cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ITEM.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ITEM;
cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC170.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_DESC;
cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = (_SpfRegC170.IND_MOV != null) ? (object)_SpfRegC170.IND_MOV : DBNull.Value;
cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegC170.CST_ICMS != null) ? (object)_SpfRegC170.CST_ICMS : DBNull.Value;
cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegC170.CFOP != null) ? (object)_SpfRegC170.CFOP : DBNull.Value;
cmd.Parameters.Add("@p_COD_NAT", SqlDbType.VarChar, 10).Value = (_SpfRegC170.COD_NAT != null) ? (object)_SpfRegC170.COD_NAT : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_ICMS;
cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_ICMS;
cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_ICMS_ST;
cmd.Parameters.Add("@p_ALIQ_ST", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_ST;
cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ICMS_ST;
cmd.Parameters.Add("@p_IND_APUR", SqlDbType.VarChar, 1).Value = (_SpfRegC170.IND_APUR != null) ? (object)_SpfRegC170.IND_APUR : DBNull.Value;
cmd.Parameters.Add("@p_CST_IPI", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_IPI != null) ? (object)_SpfRegC170.CST_IPI : DBNull.Value;
cmd.Parameters.Add("@p_COD_ENQ", SqlDbType.VarChar, 3).Value = (_SpfRegC170.COD_ENQ != null) ? (object)_SpfRegC170.COD_ENQ : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_IPI;
cmd.Parameters.Add("@p_ALIQ_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_IPI;
cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.VL_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_IPI;
cmd.Parameters.Add("@p_CST_PIS", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_PIS != null) ? (object)_SpfRegC170.CST_PIS : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_PIS;
cmd.Parameters.Add("@p_ALIQ_PIS_PERC", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_PIS_PERC.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_PIS_PERC;
cmd.Parameters.Add("@p_QUANT_BC_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.QUANT_BC_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.QUANT_BC_PIS;
cmd.Parameters.Add("@p_ALIQ_PIS_REAIS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_PIS_REAIS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_PIS_REAIS;
cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_PIS;
cmd.Parameters.Add("@p_CST_COFINS", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_COFINS != null) ? (object)_SpfRegC170.CST_COFINS : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_COFINS;
cmd.Parameters.Add("@p_ALIQ_COFINS_PERC", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_COFINS_PERC.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_COFINS_PERC;
cmd.Parameters.Add("@p_QUANT_BC_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.QUANT_BC_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.QUANT_BC_COFINS;
cmd.Parameters.Add("@p_ALIQ_COFINS_REAIS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_COFINS_REAIS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_COFINS_REAIS;
cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_COFINS;
cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = (_SpfRegC170.COD_CTA != null) ? (object)_SpfRegC170.COD_CTA : DBNull.Value;
cmd.Parameters.Add("@p_VL_ABAT_NT", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ABAT_NT.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ABAT_NT;

                        // ExecuteScalar returns the first column of the first result set. The
                        // INSERT produces no result set, so this is the bigint from the SELECT.
                        return (long)cmd.ExecuteScalar();
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the try, including a constraint violation, is
                        // rethrown as a plain Exception whose message starts with the table name.
                        // Only ex.Message is kept, and the original is not attached as
                        // InnerException, so callers cannot catch a SqlException from this point.
                        throw new Exception("[dbo].[SpfRegC170]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches the row with the given ID, or returns null when there is none. The query filters
        /// on ID and uses TOP 1, so at most one row is parsed.
        /// </summary>
        public static SpfRegC170 Ler(long SpfRegC170ID)
        {
            SpfRegC170 SpfRegC170 = new SpfRegC170();
            // The DataSet collects the adapter's output, and only its first table is read.
            DataSet dataResults = new DataSet();

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conexao;
                    cmd.Connection.Open();
                    cmd.CommandText =
@"SELECT TOP 1 * FROM [dbo].[SpfRegC170] WHERE [dbo].[SpfRegC170].[ID] = @p_ID";
                    // The key is bound as BigInt to match the long parameter, so no SQL text is
                    // built from it.
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC170ID;

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    // Fill leaves an already open connection open, so the connection stays open
                    // until the explicit Close below.
                    dataAdapter.Fill(dataResults);

                    // Closing before parsing releases the connection early. The using block would
                    // otherwise dispose it at the end of the method.
                    cmd.Connection.Close();
                    // Fill adds a table for the SELECT even when no row matches, so Tables[0]
                    // exists and Rows.Count tells a missing ID apart from a found one.
                    if (dataResults.Tables[0].Rows.Count == 0)
                        return null;

                    SpfRegC170 = ParseSpfRegC170(dataResults.Tables[0].Rows[0]);
                    return SpfRegC170;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches _SpfRegC170.ID and reports whether
        /// exactly one row changed. Ler runs first on its own connection, so an unknown ID returns
        /// false without running the UPDATE. The check and the update are separate round trips with
        /// no transaction around them. If the row is deleted between them, ExecuteNonQuery returns
        /// 0 and the method returns false.
        /// </summary>
        public static bool Alterar(SpfRegC170 _SpfRegC170)
        {
            // A null argument throws NullReferenceException here, before any connection is opened.
            if (Ler(_SpfRegC170.ID) != null)
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conexao;
                        cmd.Connection.Open();

                        try
                        {
                            // Every column except ID is set from the object, so a property left
                            // null writes NULL and there is no partial update. To change one
                            // field, read the row with Ler, edit it, and pass it back.
                            cmd.CommandText =
@"UPDATE [dbo].[SpfRegC170]
					SET
						[dbo].[SpfRegC170].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC170].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC170].[HASH] = @p_HASH,
						[dbo].[SpfRegC170].[REG] = @p_REG,
						[dbo].[SpfRegC170].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC170].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC170].[DESCR_COMPL] = @p_DESCR_COMPL,
						[dbo].[SpfRegC170].[QTD] = @p_QTD,
						[dbo].[SpfRegC170].[UNID] = @p_UNID,
						[dbo].[SpfRegC170].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegC170].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC170].[IND_MOV] = @p_IND_MOV,
						[dbo].[SpfRegC170].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC170].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC170].[COD_NAT] = @p_COD_NAT,
						[dbo].[SpfRegC170].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC170].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC170].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC170].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC170].[ALIQ_ST] = @p_ALIQ_ST,
						[dbo].[SpfRegC170].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC170].[IND_APUR] = @p_IND_APUR,
						[dbo].[SpfRegC170].[CST_IPI] = @p_CST_IPI,
						[dbo].[SpfRegC170].[COD_ENQ] = @p_COD_ENQ,
						[dbo].[SpfRegC170].[VL_BC_IPI] = @p_VL_BC_IPI,
						[dbo].[SpfRegC170].[ALIQ_IPI] = @p_ALIQ_IPI,
						[dbo].[SpfRegC170].[VL_IPI] = @p_VL_IPI,
						[dbo].[SpfRegC170].[CST_PIS] = @p_CST_PIS,
						[dbo].[SpfRegC170].[VL_BC_PIS] = @p_VL_BC_PIS,
						[dbo].[SpfRegC170].[ALIQ_PIS_PERC] = @p_ALIQ_PIS_PERC,
						[dbo].[SpfRegC170].[QUANT_BC_PIS] = @p_QUANT_BC_PIS,
						[dbo].[SpfRegC170].[ALIQ_PIS_REAIS] = @p_ALIQ_PIS_REAIS,
						[dbo].[SpfRegC170].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC170].[CST_COFINS] = @p_CST_COFINS,
						[dbo].[SpfRegC170].[VL_BC_COFINS] = @p_VL_BC_COFINS,
						[dbo].[SpfRegC170].[ALIQ_COFINS_PERC] = @p_ALIQ_COFINS_PERC,
						[dbo].[SpfRegC170].[QUANT_BC_COFINS] = @p_QUANT_BC_COFINS,
						[dbo].[SpfRegC170].[ALIQ_COFINS_REAIS] = @p_ALIQ_COFINS_REAIS,
						[dbo].[SpfRegC170].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC170].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfRegC170].[VL_ABAT_NT] = @p_VL_ABAT_NT
					WHERE [dbo].[SpfRegC170].[ID] = @p_ID";

                            // @p_ID selects the row. The remaining parameters mirror Incluir line
                            // for line, so a change to one list must be made in both.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC170.ID;
cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC170.ID_PAI;
cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC170.LINHA;
cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC170.HASH;
cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC170.REG != null) ? (object)_SpfRegC170.REG : DBNull.Value;
cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = (_SpfRegC170.NUM_ITEM != null) ? (object)_SpfRegC170.NUM_ITEM : DBNull.Value;
cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegC170.COD_ITEM != null) ? (object)_SpfRegC170.COD_ITEM : DBNull.Value;
cmd.Parameters.Add("@p_DESCR_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegC170.DESCR_COMPL != null) ? (object)_SpfRegC170.DESCR_COMPL : DBNull.Value;
cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = !_SpfRegC170.QTD.HasValue ? DBNull.Value : (object)_SpfRegC170.QTD;
cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC170.UNID != null) ? (object)_SpfRegC170.UNID : DBNull.Value;
cmd.Parameters.Add("@p_VL_ITEM", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ITEM.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ITEM;
cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC170.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_DESC;
cmd.Parameters.Add("@p_IND_MOV", SqlDbType.VarChar, 1).Value = (_SpfRegC170.IND_MOV != null) ? (object)_SpfRegC170.IND_MOV : DBNull.Value;
cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegC170.CST_ICMS != null) ? (object)_SpfRegC170.CST_ICMS : DBNull.Value;
cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegC170.CFOP != null) ? (object)_SpfRegC170.CFOP : DBNull.Value;
cmd.Parameters.Add("@p_COD_NAT", SqlDbType.VarChar, 10).Value = (_SpfRegC170.COD_NAT != null) ? (object)_SpfRegC170.COD_NAT : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_ICMS;
cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_ICMS;
cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ICMS;
cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_ICMS_ST;
cmd.Parameters.Add("@p_ALIQ_ST", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_ST;
cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ICMS_ST;
cmd.Parameters.Add("@p_IND_APUR", SqlDbType.VarChar, 1).Value = (_SpfRegC170.IND_APUR != null) ? (object)_SpfRegC170.IND_APUR : DBNull.Value;
cmd.Parameters.Add("@p_CST_IPI", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_IPI != null) ? (object)_SpfRegC170.CST_IPI : DBNull.Value;
cmd.Parameters.Add("@p_COD_ENQ", SqlDbType.VarChar, 3).Value = (_SpfRegC170.COD_ENQ != null) ? (object)_SpfRegC170.COD_ENQ : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_IPI;
cmd.Parameters.Add("@p_ALIQ_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_IPI;
cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = !_SpfRegC170.VL_IPI.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_IPI;
cmd.Parameters.Add("@p_CST_PIS", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_PIS != null) ? (object)_SpfRegC170.CST_PIS : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_PIS;
cmd.Parameters.Add("@p_ALIQ_PIS_PERC", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_PIS_PERC.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_PIS_PERC;
cmd.Parameters.Add("@p_QUANT_BC_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.QUANT_BC_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.QUANT_BC_PIS;
cmd.Parameters.Add("@p_ALIQ_PIS_REAIS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_PIS_REAIS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_PIS_REAIS;
cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_PIS;
cmd.Parameters.Add("@p_CST_COFINS", SqlDbType.VarChar, 2).Value = (_SpfRegC170.CST_COFINS != null) ? (object)_SpfRegC170.CST_COFINS : DBNull.Value;
cmd.Parameters.Add("@p_VL_BC_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_BC_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_BC_COFINS;
cmd.Parameters.Add("@p_ALIQ_COFINS_PERC", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_COFINS_PERC.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_COFINS_PERC;
cmd.Parameters.Add("@p_QUANT_BC_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.QUANT_BC_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.QUANT_BC_COFINS;
cmd.Parameters.Add("@p_ALIQ_COFINS_REAIS", SqlDbType.Decimal).Value = !_SpfRegC170.ALIQ_COFINS_REAIS.HasValue ? DBNull.Value : (object)_SpfRegC170.ALIQ_COFINS_REAIS;
cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC170.VL_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_COFINS;
cmd.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = (_SpfRegC170.COD_CTA != null) ? (object)_SpfRegC170.COD_CTA : DBNull.Value;
cmd.Parameters.Add("@p_VL_ABAT_NT", SqlDbType.Decimal).Value = !_SpfRegC170.VL_ABAT_NT.HasValue ? DBNull.Value : (object)_SpfRegC170.VL_ABAT_NT;

                            // ExecuteNonQuery returns the number of rows affected. With ID as the
                            // filter, this is 1 for the row that was found. Any other count yields
                            // false, even though the UPDATE has already run by then.
                            int result = cmd.ExecuteNonQuery();
                            return result == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            // Wraps errors the same way as Incluir, so only the message of the
                            // original exception survives.
                            throw new Exception("[dbo].[SpfRegC170]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID and returns true only when exactly one row was
        /// removed. Ler checks for the row first, so a missing ID returns false without issuing the
        /// DELETE.
        /// </summary>
        public static bool Excluir(long SpfRegC170ID)
        {
            if (Ler(SpfRegC170ID) != null)
            {
                using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conexao;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText =
@"DELETE FROM [dbo].[SpfRegC170] WHERE [dbo].[SpfRegC170].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC170ID;

                            // The DELETE commits on its own, because no transaction wraps this
                            // command.
                            int result = cmd.ExecuteNonQuery();

                            // This explicit Close runs only on success. On an exception, the using
                            // blocks still dispose the connection.
                            cmd.Connection.Close();

                            // A count other than 1 returns false, but any matching rows have
                            // already been deleted at that point.
                            return result == 1 ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC170]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler returned null for this ID.
            return false;
        }

        /// <summary>
        /// Returns rows from the table, optionally narrowed or ordered by whereOrder, which is
        /// appended verbatim after one space. It must be a complete SQL tail. For example, "WHERE
        /// ID_PAI = 10 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegC170] WHERE ID_PAI = 10
        /// ORDER BY LINHA. Any values inside it become part of the SQL text, so the caller builds
        /// and formats them.
        /// </summary>
        public static List<SpfRegC170> LerTodos(string whereOrder = null)
        {
            List<SpfRegC170> SpfRegC170List = new List<SpfRegC170>();
            DataSet dataResults = new DataSet();

            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conexao;
                    cmd.Connection.Open();
                    cmd.CommandText =
@"SELECT * FROM [dbo].[SpfRegC170]";
                    // Null leaves the query unfiltered. An empty string only appends a space, with
                    // the same result.
                    if (whereOrder is not null)
                        cmd.CommandText += $" {whereOrder}";

                    // Fill runs on the connection opened above and leaves it open, so the Close
                    // below is what releases it before parsing.
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    dataAdapter.Fill(dataResults);

                    cmd.Connection.Close();
                    // Rows are parsed in the order the server returns them, which is unspecified
                    // unless whereOrder includes ORDER BY. An empty result gives an empty list,
                    // never null.
                    foreach (DataRow row in dataResults.Tables[0].Rows)
                    {
                        SpfRegC170List.Add(
                            ParseSpfRegC170(row)
                        ); ;
                    }
                    return SpfRegC170List;
                }
            }
        }

        /// <summary>
        /// Counts every row in the table. No filter can be passed, unlike LerTodos.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conexao;
                    cmd.Connection.Open();
                    cmd.CommandText =
@"SELECT COUNT(*) FROM [dbo].[SpfRegC170]";

                    // COUNT(*) returns an SQL int, so the unboxing cast to int matches the type
                    // that ExecuteScalar returns.
                    int count = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
