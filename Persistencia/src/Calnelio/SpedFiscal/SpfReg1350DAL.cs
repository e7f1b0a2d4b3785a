/*
 * Maps rows of the dbo.SpfReg1350 table to SpfReg1350 objects and back, with static insert, read,
 * update, delete, list and count operations. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it through using blocks, so no connection or transaction is
 * shared between calls. Reads fill a DataSet and pass each DataRow through ParseSpfReg1350.
 * Alterar and Excluir first call Ler on a separate connection to confirm the row exists. Insert,
 * update and delete wrap database errors in a new Exception whose message is a table-named prefix
 * followed by the original message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1350DAL
	{
		/// <summary>
		/// Converts one result row into an SpfReg1350. Numeric columns go through ToString and
		/// Int64.Parse, so a NULL in ID, ID_PAI, LINHA or HASH becomes an empty string and throws
		/// FormatException. NULL text columns come back as empty strings rather than null.
		/// </summary>
		public static SpfReg1350 ParseSpfReg1350(DataRow row)
		{
			var m = new SpfReg1350
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				SERIE = row["SERIE"].ToString(),
				FABRICANTE = row["FABRICANTE"].ToString(),
				MODELO = row["MODELO"].ToString(),
				TIPO_MEDICAO = row["TIPO_MEDICAO"].ToString(),
			};

			return m;
		}

		/// <summary>
		/// Inserts every column except ID, which the table generates, and returns the new ID. The
		/// object passed in is not updated with that ID.
		/// </summary>
		public static Int64 Incluir(SpfReg1350 _SpfReg1350)
		{
			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				// The connection is opened outside the try, so a failure to connect reaches the
				// caller unwrapped.
				q.Connection.Open();

				try
				{
					// The INSERT and the SELECT run as one batch. scope_identity is converted to
					// bigint because it otherwise returns a numeric value, which the (Int64)
					// unboxing below would reject.
					q.CommandText = "INSERT INTO [dbo].[SpfReg1350]" +
					"(" +
						"[dbo].[SpfReg1350].[ID_PAI]," +
						"[dbo].[SpfReg1350].[LINHA]," +
						"[dbo].[SpfReg1350].[HASH]," +
						"[dbo].[SpfReg1350].[REG]," +
						"[dbo].[SpfReg1350].[SERIE]," +
						"[dbo].[SpfReg1350].[FABRICANTE]," +
						"[dbo].[SpfReg1350].[MODELO]," +
						"[dbo].[SpfReg1350].[TIPO_MEDICAO]" +
					")" +
					"VALUES" +
					"(" +
						"@p_ID_PAI," +
						"@p_LINHA," +
						"@p_HASH," +
						"@p_REG," +
						"@p_SERIE," +
						"@p_FABRICANTE," +
						"@p_MODELO," +
						"@p_TIPO_MEDICAO" +
					");" +
					"SELECT CONVERT(bigint, scope_identity())";

					q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1350.ID_PAI;
					q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1350.LINHA;
					q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1350.HASH;
					// Null strings are sent as DBNull so the column stores NULL. The VarChar sizes
					// 4, 255, 60, 255 and 1 set each parameter's declared length.
					q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1350.REG ?? (object)DBNull.Value;
					q.Parameters.Add("@p_SERIE", SqlDbType.VarChar, 255).Value = _SpfReg1350.SERIE ?? (object)DBNull.Value;
					q.Parameters.Add("@p_FABRICANTE", SqlDbType.VarChar, 60).Value = _SpfReg1350.FABRICANTE ?? (object)DBNull.Value;
					q.Parameters.Add("@p_MODELO", SqlDbType.VarChar, 255).Value = _SpfReg1350.MODELO ?? (object)DBNull.Value;
					q.Parameters.Add("@p_TIPO_MEDICAO", SqlDbType.VarChar, 1).Value = _SpfReg1350.TIPO_MEDICAO ?? (object)DBNull.Value;

					object scalar = q.ExecuteScalar();

					return (Int64)scalar;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1350]DAL - Falha na inclusão no banco. \n" + e.Message);
				}
			}
		}


		/// <summary>
		/// Returns the row whose ID matches, or null when none does. TOP 1 caps the result at a
		/// single row.
		/// </summary>
		public static SpfReg1350 Ler(Int64 SpfReg1350ID)
		{
			SpfReg1350 m = new SpfReg1350();
			
			DataSet ds = new DataSet();

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1350] WHERE [dbo].[SpfReg1350].[ID] = @p_ID";
				q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1350ID;

				using (SqlDataAdapter adapter = new SqlDataAdapter(q))
				{
					adapter.Fill(ds);
				}
				
				q.Connection.Close();

				if (ds.Tables[0].Rows.Count == 0)
					return null;

				m = ParseSpfReg1350(ds.Tables[0].Rows[0]);
				return m; 
		    }
		}


		/// <summary>
		/// Returns false without touching the table when Ler finds no row with this ID. Otherwise
		/// it overwrites every column except ID and returns true only when exactly one row was
		/// affected.
		/// </summary>
		public static bool Alterar(SpfReg1350 _SpfReg1350)
		{
			if (Ler(_SpfReg1350.ID) == null)
				return false;

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();

				try
				{
					q.CommandText = "UPDATE [dbo].[SpfReg1350]" +
					" SET " +
						"[dbo].[SpfReg1350].[ID_PAI] = @p_ID_PAI," +
						"[dbo].[SpfReg1350].[LINHA] = @p_LINHA," +
						"[dbo].[SpfReg1350].[HASH] = @p_HASH," +
						"[dbo].[SpfReg1350].[REG] = @p_REG," +
						"[dbo].[SpfReg1350].[SERIE] = @p_SERIE," +
						"[dbo].[SpfReg1350].[FABRICANTE] = @p_FABRICANTE," +
						"[dbo].[SpfReg1350].[MODELO] = @p_MODELO," +
						"[dbo].[SpfReg1350].[TIPO_MEDICAO] = @p_TIPO_MEDICAO" +
					" WHERE [dbo].[SpfReg1350].[ID] = @p_ID";

					q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1350.ID;
					q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1350.ID_PAI;
					q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1350.LINHA;
					q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1350.HASH;
					q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1350.REG ?? (object)DBNull.Value;
					q.Parameters.Add("@p_SERIE", SqlDbType.VarChar, 255).Value = _SpfReg1350.SERIE ?? (object)DBNull.Value;
					q.Parameters.Add("@p_FABRICANTE", SqlDbType.VarChar, 60).Value = _SpfReg1350.FABRICANTE ?? (object)DBNull.Value;
					q.Parameters.Add("@p_MODELO", SqlDbType.VarChar, 255).Value = _SpfReg1350.MODELO ?? (object)DBNull.Value;
					q.Parameters.Add("@p_TIPO_MEDICAO", SqlDbType.VarChar, 1).Value = _SpfReg1350.TIPO_MEDICAO ?? (object)DBNull.Value;

					var result = q.ExecuteNonQuery();
					return result == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1350]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}
		}


		/// <summary>
		/// Uses the same existence check as Alterar, then deletes by ID. A result of true means
		/// exactly one row was removed.
		/// </summary>
		public static bool Excluir(Int64 SpfReg1350ID)
		{
			if (!(Ler(SpfReg1350ID) != null))
				return false;

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				try
				{
					q.CommandText = "DELETE FROM [dbo].[SpfReg1350] WHERE [dbo].[SpfReg1350].[ID] = @p_ID";
					q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1350ID;
		
					var result = q.ExecuteNonQuery();

					q.Connection.Close();
					return result == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1350]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}
		}

		/// <summary>
		/// whereOrder is appended after a single space. For example, "WHERE ID_PAI = 7 ORDER BY
		/// LINHA" gives SELECT * FROM [dbo].[SpfReg1350] WHERE ID_PAI = 7 ORDER BY LINHA. Passing
		/// null selects all rows in no guaranteed order, and when nothing matches the method
		/// returns an empty list.
		/// </summary>
		public static List<SpfReg1350> LerTodos(string whereOrder = null)
		{
			List<SpfReg1350> l = new List<SpfReg1350>();
			DataSet ds = new DataSet();

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT * FROM [dbo].[SpfReg1350]";
				if (whereOrder != null)
					q.CommandText += " " + whereOrder;

			    using (SqlDataAdapter adapter = new SqlDataAdapter(q))
		        {
					adapter.Fill(ds);
				}
			
				q.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					l.Add(ParseSpfReg1350(row));
				}

				return l;
			}
		}


		/// <summary>
		/// COUNT(*) returns an int in SQL Server, which is why the scalar is unboxed directly to
		/// int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1350]";

				int count = (int)q.ExecuteScalar();

				q.Connection.Close();
				return count;
			}
		}
	}
}
