/*
 * Moves rows of the [dbo].[SpfRegE116] table to and from SpfRegE116 objects through static methods
 * that hold no state between calls. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks. ParseSpfRegE116
 * is the one row-to-object conversion, and both Ler and LerTodos use it. Alterar and Excluir call
 * Ler first and return false without touching the table when the ID is not found, so each costs
 * two round trips. Failures in insert, update and delete are rethrown as a plain Exception whose
 * message holds the table name and the inner message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE116DAL
	{
		/// <summary>
		/// ID, ID_PAI, LINHA and HASH are parsed with no DBNull check, so the row must have values
		/// in all four. A NULL text column comes back as an empty string (DBNull.ToString()), not
		/// null, and Alterar will later write that empty string back rather than NULL.
		/// </summary>
		public static SpfRegE116 ParseSpfRegE116(DataRow row)
		{
			// VL_OR and DT_VCTO are the only nullable value columns, so they are checked for
			// DBNull before parsing and otherwise stay null.
			decimal? VL_OR = null;
			if (row["VL_OR"] != DBNull.Value)
				VL_OR = decimal.Parse(row["VL_OR"].ToString());

			DateTime? DT_VCTO = null;
			if (row["DT_VCTO"] != DBNull.Value)
				DT_VCTO = DateTime.Parse(row["DT_VCTO"].ToString());

			var _SpfRegE116 = new SpfRegE116
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OR = row["COD_OR"].ToString(),
				VL_OR = VL_OR,
				DT_VCTO = DT_VCTO,
				COD_REC = row["COD_REC"].ToString(),
				NUM_PROC = row["NUM_PROC"].ToString(),
				IND_PROC = row["IND_PROC"].ToString(),
				PROCESSO = row["PROCESSO"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),
				MES_REF = row["MES_REF"].ToString(),
			};

			return _SpfRegE116;
		}

		public static long Incluir(SpfRegE116 _SpfRegE116)
		{
			using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					try
					{
						// ID is left out of the column list. The trailing SELECT returns the
						// identity that this insert generated in the same scope, so any ID already
						// set on the object is ignored.
						objCommand.CommandText = @"INSERT INTO [dbo].[SpfRegE116]
					(
						[dbo].[SpfRegE116].[ID_PAI],
						[dbo].[SpfRegE116].[LINHA],
						[dbo].[SpfRegE116].[HASH],
						[dbo].[SpfRegE116].[REG],
						[dbo].[SpfRegE116].[COD_OR],
						[dbo].[SpfRegE116].[VL_OR],
						[dbo].[SpfRegE116].[DT_VCTO],
						[dbo].[SpfRegE116].[COD_REC],
						[dbo].[SpfRegE116].[NUM_PROC],
						[dbo].[SpfRegE116].[IND_PROC],
						[dbo].[SpfRegE116].[PROCESSO],
						[dbo].[SpfRegE116].[TXT_COMPL],
						[dbo].[SpfRegE116].[MES_REF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OR,
						@p_VL_OR,
						@p_DT_VCTO,
						@p_COD_REC,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL,
						@p_MES_REF
					);
					SELECT CONVERT(bigint, scope_identity())";

						objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE116.ID_PAI;
						objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE116.LINHA;
						objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE116.HASH;
						// Each null string is sent as DBNull.Value. The cast to object lets both
						// branches of the conditional share one type.
						objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE116.REG != null ? _SpfRegE116.REG : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_COD_OR", SqlDbType.VarChar, 3).Value = (_SpfRegE116.COD_OR != null ? _SpfRegE116.COD_OR : (object)DBNull.Value);
						// A nullable with no value becomes DBNull. Otherwise the boxed decimal is
						// sent.
						objCommand.Parameters.Add("@p_VL_OR", SqlDbType.Decimal).Value = (!_SpfRegE116.VL_OR.HasValue ? DBNull.Value : (object)_SpfRegE116.VL_OR);
						objCommand.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = (!_SpfRegE116.DT_VCTO.HasValue ? DBNull.Value : (object)_SpfRegE116.DT_VCTO);
						objCommand.Parameters.Add("@p_COD_REC", SqlDbType.VarChar, 255).Value = (_SpfRegE116.COD_REC != null ? _SpfRegE116.COD_REC : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfRegE116.NUM_PROC != null ? _SpfRegE116.NUM_PROC : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfRegE116.IND_PROC != null ? _SpfRegE116.IND_PROC : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfRegE116.PROCESSO != null ? _SpfRegE116.PROCESSO : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegE116.TXT_COMPL != null ? _SpfRegE116.TXT_COMPL : (object)DBNull.Value);
						objCommand.Parameters.Add("@p_MES_REF", SqlDbType.VarChar, 6).Value = (_SpfRegE116.MES_REF != null ? _SpfRegE116.MES_REF : (object)DBNull.Value);

						// ExecuteScalar yields the first column of the first row, which is the
						// bigint from CONVERT, so the cast to long below unboxes it directly.
						var _Return = objCommand.ExecuteScalar();

						return (long)_Return;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegE116]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row matches the ID. Otherwise it returns the first matching row
		/// parsed by ParseSpfRegE116.
		/// </summary>
		public static SpfRegE116 Ler(long SpfRegE116ID)
		{
			// This empty instance is never returned. The code either returns null or replaces it
			// with the parsed row.
			var _SpfRegE116 = new SpfRegE116();

			DataSet ds = new DataSet();
			using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegE116] WHERE [dbo].[SpfRegE116].[ID] = @p_ID";
					objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE116ID;
					var adapter = new SqlDataAdapter(objCommand);

					// Fill runs on the already open connection and leaves it open, so the
					// connection is closed explicitly before the rows are read.
					adapter.Fill(ds);
					objCommand.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegE116 = ParseSpfRegE116(ds.Tables[0].Rows[0]);

					return _SpfRegE116;
				}
			}
		}

		/// <summary>
		/// Updates every column except ID for the row whose ID matches the object's. Example: for
		/// ID 42 with no such row, Ler returns null and the method returns false without running
		/// any UPDATE. When the row exists, the method returns true only if exactly one row was
		/// affected.
		/// </summary>
		public static bool Alterar(SpfRegE116 _SpfRegE116)
		{
			var _CheckReg = Ler(_SpfRegE116.ID);
			if (_CheckReg != null)
			{
				using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var objCommand = new SqlCommand())
					{
						objCommand.Connection = objConnection;
						objCommand.Connection.Open();

						try
						{
							objCommand.CommandText = @"UPDATE [dbo].[SpfRegE116]
					SET
						[dbo].[SpfRegE116].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE116].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE116].[HASH] = @p_HASH,
						[dbo].[SpfRegE116].[REG] = @p_REG,
						[dbo].[SpfRegE116].[COD_OR] = @p_COD_OR,
						[dbo].[SpfRegE116].[VL_OR] = @p_VL_OR,
						[dbo].[SpfRegE116].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfRegE116].[COD_REC] = @p_COD_REC,
						[dbo].[SpfRegE116].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegE116].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfRegE116].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfRegE116].[TXT_COMPL] = @p_TXT_COMPL,
						[dbo].[SpfRegE116].[MES_REF] = @p_MES_REF
					WHERE [dbo].[SpfRegE116].[ID] = @p_ID";

							// @p_ID is used only in the WHERE clause, so the ID itself never
							// changes.
							objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE116.ID;
							objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE116.ID_PAI;
							objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE116.LINHA;
							objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE116.HASH;
							objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegE116.REG != null ? _SpfRegE116.REG : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_COD_OR", SqlDbType.VarChar, 3).Value = (_SpfRegE116.COD_OR != null ? _SpfRegE116.COD_OR : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_VL_OR", SqlDbType.Decimal).Value = (!_SpfRegE116.VL_OR.HasValue ? DBNull.Value : (object)_SpfRegE116.VL_OR);
							objCommand.Parameters.Add("@p_DT_VCTO", SqlDbType.Date).Value = (!_SpfRegE116.DT_VCTO.HasValue ? DBNull.Value : (object)_SpfRegE116.DT_VCTO);
							objCommand.Parameters.Add("@p_COD_REC", SqlDbType.VarChar, 255).Value = (_SpfRegE116.COD_REC != null ? _SpfRegE116.COD_REC : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.VarChar, 15).Value = (_SpfRegE116.NUM_PROC != null ? _SpfRegE116.NUM_PROC : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_IND_PROC", SqlDbType.VarChar, 1).Value = (_SpfRegE116.IND_PROC != null ? _SpfRegE116.IND_PROC : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_PROCESSO", SqlDbType.VarChar, 255).Value = (_SpfRegE116.PROCESSO != null ? _SpfRegE116.PROCESSO : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = (_SpfRegE116.TXT_COMPL != null ? _SpfRegE116.TXT_COMPL : (object)DBNull.Value);
							objCommand.Parameters.Add("@p_MES_REF", SqlDbType.VarChar, 6).Value = (_SpfRegE116.MES_REF != null ? _SpfRegE116.MES_REF : (object)DBNull.Value);

							int Return = objCommand.ExecuteNonQuery();

							// Any affected-row count other than 1 gives false, including 0 when
							// the row was deleted after the Ler check.
							return (Return == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE116]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Follows the same check-then-act pattern as Alterar: false when Ler finds nothing,
		/// otherwise true only when the DELETE affects exactly one row.
		/// </summary>
		public static bool Excluir(long SpfRegE116ID)
		{
			var _CheckReg = Ler(SpfRegE116ID);
			if (_CheckReg != null)
			{
				using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var objCommand = new SqlCommand())
					{
						objCommand.Connection = objConnection;
						objCommand.Connection.Open();

						try
						{
							objCommand.CommandText = "DELETE FROM [dbo].[SpfRegE116] WHERE [dbo].[SpfRegE116].[ID] = @p_ID";
							objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE116ID;

							int Return = objCommand.ExecuteNonQuery();
							objCommand.Connection.Close();

							return (Return == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE116]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a single space, so it must be complete SQL clause
		/// text. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM
		/// [dbo].[SpfRegE116] WHERE ID_PAI = 5 ORDER BY LINHA". With null, the method returns the
		/// whole table in server order.
		/// </summary>
		public static List<SpfRegE116> LerTodos(string whereOrder = null)
		{
			var _ListSpfRegE116 = new List<SpfRegE116>();

			DataSet ds = new DataSet();
			using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT * FROM [dbo].[SpfRegE116]";

					if (whereOrder != null)
						objCommand.CommandText = objCommand.CommandText + " " + whereOrder;

					var adapter = new SqlDataAdapter(objCommand);

					adapter.Fill(ds);
					objCommand.Connection.Close();

					// An empty result yields an empty list, never null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_ListSpfRegE116.Add(ParseSpfRegE116(row));
					}

					return _ListSpfRegE116;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table with no filter. COUNT(*) returns an SQL int, so the direct
		/// cast to int holds.
		/// </summary>
		public static int LerCount()
		{
			using (var objConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegE116]";
					int _Result = (int)objCommand.ExecuteScalar();

					objCommand.Connection.Close();

					return _Result;
				}
			}
		}
	}
}
