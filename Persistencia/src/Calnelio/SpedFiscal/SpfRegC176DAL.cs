/*
 * Maps rows of the SQL Server table [dbo].[SpfRegC176] to and from SpfRegC176 objects through
 * static create, read, update, delete, list and count methods. Each method opens its own
 * SqlConnection from the statically imported Conexao and disposes it before returning, so no state
 * is shared between calls. Every read path (Ler, LerTodos) passes DataRow objects through
 * ParseSpfRegC176, and Alterar and Excluir call Ler first, so they only write when a row with the
 * given ID is already found. Incluir and Alterar bind the same set of parameters, turning null
 * strings and empty nullable values into DBNull.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using static Modelo.Configuracao.RegraNegocio;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Stateless data-access class: all members are static and each call builds and disposes its
	/// own connection, command and, for reads, DataSet.
	/// </summary>
	public class SpfRegC176DAL
	{
		/// <summary>
		/// Builds a SpfRegC176 from one DataRow whose columns carry the table's column names, so it
		/// serves both Ler and LerTodos. ID, ID_PAI, LINHA and HASH are parsed with Int64.Parse and
		/// get no null check, so a DBNull there becomes an empty string and Parse throws
		/// FormatException. String columns use ToString(), and DBNull.ToString() returns an empty
		/// string, so a NULL text column reads back as "" rather than null.
		/// </summary>
		public static SpfRegC176 ParseSpfRegC176(System.Data.DataRow row){
            // Nullable columns are checked with IsNull first and left null when the column is
            // NULL. Otherwise the value is converted to text and parsed again. DateTime.Parse and
            // Decimal.Parse with no format provider read that text using the current culture.
            DateTime? DT_ULT_E = null;
			if(!row.IsNull("DT_ULT_E")) DT_ULT_E = DateTime.Parse(row["DT_ULT_E"].ToString());
            decimal? QUANT_ULT_E = null;
			// Same pattern for every decimal column. For example, a stored 12.50 is turned into
			// text and parsed back to 12.50m, and a NULL stays null instead of becoming 0.
			if(!row.IsNull("QUANT_ULT_E")) QUANT_ULT_E = Decimal.Parse(row["QUANT_ULT_E"].ToString());
            decimal? VL_UNIT_ULT_E = null;
			if(!row.IsNull("VL_UNIT_ULT_E")) VL_UNIT_ULT_E = Decimal.Parse(row["VL_UNIT_ULT_E"].ToString());
            decimal? VL_UNIT_BC_ST = null;
			if(!row.IsNull("VL_UNIT_BC_ST")) VL_UNIT_BC_ST = Decimal.Parse(row["VL_UNIT_BC_ST"].ToString());
            decimal? VL_UNIT_BC_ICMS_ULT_E = null;
			if(!row.IsNull("VL_UNIT_BC_ICMS_ULT_E")) VL_UNIT_BC_ICMS_ULT_E = Decimal.Parse(row["VL_UNIT_BC_ICMS_ULT_E"].ToString());
            decimal? ALIQ_ICMS_ULT_E = null;
			if(!row.IsNull("ALIQ_ICMS_ULT_E")) ALIQ_ICMS_ULT_E = Decimal.Parse(row["ALIQ_ICMS_ULT_E"].ToString());
            decimal? VL_UNIT_LIMITE_BC_ICMS_ULT_E = null;
			if(!row.IsNull("VL_UNIT_LIMITE_BC_ICMS_ULT_E")) VL_UNIT_LIMITE_BC_ICMS_ULT_E = Decimal.Parse(row["VL_UNIT_LIMITE_BC_ICMS_ULT_E"].ToString());
            decimal? VL_UNIT_ICMS_ULT_E = null;
			if(!row.IsNull("VL_UNIT_ICMS_ULT_E")) VL_UNIT_ICMS_ULT_E = Decimal.Parse(row["VL_UNIT_ICMS_ULT_E"].ToString());
            decimal? ALIQ_ST_ULT_E = null;
			if(!row.IsNull("ALIQ_ST_ULT_E")) ALIQ_ST_ULT_E = Decimal.Parse(row["ALIQ_ST_ULT_E"].ToString());
            decimal? VL_UNIT_RES = null;
			if(!row.IsNull("VL_UNIT_RES")) VL_UNIT_RES = Decimal.Parse(row["VL_UNIT_RES"].ToString());
            decimal? VL_UNIT_RES_FCP_ST = null;
			if(!row.IsNull("VL_UNIT_RES_FCP_ST")) VL_UNIT_RES_FCP_ST = Decimal.Parse(row["VL_UNIT_RES_FCP_ST"].ToString());
			// The object initializer takes the pre-parsed nullable locals for date and decimal
			// fields and reads all other columns inline. The caller receives a new instance on
			// each call.
			SpfRegC176 _SpfRegC176 = new SpfRegC176()
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD_ULT_E = row["COD_MOD_ULT_E"].ToString(),
				NUM_DOC_ULT_E = row["NUM_DOC_ULT_E"].ToString(),
				SER_ULT_E = row["SER_ULT_E"].ToString(),
				DT_ULT_E = DT_ULT_E,
				COD_PART_ULT_E = row["COD_PART_ULT_E"].ToString(),
				QUANT_ULT_E = QUANT_ULT_E,
				VL_UNIT_ULT_E = VL_UNIT_ULT_E,
				VL_UNIT_BC_ST = VL_UNIT_BC_ST,
				CHAVE_NFE_ULT_E = row["CHAVE_NFE_ULT_E"].ToString(),
				NUM_ITEM_ULT_E = row["NUM_ITEM_ULT_E"].ToString(),
				VL_UNIT_BC_ICMS_ULT_E = VL_UNIT_BC_ICMS_ULT_E,
				ALIQ_ICMS_ULT_E = ALIQ_ICMS_ULT_E,
				VL_UNIT_LIMITE_BC_ICMS_ULT_E = VL_UNIT_LIMITE_BC_ICMS_ULT_E,
				VL_UNIT_ICMS_ULT_E = VL_UNIT_ICMS_ULT_E,
				ALIQ_ST_ULT_E = ALIQ_ST_ULT_E,
				VL_UNIT_RES = VL_UNIT_RES,
				COD_RESP_RET = row["COD_RESP_RET"].ToString(),
				COD_MOT_RES = row["COD_MOT_RES"].ToString(),
				CHAVE_NFE_RET = row["CHAVE_NFE_RET"].ToString(),
				COD_PART_NFE_RET = row["COD_PART_NFE_RET"].ToString(),
				SER_NFE_RET = row["SER_NFE_RET"].ToString(),
				NUM_NFE_RET = row["NUM_NFE_RET"].ToString(),
				ITEM_NFE_RET = row["ITEM_NFE_RET"].ToString(),
				COD_DA = row["COD_DA"].ToString(),
				NUM_DA = row["NUM_DA"].ToString(),
				VL_UNIT_RES_FCP_ST = VL_UNIT_RES_FCP_ST,
			};
			return _SpfRegC176;
		}
		
		/// <summary>
		/// Inserts one record and returns the new identity value. ID is not bound: the INSERT
		/// leaves it to the database, and the batch's trailing SELECT returns it.
		/// </summary>
		public static Int64 Incluir(SpfRegC176 _SpfRegC176){
			// Open() is called before the try block, so a failure to connect surfaces as the raw
			// SqlException and is not wrapped in the message below.
			using(SqlConnection c = new SqlConnection(Conexao)){
				using(SqlCommand cm = new SqlCommand()){
					cm.Connection = c; 
					cm.Connection.Open();
					try{
						// Two statements run in one batch on the same connection. scope_identity()
						// returns the identity generated by this INSERT in this scope, and CONVERT
						// to bigint makes the scalar a long. Without that conversion it would come
						// back as a decimal, and the cast on the return line would fail.
						cm.CommandText = @"INSERT INTO [dbo].[SpfRegC176]
					(
						[dbo].[SpfRegC176].[ID_PAI],
						[dbo].[SpfRegC176].[LINHA],
						[dbo].[SpfRegC176].[HASH],
						[dbo].[SpfRegC176].[REG],
						[dbo].[SpfRegC176].[COD_MOD_ULT_E],
						[dbo].[SpfRegC176].[NUM_DOC_ULT_E],
						[dbo].[SpfRegC176].[SER_ULT_E],
						[dbo].[SpfRegC176].[DT_ULT_E],
						[dbo].[SpfRegC176].[COD_PART_ULT_E],
						[dbo].[SpfRegC176].[QUANT_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_BC_ST],
						[dbo].[SpfRegC176].[CHAVE_NFE_ULT_E],
						[dbo].[SpfRegC176].[NUM_ITEM_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_BC_ICMS_ULT_E],
						[dbo].[SpfRegC176].[ALIQ_ICMS_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_LIMITE_BC_ICMS_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_ICMS_ULT_E],
						[dbo].[SpfRegC176].[ALIQ_ST_ULT_E],
						[dbo].[SpfRegC176].[VL_UNIT_RES],
						[dbo].[SpfRegC176].[COD_RESP_RET],
						[dbo].[SpfRegC176].[COD_MOT_RES],
						[dbo].[SpfRegC176].[CHAVE_NFE_RET],
						[dbo].[SpfRegC176].[COD_PART_NFE_RET],
						[dbo].[SpfRegC176].[SER_NFE_RET],
						[dbo].[SpfRegC176].[NUM_NFE_RET],
						[dbo].[SpfRegC176].[ITEM_NFE_RET],
						[dbo].[SpfRegC176].[COD_DA],
						[dbo].[SpfRegC176].[NUM_DA],
						[dbo].[SpfRegC176].[VL_UNIT_RES_FCP_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD_ULT_E,
						@p_NUM_DOC_ULT_E,
						@p_SER_ULT_E,
						@p_DT_ULT_E,
						@p_COD_PART_ULT_E,
						@p_QUANT_ULT_E,
						@p_VL_UNIT_ULT_E,
						@p_VL_UNIT_BC_ST,
						@p_CHAVE_NFE_ULT_E,
						@p_NUM_ITEM_ULT_E,
						@p_VL_UNIT_BC_ICMS_ULT_E,
						@p_ALIQ_ICMS_ULT_E,
						@p_VL_UNIT_LIMITE_BC_ICMS_ULT_E,
						@p_VL_UNIT_ICMS_ULT_E,
						@p_ALIQ_ST_ULT_E,
						@p_VL_UNIT_RES,
						@p_COD_RESP_RET,
						@p_COD_MOT_RES,
						@p_CHAVE_NFE_RET,
						@p_COD_PART_NFE_RET,
						@p_SER_NFE_RET,
						@p_NUM_NFE_RET,
						@p_ITEM_NFE_RET,
						@p_COD_DA,
						@p_NUM_DA,
						@p_VL_UNIT_RES_FCP_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
						// The three bigint fields are bound straight from the object. Parameter
						// order does not matter because SqlClient matches them by name.
						cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC176.ID_PAI;
						cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC176.LINHA;
						cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC176.HASH;
						// Each string parameter declares a fixed NVarChar length, such as 4 here,
						// 44 for the key fields and 1 for the single-character codes. Only a null
						// reference becomes DBNull, so an empty string read back by
						// ParseSpfRegC176 is written as "" and not as NULL.
						cm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC176.REG != null ? (object)_SpfRegC176.REG : DBNull.Value);
						cm.Parameters.Add("@p_COD_MOD_ULT_E", SqlDbType.NVarChar, 2).Value = (_SpfRegC176.COD_MOD_ULT_E != null ? (object)_SpfRegC176.COD_MOD_ULT_E : DBNull.Value);
						cm.Parameters.Add("@p_NUM_DOC_ULT_E", SqlDbType.NVarChar, 9).Value = (_SpfRegC176.NUM_DOC_ULT_E != null ? (object)_SpfRegC176.NUM_DOC_ULT_E : DBNull.Value);
						cm.Parameters.Add("@p_SER_ULT_E", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.SER_ULT_E != null ? (object)_SpfRegC176.SER_ULT_E : DBNull.Value);
						// Nullable dates and decimals become DBNull when HasValue is false.
						// Otherwise the boxed nullable is sent, and it boxes to its underlying
						// value.
						cm.Parameters.Add("@p_DT_ULT_E", SqlDbType.Date).Value = (!_SpfRegC176.DT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.DT_ULT_E);
						cm.Parameters.Add("@p_COD_PART_ULT_E", SqlDbType.NVarChar, 60).Value = (_SpfRegC176.COD_PART_ULT_E != null ? (object)_SpfRegC176.COD_PART_ULT_E : DBNull.Value);
						cm.Parameters.Add("@p_QUANT_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.QUANT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.QUANT_ULT_E);
						cm.Parameters.Add("@p_VL_UNIT_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_ULT_E);
						cm.Parameters.Add("@p_VL_UNIT_BC_ST", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_BC_ST.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_BC_ST);
						cm.Parameters.Add("@p_CHAVE_NFE_ULT_E", SqlDbType.NVarChar, 44).Value = (_SpfRegC176.CHAVE_NFE_ULT_E != null ? (object)_SpfRegC176.CHAVE_NFE_ULT_E : DBNull.Value);
						cm.Parameters.Add("@p_NUM_ITEM_ULT_E", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.NUM_ITEM_ULT_E != null ? (object)_SpfRegC176.NUM_ITEM_ULT_E : DBNull.Value);
						cm.Parameters.Add("@p_VL_UNIT_BC_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_BC_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_BC_ICMS_ULT_E);
						cm.Parameters.Add("@p_ALIQ_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.ALIQ_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.ALIQ_ICMS_ULT_E);
						cm.Parameters.Add("@p_VL_UNIT_LIMITE_BC_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_LIMITE_BC_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_LIMITE_BC_ICMS_ULT_E);
						cm.Parameters.Add("@p_VL_UNIT_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_ICMS_ULT_E);
						cm.Parameters.Add("@p_ALIQ_ST_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.ALIQ_ST_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.ALIQ_ST_ULT_E);
						cm.Parameters.Add("@p_VL_UNIT_RES", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_RES.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_RES);
						cm.Parameters.Add("@p_COD_RESP_RET", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_RESP_RET != null ? (object)_SpfRegC176.COD_RESP_RET : DBNull.Value);
						cm.Parameters.Add("@p_COD_MOT_RES", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_MOT_RES != null ? (object)_SpfRegC176.COD_MOT_RES : DBNull.Value);
						cm.Parameters.Add("@p_CHAVE_NFE_RET", SqlDbType.NVarChar, 44).Value = (_SpfRegC176.CHAVE_NFE_RET != null ? (object)_SpfRegC176.CHAVE_NFE_RET : DBNull.Value);
						cm.Parameters.Add("@p_COD_PART_NFE_RET", SqlDbType.NVarChar, 60).Value = (_SpfRegC176.COD_PART_NFE_RET != null ? (object)_SpfRegC176.COD_PART_NFE_RET : DBNull.Value);
						cm.Parameters.Add("@p_SER_NFE_RET", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.SER_NFE_RET != null ? (object)_SpfRegC176.SER_NFE_RET : DBNull.Value);
						cm.Parameters.Add("@p_NUM_NFE_RET", SqlDbType.NVarChar, 9).Value = (_SpfRegC176.NUM_NFE_RET != null ? (object)_SpfRegC176.NUM_NFE_RET : DBNull.Value);
						cm.Parameters.Add("@p_ITEM_NFE_RET", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.ITEM_NFE_RET != null ? (object)_SpfRegC176.ITEM_NFE_RET : DBNull.Value);
						cm.Parameters.Add("@p_COD_DA", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_DA != null ? (object)_SpfRegC176.COD_DA : DBNull.Value);
						cm.Parameters.Add("@p_NUM_DA", SqlDbType.NVarChar, 255).Value = (_SpfRegC176.NUM_DA != null ? (object)_SpfRegC176.NUM_DA : DBNull.Value);
						cm.Parameters.Add("@p_VL_UNIT_RES_FCP_ST", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_RES_FCP_ST.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_RES_FCP_ST);
						// ExecuteScalar returns the first column of the first result set that has
						// rows. Here that is the converted scope_identity() value from the SELECT
						// after the INSERT.
						object id = cm.ExecuteScalar();
						// The unboxing cast needs the scalar to be exactly a boxed long, which the
						// CONVERT(bigint, ...) in the SQL guarantees.
						return (Int64)(id);
					}catch(Exception ex){
						// Any failure inside the try, including the cast, is rethrown as a plain
						// Exception carrying this prefix and the original message text. The
						// original exception is not attached as InnerException, so its stack trace
						// is lost.
						throw new Exception("[dbo].[SpfRegC176]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Looks up one record by primary key. It returns null when no row matches, and otherwise
		/// returns the object built by ParseSpfRegC176. Alterar and Excluir call it to decide
		/// whether to go ahead.
		/// </summary>
		public static SpfRegC176 Ler(Int64 SpfRegC176ID){
			SpfRegC176 _SpfRegC176 = new SpfRegC176();
			using(DataSet ds = new DataSet()){
				using(SqlConnection c = new SqlConnection(Conexao)){
					using(SqlCommand cm = new SqlCommand()){
						cm.Connection = c; 
						cm.Connection.Open();
						// TOP 1 caps the result at a single row even if the ID filter were to
						// match more than one.
						cm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC176] WHERE [dbo].[SpfRegC176].[ID] = @p_ID";
						cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC176ID;
						SqlDataAdapter da = new SqlDataAdapter(cm);				
						// Fill runs the command and loads the rows into ds.Tables[0]. The
						// connection is closed right after, so the check and parse below work only
						// on the in-memory copy.
						da.Fill(ds);
						cm.Connection.Close();					
						// An ID with no matching row gives an empty table, and the method returns
						// null instead of throwing.
						if(ds.Tables[0].Rows.Count == 0){
							return null;
						}
						_SpfRegC176 = ParseSpfRegC176(ds.Tables[0].Rows[0]);
						return _SpfRegC176;
					}
				}
			}
		}
		
		/// <summary>
		/// Overwrites every column of the row whose ID equals the object's ID. It returns false
		/// when Ler finds no such row, and otherwise true only if the UPDATE reports exactly one
		/// affected row.
		/// </summary>
		public static Boolean Alterar(SpfRegC176 _SpfRegC176){
			// This lookup runs on its own connection before the update connection opens. It is
			// outside the try block, so errors from it are not wrapped, and a row deleted between
			// the two steps gives false through the row count.
			if(Ler(_SpfRegC176.ID) != null){
				using(SqlConnection c = new SqlConnection(Conexao)){
					using(SqlCommand cm = new SqlCommand()){
						cm.Connection = c; 
						cm.Connection.Open();
						try{
							// All columns except ID are assigned, so a field left null or unset on
							// the object clears or resets that column. ID is used only in the
							// WHERE clause.
							cm.CommandText = @"UPDATE [dbo].[SpfRegC176]
					SET
						[dbo].[SpfRegC176].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC176].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC176].[HASH] = @p_HASH,
						[dbo].[SpfRegC176].[REG] = @p_REG,
						[dbo].[SpfRegC176].[COD_MOD_ULT_E] = @p_COD_MOD_ULT_E,
						[dbo].[SpfRegC176].[NUM_DOC_ULT_E] = @p_NUM_DOC_ULT_E,
						[dbo].[SpfRegC176].[SER_ULT_E] = @p_SER_ULT_E,
						[dbo].[SpfRegC176].[DT_ULT_E] = @p_DT_ULT_E,
						[dbo].[SpfRegC176].[COD_PART_ULT_E] = @p_COD_PART_ULT_E,
						[dbo].[SpfRegC176].[QUANT_ULT_E] = @p_QUANT_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_ULT_E] = @p_VL_UNIT_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_BC_ST] = @p_VL_UNIT_BC_ST,
						[dbo].[SpfRegC176].[CHAVE_NFE_ULT_E] = @p_CHAVE_NFE_ULT_E,
						[dbo].[SpfRegC176].[NUM_ITEM_ULT_E] = @p_NUM_ITEM_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_BC_ICMS_ULT_E] = @p_VL_UNIT_BC_ICMS_ULT_E,
						[dbo].[SpfRegC176].[ALIQ_ICMS_ULT_E] = @p_ALIQ_ICMS_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_LIMITE_BC_ICMS_ULT_E] = @p_VL_UNIT_LIMITE_BC_ICMS_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_ICMS_ULT_E] = @p_VL_UNIT_ICMS_ULT_E,
						[dbo].[SpfRegC176].[ALIQ_ST_ULT_E] = @p_ALIQ_ST_ULT_E,
						[dbo].[SpfRegC176].[VL_UNIT_RES] = @p_VL_UNIT_RES,
						[dbo].[SpfRegC176].[COD_RESP_RET] = @p_COD_RESP_RET,
						[dbo].[SpfRegC176].[COD_MOT_RES] = @p_COD_MOT_RES,
						[dbo].[SpfRegC176].[CHAVE_NFE_RET] = @p_CHAVE_NFE_RET,
						[dbo].[SpfRegC176].[COD_PART_NFE_RET] = @p_COD_PART_NFE_RET,
						[dbo].[SpfRegC176].[SER_NFE_RET] = @p_SER_NFE_RET,
						[dbo].[SpfRegC176].[NUM_NFE_RET] = @p_NUM_NFE_RET,
						[dbo].[SpfRegC176].[ITEM_NFE_RET] = @p_ITEM_NFE_RET,
						[dbo].[SpfRegC176].[COD_DA] = @p_COD_DA,
						[dbo].[SpfRegC176].[NUM_DA] = @p_NUM_DA,
						[dbo].[SpfRegC176].[VL_UNIT_RES_FCP_ST] = @p_VL_UNIT_RES_FCP_ST
					WHERE [dbo].[SpfRegC176].[ID] = @p_ID";
							// @p_ID selects the row. The other parameters repeat Incluir's
							// bindings one for one, with the same lengths and the same
							// null-to-DBNull rules.
							cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC176.ID;
							cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC176.ID_PAI;
							cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC176.LINHA;
							cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC176.HASH;
							cm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC176.REG != null ? (object)_SpfRegC176.REG : DBNull.Value);
							cm.Parameters.Add("@p_COD_MOD_ULT_E", SqlDbType.NVarChar, 2).Value = (_SpfRegC176.COD_MOD_ULT_E != null ? (object)_SpfRegC176.COD_MOD_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_NUM_DOC_ULT_E", SqlDbType.NVarChar, 9).Value = (_SpfRegC176.NUM_DOC_ULT_E != null ? (object)_SpfRegC176.NUM_DOC_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_SER_ULT_E", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.SER_ULT_E != null ? (object)_SpfRegC176.SER_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_DT_ULT_E", SqlDbType.Date).Value = (!_SpfRegC176.DT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.DT_ULT_E);
							cm.Parameters.Add("@p_COD_PART_ULT_E", SqlDbType.NVarChar, 60).Value = (_SpfRegC176.COD_PART_ULT_E != null ? (object)_SpfRegC176.COD_PART_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_QUANT_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.QUANT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.QUANT_ULT_E);
							cm.Parameters.Add("@p_VL_UNIT_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_ULT_E);
							cm.Parameters.Add("@p_VL_UNIT_BC_ST", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_BC_ST.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_BC_ST);
							cm.Parameters.Add("@p_CHAVE_NFE_ULT_E", SqlDbType.NVarChar, 44).Value = (_SpfRegC176.CHAVE_NFE_ULT_E != null ? (object)_SpfRegC176.CHAVE_NFE_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_NUM_ITEM_ULT_E", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.NUM_ITEM_ULT_E != null ? (object)_SpfRegC176.NUM_ITEM_ULT_E : DBNull.Value);
							cm.Parameters.Add("@p_VL_UNIT_BC_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_BC_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_BC_ICMS_ULT_E);
							cm.Parameters.Add("@p_ALIQ_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.ALIQ_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.ALIQ_ICMS_ULT_E);
							cm.Parameters.Add("@p_VL_UNIT_LIMITE_BC_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_LIMITE_BC_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_LIMITE_BC_ICMS_ULT_E);
							cm.Parameters.Add("@p_VL_UNIT_ICMS_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_ICMS_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_ICMS_ULT_E);
							cm.Parameters.Add("@p_ALIQ_ST_ULT_E", SqlDbType.Decimal).Value = (!_SpfRegC176.ALIQ_ST_ULT_E.HasValue ? DBNull.Value : (object)_SpfRegC176.ALIQ_ST_ULT_E);
							cm.Parameters.Add("@p_VL_UNIT_RES", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_RES.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_RES);
							cm.Parameters.Add("@p_COD_RESP_RET", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_RESP_RET != null ? (object)_SpfRegC176.COD_RESP_RET : DBNull.Value);
							cm.Parameters.Add("@p_COD_MOT_RES", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_MOT_RES != null ? (object)_SpfRegC176.COD_MOT_RES : DBNull.Value);
							cm.Parameters.Add("@p_CHAVE_NFE_RET", SqlDbType.NVarChar, 44).Value = (_SpfRegC176.CHAVE_NFE_RET != null ? (object)_SpfRegC176.CHAVE_NFE_RET : DBNull.Value);
							cm.Parameters.Add("@p_COD_PART_NFE_RET", SqlDbType.NVarChar, 60).Value = (_SpfRegC176.COD_PART_NFE_RET != null ? (object)_SpfRegC176.COD_PART_NFE_RET : DBNull.Value);
							cm.Parameters.Add("@p_SER_NFE_RET", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.SER_NFE_RET != null ? (object)_SpfRegC176.SER_NFE_RET : DBNull.Value);
							cm.Parameters.Add("@p_NUM_NFE_RET", SqlDbType.NVarChar, 9).Value = (_SpfRegC176.NUM_NFE_RET != null ? (object)_SpfRegC176.NUM_NFE_RET : DBNull.Value);
							cm.Parameters.Add("@p_ITEM_NFE_RET", SqlDbType.NVarChar, 3).Value = (_SpfRegC176.ITEM_NFE_RET != null ? (object)_SpfRegC176.ITEM_NFE_RET : DBNull.Value);
							cm.Parameters.Add("@p_COD_DA", SqlDbType.NVarChar, 1).Value = (_SpfRegC176.COD_DA != null ? (object)_SpfRegC176.COD_DA : DBNull.Value);
							cm.Parameters.Add("@p_NUM_DA", SqlDbType.NVarChar, 255).Value = (_SpfRegC176.NUM_DA != null ? (object)_SpfRegC176.NUM_DA : DBNull.Value);
							cm.Parameters.Add("@p_VL_UNIT_RES_FCP_ST", SqlDbType.Decimal).Value = (!_SpfRegC176.VL_UNIT_RES_FCP_ST.HasValue ? DBNull.Value : (object)_SpfRegC176.VL_UNIT_RES_FCP_ST);
							// ExecuteNonQuery returns the number of rows the UPDATE changed. One
							// matched row gives 1 and so true, and zero rows gives false.
							int rows = cm.ExecuteNonQuery();
							return (rows == 1 ? true : false);
						}catch(Exception ex){
							throw new Exception("[dbo].[SpfRegC176]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			// Reached only when Ler returned null. No update is attempted and no exception is
			// thrown.
			return false;
		}
		
		/// <summary>
		/// Deletes the row with the given ID. It returns false when Ler finds nothing, and
		/// otherwise true only when exactly one row was removed.
		/// </summary>
		public static Boolean Excluir(Int64 SpfRegC176ID){
			// As in Alterar, the existence check uses a separate connection before the DELETE
			// runs.
			if(Ler(SpfRegC176ID) != null){
				using(SqlConnection c = new SqlConnection(Conexao)){
					using(SqlCommand cm = new SqlCommand()){
						cm.Connection = c; 
						cm.Connection.Open();
						try{
							cm.CommandText = @"DELETE FROM [dbo].[SpfRegC176] WHERE [dbo].[SpfRegC176].[ID] = @p_ID";
							cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC176ID;
							// The row count is taken before the explicit Close. An ID that
							// vanished after the Ler check gives 0 and returns false.
							int rows = cm.ExecuteNonQuery();
							cm.Connection.Close();
							return (rows == 1 ? true : false);
						}catch(Exception ex){
							throw new Exception("[dbo].[SpfRegC176]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns every row of the table as a list, in the order the server returns them. An empty
		/// table gives an empty list, never null. whereOrder is optional SQL text appended after
		/// the base SELECT.
		/// </summary>
		public static List<SpfRegC176> LerTodos(string whereOrder = null){
			List<SpfRegC176> lista = new List<SpfRegC176>();
			using(DataSet ds = new DataSet()){
				using(SqlConnection c = new SqlConnection(Conexao)){
					using(SqlCommand cm = new SqlCommand()){
						cm.Connection = c; 
						cm.Connection.Open();
						cm.CommandText = @"SELECT * FROM [dbo].[SpfRegC176]";
						// The text is appended after a single space with no parameters or checks,
						// so it must be a complete, valid clause. For example, passing "WHERE
						// ID_PAI = 5 ORDER BY LINHA" runs SELECT * FROM [dbo].[SpfRegC176] WHERE
						// ID_PAI = 5 ORDER BY LINHA.
						if(whereOrder != null){
							cm.CommandText += " " + whereOrder;
						}
						SqlDataAdapter da = new SqlDataAdapter(cm);
						da.Fill(ds);
						cm.Connection.Close();					
						// Every row goes through ParseSpfRegC176, so a NULL in one of the Int64
						// columns of any row makes the whole call throw.
						foreach(DataRow row in ds.Tables[0].Rows){
							lista.Add(ParseSpfRegC176(row));
						}
						return lista;
					}
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows in the table, with no filter. An empty table gives 0.
		/// </summary>
		public static int LerCount(){
			using(SqlConnection c = new SqlConnection(Conexao)){
				using(SqlCommand cm = new SqlCommand()){
					cm.Connection = c; 
					cm.Connection.Open();
					cm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC176]";
					// COUNT(*) yields a SQL int, so the scalar unboxes directly to int. The call
					// opens one more connection that is separate from any list fetched through
					// LerTodos.
					int rows = (int)cm.ExecuteScalar();
					cm.Connection.Close();
					return rows;
				}
			}
		}
	}
}
