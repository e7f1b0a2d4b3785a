/*
 * Maps rows of the [dbo].[SpfRegC430] SQL Server table to SpfRegC430 objects and back, using
 * static methods that each open their own connection from Modelo.Configuracao.RegraNegocio.Conexao
 * and dispose of it when they return. ParseSpfRegC430 is the one row-to-object converter, and both
 * Ler (one row) and LerTodos (many rows) use it. Incluir and Alterar bind the same columns as
 * typed parameters and send DBNull for null properties; the database generates ID on insert, and
 * ID then serves only as the key. Alterar and Excluir first call Ler to confirm the ID exists, so
 * each makes two round trips and returns false without touching the table when the row is missing.
 * The class holds no fields, so calls share no state and need no order.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    ///  [dbo].[SpfRegC430] DAL - Data Access Layer
    /// </summary>
    public class SpfRegC430DAL
    {

        /// <summary>
        /// Builds a SpfRegC430 from one DataRow, which must contain every column read below; a
        /// missing column throws ArgumentException from the indexer. Each value goes through
        /// ToString and is parsed back, so the row may hold the native SQL type or text in the
        /// current culture's format.
        /// </summary>
        public static SpfRegC430 ParseSpfRegC430(DataRow row)
        {
            // Trata nulos
            Decimal? p_QUANT_CONV = null;
            // Decimal.Parse uses the current culture, as decimal.ToString does, so the round trip
            // holds as long as the culture does not change between the two calls.
            if (!row.IsNull("QUANT_CONV"))
                p_QUANT_CONV = Decimal.Parse(row["QUANT_CONV"].ToString());

            Decimal? p_VL_UNIT_CONV = null;
            if (!row.IsNull("VL_UNIT_CONV"))
                p_VL_UNIT_CONV = Decimal.Parse(row["VL_UNIT_CONV"].ToString());

            Decimal? p_VL_UNIT_ICMS_NA_OPERACAO_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV"))
                p_VL_UNIT_ICMS_NA_OPERACAO_CONV = Decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());

            Decimal? p_VL_UNIT_ICMS_OP_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_OP_CONV"))
                p_VL_UNIT_ICMS_OP_CONV = Decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());

            Decimal? p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"))
                p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());

            Decimal? p_VL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV"))
                p_VL_UNIT_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());

            Decimal? p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"))
                p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());

            Decimal? p_VL_UNIT_ICMS_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST"))
                p_VL_UNIT_ICMS_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());

            Decimal? p_VL_UNIT_FCP_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST"))
                p_VL_UNIT_FCP_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());

            Decimal? p_VL_UNIT_ICMS_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL"))
                p_VL_UNIT_ICMS_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());

            Decimal? p_VL_UNIT_FCP_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL"))
                p_VL_UNIT_FCP_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());


            // ID, ID_PAI, LINHA and HASH are parsed without a null check, so a NULL in any of them
            // gives an empty string and Int64.Parse throws FormatException. For the text columns,
            // DBNull.ToString yields an empty string, so a NULL REG, UNID, CST_ICMS and so on
            // reaches the object as "" rather than null.
            SpfRegC430 _SpfRegC430 = new SpfRegC430
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
                QUANT_CONV = p_QUANT_CONV,
                UNID = row["UNID"].ToString(),
                VL_UNIT_CONV = p_VL_UNIT_CONV,
                VL_UNIT_ICMS_NA_OPERACAO_CONV = p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
                VL_UNIT_ICMS_OP_CONV = p_VL_UNIT_ICMS_OP_CONV,
                VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_ICMS_ST_ESTOQUE_CONV = p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
                VL_UNIT_ICMS_ST_CONV_REST = p_VL_UNIT_ICMS_ST_CONV_REST,
                VL_UNIT_FCP_ST_CONV_REST = p_VL_UNIT_FCP_ST_CONV_REST,
                VL_UNIT_ICMS_ST_CONV_COMPL = p_VL_UNIT_ICMS_ST_CONV_COMPL,
                VL_UNIT_FCP_ST_CONV_COMPL = p_VL_UNIT_FCP_ST_CONV_COMPL,
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),

            };

            return _SpfRegC430;
        }

        /// <summary>
        /// Inserts one row and returns the ID the database assigned to it. The object's own ID
        /// property is ignored, and the method does not write the new ID back into the object, so
        /// the caller must use the return value.
        /// </summary>
        public static Int64 Incluir(SpfRegC430 _SpfRegC430)
        {
            Int64 retorno = 0;
            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objComando = new SqlCommand())
                {
                    objComando.Connection = objConexao;
                    // The connection opens before the try, so a connection failure reaches the
                    // caller as the original SqlException and is not wrapped like the errors
                    // below.
                    objComando.Connection.Open();
                    try
                    {
                        // ID is left out of the column list so the database fills it. The trailing
                        // SELECT returns SCOPE_IDENTITY converted to bigint in the same batch,
                        // which yields the identity created by this INSERT and not one created by
                        // a trigger or another session.
                        objComando.CommandText = @"INSERT INTO [dbo].[SpfRegC430]
					(
						[dbo].[SpfRegC430].[ID_PAI],
						[dbo].[SpfRegC430].[LINHA],
						[dbo].[SpfRegC430].[HASH],
						[dbo].[SpfRegC430].[REG],
						[dbo].[SpfRegC430].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC430].[QUANT_CONV],
						[dbo].[SpfRegC430].[UNID],
						[dbo].[SpfRegC430].[VL_UNIT_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ST_CONV_COMPL],
						[dbo].[SpfRegC430].[CST_ICMS],
						[dbo].[SpfRegC430].[CFOP]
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
						@p_VL_UNIT_FCP_ST_CONV_COMPL,
						@p_CST_ICMS,
						@p_CFOP
					);
					SELECT CONVERT(bigint, scope_identity())";

                        // The bigint parameters take the values as they are; ID_PAI, LINHA and
                        // HASH are non-nullable longs on this path, so they are never sent as
                        // NULL.
                        objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC430.ID_PAI;
                        objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC430.LINHA;
                        objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC430.HASH;
                        // Text parameters have a fixed maximum size (REG 4, COD_MOT_REST_COMPL 5,
                        // UNID 6, CST_ICMS 3, CFOP 4). SqlClient sends at most that many
                        // characters, so a longer value is cut before it reaches the table. A null
                        // string becomes DBNull, but an empty string stays empty.
                        objComando.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC430.REG != null ? _SpfRegC430.REG : (object)DBNull.Value;
                        objComando.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.NVarChar, 5).Value = _SpfRegC430.COD_MOT_REST_COMPL != null ? _SpfRegC430.COD_MOT_REST_COMPL : (object)DBNull.Value;
                        // A nullable decimal must be sent as DBNull.Value; assigning a null
                        // reference to Value would leave the parameter without a value and the
                        // command would fail. The cast to object lets both branches of the
                        // conditional share one type.
                        objComando.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC430.QUANT_CONV == null ? (object)DBNull.Value : _SpfRegC430.QUANT_CONV;
                        objComando.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC430.UNID != null ? _SpfRegC430.UNID : (object)DBNull.Value;
                        objComando.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_NA_OPERACAO_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_OP_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_OP_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
                        objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_CONV_REST;
                        objComando.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ST_CONV_REST;
                        objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_CONV_COMPL;
                        objComando.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ST_CONV_COMPL;
                        objComando.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC430.CST_ICMS != null ? _SpfRegC430.CST_ICMS : (object)DBNull.Value;
                        objComando.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC430.CFOP != null ? _SpfRegC430.CFOP : (object)DBNull.Value;

                        // ExecuteScalar returns the first column of the first row the batch
                        // produces, which here is the bigint from the SELECT. The unboxing cast to
                        // long therefore matches exactly.
                        var id = objComando.ExecuteScalar();
                        retorno = (long)id;
                        return retorno;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or running the command is rethrown as a plain
                        // Exception. Only the inner message is appended; the original type and
                        // stack trace are not attached, so callers can catch only Exception here.
                        throw new Exception("[dbo].[SpfRegC430]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID as an object, or null when no row matches. Alterar and
        /// Excluir use it as their existence check.
        /// </summary>
        public static SpfRegC430 Ler(Int64 SpfRegC430ID)
        {
            SpfRegC430 _SpfRegC430 = new SpfRegC430();
            DataSet objDs = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objComando = new SqlCommand())
                {
                    objComando.Connection = objConexao;
                    objComando.Connection.Open();

                    // ID is a unique key in practice, so TOP 1 just guarantees that at most one
                    // row is read. SELECT * returns every column ParseSpfRegC430 needs.
                    objComando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC430] WHERE [dbo].[SpfRegC430].[ID] = @p_ID";
                    objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC430ID;

                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(objComando);

                    // The adapter fills a new table at index 0 of the DataSet. Because the
                    // connection was opened explicitly, Fill leaves it open and the next line
                    // closes it, before the using block also disposes of it.
                    objDataAdapter.Fill(objDs);
                    objComando.Connection.Close();

                    // Testa se não encontrou o registro
                    if (objDs.Tables[0].Rows.Count == 0)
                        return null;

                    // Only the first row is parsed; after the empty check above, Rows[0] always
                    // exists.
                    _SpfRegC430 = ParseSpfRegC430(objDs.Tables[0].Rows[0]);

                    return _SpfRegC430;

                }
            }
        }

        /// <summary>
        /// Overwrites every column except ID for the row whose ID matches the object's ID, and
        /// returns true when exactly one row changed. The object should come complete from Ler or
        /// ParseSpfRegC430, because null properties write NULL and the other fields are copied over
        /// whatever the row held.
        /// </summary>
        public static Boolean Alterar(SpfRegC430 _SpfRegC430)
        {
            // Faz um Select para ver se encontra o ID informado. Caso encontre ele altera.
            if (Ler(_SpfRegC430.ID) != null)
            {

                using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand objComando = new SqlCommand())
                    {
                        objComando.Connection = objConexao;
                        objComando.Connection.Open();
                        try
                        {
                            // Monta o SQL
                            objComando.CommandText = @"UPDATE [dbo].[SpfRegC430]
					SET
						[dbo].[SpfRegC430].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC430].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC430].[HASH] = @p_HASH,
						[dbo].[SpfRegC430].[REG] = @p_REG,
						[dbo].[SpfRegC430].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC430].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC430].[UNID] = @p_UNID,
						[dbo].[SpfRegC430].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC430].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC430].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL,
						[dbo].[SpfRegC430].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC430].[CFOP] = @p_CFOP
					WHERE [dbo].[SpfRegC430].[ID] = @p_ID";

                            // @p_ID appears only in the WHERE clause. ID itself is never updated,
                            // so the key cannot change through this method.
                            objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC430.ID;
                            objComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC430.ID_PAI;
                            objComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC430.LINHA;
                            objComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC430.HASH;
                            objComando.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC430.REG != null ? _SpfRegC430.REG : (object)DBNull.Value;
                            objComando.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.NVarChar, 5).Value = _SpfRegC430.COD_MOT_REST_COMPL != null ? _SpfRegC430.COD_MOT_REST_COMPL : (object)DBNull.Value;
                            objComando.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC430.QUANT_CONV == null ? (object)DBNull.Value : _SpfRegC430.QUANT_CONV;
                            objComando.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = _SpfRegC430.UNID != null ? _SpfRegC430.UNID : (object)DBNull.Value;
                            objComando.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_NA_OPERACAO_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_OP_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_OP_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
                            objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_CONV_REST;
                            objComando.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ST_CONV_REST == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ST_CONV_REST;
                            objComando.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_ICMS_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_ICMS_ST_CONV_COMPL;
                            objComando.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC430.VL_UNIT_FCP_ST_CONV_COMPL == null ? (object)DBNull.Value : _SpfRegC430.VL_UNIT_FCP_ST_CONV_COMPL;
                            objComando.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC430.CST_ICMS != null ? _SpfRegC430.CST_ICMS : (object)DBNull.Value;
                            objComando.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC430.CFOP != null ? _SpfRegC430.CFOP : (object)DBNull.Value;

                            // ExecuteNonQuery returns the number of rows the UPDATE affected. A
                            // count of 1 means the row was found and written; 0, for example when
                            // the row vanished after the Ler check, returns false without an
                            // exception.
                            int qtdeLinhasAfetadas = objComando.ExecuteNonQuery();
                            return qtdeLinhasAfetadas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC430]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }

                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID and returns true when exactly one row was removed. It
        /// returns false without issuing the DELETE when Ler finds no such row.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegC430ID)
        {
            // Faz um Select para ver se encontra o ID informado. Caso encontre ele exclui.
            if (Ler(SpfRegC430ID) != null)
            {

                using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand objComando = new SqlCommand())
                    {
                        objComando.Connection = objConexao;
                        objComando.Connection.Open();
                        try
                        {
                            // Monta o SQL
                            objComando.CommandText = @"DELETE FROM [dbo].[SpfRegC430] WHERE [dbo].[SpfRegC430].[ID] = @p_ID";

                            objComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC430ID;

                            // The row count comes from the DELETE itself, so a row removed between
                            // the Ler check and this statement gives 0 and returns false. Any
                            // error is wrapped and carries the same message text Alterar uses.
                            int qtdeLinhasAfetadas = objComando.ExecuteNonQuery();
                            objComando.Connection.Close();
                            return qtdeLinhasAfetadas == 1;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC430]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row, or the rows chosen by whereOrder, as a list in the order the database
        /// returns them. An empty result gives an empty list, never null.
        /// </summary>
        public static List<SpfRegC430> LerTodos(String whereOrder = null)
        {
            List<SpfRegC430> objLista = new List<SpfRegC430>();

            DataSet objDs = new DataSet();

            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objComando = new SqlCommand())
                {
                    objComando.Connection = objConexao;
                    objComando.Connection.Open();

                    objComando.CommandText = "SELECT * FROM [dbo].[SpfRegC430]";

                    // whereOrder is appended verbatim after a space, so it must be valid SQL that
                    // continues the SELECT. For example, "WHERE ID_PAI = 7 ORDER BY LINHA"
                    // produces "SELECT * FROM [dbo].[SpfRegC430] WHERE ID_PAI = 7 ORDER BY LINHA".
                    // With null, the whole table comes back unordered.
                    if (whereOrder != null) objComando.CommandText += " " + whereOrder;

                    SqlDataAdapter objDataAdapter = new SqlDataAdapter(objComando);

                    objDataAdapter.Fill(objDs);
                    objComando.Connection.Close();

                    // Each row goes through ParseSpfRegC430, so a single row with a NULL in ID,
                    // ID_PAI, LINHA or HASH makes the whole call throw. Errors here are not
                    // wrapped, unlike in Incluir, Alterar and Excluir.
                    foreach (DataRow objDataRow in objDs.Tables[0].Rows)
                    {
                        objLista.Add(ParseSpfRegC430(objDataRow));
                    }

                    return objLista;

                }
            }
        }

        /// <summary>
        /// Returns the total number of rows in the table, ignoring any filter; it makes no use of
        /// LerTodos or its whereOrder text.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection objConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand objComando = new SqlCommand())
                {
                    objComando.Connection = objConexao;
                    objComando.Connection.Open();

                    objComando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC430]";

                    // COUNT(*) yields a SQL int, which ExecuteScalar boxes as Int32, so the direct
                    // cast to int unboxes without conversion.
                    int _SpfRegC430 = (int)objComando.ExecuteScalar();
                    objComando.Connection.Close();

                    return _SpfRegC430;

                }
            }
        }
    }
}
