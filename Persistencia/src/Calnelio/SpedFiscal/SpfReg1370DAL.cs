/*
 * Maps rows of the [dbo].[SpfReg1370] table to SpfReg1370 objects and back using plain ADO.NET
 * commands on the connection string in RegraNegocio.Conexao. Each method opens and disposes its
 * own connection, so the methods share no state and can be called in any order. Reads fill a
 * DataSet and turn each row into an object through ParseSpfReg1370. Alterar and Excluir first look
 * the row up with Ler and run their command only when it exists. Incluir lets the database assign
 * ID and returns it.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using RegraNegocio = Modelo.Configuracao.RegraNegocio;

namespace Persistencia.Calnelio.SpedFiscal
{
	#region SpfReg1370DAL
	public class SpfReg1370DAL
	{
		/// <summary>
		/// Each numeric column is read through its string form, and DBNull.ToString() gives an
		/// empty string, so a NULL in ID, ID_PAI, LINHA or HASH makes long.Parse throw
		/// FormatException. A NULL text column comes back as "" rather than null.
		/// </summary>
		public static SpfReg1370 ParseSpfReg1370(DataRow row)
		{
			SpfReg1370 m = new SpfReg1370
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_BICO =  row["NUM_BICO"].ToString(),
				COD_ITEM =  row["COD_ITEM"].ToString(),
				NUM_TANQUE =  row["NUM_TANQUE"].ToString(),
			};
			return m;
		}

		/// <summary>
		/// Inserts every property except ID and returns the identity the server generated for the
		/// new row. The ID property of the object passed in is left as it was.
		/// </summary>
		public static long Incluir(SpfReg1370 _SpfReg1370)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				// The connection is opened before the try block, so a failure to connect
    				// reaches the caller unwrapped.
    				cmd.Connection.Open();

					try
					{
						// The batch ends by selecting scope_identity() converted to bigint, so
						// ExecuteScalar yields the new ID as an Int64, which the (long) cast below
						// unboxes directly.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1370]
					(
						[dbo].[SpfReg1370].[ID_PAI],
						[dbo].[SpfReg1370].[LINHA],
						[dbo].[SpfReg1370].[HASH],
						[dbo].[SpfReg1370].[REG],
						[dbo].[SpfReg1370].[NUM_BICO],
						[dbo].[SpfReg1370].[COD_ITEM],
						[dbo].[SpfReg1370].[NUM_TANQUE]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_BICO,
						@p_COD_ITEM,
						@p_NUM_TANQUE
					);
					SELECT CONVERT(bigint, scope_identity())";
    
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1370.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1370.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1370.HASH;
					// A null string is sent as DBNull, so the column stores NULL. The sizes 4, 3,
					// 60 and 3 declare each text parameter's length.
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1370.REG ?? (object)DBNull.Value;;
					cmd.Parameters.Add("@p_NUM_BICO", SqlDbType.VarChar, 3).Value = _SpfReg1370.NUM_BICO ?? (object)DBNull.Value;;
					cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg1370.COD_ITEM ?? (object)DBNull.Value;;
					cmd.Parameters.Add("@p_NUM_TANQUE", SqlDbType.VarChar, 3).Value = _SpfReg1370.NUM_TANQUE ?? (object)DBNull.Value;;

					    
					object insertId = cmd.ExecuteScalar();
					return (long)insertId;
					}
					catch (Exception ex)
					{
						// Any failure inside the try is rethrown as a plain Exception whose
						// message joins the table name with the original message.
						throw new Exception("[dbo].[SpfReg1370]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID. TOP 1 limits the result to at most one row.
		/// </summary>
		public static SpfReg1370 Ler(long SpfReg1370ID)
		{
			SpfReg1370 m = new SpfReg1370();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				cmd.Connection.Open();

					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1370] WHERE [dbo].[SpfReg1370].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1370ID;

					SqlDataAdapter sda = new SqlDataAdapter(cmd);
					sda.Fill(ds);
    
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					m = ParseSpfReg1370(ds.Tables[0].Rows[0]);
	
					return m;
				}
			}
		}

		/// <summary>
		/// Ler runs first on its own connection, and if no row has this ID the method returns false
		/// without sending UPDATE. Otherwise it returns true only when exactly one row was changed.
		/// Exceptions thrown by Ler are outside the try and are not wrapped.
		/// </summary>
		public static bool Alterar(SpfReg1370 _SpfReg1370)
		{
			if (Ler(_SpfReg1370.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand()) 
					{ 
						cmd.Connection = conn;
    					cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1370]
					SET
						[dbo].[SpfReg1370].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1370].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1370].[HASH] = @p_HASH,
						[dbo].[SpfReg1370].[REG] = @p_REG,
						[dbo].[SpfReg1370].[NUM_BICO] = @p_NUM_BICO,
						[dbo].[SpfReg1370].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfReg1370].[NUM_TANQUE] = @p_NUM_TANQUE
					WHERE [dbo].[SpfReg1370].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1370.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1370.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1370.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1370.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1370.REG ?? (object)DBNull.Value;;
							cmd.Parameters.Add("@p_NUM_BICO", SqlDbType.VarChar, 3).Value = _SpfReg1370.NUM_BICO ?? (object)DBNull.Value;;
							cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg1370.COD_ITEM ?? (object)DBNull.Value;;
							cmd.Parameters.Add("@p_NUM_TANQUE", SqlDbType.VarChar, 3).Value = _SpfReg1370.NUM_TANQUE ?? (object)DBNull.Value;;


							int retorno = cmd.ExecuteNonQuery();
							return ((retorno == 1) ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1370]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Follows the same order as Alterar: it returns false when Ler finds no row, and otherwise
		/// true only if DELETE removed exactly one row.
		/// </summary>
		public static bool Excluir(long SpfReg1370ID)
		{
			if (Ler(SpfReg1370ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{

					using (SqlCommand cmd = new SqlCommand()) 
					{
						cmd.Connection = conn;
    					cmd.Connection.Open();

						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg1370] WHERE [dbo].[SpfReg1370].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1370ID;

							int retorno = cmd.ExecuteNonQuery();
							conn.Close();
							return ((retorno == 1) ? true : false);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1370]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after one space, so it must be a complete clause. For
		/// example, "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfReg1370] WHERE
		/// ID_PAI = 7 ORDER BY LINHA. Passing null adds nothing, and no matching rows gives an
		/// empty list.
		/// </summary>
		public static List<SpfReg1370> LerTodos(string whereOrder = null)
		{
			List<SpfReg1370> lista = new List<SpfReg1370>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
    				cmd.Connection.Open();

					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1370]";
					if (whereOrder != null )
						cmd.CommandText += " " + whereOrder; 

					SqlDataAdapter sda = new SqlDataAdapter(cmd);
					sda.Fill(ds);
    
					cmd.Connection.Close();
					foreach (DataRow dr in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfReg1370(dr));
					}

					return lista;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns an SQL int, so the scalar unboxes straight to int. The count always
		/// covers the whole table.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using(SqlCommand cmd = new SqlCommand()) 
				{ 
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1370]";
					int count = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return count;
				}
			}
		}
	}
	#endregion
}
