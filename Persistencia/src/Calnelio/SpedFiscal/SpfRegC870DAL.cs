/*
 * Maps rows of the [dbo].[SpfRegC870] SQL Server table to and from SpfRegC870 objects through
 * static insert, read, update, delete, list and count methods. Every method opens its own
 * connection from RegraNegocio.Conexao, so no connection or other state is shared between calls.
 * Reads fill a DataSet and pass each row through ParseSpfRegC870. Writes bind every property as a
 * typed parameter and send null strings or an empty QTD as SQL NULL. Alterar and Excluir first
 * call Ler to confirm the ID exists, and return false without touching the table when it does not.
 */
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC870DAL
	{
		/// <summary>
		/// ID, ID_PAI, LINHA and HASH go through ToString and long.Parse, so a DBNull in any of
		/// them throws a FormatException. A DBNull in a string column becomes an empty string here
		/// rather than null.
		/// </summary>
		public static SpfRegC870 ParseSpfRegC870(DataRow row)
		{
			decimal? wQTD;
			// QTD is the only column that is checked for DBNull, so a missing quantity becomes
			// null instead of failing the parse.
			wQTD = null; if (!row.IsNull("QTD")) wQTD = decimal.Parse(row["QTD"].ToString());

			SpfRegC870 wRetorno = new SpfRegC870
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = wQTD,
				UNID = row["UNID"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString()
			};
			return wRetorno;
		}
		/// <summary>
		/// ID is left out of the column list because the server assigns it. The SELECT in the same
		/// batch returns that new key, and this method returns it.
		/// </summary>
		public static Int64 Incluir(SpfRegC870 _SpfRegC870)
		{
			using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand wCmd = new SqlCommand())
				{
					wCmd.Connection = wCon;
					wCmd.Connection.Open();
					try
					{
						// scope_identity() returns numeric, so CONVERT to bigint is needed for the
						// unboxing cast (Int64) below to succeed.
						wCmd.CommandText = @"INSERT INTO [dbo].[SpfRegC870]
					(
						[dbo].[SpfRegC870].[ID_PAI],
						[dbo].[SpfRegC870].[LINHA],
						[dbo].[SpfRegC870].[HASH],
						[dbo].[SpfRegC870].[REG],
						[dbo].[SpfRegC870].[COD_ITEM],
						[dbo].[SpfRegC870].[QTD],
						[dbo].[SpfRegC870].[UNID],
						[dbo].[SpfRegC870].[CST_ICMS],
						[dbo].[SpfRegC870].[CFOP]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_QTD,
						@p_UNID,
						@p_CST_ICMS,
						@p_CFOP
					);
					SELECT CONVERT(bigint, scope_identity())";

						wCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC870.ID_PAI;
						wCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC870.LINHA;
						wCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC870.HASH;
						// The (object) casts give both branches of each conditional a common type,
						// so a null reference can be replaced by DBNull.Value.
						wCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC870.REG != null) ? _SpfRegC870.REG : (object)DBNull.Value;
						wCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (_SpfRegC870.COD_ITEM != null) ? _SpfRegC870.COD_ITEM : (object)DBNull.Value;
						wCmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfRegC870.QTD.HasValue) ? DBNull.Value : (object)_SpfRegC870.QTD;
						wCmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = (_SpfRegC870.UNID != null) ? _SpfRegC870.UNID : (object)DBNull.Value;
						wCmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (_SpfRegC870.CST_ICMS != null) ? _SpfRegC870.CST_ICMS : (object)DBNull.Value;
						wCmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (_SpfRegC870.CFOP != null) ? _SpfRegC870.CFOP : (object)DBNull.Value;

						// ExecuteScalar returns the first column of the first row, which is the
						// converted identity from the trailing SELECT.
						var scalarRet = wCmd.ExecuteScalar();
						return (Int64)(scalarRet);
					}
					catch (Exception excp)
					{
						// Only the message text of the original exception is carried into the new
						// one, behind the table-name prefix.
						throw new Exception("[dbo].[SpfRegC870]DAL - Falha na inclusão no banco. \n" + excp.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has this ID. The object created at the start is replaced by the
		/// parsed row whenever one is found.
		/// </summary>
		public static SpfRegC870 Ler(Int64 SpfRegC870ID)
		{
			SpfRegC870 wRetorno = new SpfRegC870();
			DataSet wDtRetorno = new DataSet();
			using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand wCmd = new SqlCommand())
				{
					wCmd.Connection = wCon;
					wCmd.Connection.Open();
					wCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC870] WHERE [dbo].[SpfRegC870].[ID] = @p_ID";
					wCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC870ID;
					SqlDataAdapter wDa = new SqlDataAdapter(wCmd);
					wDa.Fill(wDtRetorno);
					// The explicit Close happens before parsing; the using blocks would dispose
					// the connection anyway.
					wCmd.Connection.Close();

					// Fill creates Tables[0] even when the SELECT matches nothing, so this
					// indexing is valid for a missing ID.
					if (wDtRetorno.Tables[0].Rows.Count == 0)
						return null;

					wRetorno = ParseSpfRegC870(wDtRetorno.Tables[0].Rows[0]);
					return wRetorno;
				}
			}
		}
		/// <summary>
		/// Ler costs an extra query. A false result means either that no row had this ID or that
		/// the UPDATE changed a row count other than one.
		/// </summary>
		public static Boolean Alterar(SpfRegC870 _SpfRegC870)
		{
			if (Ler(_SpfRegC870.ID) != null)
			{
				using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand wCmd = new SqlCommand())
					{
						wCmd.Connection = wCon;
						wCmd.Connection.Open();
						try
						{
							wCmd.CommandText = @"UPDATE [dbo].[SpfRegC870]
					SET
						[dbo].[SpfRegC870].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC870].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC870].[HASH] = @p_HASH,
						[dbo].[SpfRegC870].[REG] = @p_REG,
						[dbo].[SpfRegC870].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC870].[QTD] = @p_QTD,
						[dbo].[SpfRegC870].[UNID] = @p_UNID,
						[dbo].[SpfRegC870].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC870].[CFOP] = @p_CFOP
					WHERE [dbo].[SpfRegC870].[ID] = @p_ID";
							// ID appears only in the WHERE clause, not in SET, so an update never
							// changes a row's key.
							wCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC870.ID;
							wCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC870.ID_PAI;
							wCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC870.LINHA;
							wCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC870.HASH;
							wCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegC870.REG != null) ? _SpfRegC870.REG : (object)DBNull.Value;
							wCmd.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (_SpfRegC870.COD_ITEM != null) ? _SpfRegC870.COD_ITEM : (object)DBNull.Value;
							wCmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (!_SpfRegC870.QTD.HasValue) ? DBNull.Value : (object)_SpfRegC870.QTD;
							wCmd.Parameters.Add("@p_UNID", SqlDbType.NVarChar, 6).Value = (_SpfRegC870.UNID != null) ? _SpfRegC870.UNID : (object)DBNull.Value;
							wCmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = (_SpfRegC870.CST_ICMS != null) ? _SpfRegC870.CST_ICMS : (object)DBNull.Value;
							wCmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = (_SpfRegC870.CFOP != null) ? _SpfRegC870.CFOP : (object)DBNull.Value;
							Int32 wCmdRet = wCmd.ExecuteNonQuery();
							// A count of 0 is possible if the row was removed between the Ler
							// check and this UPDATE.
							return (wCmdRet == 1);
						}
						catch (Exception excp)
						{
							throw new Exception("[dbo].[SpfRegC870]DAL - Falha na alteração no banco. \n" + excp.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Follows the same pattern as Alterar. It returns false when Ler finds nothing, and true
		/// only when exactly one row is deleted.
		/// </summary>
		public static Boolean Excluir(Int64 SpfRegC870ID)
		{
			if (Ler(SpfRegC870ID) != null)
			{
				using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand wCmd = new SqlCommand())
					{
						wCmd.Connection = wCon;
						wCmd.Connection.Open();
						try
						{
							wCmd.CommandText = "DELETE FROM [dbo].[SpfRegC870] WHERE [dbo].[SpfRegC870].[ID] = @p_ID";
							wCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC870ID;
							Int32 wCmdRet = wCmd.ExecuteNonQuery();
							wCmd.Connection.Close();
							return (wCmdRet == 1);
						}
						catch (Exception excp)
						{
							throw new Exception("[dbo].[SpfRegC870]DAL - Falha na alteração no banco. \n" + excp.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended verbatim after one space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" gives "SELECT * FROM [dbo].[SpfRegC870] WHERE ID_PAI = 5 ORDER BY LINHA". A null
		/// value returns every row in no guaranteed order.
		/// </summary>
		public static List<SpfRegC870> LerTodos(String whereOrder = null)
		{
			List<SpfRegC870> wRetorno = new List<SpfRegC870>();
			DataSet wDtRetorno = new DataSet();
			using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand wCmd = new SqlCommand())
				{
					wCmd.Connection = wCon;
					wCmd.Connection.Open();
					wCmd.CommandText = "SELECT * FROM [dbo].[SpfRegC870]";
					if (whereOrder != null)
						wCmd.CommandText += " " + whereOrder;
					SqlDataAdapter wDa = new SqlDataAdapter(wCmd);
					wDa.Fill(wDtRetorno);
					wCmd.Connection.Close();

					// No matching rows gives an empty list, never null.
					for (int i = 0; i < wDtRetorno.Tables[0].Rows.Count; i++)
					{
						wRetorno.Add(ParseSpfRegC870(wDtRetorno.Tables[0].Rows[i]));
					}

					return wRetorno;
				}
			}
		}
		public static int LerCount()
		{
			using (SqlConnection wCon = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand wCmd = new SqlCommand())
				{
					wCmd.Connection = wCon;
					wCmd.Connection.Open();
					wCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC870]";
					// COUNT(*) yields an SQL int, so the boxed result unboxes directly with (int).
					var wCmdRetorno = (int)wCmd.ExecuteScalar();
					wCmd.Connection.Close();
					return wCmdRetorno;
				}
			}
		}
	}
}
