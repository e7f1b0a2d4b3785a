/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC480] to SpfRegC480 objects and back, offering
 * insert, read by ID, update, delete, filtered listing and row count. Every method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao inside a using block, so no connection
 * or state is shared between calls. ParseSpfRegC480 is the one row-to-object conversion, used by
 * Ler and LerTodos. Alterar and Excluir call Ler first and run their statement only when the row
 * exists, so each costs two round trips on two separate connections.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Holds only static methods and no fields, so calls are independent of each other and of call
	/// order.
	/// </summary>
	public class SpfRegC480DAL
	{
		/// <summary>
		/// Builds an object from one result row whose columns must carry these exact names. Numeric
		/// columns are read by turning the cell into text and parsing it back under the current
		/// culture, so 12.5 becomes "12,5" under pt-BR and parses back to 12.5. DBNull.ToString()
		/// yields an empty string, so a NULL text column comes back as "" rather than null. Alterar
		/// would then write "" for that column.
		/// </summary>
		public static SpfRegC480 ParseSpfRegC480(DataRow row)
		{
			// Each nullable decimal column follows the same pattern: it stays null when the cell
			// is DBNull and is parsed only otherwise, because parsing the empty text of a DBNull
			// would throw.
			decimal? QUANT_CONV = null;
			if (!row.IsNull("QUANT_CONV"))
				QUANT_CONV = Decimal.Parse(row["QUANT_CONV"].ToString());

			decimal? VL_UNIT_CONV = null;
			if (!row.IsNull("VL_UNIT_CONV"))
				VL_UNIT_CONV = Decimal.Parse(row["VL_UNIT_CONV"].ToString());

			decimal? VL_UNIT_ICMS_NA_OPERACAO_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV"))
				VL_UNIT_ICMS_NA_OPERACAO_CONV = Decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());

			decimal? VL_UNIT_ICMS_OP_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_OP_CONV"))
				VL_UNIT_ICMS_OP_CONV = Decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());

			decimal? VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"))
				VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? VL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV"))
				VL_UNIT_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"))
				VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? VL_UNIT_ICMS_ST_CONV_REST = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST"))
				VL_UNIT_ICMS_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());

			decimal? VL_UNIT_FCP_ST_CONV_REST = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST"))
				VL_UNIT_FCP_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());

			decimal? VL_UNIT_ICMS_ST_CONV_COMPL = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL"))
				VL_UNIT_ICMS_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());

			decimal? VL_UNIT_FCP_ST_CONV_COMPL = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL"))
				VL_UNIT_FCP_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());

			// ID, ID_PAI, LINHA and HASH are parsed with no null check, so a NULL in any of them
			// raises FormatException and the whole parse fails.
			SpfRegC480 _SpfRegC480 = 
				new SpfRegC480
					{
						ID = long.Parse(row["ID"].ToString()),
						ID_PAI = long.Parse(row["ID_PAI"].ToString()),
						LINHA = long.Parse(row["LINHA"].ToString()),
						HASH = long.Parse(row["HASH"].ToString()),
						REG = row["REG"].ToString(),
						COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(),
						QUANT_CONV = QUANT_CONV,
						UNID = row["UNID"].ToString(),
						VL_UNIT_CONV = VL_UNIT_CONV,
						VL_UNIT_ICMS_NA_OPERACAO_CONV = VL_UNIT_ICMS_NA_OPERACAO_CONV,
						VL_UNIT_ICMS_OP_CONV = VL_UNIT_ICMS_OP_CONV,
						VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						VL_UNIT_ICMS_ST_ESTOQUE_CONV = VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						VL_UNIT_ICMS_ST_CONV_REST = VL_UNIT_ICMS_ST_CONV_REST,
						VL_UNIT_FCP_ST_CONV_REST = VL_UNIT_FCP_ST_CONV_REST,
						VL_UNIT_ICMS_ST_CONV_COMPL = VL_UNIT_ICMS_ST_CONV_COMPL,
						VL_UNIT_FCP_ST_CONV_COMPL = VL_UNIT_FCP_ST_CONV_COMPL,
						CST_ICMS = row["CST_ICMS"].ToString(),
						CFOP = row["CFOP"].ToString(),
					} ;		
			return _SpfRegC480;
		}

		/// <summary>
		/// Inserts every column except ID and returns the ID the database generated. The passed
		/// object is not updated with that ID, so callers must take it from the return value.
		/// </summary>
		public static Int64 Incluir(SpfRegC480 _SpfRegC480)
		{
			// The connection is opened outside the try, so a failure to connect surfaces as the
			// raw SqlException rather than the wrapped message below.
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// The INSERT and the SELECT run as one batch in one scope, so
						// scope_identity() returns the identity of this insert and not one
						// produced by a trigger. CONVERT to bigint is needed because
						// scope_identity() yields a numeric that would box as decimal.
						cmd.CommandText = 
							@"INSERT INTO [dbo].[SpfRegC480]
								(
									[dbo].[SpfRegC480].[ID_PAI],
									[dbo].[SpfRegC480].[LINHA],
									[dbo].[SpfRegC480].[HASH],
									[dbo].[SpfRegC480].[REG],
									[dbo].[SpfRegC480].[COD_MOT_REST_COMPL],
									[dbo].[SpfRegC480].[QUANT_CONV],
									[dbo].[SpfRegC480].[UNID],
									[dbo].[SpfRegC480].[VL_UNIT_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_ICMS_OP_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
									[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_CONV_REST],
									[dbo].[SpfRegC480].[VL_UNIT_FCP_ST_CONV_REST],
									[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_CONV_COMPL],
									[dbo].[SpfRegC480].[VL_UNIT_FCP_ST_CONV_COMPL],
									[dbo].[SpfRegC480].[CST_ICMS],
									[dbo].[SpfRegC480].[CFOP]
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
						// Parameters are matched to placeholders by name, so their order here does
						// not matter, but each name must appear in the SQL text above.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC480.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC480.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC480.HASH;
						// A null Value would make SqlClient treat the parameter as not supplied,
						// so null strings are sent as DBNull. The (object) cast gives both
						// branches of the conditional a common type.
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC480.REG != null) ? _SpfRegC480.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOT_REST_COMPL",SqlDbType.Char, 5).Value = (_SpfRegC480.COD_MOT_REST_COMPL != null) ? _SpfRegC480.COD_MOT_REST_COMPL : (object)DBNull.Value;
						// Decimal parameters carry no precision or scale here, so these are
						// inferred from each value sent. A null nullable decimal is mapped to
						// DBNull for the same reason as the strings.
						cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.QUANT_CONV == null) ? (object)DBNull.Value : _SpfRegC480.QUANT_CONV;
						cmd.Parameters.Add("@p_UNID", SqlDbType.Char, 6).Value = (_SpfRegC480.UNID != null) ? _SpfRegC480.UNID : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_NA_OPERACAO_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_NA_OPERACAO_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_OP_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_OP_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_CONV_REST == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_CONV_REST;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ST_CONV_REST == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ST_CONV_REST;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_CONV_COMPL == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_CONV_COMPL;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ST_CONV_COMPL == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ST_CONV_COMPL;
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (_SpfRegC480.CST_ICMS != null) ? _SpfRegC480.CST_ICMS : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (_SpfRegC480.CFOP != null) ? _SpfRegC480.CFOP : (object)DBNull.Value;

						// ExecuteScalar returns the first column of the first row the batch
						// produces, which here is the converted identity from the trailing SELECT.
						object codigo = cmd.ExecuteScalar();

						// The unboxing cast works only because the SQL converts to bigint, which
						// arrives as Int64. Without the CONVERT it would throw
						// InvalidCastException.
						return (long)codigo;
					}
					catch (Exception E)
					{
						// Any failure inside the try, including the cast, is rethrown as a plain
						// Exception. Its message is the table name, the text shown, and the
						// original message. The original exception is not attached as
						// InnerException.
						throw new Exception("[dbo].[SpfRegC480]" + "DAL - Falha na inclusão no banco. \n" + E.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none exists. Alterar and Excluir rely on
		/// that null to decide whether to proceed.
		/// </summary>
		public static SpfRegC480 Ler(Int64 SpfRegC480ID)
		{
			SpfRegC480 _SpfRegC480 = new SpfRegC480();
			DataSet dataSet = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// TOP 1 caps the result at a single row even if ID were not unique, and only
					// the first row is parsed.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC480] WHERE [dbo].[SpfRegC480].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC480ID;
					var Adapter = new SqlDataAdapter(cmd);
					// The adapter leaves an already-open connection open, so it is closed
					// explicitly afterwards. The using blocks dispose it on every path, including
					// the early return.
					Adapter.Fill(dataSet);

					cmd.Connection.Close();

					// Tables[0] exists even for an empty result because the SELECT still returns
					// its schema, so an unknown ID reaches this check instead of throwing.
					if (dataSet.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC480 = ParseSpfRegC480(dataSet.Tables[0].Rows[0]);
					return _SpfRegC480;	
				}
			}
		}

		/// <summary>
		/// Overwrites every column of the row whose ID matches the object's ID, using the object's
		/// current values, including nulls. Returns true only when exactly one row changed, and
		/// false when Ler finds no row. If the row is deleted between the check and the UPDATE, the
		/// count is 0 and the result is also false.
		/// </summary>
		public static bool Alterar(SpfRegC480 _SpfRegC480)
		{
			if (SpfRegC480DAL.Ler(_SpfRegC480.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = 
								@"UPDATE [dbo].[SpfRegC480]
									SET
										[dbo].[SpfRegC480].[ID_PAI] = @p_ID_PAI,
										[dbo].[SpfRegC480].[LINHA] = @p_LINHA,
										[dbo].[SpfRegC480].[HASH] = @p_HASH,
										[dbo].[SpfRegC480].[REG] = @p_REG,
										[dbo].[SpfRegC480].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
										[dbo].[SpfRegC480].[QUANT_CONV] = @p_QUANT_CONV,
										[dbo].[SpfRegC480].[UNID] = @p_UNID,
										[dbo].[SpfRegC480].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
										[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
										[dbo].[SpfRegC480].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
										[dbo].[SpfRegC480].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
										[dbo].[SpfRegC480].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL,
										[dbo].[SpfRegC480].[CST_ICMS] = @p_CST_ICMS,
										[dbo].[SpfRegC480].[CFOP] = @p_CFOP
									WHERE [dbo].[SpfRegC480].[ID] = @p_ID";

							// @p_ID feeds only the WHERE clause. The ID column itself is never in
							// the SET list, so an update cannot change a row's key.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC480.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC480.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC480.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC480.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC480.REG != null) ? _SpfRegC480.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOT_REST_COMPL",SqlDbType.Char, 5).Value = (_SpfRegC480.COD_MOT_REST_COMPL != null) ? _SpfRegC480.COD_MOT_REST_COMPL : (object)DBNull.Value;
						cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.QUANT_CONV == null) ? (object)DBNull.Value : _SpfRegC480.QUANT_CONV;
						cmd.Parameters.Add("@p_UNID", SqlDbType.Char, 6).Value = (_SpfRegC480.UNID != null) ? _SpfRegC480.UNID : (object)DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_NA_OPERACAO_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_NA_OPERACAO_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_OP_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_OP_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_CONV_REST == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_CONV_REST;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ST_CONV_REST == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ST_CONV_REST;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_ICMS_ST_CONV_COMPL == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_ICMS_ST_CONV_COMPL;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = (_SpfRegC480.VL_UNIT_FCP_ST_CONV_COMPL == null) ? (object)DBNull.Value : _SpfRegC480.VL_UNIT_FCP_ST_CONV_COMPL;
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.Char, 3).Value = (_SpfRegC480.CST_ICMS != null) ? _SpfRegC480.CST_ICMS : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CFOP", SqlDbType.Char, 4).Value = (_SpfRegC480.CFOP != null) ? _SpfRegC480.CFOP : (object)DBNull.Value;

							// ExecuteNonQuery returns the number of rows the UPDATE touched.
							// Comparing it to 1 turns both zero and several matches into false.
							int count = cmd.ExecuteNonQuery();
							return (count == 1);
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfRegC480]" + "DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			// Reached only when Ler returned null, so no UPDATE connection is opened for a missing
			// ID.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID after confirming through Ler that it exists. Returns
		/// true when exactly one row was removed, and false when the ID is unknown or nothing was
		/// deleted.
		/// </summary>
		public static bool Excluir(Int64 SpfRegC480ID)
		{
			if (SpfRegC480DAL.Ler(SpfRegC480ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegC480] WHERE [dbo].[SpfRegC480].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC480ID;

							int count = cmd.ExecuteNonQuery();
							// This close runs only on success. On an exception the using block
							// still disposes the connection.
							cmd.Connection.Close();
							return (count == 1);
						}
						catch (Exception E)
						{
							throw new Exception("[dbo].[SpfRegC480]" + "DAL - Falha na alteração no banco. \n" + E.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row, or the subset described by whereOrder, which is appended verbatim
		/// after a single space. The caller must therefore pass complete SQL such as "WHERE ID_PAI
		/// = 10 ORDER BY LINHA", producing "SELECT * FROM [dbo].[SpfRegC480] WHERE ID_PAI = 10
		/// ORDER BY LINHA". With null or no argument the whole table is read. An empty result gives
		/// an empty list, never null.
		/// </summary>
		public static List<SpfRegC480> LerTodos(string whereOrder = null)
		{
			List<SpfRegC480> _listaSpfRegC480 = new List<SpfRegC480>();
			DataSet dataSet = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC480]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					// Fill loads all matching rows into memory before any parsing, so the full
					// result set is held at once.
					var Adapter = new SqlDataAdapter(cmd);
					Adapter.Fill(dataSet);

					cmd.Connection.Close();

					// Rows are parsed in the order the query returned them. A row that fails
					// ParseSpfRegC480 throws out of the loop, and no partial list is returned.
					foreach (DataRow ItemRow in dataSet.Tables[0].Rows)
					{
						SpfRegC480 _SpfRegC480 = ParseSpfRegC480(ItemRow);
						_listaSpfRegC480.Add(_SpfRegC480);
					}

					return _listaSpfRegC480;	
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows in the table, or 0 when it is empty, with no filter
		/// option and no exception wrapping.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC480]";
					// COUNT(*) yields a SQL int, which arrives boxed as Int32, so this unboxing
					// cast matches.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return count;
				}
			}
		}		
	}
}
