/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC380] to and from SpfRegC380 objects through
 * static methods that open a fresh connection from RegraNegocio.Conexao on each call and dispose
 * it through using blocks. Reads (Ler, LerTodos) fill a DataSet and pass each DataRow to
 * ParseSpfRegC380, while writes bind every column as a typed parameter and send DBNull for null
 * strings and empty nullable decimals. Alterar and Excluir first call Ler on a separate connection
 * and touch the table only when the ID is found, returning false otherwise. Calls share no state,
 * so they can be made in any order.
 */
using System;
using System.Collections.Generic;


using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC380DAL
    {
		/// <summary>
		/// Builds one SpfRegC380 from a DataRow whose columns carry the table's names; it is the
		/// only place reads turn raw column values into typed properties, so a new column must be
		/// added here as well as in the INSERT and UPDATE texts.
		/// </summary>
		public static SpfRegC380	ParseSpfRegC380(DataRow row) {
            // Each nullable decimal stays null when the column is DBNull; otherwise the value is
            // turned into text and parsed back with decimal.Parse under the current culture, so
            // the same pattern repeats for all eleven decimal columns.
            decimal? QUANT_CONV = null;
            if (!row.IsNull("QUANT_CONV")) QUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());
            decimal? VL_UNIT_CONV = null;
            if (!row.IsNull("VL_UNIT_CONV")) VL_UNIT_CONV = decimal.Parse(row["VL_UNIT_CONV"].ToString());
            decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV")) VL_UNIT_ICMS_NA_OPERACAO_CONV = decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());
            decimal? VL_UNIT_ICMS_OP_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_OP_CONV")) VL_UNIT_ICMS_OP_CONV = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());
            decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV")) VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());
            decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV")) VL_UNIT_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());
            decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV")) VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());
            decimal? VL_UNIT_ICMS_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST")) VL_UNIT_ICMS_ST_CONV_REST = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());
            decimal? VL_UNIT_FCP_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST")) VL_UNIT_FCP_ST_CONV_REST = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());
            decimal? VL_UNIT_ICMS_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL")) VL_UNIT_ICMS_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());
            decimal? VL_UNIT_FCP_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL")) VL_UNIT_FCP_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());
            // ID, ID_PAI, LINHA and HASH go through long.Parse with no null check, so a NULL in
            // any of them throws here; string columns use ToString, so a NULL string reads back as
            // an empty string rather than null, and a read followed by Alterar writes that empty
            // text back.
            SpfRegC380 _SpfRegC380 = new SpfRegC380() {ID = long.Parse(row["ID"].ToString()), ID_PAI = long.Parse(row["ID_PAI"].ToString()), LINHA = long.Parse(row["LINHA"].ToString()), HASH = long.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(), QUANT_CONV = QUANT_CONV, UNID = row["UNID"].ToString(), VL_UNIT_CONV = VL_UNIT_CONV, VL_UNIT_ICMS_NA_OPERACAO_CONV = VL_UNIT_ICMS_NA_OPERACAO_CONV, VL_UNIT_ICMS_OP_CONV = VL_UNIT_ICMS_OP_CONV, VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV, VL_UNIT_ICMS_ST_ESTOQUE_CONV = VL_UNIT_ICMS_ST_ESTOQUE_CONV, VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV, VL_UNIT_ICMS_ST_CONV_REST = VL_UNIT_ICMS_ST_CONV_REST, VL_UNIT_FCP_ST_CONV_REST = VL_UNIT_FCP_ST_CONV_REST, VL_UNIT_ICMS_ST_CONV_COMPL = VL_UNIT_ICMS_ST_CONV_COMPL, VL_UNIT_FCP_ST_CONV_COMPL = VL_UNIT_FCP_ST_CONV_COMPL, CST_ICMS = row["CST_ICMS"].ToString(), CFOP = row["CFOP"].ToString()};
            return _SpfRegC380;
        }
        /// <summary>
        /// Inserts the object as a new row and returns the ID the database generated for it; the ID
        /// property of the argument is ignored and not updated.
        /// </summary>
        public static long	Incluir(SpfRegC380 _SpfRegC380) {
            // The connection is opened before the try block, so an open failure escapes as the raw
            // SqlException rather than the wrapped message below.
            using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand command = new SqlCommand()) {
					command.Connection = connection;
					command.Connection.Open();
	
					try {
                        // ID is left out of the column list so the database assigns it, and the
                        // trailing SELECT returns SCOPE_IDENTITY(), the identity value made by
                        // this INSERT in this scope, converted to bigint so ExecuteScalar yields a
                        // boxed long.
                        command.CommandText = @"INSERT INTO [dbo].[SpfRegC380]
					(
						[dbo].[SpfRegC380].[ID_PAI],
						[dbo].[SpfRegC380].[LINHA],
						[dbo].[SpfRegC380].[HASH],
						[dbo].[SpfRegC380].[REG],
						[dbo].[SpfRegC380].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC380].[QUANT_CONV],
						[dbo].[SpfRegC380].[UNID],
						[dbo].[SpfRegC380].[VL_UNIT_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ST_CONV_COMPL],
						[dbo].[SpfRegC380].[CST_ICMS],
						[dbo].[SpfRegC380].[CFOP]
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
						// The three long fields are bound directly and never sent as NULL; a
						// default object inserts zeros for them.
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC380.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC380.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC380.HASH;
						// Null strings become DBNull so the column stores NULL; the size on each
						// VarChar parameter (4, 5, 6, 3, 4) caps how many characters are sent for
						// that column.
						command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC380.REG != null) ? _SpfRegC380.REG : DBNull.Value;
						command.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = (_SpfRegC380.COD_MOT_REST_COMPL != null) ? _SpfRegC380.COD_MOT_REST_COMPL : DBNull.Value;
						// For the nullable decimals, HasValue decides between the boxed value and
						// DBNull; no precision or scale is set, so SqlClient derives them from
						// each value.
						command.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.QUANT_CONV.HasValue) ? _SpfRegC380.QUANT_CONV : DBNull.Value;
						command.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC380.UNID != null) ? _SpfRegC380.UNID : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_CONV.HasValue) ? _SpfRegC380.VL_UNIT_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_NA_OPERACAO_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_NA_OPERACAO_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_OP_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_OP_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_CONV_REST : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ST_CONV_REST : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_CONV_COMPL : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ST_CONV_COMPL : DBNull.Value;
						command.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegC380.CST_ICMS != null) ? _SpfRegC380.CST_ICMS : DBNull.Value;
						command.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegC380.CFOP != null) ? _SpfRegC380.CFOP : DBNull.Value;


						object retorno = command.ExecuteScalar();
					// The unboxing cast needs the result to be a long; if SCOPE_IDENTITY()
					// returned NULL the result would be DBNull and the cast would throw, which the
					// catch below rewraps.
					return (long)retorno;
					} catch (Exception e) {
						// Any failure becomes a plain Exception with the table name and the inner
						// message; the original exception is not attached as InnerException, so
						// its type and stack are lost to callers.
						throw new Exception("[dbo].[SpfRegC380]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}
        /// <summary>
        /// Returns the row with the given ID, or null when no row matches.
        /// </summary>
        public static SpfRegC380	Ler(long SpfRegC380ID) {
			// This initial instance is replaced by the parsed result or discarded by the null
			// return, so it never reaches a caller.
			SpfRegC380 _SpfRegC380 = new SpfRegC380();
			DataSet dsRecordData = new DataSet();
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand command = new SqlCommand()) {
					command.Connection = connection;
					command.Connection.Open();
					// ID is compared by equality, so TOP 1 only limits the result to one row
					// should the column hold duplicates.
					command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC380] WHERE [dbo].[SpfRegC380].[ID] = @p_ID";
					command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC380ID;
					SqlDataAdapter _dataAdapter = new SqlDataAdapter(command);
					_dataAdapter.Fill(dsRecordData);
					command.Connection.Close();
					// An empty result set is the not-found signal that Alterar and Excluir rely on
					// before they write.
					if (dsRecordData.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC380 = ParseSpfRegC380(dsRecordData.Tables[0].Rows[0]);

					return _SpfRegC380;
				}
			}
        }
		/// <summary>
		/// Overwrites every column of the row whose ID matches the object, returning true when
		/// exactly one row changed and false when the ID is not found.
		/// </summary>
		public static bool	Alterar(SpfRegC380 _SpfRegC380) {
			// The existence check runs Ler on its own connection, so it costs a full SELECT and
			// parse; the row can still change before the UPDATE, and the affected-row count below
			// decides the result then.
			if (SpfRegC380DAL.Ler(_SpfRegC380.ID) != null) {
				using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand command = new SqlCommand()) {
						command.Connection = connection;
						command.Connection.Open();
	
						try {
                        // All columns except ID are written, so properties left null or unset on
                        // the object overwrite the stored values with NULL or zero.
                        command.CommandText = @"UPDATE [dbo].[SpfRegC380]
					SET
						[dbo].[SpfRegC380].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC380].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC380].[HASH] = @p_HASH,
						[dbo].[SpfRegC380].[REG] = @p_REG,
						[dbo].[SpfRegC380].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC380].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC380].[UNID] = @p_UNID,
						[dbo].[SpfRegC380].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC380].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC380].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL,
						[dbo].[SpfRegC380].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC380].[CFOP] = @p_CFOP
					WHERE [dbo].[SpfRegC380].[ID] = @p_ID";
							// @p_ID feeds only the WHERE clause; the other parameters repeat the
							// binding rules used by Incluir.
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC380.ID;
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC380.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC380.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC380.HASH;
						command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC380.REG != null) ? _SpfRegC380.REG : DBNull.Value;
						command.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = (_SpfRegC380.COD_MOT_REST_COMPL != null) ? _SpfRegC380.COD_MOT_REST_COMPL : DBNull.Value;
						command.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.QUANT_CONV.HasValue) ? _SpfRegC380.QUANT_CONV : DBNull.Value;
						command.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = (_SpfRegC380.UNID != null) ? _SpfRegC380.UNID : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_CONV.HasValue) ? _SpfRegC380.VL_UNIT_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_NA_OPERACAO_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_NA_OPERACAO_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_OP_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_OP_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_CONV_REST.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_CONV_REST : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ST_CONV_REST.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ST_CONV_REST : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_ICMS_ST_CONV_COMPL.HasValue) ? _SpfRegC380.VL_UNIT_ICMS_ST_CONV_COMPL : DBNull.Value;
						command.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC380.VL_UNIT_FCP_ST_CONV_COMPL.HasValue) ? _SpfRegC380.VL_UNIT_FCP_ST_CONV_COMPL : DBNull.Value;
						command.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (_SpfRegC380.CST_ICMS != null) ? _SpfRegC380.CST_ICMS : DBNull.Value;
						command.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (_SpfRegC380.CFOP != null) ? _SpfRegC380.CFOP : DBNull.Value;


							int qtd = command.ExecuteNonQuery();
							// An UPDATE that matches no row, for example after the row was deleted
							// between the check and this statement, gives qtd 0 and returns false
							// without throwing.
							return (qtd == 1);
						} catch (Exception e) {
							throw new Exception("[dbo].[SpfRegC380]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			// Reached only when Ler found no row for the ID, so no UPDATE was sent.
			return false;
		}
		/// <summary>
		/// Deletes the row with the given ID, returning true when exactly one row was removed and
		/// false when none matched.
		/// </summary>
		public static bool	Excluir(long SpfRegC380ID) {
			// As in Alterar, the lookup uses a separate connection and parses the whole row just
			// to test that it exists.
			if (SpfRegC380DAL.Ler(SpfRegC380ID) != null) {
				using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
					using (SqlCommand command = new SqlCommand()) {
						command.Connection = connection;
						command.Connection.Open();
						try {
                            command.CommandText = @"DELETE FROM [dbo].[SpfRegC380] WHERE [dbo].[SpfRegC380].[ID] = @p_ID";
							command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC380ID;
							int qtd = command.ExecuteNonQuery();
							command.Connection.Close();
							return (qtd == 1);
						} catch (Exception e) {
							// Failures here are wrapped the same way as in Alterar and carry the
							// same message text, so the text alone does not tell a delete from an
							// update.
							throw new Exception("[dbo].[SpfRegC380]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			// Reached only when Ler returned null, so no DELETE was sent.
			return false;
		}
		/// <summary>
		/// Returns every row of the table, optionally filtered or ordered by whereOrder, parsed
		/// through ParseSpfRegC380; an empty table gives an empty list, never null.
		/// </summary>
		public static List<SpfRegC380>	LerTodos(string whereOrder = null) {
			List<SpfRegC380> SpfRegC380_List = new List<SpfRegC380>();
			DataSet dsRecordData = new DataSet();
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand command = new SqlCommand()) {
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = "SELECT * FROM [dbo].[SpfRegC380]";
					// The text is appended verbatim after one space and must be complete T-SQL;
					// for example "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
					// [dbo].[SpfRegC380] WHERE ID_PAI = 5 ORDER BY LINHA. With null there is no
					// ORDER BY, so row order is whatever the server returns.
					if (whereOrder != null)
						command.CommandText += " " + whereOrder;
					SqlDataAdapter _dataAdapter = new SqlDataAdapter(command);
					_dataAdapter.Fill(dsRecordData);
					command.Connection.Close();
					// Rows are parsed in result order, so any ORDER BY in whereOrder carries over
					// to the list, and a row with NULL in a long column makes the whole call
					// throw.
					foreach (DataRow row in dsRecordData.Tables[0].Rows) {
						SpfRegC380_List.Add(ParseSpfRegC380(row));
					}

					return SpfRegC380_List;
				}
			}
        }
		/// <summary>
		/// Returns the number of rows in the table with no filter; it does not accept the
		/// whereOrder text that LerTodos takes.
		/// </summary>
		public static int	LerCount() {
			using (SqlConnection connection = new SqlConnection(RegraNegocio.Conexao)) {
				using (SqlCommand command = new SqlCommand()) {
					command.Connection = connection;
					command.Connection.Open();
					command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC380]";
					// COUNT(*) produces a SQL int, which arrives as a boxed Int32, so the unboxing
					// cast to int matches that type exactly.
					int qtd = (int) command.ExecuteScalar();
					command.Connection.Close();
					return qtd;
				}
			}
        }
    }
}
