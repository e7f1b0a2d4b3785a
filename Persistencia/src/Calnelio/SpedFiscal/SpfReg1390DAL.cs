/*
 * Reads and writes the [dbo].[SpfReg1390] table through ADO.NET, using the connection string in
 * RegraNegocio.Conexao and converting between rows and SpfReg1390 objects. Each method opens and
 * disposes its own connection, so nothing is shared between calls. Query results are loaded into a
 * DataSet and parsed row by row with ParseSpfReg1390. Alterar and Excluir check with Ler that the
 * row exists before acting. Incluir returns the identity the database assigns.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using RegraNegocio = Modelo.Configuracao.RegraNegocio;

namespace Persistencia.Calnelio.SpedFiscal
{
	#region SpfReg1390DAL
	public class SpfReg1390DAL
	{
		/// <summary>
		/// long.Parse works on the column's string form, so a NULL numeric column (an empty string)
		/// throws FormatException. NULL REG or COD_PROD becomes "" rather than null.
		/// </summary>
		public static SpfReg1390 ParseSpfReg1390(DataRow row)
		{
			SpfReg1390 m = new SpfReg1390
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_PROD =  row["COD_PROD"].ToString(),
			};
			return m;
		}

		/// <summary>
		/// ID is not part of the INSERT, and the new identity is returned without being written
		/// back into the object passed in.
		/// </summary>
		public static long Incluir(SpfReg1390 _SpfReg1390)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				// Opening happens outside the try, so connection errors propagate without the
    				// table-name message.
    				cmd.Connection.Open();

					try
					{
						// The trailing SELECT CONVERT(bigint, scope_identity()) makes
						// ExecuteScalar return the ID of the row just inserted, boxed as Int64,
						// which matches the (long) cast.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1390]
					(
						[dbo].[SpfReg1390].[ID_PAI],
						[dbo].[SpfReg1390].[LINHA],
						[dbo].[SpfReg1390].[HASH],
						[dbo].[SpfReg1390].[REG],
						[dbo].[SpfReg1390].[COD_PROD]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_PROD
					);
					SELECT CONVERT(bigint, scope_identity())";
    
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1390.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1390.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1390.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1390.REG ?? (object)DBNull.Value;;
					// COD_PROD is declared as VarChar of length 2 and REG of length 4. Null values
					// go to the server as DBNull.
					cmd.Parameters.Add("@p_COD_PROD", SqlDbType.VarChar, 2).Value = _SpfReg1390.COD_PROD ?? (object)DBNull.Value;;

					    
					object insertId = cmd.ExecuteScalar();
					return (long)insertId;
					}
					catch (Exception ex)
					{
						// The rethrown Exception carries only the table name plus the original
						// message text.
						throw new Exception("[dbo].[SpfReg1390]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row matches. Otherwise it parses the single row that TOP 1 allows.
		/// </summary>
		public static SpfReg1390 Ler(long SpfReg1390ID)
		{
			SpfReg1390 m = new SpfReg1390();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1390] WHERE [dbo].[SpfReg1390].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1390ID;

					SqlDataAdapter sda = new SqlDataAdapter(cmd);
					sda.Fill(ds);
    
					// The rows are already in the DataSet, so closing here does not affect the
					// parsing below.
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					m = ParseSpfReg1390(ds.Tables[0].Rows[0]);
	
					return m;
				}
			}
		}

		/// <summary>
		/// A missing ID gives false without running UPDATE. The lookup through Ler opens its own
		/// connection, and its exceptions are not caught here. With the row present, the result is
		/// true only when exactly one row was affected.
		/// </summary>
		public static bool Alterar(SpfReg1390 _SpfReg1390)
		{
			if (Ler(_SpfReg1390.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand()) 
					{ 
						cmd.Connection = conn;
    					cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1390]
					SET
						[dbo].[SpfReg1390].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1390].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1390].[HASH] = @p_HASH,
						[dbo].[SpfReg1390].[REG] = @p_REG,
						[dbo].[SpfReg1390].[COD_PROD] = @p_COD_PROD
					WHERE [dbo].[SpfReg1390].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1390.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1390.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1390.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1390.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1390.REG ?? (object)DBNull.Value;;
							cmd.Parameters.Add("@p_COD_PROD", SqlDbType.VarChar, 2).Value = _SpfReg1390.COD_PROD ?? (object)DBNull.Value;;


							int retorno = cmd.ExecuteNonQuery();
							return ((retorno == 1) ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1390]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false if Ler finds no row. Otherwise it returns true only when DELETE reports
		/// exactly one affected row.
		/// </summary>
		public static bool Excluir(long SpfReg1390ID)
		{
			if (Ler(SpfReg1390ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{

					using (SqlCommand cmd = new SqlCommand()) 
					{
						cmd.Connection = conn;
    					cmd.Connection.Open();

						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg1390] WHERE [dbo].[SpfReg1390].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1390ID;

							int retorno = cmd.ExecuteNonQuery();
							conn.Close();
							return ((retorno == 1) ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1390]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// whereOrder is added to the SQL text after a single space exactly as given, for example
		/// "ORDER BY LINHA" or "WHERE ID_PAI = 3". Null leaves the query unfiltered, and an empty
		/// table yields an empty list.
		/// </summary>
		public static List<SpfReg1390> LerTodos(string whereOrder = null)
		{
			List<SpfReg1390> lista = new List<SpfReg1390>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1390]";
					if (whereOrder != null )
						cmd.CommandText += " " + whereOrder; 

					SqlDataAdapter sda = new SqlDataAdapter(cmd);
					sda.Fill(ds);
    
					cmd.Connection.Close();
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfReg1390(dr));
					}

					return lista;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table. SQL Server returns COUNT(*) as int, so the cast unboxes
		/// without conversion.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1390]";
					int count = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
	#endregion
}
