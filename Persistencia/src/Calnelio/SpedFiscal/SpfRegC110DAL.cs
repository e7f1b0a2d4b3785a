using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	// DAL - Data Access Layer
	public class SpfRegC110DAL
	{
		#region Parse 
		/*
		* Esta Função converte um registro de uma tabela SQL em um objeto em memória
		*/
		public static SpfRegC110 ParseSpfRegC110(DataRow row)
		{
			// Every numeric column is read through ToString and long.Parse, so a NULL in ID,
			// ID_PAI, LINHA or HASH makes long.Parse throw a FormatException. A NULL text column
			// comes back as an empty string, not null.
			SpfRegC110 _SpfRegC110 = new SpfRegC110
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_INF = row["COD_INF"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),
			};
			return _SpfRegC110;
		}
		#endregion

		#region Incluir
		/// <summary>
		/// Returns the identity the database assigned to the new row. The ID on the object is not
		/// sent and is not updated here, so the caller must take the returned value.
		/// </summary>
		public static long Incluir(SpfRegC110 _SpfRegC110)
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
						sqlCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC110]
					(
						[dbo].[SpfRegC110].[ID_PAI],
						[dbo].[SpfRegC110].[LINHA],
						[dbo].[SpfRegC110].[HASH],
						[dbo].[SpfRegC110].[REG],
						[dbo].[SpfRegC110].[COD_INF],
						[dbo].[SpfRegC110].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_INF,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

						sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC110.ID_PAI;
						sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC110.LINHA;
						sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC110.HASH;
						// Char parameters have a fixed size. A value longer than the size is cut
						// to fit when sent, and a shorter value is padded by the char column. For
						// example, "C110" fills all 4 characters.
						var param_REG = sqlCommand.Parameters.Add("@p_REG", SqlDbType.Char, 4);
						param_REG.Value = (_SpfRegC110.REG != null) ? (object)_SpfRegC110.REG : DBNull.Value;
						var param_COD_INF = sqlCommand.Parameters.Add("@p_COD_INF", SqlDbType.Char, 6);
						param_COD_INF.Value = (_SpfRegC110.COD_INF != null) ? (object)_SpfRegC110.COD_INF : DBNull.Value;
						var param_TXT_COMPL = sqlCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255);
						param_TXT_COMPL.Value = (_SpfRegC110.TXT_COMPL != null) ? (object)_SpfRegC110.TXT_COMPL : DBNull.Value;
						
						// scope_identity is converted to bigint in the SQL because it comes back
						// as decimal by default, and the unboxing cast to long below would fail on
						// a decimal.
						var insertedID = sqlCommand.ExecuteScalar();
						return (long)insertedID;
					}
					catch (Exception Falha)
					{
						// Only the message of the inner error is kept. Its type and stack trace
						// are lost to callers that catch this exception.
						throw new Exception("[dbo].[SpfRegC110]DAL - Falha na inclusão no banco. \n" + Falha.Message);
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
		public static SpfRegC110 Ler(long SpfRegC110ID)
		{
			SpfRegC110 _SpfRegC110 = new SpfRegC110(); // Objeto que será retornado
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
					sqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC110] WHERE [dbo].[SpfRegC110].[ID] = @p_ID";
					sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC110ID;

					SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
					sqlAdapter.Fill(dsTabela);
					sqlCommand.Connection.Close();

					// TOP 1 always yields a table, even when it is empty, so Tables[0] is safe to
					// index here. Zero rows is the only case that returns null.
					if (dsTabela.Tables[0].Rows.Count == 0) // Se não houver retorno na consulta retorna null
						return null;
					
					// Atribuição do dado da linha de retortno da consulta para o objeto em memória que será retornado 
					_SpfRegC110 = ParseSpfRegC110(dsTabela.Tables[0].Rows[0]);
					return _SpfRegC110;
				}
			}
        }
		#endregion

		#region Alterar
		/// <summary>
		/// Makes two round trips: Ler checks that the row exists, then the update runs on a new
		/// connection. Returns false when the ID is not found, and true only when exactly one row
		/// was changed.
		/// </summary>
		public static bool Alterar(SpfRegC110 _SpfRegC110)
		{
			if (Ler(_SpfRegC110.ID) != null)
			{
				using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"UPDATE [dbo].[SpfRegC110]
					SET
						[dbo].[SpfRegC110].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC110].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC110].[HASH] = @p_HASH,
						[dbo].[SpfRegC110].[REG] = @p_REG,
						[dbo].[SpfRegC110].[COD_INF] = @p_COD_INF,
						[dbo].[SpfRegC110].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegC110].[ID] = @p_ID";

							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC110.ID;
							sqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC110.ID_PAI;
							sqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC110.LINHA;
							sqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC110.HASH;
							var param_REG = sqlCommand.Parameters.Add("@p_REG", SqlDbType.Char, 4);
							param_REG.Value = (_SpfRegC110.REG != null) ? (object)_SpfRegC110.REG : DBNull.Value;
							var param_COD_INF = sqlCommand.Parameters.Add("@p_COD_INF", SqlDbType.Char, 6);
							param_COD_INF.Value = (_SpfRegC110.COD_INF != null) ? (object)_SpfRegC110.COD_INF : DBNull.Value;
							var param_TXT_COMPL = sqlCommand.Parameters.Add("@p_TXT_COMPL", SqlDbType.Char, 255);
							param_TXT_COMPL.Value = (_SpfRegC110.TXT_COMPL != null) ? (object)_SpfRegC110.TXT_COMPL : DBNull.Value;
							
							int has_updated = sqlCommand.ExecuteNonQuery();
							// The ID column is the key used in Ler and Excluir, so more than one
							// changed row is not expected. Any count other than 1 is reported as
							// false.
							return has_updated == 1 ? true : false;
						}
						catch (Exception Falha)
						{
							throw new Exception("[dbo].[SpfRegC110]DAL - Falha na alteração no banco. \n" + Falha.Message);
						}
					}
				}
			}
			return false;
        }
		#endregion

		#region Excluir
		/// <summary>
		/// Returns false both when the row does not exist and when the delete removes no row. A
		/// delete that fails in the database raises an exception with the same alteration message
		/// as Alterar.
		/// </summary>
		public static bool Excluir(long SpfRegC110ID)
		{
			if (Ler(SpfRegC110ID) != null)
			{
				using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand sqlCommand = new SqlCommand())
					{
						sqlCommand.Connection = sqlConnection;
						sqlCommand.Connection.Open();
						try
						{
							sqlCommand.CommandText = @"DELETE FROM [dbo].[SpfRegC110] WHERE [dbo].[SpfRegC110].[ID] = @p_ID";
							sqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC110ID;
							int has_updated = sqlCommand.ExecuteNonQuery();
							sqlCommand.Connection.Close();
							return has_updated == 1 ? true : false;
						}
						catch (Exception Falha)
						{
							throw new Exception("[dbo].[SpfRegC110]DAL - Falha na alteração no banco. \n" + Falha.Message);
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
		public static List<SpfRegC110> LerTodos(string whereOrder = null)
		{		
			List<SpfRegC110> _SpfRegC110_list = new List<SpfRegC110>(); // Objeto de retorno da função
			DataSet dsTabela = new DataSet(); // Objeto que armazena as várias linhas de retorno da tabela

			using (SqlConnection sqlConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand sqlCommand = new SqlCommand())
				{
					sqlCommand.Connection = sqlConnection;
					sqlCommand.Connection.Open();
					sqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC110]";
			
					if(whereOrder != null)
						sqlCommand.CommandText = sqlCommand.CommandText + " " + whereOrder;
				
					SqlDataAdapter sqlAdapter = new SqlDataAdapter(sqlCommand);
					sqlAdapter.Fill(dsTabela);
					sqlCommand.Connection.Close();
					// Returns an empty list, never null, when no row matches.
					foreach (DataRow row in dsTabela.Tables[0].Rows) // Enquanto houver linha de retorno da consulta, a repete
					{
						_SpfRegC110_list.Add(ParseSpfRegC110(row)); // Atribui a linha atual ao objeto em memória e o adiciona a lista de retorno
					}
					return _SpfRegC110_list;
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
					sqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC110]";
					// COUNT(*) returns int, so the direct cast holds. A table with more than about
					// 2.1 billion rows would need COUNT_BIG and a long.
					int count = (int)sqlCommand.ExecuteScalar();
					sqlCommand.Connection.Close();
					return count;
				}
			}
        }
		#endregion

	}
	
}
