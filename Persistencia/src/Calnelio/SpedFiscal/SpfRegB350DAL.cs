/*
 * Maps rows of the SpfRegB350 table in SQL Server to and from SpfRegB350 objects through static
 * methods that insert, read one row by ID, update, delete, list and count. Each method opens its
 * own connection from RegraNegocio.Conexao inside a using block, so calls share no connection or
 * state. Every read goes through ParseSpfRegB350 to turn a DataRow into an object. Alterar and
 * Excluir first call Ler on a separate connection to confirm the row exists, then run their own
 * statement. Incluir and Alterar bind the same fourteen data columns with the same declared
 * lengths.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;


namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegB350DAL
	{
		/// <summary>
		/// Builds one object from a row. ID, ID_PAI, LINHA and HASH go through Int64.Parse of the
		/// column text, so a NULL there yields an empty string and throws FormatException.
		/// </summary>
		public static SpfRegB350 ParseSpfRegB350(DataRow row)
		{    
			decimal? VL_CONT = null;
			// Each decimal column is checked for DBNull first, so a NULL stays null instead of
			// becoming zero. A non-null value such as 12.50 is turned into text and parsed back to
			// 12.50m.
			if (!row.IsNull("VL_CONT"))
				VL_CONT = Decimal.Parse(row["VL_CONT"].ToString());
			decimal? VL_BC_ISS = null;
			if (!row.IsNull("VL_BC_ISS"))
				VL_BC_ISS = Decimal.Parse(row["VL_BC_ISS"].ToString());
			decimal? ALIQ_ISS = null;
			if (!row.IsNull("ALIQ_ISS"))
				ALIQ_ISS = Decimal.Parse(row["ALIQ_ISS"].ToString());
			decimal? VL_ISS = null;
			if (!row.IsNull("VL_ISS"))
				VL_ISS = Decimal.Parse(row["VL_ISS"].ToString());
			// Text columns are read with ToString, and DBNull.ToString() gives an empty string, so
			// a NULL text column arrives as "" rather than null. A later Alterar of the same
			// object then stores "" where NULL was.
			SpfRegB350 retorno = new SpfRegB350
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_CTD = row["COD_CTD"].ToString(),
				CTA_ISS = row["CTA_ISS"].ToString(),
				CTA_COSIF = row["CTA_COSIF"].ToString(),
				QTD_OCOR = row["QTD_OCOR"].ToString(),
				COD_SERV = row["COD_SERV"].ToString(),
				VL_CONT = VL_CONT,
				VL_BC_ISS = VL_BC_ISS,
				ALIQ_ISS = ALIQ_ISS,
				VL_ISS = VL_ISS,
				COD_INF_OBS = row["COD_INF_OBS"].ToString()
			};
			return retorno;
		}  

		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns that new ID. The
		/// object passed in is not updated with it.
		/// </summary>
		public static long Incluir(SpfRegB350 _SpfRegB350)
		{
			// Cria uma conexão e um comando para serem usados
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// Cria o sql de inclusão
					 cmd.CommandText = @"INSERT INTO [dbo].[SpfRegB350]
					(
						[dbo].[SpfRegB350].[ID_PAI],
						[dbo].[SpfRegB350].[LINHA],
						[dbo].[SpfRegB350].[HASH],
						[dbo].[SpfRegB350].[REG],
						[dbo].[SpfRegB350].[COD_CTD],
						[dbo].[SpfRegB350].[CTA_ISS],
						[dbo].[SpfRegB350].[CTA_COSIF],
						[dbo].[SpfRegB350].[QTD_OCOR],
						[dbo].[SpfRegB350].[COD_SERV],
						[dbo].[SpfRegB350].[VL_CONT],
						[dbo].[SpfRegB350].[VL_BC_ISS],
						[dbo].[SpfRegB350].[ALIQ_ISS],
						[dbo].[SpfRegB350].[VL_ISS],
						[dbo].[SpfRegB350].[COD_INF_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_CTD,
						@p_CTA_ISS,
						@p_CTA_COSIF,
						@p_QTD_OCOR,
						@p_COD_SERV,
						@p_VL_CONT,
						@p_VL_BC_ISS,
						@p_ALIQ_ISS,
						@p_VL_ISS,
						@p_COD_INF_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
				
				// Associa os parametros as suas devidas variaveis em C#
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB350.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB350.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB350.HASH;
					// A null string is sent as DBNull so the column stores NULL. The declared
					// lengths (4, 255, 8, 255, 4, 6) are repeated in Alterar, so a size change
					// must be made in both places.
					cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegB350.REG == null) ? (object)DBNull.Value : _SpfRegB350.REG;
					cmd.Parameters.Add("@p_COD_CTD", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.COD_CTD == null) ? (object)DBNull.Value : _SpfRegB350.COD_CTD;
					cmd.Parameters.Add("@p_CTA_ISS", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.CTA_ISS == null) ? (object)DBNull.Value : _SpfRegB350.CTA_ISS;
					cmd.Parameters.Add("@p_CTA_COSIF", SqlDbType.NVarChar, 8).Value = (_SpfRegB350.CTA_COSIF == null) ? (object)DBNull.Value : _SpfRegB350.CTA_COSIF;
					cmd.Parameters.Add("@p_QTD_OCOR", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.QTD_OCOR == null) ? (object)DBNull.Value : _SpfRegB350.QTD_OCOR;
					cmd.Parameters.Add("@p_COD_SERV", SqlDbType.NVarChar, 4).Value = (_SpfRegB350.COD_SERV == null) ? (object)DBNull.Value : _SpfRegB350.COD_SERV;
					// A null decimal is sent as DBNull. No precision or scale is set on these
					// parameters.
					cmd.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value = (_SpfRegB350.VL_CONT == null)? DBNull.Value: _SpfRegB350.VL_CONT;
					cmd.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.VL_BC_ISS == null)? DBNull.Value: _SpfRegB350.VL_BC_ISS;
					cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.ALIQ_ISS == null)? DBNull.Value: _SpfRegB350.ALIQ_ISS;
					cmd.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.VL_ISS == null)? DBNull.Value: _SpfRegB350.VL_ISS;
					cmd.Parameters.Add("@p_COD_INF_OBS", SqlDbType.NVarChar, 6).Value = (_SpfRegB350.COD_INF_OBS == null) ? (object)DBNull.Value : _SpfRegB350.COD_INF_OBS;

					// Only the execution is wrapped. Errors from opening the connection propagate
					// as they are.
					try
					{
						// Executa o comando e obtém o ID do registro inserido
						var x = cmd.ExecuteScalar();
						// SCOPE_IDENTITY() returns a numeric value, and ExecuteScalar would box it
						// as a decimal. The CONVERT to bigint in the SQL makes it a boxed long,
						// which is what this unboxing cast requires.
						return (long)x;
                     }
					catch (Exception ex)
					{
						// The caller receives a new Exception holding only the original message
						// text after a fixed prefix. The original exception is not attached as
						// InnerException.
						throw new Exception("[dbo].[SpfRegB350]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID, otherwise the parsed row. TOP 1 limits the
		/// result to at most one row.
		/// </summary>
		public static SpfRegB350 Ler(long SpfRegB350ID)
		{
			 
			// Cria o objeto de resposta da função
			SpfRegB350 _SpfRegB350 = new SpfRegB350();  
			
			// Cria o DataSet
			DataSet ds = new DataSet();

			// Cria uma conexão e um comando para serem usados
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// Cria o sql
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegB350] WHERE [dbo].[SpfRegB350].[ID] = @p_ID";
      
						// Associa os parametros as suas devidas variaveis em C#
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB350ID; 

						// Query
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					// Fill puts the result in Tables[0]. Because the connection was opened
					// explicitly beforehand, Fill leaves it open, and the next line closes it.
					adapter.Fill(ds);
					cmd.Connection.Close();
					// Varifica se foi encontrado algo com o ObjectId
					if (ds.Tables[0].Rows.Count == 0) return null;
					// Resgata o primeiro objeto retornado na query
					_SpfRegB350 = ParseSpfRegB350(ds.Tables[0].Rows[0]);   
				}
			}
			return _SpfRegB350;
		}

		public static bool Alterar(SpfRegB350 _SpfRegB350)
		{
			// Existence is checked first through Ler. A missing ID returns false without running
			// the UPDATE, and every column except ID is then overwritten with the object's values,
			// nulls included.
			if (Ler(_SpfRegB350.ID) != null)
			{
				// Cria uma conexão e um comando para serem usados
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						// Cria o sql
						cmd.CommandText = @"UPDATE [dbo].[SpfRegB350]
					SET
						[dbo].[SpfRegB350].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegB350].[LINHA] = @p_LINHA,
						[dbo].[SpfRegB350].[HASH] = @p_HASH,
						[dbo].[SpfRegB350].[REG] = @p_REG,
						[dbo].[SpfRegB350].[COD_CTD] = @p_COD_CTD,
						[dbo].[SpfRegB350].[CTA_ISS] = @p_CTA_ISS,
						[dbo].[SpfRegB350].[CTA_COSIF] = @p_CTA_COSIF,
						[dbo].[SpfRegB350].[QTD_OCOR] = @p_QTD_OCOR,
						[dbo].[SpfRegB350].[COD_SERV] = @p_COD_SERV,
						[dbo].[SpfRegB350].[VL_CONT] = @p_VL_CONT,
						[dbo].[SpfRegB350].[VL_BC_ISS] = @p_VL_BC_ISS,
						[dbo].[SpfRegB350].[ALIQ_ISS] = @p_ALIQ_ISS,
						[dbo].[SpfRegB350].[VL_ISS] = @p_VL_ISS,
						[dbo].[SpfRegB350].[COD_INF_OBS] = @p_COD_INF_OBS
					WHERE [dbo].[SpfRegB350].[ID] = @p_ID";
	      
							// Associa os parametros as suas devidas variaveis em C# 
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegB350.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegB350.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegB350.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegB350.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegB350.REG == null)? (object)DBNull.Value: _SpfRegB350.REG;
							cmd.Parameters.Add("@p_COD_CTD", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.COD_CTD == null)? (object)DBNull.Value: _SpfRegB350.COD_CTD;
							cmd.Parameters.Add("@p_CTA_ISS", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.CTA_ISS == null)? (object)DBNull.Value: _SpfRegB350.CTA_ISS;
							cmd.Parameters.Add("@p_CTA_COSIF", SqlDbType.NVarChar, 8).Value = (_SpfRegB350.CTA_COSIF == null)? (object)DBNull.Value: _SpfRegB350.CTA_COSIF;
							cmd.Parameters.Add("@p_QTD_OCOR", SqlDbType.NVarChar, 255).Value = (_SpfRegB350.QTD_OCOR == null)? (object)DBNull.Value: _SpfRegB350.QTD_OCOR;
							cmd.Parameters.Add("@p_COD_SERV", SqlDbType.NVarChar, 4).Value = (_SpfRegB350.COD_SERV == null)? (object)DBNull.Value: _SpfRegB350.COD_SERV;
							cmd.Parameters.Add("@p_VL_CONT", SqlDbType.Decimal).Value = (_SpfRegB350.VL_CONT == null)? DBNull.Value: _SpfRegB350.VL_CONT;
							cmd.Parameters.Add("@p_VL_BC_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.VL_BC_ISS == null)? DBNull.Value: _SpfRegB350.VL_BC_ISS;
							cmd.Parameters.Add("@p_ALIQ_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.ALIQ_ISS == null)? DBNull.Value: _SpfRegB350.ALIQ_ISS;
							cmd.Parameters.Add("@p_VL_ISS", SqlDbType.Decimal).Value = (_SpfRegB350.VL_ISS == null)? DBNull.Value: _SpfRegB350.VL_ISS;
							cmd.Parameters.Add("@p_COD_INF_OBS", SqlDbType.NVarChar, 6).Value = (_SpfRegB350.COD_INF_OBS == null)? (object)DBNull.Value: _SpfRegB350.COD_INF_OBS;

					// ExecuteNonQuery returns the number of affected rows, and only exactly 1
					// counts as success. It returns 0 if the row was deleted between the Ler check
					// and this update, which makes the method return false.
					try
					{
						// Executa o comando e obtém o numeor de linhas alteradas
						int numLinhasAfetadas = (int)cmd.ExecuteNonQuery();
						// Foi alterado
						return (numLinhasAfetadas == 1) ? true : false;	
					}
					catch (Exception ex)
					{
						// Wrapped like Incluir's failure: the message text is kept and the
						// original exception is not chained.
						throw new Exception("[dbo].[SpfRegB350]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					
				}
				}
			}
			// Não foi alterado
			return false;
		}

		/// <summary>
		/// Same flow as Alterar: Ler confirms the row exists, a missing ID returns false without
		/// running the DELETE, and true means exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegB350ID)
		{
			if (Ler(SpfRegB350ID) != null)
			{
				// Cria uma conexão e um comando para serem usados
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						// Cria o sql
						cmd.CommandText = "DELETE FROM [dbo].[SpfRegB350] WHERE [dbo].[SpfRegB350].[ID] = @p_ID";
	      
							// Associa os parametros as suas devidas variaveis em C#
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegB350ID; 

					// The connection is closed before the result is returned. On an exception the
					// using block still disposes it.
					try
					{
						// Executa o comando e obtém o numeor de linhas alteradas
						int numLinhasAfetadas = (int)cmd.ExecuteNonQuery();
						// Fecha a conexão
						cmd.Connection.Close();

						// Foi excluido
						return (numLinhasAfetadas == 1) ? true : false;
					}
					catch (Exception ex)
					{
						throw new Exception("[dbo].[SpfRegB350]DAL - Falha na alteração no banco. \n" + ex.Message);
					}
					
				}
				}
			}
			// Não foi excluido
			return false;
		}

		/// <summary>
		/// Appends whereOrder after a single space, so the caller passes whole clauses with their
		/// keywords. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM
		/// [dbo].[SpfRegB350] WHERE ID_PAI = 5 ORDER BY LINHA". A null returns all rows, and an
		/// empty result gives an empty list, not null.
		/// </summary>
		public static List<SpfRegB350> LerTodos(string whereOrder = null)
		{
			// Cria a lista de resposta
			List<SpfRegB350> resultado = new List<SpfRegB350>();
			// Cria o dataset
			DataSet ds = new DataSet();

			// Cria uma conexão e um comando para serem usados
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// Cria o sql
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegB350]";
					if(whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					// Query
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();

					// Associa cada DataRow a um objeto da lista
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						// Each row goes through ParseSpfRegB350, so a NULL in ID, ID_PAI, LINHA or
						// HASH in any row makes the whole call throw.
						resultado.Add(ParseSpfRegB350(row));
					}
				}
			}
			return resultado;
		}

		/// <summary>
		/// Counts every row in the table with no filter. COUNT(*) yields an int, which matches the
		/// unboxing cast.
		/// </summary>
		public static int LerCount()
		{

			// Cria a variável de resposta
			int resultado = 0;

			// Cria uma conexão e um comando para serem usados
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					// Cria o sql
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegB350]";
					
					// Query
					 resultado = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					 
				}
			}
			return resultado;
		}
	}
}
