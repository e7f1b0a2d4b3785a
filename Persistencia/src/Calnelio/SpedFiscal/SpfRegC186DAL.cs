/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC186] to and from SpfRegC186 objects, using
 * static parameterized ADO.NET commands. Each public method opens its own connection from
 * RegraNegocio.Conexao and disposes it before returning, so calls share no state. Reads fill a
 * DataSet and pass every row through ParseSpfRegC186, while Incluir and Alterar bind the same
 * twenty-two column parameters from the object. Alterar and Excluir first call Ler to confirm the
 * ID exists, and they return false without touching the table when it does not. Write failures
 * surface as a plain Exception whose message puts the table name before the driver's message.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using Modelo;
using System.Data;
using Modelo.Configuracao;


namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Data-access class with no state: all members are static, and each call reads the connection
	/// string from RegraNegocio.Conexao again.
	/// </summary>
	public class SpfRegC186DAL
	{
		/// <summary>
		/// Builds a SpfRegC186 from one DataRow, which must contain every column named here;
		/// DataRow throws ArgumentException for a missing column. Nullable numeric and date columns
		/// become null on SQL NULL. String columns go through ToString, so a NULL string column
		/// arrives as an empty string rather than null.
		/// </summary>
		public static SpfRegC186 ParseSpfRegC186(DataRow row)
		{
			
			// Each nullable value is formatted to text and parsed back, both under the current
			// culture. Because both steps use the same culture, a value such as 12.5 keeps its
			// value on the same thread.
			decimal? QUANT_CONV = null;
			if (!row.IsNull("QUANT_CONV"))
				QUANT_CONV = decimal.Parse(row["QUANT_CONV"].ToString());
			
			// The parsed DateTime keeps whatever time part the column holds, but Incluir and
			// Alterar send it as SqlDbType.Date, which stores only the calendar date.
			DateTime? DT_DOC_ENTRADA = null;
			if (!row.IsNull("DT_DOC_ENTRADA"))
				DT_DOC_ENTRADA = DateTime.Parse(row["DT_DOC_ENTRADA"].ToString());
			
			decimal? VL_UNIT_CONV_ENTRADA = null;
			if (!row.IsNull("VL_UNIT_CONV_ENTRADA"))
				VL_UNIT_CONV_ENTRADA = decimal.Parse(row["VL_UNIT_CONV_ENTRADA"].ToString());
			
			decimal? VL_UNIT_ICMS_OP_CONV_ENTRADA = null;
			if (!row.IsNull("VL_UNIT_ICMS_OP_CONV_ENTRADA"))
				VL_UNIT_ICMS_OP_CONV_ENTRADA = decimal.Parse(row["VL_UNIT_ICMS_OP_CONV_ENTRADA"].ToString());
			
			decimal? VL_UNIT_BC_ICMS_ST_CONV_ENTRADA = null;
			if (!row.IsNull("VL_UNIT_BC_ICMS_ST_CONV_ENTRADA"))
				VL_UNIT_BC_ICMS_ST_CONV_ENTRADA = decimal.Parse(row["VL_UNIT_BC_ICMS_ST_CONV_ENTRADA"].ToString());
			
			decimal? VL_UNIT_ICMS_ST_CONV_ENTRADA = null;
			if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_ENTRADA"))
				VL_UNIT_ICMS_ST_CONV_ENTRADA = decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_ENTRADA"].ToString());
			
			decimal? VL_UNIT_FCP_ST_CONV_ENTRADA = null;
			if (!row.IsNull("VL_UNIT_FCP_ST_CONV_ENTRADA"))
				VL_UNIT_FCP_ST_CONV_ENTRADA = decimal.Parse(row["VL_UNIT_FCP_ST_CONV_ENTRADA"].ToString());
			
			// ID, ID_PAI, LINHA and HASH are parsed with long.Parse and have no null branch. A
			// NULL in any of them becomes an empty string through DBNull.ToString(), and
			// long.Parse then throws FormatException.
			SpfRegC186 tSpfRegC186 = new SpfRegC186{ ID = long.Parse(row["ID"].ToString()) ,ID_PAI = long.Parse(row["ID_PAI"].ToString()) ,LINHA = long.Parse(row["LINHA"].ToString()) ,HASH = long.Parse(row["HASH"].ToString()) ,REG = row["REG"].ToString() ,NUM_ITEM = row["NUM_ITEM"].ToString() ,COD_ITEM = row["COD_ITEM"].ToString() ,CST_ICMS = row["CST_ICMS"].ToString() ,CFOP = row["CFOP"].ToString() ,COD_MOT_REST_COMPL = row["COD_MOT_REST_COMPL"].ToString() ,QUANT_CONV = QUANT_CONV ,UNID = row["UNID"].ToString() ,COD_MOD_ENTRADA = row["COD_MOD_ENTRADA"].ToString() ,SERIE_ENTRADA = row["SERIE_ENTRADA"].ToString() ,NUM_DOC_ENTRADA = row["NUM_DOC_ENTRADA"].ToString() ,CHV_DFE_ENTRADA = row["CHV_DFE_ENTRADA"].ToString() ,DT_DOC_ENTRADA = DT_DOC_ENTRADA ,NUM_ITEM_ENTRADA = row["NUM_ITEM_ENTRADA"].ToString() ,VL_UNIT_CONV_ENTRADA = VL_UNIT_CONV_ENTRADA ,VL_UNIT_ICMS_OP_CONV_ENTRADA = VL_UNIT_ICMS_OP_CONV_ENTRADA ,VL_UNIT_BC_ICMS_ST_CONV_ENTRADA = VL_UNIT_BC_ICMS_ST_CONV_ENTRADA ,VL_UNIT_ICMS_ST_CONV_ENTRADA = VL_UNIT_ICMS_ST_CONV_ENTRADA ,VL_UNIT_FCP_ST_CONV_ENTRADA = VL_UNIT_FCP_ST_CONV_ENTRADA };

			return tSpfRegC186;
		}

		/// <summary>
		/// Inserts one row and returns the identity value the database assigned. The object's ID is
		/// neither sent nor updated, so callers must use the returned value.
		/// </summary>
		public static long Incluir(SpfRegC186 _SpfRegC186)
		{
			using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
			using SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			// The using declarations dispose the command and connection when the method exits,
			// including after the catch rethrows. The connection opens before the try, so a failed
			// open escapes as the driver's own exception and is not wrapped.
			conn.Open();

			try
			{
				// The INSERT and the SELECT run as one batch. scope_identity() returns the
				// identity generated in this scope, and CONVERT(bigint, ...) makes ExecuteScalar
				// yield a boxed long instead of a decimal.
				cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC186]
					(
						[dbo].[SpfRegC186].[ID_PAI],
						[dbo].[SpfRegC186].[LINHA],
						[dbo].[SpfRegC186].[HASH],
						[dbo].[SpfRegC186].[REG],
						[dbo].[SpfRegC186].[NUM_ITEM],
						[dbo].[SpfRegC186].[COD_ITEM],
						[dbo].[SpfRegC186].[CST_ICMS],
						[dbo].[SpfRegC186].[CFOP],
						[dbo].[SpfRegC186].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC186].[QUANT_CONV],
						[dbo].[SpfRegC186].[UNID],
						[dbo].[SpfRegC186].[COD_MOD_ENTRADA],
						[dbo].[SpfRegC186].[SERIE_ENTRADA],
						[dbo].[SpfRegC186].[NUM_DOC_ENTRADA],
						[dbo].[SpfRegC186].[CHV_DFE_ENTRADA],
						[dbo].[SpfRegC186].[DT_DOC_ENTRADA],
						[dbo].[SpfRegC186].[NUM_ITEM_ENTRADA],
						[dbo].[SpfRegC186].[VL_UNIT_CONV_ENTRADA],
						[dbo].[SpfRegC186].[VL_UNIT_ICMS_OP_CONV_ENTRADA],
						[dbo].[SpfRegC186].[VL_UNIT_BC_ICMS_ST_CONV_ENTRADA],
						[dbo].[SpfRegC186].[VL_UNIT_ICMS_ST_CONV_ENTRADA],
						[dbo].[SpfRegC186].[VL_UNIT_FCP_ST_CONV_ENTRADA]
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
						@p_COD_MOD_ENTRADA,
						@p_SERIE_ENTRADA,
						@p_NUM_DOC_ENTRADA,
						@p_CHV_DFE_ENTRADA,
						@p_DT_DOC_ENTRADA,
						@p_NUM_ITEM_ENTRADA,
						@p_VL_UNIT_CONV_ENTRADA,
						@p_VL_UNIT_ICMS_OP_CONV_ENTRADA,
						@p_VL_UNIT_BC_ICMS_ST_CONV_ENTRADA,
						@p_VL_UNIT_ICMS_ST_CONV_ENTRADA,
						@p_VL_UNIT_FCP_ST_CONV_ENTRADA
					);
					SELECT CONVERT(bigint, scope_identity())";
				
					// Parameters are bound by name, so each name must match a placeholder in the
					// SQL text exactly; the order of the Add calls does not matter.
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC186.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC186.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC186.HASH;
					// A null string becomes DBNull.Value, so the column receives SQL NULL, while
					// an empty string is sent as an empty string. The size argument (4 here, 44
					// for CHV_DFE_ENTRADA) sets the parameter's declared varchar length.
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC186.REG == null ? DBNull.Value : (object)_SpfRegC186.REG;
					cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = _SpfRegC186.NUM_ITEM == null ? DBNull.Value : (object)_SpfRegC186.NUM_ITEM;
					cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegC186.COD_ITEM == null ? DBNull.Value : (object)_SpfRegC186.COD_ITEM;
					cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC186.CST_ICMS == null ? DBNull.Value : (object)_SpfRegC186.CST_ICMS;
					cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC186.CFOP == null ? DBNull.Value : (object)_SpfRegC186.CFOP;
					cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC186.COD_MOT_REST_COMPL == null ? DBNull.Value : (object)_SpfRegC186.COD_MOT_REST_COMPL;
					// An empty nullable decimal is sent as DBNull. No precision or scale is set,
					// so SqlClient derives them from each value.
					cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC186.QUANT_CONV.HasValue  ? (object)_SpfRegC186.QUANT_CONV : DBNull.Value;
					cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC186.UNID == null ? DBNull.Value : (object)_SpfRegC186.UNID;
					cmd.Parameters.Add("@p_COD_MOD_ENTRADA", SqlDbType.VarChar, 2).Value = _SpfRegC186.COD_MOD_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.COD_MOD_ENTRADA;
					cmd.Parameters.Add("@p_SERIE_ENTRADA", SqlDbType.VarChar, 3).Value = _SpfRegC186.SERIE_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.SERIE_ENTRADA;
					cmd.Parameters.Add("@p_NUM_DOC_ENTRADA", SqlDbType.VarChar, 9).Value = _SpfRegC186.NUM_DOC_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.NUM_DOC_ENTRADA;
					cmd.Parameters.Add("@p_CHV_DFE_ENTRADA", SqlDbType.VarChar, 44).Value = _SpfRegC186.CHV_DFE_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.CHV_DFE_ENTRADA;
					// SqlDbType.Date sends only the date part of the DateTime, so any time of day
					// is lost in the stored column.
					cmd.Parameters.Add("@p_DT_DOC_ENTRADA", SqlDbType.Date).Value = _SpfRegC186.DT_DOC_ENTRADA.HasValue  ? (object)_SpfRegC186.DT_DOC_ENTRADA : DBNull.Value;
					cmd.Parameters.Add("@p_NUM_ITEM_ENTRADA", SqlDbType.VarChar, 3).Value = _SpfRegC186.NUM_ITEM_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.NUM_ITEM_ENTRADA;
					cmd.Parameters.Add("@p_VL_UNIT_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_CONV_ENTRADA : DBNull.Value;
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_ICMS_OP_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_ICMS_OP_CONV_ENTRADA : DBNull.Value;
					cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_BC_ICMS_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_BC_ICMS_ST_CONV_ENTRADA : DBNull.Value;
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_ICMS_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_ICMS_ST_CONV_ENTRADA : DBNull.Value;
					cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_FCP_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_FCP_ST_CONV_ENTRADA : DBNull.Value;
				
				// ExecuteScalar returns the first column of the first row of the batch's result,
				// which is the SELECT that follows the INSERT. The cast to long depends on the
				// bigint conversion in that SELECT.
				long newID = (long)cmd.ExecuteScalar();
				return newID;
			}
			catch (Exception ex)
			{
				// Any failure raised after the connection opens is rethrown as a plain Exception
				// that carries only the original message text after the table prefix.
				throw new Exception("[dbo].[SpfRegC186]DAL - Falha na inclusão no banco. \n" + ex.Message);
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when no row matches. TOP 1 limits the result
		/// to a single row.
		/// </summary>
		public static SpfRegC186 Ler(long SpfRegC186ID)
		{
			SpfRegC186 tobj = new SpfRegC186();
			// When SqlDataAdapter.Fill runs on a connection that is already open, it leaves that
			// connection open, hence the explicit Close once the data is read.
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				conn.Open();

				cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC186] WHERE [dbo].[SpfRegC186].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC186ID;

				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				adapter.Fill(ds);

				cmd.Connection.Close();
				// Fill creates Tables[0] for the SELECT even when no rows match, so the row count
				// alone decides between null and a parsed object.
				if (ds.Tables[0].Rows.Count == 0)
					return null;

				tobj = ParseSpfRegC186(ds.Tables[0].Rows[0]);
				return tobj;
			}
		}

		/// <summary>
		/// Overwrites every column except ID in the row whose ID matches the object's ID. Returns
		/// true only when exactly one row was updated, and returns false when Ler finds no such
		/// row.
		/// </summary>
		public static bool Alterar(SpfRegC186 _SpfRegC186)
		{
			// The existence check runs on a separate connection and query, so the row can still
			// change before the UPDATE. If it is gone by then, ExecuteNonQuery reports 0 and the
			// method returns false.
			if (Ler(_SpfRegC186.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegC186]
					SET
						[dbo].[SpfRegC186].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC186].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC186].[HASH] = @p_HASH,
						[dbo].[SpfRegC186].[REG] = @p_REG,
						[dbo].[SpfRegC186].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC186].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC186].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC186].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC186].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC186].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC186].[UNID] = @p_UNID,
						[dbo].[SpfRegC186].[COD_MOD_ENTRADA] = @p_COD_MOD_ENTRADA,
						[dbo].[SpfRegC186].[SERIE_ENTRADA] = @p_SERIE_ENTRADA,
						[dbo].[SpfRegC186].[NUM_DOC_ENTRADA] = @p_NUM_DOC_ENTRADA,
						[dbo].[SpfRegC186].[CHV_DFE_ENTRADA] = @p_CHV_DFE_ENTRADA,
						[dbo].[SpfRegC186].[DT_DOC_ENTRADA] = @p_DT_DOC_ENTRADA,
						[dbo].[SpfRegC186].[NUM_ITEM_ENTRADA] = @p_NUM_ITEM_ENTRADA,
						[dbo].[SpfRegC186].[VL_UNIT_CONV_ENTRADA] = @p_VL_UNIT_CONV_ENTRADA,
						[dbo].[SpfRegC186].[VL_UNIT_ICMS_OP_CONV_ENTRADA] = @p_VL_UNIT_ICMS_OP_CONV_ENTRADA,
						[dbo].[SpfRegC186].[VL_UNIT_BC_ICMS_ST_CONV_ENTRADA] = @p_VL_UNIT_BC_ICMS_ST_CONV_ENTRADA,
						[dbo].[SpfRegC186].[VL_UNIT_ICMS_ST_CONV_ENTRADA] = @p_VL_UNIT_ICMS_ST_CONV_ENTRADA,
						[dbo].[SpfRegC186].[VL_UNIT_FCP_ST_CONV_ENTRADA] = @p_VL_UNIT_FCP_ST_CONV_ENTRADA
					WHERE [dbo].[SpfRegC186].[ID] = @p_ID";
						// ID is bound only for the WHERE clause; the statement never writes it.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC186.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC186.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC186.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC186.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC186.REG == null ? DBNull.Value : (object)_SpfRegC186.REG;
						cmd.Parameters.Add("@p_NUM_ITEM", SqlDbType.VarChar, 3).Value = _SpfRegC186.NUM_ITEM == null ? DBNull.Value : (object)_SpfRegC186.NUM_ITEM;
						cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegC186.COD_ITEM == null ? DBNull.Value : (object)_SpfRegC186.COD_ITEM;
						cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = _SpfRegC186.CST_ICMS == null ? DBNull.Value : (object)_SpfRegC186.CST_ICMS;
						cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = _SpfRegC186.CFOP == null ? DBNull.Value : (object)_SpfRegC186.CFOP;
						cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", SqlDbType.VarChar, 5).Value = _SpfRegC186.COD_MOT_REST_COMPL == null ? DBNull.Value : (object)_SpfRegC186.COD_MOT_REST_COMPL;
						cmd.Parameters.Add("@p_QUANT_CONV", SqlDbType.Decimal).Value = _SpfRegC186.QUANT_CONV.HasValue  ? (object)_SpfRegC186.QUANT_CONV : DBNull.Value;
						cmd.Parameters.Add("@p_UNID", SqlDbType.VarChar, 6).Value = _SpfRegC186.UNID == null ? DBNull.Value : (object)_SpfRegC186.UNID;
						cmd.Parameters.Add("@p_COD_MOD_ENTRADA", SqlDbType.VarChar, 2).Value = _SpfRegC186.COD_MOD_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.COD_MOD_ENTRADA;
						cmd.Parameters.Add("@p_SERIE_ENTRADA", SqlDbType.VarChar, 3).Value = _SpfRegC186.SERIE_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.SERIE_ENTRADA;
						cmd.Parameters.Add("@p_NUM_DOC_ENTRADA", SqlDbType.VarChar, 9).Value = _SpfRegC186.NUM_DOC_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.NUM_DOC_ENTRADA;
						cmd.Parameters.Add("@p_CHV_DFE_ENTRADA", SqlDbType.VarChar, 44).Value = _SpfRegC186.CHV_DFE_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.CHV_DFE_ENTRADA;
						cmd.Parameters.Add("@p_DT_DOC_ENTRADA", SqlDbType.Date).Value = _SpfRegC186.DT_DOC_ENTRADA.HasValue  ? (object)_SpfRegC186.DT_DOC_ENTRADA : DBNull.Value;
						cmd.Parameters.Add("@p_NUM_ITEM_ENTRADA", SqlDbType.VarChar, 3).Value = _SpfRegC186.NUM_ITEM_ENTRADA == null ? DBNull.Value : (object)_SpfRegC186.NUM_ITEM_ENTRADA;
						cmd.Parameters.Add("@p_VL_UNIT_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_CONV_ENTRADA : DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_ICMS_OP_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_ICMS_OP_CONV_ENTRADA : DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_BC_ICMS_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_BC_ICMS_ST_CONV_ENTRADA : DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_ICMS_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_ICMS_ST_CONV_ENTRADA : DBNull.Value;
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_ENTRADA", SqlDbType.Decimal).Value = _SpfRegC186.VL_UNIT_FCP_ST_CONV_ENTRADA.HasValue  ? (object)_SpfRegC186.VL_UNIT_FCP_ST_CONV_ENTRADA : DBNull.Value;
						
						var status = cmd.ExecuteNonQuery();
						// One affected row means success; 0 means no row matched the ID.
						return status == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC186]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			// Reached only when Ler returned null, so no UPDATE was sent.
			return false;
		}

		/// <summary>
		/// Deletes the row with the given ID and returns true only if exactly one row was removed.
		/// A missing ID returns false before any DELETE is sent.
		/// </summary>
		public static bool Excluir(long SpfRegC186ID)
		{
			if (Ler(SpfRegC186ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					conn.Open();

					try
					{
						cmd.CommandText = "DELETE FROM [dbo].[SpfRegC186] WHERE [dbo].[SpfRegC186].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC186ID;

						var status = cmd.ExecuteNonQuery();
						// Closing here, before the result is checked, has no effect on the result,
						// and the using blocks dispose the connection again on exit.
						cmd.Connection.Close();

						return status == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC186]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns every row of the table, or the subset and order that whereOrder gives, parsed in
		/// the order the database returns them. An empty result yields an empty list, never null.
		/// </summary>
		public static List<SpfRegC186> LerTodos(string whereOrder = null)
		{
			List<SpfRegC186> tobj = new List<SpfRegC186>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				conn.Open();

				cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC186]";
				// whereOrder is appended verbatim after one space, so it must be a complete SQL
				// tail. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" gives "SELECT * FROM
				// [dbo].[SpfRegC186] WHERE ID_PAI = 7 ORDER BY LINHA". With null, all rows come
				// back with no ORDER BY.
				if (whereOrder != null)
					cmd.CommandText += " " + whereOrder;

				SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				adapter.Fill(ds);

				cmd.Connection.Close();
				// Every row goes through ParseSpfRegC186, so a single row with a NULL in ID,
				// ID_PAI, LINHA or HASH makes the whole call throw, and no list is returned.
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					tobj.Add(ParseSpfRegC186(row));
				}

				return tobj;
			}
		}

		/// <summary>
		/// Counts every row in the table, with no filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = conn;
				conn.Open();

				cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC186]";

				// COUNT(*) returns a SQL int, which ExecuteScalar boxes as Int32, so the direct
				// cast to int unboxes correctly.
				int count = (int)cmd.ExecuteScalar();

				cmd.Connection.Close();

				return count;
			}
		}

	}
}
