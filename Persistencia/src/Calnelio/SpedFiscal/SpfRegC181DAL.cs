/*
 * Reads and writes rows of the [dbo].[SpfRegC181] table and turns them into SpfRegC181 objects.
 * Every method is static and opens its own SqlConnection from RegraNegocio.Conexao, so calls share
 * no state apart from that connection string. ParseSpfRegC181 is the one row-to-object converter,
 * and Ler and LerTodos both use it. Incluir and Alterar bind the same column list with the same
 * null handling. Alterar and Excluir first call Ler and return false without touching the table
 * when the ID is not found. Failures in the write methods are rethrown as a plain Exception whose
 * message starts with the table name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds no fields or instance state, so callers use it only through its static methods, and
    /// any number of calls can run side by side, each on its own connection.
    /// </summary>
    public class SpfRegC181DAL
    {
        /// <summary>
        /// Builds a SpfRegC181 from one DataRow of a SELECT * on this table, so the row must hold
        /// every column named below, or the indexer throws. Nullable numeric and date columns are
        /// checked with IsNull first and stay null when the column is NULL. The ID, ID_PAI, LINHA
        /// and HASH columns are parsed without a null check, so a NULL there becomes an empty
        /// string and long.Parse throws FormatException. Text columns go through ToString, so a
        /// NULL text column comes back as an empty string, not null.
        /// </summary>
        public static SpfRegC181 ParseSpfRegC181(DataRow row)
        {
            // Each nullable value is read the same way: it starts as null and is set only when the
            // column is not NULL. The column value is then turned into text and parsed back, and
            // both steps use the current culture. For example, 12.5 becomes "12,5" under a
            // comma-decimal culture and parses back to 12.5.
            decimal? newQUANT_CONV = null;
            if(row.IsNull("QUANT_CONV")==false) newQUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());
        		
            DateTime? newDT_DOC_SAIDA = null;
            // The date goes through the same text round trip. Any time part that the column
            // carries survives only as far as DateTime.ToString and DateTime.Parse keep it under
            // the current culture.
            if(row.IsNull("DT_DOC_SAIDA")==false) newDT_DOC_SAIDA = DateTime.Parse(row["DT_DOC_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_CONV_SAIDA")==false) newVL_UNIT_CONV_SAIDA = decimal.Parse(row["VL_UNIT_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA")==false) newVL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA = decimal.Parse(row["VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA")==false) newVL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA = decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA")==false) newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA = decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA")==false) newVL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA = decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_ICMS_OP_CONV_SAIDA = null;
            if(row.IsNull("VL_UNIT_ICMS_OP_CONV_SAIDA")==false) newVL_UNIT_ICMS_OP_CONV_SAIDA = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV_SAIDA"].ToString());
        		
            decimal? newVL_UNIT_ICMS_ST_CONV_REST = null;
            if(row.IsNull("VL_UNIT_ICMS_ST_CONV_REST")==false) newVL_UNIT_ICMS_ST_CONV_REST = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());
        		
            decimal? newVL_UNIT_FCP_ST_CONV_REST = null;
            if(row.IsNull("VL_UNIT_FCP_ST_CONV_REST")==false) newVL_UNIT_FCP_ST_CONV_REST = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());
        		
            decimal? newVL_UNIT_ICMS_ST_CONV_COMPL = null;
            if(row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL")==false) newVL_UNIT_ICMS_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());
        		
            decimal? newVL_UNIT_FCP_ST_CONV_COMPL = null;
            if(row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL")==false) newVL_UNIT_FCP_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());
        		
            // Fills the object from the row, with ID taken from the database key. Because text
            // properties are never null here, writing this object back through Incluir or Alterar
            // stores '' where the row held NULL.
            SpfRegC181 ret = new SpfRegC181
            {
                ID = long.Parse(row["ID"].ToString()),
	            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
	            LINHA = long.Parse(row["LINHA"].ToString()),
	            HASH = long.Parse(row["HASH"].ToString()),
	            REG = row["REG"].ToString(),
	            COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
	            QUANT_CONV = newQUANT_CONV,
	            UNID = row["UNID"].ToString(),
	            COD_MOD_SAIDA = row["COD_MOD_SAIDA"].ToString(),
	            SERIE_SAIDA = row["SERIE_SAIDA"].ToString(),
	            ECF_FAB_SAIDA = row["ECF_FAB_SAIDA"].ToString(),
	            NUM_DOC_SAIDA = row["NUM_DOC_SAIDA"].ToString(),
	            CHV_DFE_SAIDA = row["CHV_DFE_SAIDA"].ToString(),
	            DT_DOC_SAIDA = newDT_DOC_SAIDA,
	            NUM_ITEM_SAIDA = row["NUM_ITEM_SAIDA"].ToString(),
	            VL_UNIT_CONV_SAIDA = newVL_UNIT_CONV_SAIDA,
	            VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA = newVL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA,
	            VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA = newVL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA,
	            VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA = newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA,
	            VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA = newVL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA,
	            VL_UNIT_ICMS_OP_CONV_SAIDA = newVL_UNIT_ICMS_OP_CONV_SAIDA,
	            VL_UNIT_ICMS_ST_CONV_REST = newVL_UNIT_ICMS_ST_CONV_REST,
	            VL_UNIT_FCP_ST_CONV_REST = newVL_UNIT_FCP_ST_CONV_REST,
	            VL_UNIT_ICMS_ST_CONV_COMPL = newVL_UNIT_ICMS_ST_CONV_COMPL,
	            VL_UNIT_FCP_ST_CONV_COMPL = newVL_UNIT_FCP_ST_CONV_COMPL

            };
            // The caller receives a new object each time. Nothing is cached, so two reads of the
            // same ID give independent instances.
            return ret;
        }
        /// <summary>
        /// Inserts one row from the object and returns the new ID that the database generated. The
        /// object's own ID property is ignored, because ID is neither in the column list nor bound
        /// as a parameter.
        /// </summary>
        public static long Incluir(SpfRegC181 _SpfRegC181)
        {
            // The using blocks dispose the command and the connection on every exit path,
            // including the rethrow in the catch block, so the connection is closed without an
            // explicit Close call.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    // The connection is opened before the try block, so a failure to connect
                    // escapes as the raw SqlException instead of the wrapped message below.
                    cmd.Connection.Open();
                    try
                    {
                        // The INSERT and the SELECT run as one batch on the same connection, so
                        // scope_identity() returns the identity value created by this INSERT.
                        // CONVERT to bigint is needed because scope_identity() returns a numeric
                        // value, and the boxed result could not be unboxed straight to long.
                        cmd.CommandText = 
                        @"INSERT INTO [dbo].[SpfRegC181]
					(
						[dbo].[SpfRegC181].[ID_PAI],
						[dbo].[SpfRegC181].[LINHA],
						[dbo].[SpfRegC181].[HASH],
						[dbo].[SpfRegC181].[REG],
						[dbo].[SpfRegC181].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC181].[QUANT_CONV],
						[dbo].[SpfRegC181].[UNID],
						[dbo].[SpfRegC181].[COD_MOD_SAIDA],
						[dbo].[SpfRegC181].[SERIE_SAIDA],
						[dbo].[SpfRegC181].[ECF_FAB_SAIDA],
						[dbo].[SpfRegC181].[NUM_DOC_SAIDA],
						[dbo].[SpfRegC181].[CHV_DFE_SAIDA],
						[dbo].[SpfRegC181].[DT_DOC_SAIDA],
						[dbo].[SpfRegC181].[NUM_ITEM_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_OP_CONV_SAIDA],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ST_CONV_COMPL]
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
						@p_COD_MOD_SAIDA,
						@p_SERIE_SAIDA,
						@p_ECF_FAB_SAIDA,
						@p_NUM_DOC_SAIDA,
						@p_CHV_DFE_SAIDA,
						@p_DT_DOC_SAIDA,
						@p_NUM_ITEM_SAIDA,
						@p_VL_UNIT_CONV_SAIDA,
						@p_VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA,
						@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA,
						@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA,
						@p_VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA,
						@p_VL_UNIT_ICMS_OP_CONV_SAIDA,
						@p_VL_UNIT_ICMS_ST_CONV_REST,
						@p_VL_UNIT_FCP_ST_CONV_REST,
						@p_VL_UNIT_ICMS_ST_CONV_COMPL,
						@p_VL_UNIT_FCP_ST_CONV_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // The ID_PAI, LINHA and HASH parameters are bound directly because they
                        // are non-nullable longs. The nullable properties below are mapped to
                        // DBNull.Value when empty.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC181.ID_PAI;
	                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC181.LINHA;
	                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC181.HASH;
	                    // The ternary casts one branch to object so that both branches share a
	                    // type. A null string becomes DBNull.Value and is stored as SQL NULL,
	                    // while an empty string is stored as ''. The size passed to Add (4 here)
	                    // caps the length that the parameter sends for the value.
	                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC181.REG == null) ? (object)DBNull.Value : _SpfRegC181.REG;
	                    cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = (_SpfRegC181.COD_MOT_REST_COMPL == null) ? (object)DBNull.Value : _SpfRegC181.COD_MOT_REST_COMPL;
	                    // For nullable decimals, HasValue false maps to DBNull.Value. Otherwise
	                    // the boxed nullable is the plain decimal value. No precision or scale is
	                    // set on the parameter, so they are taken from the value.
	                    cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (!_SpfRegC181.QUANT_CONV.HasValue) ? DBNull.Value : (object)_SpfRegC181.QUANT_CONV;
	                    cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC181.UNID == null) ? (object)DBNull.Value : _SpfRegC181.UNID;
	                    cmd.Parameters.Add("@p_COD_MOD_SAIDA", SqlDbType.VarChar, 2).Value = (_SpfRegC181.COD_MOD_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.COD_MOD_SAIDA;
	                    cmd.Parameters.Add("@p_SERIE_SAIDA", SqlDbType.VarChar, 3).Value = (_SpfRegC181.SERIE_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.SERIE_SAIDA;
	                    // Each text parameter has its own size, here 21, and CHV_DFE_SAIDA below
	                    // uses 44. Keep these sizes equal to the column widths, and change the
	                    // matching lines in Alterar when you change them here.
	                    cmd.Parameters.Add("@p_ECF_FAB_SAIDA", SqlDbType.VarChar, 21).Value = (_SpfRegC181.ECF_FAB_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.ECF_FAB_SAIDA;
	                    cmd.Parameters.Add("@p_NUM_DOC_SAIDA", SqlDbType.VarChar, 9).Value = (_SpfRegC181.NUM_DOC_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.NUM_DOC_SAIDA;
	                    cmd.Parameters.Add("@p_CHV_DFE_SAIDA", SqlDbType.VarChar, 44).Value = (_SpfRegC181.CHV_DFE_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.CHV_DFE_SAIDA;
	                    // SqlDbType.Date sends only the date part. A DateTime of 14:30 on some day
	                    // is stored as that day with no time.
	                    cmd.Parameters.Add("@p_DT_DOC_SAIDA", SqlDbType.Date).Value = (!_SpfRegC181.DT_DOC_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.DT_DOC_SAIDA;
	                    cmd.Parameters.Add("@p_NUM_ITEM_SAIDA", SqlDbType.VarChar, 3).Value = (_SpfRegC181.NUM_ITEM_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.NUM_ITEM_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_OP_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_OP_CONV_SAIDA;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_CONV_REST;
	                    cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ST_CONV_REST;
	                    cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_CONV_COMPL;
	                    cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ST_CONV_COMPL;

                        // ExecuteScalar returns the first column of the first row of the batch's
                        // last result set, which is the converted identity from the trailing
                        // SELECT.
                        object ret = cmd.ExecuteScalar();
                        // The unboxing cast works only because the SQL converted the value to
                        // bigint. A DBNull result here would throw InvalidCastException, and the
                        // catch block below would wrap it.
                        return (long)ret;
                    }
                    catch (Exception e)
                    {
                        // Any failure in the command, the parameters or the cast is rethrown as a
                        // new Exception. Only the original message is carried over, after the
                        // table name and a newline. The original stack trace and exception type
                        // are not attached.
                        throw new System.Exception("[dbo].[SpfRegC181]DAL - Falha na inclusão no banco. " + "\n" + e.Message);
                    }
                }
            }
        }
        /// <summary>
        /// Loads the row whose ID equals SpfRegC181ID, or returns null when no row matches. Alterar
        /// and Excluir call this as an existence check before they write.
        /// </summary>
        public static SpfRegC181 Ler(long SpfRegC181ID)
        {
            SpfRegC181 _SpfRegC181 = new SpfRegC181();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    // TOP 1 limits the result to at most one row even if the ID were not unique,
                    // so the method never has to choose between rows.
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC181] WHERE [dbo].[SpfRegC181].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC181ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // The connection is closed as soon as the adapter has filled the DataSet,
                    // because parsing works on the in-memory copy. The using block would close it
                    // anyway.
                    cmd.Connection.Close();
                    // Fill always adds one table for a SELECT, even when it returns no rows, so
                    // Tables[0] exists and only its row count decides the null result.
                    if(ds.Tables[0].Rows.Count==0)
                        return null;
                    _SpfRegC181 = ParseSpfRegC181(ds.Tables[0].Rows[0]);
                    return _SpfRegC181;
                }
            }
        }

        /// <summary>
        /// Updates every column except ID for the row whose ID matches the object. It returns true
        /// only when exactly one row changed, and false when the ID does not exist.
        /// </summary>
        public static bool Alterar(SpfRegC181 _SpfRegC181)
        {
            // This existence check runs on its own connection before the UPDATE opens a second
            // one, so a missing ID costs one SELECT and no UPDATE.
            SpfRegC181 m = Ler(_SpfRegC181.ID);
            if (m != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            // The statement overwrites all columns at once, with no merging with
                            // the values just read. A property left null or empty in the object
                            // therefore clears that column.
                            cmd.CommandText = 
                            @"UPDATE [dbo].[SpfRegC181]
					SET
						[dbo].[SpfRegC181].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC181].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC181].[HASH] = @p_HASH,
						[dbo].[SpfRegC181].[REG] = @p_REG,
						[dbo].[SpfRegC181].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC181].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC181].[UNID] = @p_UNID,
						[dbo].[SpfRegC181].[COD_MOD_SAIDA] = @p_COD_MOD_SAIDA,
						[dbo].[SpfRegC181].[SERIE_SAIDA] = @p_SERIE_SAIDA,
						[dbo].[SpfRegC181].[ECF_FAB_SAIDA] = @p_ECF_FAB_SAIDA,
						[dbo].[SpfRegC181].[NUM_DOC_SAIDA] = @p_NUM_DOC_SAIDA,
						[dbo].[SpfRegC181].[CHV_DFE_SAIDA] = @p_CHV_DFE_SAIDA,
						[dbo].[SpfRegC181].[DT_DOC_SAIDA] = @p_DT_DOC_SAIDA,
						[dbo].[SpfRegC181].[NUM_ITEM_SAIDA] = @p_NUM_ITEM_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_CONV_SAIDA] = @p_VL_UNIT_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA] = @p_VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_OP_CONV_SAIDA] = @p_VL_UNIT_ICMS_OP_CONV_SAIDA,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC181].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC181].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL
					WHERE [dbo].[SpfRegC181].[ID] = @p_ID";
                            // @p_ID feeds only the WHERE clause, because ID is not in the SET
                            // list, so this method can never change a row's ID.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC181.ID;
	                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC181.ID_PAI;
	                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC181.LINHA;
	                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC181.HASH;
	                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC181.REG == null) ? (object)DBNull.Value : _SpfRegC181.REG;
	                        cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = (_SpfRegC181.COD_MOT_REST_COMPL == null) ? (object)DBNull.Value : _SpfRegC181.COD_MOT_REST_COMPL;
	                        cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (!_SpfRegC181.QUANT_CONV.HasValue) ? DBNull.Value : (object)_SpfRegC181.QUANT_CONV;
	                        cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC181.UNID == null) ? (object)DBNull.Value : _SpfRegC181.UNID;
	                        cmd.Parameters.Add("@p_COD_MOD_SAIDA", SqlDbType.VarChar, 2).Value = (_SpfRegC181.COD_MOD_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.COD_MOD_SAIDA;
	                        cmd.Parameters.Add("@p_SERIE_SAIDA", SqlDbType.VarChar, 3).Value = (_SpfRegC181.SERIE_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.SERIE_SAIDA;
	                        cmd.Parameters.Add("@p_ECF_FAB_SAIDA", SqlDbType.VarChar, 21).Value = (_SpfRegC181.ECF_FAB_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.ECF_FAB_SAIDA;
	                        cmd.Parameters.Add("@p_NUM_DOC_SAIDA", SqlDbType.VarChar, 9).Value = (_SpfRegC181.NUM_DOC_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.NUM_DOC_SAIDA;
	                        cmd.Parameters.Add("@p_CHV_DFE_SAIDA", SqlDbType.VarChar, 44).Value = (_SpfRegC181.CHV_DFE_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.CHV_DFE_SAIDA;
	                        cmd.Parameters.Add("@p_DT_DOC_SAIDA", SqlDbType.Date).Value = (!_SpfRegC181.DT_DOC_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.DT_DOC_SAIDA;
	                        cmd.Parameters.Add("@p_NUM_ITEM_SAIDA", SqlDbType.VarChar, 3).Value = (_SpfRegC181.NUM_ITEM_SAIDA == null) ? (object)DBNull.Value : _SpfRegC181.NUM_ITEM_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_OP_ESTOQUE_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_ESTOQUE_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_NA_OPERACAO_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV_SAIDA", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_OP_CONV_SAIDA.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_OP_CONV_SAIDA;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_CONV_REST;
	                        cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ST_CONV_REST;
	                        cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_ICMS_ST_CONV_COMPL;
	                        cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (!_SpfRegC181.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? DBNull.Value : (object)_SpfRegC181.VL_UNIT_FCP_ST_CONV_COMPL;
         
                            // ExecuteNonQuery returns the number of rows that the UPDATE affected.
                            int ret = cmd.ExecuteNonQuery();
                            // One affected row gives true. Zero, for example when the row vanished
                            // after the check, gives false, and so would a count above one.
                            return ret == 1;
                        }
                        catch (Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfRegC181]DAL - Falha na alteração no banco. " + "\n" + e.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row with this ID.
            return false;
        }
        /// <summary>
        /// Deletes the row with the given ID after checking through Ler that it exists. It returns
        /// false when there was nothing to delete.
        /// </summary>
        public static bool Excluir(long SpfRegC181ID)
        {
            // Like Alterar, the row is read first on a separate connection, and the loaded object
            // m is used only for the null test.
            SpfRegC181 m = Ler(SpfRegC181ID);
            if(m != null)
            {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try
                        {
                            // Only this table is deleted from. Rows elsewhere that point to this
                            // ID through their ID_PAI are not touched here.
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC181] WHERE [dbo].[SpfRegC181].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC181ID;
                            // ret is the number of rows deleted, and only exactly one counts as
                            // success.
                            int ret = cmd.ExecuteNonQuery();
    cmd.Connection.Close();
                            return ret == 1;
                        }
                        catch (Exception e)
                        {
                            throw new System.Exception("[dbo].[SpfRegC181]DAL - Falha na alteração no banco. " + "\n" + e.Message);
                        }
                    }
                }
            }
            // Reached when Ler returned null, so no DELETE was sent.
            return false;
        }
        /// <summary>
        /// Returns every row of the table as objects, in the order the server returns them unless
        /// whereOrder sets one. With whereOrder null you get the whole table, and with no matching
        /// rows you get an empty list, never null.
        /// </summary>
        public static List<SpfRegC181> LerTodos(string whereOrder = null)
        {
            List<SpfRegC181> lst = new List<SpfRegC181>();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    // Starts from an unfiltered SELECT *, so ParseSpfRegC181 sees every column it
                    // reads by name.
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC181]";
                    // whereOrder is appended as raw SQL after a single space, so it must be a
                    // complete clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields
                    // "SELECT * FROM [dbo].[SpfRegC181] WHERE ID_PAI = 5 ORDER BY LINHA". An empty
                    // string only adds a trailing space and returns the whole table.
                    if(whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close(); 
                    // Each row is parsed independently. A row that fails to parse, such as one
                    // with a NULL key column, throws out of the loop, and no partial list is
                    // returned.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lst.Add(ParseSpfRegC181(row));		
                    }
                    return lst;
                }
            }
        }

        /// <summary>
        /// Returns the number of rows in the whole table. It takes no filter, so it does not match
        /// a filtered LerTodos call.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    // COUNT(*) returns a SQL int, which fits the cast below.
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC181]";
                    // ExecuteScalar boxes the int count, so a direct unboxing cast to int is
                    // valid. COUNT(*) returns 0 on an empty table rather than NULL, so the cast
                    // does not meet DBNull.
                    int value = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close(); 
                    return value;
                }
            }
        }
    }
}
