/*
 * Reads and writes the [dbo].[SpfRegB510] table through SpfRegB510 objects, using static methods
 * to insert, fetch by ID, update, delete, list and count. No state is kept between calls: every
 * method opens its own SqlConnection from RegraNegocio.Conexao inside using blocks. Rows loaded by
 * Ler and LerTodos all pass through ParseSpfRegB510. Incluir and Alterar send the same typed
 * parameter set and map null strings to DBNull. Alterar and Excluir first confirm the row with Ler
 * and return false without touching the table when it is absent.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao; 

namespace Persistencia.Calnelio.SpedFiscal
{
	#region [dbo].[SpfRegB510]DAL

	public class SpfRegB510DAL
	{
		#region - Métodos -
		
		/// <summary>
		/// Conversao [dbo].[SpfRegB510] row --> SpfRegB510
		/// </summary>
		public static SpfRegB510 ParseSpfRegB510(DataRow row)
		{
		
			// ID, ID_PAI, LINHA and HASH must be non-NULL, or long.Parse throws. Every text column
			// is read with ToString, so a NULL stored by Incluir comes back as an empty string
			// instead of null, and a reload does not give back exactly what was saved.
			SpfRegB510 _SpfRegB510 = new SpfRegB510
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_PROF = row["IND_PROF"].ToString(),
				IND_ESC = row["IND_ESC"].ToString(),
				IND_SOC = row["IND_SOC"].ToString(),
				CPF = row["CPF"].ToString(),
				NOME = row["NOME"].ToString()};
				
			return _SpfRegB510;
		}
		
		/// <summary>
		/// Incluir em [dbo].[SpfRegB510]
		/// </summary>
		public static long Incluir(SpfRegB510 _SpfRegB510)
		{
			// Each call gets its own connection, released by the using block even when an
			// exception leaves the method.
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					// The connection opens outside the try, so an error while connecting is not
					// wrapped by the catch below.
					myCommand.Connection.Open();
					
					try
					{
						// Comando SQL de inclusão	
						myCommand.CommandText = @"INSERT INTO [dbo].[SpfRegB510]
					(
						[dbo].[SpfRegB510].[ID_PAI],
						[dbo].[SpfRegB510].[LINHA],
						[dbo].[SpfRegB510].[HASH],
						[dbo].[SpfRegB510].[REG],
						[dbo].[SpfRegB510].[IND_PROF],
						[dbo].[SpfRegB510].[IND_ESC],
						[dbo].[SpfRegB510].[IND_SOC],
						[dbo].[SpfRegB510].[CPF],
						[dbo].[SpfRegB510].[NOME]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_PROF,
						@p_IND_ESC,
						@p_IND_SOC,
						@p_CPF,
						@p_NOME
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						// ID is left out of the column list because the database assigns it.
						// CONVERT to bigint in the trailing SELECT makes ExecuteScalar return a
						// boxed long, which the (long) unboxing needs.
						myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.ID_PAI;
						myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.LINHA;
						myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.HASH;
						myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegB510.REG == null) ? System.DBNull.Value : _SpfRegB510.REG;
						// The indicator columns are sized to one character, so a longer value
						// arrives at the server cut to its first character.
						myCommand.Parameters.Add("@p_IND_PROF", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_PROF == null) ? System.DBNull.Value : _SpfRegB510.IND_PROF;
						myCommand.Parameters.Add("@p_IND_ESC", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_ESC == null) ? System.DBNull.Value : _SpfRegB510.IND_ESC;
						myCommand.Parameters.Add("@p_IND_SOC", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_SOC == null) ? System.DBNull.Value : _SpfRegB510.IND_SOC;
						// CPF is limited to 11 characters and NOME to 100. Longer text is cut to
						// that length before it is sent, and a null property is stored as NULL.
						myCommand.Parameters.Add("@p_CPF", System.Data.SqlDbType.NVarChar, 11).Value = (_SpfRegB510.CPF == null) ? System.DBNull.Value : _SpfRegB510.CPF;
						myCommand.Parameters.Add("@p_NOME", System.Data.SqlDbType.NVarChar, 100).Value = (_SpfRegB510.NOME == null) ? System.DBNull.Value : _SpfRegB510.NOME;
						
						// Retorna o ID Gerado no insert
						return (long)myCommand.ExecuteScalar();
					}

					catch (System.Exception objErro)
					{
						// Any error while running the insert becomes a plain Exception carrying
						// the table prefix and the original message text.
						throw new System.Exception("[dbo].[SpfRegB510]DAL - Falha na inclusão no banco. \n" + objErro.Message);
					}			
				}
			}
		}

		/// <summary>
		/// Ler em [dbo].[SpfRegB510]
		/// </summary>
		public static SpfRegB510 Ler(long SpfRegB510ID)
		{
			// This placeholder is overwritten or discarded: the method returns either null or the
			// parsed row.
			SpfRegB510 _SpfRegB510 = new SpfRegB510();
			DataSet ds = new DataSet();
			
			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();						
					
					// Comando SQL 
					myCommand.CommandText = 
					@"SELECT TOP 1 * FROM [dbo].[SpfRegB510] WHERE [dbo].[SpfRegB510].[ID] = @p_ID";
					
					// The ID goes in as a BigInt parameter, and TOP 1 limits the result to a
					// single row.
					myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegB510ID;
					SqlDataAdapter da = new SqlDataAdapter(myCommand);
					da.Fill(ds);
					
					// The connection is closed once the rows are in the DataSet, and parsing works
					// only on that in-memory copy.
					myCommand.Connection.Close();						

					// An unknown ID returns null, which Alterar and Excluir treat as the row not
					// existing.
					if(ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegB510 = ParseSpfRegB510(ds.Tables[0].Rows[0]);

					return _SpfRegB510;
				}
			}	
		}

		/// <summary>
		/// Atualizar em [dbo].[SpfRegB510]
		/// </summary>
		public static bool Alterar(SpfRegB510 _SpfRegB510)
		{
			// Verificar se objeto existe
			if (Ler(_SpfRegB510.ID) != null)
			{	
				// Runs only when Ler found the row. The existence check and the update use two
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
							@"UPDATE [dbo].[SpfRegB510]
					SET
						[dbo].[SpfRegB510].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB510].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB510].[HASH] = @p_HASH,
						[dbo].[SpfRegB510].[REG] = @p_REG,
						[dbo].[SpfRegB510].[IND_PROF] = @p_IND_PROF,
						[dbo].[SpfRegB510].[IND_ESC] = @p_IND_ESC,
						[dbo].[SpfRegB510].[IND_SOC] = @p_IND_SOC,
						[dbo].[SpfRegB510].[CPF] = @p_CPF,
						[dbo].[SpfRegB510].[NOME] = @p_NOME
					WHERE [dbo].[SpfRegB510].[ID] = @p_ID";
							
							// ID is used only in the WHERE clause. All other columns are replaced
							// by the object's values, so a null property clears its column to
							// NULL.
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.ID;
							myCommand.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.ID_PAI;
							myCommand.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.LINHA;
							myCommand.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegB510.HASH;
							myCommand.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = (_SpfRegB510.REG == null) ? System.DBNull.Value : _SpfRegB510.REG;
							myCommand.Parameters.Add("@p_IND_PROF", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_PROF == null) ? System.DBNull.Value : _SpfRegB510.IND_PROF;
							myCommand.Parameters.Add("@p_IND_ESC", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_ESC == null) ? System.DBNull.Value : _SpfRegB510.IND_ESC;
							myCommand.Parameters.Add("@p_IND_SOC", System.Data.SqlDbType.NVarChar, 1).Value = (_SpfRegB510.IND_SOC == null) ? System.DBNull.Value : _SpfRegB510.IND_SOC;
							myCommand.Parameters.Add("@p_CPF", System.Data.SqlDbType.NVarChar, 11).Value = (_SpfRegB510.CPF == null) ? System.DBNull.Value : _SpfRegB510.CPF;
							myCommand.Parameters.Add("@p_NOME", System.Data.SqlDbType.NVarChar, 100).Value = (_SpfRegB510.NOME == null) ? System.DBNull.Value : _SpfRegB510.NOME;
							
							// Retorna true ou false para o sucesso do UPDATE
							int i = myCommand.ExecuteNonQuery();
							// True only when exactly one row was updated. Zero changed rows gives
							// false.
							return i == 1 ? true : false;
						}
						
						catch (System.Exception objErro)
					    {
					        throw new System.Exception("[dbo].[SpfRegB510]DAL - Falha na alteração no banco. \n" + objErro.Message);
					    }		
					}
				}
			}
			// Returned when Ler finds no row for this ID. No UPDATE is sent.
			return false;
		}
				
		/// <summary>
		/// Excluir em [dbo].[SpfRegB510]
		/// </summary>
		public static bool Excluir(long SpfRegB510ID)
		{
			// Verificar se objeto existe
			if (Ler(SpfRegB510ID) != null)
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
							@"DELETE FROM [dbo].[SpfRegB510] WHERE [dbo].[SpfRegB510].[ID] = @p_ID";
								
							// The ID confirmed by Ler selects the row to delete.
							myCommand.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegB510ID;
							
							int i = myCommand.ExecuteNonQuery();
							// The connection is closed explicitly before returning, and the using
							// blocks dispose it afterwards.
							myCommand.Connection.Close();
					
							// Retorna true ou false para o sucesso do DELETE
							return i == 1 ? true : false;
						}
						
						catch (System.Exception objErro)
					    {
					        // A failure in the DELETE is rethrown with the same table prefix as
					        // the other write methods.
					        throw new System.Exception("[dbo].[SpfRegB510]DAL - Falha na alteração no banco. \n" + objErro.Message);
					    }		
					}
				}
			}
			// No row with this ID: the method returns false and sends no DELETE.
			return false;
		}
		
		/// <summary>
		/// Carrega uma lista de [dbo].[SpfRegB510] 
		/// </summary>
		public static List<SpfRegB510> LerTodos(string whereOrder = null)
		{		
			List<SpfRegB510> SpfRegB510List = new List<SpfRegB510>();
			DataSet ds = new DataSet();

			using (SqlConnection myConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand myCommand = new SqlCommand())
				{
					myCommand.Connection = myConnection;
					myCommand.Connection.Open();
					
					// Comando SQL 
					myCommand.CommandText =  @"SELECT * FROM [dbo].[SpfRegB510]";
					
					// The caller's text is appended as-is after one space. For example, "WHERE CPF
					// IS NOT NULL ORDER BY LINHA" follows SELECT * FROM [dbo].[SpfRegB510]. A null
					// value lists every row.
					if(whereOrder != null)
						myCommand.CommandText += ' ' + whereOrder;
						
					SqlDataAdapter da = new SqlDataAdapter(myCommand);
					da.Fill(ds);
					
					myCommand.Connection.Close();						
					
					// Every row passes through ParseSpfRegB510. With no matches the result is an
					// empty list rather than null.
					foreach(DataRow row in ds.Tables[0].Rows)
					{
						SpfRegB510List.Add(ParseSpfRegB510(row));
					}
					
					return SpfRegB510List;
				}
			}
		}
		
		/// <summary>
		/// Conta quantidade de registros [dbo].[SpfRegB510] 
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
					myCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegB510]";
					
					// COUNT(*) comes back as an int, so the cast from the ExecuteScalar object
					// succeeds. All rows of the table are counted.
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
