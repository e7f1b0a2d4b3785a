/*
 * Maps rows of the [dbo].[SpfRegB500] table to SpfRegB500 objects and back, with static methods to
 * insert, read one row by ID, update, delete, list with an optional filter, and count. Each method
 * opens its own SqlConnection from RegraNegocio.Conexao and disposes it when its using block ends,
 * so calls share no connection or state. Reads fill a DataSet and pass each DataRow through
 * ParseSpfRegB500. Writes send every column except ID as typed parameters, and null properties go
 * as DBNull. Alterar and Excluir call Ler first and change the table only when the row exists.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao; 

namespace Persistencia.Calnelio.SpedFiscal
{
	#region [dbo].[SpfRegB500]DAL

	public class SpfRegB500DAL
	{
		#region - Métodos -
		
		/// <summary>
		/// Conversao [dbo].[SpfRegB500] row --> SpfRegB500
		/// </summary>
		public static SpfRegB500 ParseSpfRegB500(DataRow row)
		{
		
			// VL_REC and VL_OR are the only columns here that tolerate NULL: a database NULL stays
			// null, and any other value is turned to text and parsed back with decimal.Parse.
			decimal? _vL_REC = null;
			if(row["VL_REC"] != System.DBNull.Value)
				_vL_REC = decimal.Parse(row["VL_REC"].ToString());
			
			decimal? _vL_OR = null;
			if(row["VL_OR"] != System.DBNull.Value)
				_vL_OR = decimal.Parse(row["VL_OR"].ToString());
			
			// ID, ID_PAI, LINHA and HASH are parsed with no NULL check, so a NULL in any of them
			// makes long.Parse throw. REG and QTD_PROF go through ToString, so a NULL there comes
			// back as an empty string, not null.
			SpfRegB500 _SpfRegB500 = new SpfRegB500
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_REC = _vL_REC,
				QTD_PROF = row["QTD_PROF"].ToString(),
				VL_OR = _vL_OR};
				
			return _SpfRegB500;
		}
		
		/// <summary>
		/// Incluir em [dbo].[SpfRegB500]
		/// </summary>
		public static long Incluir(SpfRegB500 _SpfRegB500)
		{
			// A new connection is made for each call, and the using blocks dispose the command and
			// the connection whether the method returns or throws.
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					// Open runs before the try, so a failure to connect reaches the caller as the
					// provider's own exception, not the wrapped one below.
					myCommand.Connection.Open();
					
					try
					{
						// Comando SQL de inclusão	
						myCommand.CommandText = @"INSERT INTO [dbo].[SpfRegB500]
					(
						[dbo].[SpfRegB500].[ID_PAI],
						[dbo].[SpfRegB500].[LINHA],
						[dbo].[SpfRegB500].[HASH],
						[dbo].[SpfRegB500].[REG],
						[dbo].[SpfRegB500].[VL_REC],
						[dbo].[SpfRegB500].[QTD_PROF],
						[dbo].[SpfRegB500].[VL_OR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_REC,
						@p_QTD_PROF,
						@p_VL_OR
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						// ID is not sent because the table generates it. The trailing SELECT
						// converts scope_identity to bigint, so ExecuteScalar returns a boxed long
						// and the (long) unboxing succeeds.
						myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.ID_PAI;
						myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.LINHA;
						myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.HASH;
						// The size caps the text sent to the server: a REG longer than 4
						// characters arrives cut to its first 4, and QTD_PROF is cut at 255.
						myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegB500.REG == null) ? System.DBNull.Value : _SpfRegB500.REG;
						// An empty nullable decimal is sent as DBNull and stored as NULL, which
						// ParseSpfRegB500 later restores as null.
						myCommand.Parameters.Add("@p_VL_REC", System.Data.SqlDbType.Decimal).Value = (_SpfRegB500.VL_REC == null) ? System.DBNull.Value : _SpfRegB500.VL_REC;
						myCommand.Parameters.Add("@p_QTD_PROF", System.Data.SqlDbType.NVarChar, 255).Value = (_SpfRegB500.QTD_PROF == null) ? System.DBNull.Value : _SpfRegB500.QTD_PROF;
						myCommand.Parameters.Add("@p_VL_OR", System.Data.SqlDbType.Decimal).Value = (_SpfRegB500.VL_OR == null) ? System.DBNull.Value : _SpfRegB500.VL_OR;
						
						// Retorna o ID Gerado no insert
						return (long)myCommand.ExecuteScalar();
					}

					catch (System.Exception objErro)
					{
						// A failure while building or running the insert is rethrown as a plain
						// Exception. Its message is the table prefix followed by the original
						// message text.
						throw new System.Exception("[dbo].[SpfRegB500]DAL - Falha na inclusão no banco. \n" + objErro.Message);
					}			
				}
			}
		}

		/// <summary>
		/// Ler em [dbo].[SpfRegB500]
		/// </summary>
		public static SpfRegB500 Ler(long SpfRegB500ID)
		{
			// This first instance is never returned: the method returns either null or the parsed
			// row.
			SpfRegB500 _SpfRegB500 = new SpfRegB500();
			DataSet ds = new DataSet();
			
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();						
					
					// Comando SQL 
					myCommand.CommandText = 
					@"SELECT TOP 1 * FROM [dbo].[SpfRegB500] WHERE [dbo].[SpfRegB500].[ID] = @p_ID";
					
					// TOP 1 keeps at most one row even if several rows match, and Fill puts the
					// result in the DataSet's first table.
					myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegB500ID;
					SqlDataAdapter da = new SqlDataAdapter(myCommand);
					da.Fill(ds);
					
					// Closing here releases the connection before parsing. The dispose at the end
					// of the using block then finds it already closed.
					myCommand.Connection.Close();						

					// A missing ID returns null, and Alterar and Excluir rely on this as their
					// existence check.
					if(ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegB500 = ParseSpfRegB500(ds.Tables[0].Rows[0]);

					return _SpfRegB500;
				}
			}	
		}

		/// <summary>
		/// Atualizar em [dbo].[SpfRegB500]
		/// </summary>
		public static bool Alterar(SpfRegB500 _SpfRegB500)
		{
			// Verificar se objeto existe
			if (Ler(_SpfRegB500.ID) != null)
			{	
				// This is reached only after Ler found the row. The check and the update run on
				// separate connections.
				using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand myCommand = new SqlCommand())
					{
						myCommand.Connection = myConnection;
						myCommand.Connection.Open();
						
						try
						{
							// Comando SQL de alteração
							myCommand.CommandText = 
							@"UPDATE [dbo].[SpfRegB500]
					SET
						[dbo].[SpfRegB500].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB500].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB500].[HASH] = @p_HASH,
						[dbo].[SpfRegB500].[REG] = @p_REG,
						[dbo].[SpfRegB500].[VL_REC] = @p_VL_REC,
						[dbo].[SpfRegB500].[QTD_PROF] = @p_QTD_PROF,
						[dbo].[SpfRegB500].[VL_OR] = @p_VL_OR
					WHERE [dbo].[SpfRegB500].[ID] = @p_ID";
							
							// ID only picks the row in the WHERE clause. Every other column is
							// overwritten with the object's current values, nulls included.
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.ID;
							myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.ID_PAI;
							myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.LINHA;
							myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegB500.HASH;
							myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegB500.REG == null) ? System.DBNull.Value : _SpfRegB500.REG;
							myCommand.Parameters.Add("@p_VL_REC", System.Data.SqlDbType.Decimal).Value = (_SpfRegB500.VL_REC == null) ? System.DBNull.Value : _SpfRegB500.VL_REC;
							myCommand.Parameters.Add("@p_QTD_PROF", System.Data.SqlDbType.NVarChar, 255).Value = (_SpfRegB500.QTD_PROF == null) ? System.DBNull.Value : _SpfRegB500.QTD_PROF;
							myCommand.Parameters.Add("@p_VL_OR", System.Data.SqlDbType.Decimal).Value = (_SpfRegB500.VL_OR == null) ? System.DBNull.Value : _SpfRegB500.VL_OR;
							
							// Retorna true ou false para o sucesso do UPDATE
							int i = myCommand.ExecuteNonQuery();
							// Returns true only when exactly one row was changed.
							return i == 1 ? true : false;
						}
						
						catch (System.Exception objErro)
					    {
					        throw new System.Exception("[dbo].[SpfRegB500]DAL - Falha na alteração no banco. \n" + objErro.Message);
					    }		
					}
				}
			}
			// Reached when Ler finds no row with this ID. No UPDATE is sent.
			return false;
		}
				
		/// <summary>
		/// Excluir em [dbo].[SpfRegB500]
		/// </summary>
		public static bool Excluir(long SpfRegB500ID)
		{
			// Verificar se objeto existe
			if (Ler(SpfRegB500ID) != null)
			{				
				using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand myCommand = new SqlCommand())
					{
						myCommand.Connection = myConnection;
						myCommand.Connection.Open();
						
						try
						{
							// Comando SQL de exclusão	
							myCommand.CommandText = 
							@"DELETE FROM [dbo].[SpfRegB500] WHERE [dbo].[SpfRegB500].[ID] = @p_ID";
								
							// The same ID that Ler just found selects the row to remove.
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegB500ID;
							
							int i = myCommand.ExecuteNonQuery();
							// The connection is closed before returning, and the using blocks
							// dispose it again on exit.
							myCommand.Connection.Close();
					
							// Retorna true ou false para o sucesso do DELETE
							return i == 1 ? true : false;
						}
						
						catch (System.Exception objErro)
					    {
					        // A failure in the DELETE is wrapped with the same table prefix used
					        // by the other write methods.
					        throw new System.Exception("[dbo].[SpfRegB500]DAL - Falha na alteração no banco. \n" + objErro.Message);
					    }		
					}
				}
			}
			// No row with this ID: returns false without sending a DELETE.
			return false;
		}
		
		/// <summary>
		/// Carrega uma lista de [dbo].[SpfRegB500] 
		/// </summary>
		public static List<SpfRegB500> LerTodos(string whereOrder = null)
		{		
			List<SpfRegB500> SpfRegB500List = new List<SpfRegB500>();
			DataSet ds = new DataSet();

			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					
					// Comando SQL 
					myCommand.CommandText =  @"SELECT * FROM [dbo].[SpfRegB500]";
					
					// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI =
					// 7 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegB500] WHERE ID_PAI = 7
					// ORDER BY LINHA. When it is null, the whole table is read in whatever order
					// the server returns.
					if(whereOrder != null)
						myCommand.CommandText += ' ' + whereOrder;
						
					SqlDataAdapter da = new SqlDataAdapter(myCommand);
					da.Fill(ds);
					
					myCommand.Connection.Close();						
					
					// Each row goes through ParseSpfRegB500. An empty result gives an empty list,
					// never null.
					foreach(DataRow row in ds.Tables[0].Rows)
					{
						SpfRegB500List.Add(ParseSpfRegB500(row));
					}
					
					return SpfRegB500List;
				}
			}
		}
		
		/// <summary>
		/// Conta quantidade de registros [dbo].[SpfRegB500] 
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();					
					
					// Comando SQL 
					myCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegB500]";
					
					// COUNT(*) returns an int, so the direct cast of the ExecuteScalar result
					// works. The count covers the whole table, with no filter.
					int i =(int)myCommand.ExecuteScalar();
					
					myCommand.Connection.Close();
					
					return i;
				}
			}	
		}
		
		#endregion - Métodos -
	}
	#endregion
}
