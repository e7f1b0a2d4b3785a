/*
 * Maps rows of the [dbo].[SpfRegB020] table to SpfRegB020 objects and back, and offers insert,
 * read by ID, update, delete, list and count. Every method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it before returning, so no connection or transaction is shared
 * between calls. ParseSpfRegB020 is the single DataRow-to-object mapping that Ler and LerTodos
 * both use. Alterar and Excluir first call Ler to confirm the row exists, so each of them opens
 * two connections in sequence. The existence check and the write do not run as one atomic step.
 */
#pragma warning disable CS1591
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegB020DAL
	{
		/// <summary>
		/// Builds one SpfRegB020 from a row that holds every column of the table, as returned by
		/// SELECT *. The date and the VL_* columns become null when the cell is DBNull. The string
		/// columns go through ToString, so a DBNull cell arrives as an empty string rather than
		/// null. A missing column name throws ArgumentException.
		/// </summary>
		public static SpfRegB020 ParseSpfRegB020(DataRow row)
		{
			// Each nullable value is turned into text and parsed back with the current culture, so
			// formatting and parsing rely on the same culture settings. A null cell skips the
			// parse and leaves the local variable null.
			DateTime? _DT_DOC = null; if (!row.IsNull("DT_DOC")) _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString()); 
			decimal? _VL_CONT = null; if (!row.IsNull("VL_CONT")) _VL_CONT = decimal.Parse(row["VL_CONT"].ToString()); 
			decimal? _VL_MAT_TERC = null; if (!row.IsNull("VL_MAT_TERC")) _VL_MAT_TERC = decimal.Parse(row["VL_MAT_TERC"].ToString()); 
			decimal? _VL_SUB = null; if (!row.IsNull("VL_SUB")) _VL_SUB = decimal.Parse(row["VL_SUB"].ToString()); 
			decimal? _VL_ISNT_ISS = null; if (!row.IsNull("VL_ISNT_ISS")) _VL_ISNT_ISS = decimal.Parse(row["VL_ISNT_ISS"].ToString()); 
			decimal? _VL_DED_BC = null; if (!row.IsNull("VL_DED_BC")) _VL_DED_BC = decimal.Parse(row["VL_DED_BC"].ToString()); 
			decimal? _VL_BC_ISS = null; if (!row.IsNull("VL_BC_ISS")) _VL_BC_ISS = decimal.Parse(row["VL_BC_ISS"].ToString()); 
			decimal? _VL_BC_ISS_RT = null; if (!row.IsNull("VL_BC_ISS_RT")) _VL_BC_ISS_RT = decimal.Parse(row["VL_BC_ISS_RT"].ToString()); 
			decimal? _VL_ISS_RT = null; if (!row.IsNull("VL_ISS_RT")) _VL_ISS_RT = decimal.Parse(row["VL_ISS_RT"].ToString()); 
			decimal? _VL_ISS = null; if (!row.IsNull("VL_ISS")) _VL_ISS = decimal.Parse(row["VL_ISS"].ToString()); 

			// ID, ID_PAI, LINHA and HASH are parsed without a null check, so a DBNull in any of
			// them reaches Int64.Parse as an empty string and throws FormatException.
			var c = new SpfRegB020
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_OPER = row["IND_OPER"].ToString(),
				IND_EMIT = row["IND_EMIT"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				COD_SIT = row["COD_SIT"].ToString(),
				SER = row["SER"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				CHV_NFE = row["CHV_NFE"].ToString(),
				DT_DOC = _DT_DOC,
				COD_MUN_SERV = row["COD_MUN_SERV"].ToString(),
				VL_CONT = _VL_CONT,
				VL_MAT_TERC = _VL_MAT_TERC,
				VL_SUB = _VL_SUB,
				VL_ISNT_ISS = _VL_ISNT_ISS,
				VL_DED_BC = _VL_DED_BC,
				VL_BC_ISS = _VL_BC_ISS,
				VL_BC_ISS_RT = _VL_BC_ISS_RT,
				VL_ISS_RT = _VL_ISS_RT,
				VL_ISS = _VL_ISS,
				COD_INF_OBS = row["COD_INF_OBS"].ToString(),
			};
			// The caller receives a new, detached object and changes to it do not touch the
			// DataRow.
			return c;
		}

		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns that new
		/// identity value. Any ID already set on the argument is ignored. A null argument throws
		/// NullReferenceException when the first parameter is read, and that exception is then
		/// wrapped by the catch below.
		/// </summary>
		public static long Incluir(SpfRegB020 _SpfRegB020)
		{
			using (var cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					// The connection opens before the try block, so a failure to connect
					// propagates as the original SqlException, not as the wrapped message below.
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT returns scope_identity() in the same batch, so the
						// ID belongs to this insert and not to inserts made by triggers. It is
						// converted to bigint because scope_identity() yields a numeric value, and
						// a boxed decimal could not be unboxed directly as long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB020]
					(
						[dbo].[SpfRegB020].[ID_PAI],
						[dbo].[SpfRegB020].[LINHA],
						[dbo].[SpfRegB020].[HASH],
						[dbo].[SpfRegB020].[REG],
						[dbo].[SpfRegB020].[IND_OPER],
						[dbo].[SpfRegB020].[IND_EMIT],
						[dbo].[SpfRegB020].[COD_PART],
						[dbo].[SpfRegB020].[COD_MOD],
						[dbo].[SpfRegB020].[COD_SIT],
						[dbo].[SpfRegB020].[SER],
						[dbo].[SpfRegB020].[NUM_DOC],
						[dbo].[SpfRegB020].[CHV_NFE],
						[dbo].[SpfRegB020].[DT_DOC],
						[dbo].[SpfRegB020].[COD_MUN_SERV],
						[dbo].[SpfRegB020].[VL_CONT],
						[dbo].[SpfRegB020].[VL_MAT_TERC],
						[dbo].[SpfRegB020].[VL_SUB],
						[dbo].[SpfRegB020].[VL_ISNT_ISS],
						[dbo].[SpfRegB020].[VL_DED_BC],
						[dbo].[SpfRegB020].[VL_BC_ISS],
						[dbo].[SpfRegB020].[VL_BC_ISS_RT],
						[dbo].[SpfRegB020].[VL_ISS_RT],
						[dbo].[SpfRegB020].[VL_ISS],
						[dbo].[SpfRegB020].[COD_INF_OBS]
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
						@p_COD_MUN_SERV,
						@p_VL_CONT,
						@p_VL_MAT_TERC,
						@p_VL_SUB,
						@p_VL_ISNT_ISS,
						@p_VL_DED_BC,
						@p_VL_BC_ISS,
						@p_VL_BC_ISS_RT,
						@p_VL_ISS_RT,
						@p_VL_ISS,
						@p_COD_INF_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

						// ID_PAI, LINHA and HASH are non-nullable longs, so they are always sent
						// as values and never as DBNull.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value 			= _SpfRegB020.ID_PAI; 
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value 			= _SpfRegB020.LINHA; 
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value 			= _SpfRegB020.HASH; 
						// Text parameters declare the same lengths in Incluir and Alterar, for
						// example 4 for REG and 44 for CHV_NFE. A null string is sent as DBNull,
						// while an empty string is sent as an empty value.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 			4).Value 			= (_SpfRegB020.REG!=null ? _SpfRegB020.REG : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_IND_OPER", SqlDbType.NVarChar, 			1).Value 			= (_SpfRegB020.IND_OPER!=null ? _SpfRegB020.IND_OPER : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NVarChar, 			1).Value 			= (_SpfRegB020.IND_EMIT!=null ? _SpfRegB020.IND_EMIT : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 			60).Value 			= (_SpfRegB020.COD_PART!=null ? _SpfRegB020.COD_PART : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 			2).Value 			= (_SpfRegB020.COD_MOD!=null ? _SpfRegB020.COD_MOD : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_COD_SIT", SqlDbType.NVarChar, 			2).Value 			= (_SpfRegB020.COD_SIT!=null ? _SpfRegB020.COD_SIT : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 			3).Value 			= (_SpfRegB020.SER!=null ? _SpfRegB020.SER : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 			9).Value 			= (_SpfRegB020.NUM_DOC!=null ? _SpfRegB020.NUM_DOC : (object)DBNull.Value); 
						cmd.Parameters.Add("@p_CHV_NFE", SqlDbType.NVarChar, 			44).Value 			= (_SpfRegB020.CHV_NFE!=null ? _SpfRegB020.CHV_NFE : (object)DBNull.Value); 
						// A DT_DOC without a value becomes DBNull. SqlDbType.Date carries only the
						// calendar date, so any time of day on DT_DOC is not stored.
						cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value 			= (!_SpfRegB020.DT_DOC.HasValue			? DBNull.Value			: (object)_SpfRegB020.DT_DOC);
						cmd.Parameters.Add("@p_COD_MUN_SERV", SqlDbType.NVarChar, 			7).Value 			= (_SpfRegB020.COD_MUN_SERV!=null ? _SpfRegB020.COD_MUN_SERV : (object)DBNull.Value); 
						// Each VL_* amount without a value is stored as NULL. Otherwise the boxed
						// decimal is sent with no explicit precision or scale.
						cmd.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_CONT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_CONT);
						cmd.Parameters.Add("@p_VL_MAT_TERC", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_MAT_TERC.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_MAT_TERC);
						cmd.Parameters.Add("@p_VL_SUB", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_SUB.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_SUB);
						cmd.Parameters.Add("@p_VL_ISNT_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISNT_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISNT_ISS);
						cmd.Parameters.Add("@p_VL_DED_BC", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_DED_BC.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_DED_BC);
						cmd.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_BC_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_BC_ISS);
						cmd.Parameters.Add("@p_VL_BC_ISS_RT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_BC_ISS_RT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_BC_ISS_RT);
						cmd.Parameters.Add("@p_VL_ISS_RT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISS_RT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISS_RT);
						cmd.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISS);
						cmd.Parameters.Add("@p_COD_INF_OBS", SqlDbType.NVarChar, 			6).Value 			= (_SpfRegB020.COD_INF_OBS!=null ? _SpfRegB020.COD_INF_OBS : (object)DBNull.Value); 

						// ExecuteScalar returns the first column of the first row, which here is
						// the single value produced by the trailing SELECT.
						long _SpfRegB020ID = (long)cmd.ExecuteScalar();
						return _SpfRegB020ID;
					}
					catch (Exception _Ex)
					{
						// Only the message of the original exception is carried into the new
						// Exception. The original type and stack trace are not attached.
						throw new Exception("[dbo].[SpfRegB020]DAL - Falha na inclusão no banco. \n" + _Ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID matches, or null when none does. Alterar and Excluir also use
		/// this method as their existence check.
		/// </summary>
		public static SpfRegB020 Ler(long SpfRegB020ID)
		{
			var c = new SpfRegB020();
			var dt = new DataSet();
			using (var cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegB020] WHERE [dbo].[SpfRegB020].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB020ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					// The explicit Close is followed by disposal at the end of the using block,
					// which would also close the connection.
					cmd.Connection.Close();
				}
			}
			// The SELECT always yields a result set, so Tables[0] exists. An ID that is not found
			// leaves it with zero rows, and the method returns null.
			if (dt.Tables[0].Rows.Count == 0)
				return null;

			// TOP 1 guarantees at most one row, so Rows[0] is the only candidate.
			c = ParseSpfRegB020(dt.Tables[0].Rows[0]);
			return c;
		}
		
		/// <summary>
		/// Overwrites every column of the row whose ID equals the argument's ID, including setting
		/// columns to NULL when their properties are null or empty. It returns false without
		/// sending the UPDATE when Ler finds no such row. Otherwise it returns true only if exactly
		/// one row was affected.
		/// </summary>
		public static bool Alterar(SpfRegB020 _SpfRegB020)
		{
			if (Ler(_SpfRegB020.ID) != null)
			{
				using (var cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							// The WHERE clause uses @p_ID, so the ID property chooses which row
							// changes and is itself never rewritten.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegB020]
					SET
						[dbo].[SpfRegB020].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB020].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB020].[HASH] = @p_HASH,
						[dbo].[SpfRegB020].[REG] = @p_REG,
						[dbo].[SpfRegB020].[IND_OPER] = @p_IND_OPER,
						[dbo].[SpfRegB020].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegB020].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegB020].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegB020].[COD_SIT] = @p_COD_SIT,
						[dbo].[SpfRegB020].[SER] = @p_SER,
						[dbo].[SpfRegB020].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegB020].[CHV_NFE] = @p_CHV_NFE,
						[dbo].[SpfRegB020].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegB020].[COD_MUN_SERV] = @p_COD_MUN_SERV,
						[dbo].[SpfRegB020].[VL_CONT] = @p_VL_CONT,
						[dbo].[SpfRegB020].[VL_MAT_TERC] = @p_VL_MAT_TERC,
						[dbo].[SpfRegB020].[VL_SUB] = @p_VL_SUB,
						[dbo].[SpfRegB020].[VL_ISNT_ISS] = @p_VL_ISNT_ISS,
						[dbo].[SpfRegB020].[VL_DED_BC] = @p_VL_DED_BC,
						[dbo].[SpfRegB020].[VL_BC_ISS] = @p_VL_BC_ISS,
						[dbo].[SpfRegB020].[VL_BC_ISS_RT] = @p_VL_BC_ISS_RT,
						[dbo].[SpfRegB020].[VL_ISS_RT] = @p_VL_ISS_RT,
						[dbo].[SpfRegB020].[VL_ISS] = @p_VL_ISS,
						[dbo].[SpfRegB020].[COD_INF_OBS] = @p_COD_INF_OBS
					WHERE [dbo].[SpfRegB020].[ID] = @p_ID";

							// The parameter set matches Incluir plus @p_ID. Adding a column
							// requires changing ParseSpfRegB020, both SQL texts and both parameter
							// lists together.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value 			= _SpfRegB020.ID; 
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value 			= _SpfRegB020.ID_PAI; 
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value 			= _SpfRegB020.LINHA; 
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value 			= _SpfRegB020.HASH; 
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 			4).Value 			= (_SpfRegB020.REG!=null ? _SpfRegB020.REG : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_IND_OPER", SqlDbType.NVarChar, 			1).Value 			= (_SpfRegB020.IND_OPER!=null ? _SpfRegB020.IND_OPER : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_IND_EMIT", SqlDbType.NVarChar, 			1).Value 			= (_SpfRegB020.IND_EMIT!=null ? _SpfRegB020.IND_EMIT : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_COD_PART", SqlDbType.NVarChar, 			60).Value 			= (_SpfRegB020.COD_PART!=null ? _SpfRegB020.COD_PART : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 			2).Value 			= (_SpfRegB020.COD_MOD!=null ? _SpfRegB020.COD_MOD : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_COD_SIT", SqlDbType.NVarChar, 			2).Value 			= (_SpfRegB020.COD_SIT!=null ? _SpfRegB020.COD_SIT : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 			3).Value 			= (_SpfRegB020.SER!=null ? _SpfRegB020.SER : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.NVarChar, 			9).Value 			= (_SpfRegB020.NUM_DOC!=null ? _SpfRegB020.NUM_DOC : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_CHV_NFE", SqlDbType.NVarChar, 			44).Value 			= (_SpfRegB020.CHV_NFE!=null ? _SpfRegB020.CHV_NFE : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value 			= (!_SpfRegB020.DT_DOC.HasValue			? DBNull.Value			: (object)_SpfRegB020.DT_DOC);
							cmd.Parameters.Add("@p_COD_MUN_SERV", SqlDbType.NVarChar, 			7).Value 			= (_SpfRegB020.COD_MUN_SERV!=null ? _SpfRegB020.COD_MUN_SERV : (object)DBNull.Value); 
							cmd.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_CONT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_CONT);
							cmd.Parameters.Add("@p_VL_MAT_TERC", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_MAT_TERC.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_MAT_TERC);
							cmd.Parameters.Add("@p_VL_SUB", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_SUB.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_SUB);
							cmd.Parameters.Add("@p_VL_ISNT_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISNT_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISNT_ISS);
							cmd.Parameters.Add("@p_VL_DED_BC", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_DED_BC.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_DED_BC);
							cmd.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_BC_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_BC_ISS);
							cmd.Parameters.Add("@p_VL_BC_ISS_RT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_BC_ISS_RT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_BC_ISS_RT);
							cmd.Parameters.Add("@p_VL_ISS_RT", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISS_RT.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISS_RT);
							cmd.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value 			= (!_SpfRegB020.VL_ISS.HasValue			? DBNull.Value			: (object)_SpfRegB020.VL_ISS);
							cmd.Parameters.Add("@p_COD_INF_OBS", SqlDbType.NVarChar, 			6).Value 			= (_SpfRegB020.COD_INF_OBS!=null ? _SpfRegB020.COD_INF_OBS : (object)DBNull.Value); 

							// A count other than 1 returns false. This covers a row deleted
							// between the Ler check and this UPDATE, which gives 0.
							return (cmd.ExecuteNonQuery() == 1 ? true : false);
						}
						catch (Exception _Ex)
						{
							throw new Exception("[dbo].[SpfRegB020]DAL - Falha na alteração no banco. \n" + _Ex.Message);
						}
					}
				}
			}
			// This point is reached only when Ler returned null for the given ID.
			return false;
		}
		
		/// <summary>
		/// Deletes the row with the given ID. It returns false without sending the DELETE when Ler
		/// finds no such row, and returns true only if exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegB020ID)
		{
			if (Ler(SpfRegB020ID) != null)
			{
				using (var cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegB020] WHERE [dbo].[SpfRegB020].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB020ID;
							var _ret = cmd.ExecuteNonQuery();
							// The connection is closed before the result is returned. The
							// enclosing using would dispose it in either case.
							cmd.Connection.Close();
							// If another caller removes the row after the Ler check, this DELETE
							// affects 0 rows and the method returns false.
							return (_ret == 1 ? true : false);
						}
						catch (Exception _Ex)
						{
							// Failures during the DELETE are rethrown as a plain Exception that
							// carries only the message of the original error.
							throw new Exception("[dbo].[SpfRegB020]DAL - Falha na alteração no banco. \n" + _Ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Loads all rows, optionally narrowed or sorted by whereOrder, and maps each one through
		/// ParseSpfRegB020. With no matching rows it returns an empty list, never null.
		/// </summary>
		public static List<SpfRegB020> LerTodos(string whereOrder = null)
		{ 
			List <SpfRegB020> lista = new List<SpfRegB020>();
			var dt = new DataSet();
			using (var cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegB020]";
					// whereOrder is appended verbatim after a single space, so it must be a
					// complete SQL tail such as "WHERE ID_PAI = 5 ORDER BY LINHA". With null, the
					// whole table is returned in no guaranteed order.
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(dt);
					cmd.Connection.Close();
				}
			}
			// The result list keeps the order of the rows in the DataSet, which follows any ORDER
			// BY passed in whereOrder.
			foreach (DataRow row in dt.Tables[0].Rows)
			{
				lista.Add(ParseSpfRegB020(row));
			}
			return lista;
		}

		/// <summary>
		/// Returns the number of rows in the whole table. No filter is applied, so it can differ
		/// from LerTodos(whereOrder).Count.
		/// </summary>
		public static int LerCount()
		{
			using (var cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegB020]";
					// COUNT(*) yields an SQL int, which arrives boxed as Int32, so the direct
					// (int) cast succeeds.
					int _Count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return _Count;
				}
			}
		}


	}
}
#pragma warning restore CS1591
