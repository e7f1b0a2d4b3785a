/*
 * Maps rows of the SQL Server table dbo.SpfReg1500 to and from SpfReg1500 objects and offers
 * static insert, read, update, delete, list and count operations on it. Each method that touches
 * the database opens its own SqlConnection from RegraNegocio.Conexao inside a using block, so no
 * connection or transaction is shared between calls. Reads fill a DataSet and pass each DataRow
 * through ParseSpfReg1500, the single place where column values become typed properties. Alterar
 * and Excluir first call Ler to confirm the ID exists, so each costs two round trips. Errors
 * raised after a write's connection opens are rethrown as a plain Exception that names the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds no fields or state, so its static methods can be called in any order and from any
    /// number of callers.
    /// </summary>
    public class SpfReg1500DAL
    {
		/// <summary>
		/// Builds a SpfReg1500 from one DataRow whose columns match the table; Ler and LerTodos
		/// both rely on it. Every column is read by name, and the DataRow indexer throws
		/// ArgumentException for a name the row lacks, so a query that selects fewer columns cannot
		/// be parsed here.
		/// </summary>
		public static SpfReg1500 ParseSpfReg1500(DataRow row)

		{
			// Dates are nullable: DBNull leaves them null, otherwise the value is turned into text
			// and parsed back, both steps using the current thread culture. The default text form
			// of a DateTime has no fractional seconds, so a stored 10:15:30.250 comes back as
			// 10:15:30.
			DateTime? DT_DOC = null;
			if (!row.IsNull("DT_DOC"))
				DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			DateTime? DT_E_S = null;
			if (!row.IsNull("DT_E_S"))
				DT_E_S = DateTime.Parse(row["DT_E_S"].ToString());
			// Decimal columns follow the same pattern; decimal.ToString keeps the scale and
			// decimal.Parse restores it, so a stored 12.50 is read as 12.50, not 12.5.
			decimal? VL_DOC = null;
			if (!row.IsNull("VL_DOC"))
				VL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			decimal? VL_DESC = null;
			if (!row.IsNull("VL_DESC"))
				VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? VL_FORN = null;
			if (!row.IsNull("VL_FORN"))
				VL_FORN = decimal.Parse(row["VL_FORN"].ToString());
			decimal? VL_SERV_NT = null;
			if (!row.IsNull("VL_SERV_NT"))
				VL_SERV_NT = decimal.Parse(row["VL_SERV_NT"].ToString());
			decimal? VL_TERC = null;
			if (!row.IsNull("VL_TERC"))
				VL_TERC = decimal.Parse(row["VL_TERC"].ToString());
			decimal? VL_DA = null;
			if (!row.IsNull("VL_DA"))
				VL_DA = decimal.Parse(row["VL_DA"].ToString());
			decimal? VL_BC_ICMS = null;
			if (!row.IsNull("VL_BC_ICMS"))
				VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? VL_ICMS = null;
			if (!row.IsNull("VL_ICMS"))
				VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? VL_BC_ICMS_ST = null;
			if (!row.IsNull("VL_BC_ICMS_ST"))
				VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			decimal? VL_ICMS_ST = null;
			if (!row.IsNull("VL_ICMS_ST"))
				VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			decimal? VL_PIS = null;
			if (!row.IsNull("VL_PIS"))
				VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			decimal? VL_COFIS = null;
			if (!row.IsNull("VL_COFIS"))
				VL_COFIS = decimal.Parse(row["VL_COFIS"].ToString());
			// ID, ID_PAI, LINHA and HASH are parsed with no null check, so a DBNull there becomes
			// an empty string and long.Parse throws FormatException. Text columns call ToString
			// directly, which turns DBNull into an empty string rather than null; saving such an
			// object back through Alterar writes empty strings instead of NULL.
			var obj = new SpfReg1500 
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_OPER = row["IND_OPER"].ToString(),
				IND_EMIT = row["IND_EMIT"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				COD_SIT = row["COD_SIT"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				COD_CONS = row["COD_CONS"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				DT_DOC = DT_DOC,
				DT_E_S = DT_E_S,
				VL_DOC = VL_DOC,
				VL_DESC = VL_DESC,
				VL_FORN = VL_FORN,
				VL_SERV_NT = VL_SERV_NT,
				VL_TERC = VL_TERC,
				VL_DA = VL_DA,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS,
				VL_BC_ICMS_ST = VL_BC_ICMS_ST,
				VL_ICMS_ST = VL_ICMS_ST,
				COD_INF = row["COD_INF"].ToString(),
				VL_PIS = VL_PIS,
				VL_COFIS = VL_COFIS,
				TP_LIGACAO = row["TP_LIGACAO"].ToString(),
				COD_GRUPO_TENSAO = row["COD_GRUPO_TENSAO"].ToString()};
			
			return obj;
		}

		/// <summary>
		/// Inserts every column except ID and returns the ID the database generated for the new
		/// row. The passed object's ID property is not set by this method, so callers must use the
		/// return value.
		/// </summary>
		public static long Incluir(SpfReg1500 _SpfReg1500)

		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))

			using (SqlCommand cmd = new SqlCommand())

			{
				cmd.Connection = objConexao;
				// Open sits outside the try block, so a failure to connect reaches the caller as
				// the original exception rather than the wrapped message below.
				cmd.Connection.Open();
				try
				{
					// The trailing SELECT returns scope_identity(), the identity value produced by
					// this INSERT in the current scope, so inserts made by other sessions at the
					// same time do not affect it. The CONVERT to bigint matters: scope_identity()
					// yields a numeric value, and without the conversion the (long) unboxing below
					// would throw InvalidCastException.
					cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1500]
					(
						[dbo].[SpfReg1500].[ID_PAI],
						[dbo].[SpfReg1500].[LINHA],
						[dbo].[SpfReg1500].[HASH],
						[dbo].[SpfReg1500].[REG],
						[dbo].[SpfReg1500].[IND_OPER],
						[dbo].[SpfReg1500].[IND_EMIT],
						[dbo].[SpfReg1500].[COD_PART],
						[dbo].[SpfReg1500].[COD_MOD],
						[dbo].[SpfReg1500].[COD_SIT],
						[dbo].[SpfReg1500].[SER],
						[dbo].[SpfReg1500].[SUB],
						[dbo].[SpfReg1500].[COD_CONS],
						[dbo].[SpfReg1500].[NUM_DOC],
						[dbo].[SpfReg1500].[DT_DOC],
						[dbo].[SpfReg1500].[DT_E_S],
						[dbo].[SpfReg1500].[VL_DOC],
						[dbo].[SpfReg1500].[VL_DESC],
						[dbo].[SpfReg1500].[VL_FORN],
						[dbo].[SpfReg1500].[VL_SERV_NT],
						[dbo].[SpfReg1500].[VL_TERC],
						[dbo].[SpfReg1500].[VL_DA],
						[dbo].[SpfReg1500].[VL_BC_ICMS],
						[dbo].[SpfReg1500].[VL_ICMS],
						[dbo].[SpfReg1500].[VL_BC_ICMS_ST],
						[dbo].[SpfReg1500].[VL_ICMS_ST],
						[dbo].[SpfReg1500].[COD_INF],
						[dbo].[SpfReg1500].[VL_PIS],
						[dbo].[SpfReg1500].[VL_COFIS],
						[dbo].[SpfReg1500].[TP_LIGACAO],
						[dbo].[SpfReg1500].[COD_GRUPO_TENSAO]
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
						@p_SUB,
						@p_COD_CONS,
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_DT_E_S,
						@p_VL_DOC,
						@p_VL_DESC,
						@p_VL_FORN,
						@p_VL_SERV_NT,
						@p_VL_TERC,
						@p_VL_DA,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_COD_INF,
						@p_VL_PIS,
						@p_VL_COFIS,
						@p_TP_LIGACAO,
						@p_COD_GRUPO_TENSAO
					);
					SELECT CONVERT(bigint, scope_identity())";

					// Parameters are bound to placeholders by name, so the order of these Add
					// calls does not have to follow the column list in the SQL.
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1500.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1500.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1500.HASH;
					// A null string is replaced by DBNull so the column receives NULL; an empty
					// string is sent as an empty value. The number passed with NChar is the
					// declared length of each text parameter, e.g. 4 for REG and 60 for COD_PART.
					cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfReg1500.REG != null) ? (Object)_SpfReg1500.REG : DBNull.Value;
					cmd.Parameters.Add("@p_IND_OPER", SqlDbType.NChar, 1).Value = (_SpfReg1500.IND_OPER != null) ? (Object)_SpfReg1500.IND_OPER : DBNull.Value;
					cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NChar, 1).Value = (_SpfReg1500.IND_EMIT != null) ? (Object)_SpfReg1500.IND_EMIT : DBNull.Value;
					cmd.Parameters.Add("@p_COD_PART", SqlDbType.NChar, 60).Value = (_SpfReg1500.COD_PART != null) ? (Object)_SpfReg1500.COD_PART : DBNull.Value;
					cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_MOD != null) ? (Object)_SpfReg1500.COD_MOD : DBNull.Value;
					cmd.Parameters.Add("@p_COD_SIT", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_SIT != null) ? (Object)_SpfReg1500.COD_SIT : DBNull.Value;
					cmd.Parameters.Add("@p_SER", SqlDbType.NChar, 4).Value = (_SpfReg1500.SER != null) ? (Object)_SpfReg1500.SER : DBNull.Value;
					cmd.Parameters.Add("@p_SUB", SqlDbType.NChar, 3).Value = (_SpfReg1500.SUB != null) ? (Object)_SpfReg1500.SUB : DBNull.Value;
					cmd.Parameters.Add("@p_COD_CONS", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_CONS != null) ? (Object)_SpfReg1500.COD_CONS : DBNull.Value;
					cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NChar, 9).Value = (_SpfReg1500.NUM_DOC != null) ? (Object)_SpfReg1500.NUM_DOC : DBNull.Value;
					// Nullable dates and decimals become DBNull when they have no value; otherwise
					// boxing the nullable yields the underlying DateTime or decimal, which is what
					// the parameter is given.
					cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime2).Value = ((_SpfReg1500.DT_DOC == null) ? DBNull.Value : (object)_SpfReg1500.DT_DOC);
					cmd.Parameters.Add("@p_DT_E_S", SqlDbType.DateTime2).Value = ((_SpfReg1500.DT_E_S == null) ? DBNull.Value : (object)_SpfReg1500.DT_E_S);
					cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DOC == null) ? DBNull.Value : (object)_SpfReg1500.VL_DOC);
					cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DESC == null) ? DBNull.Value : (object)_SpfReg1500.VL_DESC);
					cmd.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_FORN == null) ? DBNull.Value : (object)_SpfReg1500.VL_FORN);
					cmd.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_SERV_NT == null) ? DBNull.Value : (object)_SpfReg1500.VL_SERV_NT);
					cmd.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_TERC == null) ? DBNull.Value : (object)_SpfReg1500.VL_TERC);
					cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DA == null) ? DBNull.Value : (object)_SpfReg1500.VL_DA);
					cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_BC_ICMS == null) ? DBNull.Value : (object)_SpfReg1500.VL_BC_ICMS);
					cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_ICMS == null) ? DBNull.Value : (object)_SpfReg1500.VL_ICMS);
					cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_BC_ICMS_ST == null) ? DBNull.Value : (object)_SpfReg1500.VL_BC_ICMS_ST);
					cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_ICMS_ST == null) ? DBNull.Value : (object)_SpfReg1500.VL_ICMS_ST);
					cmd.Parameters.Add("@p_COD_INF", SqlDbType.NChar, 6).Value = (_SpfReg1500.COD_INF != null) ? (Object)_SpfReg1500.COD_INF : DBNull.Value;
					cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_PIS == null) ? DBNull.Value : (object)_SpfReg1500.VL_PIS);
					cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_COFIS == null) ? DBNull.Value : (object)_SpfReg1500.VL_COFIS);
					cmd.Parameters.Add("@p_TP_LIGACAO", SqlDbType.NChar, 1).Value = (_SpfReg1500.TP_LIGACAO != null) ? (Object)_SpfReg1500.TP_LIGACAO : DBNull.Value;
					cmd.Parameters.Add("@p_COD_GRUPO_TENSAO", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_GRUPO_TENSAO != null) ? (Object)_SpfReg1500.COD_GRUPO_TENSAO : DBNull.Value;

					// ExecuteScalar returns the first column of the first row of the last result,
					// here the converted identity from the trailing SELECT.
					object obj = cmd.ExecuteScalar();
					return ((long)obj);
				}
				catch (Exception ex)
				{
					// Only ex.Message is copied into the new exception; the original is not
					// attached as InnerException, so its type and stack trace do not reach
					// callers.
					throw new Exception("[dbo].[SpfReg1500]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Reads one row by primary key and returns it parsed, or null when no row has that ID.
		/// Parsing happens after the connection is closed, since the DataSet holds the data on its
		/// own.
		/// </summary>
		public static SpfReg1500 Ler(long SpfReg1500ID)

		{
			SpfReg1500 obj = new SpfReg1500();
			DataSet ds = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = objConexao;
				cmd.Connection.Open();
				// TOP 1 caps the result at a single row; with no ORDER BY, which row is returned
				// is not defined if several share the ID.
				cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1500] WHERE [dbo].[SpfReg1500].[ID] = @p_ID";
				cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1500ID;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				// Fill places the result in ds.Tables[0]; a query that matches nothing still
				// produces that table with zero rows, which is what the count check below relies
				// on.
				da.Fill(ds);
				cmd.Connection.Close();
			}
			if (ds.Tables[0].Rows.Count == 0)
				return null;
			obj = ParseSpfReg1500(ds.Tables[0].Rows[0]);
			return obj;
		}

		/// <summary>
		/// Overwrites every column of the row whose ID equals _SpfReg1500.ID with the object's
		/// values, returning true when exactly one row changed and false when Ler finds no such
		/// row.
		/// </summary>
		public static bool Alterar(SpfReg1500 _SpfReg1500)

		{
			// The existence check runs on its own connection before the UPDATE opens another, and
			// the two are not in one transaction: if the row is deleted in between, the UPDATE
			// affects 0 rows and the method returns false.
			if (Ler(_SpfReg1500.ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))

				using (SqlCommand cmd = new SqlCommand())

				{
					cmd.Connection = objConexao;
					cmd.Connection.Open();
					try
					{
						// ID appears only in the WHERE clause and is never changed; every other
						// column is overwritten, with NULL wherever the object's value is null.
						cmd.CommandText = @"UPDATE [dbo].[SpfReg1500]
					SET
						[dbo].[SpfReg1500].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1500].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1500].[HASH] = @p_HASH,
						[dbo].[SpfReg1500].[REG] = @p_REG,
						[dbo].[SpfReg1500].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfReg1500].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfReg1500].[COD_PART] = @p_COD_PART,
						[dbo].[SpfReg1500].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfReg1500].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfReg1500].[SER] = @p_SER,
						[dbo].[SpfReg1500].[SUB] = @p_SUB,
						[dbo].[SpfReg1500].[COD_CONS] = @p_COD_CONS,
						[dbo].[SpfReg1500].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfReg1500].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfReg1500].[DT_E_S] = @p_DT_E_S,
						[dbo].[SpfReg1500].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfReg1500].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfReg1500].[VL_FORN] = @p_VL_FORN,
						[dbo].[SpfReg1500].[VL_SERV_NT] = @p_VL_SERV_NT,
						[dbo].[SpfReg1500].[VL_TERC] = @p_VL_TERC,
						[dbo].[SpfReg1500].[VL_DA] = @p_VL_DA,
						[dbo].[SpfReg1500].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfReg1500].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfReg1500].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfReg1500].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfReg1500].[COD_INF] = @p_COD_INF,
						[dbo].[SpfReg1500].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfReg1500].[VL_COFIS] = @p_VL_COFIS,
						[dbo].[SpfReg1500].[TP_LIGACAO] = @p_TP_LIGACAO,
						[dbo].[SpfReg1500].[COD_GRUPO_TENSAO] = @p_COD_GRUPO_TENSAO
					WHERE [dbo].[SpfReg1500].[ID] = @p_ID";

						// @p_ID is the only parameter here that Incluir does not send, because the
						// insert lets the database assign the ID.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1500.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1500.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1500.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1500.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfReg1500.REG != null) ? (Object)_SpfReg1500.REG : DBNull.Value;
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.NChar, 1).Value = (_SpfReg1500.IND_OPER != null) ? (Object)_SpfReg1500.IND_OPER : DBNull.Value;
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NChar, 1).Value = (_SpfReg1500.IND_EMIT != null) ? (Object)_SpfReg1500.IND_EMIT : DBNull.Value;
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.NChar, 60).Value = (_SpfReg1500.COD_PART != null) ? (Object)_SpfReg1500.COD_PART : DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_MOD != null) ? (Object)_SpfReg1500.COD_MOD : DBNull.Value;
						cmd.Parameters.Add("@p_COD_SIT", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_SIT != null) ? (Object)_SpfReg1500.COD_SIT : DBNull.Value;
						cmd.Parameters.Add("@p_SER", SqlDbType.NChar, 4).Value = (_SpfReg1500.SER != null) ? (Object)_SpfReg1500.SER : DBNull.Value;
						cmd.Parameters.Add("@p_SUB", SqlDbType.NChar, 3).Value = (_SpfReg1500.SUB != null) ? (Object)_SpfReg1500.SUB : DBNull.Value;
						cmd.Parameters.Add("@p_COD_CONS", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_CONS != null) ? (Object)_SpfReg1500.COD_CONS : DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NChar, 9).Value = (_SpfReg1500.NUM_DOC != null) ? (Object)_SpfReg1500.NUM_DOC : DBNull.Value;
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime2).Value = ((_SpfReg1500.DT_DOC == null) ? DBNull.Value : (object)_SpfReg1500.DT_DOC);
						cmd.Parameters.Add("@p_DT_E_S", SqlDbType.DateTime2).Value = ((_SpfReg1500.DT_E_S == null) ? DBNull.Value : (object)_SpfReg1500.DT_E_S);
						cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DOC == null) ? DBNull.Value : (object)_SpfReg1500.VL_DOC);
						cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DESC == null) ? DBNull.Value : (object)_SpfReg1500.VL_DESC);
						cmd.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_FORN == null) ? DBNull.Value : (object)_SpfReg1500.VL_FORN);
						cmd.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_SERV_NT == null) ? DBNull.Value : (object)_SpfReg1500.VL_SERV_NT);
						cmd.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_TERC == null) ? DBNull.Value : (object)_SpfReg1500.VL_TERC);
						cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_DA == null) ? DBNull.Value : (object)_SpfReg1500.VL_DA);
						cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_BC_ICMS == null) ? DBNull.Value : (object)_SpfReg1500.VL_BC_ICMS);
						cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_ICMS == null) ? DBNull.Value : (object)_SpfReg1500.VL_ICMS);
						cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_BC_ICMS_ST == null) ? DBNull.Value : (object)_SpfReg1500.VL_BC_ICMS_ST);
						cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_ICMS_ST == null) ? DBNull.Value : (object)_SpfReg1500.VL_ICMS_ST);
						cmd.Parameters.Add("@p_COD_INF", SqlDbType.NChar, 6).Value = (_SpfReg1500.COD_INF != null) ? (Object)_SpfReg1500.COD_INF : DBNull.Value;
						cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_PIS == null) ? DBNull.Value : (object)_SpfReg1500.VL_PIS);
						cmd.Parameters.Add("@p_VL_COFIS", SqlDbType.Decimal).Value = ((_SpfReg1500.VL_COFIS == null) ? DBNull.Value : (object)_SpfReg1500.VL_COFIS);
						cmd.Parameters.Add("@p_TP_LIGACAO", SqlDbType.NChar, 1).Value = (_SpfReg1500.TP_LIGACAO != null) ? (Object)_SpfReg1500.TP_LIGACAO : DBNull.Value;
						cmd.Parameters.Add("@p_COD_GRUPO_TENSAO", SqlDbType.NChar, 2).Value = (_SpfReg1500.COD_GRUPO_TENSAO != null) ? (Object)_SpfReg1500.COD_GRUPO_TENSAO : DBNull.Value;

						// ExecuteNonQuery returns the number of affected rows; any count other
						// than 1, such as 0 after a concurrent delete, yields false.
						int res = cmd.ExecuteNonQuery();
						return (res == 1 ? true : false);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfReg1500]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Deletes the row with the given ID, returning true when exactly one row was removed and
		/// false when Ler finds no such row or the DELETE removes none.
		/// </summary>
		public static bool Excluir(long SpfReg1500ID)

		{
			// Like Alterar, the existence check and the DELETE use separate connections, so a row
			// removed between them makes ExecuteNonQuery return 0 and the method return false.
			if (Ler(SpfReg1500ID) != null)
			{
				using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))

				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = objConexao;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1500] WHERE [dbo].[SpfReg1500].[ID] = @p_ID";

						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1500ID;

						// If more than one row had this ID, all of them are deleted and the method
						// still returns false because the count is not 1.
						int res = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return (res == 1 ? true : false);
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfReg1500]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns every row of the table, optionally filtered or ordered by whereOrder, which is
		/// appended as raw SQL text after the SELECT and must include its own keywords, e.g. "WHERE
		/// ID_PAI = 7 ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfReg1500] WHERE ID_PAI = 7
		/// ORDER BY LINHA".
		/// </summary>
		public static List<SpfReg1500> LerTodos(string whereOrder = null)

		{
			List<SpfReg1500> listaRegistros = new List<SpfReg1500>();
			DataSet ds = new DataSet();
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = objConexao;
				cmd.Connection.Open();
				cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1500]";
				// Only null skips the clause; an empty string appends a lone space, which leaves
				// the query unchanged in effect.
				if (whereOrder != null)
					cmd.CommandText += " " + whereOrder;
				SqlDataAdapter da = new SqlDataAdapter(cmd);
				da.Fill(ds);
				cmd.Connection.Close();
			}
			// An empty table yields an empty list, never null; every row goes through
			// ParseSpfReg1500, so one row that fails to parse aborts the whole call with no
			// partial list returned.
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				listaRegistros.Add(ParseSpfReg1500(row));
			}
			return listaRegistros;
		}

		/// <summary>
		/// Counts all rows in the table with no filter and no way to pass one.
		/// </summary>
		public static int LerCount()

		{
			using (SqlConnection objConexao = new SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand cmd = new SqlCommand())
			{
				cmd.Connection = objConexao;
				cmd.Connection.Open();
				cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1500]";
				// COUNT(*) returns an int in SQL Server, so ExecuteScalar hands back a boxed int
				// and the direct (int) unboxing matches its type.
				int count = (int)cmd.ExecuteScalar();
				cmd.Connection.Close();
				return count;
			}
		}
	}
}
