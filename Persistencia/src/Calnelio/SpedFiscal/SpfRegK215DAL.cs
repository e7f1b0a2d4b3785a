/*
 * Moves SpfRegK215 objects to and from the SpfRegK215 table through static insert, read, update,
 * delete, list and count methods. Each call opens and disposes its own connection from
 * RegraNegocio.Conexao, with no shared transaction. Rows become objects only through
 * ParseSpfRegK215. Updates and deletes check existence with Ler on a separate connection before
 * running.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK215DAL
	{
		/// <summary>
		/// Only QTD_DES is tested with IsNull. A NULL in the four long columns makes Int64.Parse
		/// throw, and a NULL in REG or COD_ITEM_DEST comes back as an empty string. The quantity is
		/// formatted and then parsed back under the current culture.
		/// </summary>
		public static SpfRegK215 ParseSpfRegK215(DataRow row)
		{
			decimal? p_QTD_DES = null;
			if (!row.IsNull("QTD_DES")) p_QTD_DES = Decimal.Parse(row["QTD_DES"].ToString());
			SpfRegK215 obj_SpfRegK215 = new SpfRegK215() { ID = Int64.Parse(row["ID"].ToString()), ID_PAI = Int64.Parse(row["ID_PAI"].ToString()), LINHA = Int64.Parse(row["LINHA"].ToString()), HASH = Int64.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), COD_ITEM_DEST = row["COD_ITEM_DEST"].ToString(), QTD_DES = p_QTD_DES };
			return obj_SpfRegK215;
		}
		/// <summary>
		/// Inserts all fields except ID and returns the identity value produced in the same scope.
		/// CONVERT to bigint is required for the unbox to long to succeed.
		/// </summary>
		public static long Incluir(SpfRegK215 _SpfRegK215)
		{
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				try
				{
					command.CommandText = @"INSERT INTO [dbo].[SpfRegK215]
					(
						[dbo].[SpfRegK215].[ID_PAI],
						[dbo].[SpfRegK215].[LINHA],
						[dbo].[SpfRegK215].[HASH],
						[dbo].[SpfRegK215].[REG],
						[dbo].[SpfRegK215].[COD_ITEM_DEST],
						[dbo].[SpfRegK215].[QTD_DES]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM_DEST,
						@p_QTD_DES
					);
					SELECT CONVERT(bigint, scope_identity())";
					//---------------------------------------------------------------------
					command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK215.ID_PAI;
					command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK215.LINHA;
					command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK215.HASH;
					// The sizes 4 and 60 fix the char parameter lengths, and longer strings are
					// cut to fit. A null value is sent as DBNull.
					command.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegK215.REG != null ? _SpfRegK215.REG : DBNull.Value;
					command.Parameters.Add("@p_COD_ITEM_DEST", SqlDbType.Char, 60).Value = _SpfRegK215.COD_ITEM_DEST != null ? _SpfRegK215.COD_ITEM_DEST : DBNull.Value;
					command.Parameters.Add("@p_QTD_DES", SqlDbType.Decimal).Value = _SpfRegK215.QTD_DES == null ? DBNull.Value : (object)_SpfRegK215.QTD_DES;
					//---------------------------------------------------------------------
					object valorRetorno = command.ExecuteScalar();
					// A NULL identity arrives as DBNull, and this cast then throws into the catch
					// below.
					return (long)valorRetorno;
				}
				catch (Exception ex)
				{
					// Rewraps the error with the table name and the inner message only. The
					// original exception object is dropped.
					throw new Exception("[dbo].[SpfRegK215]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}
		/// <summary>
		/// Uses TOP 1 on the ID filter and returns null when the table has no such row.
		/// </summary>
		public static SpfRegK215 Ler(long SpfRegK215ID)
		{
			SpfRegK215 obj = new SpfRegK215();
			DataSet ds = new DataSet();
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK215] WHERE [dbo].[SpfRegK215].[ID] = @p_ID";
				command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK215ID;
				SqlDataAdapter da = new SqlDataAdapter(command);
				da.Fill(ds);
				command.Connection.Close();
				if (ds.Tables[0].Rows.Count == 0) return null;
				obj = ParseSpfRegK215(ds.Tables[0].Rows[0]);
				return obj;
			}
		}
		/// <summary>
		/// Does nothing and returns false if Ler finds no row for the ID. Otherwise it writes every
		/// column except ID, including NULL for null fields. It returns true only when exactly one
		/// row changed.
		/// </summary>
		public static Boolean Alterar(SpfRegK215 _SpfRegK215)
		{
			if (Ler(_SpfRegK215.ID) != null)
			{
				using (var connection = new SqlConnection(RegraNegocio.Conexao))
				using (var command = new SqlCommand())
				{
					Boolean valorRetorno = false;
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						command.CommandText = @"UPDATE [dbo].[SpfRegK215]
					SET
						[dbo].[SpfRegK215].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK215].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK215].[HASH] = @p_HASH,
						[dbo].[SpfRegK215].[REG] = @p_REG,
						[dbo].[SpfRegK215].[COD_ITEM_DEST] = @p_COD_ITEM_DEST,
						[dbo].[SpfRegK215].[QTD_DES] = @p_QTD_DES
					WHERE [dbo].[SpfRegK215].[ID] = @p_ID";
						//---------------------------------------------------------------------
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK215.ID;
						command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK215.ID_PAI;
						command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK215.LINHA;
						command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK215.HASH;
						command.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegK215.REG != null ? _SpfRegK215.REG : DBNull.Value;
						command.Parameters.Add("@p_COD_ITEM_DEST", SqlDbType.Char, 60).Value = _SpfRegK215.COD_ITEM_DEST != null ? _SpfRegK215.COD_ITEM_DEST : DBNull.Value;
						command.Parameters.Add("@p_QTD_DES", SqlDbType.Decimal).Value = _SpfRegK215.QTD_DES == null ? DBNull.Value : (object)_SpfRegK215.QTD_DES;
						//---------------------------------------------------------------------
						int retorno = command.ExecuteNonQuery();
						valorRetorno = (retorno == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK215]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					return valorRetorno;
				}
			}
			return false;
		}
		/// <summary>
		/// Like Alterar, it checks existence through Ler first. It returns true only when exactly
		/// one row is removed.
		/// </summary>
		public static Boolean Excluir(long SpfRegK215ID)
		{
			if (Ler(SpfRegK215ID) != null)
			{
				using (var connection = new SqlConnection(RegraNegocio.Conexao))
				using (var command = new SqlCommand())
				{
					Boolean valorRetorno = false;
					command.Connection = connection;
					command.Connection.Open();
					try
					{
						command.CommandText = @"DELETE FROM [dbo].[SpfRegK215] WHERE [dbo].[SpfRegK215].[ID] = @p_ID";
						command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK215ID;
						int retorno = command.ExecuteNonQuery();
						command.Connection.Close();
						valorRetorno = (retorno == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegK215]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					return valorRetorno;
				}
			}
			return false;
		}
		/// <summary>
		/// Any whereOrder text is appended raw after the base SELECT, so it must be valid SQL for
		/// this table, such as "ORDER BY LINHA". An empty result gives an empty list.
		/// </summary>
		public static List<SpfRegK215> LerTodos(string whereOrder = null)
		{
			List<SpfRegK215> lst = new List<SpfRegK215>();
			DataSet ds = new DataSet();
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT * FROM [dbo].[SpfRegK215]";
				if (whereOrder != null) command.CommandText += " " + whereOrder;
				SqlDataAdapter da = new SqlDataAdapter(command);
				da.Fill(ds);
				command.Connection.Close();
				foreach (DataRow r in ds.Tables[0].Rows)
				{
					lst.Add(ParseSpfRegK215(r));
				}
				return lst;
			}
		}
		/// <summary>
		/// Counts the whole table. COUNT(*) returns an int, which matches the unbox to int.
		/// </summary>
		public static int LerCount()
		{
			using (var connection = new SqlConnection(RegraNegocio.Conexao))
			using (var command = new SqlCommand())
			{
				command.Connection = connection;
				command.Connection.Open();
				command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK215]";
				int valorRetorno = (int)command.ExecuteScalar();
				command.Connection.Close();
				return valorRetorno;
			}
		}
	}
}
