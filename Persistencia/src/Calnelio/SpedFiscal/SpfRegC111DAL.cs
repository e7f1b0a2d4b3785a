using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	// DAL - Data Access Layer
	public class SpfRegC111DAL
	{
		#region Parse 
		/*
		* Esta Função converte um registro de uma tabela SQL em um objeto em memória
		*/
		public static SpfRegC111 ParseSpfRegC111(DataRow row)
		{
			// Same parsing rules as C110: a NULL numeric column throws, and a NULL text column
			// becomes an empty string.
			SpfRegC111 _SpfRegC111 = new SpfRegC111
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_PROC = row["NUM_PROC"].ToString(),
				IND_PROC = row["IND_PROC"].ToString(),
			};
			return _SpfRegC111;
		}
		#endregion

		#region Incluir
		/// <summary>
		/// Returns the new identity. The parent row must already exist, because ID_PAI is taken as
		/// given.
		/// </summary>
		public static long Incluir(SpfRegC111 _SpfRegC111)
		{
			using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();
					try
					{
						/*
						* Cadastrar sempre o Pai, filhos dependem dele
						* Atenção para os campos obirgatório 
						* HASH é uma flag unica para identificar registro em uma importação
						*/
						sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC111]
					(
						[dbo].[SpfRegC111].[ID_PAI],
						[dbo].[SpfRegC111].[LINHA],
						[dbo].[SpfRegC111].[HASH],
						[dbo].[SpfRegC111].[REG],
						[dbo].[SpfRegC111].[NUM_PROC],
						[dbo].[SpfRegC111].[IND_PROC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_PROC,
						@p_IND_PROC
					);
					SELECT CONVERT(bigint, scope_identity())";

						sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC111.ID_PAI;
						sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC111.LINHA;
						sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC111.HASH;
						var param_REG = sqlCommand.Parameters.Add("@p_REG", SqlDbType.Char, 4);
						param_REG.Value = (_SpfRegC111.REG != null) ? (object)_SpfRegC111.REG : DBNull.Value;
						// NUM_PROC is sent as char(15) and IND_PROC as char(1). Longer values are
						// cut to these sizes when sent.
						var param_NUM_PROC = sqlCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15);
						param_NUM_PROC.Value = (_SpfRegC111.NUM_PROC != null) ? (object)_SpfRegC111.NUM_PROC : DBNull.Value;
						var param_IND_PROC = sqlCommand.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1);
						param_IND_PROC.Value = (_SpfRegC111.IND_PROC != null) ? (object)_SpfRegC111.IND_PROC : DBNull.Value;
						
						// The bigint conversion in the SQL lets the result be unboxed directly to
						// long.
						var insertedID = sqlCommand.ExecuteScalar();
						return (long)insertedID;
					}
					catch (Exception Falha)
					{
						throw new Exception("[dbo].[SpfRegC111]DAL - Falha na inclusão no banco. \n" + Falha.Message);
					}
				}
			}
        }
		#endregion

		#region Ler
		/*
		* Exemplo 1
		* Função que faz uma consulta objetiva e retorna um objeto em memória.
		*/
		public static SpfRegC111 Ler(long SpfRegC111ID)
		{
			SpfRegC111 _SpfRegC111 = new SpfRegC111(); // Objeto que será retornado
			DataSet dsTabela = new DataSet(); // Objeto que armazena a tabela de retorno

			using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					/*
					* Estrutura padrão de execução SQL
					* Abrir conexão
					* Passar comando SQL
					* Adaptar a tabela de retorno
					* Fechar conexão
					*/
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();

					/*
					* Top 1 execução mais rápida, usar nas consultas em que o retorno é previsível
					*/
					sqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC111] WHERE [dbo].[SpfRegC111].[ID] = @p_ID";
					sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC111ID;

					SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
					sqlAdapter.Fill(dsTabela);
					sqlCommand.Connection.Close();

					if (dsTabela.Tables[0].Rows.Count == 0) // Se não houver retorno na consulta retorna null
						return null;
					
					// Atribuição do dado da linha de retortno da consulta para o objeto em memória que será retornado 
					_SpfRegC111 = ParseSpfRegC111(dsTabela.Tables[0].Rows[0]);
					return _SpfRegC111;
				}
			}
        }
		#endregion

		#region Alterar
		/// <summary>
		/// Returns false if the ID is missing or if the update does not change exactly one row.
		/// </summary>
		public static bool Alterar(SpfRegC111 _SpfRegC111)
		{
			if (Ler(_SpfRegC111.ID) != null)
			{
				using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"UPDATE [dbo].[SpfRegC111]
					SET
						[dbo].[SpfRegC111].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC111].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC111].[HASH] = @p_HASH,
						[dbo].[SpfRegC111].[REG] = @p_REG,
						[dbo].[SpfRegC111].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfRegC111].[IND_PROC] = @p_IND_PROC
					WHERE [dbo].[SpfRegC111].[ID] = @p_ID";

							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC111.ID;
							sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC111.ID_PAI;
							sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC111.LINHA;
							sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC111.HASH;
							var param_REG = sqlCommand.Parameters.Add("@p_REG", SqlDbType.Char, 4);
							param_REG.Value = (_SpfRegC111.REG != null) ? (object)_SpfRegC111.REG : DBNull.Value;
							var param_NUM_PROC = sqlCommand.Parameters.Add("@p_NUM_PROC", SqlDbType.Char, 15);
							param_NUM_PROC.Value = (_SpfRegC111.NUM_PROC != null) ? (object)_SpfRegC111.NUM_PROC : DBNull.Value;
							var param_IND_PROC = sqlCommand.Parameters.Add("@p_IND_PROC", SqlDbType.Char, 1);
							param_IND_PROC.Value = (_SpfRegC111.IND_PROC != null) ? (object)_SpfRegC111.IND_PROC : DBNull.Value;
							
							int has_updated = sqlCommand.ExecuteNonQuery();
							return has_updated == 1 ? true : false;
						}
						catch (Exception Falha)
						{
							throw new Exception("[dbo].[SpfRegC111]DAL - Falha na alteração no banco. \n" + Falha.Message);
						}
					}
				}
			}
			return false;
        }
		#endregion

		#region Excluir
		/// <summary>
		/// A missing row returns false without touching the database a second time.
		/// </summary>
		public static bool Excluir(long SpfRegC111ID)
		{
			if (Ler(SpfRegC111ID) != null)
			{
				using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"DELETE FROM [dbo].[SpfRegC111] WHERE [dbo].[SpfRegC111].[ID] = @p_ID";
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC111ID;
							int has_updated = sqlCommand.ExecuteNonQuery();
							sqlCommand.Connection.Close();
							return has_updated == 1 ? true : false;
						}
						catch (Exception Falha)
						{
							throw new Exception("[dbo].[SpfRegC111]DAL - Falha na alteração no banco. \n" + Falha.Message);
						}
					}
				}
			}
			return false;
        }
		#endregion

		#region Ler Todos
		/*
		* Exemplo 2
		* Função que faz uma consulta com a finalidade de listar vários dados, em diversas posições, e retorna uma lista de objetos em memória.
		* A consulta pode ser parametrizável para facilitar futuras ampliações da função
		*/
		public static List<SpfRegC111> LerTodos(string whereOrder = null)
		{		
			List<SpfRegC111> _SpfRegC111_list = new List<SpfRegC111>(); // Objeto de retorno da função
			DataSet dsTabela = new DataSet(); // Objeto que armazena as várias linhas de retorno da tabela

			using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();
					sqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC111]";
			
					if(whereOrder != null)
						sqlCommand.CommandText = sqlCommand.CommandText + " " + whereOrder;
				
					SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
					sqlAdapter.Fill(dsTabela);
					sqlCommand.Connection.Close();
					foreach (DataRow row in dsTabela.Tables[0].Rows) // Enquanto houver linha de retorno da consulta, a repete
					{
						_SpfRegC111_list.Add(ParseSpfRegC111(row)); // Atribui a linha atual ao objeto em memória e o adiciona a lista de retorno
					}
					return _SpfRegC111_list;
				}
			}
        }
		#endregion

		#region LerCount
		public static int LerCount()
		{
			using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();
					sqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC111]";
					// The cast assumes an int result from COUNT(*).
					int count = (int)sqlCommand.ExecuteScalar();
					sqlCommand.Connection.Close();
					return count;
				}
			}
        }
		#endregion

	}
	
}
