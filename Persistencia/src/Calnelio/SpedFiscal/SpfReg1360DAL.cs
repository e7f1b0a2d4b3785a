/*
 * Maps rows of dbo.SpfReg1360 to SpfReg1360 objects and back, with static insert, read, update,
 * delete, list and count operations. Each method opens and disposes its own connection from
 * RegraNegocio.Conexao, and every read passes its DataRow through ParseSpfReg1360. Alterar and
 * Excluir call Ler first, on a separate connection. The nullable DAT_APLICACAO is the one column
 * that needs NULL handling in both directions.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1360DAL
	{
		/// <summary>
		/// Reads DAT_APLICACAO only when the column is not NULL and leaves it null otherwise. The
		/// value passes through ToString and DateTime.Parse, both of which use the current culture.
		/// NULL numeric columns throw FormatException, and NULL text becomes an empty string.
		/// </summary>
		public static SpfReg1360 ParseSpfReg1360(DataRow row)
		{
		    DateTime? DAT_APLICACAO;
		    DAT_APLICACAO = null;
		    if(! row.IsNull("DAT_APLICACAO"))
		        DAT_APLICACAO = DateTime.Parse(row["DAT_APLICACAO"].ToString());

			var m = new SpfReg1360
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_LACRE = row["NUM_LACRE"].ToString(),
				DAT_APLICACAO = DAT_APLICACAO,
			};

			return m;
		}

		/// <summary>
		/// Inserts every column except the generated ID and returns the new ID from scope_identity.
		/// The value is converted to bigint so that the (Int64) unboxing succeeds, and the object
		/// passed in is left unchanged.
		/// </summary>
		public static Int64 Incluir(SpfReg1360 _SpfReg1360)
		{
			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();

				try
				{
					q.CommandText = "INSERT INTO [dbo].[SpfReg1360]" +
					"(" +
						"[dbo].[SpfReg1360].[ID_PAI]," +
						"[dbo].[SpfReg1360].[LINHA]," +
						"[dbo].[SpfReg1360].[HASH]," +
						"[dbo].[SpfReg1360].[REG]," +
						"[dbo].[SpfReg1360].[NUM_LACRE]," +
						"[dbo].[SpfReg1360].[DAT_APLICACAO]" +
					")" +
					"VALUES" +
					"(" +
						"@p_ID_PAI," +
						"@p_LINHA," +
						"@p_HASH," +
						"@p_REG," +
						"@p_NUM_LACRE," +
						"@p_DAT_APLICACAO" +
					");" +
					"SELECT CONVERT(bigint, scope_identity())";

					q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1360.ID_PAI;
					q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1360.LINHA;
					q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1360.HASH;
					q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1360.REG ?? (object)DBNull.Value;
					// NUM_LACRE is declared as VarChar(20), and null strings are sent as DBNull.
					q.Parameters.Add("@p_NUM_LACRE", SqlDbType.VarChar, 20).Value = _SpfReg1360.NUM_LACRE ?? (object)DBNull.Value;
					// The nullable date is boxed only when it has a value; otherwise DBNull is
					// sent. SqlDbType.Date keeps the day and drops any time of day.
					q.Parameters.Add("@p_DAT_APLICACAO", SqlDbType.Date).Value = _SpfReg1360.DAT_APLICACAO.HasValue ? (object)_SpfReg1360.DAT_APLICACAO : DBNull.Value;

					object scalar = q.ExecuteScalar();

					return (Int64)scalar;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1360]DAL - Falha na inclusão no banco. \n" + e.Message);
				}
			}
		}


		/// <summary>
		/// Returns null when no row has this ID. Otherwise it parses the single row that TOP 1
		/// allows.
		/// </summary>
		public static SpfReg1360 Ler(Int64 SpfReg1360ID)
		{
			SpfReg1360 m = new SpfReg1360();
			
			DataSet ds = new DataSet();

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1360] WHERE [dbo].[SpfReg1360].[ID] = @p_ID";
				q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1360ID;

				using (SqlDataAdapter adapter = new SqlDataAdapter(q))
				{
					adapter.Fill(ds);
				}
				
				q.Connection.Close();

				if (ds.Tables[0].Rows.Count == 0)
					return null;

				m = ParseSpfReg1360(ds.Tables[0].Rows[0]);
				return m; 
		    }
		}


		/// <summary>
		/// Checks existence through Ler on a separate connection first and returns false if the row
		/// is missing. Otherwise it rewrites every column except ID and reports success only when
		/// exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfReg1360 _SpfReg1360)
		{
			if (Ler(_SpfReg1360.ID) == null)
				return false;

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();

				try
				{
					q.CommandText = "UPDATE [dbo].[SpfReg1360]" +
					" SET " +
						"[dbo].[SpfReg1360].[ID_PAI] = @p_ID_PAI," +
						"[dbo].[SpfReg1360].[LINHA] = @p_LINHA," +
						"[dbo].[SpfReg1360].[HASH] = @p_HASH," +
						"[dbo].[SpfReg1360].[REG] = @p_REG," +
						"[dbo].[SpfReg1360].[NUM_LACRE] = @p_NUM_LACRE," +
						"[dbo].[SpfReg1360].[DAT_APLICACAO] = @p_DAT_APLICACAO" +
					" WHERE [dbo].[SpfReg1360].[ID] = @p_ID";

					q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1360.ID;
					q.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1360.ID_PAI;
					q.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1360.LINHA;
					q.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1360.HASH;
					q.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1360.REG ?? (object)DBNull.Value;
					q.Parameters.Add("@p_NUM_LACRE", SqlDbType.VarChar, 20).Value = _SpfReg1360.NUM_LACRE ?? (object)DBNull.Value;
					q.Parameters.Add("@p_DAT_APLICACAO", SqlDbType.Date).Value = _SpfReg1360.DAT_APLICACAO.HasValue ? (object)_SpfReg1360.DAT_APLICACAO : DBNull.Value;

					var result = q.ExecuteNonQuery();
					return result == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1360]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}
		}


		/// <summary>
		/// Deletes by ID after the same existence check. If the row is removed between the check
		/// and the DELETE, the result is 0 and the method returns false.
		/// </summary>
		public static bool Excluir(Int64 SpfReg1360ID)
		{
			if (!(Ler(SpfReg1360ID) != null))
				return false;

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				try
				{
					q.CommandText = "DELETE FROM [dbo].[SpfReg1360] WHERE [dbo].[SpfReg1360].[ID] = @p_ID";
					q.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1360ID;
		
					var result = q.ExecuteNonQuery();

					q.Connection.Close();
					return result == 1;
				}
				catch (Exception e)
				{
					throw new Exception("[dbo].[SpfReg1360]DAL - Falha na alteração no banco. \n" + e.Message);
				}
			}
		}

		/// <summary>
		/// The text in whereOrder is placed after one space. For example, "ORDER BY LINHA" gives
		/// SELECT * FROM [dbo].[SpfReg1360] ORDER BY LINHA. Each returned row becomes one list
		/// entry.
		/// </summary>
		public static List<SpfReg1360> LerTodos(string whereOrder = null)
		{
			List<SpfReg1360> l = new List<SpfReg1360>();
			DataSet ds = new DataSet();

			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT * FROM [dbo].[SpfReg1360]";
				if (whereOrder != null)
					q.CommandText += " " + whereOrder;

			    using (SqlDataAdapter adapter = new SqlDataAdapter(q))
		        {
					adapter.Fill(ds);
				}
			
				q.Connection.Close();

				foreach (DataRow row in ds.Tables[0].Rows)
				{
					l.Add(ParseSpfReg1360(row));
				}

				return l;
			}
		}


		/// <summary>
		/// Returns the table's total row count with no filter applied.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection connection = new 
				SqlConnection(RegraNegocio.Conexao))
			using (SqlCommand q = new SqlCommand())
			{
				q.Connection = connection;
				q.Connection.Open();
				q.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1360]";

				int count = (int)q.ExecuteScalar();

				q.Connection.Close();
				return count;
			}
		}
	}
}
