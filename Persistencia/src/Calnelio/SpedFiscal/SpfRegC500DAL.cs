/*
 * Maps rows of the SpfRegC500 table to SpfRegC500 objects and back, using plain ADO.NET against
 * SQL Server. ParseSpfRegC500 turns one DataRow into an object and is shared by Ler and LerTodos;
 * Incluir, Alterar and Excluir write through parameterized commands. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao and disposes it on exit, so no connection or transaction
 * is shared between calls. Alterar and Excluir first call Ler on a separate connection and run
 * their statement only when the row is found, so each of them makes two round trips.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Static class with no state of its own; every member builds its command from scratch on each
	/// call.
	/// </summary>
	public class SpfRegC500DAL
	{
		/// <summary>
		/// Builds an SpfRegC500 from a row whose columns carry the table's column names; a column
		/// absent from the row makes IsNull or the indexer throw ArgumentException. Nullable date
		/// and decimal columns are tested with IsNull first and stay null when the cell is DBNull,
		/// while the text and long columns are read without that test.
		/// </summary>
		public static SpfRegC500 ParseSpfRegC500(DataRow row)
		{
			// The cell is turned into text by ToString and read back by DateTime.Parse, and both
			// steps use the current thread culture, so the text produced is in the form the parse
			// expects.
			DateTime? DT_DOC = null;
			if (row.IsNull("DT_DOC") == false)
			{
				DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			}
			DateTime? DT_E_S = null;
			if (row.IsNull("DT_E_S") == false)
			{
				DT_E_S = DateTime.Parse(row["DT_E_S"].ToString());
			}
			// A NULL VL_DOC stays null instead of becoming 0, so callers can tell an absent amount
			// from a zero one; for example a stored 1234.50 becomes the text 1234.50 and parses
			// back to 1234.50, while DBNull skips the parse.
			decimal? VL_DOC = null;
			if (row.IsNull("VL_DOC") == false)
			{
				VL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			}
			decimal? VL_DESC = null;
			if (row.IsNull("VL_DESC") == false)
			{
				VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			}
			decimal? VL_FORN = null;
			if (row.IsNull("VL_FORN") == false)
			{
				VL_FORN = decimal.Parse(row["VL_FORN"].ToString());
			}
			decimal? VL_SERV_NT = null;
			if (row.IsNull("VL_SERV_NT") == false)
			{
				VL_SERV_NT = decimal.Parse(row["VL_SERV_NT"].ToString());
			}
			decimal? VL_TERC = null;
			if (row.IsNull("VL_TERC") == false)
			{
				VL_TERC = decimal.Parse(row["VL_TERC"].ToString());
			}
			decimal? VL_DA = null;
			if (row.IsNull("VL_DA") == false)
			{
				VL_DA = decimal.Parse(row["VL_DA"].ToString());
			}
			decimal? VL_BC_ICMS = null;
			if (row.IsNull("VL_BC_ICMS") == false)
			{
				VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			}
			decimal? VL_ICMS = null;
			if (row.IsNull("VL_ICMS") == false)
			{
				VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			}
			decimal? VL_BC_ICMS_ST = null;
			if (row.IsNull("VL_BC_ICMS_ST") == false)
			{
				VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			}
			decimal? VL_ICMS_ST = null;
			if (row.IsNull("VL_ICMS_ST") == false)
			{
				VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			}
			decimal? VL_PIS = null;
			if (row.IsNull("VL_PIS") == false)
			{
				VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			}
			decimal? VL_COFINS = null;
			if (row.IsNull("VL_COFINS") == false)
			{
				VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
			}
			// ENER_INJET and OUTRAS_DED follow the same null test as the other amounts even though
			// they are placed last in the object.
			decimal? ENER_INJET = null;
			if (row.IsNull("ENER_INJET") == false)
			{
				ENER_INJET = decimal.Parse(row["ENER_INJET"].ToString());
			}
			decimal? OUTRAS_DED = null;
			if (row.IsNull("OUTRAS_DED") == false)
			{
				OUTRAS_DED = decimal.Parse(row["OUTRAS_DED"].ToString());
			}

			// ID, ID_PAI, LINHA and HASH are parsed with no null check, so a DBNull there hands an
			// empty string to long.Parse, which throws FormatException. Text columns go through
			// ToString directly: a NULL text cell comes back as an empty string, not null, and
			// passing the object to Alterar then stores that empty string where NULL was.
			SpfRegC500 _SpfRegC500 = new SpfRegC500()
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
				VL_COFINS = VL_COFINS,
				TP_LIGACAO = row["TP_LIGACAO"].ToString(),
				COD_GRUPO_TENSAO = row["COD_GRUPO_TENSAO"].ToString(),
				CHV_DOCE = row["CHV_DOCE"].ToString(),
				FIN_DOCE = row["FIN_DOCE"].ToString(),
				CHV_DOCE_REF = row["CHV_DOCE_REF"].ToString(),
				IND_DEST = row["IND_DEST"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				COD_CTA = row["COD_CTA"].ToString(),
				COD_MOD_DOC_REF = row["COD_MOD_DOC_REF"].ToString(),
				HASH_DOC_REF = row["HASH_DOC_REF"].ToString(),
				SER_DOC_REF = row["SER_DOC_REF"].ToString(),
				NUM_DOC_REF = row["NUM_DOC_REF"].ToString(),
				MES_DOC_REF = row["MES_DOC_REF"].ToString(),
				ENER_INJET = ENER_INJET,
				OUTRAS_DED = OUTRAS_DED
			};

			// A new object is built on every call; nothing is cached between reads.
			return _SpfRegC500;
		}

		/// <summary>
		/// Inserts one record and returns the identity value the database generated for it; the ID
		/// property of the argument is neither sent nor updated, so callers must take the new key
		/// from the return value. A null argument fails at the first parameter, inside the try, so
		/// it surfaces as the wrapped exception below.
		/// </summary>
		public static long Incluir(SpfRegC500 _SpfRegC500)
		{
			// The using blocks dispose the command and the connection on every exit path,
			// including the throw in the catch, so no explicit Close is needed in this method.
			using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand oComando = new SqlCommand())
				{
					oComando.Connection = oConexao;
					// Open sits outside the try, so a connection failure reaches the caller as the
					// original SqlException rather than the wrapped message below.
					oComando.Connection.Open();
					try
					{
						// The batch runs the INSERT and then SELECT CONVERT(bigint,
						// scope_identity()) in the same scope, so the value returned is the
						// identity created by this INSERT and not one created by a trigger or by
						// another session. ID is absent from the column list because the database
						// assigns it.
						oComando.CommandText = @"INSERT INTO [dbo].[SpfRegC500]
					(
						[dbo].[SpfRegC500].[ID_PAI],
						[dbo].[SpfRegC500].[LINHA],
						[dbo].[SpfRegC500].[HASH],
						[dbo].[SpfRegC500].[REG],
						[dbo].[SpfRegC500].[IND_OPER],
						[dbo].[SpfRegC500].[IND_EMIT],
						[dbo].[SpfRegC500].[COD_PART],
						[dbo].[SpfRegC500].[COD_MOD],
						[dbo].[SpfRegC500].[COD_SIT],
						[dbo].[SpfRegC500].[SER],
						[dbo].[SpfRegC500].[SUB],
						[dbo].[SpfRegC500].[COD_CONS],
						[dbo].[SpfRegC500].[NUM_DOC],
						[dbo].[SpfRegC500].[DT_DOC],
						[dbo].[SpfRegC500].[DT_E_S],
						[dbo].[SpfRegC500].[VL_DOC],
						[dbo].[SpfRegC500].[VL_DESC],
						[dbo].[SpfRegC500].[VL_FORN],
						[dbo].[SpfRegC500].[VL_SERV_NT],
						[dbo].[SpfRegC500].[VL_TERC],
						[dbo].[SpfRegC500].[VL_DA],
						[dbo].[SpfRegC500].[VL_BC_ICMS],
						[dbo].[SpfRegC500].[VL_ICMS],
						[dbo].[SpfRegC500].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC500].[VL_ICMS_ST],
						[dbo].[SpfRegC500].[COD_INF],
						[dbo].[SpfRegC500].[VL_PIS],
						[dbo].[SpfRegC500].[VL_COFINS],
						[dbo].[SpfRegC500].[TP_LIGACAO],
						[dbo].[SpfRegC500].[COD_GRUPO_TENSAO],
						[dbo].[SpfRegC500].[CHV_DOCE],
						[dbo].[SpfRegC500].[FIN_DOCE],
						[dbo].[SpfRegC500].[CHV_DOCE_REF],
						[dbo].[SpfRegC500].[IND_DEST],
						[dbo].[SpfRegC500].[COD_MUN_DEST],
						[dbo].[SpfRegC500].[COD_CTA],
						[dbo].[SpfRegC500].[COD_MOD_DOC_REF],
						[dbo].[SpfRegC500].[HASH_DOC_REF],
						[dbo].[SpfRegC500].[SER_DOC_REF],
						[dbo].[SpfRegC500].[NUM_DOC_REF],
						[dbo].[SpfRegC500].[MES_DOC_REF],
						[dbo].[SpfRegC500].[ENER_INJET],
						[dbo].[SpfRegC500].[OUTRAS_DED]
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
						@p_VL_COFINS,
						@p_TP_LIGACAO,
						@p_COD_GRUPO_TENSAO,
						@p_CHV_DOCE,
						@p_FIN_DOCE,
						@p_CHV_DOCE_REF,
						@p_IND_DEST,
						@p_COD_MUN_DEST,
						@p_COD_CTA,
						@p_COD_MOD_DOC_REF,
						@p_HASH_DOC_REF,
						@p_SER_DOC_REF,
						@p_NUM_DOC_REF,
						@p_MES_DOC_REF,
						@p_ENER_INJET,
						@p_OUTRAS_DED
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Parameter names must match the placeholders in the VALUES list; a
						// placeholder with no matching parameter makes the command fail with a
						// SqlException. The three long fields are assigned directly and are never
						// sent as NULL.
						oComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC500.ID_PAI;
						oComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC500.LINHA;
						oComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC500.HASH;
						// Null text is sent as DBNull.Value because a parameter whose Value is
						// null counts as not supplied; the cast to object gives both branches of
						// the conditional one type. The size also caps the text: SqlParameter cuts
						// a longer string to that length before sending, so "ABCDE" goes out as
						// "ABCD".
						oComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.REG != null) ? (object)_SpfRegC500.REG : DBNull.Value);
						oComando.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_OPER != null) ? (object)_SpfRegC500.IND_OPER : DBNull.Value);
						oComando.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_EMIT != null) ? (object)_SpfRegC500.IND_EMIT : DBNull.Value);
						oComando.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = ((_SpfRegC500.COD_PART != null) ? (object)_SpfRegC500.COD_PART : DBNull.Value);
						oComando.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_MOD != null) ? (object)_SpfRegC500.COD_MOD : DBNull.Value);
						oComando.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_SIT != null) ? (object)_SpfRegC500.COD_SIT : DBNull.Value);
						oComando.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.SER != null) ? (object)_SpfRegC500.SER : DBNull.Value);
						oComando.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((_SpfRegC500.SUB != null) ? (object)_SpfRegC500.SUB : DBNull.Value);
						oComando.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_CONS != null) ? (object)_SpfRegC500.COD_CONS : DBNull.Value);
						oComando.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = ((_SpfRegC500.NUM_DOC != null) ? (object)_SpfRegC500.NUM_DOC : DBNull.Value);
						// Nullable dates and amounts use the reverse test but the same rule: a
						// null value becomes DBNull.Value, otherwise the boxed value is sent.
						// SqlDbType.Date keeps only the date part of a value that carries a time
						// of day.
						oComando.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegC500.DT_DOC == null ? DBNull.Value : (object)_SpfRegC500.DT_DOC);
						oComando.Parameters.Add("@p_DT_E_S", SqlDbType.Date).Value = (_SpfRegC500.DT_E_S == null ? DBNull.Value : (object)_SpfRegC500.DT_E_S);
						oComando.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DOC == null ? DBNull.Value : (object)_SpfRegC500.VL_DOC);
						oComando.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DESC == null ? DBNull.Value : (object)_SpfRegC500.VL_DESC);
						oComando.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = (_SpfRegC500.VL_FORN == null ? DBNull.Value : (object)_SpfRegC500.VL_FORN);
						oComando.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (_SpfRegC500.VL_SERV_NT == null ? DBNull.Value : (object)_SpfRegC500.VL_SERV_NT);
						oComando.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_TERC == null ? DBNull.Value : (object)_SpfRegC500.VL_TERC);
						oComando.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DA == null ? DBNull.Value : (object)_SpfRegC500.VL_DA);
						oComando.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC500.VL_BC_ICMS);
						oComando.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC500.VL_ICMS);
						oComando.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC500.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC500.VL_BC_ICMS_ST);
						oComando.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC500.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC500.VL_ICMS_ST);
						// The order of the Add calls only mirrors the SQL; SqlClient binds
						// parameters by name, so COD_INF could be added anywhere in this list.
						oComando.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = ((_SpfRegC500.COD_INF != null) ? (object)_SpfRegC500.COD_INF : DBNull.Value);
						oComando.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_PIS == null ? DBNull.Value : (object)_SpfRegC500.VL_PIS);
						oComando.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC500.VL_COFINS);
						oComando.Parameters.Add("@p_TP_LIGACAO", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.TP_LIGACAO != null) ? (object)_SpfRegC500.TP_LIGACAO : DBNull.Value);
						oComando.Parameters.Add("@p_COD_GRUPO_TENSAO", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_GRUPO_TENSAO != null) ? (object)_SpfRegC500.COD_GRUPO_TENSAO : DBNull.Value);
						// CHV_DOCE and CHV_DOCE_REF take up to 44 characters; COD_CTA below allows
						// 255 and COD_PART above 60, the widest of these text parameters.
						oComando.Parameters.Add("@p_CHV_DOCE", SqlDbType.VarChar, 44).Value = ((_SpfRegC500.CHV_DOCE != null) ? (object)_SpfRegC500.CHV_DOCE : DBNull.Value);
						oComando.Parameters.Add("@p_FIN_DOCE", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.FIN_DOCE != null) ? (object)_SpfRegC500.FIN_DOCE : DBNull.Value);
						oComando.Parameters.Add("@p_CHV_DOCE_REF", SqlDbType.VarChar, 44).Value = ((_SpfRegC500.CHV_DOCE_REF != null) ? (object)_SpfRegC500.CHV_DOCE_REF : DBNull.Value);
						oComando.Parameters.Add("@p_IND_DEST", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_DEST != null) ? (object)_SpfRegC500.IND_DEST : DBNull.Value);
						oComando.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = ((_SpfRegC500.COD_MUN_DEST != null) ? (object)_SpfRegC500.COD_MUN_DEST : DBNull.Value);
						oComando.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = ((_SpfRegC500.COD_CTA != null) ? (object)_SpfRegC500.COD_CTA : DBNull.Value);
						oComando.Parameters.Add("@p_COD_MOD_DOC_REF", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_MOD_DOC_REF != null) ? (object)_SpfRegC500.COD_MOD_DOC_REF : DBNull.Value);
						oComando.Parameters.Add("@p_HASH_DOC_REF", SqlDbType.VarChar, 32).Value = ((_SpfRegC500.HASH_DOC_REF != null) ? (object)_SpfRegC500.HASH_DOC_REF : DBNull.Value);
						oComando.Parameters.Add("@p_SER_DOC_REF", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.SER_DOC_REF != null) ? (object)_SpfRegC500.SER_DOC_REF : DBNull.Value);
						oComando.Parameters.Add("@p_NUM_DOC_REF", SqlDbType.VarChar, 9).Value = ((_SpfRegC500.NUM_DOC_REF != null) ? (object)_SpfRegC500.NUM_DOC_REF : DBNull.Value);
						oComando.Parameters.Add("@p_MES_DOC_REF", SqlDbType.VarChar, 6).Value = ((_SpfRegC500.MES_DOC_REF != null) ? (object)_SpfRegC500.MES_DOC_REF : DBNull.Value);
						oComando.Parameters.Add("@p_ENER_INJET", SqlDbType.Decimal).Value = (_SpfRegC500.ENER_INJET == null ? DBNull.Value : (object)_SpfRegC500.ENER_INJET);
						oComando.Parameters.Add("@p_OUTRAS_DED", SqlDbType.Decimal).Value = (_SpfRegC500.OUTRAS_DED == null ? DBNull.Value : (object)_SpfRegC500.OUTRAS_DED);

					// The INSERT returns no rows, so the first result set ExecuteScalar reads is
					// the SELECT's single bigint.
					object result = oComando.ExecuteScalar();

					// The unboxing cast works because CONVERT(bigint, ...) makes SqlClient return
					// a boxed Int64; any other SQL type here would throw InvalidCastException,
					// which the catch then wraps.
					return (long)result;
					}
					catch(Exception erro)
					{
						// Any failure inside the try, whether from SQL Server, a cast or a null
						// argument, reaches the caller as a plain Exception with this prefix, a
						// line break and the original message; the original exception object is
						// not attached as InnerException.
						throw new Exception("[dbo].[SpfRegC500]DAL - Falha na inclusão no banco. \n" + erro.Message);
					}
				}
			}
		}


		/// <summary>
		/// Loads the record with the given ID, or returns null when none exists; TOP 1 caps the
		/// result at one row even if the ID matched several.
		/// </summary>
		public static SpfRegC500 Ler(long SpfRegC500ID)
		{
			SpfRegC500 _SpfRegC500 = new SpfRegC500();
			// The adapter fills this DataSet with a single table, read below as Tables[0].
			DataSet oDataSet = new DataSet();
			
			using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
			{			
				using(SqlCommand oComando = new SqlCommand())
				{
					oComando.Connection = oConexao;
					oComando.Connection.Open();
					// SELECT * returns every column, and ParseSpfRegC500 reads them by name, so
					// the column order in the table does not matter but a renamed column does.
					oComando.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC500] WHERE [dbo].[SpfRegC500].[ID] = @p_ID";

					oComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC500ID;

					// Fill uses the connection that is already open and leaves it open, because a
					// data adapter only closes connections it opened itself.
					SqlDataAdapter oAdaptador = new SqlDataAdapter(oComando);
					oAdaptador.Fill(oDataSet);

					// Closing before parsing returns the connection to the pool while the row is
					// converted; the using block would close it anyway.
					oComando.Connection.Close();
					
					// No matching row gives an empty table rather than an exception, and null is
					// the signal that Alterar and Excluir test for.
					if(oDataSet.Tables[0].Rows.Count == 0)
						return null;
					
					// Ler has no try/catch, so SqlException and parsing errors reach the caller
					// unwrapped, unlike in Incluir.
					_SpfRegC500 = ParseSpfRegC500(oDataSet.Tables[0].Rows[0]);

					return _SpfRegC500;
				}
			}
		}


		/// <summary>
		/// Overwrites every column except ID of the row whose ID matches the object, and returns
		/// true only when exactly one row changed; a record that Ler cannot find gives false
		/// without running the UPDATE.
		/// </summary>
		public static bool Alterar(SpfRegC500 _SpfRegC500)
		{
			// This lookup runs on its own connection before the update, and its exceptions are not
			// wrapped by the catch below; a null argument also throws here, unwrapped.
			if(Ler(_SpfRegC500.ID) != null)
			{
				using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using(SqlCommand oComando = new SqlCommand())
					{
						oComando.Connection = oConexao;
						oComando.Connection.Open();
						try
						{
							// Every column but ID is assigned, so a field that is null or empty in
							// the object overwrites the stored value; to change one field, load
							// the record with Ler, modify it and pass that object back.
							oComando.CommandText = @"UPDATE [dbo].[SpfRegC500]
					SET
						[dbo].[SpfRegC500].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC500].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC500].[HASH] = @p_HASH,
						[dbo].[SpfRegC500].[REG] = @p_REG,
						[dbo].[SpfRegC500].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegC500].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegC500].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegC500].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC500].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegC500].[SER] = @p_SER,
						[dbo].[SpfRegC500].[SUB] = @p_SUB,
						[dbo].[SpfRegC500].[COD_CONS] = @p_COD_CONS,
						[dbo].[SpfRegC500].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC500].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC500].[DT_E_S] = @p_DT_E_S,
						[dbo].[SpfRegC500].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegC500].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegC500].[VL_FORN] = @p_VL_FORN,
						[dbo].[SpfRegC500].[VL_SERV_NT] = @p_VL_SERV_NT,
						[dbo].[SpfRegC500].[VL_TERC] = @p_VL_TERC,
						[dbo].[SpfRegC500].[VL_DA] = @p_VL_DA,
						[dbo].[SpfRegC500].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC500].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC500].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC500].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC500].[COD_INF] = @p_COD_INF,
						[dbo].[SpfRegC500].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC500].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC500].[TP_LIGACAO] = @p_TP_LIGACAO,
						[dbo].[SpfRegC500].[COD_GRUPO_TENSAO] = @p_COD_GRUPO_TENSAO,
						[dbo].[SpfRegC500].[CHV_DOCE] = @p_CHV_DOCE,
						[dbo].[SpfRegC500].[FIN_DOCE] = @p_FIN_DOCE,
						[dbo].[SpfRegC500].[CHV_DOCE_REF] = @p_CHV_DOCE_REF,
						[dbo].[SpfRegC500].[IND_DEST] = @p_IND_DEST,
						[dbo].[SpfRegC500].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegC500].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfRegC500].[COD_MOD_DOC_REF] = @p_COD_MOD_DOC_REF,
						[dbo].[SpfRegC500].[HASH_DOC_REF] = @p_HASH_DOC_REF,
						[dbo].[SpfRegC500].[SER_DOC_REF] = @p_SER_DOC_REF,
						[dbo].[SpfRegC500].[NUM_DOC_REF] = @p_NUM_DOC_REF,
						[dbo].[SpfRegC500].[MES_DOC_REF] = @p_MES_DOC_REF,
						[dbo].[SpfRegC500].[ENER_INJET] = @p_ENER_INJET,
						[dbo].[SpfRegC500].[OUTRAS_DED] = @p_OUTRAS_DED
					WHERE [dbo].[SpfRegC500].[ID] = @p_ID";

							// @p_ID drives only the WHERE clause; the other parameters repeat the
							// types and sizes used in Incluir, so a change to a column's width has
							// to be made in both methods.
							oComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC500.ID;
							oComando.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC500.ID_PAI;
							oComando.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC500.LINHA;
							oComando.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC500.HASH;
							oComando.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.REG != null) ? (object)_SpfRegC500.REG : DBNull.Value);
							oComando.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_OPER != null) ? (object)_SpfRegC500.IND_OPER : DBNull.Value);
							oComando.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_EMIT != null) ? (object)_SpfRegC500.IND_EMIT : DBNull.Value);
							oComando.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = ((_SpfRegC500.COD_PART != null) ? (object)_SpfRegC500.COD_PART : DBNull.Value);
							oComando.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_MOD != null) ? (object)_SpfRegC500.COD_MOD : DBNull.Value);
							oComando.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_SIT != null) ? (object)_SpfRegC500.COD_SIT : DBNull.Value);
							oComando.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.SER != null) ? (object)_SpfRegC500.SER : DBNull.Value);
							oComando.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = ((_SpfRegC500.SUB != null) ? (object)_SpfRegC500.SUB : DBNull.Value);
							oComando.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_CONS != null) ? (object)_SpfRegC500.COD_CONS : DBNull.Value);
							oComando.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = ((_SpfRegC500.NUM_DOC != null) ? (object)_SpfRegC500.NUM_DOC : DBNull.Value);
							oComando.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegC500.DT_DOC == null ? DBNull.Value : (object)_SpfRegC500.DT_DOC);
							oComando.Parameters.Add("@p_DT_E_S", SqlDbType.Date).Value = (_SpfRegC500.DT_E_S == null ? DBNull.Value : (object)_SpfRegC500.DT_E_S);
							oComando.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DOC == null ? DBNull.Value : (object)_SpfRegC500.VL_DOC);
							oComando.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DESC == null ? DBNull.Value : (object)_SpfRegC500.VL_DESC);
							oComando.Parameters.Add("@p_VL_FORN", SqlDbType.Decimal).Value = (_SpfRegC500.VL_FORN == null ? DBNull.Value : (object)_SpfRegC500.VL_FORN);
							oComando.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (_SpfRegC500.VL_SERV_NT == null ? DBNull.Value : (object)_SpfRegC500.VL_SERV_NT);
							oComando.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (_SpfRegC500.VL_TERC == null ? DBNull.Value : (object)_SpfRegC500.VL_TERC);
							oComando.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (_SpfRegC500.VL_DA == null ? DBNull.Value : (object)_SpfRegC500.VL_DA);
							oComando.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC500.VL_BC_ICMS);
							oComando.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC500.VL_ICMS);
							oComando.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC500.VL_BC_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC500.VL_BC_ICMS_ST);
							oComando.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegC500.VL_ICMS_ST == null ? DBNull.Value : (object)_SpfRegC500.VL_ICMS_ST);
							oComando.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = ((_SpfRegC500.COD_INF != null) ? (object)_SpfRegC500.COD_INF : DBNull.Value);
							oComando.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_PIS == null ? DBNull.Value : (object)_SpfRegC500.VL_PIS);
							oComando.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (_SpfRegC500.VL_COFINS == null ? DBNull.Value : (object)_SpfRegC500.VL_COFINS);
							oComando.Parameters.Add("@p_TP_LIGACAO", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.TP_LIGACAO != null) ? (object)_SpfRegC500.TP_LIGACAO : DBNull.Value);
							oComando.Parameters.Add("@p_COD_GRUPO_TENSAO", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_GRUPO_TENSAO != null) ? (object)_SpfRegC500.COD_GRUPO_TENSAO : DBNull.Value);
							oComando.Parameters.Add("@p_CHV_DOCE", SqlDbType.VarChar, 44).Value = ((_SpfRegC500.CHV_DOCE != null) ? (object)_SpfRegC500.CHV_DOCE : DBNull.Value);
							oComando.Parameters.Add("@p_FIN_DOCE", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.FIN_DOCE != null) ? (object)_SpfRegC500.FIN_DOCE : DBNull.Value);
							oComando.Parameters.Add("@p_CHV_DOCE_REF", SqlDbType.VarChar, 44).Value = ((_SpfRegC500.CHV_DOCE_REF != null) ? (object)_SpfRegC500.CHV_DOCE_REF : DBNull.Value);
							oComando.Parameters.Add("@p_IND_DEST", SqlDbType.VarChar, 1).Value = ((_SpfRegC500.IND_DEST != null) ? (object)_SpfRegC500.IND_DEST : DBNull.Value);
							oComando.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = ((_SpfRegC500.COD_MUN_DEST != null) ? (object)_SpfRegC500.COD_MUN_DEST : DBNull.Value);
							oComando.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = ((_SpfRegC500.COD_CTA != null) ? (object)_SpfRegC500.COD_CTA : DBNull.Value);
							oComando.Parameters.Add("@p_COD_MOD_DOC_REF", SqlDbType.VarChar, 2).Value = ((_SpfRegC500.COD_MOD_DOC_REF != null) ? (object)_SpfRegC500.COD_MOD_DOC_REF : DBNull.Value);
							oComando.Parameters.Add("@p_HASH_DOC_REF", SqlDbType.VarChar, 32).Value = ((_SpfRegC500.HASH_DOC_REF != null) ? (object)_SpfRegC500.HASH_DOC_REF : DBNull.Value);
							oComando.Parameters.Add("@p_SER_DOC_REF", SqlDbType.VarChar, 4).Value = ((_SpfRegC500.SER_DOC_REF != null) ? (object)_SpfRegC500.SER_DOC_REF : DBNull.Value);
							oComando.Parameters.Add("@p_NUM_DOC_REF", SqlDbType.VarChar, 9).Value = ((_SpfRegC500.NUM_DOC_REF != null) ? (object)_SpfRegC500.NUM_DOC_REF : DBNull.Value);
							oComando.Parameters.Add("@p_MES_DOC_REF", SqlDbType.VarChar, 6).Value = ((_SpfRegC500.MES_DOC_REF != null) ? (object)_SpfRegC500.MES_DOC_REF : DBNull.Value);
							oComando.Parameters.Add("@p_ENER_INJET", SqlDbType.Decimal).Value = (_SpfRegC500.ENER_INJET == null ? DBNull.Value : (object)_SpfRegC500.ENER_INJET);
							oComando.Parameters.Add("@p_OUTRAS_DED", SqlDbType.Decimal).Value = (_SpfRegC500.OUTRAS_DED == null ? DBNull.Value : (object)_SpfRegC500.OUTRAS_DED);

							// ExecuteNonQuery returns the number of rows the UPDATE matched; 0
							// means no row had this ID when the UPDATE ran, even though Ler found
							// one just before.
							int result = oComando.ExecuteNonQuery();

							// Only a count of exactly 1 is reported as success.
							return (result == 1 ? true : false);
						}
						catch(Exception erro)
						{
							// Wrapped the same way as in Incluir: the caller gets a plain
							// Exception whose message starts with this prefix followed by the
							// original message.
							throw new Exception("[dbo].[SpfRegC500]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			// Reached only when Ler found nothing, so false here means the record was absent
			// before any UPDATE was tried.
			return false;
		}

		/// <summary>
		/// Deletes the record with the given ID and returns true only when exactly one row was
		/// removed; an ID that Ler cannot find returns false without sending the DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegC500ID)
		{
			// The existence check runs on its own connection, and a failure there reaches the
			// caller unwrapped.
			if(Ler(SpfRegC500ID) != null)
			{				
				using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using(SqlCommand oComando = new SqlCommand())
					{
						oComando.Connection = oConexao;
						oComando.Connection.Open();
						try
						{
							// The statement deletes by key alone, with no condition on ID_PAI or
							// any other column.
							oComando.CommandText = @"DELETE FROM [dbo].[SpfRegC500] WHERE [dbo].[SpfRegC500].[ID] = @p_ID";

							oComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC500ID;

							int result = oComando.ExecuteNonQuery();

							// The using block would close the connection as well; closing here
							// just releases it before the result is returned.
							oComando.Connection.Close();

							return (result == 1 ? true : false);
						}
						catch(Exception erro)
						{
							// Failures in the DELETE reach the caller wrapped in a plain
							// Exception, as in Incluir and Alterar.
							throw new Exception("[dbo].[SpfRegC500]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Returns every record, optionally narrowed or ordered by whereOrder, which is appended to
		/// the SELECT text as it stands after a space; callers pass a complete clause such as
		/// "WHERE ID_PAI = 10 ORDER BY LINHA".
		/// </summary>
		public static List<SpfRegC500> LerTodos(string whereOrder = null)
		{
			List<SpfRegC500> list = new List<SpfRegC500>();
			DataSet oDataSet = new DataSet();

			using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand oComando = new SqlCommand())
				{
					oComando.Connection = oConexao;
					oComando.Connection.Open();
					// SELECT * returns every column, matching what ParseSpfRegC500 reads by name.
					oComando.CommandText = @"SELECT * FROM [dbo].[SpfRegC500]";

					// A null whereOrder leaves the bare SELECT, so the whole table is read.
					if(whereOrder != null)
						oComando.CommandText += $" {whereOrder}";

					SqlDataAdapter oAdaptador = new SqlDataAdapter(oComando);
					// Fill loads all matching rows into memory at once, so the whole result sits
					// in the DataSet before any object is built.
					oAdaptador.Fill(oDataSet);

					oComando.Connection.Close();

					// Rows are parsed in the order SQL Server returned them, which is defined only
					// when whereOrder contains ORDER BY.
					foreach(DataRow row in oDataSet.Tables[0].Rows)
					{
						// A row that ParseSpfRegC500 cannot parse throws out of the loop, and the
						// partly built list is discarded.
						list.Add(ParseSpfRegC500(row));
					}

					// No matching rows gives an empty list, never null.
					return list;
				}
			}
		}

		/// <summary>
		/// Returns the number of rows in the whole table, with no filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection oConexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand oComando = new SqlCommand())
				{
					oComando.Connection = oConexao;
					oComando.Connection.Open();
					oComando.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC500]";

					// COUNT(*) yields an SQL int, which SqlClient returns as a boxed Int32, so the
					// unboxing cast to int matches; an empty table gives 0.
					int result = (int)oComando.ExecuteScalar();

					oComando.Connection.Close();
		
					return result;
				}
			}
		}
	}
}
