/*
 * Maps rows of the SpfRegK220 table to SpfRegK220 objects and back, with one static method per
 * database operation. ParseSpfRegK220 turns a DataRow into an object and is shared by Ler and
 * LerTodos. Incluir and Alterar bind every column except ID as typed parameters, sending DBNull
 * for null values. Alterar and Excluir first call Ler, so each makes two round trips and returns
 * false without touching the table when the ID is absent. Each method opens its own connection
 * from Modelo.Configuracao.RegraNegocio.Conexao inside using blocks, so no connection or command
 * is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK220DAL
	{
		//--------------------------------------------------------------------------------------------------
		public static SpfRegK220 ParseSpfRegK220(DataRow row) 
		{
			// Only DT_MOV, QTD_ORI and QTD_DEST are read as nullable, so a DBNull in those columns
			// leaves the matching property null.
			DateTime? DT_MOV = null;
			if(!row.IsNull("DT_MOV")) DT_MOV = DateTime.Parse(row["DT_MOV"].ToString());
			decimal? QTD_ORI = null;
			if(!row.IsNull("QTD_ORI")) QTD_ORI = decimal.Parse(row["QTD_ORI"].ToString());
			decimal? QTD_DEST = null;
			if(!row.IsNull("QTD_DEST")) QTD_DEST = decimal.Parse(row["QTD_DEST"].ToString());

			// ID, ID_PAI, LINHA and HASH have no null check, so a DBNull in any of them makes
			// long.Parse throw. Text columns holding DBNull come back as an empty string rather
			// than null, because DBNull.ToString returns an empty string.
			SpfRegK220 spfRegK220Auxiliar = new SpfRegK220
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				DT_MOV = DT_MOV,
				COD_ITEM_ORI = row["COD_ITEM_ORI"].ToString(),
				COD_ITEM_DEST = row["COD_ITEM_DEST"].ToString(),
				QTD_ORI = QTD_ORI,
				QTD_DEST = QTD_DEST,
			};
			return spfRegK220Auxiliar;
		}
		//--------------------------------------------------------------------------------------------------


		//--------------------------------------------------------------------------------------------------
		public static long Incluir(SpfRegK220 _SpfRegK220)
		{
			// The connection is disposed when the using block ends, including when the catch below
			// rethrows.
			using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					try
					{
						// The trailing SELECT returns the identity generated by this INSERT.
						// scope_identity on its own comes back as a decimal, so the CONVERT to
						// bigint is what lets ExecuteScalar yield a boxed long that the (long)
						// cast below accepts.
						sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfRegK220]
					(
						[dbo].[SpfRegK220].[ID_PAI],
						[dbo].[SpfRegK220].[LINHA],
						[dbo].[SpfRegK220].[HASH],
						[dbo].[SpfRegK220].[REG],
						[dbo].[SpfRegK220].[DT_MOV],
						[dbo].[SpfRegK220].[COD_ITEM_ORI],
						[dbo].[SpfRegK220].[COD_ITEM_DEST],
						[dbo].[SpfRegK220].[QTD_ORI],
						[dbo].[SpfRegK220].[QTD_DEST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_MOV,
						@p_COD_ITEM_ORI,
						@p_COD_ITEM_DEST,
						@p_QTD_ORI,
						@p_QTD_DEST
					);
					SELECT CONVERT(bigint, scope_identity())";

						sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK220.ID_PAI;
						sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK220.LINHA;
						sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK220.HASH;
						// Null properties are sent as DBNull.Value, and the (object) cast gives
						// both branches of the conditional a common type. REG is sized at 4
						// characters and the item codes at 60.
						sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK220.REG == null ? DBNull.Value : (object)_SpfRegK220.REG;
						sqlCommand.Parameters.Add("@p_DT_MOV", SqlDbType.Date).Value = _SpfRegK220.DT_MOV == null ? DBNull.Value : (object)_SpfRegK220.DT_MOV;
						sqlCommand.Parameters.Add("@p_COD_ITEM_ORI", SqlDbType.VarChar, 60).Value = _SpfRegK220.COD_ITEM_ORI == null ? DBNull.Value : (object)_SpfRegK220.COD_ITEM_ORI;
						sqlCommand.Parameters.Add("@p_COD_ITEM_DEST", SqlDbType.VarChar, 60).Value = _SpfRegK220.COD_ITEM_DEST == null ? DBNull.Value : (object)_SpfRegK220.COD_ITEM_DEST;
						sqlCommand.Parameters.Add("@p_QTD_ORI", SqlDbType.Decimal).Value = _SpfRegK220.QTD_ORI == null ? DBNull.Value : (object)_SpfRegK220.QTD_ORI;
						sqlCommand.Parameters.Add("@p_QTD_DEST", SqlDbType.Decimal).Value = _SpfRegK220.QTD_DEST == null ? DBNull.Value : (object)_SpfRegK220.QTD_DEST;

						object returnIdentity = sqlCommand.ExecuteScalar();
						return (long)returnIdentity;
					}
					catch (Exception ex)
					{
						// Failures while running the command are rethrown as a plain Exception
						// that keeps only the original message text. A failure in Open comes
						// before the try and propagates without being wrapped.
						throw new Exception("[dbo].[SpfRegK220]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		//--------------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------------
		public static SpfRegK220 Ler(long SpfRegK220ID)
		{
			// This instance is only a placeholder: it is either replaced by the parsed row or the
			// method returns null.
			SpfRegK220 e = new SpfRegK220();
			DataSet dataSet = new DataSet();

			using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					// TOP 1 limits the result to one row, and only that first row is parsed.
					sqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK220] WHERE [dbo].[SpfRegK220].[ID] = @p_ID";

					sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK220ID;

					SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
					// Fill creates the first table even when no row matches, so the count check
					// below is reached on a miss instead of failing on Tables[0].
					sqlDataAdapter.Fill(dataSet);
					sqlCommand.Connection.Close();
					// A missing ID yields null rather than an exception, and Alterar and Excluir
					// use this to decide whether to go on.
					if (dataSet.Tables[0].Rows.Count == 0) return null;

					e = ParseSpfRegK220(dataSet.Tables[0].Rows[0]);
					return e;
				}
                }
		}
		//--------------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------------
		public static bool Alterar(SpfRegK220 _SpfRegK220)
		{
			// The existence check runs on its own connection before the update. If the ID is not
			// found, the method returns false without opening a second connection.
			if (Ler(_SpfRegK220.ID) != null)
			{
				using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"UPDATE [dbo].[SpfRegK220]
					SET
						[dbo].[SpfRegK220].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK220].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK220].[HASH] = @p_HASH,
						[dbo].[SpfRegK220].[REG] = @p_REG,
						[dbo].[SpfRegK220].[DT_MOV] = @p_DT_MOV,
						[dbo].[SpfRegK220].[COD_ITEM_ORI] = @p_COD_ITEM_ORI,
						[dbo].[SpfRegK220].[COD_ITEM_DEST] = @p_COD_ITEM_DEST,
						[dbo].[SpfRegK220].[QTD_ORI] = @p_QTD_ORI,
						[dbo].[SpfRegK220].[QTD_DEST] = @p_QTD_DEST
					WHERE [dbo].[SpfRegK220].[ID] = @p_ID";
							
							// @p_ID only selects the row; ID is not among the SET columns, so an
							// update never changes it.
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK220.ID;
							sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK220.ID_PAI;
							sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK220.LINHA;
							sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK220.HASH;
							sqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK220.REG == null ? DBNull.Value : (object)_SpfRegK220.REG;
							sqlCommand.Parameters.Add("@p_DT_MOV", SqlDbType.Date).Value = _SpfRegK220.DT_MOV == null ? DBNull.Value : (object)_SpfRegK220.DT_MOV;
							sqlCommand.Parameters.Add("@p_COD_ITEM_ORI", SqlDbType.VarChar, 60).Value = _SpfRegK220.COD_ITEM_ORI == null ? DBNull.Value : (object)_SpfRegK220.COD_ITEM_ORI;
							sqlCommand.Parameters.Add("@p_COD_ITEM_DEST", SqlDbType.VarChar, 60).Value = _SpfRegK220.COD_ITEM_DEST == null ? DBNull.Value : (object)_SpfRegK220.COD_ITEM_DEST;
							sqlCommand.Parameters.Add("@p_QTD_ORI", SqlDbType.Decimal).Value = _SpfRegK220.QTD_ORI == null ? DBNull.Value : (object)_SpfRegK220.QTD_ORI;
							sqlCommand.Parameters.Add("@p_QTD_DEST", SqlDbType.Decimal).Value = _SpfRegK220.QTD_DEST == null ? DBNull.Value : (object)_SpfRegK220.QTD_DEST;

							int returnAffectedRows = sqlCommand.ExecuteNonQuery();
							// Returns true only when exactly one row was updated. Zero rows, for
							// example when the row was deleted between the Ler check and this
							// UPDATE, gives false.
							return returnAffectedRows == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK220]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		//--------------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------------
		public static bool Excluir(long SpfRegK220ID)
		{
			// As in Alterar, a missing ID returns false before any DELETE is sent.
			if (Ler(SpfRegK220ID) != null)
			{
                using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
				    using (SqlCommand sqlCommand = new SqlCommand())
				    {
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = "DELETE FROM [dbo].[SpfRegK220] WHERE [dbo].[SpfRegK220].[ID] = @p_ID";

							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK220ID;

							int returnAffectedRows = sqlCommand.ExecuteNonQuery();
							sqlCommand.Connection.Close();
							// Returns true only when exactly one row was deleted.
							return returnAffectedRows == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK220]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
				    }
                }
			}
			return false;
		}
		//--------------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------------
		public static List<SpfRegK220> LerTodos(string whereOrder = null)
		{
			// An empty table yields an empty list, never null.
			List<SpfRegK220> e = new List<SpfRegK220>();
			DataSet dataSet = new DataSet();

			using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					sqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegK220]";
					// whereOrder is appended as-is after a single space, so the caller passes
					// whole clauses such as "WHERE ID_PAI = 5 ORDER BY LINHA". A null value
					// returns every row, in whatever order the server produces.
					if (whereOrder != null) sqlCommand.CommandText = sqlCommand.CommandText + " " + whereOrder;

					SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
					sqlDataAdapter.Fill(dataSet);
					sqlCommand.Connection.Close();

					// Each row goes through ParseSpfRegK220, so a single row with a DBNull in ID,
					// ID_PAI, LINHA or HASH makes the whole call throw.
					foreach (DataRow row in dataSet.Tables[0].Rows)
					{
						e.Add(ParseSpfRegK220(row));
					}
					return e;
				}
                }
		}
		//--------------------------------------------------------------------------------------------------

		//--------------------------------------------------------------------------------------------------
		public static int LerCount()
		{
			using (SqlConnection sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();
					sqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK220]";
					// COUNT(*) returns an SQL int, which ExecuteScalar boxes as Int32 to match the
					// cast. The count covers every row, with no filter.
					int retorno = (int)sqlCommand.ExecuteScalar();
					sqlCommand.Connection.Close();
					return retorno;
				}
			}
		}
		//--------------------------------------------------------------------------------------------------
	}
}
