using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	//Nome do modelo: SpfRegC370 
	//Nome do campo ID: ID 
	//Nome tabela: SpfRegC370 
	//Documentar: SIM   
	//Incluindo buscar todos: SIM   
	//Incluindo buscar todos com paginação: NÃO   
	//Incluindo incluir: SIM   
	//Incluindo leitura: SIM   
	//Incluindo alteração: SIM   
	//Incluindo exclusão: SIM   
	//Incluindo contar: SIM   
	public class SpfRegC370DAL
	{
		/// <summary>
		/// Método para popular a classe SpfRegC370 com os dados do dataset passado como parâmetro.
		/// ParseSpfRegC370 popula um objeto SpfRegC370 com os dados contidos no DataSet passado como parâmetro.
		/// </summary>
		/// <param name="row">DataRow contendo os dados que desejamos popular o SpfRegC370.</param>
		/// <returns>Retorna os dados do DataRow passado como parâmetro no SpfRegC370.</returns>
		public static SpfRegC370 ParseSpfRegC370(DataRow row)
		{
			// A NULL decimal column stays null. A non-null value is turned into a string and
			// parsed back, both in the current culture, so it comes back as the same number.
			decimal? QTD = null; if(!row.IsNull("QTD")) QTD = decimal.Parse(row["QTD"].ToString());
			decimal? VL_ITEM = null; if(!row.IsNull("VL_ITEM")) VL_ITEM = decimal.Parse(row["VL_ITEM"].ToString());
			decimal? VL_DESC = null; if(!row.IsNull("VL_DESC")) VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			// ID, ID_PAI, LINHA and HASH must be non-null, or long.Parse throws. A NULL text
			// column becomes an empty string, not null, so reading a row and saving it again
			// writes empty strings where NULLs were.
			SpfRegC370 _SpfRegC370 = new SpfRegC370()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = (row["REG"].ToString()),
				NUM_ITEM = (row["NUM_ITEM"].ToString()),
				COD_ITEM = (row["COD_ITEM"].ToString()),
				QTD = QTD,
				UNID = (row["UNID"].ToString()),
				VL_ITEM = VL_ITEM,
				VL_DESC = VL_DESC,
			}; 
		
			return _SpfRegC370;
		}

		/// <summary>
		/// Método insere o objeto SpfRegC370 no banco.
		/// </summary>
		/// <param name="_SpfRegC370">Objeto de SpfRegC370 que será salva no banco de dados.</param>
		/// <returns>Retorna o ID do SpfRegC370 inserido.</returns>
		public static long Incluir(SpfRegC370 _SpfRegC370) 
		{ 
			// Each call opens its own connection, and the using block closes it even if the
			// command fails.
			using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{	
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn; 
					cmd.Connection.Open();
					try
					{				
						// ID is left out because the database assigns it. SCOPE_IDENTITY runs in
						// the same batch, so it returns the key from this insert and not from a
						// trigger. CONVERT to bigint makes the scalar a long, so the cast below
						// works. Without it the value comes back as a decimal and the cast throws
						// InvalidCastException.
						cmd.CommandText =
						@"INSERT INTO [dbo].[SpfRegC370]
					(
						[dbo].[SpfRegC370].[ID_PAI],
						[dbo].[SpfRegC370].[LINHA],
						[dbo].[SpfRegC370].[HASH],
						[dbo].[SpfRegC370].[REG],
						[dbo].[SpfRegC370].[NUM_ITEM],
						[dbo].[SpfRegC370].[COD_ITEM],
						[dbo].[SpfRegC370].[QTD],
						[dbo].[SpfRegC370].[UNID],
						[dbo].[SpfRegC370].[VL_ITEM],
						[dbo].[SpfRegC370].[VL_DESC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_ITEM,
						@p_COD_ITEM,
						@p_QTD,
						@p_UNID,
						@p_VL_ITEM,
						@p_VL_DESC
					);
					SELECT CONVERT(bigint, scope_identity())";
						// ID_PAI, LINHA and HASH are non-nullable, so they are always sent. Null
						// text and null decimals are sent as DBNull, which stores NULL.
						cmd.Parameters.Add("@p_ID_PAI",SqlDbType.BigInt).Value = _SpfRegC370.ID_PAI;
						cmd.Parameters.Add("@p_LINHA",SqlDbType.BigInt).Value = _SpfRegC370.LINHA;
						cmd.Parameters.Add("@p_HASH",SqlDbType.BigInt).Value = _SpfRegC370.HASH;
						cmd.Parameters.Add("@p_REG",SqlDbType.VarChar, 4).Value = (_SpfRegC370.REG == null ? (object)DBNull.Value : _SpfRegC370.REG); 
						cmd.Parameters.Add("@p_NUM_ITEM",SqlDbType.VarChar, 3).Value = (_SpfRegC370.NUM_ITEM == null ? (object)DBNull.Value : _SpfRegC370.NUM_ITEM); 
						cmd.Parameters.Add("@p_COD_ITEM",SqlDbType.VarChar, 60).Value = (_SpfRegC370.COD_ITEM == null ? (object)DBNull.Value : _SpfRegC370.COD_ITEM); 
						cmd.Parameters.Add("@p_QTD",SqlDbType.Decimal).Value = (!_SpfRegC370.QTD.HasValue ? DBNull.Value : (object)_SpfRegC370.QTD);
						cmd.Parameters.Add("@p_UNID",SqlDbType.VarChar, 6).Value = (_SpfRegC370.UNID == null ? (object)DBNull.Value : _SpfRegC370.UNID); 
						cmd.Parameters.Add("@p_VL_ITEM",SqlDbType.Decimal).Value = (!_SpfRegC370.VL_ITEM.HasValue ? DBNull.Value : (object)_SpfRegC370.VL_ITEM);
						cmd.Parameters.Add("@p_VL_DESC",SqlDbType.Decimal).Value = (!_SpfRegC370.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC370.VL_DESC);
						object retorno = cmd.ExecuteScalar();
						return (long)retorno;
					}
					catch(Exception erro)
					{
						// Any failure reaches callers as a plain Exception. Only the original
						// message is kept, behind a table prefix.
						throw new Exception("[dbo].[SpfRegC370]DAL - Falha na inclusão no banco. \n" + erro.Message);
					}
				}
			}
		} 
		
		/// <summary>
		/// Método lê os dados do SpfRegC370 informado como parâmetro.
		/// </summary>
		/// <param name="SpfRegC370ID">ID do SpfRegC370 que desejamos trazer do banco de dados.</param>
		/// <returns>Retorna um objeto SpfRegC370 com os dados de SpfRegC370 selecionado.</returns>
		public static SpfRegC370 Ler(long SpfRegC370ID) 
		{ 
			// Returns null, not an empty object, when no row has this ID.
			SpfRegC370 _SpfRegC370 = new SpfRegC370(); 
			DataSet ds = new DataSet();
			using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn; 
					cmd.Connection.Open();
					// TOP 1 means only the first matching row is parsed.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC370] WHERE [dbo].[SpfRegC370].[ID] = @p_ID"; 
					cmd.Parameters.Add("@p_ID",SqlDbType.BigInt).Value = SpfRegC370ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close(); 
					if(ds.Tables[0].Rows.Count == 0) 
						return null; 
					_SpfRegC370 = ParseSpfRegC370(ds.Tables[0].Rows[0]); 
					return _SpfRegC370; 
				}
			} 
		} 
		
		/// <summary>
		/// Método que altera o objeto SpfRegC370 informado como parâmetro.
		/// </summary>
		/// <param name="_SpfRegC370">Objeto de SpfRegC370 que será alterado.</param>
		/// <returns>Retorna true se alterado com sucesso e false caso contrário.</returns>
		public static bool Alterar(SpfRegC370 _SpfRegC370) 
		{ 
			// This existence check runs on its own connection before the UPDATE opens another. A
			// missing ID returns false without running the UPDATE.
			if(Ler(_SpfRegC370.ID) != null)
			{
				using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{	
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn; 
						cmd.Connection.Open();
						try
						{				
							cmd.CommandText =
							@"UPDATE [dbo].[SpfRegC370]
					SET
						[dbo].[SpfRegC370].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC370].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC370].[HASH] = @p_HASH,
						[dbo].[SpfRegC370].[REG] = @p_REG,
						[dbo].[SpfRegC370].[NUM_ITEM] = @p_NUM_ITEM,
						[dbo].[SpfRegC370].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegC370].[QTD] = @p_QTD,
						[dbo].[SpfRegC370].[UNID] = @p_UNID,
						[dbo].[SpfRegC370].[VL_ITEM] = @p_VL_ITEM,
						[dbo].[SpfRegC370].[VL_DESC] = @p_VL_DESC
					WHERE [dbo].[SpfRegC370].[ID] = @p_ID";
							
							// Every column is overwritten. Properties left null on the object
							// clear the stored values.
							cmd.Parameters.Add("@p_ID",SqlDbType.BigInt).Value = _SpfRegC370.ID;
							cmd.Parameters.Add("@p_ID_PAI",SqlDbType.BigInt).Value = _SpfRegC370.ID_PAI;
							cmd.Parameters.Add("@p_LINHA",SqlDbType.BigInt).Value = _SpfRegC370.LINHA;
							cmd.Parameters.Add("@p_HASH",SqlDbType.BigInt).Value = _SpfRegC370.HASH;
							cmd.Parameters.Add("@p_REG",SqlDbType.VarChar, 4).Value = (_SpfRegC370.REG == null ? (object)DBNull.Value : _SpfRegC370.REG); 
							cmd.Parameters.Add("@p_NUM_ITEM",SqlDbType.VarChar, 3).Value = (_SpfRegC370.NUM_ITEM == null ? (object)DBNull.Value : _SpfRegC370.NUM_ITEM); 
							cmd.Parameters.Add("@p_COD_ITEM",SqlDbType.VarChar, 60).Value = (_SpfRegC370.COD_ITEM == null ? (object)DBNull.Value : _SpfRegC370.COD_ITEM); 
							cmd.Parameters.Add("@p_QTD",SqlDbType.Decimal).Value = (!_SpfRegC370.QTD.HasValue ? DBNull.Value : (object)_SpfRegC370.QTD);
							cmd.Parameters.Add("@p_UNID",SqlDbType.VarChar, 6).Value = (_SpfRegC370.UNID == null ? (object)DBNull.Value : _SpfRegC370.UNID); 
							cmd.Parameters.Add("@p_VL_ITEM",SqlDbType.Decimal).Value = (!_SpfRegC370.VL_ITEM.HasValue ? DBNull.Value : (object)_SpfRegC370.VL_ITEM);
							cmd.Parameters.Add("@p_VL_DESC",SqlDbType.Decimal).Value = (!_SpfRegC370.VL_DESC.HasValue ? DBNull.Value : (object)_SpfRegC370.VL_DESC);
							int retorno = cmd.ExecuteNonQuery();
							// Returns true only when exactly one row was changed.
							return (retorno == 1 ? true : false);
						}
						catch(Exception erro)
						{
							throw new Exception("[dbo].[SpfRegC370]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			return false;
		} 
		
		/// <summary>
		/// Método exclui do SpfRegC370 com o ID passado como parâmetro.
		/// </summary>
		/// <param name="SpfRegC370ID">ID do SpfRegC370 que será excluído.</param>
		/// <returns>Retorna true se excluído com sucesso e false caso contrário.</returns>
		public static bool Excluir(long SpfRegC370ID) 
		{ 
			// A missing ID returns false without running the DELETE.
			if(Ler(SpfRegC370ID) != null)
			{
				using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{	
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn; 
						cmd.Connection.Open();
						try
						{										
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegC370] WHERE [dbo].[SpfRegC370].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID",SqlDbType.BigInt).Value = SpfRegC370ID;
							int retorno = cmd.ExecuteNonQuery();
							cmd.Connection.Close(); 
							return (retorno == 1 ? true : false);
						}
						catch(Exception erro)
						{
							throw new Exception("[dbo].[SpfRegC370]DAL - Falha na alteração no banco. \n" + erro.Message);
						}
					}
				}
			}
			return false;
		} 
		
		/// <summary>
		/// Método que traz uma lista com todos os SpfRegC370 que estão cadastrados no banco.
		/// </summary>
		/// <param name="whereOrder">Filtrar para consulta na tabela.</param>
		/// <returns>Retorna um lista de SpfRegC370.</returns>
		public static List<SpfRegC370> LerTodos(string whereOrder = null) 
		{ 
			// With an empty table this returns an empty list, never null.
			List<SpfRegC370> Lista = new List<SpfRegC370>();
			DataSet ds = new DataSet();
			using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn; 
					cmd.Connection.Open();				
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC370]";
					// whereOrder is appended as raw SQL text after one space, so it must be a
					// complete clause, for example "WHERE ID_PAI = 5 ORDER BY LINHA". Null means
					// all rows, in no guaranteed order.
					if(whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close(); 
		
					foreach (DataRow row in ds.Tables[0].Rows) 
					{ 
						Lista.Add(ParseSpfRegC370(row)); 
					}
					return Lista; 
				}
			} 
		}
		
		/// <summary>
		/// Método auxiliar que contar quantos SpfRegC370 existem cadastrados no banco.
		/// </summary>
		/// <returns>Retorna a quantidade de SpfRegC370 cadastrados no banco.</returns>
		public static int LerCount()
		{
			using(SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn; 
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC370]";
					// COUNT(*) returns an int, so the cast matches the scalar type.
					int contar = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return contar;
				}
			}
		}
	} 
}
