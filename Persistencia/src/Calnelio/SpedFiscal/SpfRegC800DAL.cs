/*
 * Maps the SpfRegC800 table to SpfRegC800 objects with plain ADO.NET. ParseSpfRegC800 turns a
 * DataRow into an object, and the read methods run a SELECT, fill a DataSet and pass each row
 * through it. Incluir writes every column except ID and returns the identity the database
 * generated. Alterar and Excluir first call Ler with the ID and touch the table only when that row
 * exists. Each method opens and disposes its own SqlConnection built from
 * Modelo.Configuracao.RegraNegocio.Conexao, so calls share no state and no transaction spans the
 * existence check and the write that follows it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Persistencia.Calnelio.SpedFiscal;


namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Stateless static data-access class; every member takes what it needs as arguments and keeps
    /// nothing between calls.
    /// </summary>
    public class SpfRegC800DAL
    {
        /// <summary>
        /// Builds one SpfRegC800 from a row that must carry every column by name, so column order
        /// in the SELECT does not matter but a missing column throws. Values go through their
        /// string form and are parsed back, so parsing uses the current culture of the thread.
        /// </summary>
        public static SpfRegC800 ParseSpfRegC800(DataRow row)
        {
            // Each nullable date or amount is checked with IsNull first, so a database NULL stays
            // null in the object instead of failing in Parse.
            DateTime? pDT_DOC = null;
            if (!row.IsNull("DT_DOC"))
                pDT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

            decimal? pVL_CFE = null;
            if (!row.IsNull("VL_CFE"))
                pVL_CFE = decimal.Parse(row["VL_CFE"].ToString());

            decimal? pVL_PIS = null;
            if (!row.IsNull("VL_PIS"))
                pVL_PIS = decimal.Parse(row["VL_PIS"].ToString());

            decimal? pVL_COFINS = null;
            if (!row.IsNull("VL_COFINS"))
                pVL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());

            decimal? pVL_DESC = null;
            if (!row.IsNull("VL_DESC"))
                pVL_DESC = decimal.Parse(row["VL_DESC"].ToString());

            decimal? pVL_MERC = null;
            if (!row.IsNull("VL_MERC"))
                pVL_MERC = decimal.Parse(row["VL_MERC"].ToString());

            decimal? pVL_OUT_DA = null;
            if (!row.IsNull("VL_OUT_DA"))
                pVL_OUT_DA = decimal.Parse(row["VL_OUT_DA"].ToString());

            decimal? pVL_ICMS = null;
            if (!row.IsNull("VL_ICMS"))
                pVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

            decimal? pVL_PIS_ST = null;
            if (!row.IsNull("VL_PIS_ST"))
                pVL_PIS_ST = decimal.Parse(row["VL_PIS_ST"].ToString());

            decimal? pVL_COFINS_ST = null;
            if (!row.IsNull("VL_COFINS_ST"))
                pVL_COFINS_ST = decimal.Parse(row["VL_COFINS_ST"].ToString());

            SpfRegC800 tmp = new SpfRegC800
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),

                REG = row["REG"].ToString(),
                COD_MOD = row["COD_MOD"].ToString(),
                COD_SIT = row["COD_SIT"].ToString(),
                NUM_CFE = row["NUM_CFE"].ToString(),
                DT_DOC = pDT_DOC,
                VL_CFE = pVL_CFE,
                VL_PIS = pVL_PIS,
                VL_COFINS = pVL_COFINS,
                CNPJ_CPF = row["CNPJ_CPF"].ToString(),
                NR_SAT = row["NR_SAT"].ToString(),
                CHV_CFE = row["CHV_CFE"].ToString(),
                VL_DESC = pVL_DESC,
                VL_MERC = pVL_MERC,
                VL_OUT_DA = pVL_OUT_DA,
                VL_ICMS = pVL_ICMS,
                VL_PIS_ST = pVL_PIS_ST,
                VL_COFINS_ST = pVL_COFINS_ST
            };
            return tmp;
        }

        //---------------------------------------------------------------------------------
        //Métodos para Include, Read, Update, Delete e Search(List) do objeto no Banco de Dados.
        //---------------------------------------------------------------------------------
        public static long Incluir(SpfRegC800 _SpfRegC800)
        {
            // A new connection per call, disposed by the using block even when the insert throws.
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmdInsert = new SqlCommand())
                {
                    cmdInsert.Connection = cnn;
                    // The connection is opened before the try, so a failure to connect propagates
                    // as the original SqlException and is not wrapped by the catch below.
                    cmdInsert.Connection.Open();
                    try
                    {
                        // ID is left out of the column list because the table fills it. SELECT
                        // CONVERT(bigint, scope_identity()) returns the identity made by this
                        // INSERT in this scope as a bigint, which is what lets the result be cast
                        // straight to long.
                        cmdInsert.CommandText = @"INSERT INTO [dbo].[SpfRegC800]
					(
						[dbo].[SpfRegC800].[ID_PAI],
						[dbo].[SpfRegC800].[LINHA],
						[dbo].[SpfRegC800].[HASH],
						[dbo].[SpfRegC800].[REG],
						[dbo].[SpfRegC800].[COD_MOD],
						[dbo].[SpfRegC800].[COD_SIT],
						[dbo].[SpfRegC800].[NUM_CFE],
						[dbo].[SpfRegC800].[DT_DOC],
						[dbo].[SpfRegC800].[VL_CFE],
						[dbo].[SpfRegC800].[VL_PIS],
						[dbo].[SpfRegC800].[VL_COFINS],
						[dbo].[SpfRegC800].[CNPJ_CPF],
						[dbo].[SpfRegC800].[NR_SAT],
						[dbo].[SpfRegC800].[CHV_CFE],
						[dbo].[SpfRegC800].[VL_DESC],
						[dbo].[SpfRegC800].[VL_MERC],
						[dbo].[SpfRegC800].[VL_OUT_DA],
						[dbo].[SpfRegC800].[VL_ICMS],
						[dbo].[SpfRegC800].[VL_PIS_ST],
						[dbo].[SpfRegC800].[VL_COFINS_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_COD_SIT,
						@p_NUM_CFE,
						@p_DT_DOC,
						@p_VL_CFE,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_CNPJ_CPF,
						@p_NR_SAT,
						@p_CHV_CFE,
						@p_VL_DESC,
						@p_VL_MERC,
						@p_VL_OUT_DA,
						@p_VL_ICMS,
						@p_VL_PIS_ST,
						@p_VL_COFINS_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Parameters are bound by name, so their order here need not match the
                        // column list. The three bigint values are value types and are sent as
                        // they are.
                        cmdInsert.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC800.ID_PAI;
                        cmdInsert.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC800.LINHA;
                        cmdInsert.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC800.HASH;
                        // A null string is turned into DBNull.Value; the cast to object is needed
                        // so both sides of ?? share a type.
                        cmdInsert.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC800.REG ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (object)_SpfRegC800.COD_MOD ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = (object)_SpfRegC800.COD_SIT ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_NUM_CFE", SqlDbType.VarChar, 6).Value = (object)_SpfRegC800.NUM_CFE ?? DBNull.Value;
                        // Nullable dates and amounts use a ternary for the same reason: null
                        // becomes DBNull.Value, otherwise the boxed value is sent.
                        cmdInsert.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC800.DT_DOC == null ? DBNull.Value : (object)_SpfRegC800.DT_DOC;
                        cmdInsert.Parameters.Add("@p_VL_CFE", SqlDbType.Decimal).Value = _SpfRegC800.VL_CFE == null ? DBNull.Value : (object)_SpfRegC800.VL_CFE;
                        cmdInsert.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC800.VL_PIS == null ? DBNull.Value : (object)_SpfRegC800.VL_PIS;
                        cmdInsert.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC800.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC800.VL_COFINS;
                        cmdInsert.Parameters.Add("@p_CNPJ_CPF", SqlDbType.VarChar, 14).Value = (object)_SpfRegC800.CNPJ_CPF ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_NR_SAT", SqlDbType.VarChar, 9).Value = (object)_SpfRegC800.NR_SAT ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_CHV_CFE", SqlDbType.VarChar, 44).Value = (object)_SpfRegC800.CHV_CFE ?? DBNull.Value;
                        cmdInsert.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegC800.VL_DESC == null ? DBNull.Value : (object)_SpfRegC800.VL_DESC;
                        cmdInsert.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = _SpfRegC800.VL_MERC == null ? DBNull.Value : (object)_SpfRegC800.VL_MERC;
                        cmdInsert.Parameters.Add("@p_VL_OUT_DA", SqlDbType.Decimal).Value = _SpfRegC800.VL_OUT_DA == null ? DBNull.Value : (object)_SpfRegC800.VL_OUT_DA;
                        cmdInsert.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC800.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC800.VL_ICMS;
                        cmdInsert.Parameters.Add("@p_VL_PIS_ST", SqlDbType.Decimal).Value = _SpfRegC800.VL_PIS_ST == null ? DBNull.Value : (object)_SpfRegC800.VL_PIS_ST;
                        cmdInsert.Parameters.Add("@p_VL_COFINS_ST", SqlDbType.Decimal).Value = _SpfRegC800.VL_COFINS_ST == null ? DBNull.Value : (object)_SpfRegC800.VL_COFINS_ST;
                        // ExecuteScalar returns the first column of the first row, here the new
                        // ID, and the unboxing cast to long works because the SQL already
                        // converted it to bigint.
                        var ret = cmdInsert.ExecuteScalar();
                        return (long)ret;
                    }
                    catch (Exception ex)
                    {
                        // Any failure in building or running the command is rethrown as a plain
                        // Exception holding the table name and the original message only; the
                        // original exception and its stack trace are not attached.
                        throw new Exception("[dbo].[SpfRegC800]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when no row matches; Alterar and Excluir rely
        /// on that null to report a missing row.
        /// </summary>
        public static SpfRegC800 Ler(long SpfRegC800ID)
        {
            SpfRegC800 Obj = new SpfRegC800();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSelect = new SqlCommand())
                {
                    cmdSelect.Connection = cnn; cmdSelect.Connection.Open();
                    cmdSelect.CommandText = // MANTER COLUNAS na ordem da TABELA
                    "SELECT TOP 1 * FROM [dbo].[SpfRegC800] WHERE [dbo].[SpfRegC800].[ID] = @p_ID";
                    // The ID is passed as a bigint parameter, not concatenated into the SQL text.
                    cmdSelect.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC800ID;

                    // Fill runs on the already open connection and leaves it open, so it is closed
                    // explicitly on the next line; the using blocks dispose it again either way.
                    var da = new SqlDataAdapter(cmdSelect); da.Fill(ds);
                    cmdSelect.Connection.Close();
                    // An ID that does not exist yields an empty table, and the method returns null
                    // instead of an object with default values.
                    if (ds.Tables[0].Rows.Count == 0) return null; // nao existe !!
                    else
                    {
                        Obj = ParseSpfRegC800(ds.Tables[0].Rows[0]);
                        return Obj;
                    }
                }
            }

        }

        /// <summary>
        /// Writes every column of the object back onto the row with the same ID. Returns false
        /// without touching the table when Ler finds no such row, and true only when the UPDATE
        /// affects exactly one row.
        /// </summary>
        public static bool Alterar(SpfRegC800 _SpfRegC800)
        {
            // This existence check runs on its own connection before the update's connection is
            // opened, so the row can still change or disappear in between.
            var Obj = Ler(_SpfRegC800.ID);
            if (Obj != null)
            {
                using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdUpdate = new SqlCommand())
                    {
                        cmdUpdate.Connection = cnn;
                        cmdUpdate.Connection.Open();
                        try
                        {
                            // All columns except ID are overwritten, so a null property in the
                            // object sets its column to NULL; there is no partial update.
                            cmdUpdate.CommandText = @"UPDATE [dbo].[SpfRegC800]
					SET
						[dbo].[SpfRegC800].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC800].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC800].[HASH] = @p_HASH,
						[dbo].[SpfRegC800].[REG] = @p_REG,
						[dbo].[SpfRegC800].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC800].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegC800].[NUM_CFE] = @p_NUM_CFE,
						[dbo].[SpfRegC800].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC800].[VL_CFE] = @p_VL_CFE,
						[dbo].[SpfRegC800].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC800].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC800].[CNPJ_CPF] = @p_CNPJ_CPF,
						[dbo].[SpfRegC800].[NR_SAT] = @p_NR_SAT,
						[dbo].[SpfRegC800].[CHV_CFE] = @p_CHV_CFE,
						[dbo].[SpfRegC800].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC800].[VL_MERC] = @p_VL_MERC,
						[dbo].[SpfRegC800].[VL_OUT_DA] = @p_VL_OUT_DA,
						[dbo].[SpfRegC800].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC800].[VL_PIS_ST] = @p_VL_PIS_ST,
						[dbo].[SpfRegC800].[VL_COFINS_ST] = @p_VL_COFINS_ST
					WHERE [dbo].[SpfRegC800].[ID] = @p_ID";
                            // @p_ID is used only in the WHERE clause and selects the row; the ID
                            // itself is never changed.
                            cmdUpdate.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC800.ID;
                            cmdUpdate.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC800.ID_PAI;
                            cmdUpdate.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC800.LINHA;
                            cmdUpdate.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC800.HASH;
                            cmdUpdate.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC800.REG ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (object)_SpfRegC800.COD_MOD ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = (object)_SpfRegC800.COD_SIT ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_NUM_CFE", SqlDbType.VarChar, 6).Value = (object)_SpfRegC800.NUM_CFE ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC800.DT_DOC == null ? DBNull.Value : (object)_SpfRegC800.DT_DOC;
                            cmdUpdate.Parameters.Add("@p_VL_CFE", SqlDbType.Decimal).Value = _SpfRegC800.VL_CFE == null ? DBNull.Value : (object)_SpfRegC800.VL_CFE;
                            cmdUpdate.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC800.VL_PIS == null ? DBNull.Value : (object)_SpfRegC800.VL_PIS;
                            cmdUpdate.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC800.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC800.VL_COFINS;
                            cmdUpdate.Parameters.Add("@p_CNPJ_CPF", SqlDbType.VarChar, 14).Value = (object)_SpfRegC800.CNPJ_CPF ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_NR_SAT", SqlDbType.VarChar, 9).Value = (object)_SpfRegC800.NR_SAT ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_CHV_CFE", SqlDbType.VarChar, 44).Value = (object)_SpfRegC800.CHV_CFE ?? DBNull.Value;
                            cmdUpdate.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegC800.VL_DESC == null ? DBNull.Value : (object)_SpfRegC800.VL_DESC;
                            cmdUpdate.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = _SpfRegC800.VL_MERC == null ? DBNull.Value : (object)_SpfRegC800.VL_MERC;
                            cmdUpdate.Parameters.Add("@p_VL_OUT_DA", SqlDbType.Decimal).Value = _SpfRegC800.VL_OUT_DA == null ? DBNull.Value : (object)_SpfRegC800.VL_OUT_DA;
                            cmdUpdate.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC800.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC800.VL_ICMS;
                            cmdUpdate.Parameters.Add("@p_VL_PIS_ST", SqlDbType.Decimal).Value = _SpfRegC800.VL_PIS_ST == null ? DBNull.Value : (object)_SpfRegC800.VL_PIS_ST;
                            cmdUpdate.Parameters.Add("@p_VL_COFINS_ST", SqlDbType.Decimal).Value = _SpfRegC800.VL_COFINS_ST == null ? DBNull.Value : (object)_SpfRegC800.VL_COFINS_ST;

                            // ExecuteNonQuery returns the number of rows affected: 1 for a matched
                            // row, 0 if it vanished after the check, so the result turns false in
                            // that case.
                            int x = cmdUpdate.ExecuteNonQuery();
                            return (x == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC800]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // Reached only when Ler returned null.
            return false; // não encontrado
        }

        /// <summary>
        /// Deletes the row with the given ID, using the same check-then-act pattern as Alterar.
        /// </summary>
        public static bool Excluir(long SpfRegC800ID)
        {
            // A missing row makes the method return false without opening a second connection.
            var Obj = Ler(SpfRegC800ID);
            if (Obj != null)
            {
                using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmdDelete = new SqlCommand())
                    {
                        cmdDelete.Connection = cnn;
                        cmdDelete.Connection.Open();
                        try
                        {
                            cmdDelete.CommandText = "DELETE FROM [dbo].[SpfRegC800] WHERE [dbo].[SpfRegC800].[ID] = @p_ID";
                            cmdDelete.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC800ID;

                            // A count of 1 means the row was deleted; 0 means it was removed by
                            // someone else after the check.
                            int x = cmdDelete.ExecuteNonQuery();
                            cmdDelete.Connection.Close();
                            return (x == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC800]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }

            // Reached only when Ler returned null.
            return false; // não encontrado
        }

        /// <summary>
        /// Returns every row, or only those chosen by whereOrder, parsed into objects; an empty
        /// table gives an empty list, never null.
        /// </summary>
        public static List<SpfRegC800> LerTodos(string whereOrder = null)
        {
            List<SpfRegC800> lista = new List<SpfRegC800>();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSelect = new SqlCommand())
                {
                    cmdSelect.Connection = cnn;
                    cmdSelect.Connection.Open();
                    cmdSelect.CommandText =
                    "SELECT * FROM [dbo].[SpfRegC800]";

                    // whereOrder is appended verbatim after one space, so it must start with its
                    // own keyword. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces SELECT
                    // * FROM [dbo].[SpfRegC800] WHERE ID_PAI = 5 ORDER BY LINHA.
                    if (whereOrder != null)
                        cmdSelect.CommandText += " " + whereOrder;

                    var da = new SqlDataAdapter(cmdSelect); da.Fill(ds);
                    cmdSelect.Connection.Close();
                    // Rows are parsed in the order the query returned them, so the list keeps any
                    // ORDER BY given in whereOrder.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfRegC800(row));
                    }
                    return lista;
                }
            }
        }

        /// <summary>
        /// Counts all rows in the table with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cnn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmdSelect = new SqlCommand())
                {
                    cmdSelect.Connection = cnn; cmdSelect.Connection.Open();
                    cmdSelect.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC800]";
                    // COUNT(*) returns an int, so the unboxing cast to int matches the scalar's
                    // type.
                    var ret = (int)cmdSelect.ExecuteScalar();
                    cmdSelect.Connection.Close();
                    return ret;
                }
            }
        }
    } // Fim da Classe
}
