/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC600] to SpfRegC600 objects and back, with static
 * methods to insert, read one row, update, delete, list and count. ParseSpfRegC600 is the one
 * row-to-object converter, and both Ler and LerTodos use it. Alterar and Excluir first call Ler to
 * confirm the row exists, then run their own command, so each makes two round trips on two
 * separate connections. Every method that reaches the database opens a fresh connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks, so the class
 * holds no state between calls.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Microsoft.Data.SqlClient;

    /// <summary>
    /// Stateless data-access class: every member is static, and callers never create an instance.
    /// </summary>
    public class SpfRegC600DAL
    {
        /// <summary>
        /// Builds an SpfRegC600 from a DataRow that must contain every column named below, or the
        /// indexer throws. Nullable date and money columns become null on DBNull. Text columns go
        /// through ToString, and DBNull.ToString() gives an empty string, so a NULL text column
        /// comes back as "" rather than null. ID, ID_PAI, LINHA and HASH are not null-checked: a
        /// DBNull there turns into "" and long.Parse throws FormatException.
        /// </summary>
        public static SpfRegC600 ParseSpfRegC600(DataRow row)
        {
            // Starts as an empty nullable and is set only when the column holds a value, so a NULL
            // DT_DOC stays null on the object.
            DateTime? dtDoc = new DateTime?();
            if (!row.IsNull("DT_DOC"))
            {
                // The value is turned into text and parsed back, so the current culture is used
                // both to format and to parse the date. The round trip works only while both steps
                // run under the same culture.
                dtDoc = new DateTime?(DateTime.Parse(row["DT_DOC"].ToString()));
            }
            // The decimal columns below all follow the same pattern: NULL stays null, and any
            // other value goes through ToString and decimal.Parse under the current culture.
            decimal? vlDoc = new decimal?();
            if (!row.IsNull("VL_DOC"))
            {
                vlDoc = new decimal?(decimal.Parse(row["VL_DOC"].ToString()));
            }

            decimal? vlDesc = new decimal?();
            if (!row.IsNull("VL_DESC"))
            {
                vlDesc = new decimal?(decimal.Parse(row["VL_DESC"].ToString()));
            }

            decimal? vlForn = new decimal?();
            if (!row.IsNull("VL_FORN"))
            {
                vlForn = new decimal?(decimal.Parse(row["VL_FORN"].ToString()));
            }

            decimal? vlServNt = new decimal?();
            if (!row.IsNull("VL_SERV_NT"))
            {
                vlServNt = new decimal?(decimal.Parse(row["VL_SERV_NT"].ToString()));
            }

            decimal? vlTerc = new decimal?();
            if (!row.IsNull("VL_TERC"))
            {
                vlTerc = new decimal?(decimal.Parse(row["VL_TERC"].ToString()));
            }

            decimal? vlDa = new decimal?();
            if (!row.IsNull("VL_DA"))
            {
                vlDa = new decimal?(decimal.Parse(row["VL_DA"].ToString()));
            }

            decimal? vlBcIcms = new decimal?();
            if (!row.IsNull("VL_BC_ICMS"))
            {
                vlBcIcms = new decimal?(decimal.Parse(row["VL_BC_ICMS"].ToString()));
            }

            decimal? vlIcms = new decimal?();
            if (!row.IsNull("VL_ICMS"))
            {
                vlIcms = new decimal?(decimal.Parse(row["VL_ICMS"].ToString()));
            }

            decimal? vlBcIcmsSt = new decimal?();
            if (!row.IsNull("VL_BC_ICMS_ST"))
            {
                vlBcIcmsSt = new decimal?(decimal.Parse(row["VL_BC_ICMS_ST"].ToString()));
            }

            decimal? vlIcmsSt = new decimal?();
            if (!row.IsNull("VL_ICMS_ST"))
            {
                vlIcmsSt = new decimal?(decimal.Parse(row["VL_ICMS_ST"].ToString()));
            }

            decimal? vlPis = new decimal?();
            if (!row.IsNull("VL_PIS"))
            {
                vlPis = new decimal?(decimal.Parse(row["VL_PIS"].ToString()));
            }

            decimal? vlCofins = new decimal?();
            if (!row.IsNull("VL_COFINS"))
            {
                vlCofins = new decimal?(decimal.Parse(row["VL_COFINS"].ToString()));
            }

            // Assembles the object in one initializer. The four long columns and the text columns
            // are read straight from the row, and the nullable values come from the checks above.
            SpfRegC600 item = new SpfRegC600 {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOD = row["COD_MOD"].ToString(),
                COD_MUN = row["COD_MUN"].ToString(),
                SER = row["SER"].ToString(),
                SUB = row["SUB"].ToString(),
                COD_CONS = row["COD_CONS"].ToString(),
                QTD_CONS = row["QTD_CONS"].ToString(),
                QTD_CANC = row["QTD_CANC"].ToString(),
                DT_DOC = dtDoc,
                VL_DOC = vlDoc,
                VL_DESC = vlDesc,
                CONS = row["CONS"].ToString(),
                VL_FORN = vlForn,
                VL_SERV_NT = vlServNt,
                VL_TERC = vlTerc,
                VL_DA = vlDa,
                VL_BC_ICMS = vlBcIcms,
                VL_ICMS = vlIcms,
                VL_BC_ICMS_ST = vlBcIcmsSt,
                VL_ICMS_ST = vlIcmsSt,
                VL_PIS = vlPis,
                VL_COFINS = vlCofins
            };
            return item;
        }

        /// <summary>
        /// Inserts one record and returns the identity value the database gives the new row. The
        /// object's ID is neither sent nor updated, so callers who need the key must use the
        /// returned value.
        /// </summary>
        public static long Incluir(SpfRegC600 _SpfRegC600)
        {
            // The using blocks dispose the command and the connection on every exit path,
            // including the rethrow in the catch below.
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    // The connection is opened before the try, so a failure to connect reaches the
                    // caller as the original SqlException, without the wrapped message.
                    command.Connection.Open();
                    try
                    {
                        // A single batch runs the INSERT and then the SELECT of scope_identity().
                        // scope_identity() returns the identity made in this scope, so triggers
                        // that insert elsewhere do not change it. CONVERT to bigint makes
                        // ExecuteScalar return a boxed long, which the unboxing cast at the return
                        // needs.
                        command.CommandText = "INSERT INTO [dbo].[SpfRegC600]\r\n\t\t\t\t\t(\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[ID_PAI],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[LINHA],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[HASH],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[REG],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_MOD],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_MUN],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[SER],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[SUB],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_CONS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[QTD_CONS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[QTD_CANC],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[DT_DOC],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DOC],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DESC],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[CONS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_FORN],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_SERV_NT],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_TERC],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DA],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_BC_ICMS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_ICMS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_BC_ICMS_ST],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_ICMS_ST],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_PIS],\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_COFINS]\r\n\t\t\t\t\t)\r\n\t\t\t\t\tVALUES\r\n\t\t\t\t\t(\r\n\t\t\t\t\t\t@p_ID_PAI,\r\n\t\t\t\t\t\t@p_LINHA,\r\n\t\t\t\t\t\t@p_HASH,\r\n\t\t\t\t\t\t@p_REG,\r\n\t\t\t\t\t\t@p_COD_MOD,\r\n\t\t\t\t\t\t@p_COD_MUN,\r\n\t\t\t\t\t\t@p_SER,\r\n\t\t\t\t\t\t@p_SUB,\r\n\t\t\t\t\t\t@p_COD_CONS,\r\n\t\t\t\t\t\t@p_QTD_CONS,\r\n\t\t\t\t\t\t@p_QTD_CANC,\r\n\t\t\t\t\t\t@p_DT_DOC,\r\n\t\t\t\t\t\t@p_VL_DOC,\r\n\t\t\t\t\t\t@p_VL_DESC,\r\n\t\t\t\t\t\t@p_CONS,\r\n\t\t\t\t\t\t@p_VL_FORN,\r\n\t\t\t\t\t\t@p_VL_SERV_NT,\r\n\t\t\t\t\t\t@p_VL_TERC,\r\n\t\t\t\t\t\t@p_VL_DA,\r\n\t\t\t\t\t\t@p_VL_BC_ICMS,\r\n\t\t\t\t\t\t@p_VL_ICMS,\r\n\t\t\t\t\t\t@p_VL_BC_ICMS_ST,\r\n\t\t\t\t\t\t@p_VL_ICMS_ST,\r\n\t\t\t\t\t\t@p_VL_PIS,\r\n\t\t\t\t\t\t@p_VL_COFINS\r\n\t\t\t\t\t);\r\n\t\t\t\t\tSELECT CONVERT(bigint, scope_identity())";
                        // The long fields are value types and are sent as given, so a record with
                        // no parent still writes whatever ID_PAI holds, for example 0.
                        command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC600.ID_PAI;
                        command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC600.LINHA;
                        command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC600.HASH;
                        // A null string goes to the database as DBNull. An empty string, which is
                        // what ParseSpfRegC600 produces for a NULL column, is stored as an empty
                        // string and not as NULL.
                        command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC600.REG != null) ? ((object)_SpfRegC600.REG) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((_SpfRegC600.COD_MOD != null) ? ((object)_SpfRegC600.COD_MOD) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar, 7).Value = ((_SpfRegC600.COD_MUN != null) ? ((object)_SpfRegC600.COD_MUN) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((_SpfRegC600.SER != null) ? ((object)_SpfRegC600.SER) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((_SpfRegC600.SUB != null) ? ((object)_SpfRegC600.SUB) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar, 2).Value = ((_SpfRegC600.COD_CONS != null) ? ((object)_SpfRegC600.COD_CONS) : ((object)DBNull.Value));
                        // The text parameters are declared with a fixed size, such as 4 for REG or
                        // 0xff here. The declared size sets how much of the string the parameter
                        // carries, so it should match the column definition.
                        command.Parameters.Add("@p_QTD_CONS", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.QTD_CONS != null) ? ((object)_SpfRegC600.QTD_CONS) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_QTD_CANC", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.QTD_CANC != null) ? ((object)_SpfRegC600.QTD_CANC) : ((object)DBNull.Value));
                        // A nullable without a value maps to DBNull. SqlDbType.Date keeps only the
                        // date part of DT_DOC, so any time of day is dropped on write.
                        command.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC600.DT_DOC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.DT_DOC);
                        // The decimal parameters are declared without precision or scale. The
                        // value is boxed from the nullable and sent as a decimal.
                        command.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DOC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DOC);
                        command.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DESC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DESC);
                        command.Parameters.Add("@p_CONS", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.CONS != null) ? ((object)_SpfRegC600.CONS) : ((object)DBNull.Value));
                        command.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = !_SpfRegC600.VL_FORN.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_FORN);
                        command.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = !_SpfRegC600.VL_SERV_NT.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_SERV_NT);
                        command.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_TERC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_TERC);
                        command.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DA.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DA);
                        command.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_BC_ICMS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_BC_ICMS);
                        command.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_ICMS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_ICMS);
                        command.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC600.VL_BC_ICMS_ST.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_BC_ICMS_ST);
                        command.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC600.VL_ICMS_ST.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_ICMS_ST);
                        command.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_PIS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_PIS);
                        command.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_COFINS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_COFINS);
                        // The cast unboxes the scalar straight to long. It works only because the
                        // query converts the identity to bigint; with the raw numeric result the
                        // cast would throw InvalidCastException.
                        return (long) command.ExecuteScalar();
                    }
                    catch (Exception exception1)
                    {
                        // Any failure after the connection opens, including the cast above, is
                        // rethrown as a plain Exception whose text adds only the original message.
                        // The original exception is not attached as InnerException.
                        throw new Exception("[dbo].[SpfRegC600]DAL - Falha na inclusão no banco. \n" + exception1.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the record whose ID matches, or null when no row has that ID. The query is
        /// parameterized, so the ID cannot change the SQL text.
        /// </summary>
        public static SpfRegC600 Ler(long SpfRegC600ID)
        {
            SpfRegC600 item = new SpfRegC600();
            DataSet dataSet = new DataSet();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    // ID is expected to be unique. TOP 1 limits the result to one row either way.
                    command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC600] WHERE [dbo].[SpfRegC600].[ID] = @p_ID";
                    command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC600ID;
                    // SqlDataAdapter.Fill loads the whole result into the DataSet. Tables[0] is
                    // the only table, because the command holds one SELECT.
                    new SqlDataAdapter(command).Fill(dataSet);
                    // The connection is closed as soon as the data is buffered. Parsing then works
                    // on the DataSet alone, and the using block still disposes the connection if
                    // Fill throws.
                    command.Connection.Close();
                    // No matching ID is reported as null rather than an exception. Alterar and
                    // Excluir rely on this to decide whether to go on.
                    if (dataSet.Tables[0].Rows.Count == 0)
                    {
                        return null;
                    }
                    // Any parse error, such as a DBNull in ID or HASH, comes out of here
                    // unwrapped, because this method has no catch.
                    item = ParseSpfRegC600(dataSet.Tables[0].Rows[0]);
                    return item;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row with the object's ID. It returns false without
        /// touching the database when Ler finds no such row, and otherwise returns true only if
        /// exactly one row changed.
        /// </summary>
        public static bool Alterar(SpfRegC600 _SpfRegC600)
        {
            // This existence check uses its own connection and finishes before the update opens
            // another one. A null argument fails here with NullReferenceException, before any
            // command runs.
            if (Ler(_SpfRegC600.ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        try
                        {
                            // Every column except ID is in the SET list, so all fields of the
                            // object are written. Null nullable fields clear their columns, and
                            // null strings are stored as NULL.
                            command.CommandText = "UPDATE [dbo].[SpfRegC600]\r\n\t\t\t\t\tSET\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[ID_PAI] = @p_ID_PAI,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[LINHA] = @p_LINHA,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[HASH] = @p_HASH,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[REG] = @p_REG,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_MOD] = @p_COD_MOD,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_MUN] = @p_COD_MUN,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[SER] = @p_SER,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[SUB] = @p_SUB,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[COD_CONS] = @p_COD_CONS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[QTD_CONS] = @p_QTD_CONS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[QTD_CANC] = @p_QTD_CANC,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[DT_DOC] = @p_DT_DOC,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DOC] = @p_VL_DOC,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DESC] = @p_VL_DESC,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[CONS] = @p_CONS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_FORN] = @p_VL_FORN,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_SERV_NT] = @p_VL_SERV_NT,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_TERC] = @p_VL_TERC,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_DA] = @p_VL_DA,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_BC_ICMS] = @p_VL_BC_ICMS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_ICMS] = @p_VL_ICMS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_ICMS_ST] = @p_VL_ICMS_ST,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_PIS] = @p_VL_PIS,\r\n\t\t\t\t\t\t[dbo].[SpfRegC600].[VL_COFINS] = @p_VL_COFINS\r\n\t\t\t\t\tWHERE [dbo].[SpfRegC600].[ID] = @p_ID";
                            // @p_ID only selects the row in the WHERE clause. The key itself is
                            // never changed by this method.
                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC600.ID;
                            command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC600.ID_PAI;
                            command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC600.LINHA;
                            command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC600.HASH;
                            command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC600.REG != null) ? ((object)_SpfRegC600.REG) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((_SpfRegC600.COD_MOD != null) ? ((object)_SpfRegC600.COD_MOD) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar, 7).Value = ((_SpfRegC600.COD_MUN != null) ? ((object)_SpfRegC600.COD_MUN) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((_SpfRegC600.SER != null) ? ((object)_SpfRegC600.SER) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((_SpfRegC600.SUB != null) ? ((object)_SpfRegC600.SUB) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar, 2).Value = ((_SpfRegC600.COD_CONS != null) ? ((object)_SpfRegC600.COD_CONS) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_QTD_CONS", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.QTD_CONS != null) ? ((object)_SpfRegC600.QTD_CONS) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_QTD_CANC", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.QTD_CANC != null) ? ((object)_SpfRegC600.QTD_CANC) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC600.DT_DOC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.DT_DOC);
                            command.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DOC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DOC);
                            command.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DESC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DESC);
                            command.Parameters.Add("@p_CONS", SqlDbType.VarChar, 0xff).Value = ((_SpfRegC600.CONS != null) ? ((object)_SpfRegC600.CONS) : ((object)DBNull.Value));
                            command.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = !_SpfRegC600.VL_FORN.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_FORN);
                            command.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = !_SpfRegC600.VL_SERV_NT.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_SERV_NT);
                            command.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = !_SpfRegC600.VL_TERC.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_TERC);
                            command.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = !_SpfRegC600.VL_DA.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_DA);
                            command.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_BC_ICMS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_BC_ICMS);
                            command.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_ICMS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_ICMS);
                            command.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC600.VL_BC_ICMS_ST.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_BC_ICMS_ST);
                            command.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC600.VL_ICMS_ST.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_ICMS_ST);
                            command.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_PIS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_PIS);
                            command.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC600.VL_COFINS.HasValue ? ((object)DBNull.Value) : ((object)_SpfRegC600.VL_COFINS);
                            // ExecuteNonQuery returns the number of affected rows. With the prior
                            // Ler check that count is normally 1, and a different count, such as 0
                            // if the row vanished between the two calls, yields false.
                            return (command.ExecuteNonQuery() == 1);
                        }
                        catch (Exception exception1)
                        {
                            throw new Exception("[dbo].[SpfRegC600]DAL - Falha na alteração no banco. \n" + exception1.Message);
                        }
                    }
                }
            }
            // Reached only when Ler returned null, that is, when no row has the given ID.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID. It returns false when the row does not exist, and
        /// true only when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC600ID)
        {
            // Like Alterar, this reads the full row first just to test that it exists. A row whose
            // columns cannot be parsed therefore makes the delete throw from inside Ler.
            if (Ler(SpfRegC600ID) != null)
            {
                using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        command.Connection.Open();
                        try
                        {
                            command.CommandText = "DELETE FROM [dbo].[SpfRegC600] WHERE [dbo].[SpfRegC600].[ID] = @p_ID";
                            command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC600ID;
                            // The affected row count is kept before the connection is closed,
                            // because the return value is based on it.
                            int num = command.ExecuteNonQuery();
                            command.Connection.Close();
                            // The connection is closed explicitly on success. On failure the using
                            // block disposes it after the catch rethrows.
                            return (num == 1);
                        }
                        catch (Exception exception1)
                        {
                            // Failures are wrapped the same way as in Incluir, keeping only the
                            // original message text.
                            throw new Exception("[dbo].[SpfRegC600]DAL - Falha na alteração no banco. \n" + exception1.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row for the ID.
            return false;
        }

        /// <summary>
        /// Returns every row of the table as a list, in the order the database returns them. With
        /// no match the list is empty rather than null.
        /// </summary>
        public static List<SpfRegC600> LerTodos(string whereOrder = null)
        {
            List<SpfRegC600> list = new List<SpfRegC600>();
            DataSet dataSet = new DataSet();
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT * FROM [dbo].[SpfRegC600]";
                    // whereOrder is appended as raw SQL after one space, with no parameters. It
                    // must be a complete clause that can follow the FROM, for example "WHERE
                    // ID_PAI = 5 ORDER BY LINHA". Null adds nothing, while an empty string adds
                    // only a trailing space.
                    if (whereOrder != null)
                    {
                        command.CommandText = command.CommandText + " " + whereOrder;
                    }
                    new SqlDataAdapter(command).Fill(dataSet);
                    command.Connection.Close();
                    // Each row is parsed with ParseSpfRegC600, so one row with a bad or NULL key
                    // column makes the whole call throw and return no partial list.
                    foreach (DataRow row in dataSet.Tables[0].Rows)
                    {
                        list.Add(ParseSpfRegC600(row));
                    }
                    return list;
                }
            }
        }

        /// <summary>
        /// Returns the total number of rows in the table, with no filter. It does not take the
        /// whereOrder text that LerTodos accepts.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand command = new SqlCommand())
                {
                    command.Connection = connection;
                    command.Connection.Open();
                    command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC600]";
                    // COUNT(*) returns a SQL int, so ExecuteScalar gives a boxed Int32 and the
                    // unboxing cast to int matches it exactly.
                    int num = (int) command.ExecuteScalar();
                    command.Connection.Close();
                    return num;
                }
            }
        }
    }
}
