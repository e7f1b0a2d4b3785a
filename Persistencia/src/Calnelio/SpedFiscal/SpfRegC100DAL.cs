/*
 * Converts rows of the [dbo].[SpfRegC100] SQL Server table to and from SpfRegC100 objects and runs
 * inserts, single reads, updates, deletes, filtered listings and row counts against that table.
 * Each database method opens its own connection from RegraNegocio.Conexao, runs one command and
 * lets the using blocks dispose it, so no connection or transaction is shared between calls.
 * ParseSpfRegC100 is the one row-to-object converter, used by Ler and LerTodos. Alterar and
 * Excluir call Ler first as an existence check, so each makes two round trips on separate
 * connections. Incluir and Alterar bind the same columns with the same types and lengths, so a
 * schema change has to be repeated in ParseSpfRegC100, in both SQL texts and in both parameter
 * lists.
 */
using System;
using System.Collections.Generic;
using Modelo.Configuracao;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds only static methods and no fields, so it keeps no state between calls; the connection
    /// string is read afresh on every call.
    /// </summary>
    public class SpfRegC100DAL
	{
		/// <summary>
		/// Builds an object from a row that must have every named column, else the DataRow indexer
		/// throws ArgumentException. Nullable dates and decimals are checked with IsNull first, so
		/// DBNull becomes null. Other values are turned to text with ToString and parsed back with
		/// Parse. Both steps use the current culture, so they match: a decimal 1234.5 shown as
		/// "1234,5" under a comma-decimal culture is read back as 1234.5.
		/// </summary>
		public static SpfRegC100 ParseSpfRegC100(DataRow row)
		{
			// Each nullable local starts as null and keeps that value when the column holds
			// DBNull.
			System.DateTime? objDT_DOC;
			objDT_DOC = null;
			if(!row.IsNull("DT_DOC"))
 				objDT_DOC = System.DateTime.Parse(row["DT_DOC"].ToString());
			System.DateTime? objDT_E_S;
			objDT_E_S = null;
			if(!row.IsNull("DT_E_S"))
 				objDT_E_S = System.DateTime.Parse(row["DT_E_S"].ToString());
			decimal? objVL_DOC;
			objVL_DOC = null;
			if(!row.IsNull("VL_DOC"))
 				objVL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			decimal? objVL_DESC;
			objVL_DESC = null;
			if(!row.IsNull("VL_DESC"))
 				objVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? objVL_ABAT_NT;
			objVL_ABAT_NT = null;
			if(!row.IsNull("VL_ABAT_NT"))
 				objVL_ABAT_NT = decimal.Parse(row["VL_ABAT_NT"].ToString());
			decimal? objVL_MERC;
			objVL_MERC = null;
			if(!row.IsNull("VL_MERC"))
 				objVL_MERC = decimal.Parse(row["VL_MERC"].ToString());
			decimal? objVL_FRT;
			objVL_FRT = null;
			if(!row.IsNull("VL_FRT"))
 				objVL_FRT = decimal.Parse(row["VL_FRT"].ToString());
			decimal? objVL_SEG;
			objVL_SEG = null;
			if(!row.IsNull("VL_SEG"))
 				objVL_SEG = decimal.Parse(row["VL_SEG"].ToString());
			decimal? objVL_OUT_DA;
			objVL_OUT_DA = null;
			if(!row.IsNull("VL_OUT_DA"))
 				objVL_OUT_DA = decimal.Parse(row["VL_OUT_DA"].ToString());
			decimal? objVL_BC_ICMS;
			objVL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS"))
 				objVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? objVL_ICMS;
			objVL_ICMS = null;
			if(!row.IsNull("VL_ICMS"))
 				objVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? objVL_BC_ICMS_ST;
			objVL_BC_ICMS_ST = null;
			if(!row.IsNull("VL_BC_ICMS_ST"))
 				objVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			decimal? objVL_ICMS_ST;
			objVL_ICMS_ST = null;
			if(!row.IsNull("VL_ICMS_ST"))
 				objVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			decimal? objVL_IPI;
			objVL_IPI = null;
			if(!row.IsNull("VL_IPI"))
 				objVL_IPI = decimal.Parse(row["VL_IPI"].ToString());
			decimal? objVL_PIS;
			objVL_PIS = null;
			if(!row.IsNull("VL_PIS"))
 				objVL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			decimal? objVL_COFINS;
			objVL_COFINS = null;
			if(!row.IsNull("VL_COFINS"))
 				objVL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
			decimal? objVL_PIS_ST;
			objVL_PIS_ST = null;
			if(!row.IsNull("VL_PIS_ST"))
 				objVL_PIS_ST = decimal.Parse(row["VL_PIS_ST"].ToString());
			decimal? objVL_COFINS_ST;
			objVL_COFINS_ST = null;
			if(!row.IsNull("VL_COFINS_ST"))
 				objVL_COFINS_ST = decimal.Parse(row["VL_COFINS_ST"].ToString());
			// ID, ID_PAI, LINHA and HASH are parsed with no null check, so they must be non-null
			// in the row. DBNull.ToString() gives an empty string, and long.Parse("") throws
			// FormatException. The string columns are also not null-checked: a NULL in the
			// database arrives here as "" rather than null. If the object is later saved through
			// Alterar, it is stored back as an empty string and no longer as NULL.
			SpfRegC100 _SpfRegC100 = new SpfRegC100 { ID =	
				long.Parse(row["ID"].ToString()),	
					ID_PAI =	
				long.Parse(row["ID_PAI"].ToString()),	
					LINHA =	
				long.Parse(row["LINHA"].ToString()),	
					HASH =	
				long.Parse(row["HASH"].ToString()),	
					REG =	
				row["REG"].ToString(),	
					IND_OPER =	
				row["IND_OPER"].ToString(),	
					IND_EMIT =	
				row["IND_EMIT"].ToString(),	
					COD_PART =	
				row["COD_PART"].ToString(),	
					COD_MOD =	
				row["COD_MOD"].ToString(),	
					COD_SIT =	
				row["COD_SIT"].ToString(),	
					SER =	
				row["SER"].ToString(),	
					NUM_DOC =	
				row["NUM_DOC"].ToString(),	
					CHV_NFE =	
				row["CHV_NFE"].ToString(),	
					DT_DOC =	
				objDT_DOC,	
					DT_E_S =	
				objDT_E_S,	
					VL_DOC =	
				objVL_DOC,	
					IND_PGTO =	
				row["IND_PGTO"].ToString(),	
					VL_DESC =	
				objVL_DESC,	
					VL_ABAT_NT =	
				objVL_ABAT_NT,	
					VL_MERC =	
				objVL_MERC,	
					IND_FRT =	
				row["IND_FRT"].ToString(),	
					VL_FRT =	
				objVL_FRT,	
					VL_SEG =	
				objVL_SEG,	
					VL_OUT_DA =	
				objVL_OUT_DA,	
					VL_BC_ICMS =	
				objVL_BC_ICMS,	
					VL_ICMS =	
				objVL_ICMS,	
					VL_BC_ICMS_ST =	
				objVL_BC_ICMS_ST,	
					VL_ICMS_ST =	
				objVL_ICMS_ST,	
					VL_IPI =	
				objVL_IPI,	
					VL_PIS =	
				objVL_PIS,	
					VL_COFINS =	
				objVL_COFINS,	
					VL_PIS_ST =	
				objVL_PIS_ST,	
					VL_COFINS_ST =	
				objVL_COFINS_ST	};
			// The returned object is new on every call and is not cached.
			return _SpfRegC100;
		}
		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns the new ID. The
		/// ID property of the argument is ignored and is not updated, so callers that need the key
		/// must use the return value.
		/// </summary>
		public static long Incluir(SpfRegC100 _SpfRegC100)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					// The connection is opened outside the try, so a failure to connect reaches
					// the caller as the original SqlException and is not wrapped.
					cmd.Connection.Open();
					try
					{
						// The INSERT and the trailing SELECT run as one batch, so scope_identity()
						// sees the identity produced by this INSERT and not one produced by a
						// trigger in another scope. The CONVERT is needed because scope_identity()
						// returns numeric, which ADO.NET delivers as decimal. A boxed decimal
						// would make the (long) unboxing cast further down throw
						// InvalidCastException.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC100]
					(
						[dbo].[SpfRegC100].[ID_PAI],
						[dbo].[SpfRegC100].[LINHA],
						[dbo].[SpfRegC100].[HASH],
						[dbo].[SpfRegC100].[REG],
						[dbo].[SpfRegC100].[IND_OPER],
						[dbo].[SpfRegC100].[IND_EMIT],
						[dbo].[SpfRegC100].[COD_PART],
						[dbo].[SpfRegC100].[COD_MOD],
						[dbo].[SpfRegC100].[COD_SIT],
						[dbo].[SpfRegC100].[SER],
						[dbo].[SpfRegC100].[NUM_DOC],
						[dbo].[SpfRegC100].[CHV_NFE],
						[dbo].[SpfRegC100].[DT_DOC],
						[dbo].[SpfRegC100].[DT_E_S],
						[dbo].[SpfRegC100].[VL_DOC],
						[dbo].[SpfRegC100].[IND_PGTO],
						[dbo].[SpfRegC100].[VL_DESC],
						[dbo].[SpfRegC100].[VL_ABAT_NT],
						[dbo].[SpfRegC100].[VL_MERC],
						[dbo].[SpfRegC100].[IND_FRT],
						[dbo].[SpfRegC100].[VL_FRT],
						[dbo].[SpfRegC100].[VL_SEG],
						[dbo].[SpfRegC100].[VL_OUT_DA],
						[dbo].[SpfRegC100].[VL_BC_ICMS],
						[dbo].[SpfRegC100].[VL_ICMS],
						[dbo].[SpfRegC100].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC100].[VL_ICMS_ST],
						[dbo].[SpfRegC100].[VL_IPI],
						[dbo].[SpfRegC100].[VL_PIS],
						[dbo].[SpfRegC100].[VL_COFINS],
						[dbo].[SpfRegC100].[VL_PIS_ST],
						[dbo].[SpfRegC100].[VL_COFINS_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_OPER,
						@p_IND_EMIT,
						@p_COD_PART,
						@p_COD_MOD,
						@p_COD_SIT,
						@p_SER,
						@p_NUM_DOC,
						@p_CHV_NFE,
						@p_DT_DOC,
						@p_DT_E_S,
						@p_VL_DOC,
						@p_IND_PGTO,
						@p_VL_DESC,
						@p_VL_ABAT_NT,
						@p_VL_MERC,
						@p_IND_FRT,
						@p_VL_FRT,
						@p_VL_SEG,
						@p_VL_OUT_DA,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_IPI,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_VL_PIS_ST,
						@p_VL_COFINS_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
						// The three long properties are bound directly and so are never sent as
						// NULL.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC100.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC100.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC100.HASH;
						// String properties map null to DBNull.Value and any other value, ""
						// included, to itself. The explicit Size on a variable-length parameter
						// caps how much is sent, so longer text is cut to that length: for example
						// a 5-character REG is sent as its first 4 characters.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC100.REG != null ? (object)_SpfRegC100.REG : DBNull.Value;
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_OPER != null ? (object)_SpfRegC100.IND_OPER : DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_EMIT != null ? (object)_SpfRegC100.IND_EMIT : DBNull.Value;
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegC100.COD_PART != null ? (object)_SpfRegC100.COD_PART : DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC100.COD_MOD != null ? (object)_SpfRegC100.COD_MOD : DBNull.Value;
						cmd.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = _SpfRegC100.COD_SIT != null ? (object)_SpfRegC100.COD_SIT : DBNull.Value;
						cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 3).Value = _SpfRegC100.SER != null ? (object)_SpfRegC100.SER : DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC100.NUM_DOC != null ? (object)_SpfRegC100.NUM_DOC : DBNull.Value;
						cmd.Parameters.Add("@p_CHV_NFE", SqlDbType.VarChar, 44).Value = _SpfRegC100.CHV_NFE != null ? (object)_SpfRegC100.CHV_NFE : DBNull.Value;
						// SqlDbType.Date carries only the date, so any time-of-day part of DT_DOC
						// or DT_E_S is lost on write and comes back as midnight from
						// ParseSpfRegC100.
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC100.DT_DOC == null ? DBNull.Value : (object)_SpfRegC100.DT_DOC;
						cmd.Parameters.Add("@p_DT_E_S", SqlDbType.Date).Value = _SpfRegC100.DT_E_S == null ? DBNull.Value : (object)_SpfRegC100.DT_E_S;
						// Decimal parameters get no explicit Precision or Scale, so SqlClient
						// takes them from the value supplied, and the column definition decides
						// how the value is stored.
						cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegC100.VL_DOC == null ? DBNull.Value : (object)_SpfRegC100.VL_DOC;
						cmd.Parameters.Add("@p_IND_PGTO", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_PGTO != null ? (object)_SpfRegC100.IND_PGTO : DBNull.Value;
						cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegC100.VL_DESC == null ? DBNull.Value : (object)_SpfRegC100.VL_DESC;
						cmd.Parameters.Add("@p_VL_ABAT_NT", SqlDbType.Decimal).Value = _SpfRegC100.VL_ABAT_NT == null ? DBNull.Value : (object)_SpfRegC100.VL_ABAT_NT;
						cmd.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = _SpfRegC100.VL_MERC == null ? DBNull.Value : (object)_SpfRegC100.VL_MERC;
						cmd.Parameters.Add("@p_IND_FRT", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_FRT != null ? (object)_SpfRegC100.IND_FRT : DBNull.Value;
						cmd.Parameters.Add("@p_VL_FRT", SqlDbType.Decimal).Value = _SpfRegC100.VL_FRT == null ? DBNull.Value : (object)_SpfRegC100.VL_FRT;
						cmd.Parameters.Add("@p_VL_SEG", SqlDbType.Decimal).Value = _SpfRegC100.VL_SEG == null ? DBNull.Value : (object)_SpfRegC100.VL_SEG;
						cmd.Parameters.Add("@p_VL_OUT_DA", SqlDbType.Decimal).Value = _SpfRegC100.VL_OUT_DA == null ? DBNull.Value : (object)_SpfRegC100.VL_OUT_DA;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC100.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC100.VL_BC_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC100.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC100.VL_ICMS;
						cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_BC_ICMS_ST;
						cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_ICMS_ST;
						cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegC100.VL_IPI == null ? DBNull.Value : (object)_SpfRegC100.VL_IPI;
						cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC100.VL_PIS == null ? DBNull.Value : (object)_SpfRegC100.VL_PIS;
						cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC100.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC100.VL_COFINS;
						cmd.Parameters.Add("@p_VL_PIS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_PIS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_PIS_ST;
						cmd.Parameters.Add("@p_VL_COFINS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_COFINS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_COFINS_ST;
						// ExecuteScalar returns the first column of the first row of the batch,
						// which is the converted identity from the SELECT.
						object temp = cmd.ExecuteScalar();
						return (long)temp;
					}
					catch (Exception ex)
					{
						// Any failure inside the try, including a failed unboxing of the result,
						// is rethrown as a plain Exception. It carries only the original message
						// text and not the original exception or its stack trace.
						throw new Exception("[dbo].[SpfRegC100]DAL - Falha na inclusão no banco. \n"+ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns the row whose ID matches, or null when none exists. Alterar and Excluir rely on
		/// this null result for their existence check.
		/// </summary>
		public static SpfRegC100 Ler(long SpfRegC100ID)
		{
			// This initial instance is never returned. It is either replaced by the parsed row or
			// the method returns null.
			SpfRegC100 obj = new SpfRegC100();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// TOP 1 limits the result to one row even if ID were not unique, so at most
					// one row is ever parsed.
					cmd.CommandText =
						@"SELECT TOP 1 * FROM [dbo].[SpfRegC100] WHERE [dbo].[SpfRegC100].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC100ID;
					// Fill works on the connection the code has already opened and leaves it open.
					// The explicit Close follows, and the using block disposes the connection in
					// any case.
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					// A SELECT that matches nothing still returns a result set with its schema, so
					// Tables[0] exists and only its Rows collection is empty.
					if (ds.Tables[0].Rows.Count == 0)
						return null;
					obj = ParseSpfRegC100(ds.Tables[0].Rows[0]);
					return obj;
				}
			}
		}
		/// <summary>
		/// Overwrites every column of the row with the given ID using the object's values, nulls
		/// included, and returns true only when exactly one row changed. If Ler finds no row, no
		/// UPDATE is sent and the method returns false. The check and the update use separate
		/// connections, so a row deleted between them makes the UPDATE affect zero rows, which also
		/// returns false.
		/// </summary>
		public static bool Alterar(SpfRegC100 _SpfRegC100)
		{
			if (Ler(_SpfRegC100.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
						// HASH and LINHA are rewritten along with every other column. Partial
						// updates are not possible here: a caller has to load the full object,
						// change it, and pass it back.
						cmd.CommandText =
						@"UPDATE [dbo].[SpfRegC100]
					SET
						[dbo].[SpfRegC100].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC100].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC100].[HASH] = @p_HASH,
						[dbo].[SpfRegC100].[REG] = @p_REG,
						[dbo].[SpfRegC100].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegC100].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegC100].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC100].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC100].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegC100].[SER] = @p_SER,
						[dbo].[SpfRegC100].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC100].[CHV_NFE] = @p_CHV_NFE,
						[dbo].[SpfRegC100].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC100].[DT_E_S] = @p_DT_E_S,
						[dbo].[SpfRegC100].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegC100].[IND_PGTO] = @p_IND_PGTO,
						[dbo].[SpfRegC100].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC100].[VL_ABAT_NT] = @p_VL_ABAT_NT,
						[dbo].[SpfRegC100].[VL_MERC] = @p_VL_MERC,
						[dbo].[SpfRegC100].[IND_FRT] = @p_IND_FRT,
						[dbo].[SpfRegC100].[VL_FRT] = @p_VL_FRT,
						[dbo].[SpfRegC100].[VL_SEG] = @p_VL_SEG,
						[dbo].[SpfRegC100].[VL_OUT_DA] = @p_VL_OUT_DA,
						[dbo].[SpfRegC100].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC100].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC100].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC100].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC100].[VL_IPI] = @p_VL_IPI,
						[dbo].[SpfRegC100].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC100].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC100].[VL_PIS_ST] = @p_VL_PIS_ST,
						[dbo].[SpfRegC100].[VL_COFINS_ST] = @p_VL_COFINS_ST
					WHERE [dbo].[SpfRegC100].[ID] = @p_ID";
						// @p_ID is used only in the WHERE clause; ID itself is never changed by
						// this update.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC100.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC100.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC100.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC100.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC100.REG != null ? (object)_SpfRegC100.REG : DBNull.Value;
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_OPER != null ? (object)_SpfRegC100.IND_OPER : DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_EMIT != null ? (object)_SpfRegC100.IND_EMIT : DBNull.Value;
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegC100.COD_PART != null ? (object)_SpfRegC100.COD_PART : DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC100.COD_MOD != null ? (object)_SpfRegC100.COD_MOD : DBNull.Value;
						cmd.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = _SpfRegC100.COD_SIT != null ? (object)_SpfRegC100.COD_SIT : DBNull.Value;
						cmd.Parameters.Add("@p_SER", SqlDbType.VarChar, 3).Value = _SpfRegC100.SER != null ? (object)_SpfRegC100.SER : DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC100.NUM_DOC != null ? (object)_SpfRegC100.NUM_DOC : DBNull.Value;
						cmd.Parameters.Add("@p_CHV_NFE", SqlDbType.VarChar, 44).Value = _SpfRegC100.CHV_NFE != null ? (object)_SpfRegC100.CHV_NFE : DBNull.Value;
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegC100.DT_DOC == null ? DBNull.Value : (object)_SpfRegC100.DT_DOC;
						cmd.Parameters.Add("@p_DT_E_S", SqlDbType.Date).Value = _SpfRegC100.DT_E_S == null ? DBNull.Value : (object)_SpfRegC100.DT_E_S;
						cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = _SpfRegC100.VL_DOC == null ? DBNull.Value : (object)_SpfRegC100.VL_DOC;
						cmd.Parameters.Add("@p_IND_PGTO", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_PGTO != null ? (object)_SpfRegC100.IND_PGTO : DBNull.Value;
						cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = _SpfRegC100.VL_DESC == null ? DBNull.Value : (object)_SpfRegC100.VL_DESC;
						cmd.Parameters.Add("@p_VL_ABAT_NT", SqlDbType.Decimal).Value = _SpfRegC100.VL_ABAT_NT == null ? DBNull.Value : (object)_SpfRegC100.VL_ABAT_NT;
						cmd.Parameters.Add("@p_VL_MERC", SqlDbType.Decimal).Value = _SpfRegC100.VL_MERC == null ? DBNull.Value : (object)_SpfRegC100.VL_MERC;
						cmd.Parameters.Add("@p_IND_FRT", SqlDbType.VarChar, 1).Value = _SpfRegC100.IND_FRT != null ? (object)_SpfRegC100.IND_FRT : DBNull.Value;
						cmd.Parameters.Add("@p_VL_FRT", SqlDbType.Decimal).Value = _SpfRegC100.VL_FRT == null ? DBNull.Value : (object)_SpfRegC100.VL_FRT;
						cmd.Parameters.Add("@p_VL_SEG", SqlDbType.Decimal).Value = _SpfRegC100.VL_SEG == null ? DBNull.Value : (object)_SpfRegC100.VL_SEG;
						cmd.Parameters.Add("@p_VL_OUT_DA", SqlDbType.Decimal).Value = _SpfRegC100.VL_OUT_DA == null ? DBNull.Value : (object)_SpfRegC100.VL_OUT_DA;
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC100.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC100.VL_BC_ICMS;
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC100.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC100.VL_ICMS;
						cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_BC_ICMS_ST;
						cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_ICMS_ST;
						cmd.Parameters.Add("@p_VL_IPI", SqlDbType.Decimal).Value = _SpfRegC100.VL_IPI == null ? DBNull.Value : (object)_SpfRegC100.VL_IPI;
						cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = _SpfRegC100.VL_PIS == null ? DBNull.Value : (object)_SpfRegC100.VL_PIS;
						cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = _SpfRegC100.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC100.VL_COFINS;
						cmd.Parameters.Add("@p_VL_PIS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_PIS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_PIS_ST;
						cmd.Parameters.Add("@p_VL_COFINS_ST", SqlDbType.Decimal).Value = _SpfRegC100.VL_COFINS_ST == null ? DBNull.Value : (object)_SpfRegC100.VL_COFINS_ST;
							// ExecuteNonQuery returns the number of rows affected. With ID as a
							// unique key a match gives 1, so any other count, including 0, gives
							// false.
							int linhasAfetadas = cmd.ExecuteNonQuery();
							return linhasAfetadas == 1 ? true : false;
						}
						catch (Exception ex)
						{
							// Connection failures at Open are outside this try and surface
							// unwrapped; only errors from building or running the UPDATE get this
							// message.
							throw new Exception("[dbo].[SpfRegC100]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when Ler returned null for the given ID.
			return false;
		}
		/// <summary>
		/// Deletes the row with the given ID and returns true only when exactly one row was
		/// removed. As in Alterar, a missing row returns false without sending the DELETE. A row
		/// that disappears between the check and the DELETE yields zero affected rows and false.
		/// </summary>
		public static bool Excluir(long SpfRegC100ID)
		{
			if (Ler(SpfRegC100ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText =
								@"DELETE FROM [dbo].[SpfRegC100] WHERE [dbo].[SpfRegC100].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC100ID;
							// A failure here, for example a foreign key reference to this row from
							// another table, is caught below and rethrown with the wrapped
							// message.
							int linhasAfetadas = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return linhasAfetadas == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC100]DAL - Falha na alteração no banco. \n" + ex.Message);
						}						
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns every row as a list, in whatever order the server chooses unless the caller's
		/// text sets one. An empty table gives an empty list, not null.
		/// </summary>
		public static List<SpfRegC100> LerTodos(string whereOrder = null)
		{
			List<SpfRegC100> ListSpfRegC100 = new List<SpfRegC100>();
			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText =
						@"SELECT * FROM [dbo].[SpfRegC100]";
					// whereOrder is appended verbatim after a space and runs as part of the SQL,
					// not as a parameter. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces
					// "SELECT * FROM [dbo].[SpfRegC100] WHERE ID_PAI = 5 ORDER BY LINHA". An empty
					// string only adds a space and so returns all rows, and any values in the text
					// must be written as SQL literals.
					if (whereOrder != null)
						cmd.CommandText = string.Concat(cmd.CommandText, " " + whereOrder);
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					// The whole result is loaded into memory before parsing, so the cost grows
					// with the number of matching rows.
					da.Fill(ds);
					cmd.Connection.Close();
					// Every row goes through ParseSpfRegC100, so one row with a NULL in ID,
					// ID_PAI, LINHA or HASH makes the whole call throw.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						ListSpfRegC100.Add( ParseSpfRegC100(row) );
					}
					return ListSpfRegC100;
				}
			}
		}
		/// <summary>
		/// Returns the total number of rows in the table, with no filter. COUNT(*) returns an int,
		/// so the (int) cast matches the boxed type. A table with more than int.MaxValue rows makes
		/// the server raise an arithmetic overflow error.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText =
						@"SELECT COUNT(*) FROM [dbo].[SpfRegC100]";
					// Unlike Incluir, Alterar and Excluir, this call has no try, so any
					// SqlException reaches the caller as it was thrown.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
}
