/*
 * Maps rows of the SpfRegC330 table to SpfRegC330 objects and back through static methods, each of
 * which opens its own SqlConnection from the shared connection string
 * Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfRegC330 turns a row into an object and is used
 * here by Ler and LerTodos. Incluir and Alterar bind the same set of parameters in the other
 * direction, turning null properties into DBNull. Alterar and Excluir first call Ler to confirm
 * the row exists and then run their statement on a second connection, so each costs two round
 * trips and no transaction joins them. Insert, update and delete rewrap database errors in a plain
 * Exception carrying the original message, while reads and the count let errors pass through
 * unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Persistencia.Calnelio.SpedFiscal;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Every member is static and the class keeps no fields, so calls share nothing but the
	/// configured connection string.
	/// </summary>
	public class SpfRegC330DAL
	{
		/// <summary>
		/// Builds an SpfRegC330 from a row that must carry every column named below; row.IsNull
		/// throws ArgumentException for a column the row lacks, so a result holding only some of
		/// the columns cannot be parsed here. Decimal values go through ToString and then
		/// Decimal.Parse, and both use the current culture, so a stored 12.5 printed as "12,5"
		/// under a comma culture parses back to 12.5.
		/// </summary>
		public static SpfRegC330 ParseSpfRegC330(DataRow row)
		{

            // Each nullable decimal is resolved before the initializer: a database NULL leaves it
            // null, otherwise the column text is parsed, so a stored 0 stays 0 and is kept apart
            // from NULL.
            decimal? newQUANT_CONV = null;
            if (!row.IsNull("QUANT_CONV") ) {newQUANT_CONV = Decimal.Parse(row["QUANT_CONV"].ToString());}
            decimal? newVL_UNIT_CONV = null;
            if (!row.IsNull("VL_UNIT_CONV") ) {newVL_UNIT_CONV = Decimal.Parse(row["VL_UNIT_CONV"].ToString());}
            decimal? newVL_UNIT_ICMS_NA_OPERACAO_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_NA_OPERACAO_CONV") ) {newVL_UNIT_ICMS_NA_OPERACAO_CONV = Decimal.Parse(row["VL_UNIT_ICMS_NA_OPERACAO_CONV"].ToString());}
            decimal? newVL_UNIT_ICMS_OP_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_OP_CONV") ) {newVL_UNIT_ICMS_OP_CONV = Decimal.Parse(row["VL_UNIT_ICMS_OP_CONV"].ToString());}
            decimal? newVL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV") ) {newVL_UNIT_BC_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV"].ToString());}
            decimal? newVL_UNIT_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_ESTOQUE_CONV") ) {newVL_UNIT_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_ICMS_ST_ESTOQUE_CONV"].ToString());}
            decimal? newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = null;
            if (!row.IsNull("VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV") ) {newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV = Decimal.Parse(row["VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV"].ToString());}
            decimal? newVL_UNIT_ICMS_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_REST") ) {newVL_UNIT_ICMS_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_REST"].ToString());}
            decimal? newVL_UNIT_FCP_ST_CONV_REST = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_REST") ) {newVL_UNIT_FCP_ST_CONV_REST = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_REST"].ToString());}
            decimal? newVL_UNIT_ICMS_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_ICMS_ST_CONV_COMPL") ) {newVL_UNIT_ICMS_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_ICMS_ST_CONV_COMPL"].ToString());}
            decimal? newVL_UNIT_FCP_ST_CONV_COMPL = null;
            if (!row.IsNull("VL_UNIT_FCP_ST_CONV_COMPL") ) {newVL_UNIT_FCP_ST_CONV_COMPL = Decimal.Parse(row["VL_UNIT_FCP_ST_CONV_COMPL"].ToString());}
			// The four long fields are parsed with no NULL check, so a NULL there becomes an empty
			// string and long.Parse throws FormatException. Text columns use ToString as well, so
			// a NULL in REG, COD_MOT_REST_COMPL or UNID comes back as an empty string rather than
			// null, even though Incluir writes a null string as NULL.
			SpfRegC330 _SpfRegC330 = new SpfRegC330
			{ 
							ID					= long.Parse(row["ID"].ToString()),
							ID_PAI					= long.Parse(row["ID_PAI"].ToString()),
							LINHA					= long.Parse(row["LINHA"].ToString()),
							HASH					= long.Parse(row["HASH"].ToString()),
							REG					= row["REG"].ToString(),
							COD_MOT_REST_COMPL					= row["COD_MOT_REST_COMPL"].ToString(),
							QUANT_CONV					= newQUANT_CONV,
							UNID					= row["UNID"].ToString(),
							VL_UNIT_CONV					= newVL_UNIT_CONV,
							VL_UNIT_ICMS_NA_OPERACAO_CONV					= newVL_UNIT_ICMS_NA_OPERACAO_CONV,
							VL_UNIT_ICMS_OP_CONV					= newVL_UNIT_ICMS_OP_CONV,
							VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV					= newVL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
							VL_UNIT_ICMS_ST_ESTOQUE_CONV					= newVL_UNIT_ICMS_ST_ESTOQUE_CONV,
							VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV					= newVL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
							VL_UNIT_ICMS_ST_CONV_REST					= newVL_UNIT_ICMS_ST_CONV_REST,
							VL_UNIT_FCP_ST_CONV_REST					= newVL_UNIT_FCP_ST_CONV_REST,
							VL_UNIT_ICMS_ST_CONV_COMPL					= newVL_UNIT_ICMS_ST_CONV_COMPL,
							VL_UNIT_FCP_ST_CONV_COMPL					= newVL_UNIT_FCP_ST_CONV_COMPL

			};
			return _SpfRegC330;
		}
		/// <summary>
		/// Inserts every property except ID and returns the identity value the database assigned.
		/// The value is read back in the same batch through scope_identity, which limits it to the
		/// identity created in this statement's scope, not one created by a trigger.
		/// </summary>
		public static long Incluir(SpfRegC330 _SpfRegC330)
		{
			string SQL = @"INSERT INTO [dbo].[SpfRegC330]
					(
						[dbo].[SpfRegC330].[ID_PAI],
						[dbo].[SpfRegC330].[LINHA],
						[dbo].[SpfRegC330].[HASH],
						[dbo].[SpfRegC330].[REG],
						[dbo].[SpfRegC330].[COD_MOT_REST_COMPL],
						[dbo].[SpfRegC330].[QUANT_CONV],
						[dbo].[SpfRegC330].[UNID],
						[dbo].[SpfRegC330].[VL_UNIT_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_NA_OPERACAO_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_OP_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV],
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_CONV_REST],
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ST_CONV_REST],
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_CONV_COMPL],
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ST_CONV_COMPL]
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
			// Each call gets a new connection; the using blocks close and dispose it on every exit
			// path, including the return inside try and the rethrow from catch.
			using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using(var cmd = new SqlCommand())
			{
				cmd.Connection = con;
                // The connection is opened before the try block, so a failure to connect escapes
                // as the original exception and is not rewrapped by the catch below.
                cmd.Connection.Open();
				try
				{
				cmd.CommandText = SQL;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.HASH;
						// A null string is sent as DBNull, so the column receives NULL; the sizes
						// 4, 5 and 6 are the declared lengths of these three text parameters.
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC330.REG != null ? (object)_SpfRegC330.REG : DBNull.Value);
						cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", System.Data.SqlDbType.VarChar, 5).Value = (_SpfRegC330.COD_MOT_REST_COMPL != null ? (object)_SpfRegC330.COD_MOT_REST_COMPL : DBNull.Value);
						// Only a null nullable decimal becomes DBNull; a value of 0 is written as
						// 0.
						cmd.Parameters.Add("@p_QUANT_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.QUANT_CONV == null ? DBNull.Value : (object)_SpfRegC330.QUANT_CONV);
						cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (_SpfRegC330.UNID != null ? (object)_SpfRegC330.UNID : DBNull.Value);
						cmd.Parameters.Add("@p_VL_UNIT_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_NA_OPERACAO_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_OP_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_OP_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_ESTOQUE_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV);
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_CONV_REST);
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ST_CONV_REST);
						cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_CONV_COMPL);
						cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ST_CONV_COMPL);
						// ExecuteScalar returns the first column of the batch's last result, the
						// SELECT after the INSERT. CONVERT to bigint makes it a boxed long so the
						// unboxing cast succeeds; scope_identity alone yields numeric, which would
						// box as decimal and fail the cast to long.
						var id = cmd.ExecuteScalar();
					return (long)id;
				}
				catch(Exception ex)
				{
					// Only the message of the original error is kept; its type and stack trace are
					// dropped, so callers catch a plain Exception whose text starts with the table
					// name.
					throw new Exception("[dbo].[SpfRegC330]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}
		/// <summary>
		/// Returns the row with the given ID, or null when none exists; TOP 1 caps the result at a
		/// single row.
		/// </summary>
		public static SpfRegC330 Ler(long SpfRegC330ID)
		{
			SpfRegC330 _SpfRegC330 = new SpfRegC330();
			DataSet ds = new DataSet();
			string SQL = @"SELECT TOP 1 * FROM [dbo].[SpfRegC330] WHERE [dbo].[SpfRegC330].[ID] = @p_ID";
			using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using(var cmd = new SqlCommand())
			{
				cmd.Connection = con;cmd.Connection.Open();
				cmd.CommandText = SQL;
				cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC330ID;
				// The adapter fills the DataSet over the connection that is already open, and the
				// single result set lands in Tables[0].
				SqlDataAdapter data = new SqlDataAdapter(cmd);
				data.Fill(ds);cmd.Connection.Close();
				// An empty result is the only case that yields null; a row holding NULL in ID,
				// ID_PAI, LINHA or HASH makes the parser throw instead.
				if(ds.Tables[0].Rows.Count==0) return null;
				_SpfRegC330 = ParseSpfRegC330(ds.Tables[0].Rows[0]);
				return _SpfRegC330;
			}
		}
		/// <summary>
		/// Overwrites every column of the row whose ID matches the object's ID. It returns false
		/// when Ler finds no such row, in which case no UPDATE is sent.
		/// </summary>
		public static bool Alterar(SpfRegC330 _SpfRegC330)
		{
			// The existence check runs on its own connection before the update, with no
			// transaction between them; if the row is deleted in that gap, the UPDATE affects 0
			// rows and the method returns false. Ler also parses the stored row, so a stored NULL
			// in a long column makes Alterar throw before anything is updated.
			if(Ler(_SpfRegC330.ID) !=null )
			{
				using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using(var cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegC330]
					SET
						[dbo].[SpfRegC330].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC330].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC330].[HASH] = @p_HASH,
						[dbo].[SpfRegC330].[REG] = @p_REG,
						[dbo].[SpfRegC330].[COD_MOT_REST_COMPL] = @p_COD_MOT_REST_COMPL,
						[dbo].[SpfRegC330].[QUANT_CONV] = @p_QUANT_CONV,
						[dbo].[SpfRegC330].[UNID] = @p_UNID,
						[dbo].[SpfRegC330].[VL_UNIT_CONV] = @p_VL_UNIT_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_NA_OPERACAO_CONV] = @p_VL_UNIT_ICMS_NA_OPERACAO_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_OP_CONV] = @p_VL_UNIT_ICMS_OP_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV] = @p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV,
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_CONV_REST] = @p_VL_UNIT_ICMS_ST_CONV_REST,
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ST_CONV_REST] = @p_VL_UNIT_FCP_ST_CONV_REST,
						[dbo].[SpfRegC330].[VL_UNIT_ICMS_ST_CONV_COMPL] = @p_VL_UNIT_ICMS_ST_CONV_COMPL,
						[dbo].[SpfRegC330].[VL_UNIT_FCP_ST_CONV_COMPL] = @p_VL_UNIT_FCP_ST_CONV_COMPL
					WHERE [dbo].[SpfRegC330].[ID] = @p_ID";
							// @p_ID feeds only the WHERE clause, so ID itself is never changed.
							// Parameters are bound by name, so their order here need not follow
							// the SET list.
							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.ID;
					cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.LINHA;
					cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegC330.HASH;
					cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (_SpfRegC330.REG != null ? (object)_SpfRegC330.REG : DBNull.Value);
					cmd.Parameters.Add("@p_COD_MOT_REST_COMPL", System.Data.SqlDbType.VarChar, 5).Value = (_SpfRegC330.COD_MOT_REST_COMPL != null ? (object)_SpfRegC330.COD_MOT_REST_COMPL : DBNull.Value);
					cmd.Parameters.Add("@p_QUANT_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.QUANT_CONV == null ? DBNull.Value : (object)_SpfRegC330.QUANT_CONV);
					cmd.Parameters.Add("@p_UNID", System.Data.SqlDbType.VarChar, 6).Value = (_SpfRegC330.UNID != null ? (object)_SpfRegC330.UNID : DBNull.Value);
					cmd.Parameters.Add("@p_VL_UNIT_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_NA_OPERACAO_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_NA_OPERACAO_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_NA_OPERACAO_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_OP_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_OP_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_OP_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_BC_ICMS_ST_ESTOQUE_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_ESTOQUE_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ICMS_ST_ESTOQUE_CONV);
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_CONV_REST);
					cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_REST", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ST_CONV_REST == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ST_CONV_REST);
					cmd.Parameters.Add("@p_VL_UNIT_ICMS_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_ICMS_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_ICMS_ST_CONV_COMPL);
					cmd.Parameters.Add("@p_VL_UNIT_FCP_ST_CONV_COMPL", System.Data.SqlDbType.Decimal).Value = (_SpfRegC330.VL_UNIT_FCP_ST_CONV_COMPL == null ? DBNull.Value : (object)_SpfRegC330.VL_UNIT_FCP_ST_CONV_COMPL);
						// ExecuteNonQuery gives the number of affected rows, and true needs
						// exactly one. 0 rows, or several rows sharing the ID, both give false.
						int RetornoBD = cmd.ExecuteNonQuery();
						return (RetornoBD == 1);
					}
					catch(Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC330]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Deletes the row with the given ID and returns true only when exactly one row was
		/// removed. A missing row gives false from the Ler check, without running the DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC330ID)
		{
			if(Ler(SpfRegC330ID) !=null )
			{
				using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using(var cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC330] WHERE [dbo].[SpfRegC330].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegC330ID;
						int RetornoBD = cmd.ExecuteNonQuery();
						// Closed explicitly before returning, though the using block would close
						// the connection on exit anyway.
						cmd.Connection.Close();
						return (RetornoBD == 1);
					}
					catch(Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC330]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns every matching row as an object, or an empty list when nothing matches.
		/// whereOrder is appended after one space, so it must be a complete SQL tail: for "WHERE
		/// ID_PAI = 7 ORDER BY LINHA" the command becomes SELECT * FROM [dbo].[SpfRegC330] WHERE
		/// ID_PAI = 7 ORDER BY LINHA. No parameters are bound for it, so any values must already be
		/// written into that text.
		/// </summary>
		public static List<SpfRegC330> LerTodos(string whereOrder = null)
		{
			List<SpfRegC330> list = new List<SpfRegC330>();
			DataSet ds = new DataSet();
			string SQL = @"SELECT * FROM [dbo].[SpfRegC330]";
			using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using(var cmd = new SqlCommand())
			{
				cmd.Connection = con;cmd.Connection.Open();
				cmd.CommandText = SQL;
				if (whereOrder != null) cmd.CommandText += " " + whereOrder;
				SqlDataAdapter data = new SqlDataAdapter(cmd);
				data.Fill(ds);cmd.Connection.Close();
				// Rows are parsed in the order returned. Without an ORDER BY in whereOrder, SQL
				// Server guarantees no order.
				foreach (DataRow row in ds.Tables[0].Rows){
					list.Add(ParseSpfRegC330(row));
				}
				return list;
			}
		}
		/// <summary>
		/// Counts all rows with no filter. COUNT(*) returns an int in SQL Server, which matches the
		/// unboxing cast, and errors propagate unwrapped because there is no catch.
		/// </summary>
		public static int LerCount()
		{
			using(var con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using(var cmd = new SqlCommand())
			{
				cmd.Connection = con;
                cmd.Connection.Open();
				cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC330]";
				int n = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();
				return n;
			}
		}
	}
}
