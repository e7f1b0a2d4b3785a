/*
 * Maps SpfRegC001 objects to and from the [dbo].[SpfRegC001] table. Every method opens its own
 * connection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks,
 * so no connection or transaction is shared between calls. Reads fill a DataSet and turn each row
 * into an object with ParseSpfRegC001. Alterar and Excluir first call Ler to check the ID exists,
 * then act on a second connection. No call order is needed between methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC001DAL
	{
		/// <summary>
		/// Numeric columns go through ToString and Int64.Parse, so a NULL in ID, ID_PAI, LINHA or
		/// HASH becomes "" and throws FormatException. A NULL in REG or IND_MOV comes back as an
		/// empty string, not null.
		/// </summary>
		public static SpfRegC001 ParseSpfRegC001(DataRow row)
		{
		  	SpfRegC001 m = new SpfRegC001 {
		  		ID = Int64.Parse(row["ID"].ToString()),
		  		ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
		  		LINHA = Int64.Parse(row["LINHA"].ToString()),
		  		HASH = Int64.Parse(row["HASH"].ToString()),
		  		REG = row["REG"].ToString(),
		  		IND_MOV = row["IND_MOV"].ToString()
		  	};
			return m;
		}
	  
		///<Summary>
		///DAO método para inclusão
		///</Summary>
		public static Int64 Incluir(SpfRegC001 _SpfRegC001)
		{
			// Open runs before the try, so a failure to connect is not wrapped in the message
			// below.
			using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand m = new SqlCommand())
				{
					m.Connection = c;
					m.Connection.Open();
					try
					{
						// ID is left out of the column list because the database generates it. The
						// trailing SELECT returns that new key through scope_identity, converted
						// to bigint so the (Int64) cast on ExecuteScalar matches.
						m.CommandText = @"INSERT INTO [dbo].[SpfRegC001]
					(
						[dbo].[SpfRegC001].[ID_PAI],
						[dbo].[SpfRegC001].[LINHA],
						[dbo].[SpfRegC001].[HASH],
						[dbo].[SpfRegC001].[REG],
						[dbo].[SpfRegC001].[IND_MOV]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_MOV
					);
					SELECT CONVERT(bigint, scope_identity())";
						m.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC001.ID_PAI;
						m.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC001.LINHA;
						m.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC001.HASH;
						// A null string is sent as DBNull so the column stores NULL. The declared
						// lengths of 4 and 1 match the NVarChar sizes used in Alterar.
						m.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC001.REG != null ? _SpfRegC001.REG : (object)DBNull.Value;
						m.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = _SpfRegC001.IND_MOV != null ? _SpfRegC001.IND_MOV : (object)DBNull.Value;
							
						var result  = (Int64) m.ExecuteScalar();
						return result;
					}
					catch (Exception ex)
					{
						// Only the inner message text is kept, prefixed with the table name.
						throw new Exception("[dbo].[SpfRegC001]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		///<Summary>
		///DAO método para recuperação de um objeto com todos os campos
		///</Summary>
		public static SpfRegC001 Ler(Int64 SpfRegC001ID)
		{
			SpfRegC001 m = new SpfRegC001();
			DataSet d = new DataSet();
			using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();					
					// TOP 1 limits the result to one row even if the ID were repeated.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC001] WHERE [dbo].[SpfRegC001].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC001ID;
					
					var adp = new SqlDataAdapter(cmd);
					adp.Fill(d);
					cmd.Connection.Close();
					
					// Returns null when the ID is not found, which Alterar and Excluir use as
					// their existence check.
					if (d.Tables[0].Rows.Count == 0)
						return null;

					m = ParseSpfRegC001(d.Tables[0].Rows[0]);
					return m;
				}
			}
		}
	  
		///<Summary>
		///DAO método para alteração
		///</Summary>
		public static bool Alterar(SpfRegC001 _SpfRegC001)
		{
			// Returns false without writing when the record is missing. The check and the UPDATE
			// run on separate connections.
			if (Ler(_SpfRegC001.ID) != null)
			{
				using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand m = new SqlCommand())
					{
						m.Connection = c;
						m.Connection.Open();
						try
						{
							m.CommandText = @"UPDATE [dbo].[SpfRegC001]
					SET
						[dbo].[SpfRegC001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC001].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC001].[HASH] = @p_HASH,
						[dbo].[SpfRegC001].[REG] = @p_REG,
						[dbo].[SpfRegC001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfRegC001].[ID] = @p_ID";
							m.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC001.ID;
							m.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC001.ID_PAI;
							m.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC001.LINHA;
							m.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC001.HASH;
							m.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC001.REG != null ? _SpfRegC001.REG : (object)DBNull.Value;
							m.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = _SpfRegC001.IND_MOV != null ? _SpfRegC001.IND_MOV : (object)DBNull.Value;
							
							var result  = m.ExecuteNonQuery();
							// True only when exactly one row changed. Zero or several rows give
							// false.
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC001]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}
	  
		///<Summary>
		///DAO método para exclusão
		///</Summary>
		public static bool Excluir(Int64 SpfRegC001ID)
		{
			// Same existence check as Alterar, so a missing ID gives false rather than an error.
			if (Ler(SpfRegC001ID) != null)
			{
				using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand m = new SqlCommand())
					{
						m.Connection = c;
						m.Connection.Open();
						try
						{
							m.CommandText = @"DELETE FROM [dbo].[SpfRegC001] WHERE [dbo].[SpfRegC001].[ID] = @p_ID";
							m.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC001ID;
							
							var result  = m.ExecuteNonQuery();
							m.Connection.Close();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC001]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}

		///<Summary>
		///DAO método para leitura de todos os objetos sem filtro
		///</Summary>
		public static List<SpfRegC001> LerTodos(string whereOrder = null)
		{
			var m = new List<SpfRegC001>();
			DataSet d = new DataSet();
			using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC001]";
					// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI =
					// 5 ORDER BY LINHA" yields "SELECT * FROM [dbo].[SpfRegC001] WHERE ID_PAI = 5
					// ORDER BY LINHA". With no matching rows the list is returned empty.
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					var adp = new SqlDataAdapter(cmd);
					adp.Fill(d);
					cmd.Connection.Close();

					foreach (DataRow row in d.Tables[0].Rows)
					{
						m.Add(ParseSpfRegC001(row));
					}

					return m;
				}
			}
		}
	  
	  	///<Summary>
		///DAO método para contagem de todos os objetos
		///</Summary>
		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = con;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC001]";
					// COUNT(*) returns an int in SQL Server, so the direct (int) cast matches the
					// scalar type.
					var result  = (int) cmd.ExecuteScalar();
					cmd.Connection.Close();
					return result;
				}
			}
		}
	}
}
