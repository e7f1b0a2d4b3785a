/*
 * Maps rows of the [dbo].[SpfRegD100] SQL Server table to SpfRegD100 objects and back, using
 * static methods that each open their own connection from Modelo.Configuracao.RegraNegocio.Conexao
 * and dispose it at the end of a using block. ParseSpfRegD100 turns one DataRow into an object and
 * is shared by Ler and LerTodos. Incluir and Alterar bind the object's properties to the same
 * typed parameters, sending null properties as DBNull. Alterar and Excluir first call Ler on a
 * separate connection and run their command only when that row is found, returning false
 * otherwise.
 */
namespace Persistencia.Calnelio.SpedFiscal
{
	using Microsoft.Data.SqlClient;
	using System;
	using System.Collections.Generic;
	using System.Data;

	/// <summary>
	/// Holds no fields and every member is static, so callers use it without an instance and
	/// nothing carries over from one call to the next.
	/// </summary>
	public class SpfRegD100DAL
	{
			/// <summary>
			/// Builds an object from a row that must have every column named here, or the indexer
			/// throws. Nullable dates and decimals stay null when the cell is DBNull; otherwise the
			/// value is printed with ToString and read back with Parse, both in the current
			/// culture.
			/// </summary>
			public static SpfRegD100 ParseSpfRegD100(DataRow row)
			{
				// parse e trata os valores nulos ------------------------------------ 
				var auxDT_DOC = (DateTime?) null;
				// Example: a DT_DOC cell holding DBNull leaves auxDT_DOC null, while a date cell
				// becomes its text and is parsed back into a DateTime?.
				if (!row.IsNull("DT_DOC")) auxDT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
				var auxDT_A_P = (DateTime?) null;
				if (!row.IsNull("DT_A_P")) auxDT_A_P = DateTime.Parse(row["DT_A_P"].ToString());
				var auxVL_DOC = (decimal?) null;
				// The decimal columns follow the same null-or-parse pattern; a value such as
				// 1234.50 survives the text round trip because ToString and decimal.Parse use the
				// same culture.
				if (!row.IsNull("VL_DOC")) auxVL_DOC = decimal.Parse(row["VL_DOC"].ToString());
				var auxVL_DESC = (decimal?) null;
				if (!row.IsNull("VL_DESC")) auxVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
				var auxVL_SERV = (decimal?) null;
				if (!row.IsNull("VL_SERV")) auxVL_SERV = decimal.Parse(row["VL_SERV"].ToString());
				var auxVL_BC_ICMS = (decimal?) null;
				if (!row.IsNull("VL_BC_ICMS")) auxVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
				var auxVL_ICMS = (decimal?) null;
				if (!row.IsNull("VL_ICMS")) auxVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
				var auxVL_NT = (decimal?) null;
				if (!row.IsNull("VL_NT")) auxVL_NT = decimal.Parse(row["VL_NT"].ToString());

				// agrupa e retorna --------------------------------------------------
				var SpfRegD100 = new SpfRegD100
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
					NUM_DOC = row["NUM_DOC"].ToString(), 
					CHV_CTE = row["CHV_CTE"].ToString(), 
					DT_DOC = auxDT_DOC, 
					DT_A_P = auxDT_A_P, 
					TP_CT_E = row["TP_CT_E"].ToString(), 
					CHV_CTE_REF = row["CHV_CTE_REF"].ToString(), 
					VL_DOC = auxVL_DOC, 
					VL_DESC = auxVL_DESC, 
					IND_FRT = row["IND_FRT"].ToString(), 
					VL_SERV = auxVL_SERV, 
					VL_BC_ICMS = auxVL_BC_ICMS, 
					VL_ICMS = auxVL_ICMS, 
					VL_NT = auxVL_NT, 
					COD_INF = row["COD_INF"].ToString(), 
					COD_CTA = row["COD_CTA"].ToString(), 
					COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(), 
					COD_MUN_DEST = row["COD_MUN_DEST"].ToString()
				};

