/*
 * Maps rows of the SpfRegD410 table to SpfRegD410 objects and back, with static insert,
 * read-by-ID, update, delete, list and count operations. Each method opens its own connection from
 * RegraNegocio.Conexao and disposes it through using, so calls share no state. Reads fill a
 * DataSet through SqlDataAdapter and then pass each row to ParseSpfRegD410, where columns become
 * properties. Alterar and Excluir call Ler first, so each makes two round trips and returns false
 * without touching the table when the ID is not found.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD410DAL
	{

		/// <summary>
		/// Builds a model from one DataRow by turning each column into text and parsing it back. A
		/// DBNull in DT_DOC or in a decimal column becomes null. ID, ID_PAI, LINHA and HASH have no
		/// null check, so a NULL there gives long.Parse an empty string and it throws
		/// FormatException.
		/// </summary>
		public static SpfRegD410 ParseSpfRegD410(System.Data.DataRow row)
		{
			// ToString and Parse both use the current culture, so the round trip holds. For
			// example, under pt-BR a decimal 12.50 becomes "12,50" and is parsed back to 12.50.
			DateTime? lDT_DOC = null; if (!row.IsNull("DT_DOC")) lDT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			decimal? lALIQ_ICMS = null; if (!row.IsNull("ALIQ_ICMS")) lALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
			decimal? lVL_OPR = null; if (!row.IsNull("VL_OPR")) lVL_OPR = decimal.Parse(row["VL_OPR"].ToString());
			decimal? lVL_DESC = null; if (!row.IsNull("VL_DESC")) lVL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			decimal? lVL_SERV = null; if (!row.IsNull("VL_SERV")) lVL_SERV = decimal.Parse(row["VL_SERV"].ToString());
			decimal? lVL_BC_ICMS = null; if (!row.IsNull("VL_BC_ICMS")) lVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			decimal? lVL_ICMS = null; if (!row.IsNull("VL_ICMS")) lVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

			// String columns call ToString directly, and DBNull.ToString() returns an empty
			// string. A NULL COD_MOD therefore arrives as "" and not as null. Writing that object
			// back stores "" instead of NULL.
			SpfRegD410 ret = new SpfRegD410 {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				SUB = row["SUB"].ToString(),
				NUM_DOC_INI = row["NUM_DOC_INI"].ToString(),
				NUM_DOC_FIN = row["NUM_DOC_FIN"].ToString(),
				DT_DOC = lDT_DOC,
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = lALIQ_ICMS,
				VL_OPR = lVL_OPR,
				VL_DESC = lVL_DESC,
				VL_SERV = lVL_SERV,
				VL_BC_ICMS = lVL_BC_ICMS,
				VL_ICMS = lVL_ICMS
			};
			return ret;
		}

		#region _SpfRegD410Incluir

		/// <summary>
		/// Inserts every column except ID and returns the identity the table generated. The
		/// argument's ID is ignored and is not updated, so callers must use the return value.
		/// </summary>
		public static long Incluir(SpfRegD410 _SpfRegD410)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					// The connection opens outside the try, so connection failures reach the
					// caller as the original exception, not the wrapped one.
					cmd.Connection.Open();
					try
					{
						// scope_identity() returns numeric, and ExecuteScalar would box that as
						// decimal. The CONVERT to bigint makes it a boxed long, so the (long)
						// unboxing at the return succeeds; without it the cast throws
						// InvalidCastException.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD410]
					(
						[dbo].[SpfRegD410].[ID_PAI],
						[dbo].[SpfRegD410].[LINHA],
						[dbo].[SpfRegD410].[HASH],
						[dbo].[SpfRegD410].[REG],
						[dbo].[SpfRegD410].[COD_MOD],
						[dbo].[SpfRegD410].[SER],
						[dbo].[SpfRegD410].[SUB],
						[dbo].[SpfRegD410].[NUM_DOC_INI],
						[dbo].[SpfRegD410].[NUM_DOC_FIN],
						[dbo].[SpfRegD410].[DT_DOC],
						[dbo].[SpfRegD410].[CST_ICMS],
						[dbo].[SpfRegD410].[CFOP],
						[dbo].[SpfRegD410].[ALIQ_ICMS],
						[dbo].[SpfRegD410].[VL_OPR],
						[dbo].[SpfRegD410].[VL_DESC],
						[dbo].[SpfRegD410].[VL_SERV],
						[dbo].[SpfRegD410].[VL_BC_ICMS],
						[dbo].[SpfRegD410].[VL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC_INI,
						@p_NUM_DOC_FIN,
						@p_DT_DOC,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_DESC,
						@p_VL_SERV,
						@p_VL_BC_ICMS,
						@p_VL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.HASH;
						// Null strings are sent as DBNull and empty strings are sent as they are.
						// The sizes given here are the declared VarChar lengths of each parameter.
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.REG != null) ? (object)_SpfRegD410.REG : System.DBNull.Value);
						cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = ((_SpfRegD410.COD_MOD != null) ? (object)_SpfRegD410.COD_MOD : System.DBNull.Value);
						cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.SER != null) ? (object)_SpfRegD410.SER : System.DBNull.Value);
						cmd.Parameters.Add("@p_SUB", System.Data.SqlDbType.VarChar, 3).Value = ((_SpfRegD410.SUB != null) ? (object)_SpfRegD410.SUB : System.DBNull.Value);
						cmd.Parameters.Add("@p_NUM_DOC_INI", System.Data.SqlDbType.VarChar, 6).Value = ((_SpfRegD410.NUM_DOC_INI != null) ? (object)_SpfRegD410.NUM_DOC_INI : System.DBNull.Value);
						cmd.Parameters.Add("@p_NUM_DOC_FIN", System.Data.SqlDbType.VarChar, 6).Value = ((_SpfRegD410.NUM_DOC_FIN != null) ? (object)_SpfRegD410.NUM_DOC_FIN : System.DBNull.Value);
						// SqlDbType.Date carries only the date part of DT_DOC, so any time of day
						// is not stored.
						cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.Date).Value = ((_SpfRegD410.DT_DOC == null) ? System.DBNull.Value : (object)_SpfRegD410.DT_DOC);
						cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.VarChar, 3).Value = ((_SpfRegD410.CST_ICMS != null) ? (object)_SpfRegD410.CST_ICMS : System.DBNull.Value);
						cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.CFOP != null) ? (object)_SpfRegD410.CFOP : System.DBNull.Value);
						cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.ALIQ_ICMS);
						cmd.Parameters.Add("@p_VL_OPR", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_OPR);
						cmd.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_DESC == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_DESC);
						cmd.Parameters.Add("@p_VL_SERV", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_SERV == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_SERV);
						cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_BC_ICMS);
						cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_ICMS);
						return (long) cmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// The new exception carries the original message text but not the original
						// exception object. Callers therefore see a plain Exception, never a
						// SqlException.
						throw new Exception("[dbo].[SpfRegD410]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}//conn
		}

		#endregion

		#region SpfRegD410Ler

		/// <summary>
		/// Returns null when no row has this ID; otherwise it returns the first row parsed. The
		/// object created at the start is always replaced or discarded.
		/// </summary>
		public static SpfRegD410 Ler(long SpfRegD410ID)
		{
			SpfRegD410 cli = new SpfRegD410();
			DataSet ds = new DataSet();
			
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD410] WHERE [dbo].[SpfRegD410].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegD410ID;
					
					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					// The DataSet is already filled, so the connection can close before parsing.
					// Parsing then works only on the in-memory table.
					cmd.Connection.Close();
					
					var dt = ds.Tables[0];
					if (dt.Rows.Count == 0) return null;
					
					DataRow row = ds.Tables[0].Rows[0];
					cli = ParseSpfRegD410(row);
					

					return cli;
				}
			}//conn			
    }

		#endregion

		#region SpfRegD410Alterar

		/// <summary>
		/// Returns false when Ler finds no row with this ID. Otherwise it returns true only if the
		/// UPDATE affected exactly one row. If the row is deleted between the Ler check and the
		/// UPDATE, the count is 0 and the result is false. Parse errors raised inside Ler are not
		/// wrapped, because that call is outside the try.
		/// </summary>
		public static bool Alterar(SpfRegD410 _SpfRegD410)
		{
			if (Ler(_SpfRegD410.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"UPDATE [dbo].[SpfRegD410]
					SET
						[dbo].[SpfRegD410].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD410].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD410].[HASH] = @p_HASH,
						[dbo].[SpfRegD410].[REG] = @p_REG,
						[dbo].[SpfRegD410].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD410].[SER] = @p_SER,
						[dbo].[SpfRegD410].[SUB] = @p_SUB,
						[dbo].[SpfRegD410].[NUM_DOC_INI] = @p_NUM_DOC_INI,
						[dbo].[SpfRegD410].[NUM_DOC_FIN] = @p_NUM_DOC_FIN,
						[dbo].[SpfRegD410].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD410].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD410].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD410].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD410].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD410].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD410].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD410].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD410].[VL_ICMS] = @p_VL_ICMS
					WHERE [dbo].[SpfRegD410].[ID] = @p_ID";
						
						// Parameters are matched by name, so adding @p_ID first does not depend on
						// where it sits in the SQL text.
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.ID;
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegD410.HASH;
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.REG != null) ? (object)_SpfRegD410.REG : System.DBNull.Value);
						cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = ((_SpfRegD410.COD_MOD != null) ? (object)_SpfRegD410.COD_MOD : System.DBNull.Value);
						cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.SER != null) ? (object)_SpfRegD410.SER : System.DBNull.Value);
						cmd.Parameters.Add("@p_SUB", System.Data.SqlDbType.VarChar, 3).Value = ((_SpfRegD410.SUB != null) ? (object)_SpfRegD410.SUB : System.DBNull.Value);
						cmd.Parameters.Add("@p_NUM_DOC_INI", System.Data.SqlDbType.VarChar, 6).Value = ((_SpfRegD410.NUM_DOC_INI != null) ? (object)_SpfRegD410.NUM_DOC_INI : System.DBNull.Value);
						cmd.Parameters.Add("@p_NUM_DOC_FIN", System.Data.SqlDbType.VarChar, 6).Value = ((_SpfRegD410.NUM_DOC_FIN != null) ? (object)_SpfRegD410.NUM_DOC_FIN : System.DBNull.Value);
						cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.Date).Value = ((_SpfRegD410.DT_DOC == null) ? System.DBNull.Value : (object)_SpfRegD410.DT_DOC);
						cmd.Parameters.Add("@p_CST_ICMS", System.Data.SqlDbType.VarChar, 3).Value = ((_SpfRegD410.CST_ICMS != null) ? (object)_SpfRegD410.CST_ICMS : System.DBNull.Value);
						cmd.Parameters.Add("@p_CFOP", System.Data.SqlDbType.VarChar, 4).Value = ((_SpfRegD410.CFOP != null) ? (object)_SpfRegD410.CFOP : System.DBNull.Value);
						cmd.Parameters.Add("@p_ALIQ_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.ALIQ_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.ALIQ_ICMS);
						cmd.Parameters.Add("@p_VL_OPR", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_OPR == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_OPR);
						cmd.Parameters.Add("@p_VL_DESC", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_DESC == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_DESC);
						cmd.Parameters.Add("@p_VL_SERV", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_SERV == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_SERV);
						cmd.Parameters.Add("@p_VL_BC_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_BC_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_BC_ICMS);
						cmd.Parameters.Add("@p_VL_ICMS", System.Data.SqlDbType.Decimal).Value = ((_SpfRegD410.VL_ICMS == null) ? System.DBNull.Value : (object)_SpfRegD410.VL_ICMS);

						// ExecuteNonQuery returns the number of rows affected. Since ID is the
						// filter, the expected value is 1.
						var linha = cmd.ExecuteNonQuery();
						return (linha == 1);
					}
					catch (Exception ex) 
					{
						throw new Exception("[dbo].[SpfRegD410]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
				}//conn
			}
			return false;
		}

		#endregion

		#region SpfRegD410Excluir

		/// <summary>
		/// Same pattern as Alterar: an existence check through Ler, then a DELETE by ID. It returns
		/// true only when exactly one row was removed and false when the ID was absent at the time
		/// of the check.
		/// </summary>
		public static bool Excluir(long SpfRegD410ID)
		{
			if (Ler(SpfRegD410ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD410] WHERE [dbo].[SpfRegD410].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegD410ID;

						int linha = cmd.ExecuteNonQuery();
						cmd.Connection.Close();
						return (linha == 1);
					}
					catch (Exception ex) 
					{
						throw new Exception("[dbo].[SpfRegD410]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}	
				}//conn
			}
			return false;
		}

		#endregion

		#region _SpfRegD410lerTodos

		/// <summary>
		/// whereOrder is appended to the SELECT as raw text, not as a parameter, after a space. It
		/// must therefore include its own keywords, for example "WHERE ID_PAI = 5 ORDER BY LINHA".
		/// When it is null, all rows come back in whatever order the server returns them.
		/// </summary>
		public static List<SpfRegD410> LerTodos(string whereOrder = null)
		{
			List<SpfRegD410> localList = new List<SpfRegD410>();
			DataSet ds = new DataSet();
			
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD410]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					
					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					
					// An empty table yields an empty list, never null. A row with a NULL key
					// column makes ParseSpfRegD410 throw, and that aborts the whole list.
					foreach (System.Data.DataRow row in ds.Tables[0].Rows)
					{
						localList.Add(ParseSpfRegD410(row));
					}
					
					return localList;
				}
			}//conn			
    }

		#endregion

		#region _SpfRegD410lerCount

		/// <summary>
		/// COUNT(*) returns a SQL int, which matches the (Int32) unboxing cast. The count covers
		/// every row in the table, with no filter.
		/// </summary>
		public static Int32 LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD410]";
					
					var count = (Int32) cmd.ExecuteScalar();
					cmd.Connection.Close();
					
					return count;
				}
			}//conn			
    }

		#endregion
	}
}
