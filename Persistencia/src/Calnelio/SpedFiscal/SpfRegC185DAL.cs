/*
 * Maps rows of the SpfRegC185 table to SpfRegC185 objects and back, opening a fresh SqlConnection
 * on RegraNegocio.Conexao for every call, so the connection string is the only state the calls
 * share. ParseSpfRegC185 is the one row-to-object mapper, used by both Ler and LerTodos. Incluir
 * inserts a row and returns the identity the database assigns. Alterar and Excluir first call Ler
 * to check that the ID exists, so each opens two connections and returns false without touching
 * the table when the row is absent. LerTodos and LerCount read the whole table, with LerTodos
 * optionally extended by caller-supplied SQL text.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Stateless: every member is static and each method builds and disposes its own connection and
	/// command, so calls can be made in any order.
	/// </summary>
	public class SpfRegC185DAL
	{
		/// <summary>
		/// Expects a row carrying every column named below, as produced by SELECT * on this table.
		/// The ID, ID_PAI, LINHA and HASH cells are parsed with no null check, so a DBNull in any
		/// of them makes Int64.Parse throw. Text columns go through ToString(), so a SQL NULL there
		/// comes back as an empty string rather than null, and a later Incluir or Alterar writes
		/// that empty string instead of NULL.
		/// </summary>
		public static SpfRegC185 ParseSpfRegC185(DataRow row)
		{
			// Each decimal column follows the same pattern: start at null and parse only when the
			// cell is not DBNull, so a SQL NULL stays null on the object. ToString and
			// decimal.Parse both use the current culture, so the text round-trips: under a culture
			// with a comma separator, 12.5 becomes "12,5" and is read back as 12.5.
			decimal? v_QUANT_CONV;
			v_QUANT_CONV = null;
			if (!row.IsNull("QUANT_CONV")) v_QUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());

			decimal? v_VL_UNIT_CONV;
			v_VL_UNIT_CONV = null;
			if (!row.IsNull("VL_UNIT_CONV")) v_VL_UNIT_CONV = decimal.Parse(row["VL_UNIT_CONV"].ToString());

			decimal? v_VL_UNIT_ICMS_NA_OPERACAO_CONV;
			v_VL_UNIT_ICMS_NA_OPERACAO_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV")) v_VL_UNIT_ICMS_NA_OPERACAO_CONV = decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());

			decimal? v_VL_UNIT_ICMS_OP_CONV;
			v_VL_UNIT_ICMS_OP_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_OP_CONV")) v_VL_UNIT_ICMS_OP_CONV = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());

			decimal? v_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
			v_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV")) v_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? v_VL_UNIT_ICMS_ST_ESTOQUE_CONV;
			v_VL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV")) v_VL_UNIT_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? v_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
			v_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
			if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV")) v_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());

			decimal? v_VL_UNIT_ICMS_ST_CONV_REST;
			v_VL_UNIT_ICMS_ST_CONV_REST = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST")) v_VL_UNIT_ICMS_ST_CONV_REST = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());

			decimal? v_VL_UNIT_FCP_ST_CONV_REST;
			v_VL_UNIT_FCP_ST_CONV_REST = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST")) v_VL_UNIT_FCP_ST_CONV_REST = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());

			decimal? v_VL_UNIT_ICMS_ST_CONV_COMPL;
			v_VL_UNIT_ICMS_ST_CONV_COMPL = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL")) v_VL_UNIT_ICMS_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());

			decimal? v_VL_UNIT_FCP_ST_CONV_COMPL;
			v_VL_UNIT_FCP_ST_CONV_COMPL = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL")) v_VL_UNIT_FCP_ST_CONV_COMPL = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());

			// Assembles the object from the direct string and Int64 conversions plus the nullable
			// decimals prepared above; ID is taken from the row here, unlike Incluir, which leaves
			// it to the database.
			SpfRegC185 _SpfRegC185
			= new SpfRegC185 { ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), NUM_ITEM = row["NUM_ITEM"].ToString(), COD_ITEM = row["COD_ITEM"].ToString(), CST_ICMS = row["CST_ICMS"].ToString(), CFOP = row["CFOP"].ToString(), COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString(), QUANT_CONV = v_QUANT_CONV, UNID = row["UNID"].ToString(), VL_UNIT_CONV = v_VL_UNIT_CONV, VL_UNIT_ICMS_NA_OPERACAO_CONV = v_VL_UNIT_ICMS_NA_OPERACAO_CONV, VL_UNIT_ICMS_OP_CONV = v_VL_UNIT_ICMS_OP_CONV, VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = v_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV, VL_UNIT_ICMS_ST_ESTOQUE_CONV = v_VL_UNIT_ICMS_ST_ESTOQUE_CONV, VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = v_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV, VL_UNIT_ICMS_ST_CONV_REST = v_VL_UNIT_ICMS_ST_CONV_REST, VL_UNIT_FCP_ST_CONV_REST = v_VL_UNIT_FCP_ST_CONV_REST, VL_UNIT_ICMS_ST_CONV_COMPL = v_VL_UNIT_ICMS_ST_CONV_COMPL, VL_UNIT_FCP_ST_CONV_COMPL = v_VL_UNIT_FCP_ST_CONV_COMPL }
			;

			return _SpfRegC185;
		}

		/// <summary>
		/// Inserts every column except ID. The batch ends with SELECT CONVERT(bigint,
		/// scope_identity()), so ExecuteScalar returns the ID generated by this insert in this
		/// scope. The return value is that new ID.
		/// </summary>
		public static Int64 Incluir(SpfRegC185 _SpfRegC185) 
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					// The connection is opened before the try, so a failure to connect escapes
					// with its own exception rather than the wrapped message below.
					comm.Connection.Open();

					try
					{
						comm.CommandText = @"INSERT INTO [dbo].[SpfRegC185]
					(
						[dbo].[SpfRegC185].[ID_PAI],
						[dbo].[SpfRegC185].[LINHA],
						[dbo].[SpfRegC185].[HASH],
						[dbo].[SpfRegC185].[REG],
						[dbo].[SpfRegC185].[NUM_ITEM],
						[dbo].[SpfRegC185].[COD_ITEM],
						[dbo].[SpfRegC185].[CST_ICMS],
						[dbo].[SpfRegC185].[CFOP],
						[dbo].[SpfRegC185].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC185].[QUANT_CONV],
						[dbo].[SpfRegC185].[UNID],
						[dbo].[SpfRegC185].[VL_UNIT_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ST_CONV_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_CST_ICMS,
						@p_CFOP,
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
						// Null strings are sent as DBNull so the column receives NULL. The size
						// given to each VarChar parameter caps what SqlClient sends; a longer
						// value, say a 70-character COD_ITEM against size 60, is cut to the first
						// 60 characters.
						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC185.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC185.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC185.HASH;
						comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC185.REG ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = _SpfRegC185.NUM_ITEM ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegC185.COD_ITEM ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC185.CST_ICMS ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC185.CFOP ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC185.COD_MOT_REST_COMPL ?? (object)DBNull.Value;
						// For nullable decimals a null becomes DBNull, otherwise the boxed value
						// is sent. No precision or scale is set, so SqlClient derives them from
						// each value.
						comm.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC185.QUANT_CONV == null ? DBNull.Value : (object)_SpfRegC185.QUANT_CONV;
						comm.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC185.UNID ?? (object)DBNull.Value;
						comm.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_CONV;
						comm.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_NA_OPERACAO_CONV;
						comm.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_OP_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_OP_CONV;
						comm.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
						comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
						comm.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
						comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_CONV_REST;
						comm.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ST_CONV_REST;
						comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_CONV_COMPL;
						comm.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ST_CONV_COMPL;

						// The CONVERT in the SQL matters for this cast: scope_identity() alone
						// yields a numeric value that arrives as a boxed decimal, and unboxing
						// that straight to Int64 would throw InvalidCastException.
						object returnValue = comm.ExecuteScalar();
						return (Int64)returnValue;
					}
					catch (System.Exception ex)
					{
						// Any failure inside the try, including a constraint violation or a failed
						// cast, is rethrown as a plain Exception whose message starts with the
						// table name; only the original message text is carried over.
						throw new System.Exception("[dbo].[SpfRegC185]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Looks up a single row by primary key and returns it parsed, or null when no row has that
		/// ID. Alterar and Excluir rely on the null result as their existence test.
		/// </summary>
		public static SpfRegC185 Ler(Int64 SpfRegC185ID) 
		{
			SpfRegC185 _SpfRegC185 = new SpfRegC185();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC185] WHERE [dbo].[SpfRegC185].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC185ID;

					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);

					comm.Connection.Close();
					// A SELECT always yields one result table, even with zero rows, so Tables[0]
					// is present and the row count decides between null and a parsed object.
					if (ds.Tables[0].Rows.Count == 0) return null;

					_SpfRegC185 = ParseSpfRegC185(ds.Tables[0].Rows[0]);

					return _SpfRegC185;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID with the object's current values, including nulls, for
		/// the row whose ID matches. Returns true only when exactly one row was updated; it returns
		/// false both when Ler finds no row and when the UPDATE touches none.
		/// </summary>
		public static bool Alterar(SpfRegC185 _SpfRegC185) 
		{
			// The existence check and the UPDATE run on separate connections; if the row is
			// deleted in between, ExecuteNonQuery reports 0 and the method returns false instead
			// of throwing.
			if (Ler(_SpfRegC185.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfRegC185]
					SET
						[dbo].[SpfRegC185].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC185].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC185].[HASH] = @p_HASH,
						[dbo].[SpfRegC185].[REG] = @p_REG,
						[dbo].[SpfRegC185].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC185].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC185].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC185].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC185].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC185].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC185].[UNID] = @p_UNID,
						[dbo].[SpfRegC185].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC185].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC185].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL
					WHERE [dbo].[SpfRegC185].[ID] = @p_ID";
							// Parameters are bound by name, so their order here need not match
							// their order in the SET list; only the @p_ID value selects which row
							// changes.
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC185.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC185.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC185.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC185.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC185.REG ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = _SpfRegC185.NUM_ITEM ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegC185.COD_ITEM ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC185.CST_ICMS ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC185.CFOP ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC185.COD_MOT_REST_COMPL ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC185.QUANT_CONV == null ? DBNull.Value : (object)_SpfRegC185.QUANT_CONV;
							comm.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC185.UNID ?? (object)DBNull.Value;
							comm.Parameters.Add("@p_VL_UNIT_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_CONV;
							comm.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_NA_OPERACAO_CONV;
							comm.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_OP_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_OP_CONV;
							comm.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV;
							comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_ESTOQUE_CONV;
							comm.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV;
							comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_CONV_REST;
							comm.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ST_CONV_REST;
							comm.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_ICMS_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_ICMS_ST_CONV_COMPL;
							comm.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", SqlDbType.Decimal).Value = _SpfRegC185.VL_UNIT_FCP_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC185.VL_UNIT_FCP_ST_CONV_COMPL;

							int retorno = comm.ExecuteNonQuery();
							// ExecuteNonQuery gives the number of affected rows; with ID as the
							// key this is 1 on success and 0 if the row vanished.
							return retorno == 1 ? true : false;
						}
						catch (System.Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegC185]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID after confirming through Ler that it exists. Returns
		/// true when exactly one row was removed and false when the ID is not found.
		/// </summary>
		public static bool Excluir(Int64 SpfRegC185ID) 
		{
			if (Ler(SpfRegC185ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = "DELETE FROM [dbo].[SpfRegC185] WHERE [dbo].[SpfRegC185].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC185ID;

							int retorno = comm.ExecuteNonQuery();
							// Closing here is followed by the using blocks disposing the
							// connection anyway, so an exception before this line still releases
							// it.
							comm.Connection.Close();

							return retorno == 1 ? true : false;
						}
						catch (System.Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegC185]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Returns every row parsed into a list, never null; an empty table gives an empty list.
		/// When whereOrder is given it is appended after one space verbatim, so "WHERE ID_PAI = 7
		/// ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfRegC185] WHERE ID_PAI = 7 ORDER BY
		/// LINHA". The text must therefore be valid SQL that can follow the FROM clause.
		/// </summary>
		public static List<SpfRegC185> LerTodos(string whereOrder = null) 
		{
			List<SpfRegC185> ENTs = new List<SpfRegC185>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT * FROM [dbo].[SpfRegC185]";
					if (whereOrder != null) comm.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					comm.Connection.Close();

					// Rows are parsed in the order the query returns them, so any ordering comes
					// only from an ORDER BY inside whereOrder.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ENTs.Add(ParseSpfRegC185(row));
					}
					return ENTs;
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows in the table, with no filter.
		/// </summary>
		public static int LerCount() 
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC185]";
					// COUNT(*) returns an int in SQL Server, so ExecuteScalar yields a boxed Int32
					// and the direct cast to int succeeds.
					int returnValue = (int)comm.ExecuteScalar();
					comm.Connection.Close();
					return returnValue;
				}
			}
		}
	}
}