				// String properties come from ToString on the cell, so a DBNull text column
				// becomes an empty string, not null, unlike the nullable dates and decimals. ID,
				// ID_PAI, LINHA and HASH have no null check, so DBNull in any of them makes
				// long.Parse throw.
				return SpfRegD100;
			}

			/// <summary>
			/// Inserts every column except ID and returns the identity value the table generates
			/// for the new row. The object's own ID is neither sent nor updated, so callers must
			/// take the returned value.
			/// </summary>
			public static long Incluir(SpfRegD100 _SpfRegD100)
			{
				// The connection is opened explicitly below and closed when the using block
				// disposes it, on success or on a thrown exception.
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))

				using (var sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					// Any failure while binding or executing is rethrown as a plain Exception that
					// carries only the inner message, so the original exception type is not kept.
					try
					{
						// SCOPE_IDENTITY in the same batch gives the identity created by this
						// INSERT. It returns numeric, so the CONVERT to bigint is what lets the
						// result unbox with the cast to long below; without it that cast would
						// throw.
						sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfRegD100]
					(
						[dbo].[SpfRegD100].[ID_PAI],
						[dbo].[SpfRegD100].[LINHA],
						[dbo].[SpfRegD100].[HASH],
						[dbo].[SpfRegD100].[REG],
						[dbo].[SpfRegD100].[IND_OPER],
						[dbo].[SpfRegD100].[IND_EMIT],
						[dbo].[SpfRegD100].[COD_PART],
						[dbo].[SpfRegD100].[COD_MOD],
						[dbo].[SpfRegD100].[COD_SIT],
						[dbo].[SpfRegD100].[SER],
						[dbo].[SpfRegD100].[SUB],
						[dbo].[SpfRegD100].[NUM_DOC],
						[dbo].[SpfRegD100].[CHV_CTE],
						[dbo].[SpfRegD100].[DT_DOC],
						[dbo].[SpfRegD100].[DT_A_P],
						[dbo].[SpfRegD100].[TP_CT_E],
						[dbo].[SpfRegD100].[CHV_CTE_REF],
						[dbo].[SpfRegD100].[VL_DOC],
						[dbo].[SpfRegD100].[VL_DESC],
						[dbo].[SpfRegD100].[IND_FRT],
						[dbo].[SpfRegD100].[VL_SERV],
						[dbo].[SpfRegD100].[VL_BC_ICMS],
						[dbo].[SpfRegD100].[VL_ICMS],
						[dbo].[SpfRegD100].[VL_NT],
						[dbo].[SpfRegD100].[COD_INF],
						[dbo].[SpfRegD100].[COD_CTA],
						[dbo].[SpfRegD100].[COD_MUN_ORIG],
						[dbo].[SpfRegD100].[COD_MUN_DEST]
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
						@p_CHV_CTE,
						@p_DT_DOC,
						@p_DT_A_P,
						@p_TP_CT_E,
						@p_CHV_CTE_REF,
						@p_VL_DOC,
						@p_VL_DESC,
						@p_IND_FRT,
						@p_VL_SERV,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_NT,
						@p_COD_INF,
						@p_COD_CTA,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST
					);
					SELECT CONVERT(bigint, scope_identity())";

						// SqlClient binds these by name, so their order need not match the column
						// list. For each VarChar, the size given is the most it sends: a NUM_DOC
						// of 10 characters would go out as its first 9.
						sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD100.ID_PAI;
						sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD100.LINHA;
						sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD100.HASH;
						// A null string is sent as SQL NULL and an empty string as empty text. An
						// object read through ParseSpfRegD100 has empty strings where the row held
						// NULL, so saving it again stores empty text in those columns.
						sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD100.REG != null ? _SpfRegD100.REG : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_OPER != null ? _SpfRegD100.IND_OPER : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_EMIT != null ? _SpfRegD100.IND_EMIT : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegD100.COD_PART != null ? _SpfRegD100.COD_PART : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD100.COD_MOD != null ? _SpfRegD100.COD_MOD : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = _SpfRegD100.COD_SIT != null ? _SpfRegD100.COD_SIT : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD100.SER != null ? _SpfRegD100.SER : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegD100.SUB != null ? _SpfRegD100.SUB : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegD100.NUM_DOC != null ? _SpfRegD100.NUM_DOC : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_CHV_CTE", SqlDbType.VarChar, 44).Value = _SpfRegD100.CHV_CTE != null ? _SpfRegD100.CHV_CTE : System.DBNull.Value;
						// SqlDbType.Date carries only the date part, so any time of day on DT_DOC
						// or DT_A_P is not stored.
						sqlCommand.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegD100.DT_DOC.HasValue ? _SpfRegD100.DT_DOC : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_DT_A_P", SqlDbType.Date).Value = (_SpfRegD100.DT_A_P.HasValue ? _SpfRegD100.DT_A_P : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_TP_CT_E", SqlDbType.VarChar, 1).Value = _SpfRegD100.TP_CT_E != null ? _SpfRegD100.TP_CT_E : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_CHV_CTE_REF", SqlDbType.VarChar, 44).Value = _SpfRegD100.CHV_CTE_REF != null ? _SpfRegD100.CHV_CTE_REF : System.DBNull.Value;
						// No Precision or Scale is set on the decimal parameters, so SqlClient
						// infers them from each value it sends.
						sqlCommand.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (_SpfRegD100.VL_DOC.HasValue ? _SpfRegD100.VL_DOC : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (_SpfRegD100.VL_DESC.HasValue ? _SpfRegD100.VL_DESC : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_IND_FRT", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_FRT != null ? _SpfRegD100.IND_FRT : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (_SpfRegD100.VL_SERV.HasValue ? _SpfRegD100.VL_SERV : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD100.VL_BC_ICMS.HasValue ? _SpfRegD100.VL_BC_ICMS : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD100.VL_ICMS.HasValue ? _SpfRegD100.VL_ICMS : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_VL_NT", SqlDbType.Decimal).Value = (_SpfRegD100.VL_NT.HasValue ? _SpfRegD100.VL_NT : System.DBNull.Value);
						sqlCommand.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 60).Value = _SpfRegD100.COD_INF != null ? _SpfRegD100.COD_INF : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegD100.COD_CTA != null ? _SpfRegD100.COD_CTA : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = _SpfRegD100.COD_MUN_ORIG != null ? _SpfRegD100.COD_MUN_ORIG : System.DBNull.Value;
						sqlCommand.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = _SpfRegD100.COD_MUN_DEST != null ? _SpfRegD100.COD_MUN_DEST : System.DBNull.Value;

						// ExecuteScalar returns the first column of the first row, which here is
						// the bigint from the trailing SELECT.
						var retorno = (long)sqlCommand.ExecuteScalar();

						return retorno;
					}
					catch (Exception ex)
					{
						throw new Exception($"[dbo].[SpfRegD100]DAL - Falha na inclusão no banco. \n{ex.Message}");
					}
				}
			}
			/// <summary>
			/// Returns the row with the given ID, or null when there is none. TOP 1 keeps the
			/// result to a single row.
			/// </summary>
			public static SpfRegD100 Ler(long SpfRegD100ID)
			{
				SpfRegD100 retorno = new SpfRegD100();

				// Fill runs on the connection already opened here and leaves it open. The explicit
				// Close releases it before parsing, and the using block disposes it again
				// afterwards.
				DataSet dataSet = new DataSet();
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD100] WHERE [dbo].[SpfRegD100].[ID] = @p_ID";
					sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD100ID;

					SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlCommand);
					dataAdapter.Fill(dataSet);

					sqlCommand.Connection.Close();

					// After Fill with a SELECT, Tables[0] exists even when no row matches, so an
					// empty table means the ID was not found.
					if (dataSet.Tables[0].Rows.Count == 0)
						return null;

					DataRow row = dataSet.Tables[0].Rows[0];

					retorno = ParseSpfRegD100(row);

					return retorno;
				}
			}
			/// <summary>
			/// Overwrites every column but ID in the row whose ID matches the object. Returns true
			/// when exactly one row changed, and false when Ler finds no such row.
			/// </summary>
			public static bool Alterar(SpfRegD100 _SpfRegD100)
			{
				// Ler serves only as an existence check here: the object it parses is discarded,
				// and it uses its own connection before this method opens another.
				if (Ler(_SpfRegD100.ID) != null)
				{
					// armazenar dados -----------------

					using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
					using (var sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();

						try
						{
							sqlCommand.CommandText = @"UPDATE [dbo].[SpfRegD100]
					SET
						[dbo].[SpfRegD100].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD100].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD100].[HASH] = @p_HASH,
						[dbo].[SpfRegD100].[REG] = @p_REG,
						[dbo].[SpfRegD100].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegD100].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegD100].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegD100].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD100].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegD100].[SER] = @p_SER,
						[dbo].[SpfRegD100].[SUB] = @p_SUB,
						[dbo].[SpfRegD100].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegD100].[CHV_CTE] = @p_CHV_CTE,
						[dbo].[SpfRegD100].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD100].[DT_A_P] = @p_DT_A_P,
						[dbo].[SpfRegD100].[TP_CT_E] = @p_TP_CT_E,
						[dbo].[SpfRegD100].[CHV_CTE_REF] = @p_CHV_CTE_REF,
						[dbo].[SpfRegD100].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegD100].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD100].[IND_FRT] = @p_IND_FRT,
						[dbo].[SpfRegD100].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD100].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD100].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD100].[VL_NT] = @p_VL_NT,
						[dbo].[SpfRegD100].[COD_INF] = @p_COD_INF,
						[dbo].[SpfRegD100].[COD_CTA] = @p_COD_CTA,
						[dbo].[SpfRegD100].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD100].[COD_MUN_DEST] = @p_COD_MUN_DEST
					WHERE [dbo].[SpfRegD100].[ID] = @p_ID";

							// @p_ID appears only in the WHERE clause, never in SET, so the row's
							// ID itself is never changed.
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD100.ID;
							sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD100.ID_PAI;
							sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD100.LINHA;
							sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD100.HASH;
							sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD100.REG != null ? _SpfRegD100.REG : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_IND_OPER", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_OPER != null ? _SpfRegD100.IND_OPER : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_EMIT != null ? _SpfRegD100.IND_EMIT : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegD100.COD_PART != null ? _SpfRegD100.COD_PART : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegD100.COD_MOD != null ? _SpfRegD100.COD_MOD : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_SIT", SqlDbType.VarChar, 2).Value = _SpfRegD100.COD_SIT != null ? _SpfRegD100.COD_SIT : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegD100.SER != null ? _SpfRegD100.SER : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegD100.SUB != null ? _SpfRegD100.SUB : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegD100.NUM_DOC != null ? _SpfRegD100.NUM_DOC : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_CHV_CTE", SqlDbType.VarChar, 44).Value = _SpfRegD100.CHV_CTE != null ? _SpfRegD100.CHV_CTE : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (_SpfRegD100.DT_DOC.HasValue ? _SpfRegD100.DT_DOC : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_DT_A_P", SqlDbType.Date).Value = (_SpfRegD100.DT_A_P.HasValue ? _SpfRegD100.DT_A_P : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_TP_CT_E", SqlDbType.VarChar, 1).Value = _SpfRegD100.TP_CT_E != null ? _SpfRegD100.TP_CT_E : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_CHV_CTE_REF", SqlDbType.VarChar, 44).Value = _SpfRegD100.CHV_CTE_REF != null ? _SpfRegD100.CHV_CTE_REF : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (_SpfRegD100.VL_DOC.HasValue ? _SpfRegD100.VL_DOC : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (_SpfRegD100.VL_DESC.HasValue ? _SpfRegD100.VL_DESC : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_IND_FRT", SqlDbType.VarChar, 1).Value = _SpfRegD100.IND_FRT != null ? _SpfRegD100.IND_FRT : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (_SpfRegD100.VL_SERV.HasValue ? _SpfRegD100.VL_SERV : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD100.VL_BC_ICMS.HasValue ? _SpfRegD100.VL_BC_ICMS : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD100.VL_ICMS.HasValue ? _SpfRegD100.VL_ICMS : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_VL_NT", SqlDbType.Decimal).Value = (_SpfRegD100.VL_NT.HasValue ? _SpfRegD100.VL_NT : System.DBNull.Value);
							sqlCommand.Parameters.Add("@p_COD_INF", SqlDbType.VarChar, 60).Value = _SpfRegD100.COD_INF != null ? _SpfRegD100.COD_INF : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegD100.COD_CTA != null ? _SpfRegD100.COD_CTA : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.VarChar, 7).Value = _SpfRegD100.COD_MUN_ORIG != null ? _SpfRegD100.COD_MUN_ORIG : System.DBNull.Value;
							sqlCommand.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.VarChar, 7).Value = _SpfRegD100.COD_MUN_DEST != null ? _SpfRegD100.COD_MUN_DEST : System.DBNull.Value;

							int rowsAffected = sqlCommand.ExecuteNonQuery();

							// With ID as the match key, the count is 1 when the row is updated and
							// 0 if it no longer exists by the time the UPDATE runs; only 1 gives
							// true.
							return (rowsAffected == 1);
						}
						catch (Exception ex)
						{
							throw new Exception($"[dbo].[SpfRegD100]DAL - Falha na alteração no banco. \n{ex.Message}");
						}
					}
				}
				return false;
			}
			/// <summary>
			/// Deletes the row with the given ID. When Ler finds nothing it returns false without
			/// issuing the DELETE, and it returns true only when exactly one row is removed.
			/// </summary>
			public static bool Excluir(long SpfRegD100ID)
			{
				if (Ler(SpfRegD100ID) != null)
				{
					using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
					using (var sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();

						try
						{
							sqlCommand.CommandText = @"DELETE FROM [dbo].[SpfRegD100] WHERE [dbo].[SpfRegD100].[ID] = @p_ID";

							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD100ID;

							int rowsAffected = sqlCommand.ExecuteNonQuery();

							// Closing here returns the connection before the result is checked;
							// the using block still disposes it, and it also does so if an
							// exception leaves the try.
							sqlCommand.Connection.Close();

							return (rowsAffected == 1);
						}
						catch (Exception ex)
						{
							// This rethrow follows the same pattern as the other write methods,
							// keeping only the inner message.
							throw new Exception($"[dbo].[SpfRegD100]DAL - Falha na alteração no banco. \n{ex.Message}");
						}
					}
				}
				return false;
			}
			/// <summary>
			/// Reads the whole table, or the part chosen by whereOrder. That text is appended to
			/// the SELECT after one space, so it must be a valid continuation such as WHERE
			/// [ID_PAI] = 5 ORDER BY [LINHA]. Null leaves the query unchanged, and an empty string
			/// adds only a trailing space.
			/// </summary>
			public static List<SpfRegD100> LerTodos(string whereOrder = null)
			{
				List<SpfRegD100> retorno = new List<SpfRegD100>();

				DataSet dataSet = new DataSet();

				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegD100]";
					if (whereOrder != null)
						sqlCommand.CommandText += $" {whereOrder}";

					SqlDataAdapter dataAdapter = new SqlDataAdapter(sqlCommand);
					// The whole result is loaded into memory before any parsing, and the
					// connection is closed right after.
					dataAdapter.Fill(dataSet);

					sqlCommand.Connection.Close();

					// Each row goes through ParseSpfRegD100, so it follows the same null and
					// empty-string rules. When no row matches, the list comes back empty, not
					// null.
					foreach (DataRow row in dataSet.Tables[0].Rows)
					{
					    retorno.Add(ParseSpfRegD100(row));
					}

					return retorno;
				}
			}
			/// <summary>
			/// Counts every row in the table, with no filter. COUNT(*) yields an int, which is why
			/// the unboxing cast to int matches.
			/// </summary>
			public static int LerCount()
			{
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD100]";

					int retorno = (int)sqlCommand.ExecuteScalar();

					sqlCommand.Connection.Close();

					return retorno;
				}
			}
	}
}
