/*
 * Reads and writes rows of the [dbo].[SpfRegC815] table as SpfRegC815 objects, opening a new
 * SqlConnection for each call from the Modelo.Configuracao.RegraNegocio.Conexao string. The read
 * paths, Ler and LerTodos, fill a DataSet and pass each DataRow to ParseSpfRegC815, the one place
 * where column values become typed properties. Incluir and Alterar bind the same seventeen data
 * columns as parameters, sending null strings and empty nullable decimals as DBNull. Alterar and
 * Excluir first call Ler to confirm the ID exists, so each uses two connections in sequence and
 * returns false without writing when the row is absent.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// The class has no fields, and every member is static and opens its own connection, so calls
    /// share no state and run in no common transaction.
    /// </summary>
    public class SpfRegC815DAL
    {
        // Parse
        public static SpfRegC815 ParseSpfRegC815(DataRow row)
        {
            // Each nullable decimal column is checked with IsNull before parsing, because
            // DBNull.ToString() yields an empty string that decimal.Parse rejects; a NULL column
            // therefore stays null on the object. The value goes through ToString and then
            // decimal.Parse, both under the current thread culture, so the text form round-trips
            // within one culture.
            decimal? QUANT_CONV_ = null;
            if (!row.IsNull("QUANT_CONV"))
                QUANT_CONV_ = decimal.Parse(row["QUANT_CONV"].ToString());

            decimal? VL_UNIT_CONV_ = null;
            if (!row.IsNull("VL_UNIT_CONV"))
                VL_UNIT_CONV_ = decimal.Parse(row["VL_UNIT_CONV"].ToString());

            decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV_ = null;
            if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV"))
                VL_UNIT_ICMS_NA_OPERACAO_CONV_ = decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());

            decimal? VL_UNIT_ICMS_OP_CONV_ = null;
            if (!row.IsNull("VL_UNIT_ICMS_OP_CONV"))
                VL_UNIT_ICMS_OP_CONV_ = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());

            decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV_ = null;
            if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"))
                VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV_ = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV_ = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV"))
                VL_UNIT_ICMS_ST_ESTOQUE_CONV_ = decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_ = null;
            if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"))
                VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_ = decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());

            decimal? VL_UNIT_ICMS_ST_CONV_REST_ = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST"))
                VL_UNIT_ICMS_ST_CONV_REST_ = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());

            decimal? VL_UNIT_FCP_ST_CONV_REST_ = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST"))
                VL_UNIT_FCP_ST_CONV_REST_ = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());

            decimal? VL_UNIT_ICMS_ST_CONV_COMPL_ = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL"))
                VL_UNIT_ICMS_ST_CONV_COMPL_ = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());

            decimal? VL_UNIT_FCP_ST_CONV_COMPL_ = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL"))
                VL_UNIT_FCP_ST_CONV_COMPL_ = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());

            // ID, ID_PAI, LINHA and HASH are parsed without a null check, so the query must return
            // non-null values for them; a NULL there turns into an empty string and long.Parse
            // throws. String columns get no check either: a NULL REG, COD_MOT_REST_COMPL or UNID
            // comes back as an empty string, not null, and if that object is later passed to
            // Incluir or Alterar the column receives an empty string instead of NULL.
            SpfRegC815 _SpfRegC815 = new SpfRegC815
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
                QUANT_CONV = QUANT_CONV_,
                UNID = row["UNID"].ToString(),
                VL_UNIT_CONV = VL_UNIT_CONV_,
                VL_UNIT_ICMS_NA_OPERACAO_CONV = VL_UNIT_ICMS_NA_OPERACAO_CONV_,
                VL_UNIT_ICMS_OP_CONV = VL_UNIT_ICMS_OP_CONV_,
                VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV_,
                VL_UNIT_ICMS_ST_ESTOQUE_CONV = VL_UNIT_ICMS_ST_ESTOQUE_CONV_,
                VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_,
                VL_UNIT_ICMS_ST_CONV_REST = VL_UNIT_ICMS_ST_CONV_REST_,
                VL_UNIT_FCP_ST_CONV_REST = VL_UNIT_FCP_ST_CONV_REST_,
                VL_UNIT_ICMS_ST_CONV_COMPL = VL_UNIT_ICMS_ST_CONV_COMPL_,
                VL_UNIT_FCP_ST_CONV_COMPL = VL_UNIT_FCP_ST_CONV_COMPL_
            };

            return _SpfRegC815;
        }


        // Incluir
        public static long Incluir(SpfRegC815 _SpfRegC815)
        {
            // The using blocks dispose the connection and command on every exit, including the
            // return inside try and the rethrow in catch.
            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConexao;
                    // Open runs outside the try, so a failure to connect propagates with its own
                    // exception type instead of the wrapper built in the catch below.
                    objCommand.Connection.Open();

                    try
                    {
                        // ID is not among the inserted columns; the batch ends with SELECT
                        // CONVERT(bigint, scope_identity()), so ExecuteScalar returns the key the
                        // database generated for this insert, already typed as bigint.
                        objCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC815]
					(
						[dbo].[SpfRegC815].[ID_PAI],
						[dbo].[SpfRegC815].[LINHA],
						[dbo].[SpfRegC815].[HASH],
						[dbo].[SpfRegC815].[REG],
						[dbo].[SpfRegC815].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC815].[QUANT_CONV],
						[dbo].[SpfRegC815].[UNID],
						[dbo].[SpfRegC815].[VL_UNIT_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ST_CONV_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOT_REST_COMPL,
						@p_QUANT_CONV,
						@p_UNID,
						@p_VL_UNIT_CONV,
						@p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						@p_VL_UNIT_ICMS_OP_CONV,
						@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						@p_VL_UNIT_ICMS_ST_CONV_REST,
						@p_VL_UNIT_FCP_ST_CONV_REST,
						@p_VL_UNIT_ICMS_ST_CONV_COMPL,
						@p_VL_UNIT_FCP_ST_CONV_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

                        // The three BigInt parameters take the long values directly, so they are
                        // never sent as NULL.
                        objCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.ID_PAI;
                        objCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.LINHA;
                        objCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.HASH;
                        // Strings map null to DBNull.Value; the NVarChar sizes 4, 5 and 6 set the
                        // parameter length used for REG, COD_MOT_REST_COMPL and UNID.
                        objCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegC815.REG != null) ? _SpfRegC815.REG : System.DBNull.Value;
                        objCommand.Parameters.Add("@p_COD_MOT_REST_COMPL", System.Data.SqlDbType.NVarChar, 5).Value = (_SpfRegC815.COD_MOT_REST_COMPL != null) ? _SpfRegC815.COD_MOT_REST_COMPL : System.DBNull.Value;
                        // Nullable decimals are tested with HasValue: an empty value goes as
                        // DBNull.Value, otherwise the decimal itself is sent.
                        objCommand.Parameters.Add("@p_QUANT_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.QUANT_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.QUANT_CONV;
                        objCommand.Parameters.Add("@p_UNID", System.Data.SqlDbType.NVarChar, 6).Value = (_SpfRegC815.UNID != null) ? _SpfRegC815.UNID : System.DBNull.Value;
                        objCommand.Parameters.Add("@p_VL_UNIT_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_NA_OPERACAO_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_NA_OPERACAO_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_OP_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_OP_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
                        objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_CONV_REST;
                        objCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ST_CONV_REST;
                        objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_CONV_COMPL;
                        objCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ST_CONV_COMPL;

                        // The unboxing cast below needs the scalar to be a boxed long, which the
                        // CONVERT to bigint in the SQL provides; a different type would fail the
                        // cast and be rethrown by the catch.
                        object result = objCommand.ExecuteScalar();
                        return (long)result;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or executing the command is rethrown as a
                        // plain Exception whose message is the table prefix, a newline and the
                        // original message; the original exception is not attached as
                        // InnerException.
                        throw new Exception("[dbo].[SpfRegC815]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }


        // Ler(id)
        public static SpfRegC815 Ler(long SpfRegC815ID)
        {
            SpfRegC815 _SpfRegC815 = new SpfRegC815();

            DataSet ds = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConexao;
                    objCommand.Connection.Open();
                    // TOP 1 caps the result at one row, and the lookup is by the ID column through
                    // a BigInt parameter.
                    objCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC815] WHERE [dbo].[SpfRegC815].[ID] = @p_ID";
                    objCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC815ID;
                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
                    // Fill uses the connection already opened above and leaves it open, which is
                    // why Close is called explicitly right after.
                    objDataAdapter.Fill(ds);
                    objCommand.Connection.Close();
                    // An unknown ID still yields Tables[0], only with no rows, and the method then
                    // returns null; Alterar and Excluir rely on that null to decide whether to
                    // write.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    _SpfRegC815 = ParseSpfRegC815(ds.Tables[0].Rows[0]);
                    return _SpfRegC815;
                }
            }
        }


        // Ler()
        public static List<SpfRegC815> LerTodos(string whereOrder = null)
        {
            // When the query returns no rows this list is returned empty, never null.
            List<SpfRegC815> SpfRegC815Lista = new List<SpfRegC815>();

            DataSet ds = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConexao;
                    objCommand.Connection.Open();
                    objCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC815]";
                    // whereOrder is appended as raw SQL after one space, so it must carry its own
                    // keywords: passing "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT * FROM
                    // [dbo].[SpfRegC815] WHERE ID_PAI = 7 ORDER BY LINHA. Null selects the whole
                    // table; the text is not parameterised.
                    if (whereOrder != null)
                        objCommand.CommandText += " " + whereOrder;
                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
                    objDataAdapter.Fill(ds);
                    objCommand.Connection.Close();

                    // Objects are added in the order the result set delivered the rows.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        SpfRegC815Lista.Add(ParseSpfRegC815(row));
                    }

                    return SpfRegC815Lista;
                }
            }
        }



        // Ler Count
        public static int LerCount()
        {
            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConexao;
                    objCommand.Connection.Open();
                    objCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC815]";
                    // COUNT(*) returns a SQL int, so the boxed scalar unboxes directly to int;
                    // with no WHERE clause this counts every row in the table.
                    int valorLinhas = (int)objCommand.ExecuteScalar();
                    objCommand.Connection.Close();

                    return valorLinhas;
                }
            }
        }


        // Alterar
        public static bool Alterar(SpfRegC815 _SpfRegC815)
        {
            // The existence check reads the full row on its own connection before the update opens
            // another; if the row is deleted between the two, the UPDATE affects zero rows and the
            // method returns false.
            if (Ler(_SpfRegC815.ID) != null)
            {
                using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConexao;
                        objCommand.Connection.Open();
                        try
                        {
                            // Every data column is overwritten from the object, so a nullable
                            // property without a value sets its column to NULL; ID appears only in
                            // the WHERE clause.
                            objCommand.CommandText = @"UPDATE [dbo].[SpfRegC815]
					SET
						[dbo].[SpfRegC815].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC815].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC815].[HASH] = @p_HASH,
						[dbo].[SpfRegC815].[REG] = @p_REG,
						[dbo].[SpfRegC815].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC815].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC815].[UNID] = @p_UNID,
						[dbo].[SpfRegC815].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC815].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC815].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL
					WHERE [dbo].[SpfRegC815].[ID] = @p_ID";

                            // @p_ID comes from the same ID the existence check used.
                            objCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.ID;
                            objCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.ID_PAI;
                            objCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.LINHA;
                            objCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC815.HASH;
                            objCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegC815.REG != null) ? _SpfRegC815.REG : System.DBNull.Value;
                            objCommand.Parameters.Add("@p_COD_MOT_REST_COMPL", System.Data.SqlDbType.NVarChar, 5).Value = (_SpfRegC815.COD_MOT_REST_COMPL != null) ? _SpfRegC815.COD_MOT_REST_COMPL : System.DBNull.Value;
                            objCommand.Parameters.Add("@p_QUANT_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.QUANT_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.QUANT_CONV;
                            objCommand.Parameters.Add("@p_UNID", System.Data.SqlDbType.NVarChar, 6).Value = (_SpfRegC815.UNID != null) ? _SpfRegC815.UNID : System.DBNull.Value;
                            objCommand.Parameters.Add("@p_VL_UNIT_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_NA_OPERACAO_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_NA_OPERACAO_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_OP_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_OP_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
                            objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_CONV_REST;
                            objCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ST_CONV_REST;
                            objCommand.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_ICMS_ST_CONV_COMPL;
                            objCommand.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (!_SpfRegC815.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? System.DBNull.Value : _SpfRegC815.VL_UNIT_FCP_ST_CONV_COMPL;

                            // The result is true only when exactly one row was updated; for
                            // example a matching ID gives 1 and true, while a row removed after
                            // the check gives 0 and false.
                            int result = objCommand.ExecuteNonQuery();
                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            // Errors are wrapped the same way as in Incluir, and the using blocks
                            // still dispose the connection.
                            throw new Exception("[dbo].[SpfRegC815]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            else
                return false;
        }


        // Excluir
        public static bool Excluir(long SpfRegC815ID)
        {
            // As in Alterar, a missing ID returns false without opening the connection for the
            // delete.
            if (Ler(SpfRegC815ID) != null)
            {
                using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConexao;
                        objCommand.Connection.Open();

                        try
                        {
                            objCommand.CommandText = "DELETE FROM [dbo].[SpfRegC815] WHERE [dbo].[SpfRegC815].[ID] = @p_ID";
                            objCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC815ID;
                            // True only when exactly one row was deleted; the connection is closed
                            // before the count is compared, and the using block disposes it
                            // afterwards.
                            int result = objCommand.ExecuteNonQuery();
                            objCommand.Connection.Close();

                            return (result == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            // Failures are wrapped with the same message text Alterar uses, so the
                            // message alone does not tell a failed delete from a failed update.
                            throw new Exception("[dbo].[SpfRegC815]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            else
                return false;
        }
    }

}
