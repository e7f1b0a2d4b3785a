/*
 * Maps rows of the [dbo].[SpfRegD500] table to SpfRegD500 model objects and back, and offers
 * insert, single-row read, update, delete, full or filtered listing and a row count. Every method
 * is static and opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao inside a
 * using block, so calls share no connection or transaction. Reads fill a DataSet and pass each
 * DataRow through ParseSpfRegD500, the one place where column names become model properties.
 * Alterar and Excluir first call Ler with the same ID and touch the table only when that read
 * finds a row, so each of them makes two round trips on separate connections.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo;
namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds no fields, so its methods need no setup or call order. The column lists in
    /// ParseSpfRegD500, the INSERT and the UPDATE must stay in step with each other and with the
    /// table.
    /// </summary>
    public class SpfRegD500DAL
    {
        /// <summary>
        /// Builds one model from a row that must carry every column read below, because indexing a
        /// missing column throws. Each value goes through ToString and then Parse, so dates and
        /// decimals depend on the current culture both for the text produced and for the text
        /// accepted. Several columns map to differently named properties: ID_PAI to ParentId,
        /// COD_SIT to DocumentSituationCode, SER to Series, DT_A_P to ServiceDate, VL_DA to
        /// OtherExpensesAmount, COD_INF to InformationCode, VL_PIS to PisAmount and COD_CTA to
        /// AccountCode.
        /// </summary>
        public static SpfRegD500 ParseSpfRegD500(DataRow row)
        {
			// Each nullable date and amount follows the same pattern: it starts as null and is
			// assigned only when the cell is not DBNull. For example, a DBNull in DT_DOC leaves
			// DT_DOC null on the model.
			DateTime? _DT_DOC = null;
			if(!row.IsNull("DT_DOC"))
			   _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			DateTime? _DT_A_P = null;
			if(!row.IsNull("DT_A_P"))
			   _DT_A_P = DateTime.Parse(row["DT_A_P"].ToString());
			decimal? _VL_DOC = null;
			if(!row.IsNull("VL_DOC"))
			   _VL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			decimal? _VL_DESC = null;
			if(!row.IsNull("VL_DESC"))
			   _VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? _VL_SERV = null;
			if(!row.IsNull("VL_SERV"))
			   _VL_SERV = decimal.Parse(row["VL_SERV"].ToString());
			decimal? _VL_SERV_NT = null;
			if(!row.IsNull("VL_SERV_NT"))
			   _VL_SERV_NT = decimal.Parse(row["VL_SERV_NT"].ToString());
			decimal? _VL_TERC = null;
			if(!row.IsNull("VL_TERC"))
			   _VL_TERC = decimal.Parse(row["VL_TERC"].ToString());
			decimal? _VL_DA = null;
			if(!row.IsNull("VL_DA"))
			   _VL_DA = decimal.Parse(row["VL_DA"].ToString());
			decimal? _VL_BC_ICMS = null;
			if(!row.IsNull("VL_BC_ICMS"))
			   _VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? _VL_ICMS = null;
			if(!row.IsNull("VL_ICMS"))
			   _VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			decimal? _VL_PIS = null;
			if(!row.IsNull("VL_PIS"))
			   _VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			decimal? _VL_COFINS = null;
			if(!row.IsNull("VL_COFINS"))
			   _VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
            // ID, ID_PAI, LINHA and HASH are parsed with no null check. DBNull.ToString returns an
            // empty string, so a NULL in any of them makes long.Parse throw a FormatException.
            // String columns take ToString directly, so a NULL text cell reaches the model as an
            // empty string, not null.
            SpfRegD500 SpfRegD500 = new SpfRegD500()
            {
            	ID = long.Parse(row["ID"].ToString()),
            	ParentId = long.Parse(row["ID_PAI"].ToString()),
            	LINHA = long.Parse(row["LINHA"].ToString()),
            	HASH = long.Parse(row["HASH"].ToString()),
            	REG = row["REG"].ToString(),
            	IND_OPER = row["IND_OPER"].ToString(),
            	IND_EMIT = row["IND_EMIT"].ToString(),
            	COD_PART = row["COD_PART"].ToString(),
            	COD_MOD = row["COD_MOD"].ToString(),
            	DocumentSituationCode = row["COD_SIT"].ToString(),
            	Series = row["SER"].ToString(),
            	SUB = row["SUB"].ToString(),
            	NUM_DOC = row["NUM_DOC"].ToString(),
            	DT_DOC = _DT_DOC,
            	ServiceDate = _DT_A_P,
            	VL_DOC = _VL_DOC,
            	VL_DESC = _VL_DESC,
            	VL_SERV = _VL_SERV,
            	VL_SERV_NT = _VL_SERV_NT,
            	VL_TERC = _VL_TERC,
            	OtherExpensesAmount = _VL_DA,
            	VL_BC_ICMS = _VL_BC_ICMS,
            	VL_ICMS = _VL_ICMS,
            	InformationCode = row["COD_INF"].ToString(),
            	PisAmount = _VL_PIS,
            	VL_COFINS = _VL_COFINS,
            	AccountCode = row["COD_CTA"].ToString(),
            	TP_ASSINANTE = row["TP_ASSINANTE"].ToString(),
            };
            return SpfRegD500;
        }
		/// <summary>
		/// Inserts the model as a new row and returns the identity value the database assigned. The
		/// model's ID property is neither sent nor updated, so the caller must use the returned
		/// value.
		/// </summary>
		public static long Incluir(SpfRegD500 _SpfRegD500)
        {
            using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand dbComm = new SqlCommand())
                {
                    dbComm.Connection = dbConn;
                    // Open runs before the try, so a connection failure escapes without the
                    // wrapper message, while failures of the command itself are rewrapped below.
                    dbComm.Connection.Open();
                    try
                    {           
						// The batch runs the INSERT and then SELECT scope_identity() in the same
						// scope, which yields the identity from this insert and not from triggers.
						// CONVERT to bigint makes the scalar arrive as a long, so the unboxing
						// cast after ExecuteScalar matches its type.
						dbComm.CommandText = 
				@"INSERT INTO [dbo].[SpfRegD500]
					(
						[dbo].[SpfRegD500].[ID_PAI],
						[dbo].[SpfRegD500].[LINHA],
						[dbo].[SpfRegD500].[HASH],
						[dbo].[SpfRegD500].[REG],
						[dbo].[SpfRegD500].[IND_OPER],
						[dbo].[SpfRegD500].[IND_EMIT],
						[dbo].[SpfRegD500].[COD_PART],
						[dbo].[SpfRegD500].[COD_MOD],
						[dbo].[SpfRegD500].[COD_SIT],
						[dbo].[SpfRegD500].[SER],
						[dbo].[SpfRegD500].[SUB],
						[dbo].[SpfRegD500].[NUM_DOC],
						[dbo].[SpfRegD500].[DT_DOC],
						[dbo].[SpfRegD500].[DT_A_P],
						[dbo].[SpfRegD500].[VL_DOC],
						[dbo].[SpfRegD500].[VL_DESC],
						[dbo].[SpfRegD500].[VL_SERV],
						[dbo].[SpfRegD500].[VL_SERV_NT],
						[dbo].[SpfRegD500].[VL_TERC],
						[dbo].[SpfRegD500].[VL_DA],
						[dbo].[SpfRegD500].[VL_BC_ICMS],
						[dbo].[SpfRegD500].[VL_ICMS],
						[dbo].[SpfRegD500].[COD_INF],
						[dbo].[SpfRegD500].[VL_PIS],
						[dbo].[SpfRegD500].[VL_COFINS],
						[dbo].[SpfRegD500].[COD_CTA],
						[dbo].[SpfRegD500].[TP_ASSINANTE]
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
						@p_NUM_DOC,
						@p_DT_DOC,
						@p_DT_A_P,
						@p_VL_DOC,
						@p_VL_DESC,
						@p_VL_SERV,
						@p_VL_SERV_NT,
						@p_VL_TERC,
						@p_VL_DA,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_COD_INF,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA,
						@p_TP_ASSINANTE
					);
					SELECT CONVERT(bigint, scope_identity())";
						// SqlClient binds parameters by name, so their order here does not matter.
						// Non-nullable longs are sent as they are; strings and nullable values
						// become DBNull.Value when null, so the column gets SQL NULL. A VarChar
						// size caps how much text is sent: a 5-character REG against size 4 goes
						// out as its first 4 characters.
						dbComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD500.ParentId;
						dbComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD500.LINHA;
						dbComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD500.HASH;
						dbComm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegD500.REG ?? DBNull.Value;
						dbComm.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.IND_OPER ?? DBNull.Value;
						dbComm.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.IND_EMIT ?? DBNull.Value;
						dbComm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = (object)_SpfRegD500.COD_PART ?? DBNull.Value;
						dbComm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (object)_SpfRegD500.COD_MOD ?? DBNull.Value;
						dbComm.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = (object)_SpfRegD500.DocumentSituationCode ?? DBNull.Value;
						dbComm.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = (object)_SpfRegD500.Series ?? DBNull.Value;
						dbComm.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = (object)_SpfRegD500.SUB ?? DBNull.Value;
						dbComm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = (object)_SpfRegD500.NUM_DOC ?? DBNull.Value;
						// SqlDbType.Date carries only the date part, so any time of day on DT_DOC
						// or ServiceDate is dropped.
						dbComm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (object)_SpfRegD500.DT_DOC ?? DBNull.Value;
						dbComm.Parameters.Add("@p_DT_A_P", SqlDbType.Date).Value = (object)_SpfRegD500.ServiceDate ?? DBNull.Value;
						// Decimal parameters are added without Precision or Scale, so SqlClient
						// infers them from each value it is given.
						dbComm.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_DOC ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_DESC ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_SERV ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_SERV_NT ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_TERC ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (object)_SpfRegD500.OtherExpensesAmount ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_BC_ICMS ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_ICMS ?? DBNull.Value;
						dbComm.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = (object)_SpfRegD500.InformationCode ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (object)_SpfRegD500.PisAmount ?? DBNull.Value;
						dbComm.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_COFINS ?? DBNull.Value;
						dbComm.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = (object)_SpfRegD500.AccountCode ?? DBNull.Value;
						dbComm.Parameters.Add("@p_TP_ASSINANTE", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.TP_ASSINANTE ?? DBNull.Value;
						// ExecuteScalar returns the first column of the first row of the first
						// result set. The INSERT produces no rows, so that value comes from the
						// trailing SELECT.
						object id = dbComm.ExecuteScalar();
                        return (long)id;
                    }
                    catch (Exception e)
                    {
                        // Any failure is rethrown as a plain Exception whose message keeps only
                        // the inner message text. The original exception is not attached as
                        // InnerException, so its type and stack trace are lost.
                        throw new Exception("[dbo].[SpfRegD500]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }
		/// <summary>
		/// Returns the row with the given ID as a model, or null when no row matches. TOP 1 limits
		/// the result to a single row.
		/// </summary>
		public static SpfRegD500 Ler(long SpfRegD500ID)
        {
            SpfRegD500 SpfRegD500 = new SpfRegD500();
            DataSet dsSpfRegD500 = new DataSet();
            using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand dbComm = new SqlCommand())
                {
                    dbComm.Connection = dbConn;
                    dbComm.Connection.Open();
                    dbComm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD500] WHERE [dbo].[SpfRegD500].[ID] = @p_ID";
					dbComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD500ID;
                    // Fill uses the connection that is already open and leaves it open. The
                    // explicit Close below shuts it, and the using block disposes it again.
                    SqlDataAdapter dbAdpt = new SqlDataAdapter(dbComm);
                    dbAdpt.Fill(dsSpfRegD500);
                    dbComm.Connection.Close();
                    // Fill of a SELECT adds a table even when no row matches, so Tables[0] exists
                    // and its row count serves as the not-found test.
                    if (dsSpfRegD500.Tables[0].Rows.Count == 0)
                        return null;
                    SpfRegD500 = ParseSpfRegD500(dsSpfRegD500.Tables[0].Rows[0]);
                    return SpfRegD500;
                }
            }
        }
		/// <summary>
		/// Overwrites every column except ID in the row whose ID matches the model, and returns
		/// true when exactly one row changed. The existence check and the UPDATE run on separate
		/// connections, so a row deleted between them makes ExecuteNonQuery return 0 and the method
		/// return false.
		/// </summary>
		public static bool Alterar(SpfRegD500 _SpfRegD500)
        {
            if(Ler(_SpfRegD500.ID) != null)
            {
                using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand dbComm = new SqlCommand())
                    {
                        dbComm.Connection = dbConn;
                        dbComm.Connection.Open();
                        try
                        {           
							// Every column is written, nulls included, so nullable properties left
							// unset on the model clear their columns instead of keeping the stored
							// values.
							dbComm.CommandText = 
					@"UPDATE [dbo].[SpfRegD500]
					SET
						[dbo].[SpfRegD500].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD500].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD500].[HASH] = @p_HASH,
						[dbo].[SpfRegD500].[REG] = @p_REG,
						[dbo].[SpfRegD500].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegD500].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegD500].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegD500].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD500].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegD500].[SER] = @p_SER,
						[dbo].[SpfRegD500].[SUB] = @p_SUB,
						[dbo].[SpfRegD500].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegD500].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD500].[DT_A_P] = @p_DT_A_P,
						[dbo].[SpfRegD500].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegD500].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD500].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD500].[VL_SERV_NT] = @p_VL_SERV_NT,
						[dbo].[SpfRegD500].[VL_TERC] = @p_VL_TERC,
						[dbo].[SpfRegD500].[VL_DA] = @p_VL_DA,
						[dbo].[SpfRegD500].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD500].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD500].[COD_INF] = @p_COD_INF,
						[dbo].[SpfRegD500].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegD500].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegD500].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfRegD500].[TP_ASSINANTE] = @p_TP_ASSINANTE
					WHERE [dbo].[SpfRegD500].[ID] = @p_ID";
							dbComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD500.ID;
							dbComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD500.ParentId;
							dbComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD500.LINHA;
							dbComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD500.HASH;
							dbComm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegD500.REG ?? DBNull.Value;
							dbComm.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.IND_OPER ?? DBNull.Value;
							dbComm.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.IND_EMIT ?? DBNull.Value;
							dbComm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = (object)_SpfRegD500.COD_PART ?? DBNull.Value;
							dbComm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (object)_SpfRegD500.COD_MOD ?? DBNull.Value;
							dbComm.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = (object)_SpfRegD500.DocumentSituationCode ?? DBNull.Value;
							dbComm.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = (object)_SpfRegD500.Series ?? DBNull.Value;
							dbComm.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = (object)_SpfRegD500.SUB ?? DBNull.Value;
							dbComm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = (object)_SpfRegD500.NUM_DOC ?? DBNull.Value;
							dbComm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (object)_SpfRegD500.DT_DOC ?? DBNull.Value;
							dbComm.Parameters.Add("@p_DT_A_P", SqlDbType.Date).Value = (object)_SpfRegD500.ServiceDate ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_DOC ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_DESC ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_SERV ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_SERV_NT ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_TERC ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (object)_SpfRegD500.OtherExpensesAmount ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_BC_ICMS ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_ICMS ?? DBNull.Value;
							dbComm.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 6).Value = (object)_SpfRegD500.InformationCode ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (object)_SpfRegD500.PisAmount ?? DBNull.Value;
							dbComm.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (object)_SpfRegD500.VL_COFINS ?? DBNull.Value;
							dbComm.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = (object)_SpfRegD500.AccountCode ?? DBNull.Value;
							dbComm.Parameters.Add("@p_TP_ASSINANTE", SqlDbType.VarChar, 1).Value = (object)_SpfRegD500.TP_ASSINANTE ?? DBNull.Value;
							// ExecuteNonQuery returns the number of rows affected, and any count
							// other than 1 gives false.
							int ret = dbComm.ExecuteNonQuery();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegD500]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row for the model's ID, in which case no UPDATE is
            // sent.
            return false;
        }
		/// <summary>
		/// Deletes the row with the given ID and returns true only when exactly one row was
		/// removed. When Ler finds no row, the method returns false and sends no DELETE.
		/// </summary>
		public static bool Excluir(long SpfRegD500ID)
        {
            if(Ler(SpfRegD500ID) != null)
            {
                using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand dbComm = new SqlCommand())
                    {
                        dbComm.Connection = dbConn;
                        dbComm.Connection.Open();
                        try
                        {           
							dbComm.CommandText = "DELETE FROM [dbo].[SpfRegD500] WHERE [dbo].[SpfRegD500].[ID] = @p_ID";
							dbComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD500ID;
							int ret = dbComm.ExecuteNonQuery();
							dbComm.Connection.Close();
                            return ret == 1 ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegD500]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Returns every row as a model, in whatever order the server returns them unless
        /// whereOrder sets one. whereOrder is appended word for word after one space, so it must be
        /// a complete SQL tail such as WHERE ID_PAI = 5 ORDER BY LINHA. Null means no filter. An
        /// empty table gives an empty list, never null.
        /// </summary>
        public static List<SpfRegD500> LerTodos(string whereOrder = null)
        {
            List<SpfRegD500> SpfRegD500s = new List<SpfRegD500>();
            DataSet dsSpfRegD500 = new DataSet();
            using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand dbComm = new SqlCommand())
                {
                    dbComm.Connection = dbConn;
                    dbComm.Connection.Open();
                    dbComm.CommandText = "SELECT * FROM [dbo].[SpfRegD500]";
                    if(whereOrder != null)
                        dbComm.CommandText += " " + whereOrder;
                    SqlDataAdapter dbAdpt = new SqlDataAdapter(dbComm);
                    dbAdpt.Fill(dsSpfRegD500);
                    dbComm.Connection.Close();
                    // Each row goes through ParseSpfRegD500, so a single row that fails to parse
                    // aborts the whole call and returns nothing.
                    foreach (DataRow row in dsSpfRegD500.Tables[0].Rows)
                    {
                        SpfRegD500 SpfRegD500 = ParseSpfRegD500(row);
                        SpfRegD500s.Add(SpfRegD500);
                    }
                    return SpfRegD500s;
                }
            }
        }
        /// <summary>
        /// Counts all rows in the table, with no filter. COUNT(*) yields an SQL int, which the
        /// (int) unboxing cast expects; a query returning bigint, such as COUNT_BIG, would make
        /// that cast throw.
        /// </summary>
        public static int LerCount()
        {
			using (SqlConnection dbConn = new SqlConnection(global::Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand dbComm = new SqlCommand())
                {
                    dbComm.Connection = dbConn;
                    dbComm.Connection.Open();
                    dbComm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD500]";
                    int ret = (int)dbComm.ExecuteScalar();
                    dbComm.Connection.Close();
                    return ret;
                }
            }
        }
    }
}
