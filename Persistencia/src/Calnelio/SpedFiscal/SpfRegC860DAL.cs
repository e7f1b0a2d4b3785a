/*
 * Maps rows of the SpfRegC860 table to SpfRegC860 objects and back through static insert, read,
 * update, delete, list and count methods on SQL Server. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, runs one command and lets the using blocks dispose it.
 * Reads fill a DataSet through SqlDataAdapter and turn each row into an object with
 * ParseSpfRegC860, so that parser must match the columns returned by SELECT *. Alterar and Excluir
 * first call Ler to confirm the ID exists and return false without touching the table when it does
 * not, which costs a second round trip.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC860DAL
	{


		/// <summary>
		/// Builds an object from a row by converting each column to text and parsing it back. ID,
		/// ID_PAI, LINHA and HASH must hold values, because a database null in any of them makes
		/// Int64.Parse throw. Null string columns come back as empty strings rather than null, so a
		/// record stored with a null REG reads back with REG equal to "".
		/// </summary>
		public static SpfRegC860 ParseSpfRegC860(DataRow row)
		{
			DateTime? DT_DOC;
			DT_DOC = null;
			// The date goes through the current culture's text format in both ToString and
			// DateTime.Parse, so the round trip depends on both calls running under the same
			// culture.
			if (!row.IsNull("DT_DOC")) DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

			SpfRegC860 retorno = new SpfRegC860()
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				NR_SAT = row["NR_SAT"].ToString(),
				DT_DOC = DT_DOC,
				DOC_INI = row["DOC_INI"].ToString(),
				DOC_FIM = row["DOC_FIM"].ToString(),
			};

			return retorno;
		}


		public static Int64 Incluir(SpfRegC860 _SpfRegC860)
		{
			using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var objCommand = new SqlCommand())
			{
				objCommand.Connection = objConn;
				objCommand.Connection.Open();
				try
				{
					// ID is left out of the column list because the database assigns it. CONVERT
					// to bigint is needed because scope_identity() returns a numeric value, which
					// ADO.NET would box as decimal and the (Int64) cast below would then reject.
					objCommand.CommandText = "INSERT INTO [dbo].[SpfRegC860]" +
												"\r\n\t\t\t\t\t" + "(" +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[ID_PAI]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[LINHA]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[HASH]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[REG]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[COD_MOD]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[NR_SAT]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DT_DOC]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DOC_INI]," +
												"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DOC_FIM]" +
												"\r\n\t\t\t\t\t" + ")" +
												"\r\n\t\t\t\t\t" + "VALUES" +
												"\r\n\t\t\t\t\t" + "(" +
												"\r\n\t\t\t\t\t\t" + "@p_ID_PAI," +
												"\r\n\t\t\t\t\t\t" + "@p_LINHA," +
												"\r\n\t\t\t\t\t\t" + "@p_HASH," +
												"\r\n\t\t\t\t\t\t" + "@p_REG," +
												"\r\n\t\t\t\t\t\t" + "@p_COD_MOD," +
												"\r\n\t\t\t\t\t\t" + "@p_NR_SAT," +
												"\r\n\t\t\t\t\t\t" + "@p_DT_DOC," +
												"\r\n\t\t\t\t\t\t" + "@p_DOC_INI," +
												"\r\n\t\t\t\t\t\t" + "@p_DOC_FIM" +
												"\r\n\t\t\t\t\t" + ");" +
												"\r\n\t\t\t\t\t" + "SELECT CONVERT(bigint, scope_identity())";

					objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC860.ID_PAI;
					objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC860.LINHA;
					objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC860.HASH;
					// ADO.NET sends SQL NULL only for DBNull.Value, so each null string is
					// replaced with it. A plain null Value would leave the parameter without a
					// value and make the command fail.
					objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC860.REG != null) ? (Object)_SpfRegC860.REG : DBNull.Value;
					objCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegC860.COD_MOD != null) ? (Object)_SpfRegC860.COD_MOD : DBNull.Value;
					objCommand.Parameters.Add("@p_NR_SAT", SqlDbType.VarChar, 9).Value = (_SpfRegC860.NR_SAT != null) ? (Object)_SpfRegC860.NR_SAT : DBNull.Value;
					objCommand.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (!_SpfRegC860.DT_DOC.HasValue) ? DBNull.Value : (Object)_SpfRegC860.DT_DOC;
					objCommand.Parameters.Add("@p_DOC_INI", SqlDbType.VarChar, 6).Value = (_SpfRegC860.DOC_INI != null) ? (Object)_SpfRegC860.DOC_INI : DBNull.Value;
					objCommand.Parameters.Add("@p_DOC_FIM", SqlDbType.VarChar, 6).Value = (_SpfRegC860.DOC_FIM != null) ? (Object)_SpfRegC860.DOC_FIM : DBNull.Value;

					var _return = objCommand.ExecuteScalar();
					// ExecuteScalar yields the first column of the last result set, which is the
					// new ID from the trailing SELECT.
					return (Int64)_return;
				}
				catch (Exception ex)
				{
					// Any failure reaches callers as a plain Exception whose text starts with the
					// table name and ends with the driver's message.
					throw new Exception("[dbo].[SpfRegC860]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}


		public static SpfRegC860 Ler(Int64 SpfRegC860ID)
		{
			SpfRegC860 objSpfRegC860 = new SpfRegC860();
			DataSet objDataSet = new DataSet();

				using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConn;
					objCommand.Connection.Open();
					// ID identifies a single row, so TOP 1 returns that row or nothing.
					objCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC860] WHERE [dbo].[SpfRegC860].[ID] = @p_ID";
					objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC860ID;
					var objdataAdapter = new SqlDataAdapter(objCommand);
					objdataAdapter.Fill(objDataSet);
					objCommand.Connection.Close();

					// A null result means no row has this ID, and Alterar and Excluir rely on that
					// to decide whether to run their command.
					if (objDataSet.Tables[0].Rows.Count == 0){return null;}

					objSpfRegC860 = ParseSpfRegC860(objDataSet.Tables[0].Rows[0]);
					return objSpfRegC860;
				}
		}

		public static bool Alterar(SpfRegC860 _SpfRegC860)
		{
			// The existence check uses its own connection before the update's connection opens. A
			// missing ID returns false without raising an error.
			if (Ler(_SpfRegC860.ID) != null)
			{
				using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConn;
					objCommand.Connection.Open();
					try
					{
						objCommand.CommandText = "UPDATE [dbo].[SpfRegC860]" +
													"\r\n\t\t\t\t\t" + "SET" +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[ID_PAI] = @p_ID_PAI," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[LINHA] = @p_LINHA," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[HASH] = @p_HASH," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[REG] = @p_REG," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[COD_MOD] = @p_COD_MOD," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[NR_SAT] = @p_NR_SAT," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DT_DOC] = @p_DT_DOC," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DOC_INI] = @p_DOC_INI," +
													"\r\n\t\t\t\t\t\t" + "[dbo].[SpfRegC860].[DOC_FIM] = @p_DOC_FIM" +
													"\r\n\t\t\t\t\t" + "WHERE [dbo].[SpfRegC860].[ID] = @p_ID";

						objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC860.ID;
						objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC860.ID_PAI;
						objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC860.LINHA;
						objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC860.HASH;
						objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC860.REG != null) ? (Object)_SpfRegC860.REG : DBNull.Value;
						objCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegC860.COD_MOD != null) ? (Object)_SpfRegC860.COD_MOD : DBNull.Value;
						objCommand.Parameters.Add("@p_NR_SAT", SqlDbType.VarChar, 9).Value = (_SpfRegC860.NR_SAT != null) ? (Object)_SpfRegC860.NR_SAT : DBNull.Value;
						objCommand.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (!_SpfRegC860.DT_DOC.HasValue) ? DBNull.Value : (Object)_SpfRegC860.DT_DOC;
						objCommand.Parameters.Add("@p_DOC_INI", SqlDbType.VarChar, 6).Value = (_SpfRegC860.DOC_INI != null) ? (Object)_SpfRegC860.DOC_INI : DBNull.Value;
						objCommand.Parameters.Add("@p_DOC_FIM", SqlDbType.VarChar, 6).Value = (_SpfRegC860.DOC_FIM != null) ? (Object)_SpfRegC860.DOC_FIM : DBNull.Value;

						// The result is true only when exactly one row was changed. Zero rows, for
						// example after the row was deleted between the check and the update,
						// gives false.
						var result = (int)objCommand.ExecuteNonQuery();
						return result == 1 ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC860]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;
		}

		public static bool Excluir(Int64 SpfRegC860ID)
		{
			if (Ler(SpfRegC860ID) != null)
			{
				using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConn;
					objCommand.Connection.Open();
					try
					{
						objCommand.CommandText = "DELETE FROM [dbo].[SpfRegC860] WHERE [dbo].[SpfRegC860].[ID] = @p_ID";
						objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC860ID;

						// The delete reports success the same way the update does: exactly one
						// affected row means true.
						var result = (int)objCommand.ExecuteNonQuery();
						objCommand.Connection.Close();
						return result == 1 ? true : false;

					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegC860]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
					}
				}
			}
			return false;

		}


		/// <summary>
		/// whereOrder is appended verbatim after a single space, so callers pass whole clauses
		/// including their keywords. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" lists the
		/// children of parent 5 in line order. Passing null returns every row in whatever order the
		/// server chooses.
		/// </summary>
		public static List<SpfRegC860> LerTodos(string whereOrder = null)
		{
			List<SpfRegC860> list = new List<SpfRegC860>();
			DataSet objDataSet = new DataSet();

				using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				using (var objCommand = new SqlCommand())
				{
					objCommand.Connection = objConn;
					objCommand.Connection.Open();
					objCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC860]";

					if(whereOrder != null)
						objCommand.CommandText = objCommand.CommandText + " " + whereOrder;


					var objdataAdapter = new SqlDataAdapter(objCommand);
					objdataAdapter.Fill(objDataSet);
					objCommand.Connection.Close();

					foreach (DataRow objDataRow in objDataSet.Tables[0].Rows)
					{
						list.Add(ParseSpfRegC860(objDataRow));
					}
					return list;
				}
		}

		public static int LerCount()
		{
			using (var objConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (var objCommand = new SqlCommand())
			{
				objCommand.Connection = objConn;
				objCommand.Connection.Open();
				objCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC860]";

				// COUNT(*) returns a SQL int, which is why the boxed result can be cast straight
				// to int.
				var result = (int)objCommand.ExecuteScalar();
				objCommand.Connection.Close();
				return result;
			}
		}
	}
}
