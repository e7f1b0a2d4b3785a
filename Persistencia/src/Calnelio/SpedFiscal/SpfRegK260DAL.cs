/*
 * Reads and writes rows of the [dbo].[SpfRegK260] table as SpfRegK260 objects through static
 * insert, read-by-ID, update, delete, filtered-list and count operations. Each call opens its own
 * SqlConnection from RegraNegocio.Conexao inside using blocks, so no connection or command is
 * shared between calls. Reads fill a DataSet through a SqlDataAdapter and turn each row into an
 * object with ParseSpfRegK260. Alterar and Excluir first call Ler to confirm the ID exists and
 * return false without running any SQL when it does not. Insert and update bind the same ten
 * columns with matching types and lengths, sending DBNull for null optional values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;
namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Classe para persistência de dados no objeto Persistencia.Calnelio.SpedFiscal.SpfRegK260.
	/// Tabela: SpfRegK260
	/// </summary>
	public class SpfRegK260DAL
	{
		#region ParseModelo
		/// <summary>
		/// Each value is turned into text with ToString and parsed back. ID, ID_PAI, LINHA and HASH
		/// get no DBNull check, so a null in those columns makes Int64.Parse throw a
		/// FormatException on the empty string. A null REG, COD_OP_OS or COD_ITEM comes back as an
		/// empty string rather than null, because DBNull.ToString() returns "".
		/// </summary>
		public static SpfRegK260 ParseSpfRegK260(System.Data.DataRow row)
		{
			
			// The four optional columns are tested against DBNull first, so a database null stays
			// null in the object instead of failing to parse.
			System.DateTime? s_DT_SAIDA = null;
			if (row["DT_SAIDA"] != DBNull.Value)
				s_DT_SAIDA = System.DateTime.Parse(row["DT_SAIDA"].ToString());
						System.Decimal? s_QTD_SAIDA = null;
			if (row["QTD_SAIDA"] != DBNull.Value)
				s_QTD_SAIDA = System.Decimal.Parse(row["QTD_SAIDA"].ToString());
						System.DateTime? s_DT_RET = null;
			if (row["DT_RET"] != DBNull.Value)
				s_DT_RET = System.DateTime.Parse(row["DT_RET"].ToString());
						System.Decimal? s_QTD_RET = null;
			if (row["QTD_RET"] != DBNull.Value)
				s_QTD_RET = System.Decimal.Parse(row["QTD_RET"].ToString());
						return new SpfRegK260(){
				ID = System.Int64.Parse(row["ID"].ToString()),
				ID_PAI = System.Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = System.Int64.Parse(row["LINHA"].ToString()),
				HASH = System.Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OP_OS = row["COD_OP_OS"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				DT_SAIDA = s_DT_SAIDA,
				QTD_SAIDA = s_QTD_SAIDA,
				DT_RET = s_DT_RET,
				QTD_RET = s_QTD_RET
			};
		}
		#endregion
		
        #region Métodos
		/// <summary>
        /// Método para incluir um objeto SpfRegK260 no banco de dados.
        /// </summary>
        /// <param name="SpfRegK260, objeto SpfRegK260">Objeto a ser incluído.</param>
        /// <returns>Retorna o Identity da tabela. Correspondente ao campo ID da tabela [dbo].[SpfRegK260]</returns>
		public static System.Int64 Incluir(SpfRegK260 _SpfRegK260)
		{
			// A new connection is built for every call, and the using blocks dispose it and the
			// command even when an exception escapes.
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					// The connection is opened before the try block, so a failure to connect
					// reaches the caller unwrapped, without the DAL message prefix.
					comm.Connection.Open();
					try
					{
						// ID is left out of the column list because the table generates it. The
						// trailing SELECT returns scope_identity() from the same batch, so the
						// value is the ID created by this INSERT.
						comm.CommandText = @"INSERT INTO [dbo].[SpfRegK260]
					(
						[dbo].[SpfRegK260].[ID_PAI],
						[dbo].[SpfRegK260].[LINHA],
						[dbo].[SpfRegK260].[HASH],
						[dbo].[SpfRegK260].[REG],
						[dbo].[SpfRegK260].[COD_OP_OS],
						[dbo].[SpfRegK260].[COD_ITEM],
						[dbo].[SpfRegK260].[DT_SAIDA],
						[dbo].[SpfRegK260].[QTD_SAIDA],
						[dbo].[SpfRegK260].[DT_RET],
						[dbo].[SpfRegK260].[QTD_RET]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OP_OS,
						@p_COD_ITEM,
						@p_DT_SAIDA,
						@p_QTD_SAIDA,
						@p_DT_RET,
						@p_QTD_RET
					);
					SELECT CONVERT(bigint, scope_identity())";
						comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.ID_PAI;
						comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.LINHA;
						comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.HASH;
						// The VarChar lengths 4, 30 and 60 match the column sizes. The ?? sends
						// DBNull when the string property is null.
						comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfRegK260.REG ?? (object)System.DBNull.Value;
						comm.Parameters.Add("@p_COD_OP_OS", System.Data.SqlDbType.VarChar, 30).Value = (object)_SpfRegK260.COD_OP_OS ?? (object)System.DBNull.Value;
						comm.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (object)_SpfRegK260.COD_ITEM ?? (object)System.DBNull.Value;
						// Nullable dates and quantities are compared with null, and DBNull is sent
						// in place of a missing value so the column is stored as NULL.
						comm.Parameters.Add("@p_DT_SAIDA", System.Data.SqlDbType.Date).Value = _SpfRegK260.DT_SAIDA == null ? System.DBNull.Value : (object)_SpfRegK260.DT_SAIDA;
						comm.Parameters.Add("@p_QTD_SAIDA", System.Data.SqlDbType.Decimal).Value = _SpfRegK260.QTD_SAIDA == null ? System.DBNull.Value : (object)_SpfRegK260.QTD_SAIDA;
						comm.Parameters.Add("@p_DT_RET", System.Data.SqlDbType.Date).Value = _SpfRegK260.DT_RET == null ? System.DBNull.Value : (object)_SpfRegK260.DT_RET;
						comm.Parameters.Add("@p_QTD_RET", System.Data.SqlDbType.Decimal).Value = _SpfRegK260.QTD_RET == null ? System.DBNull.Value : (object)_SpfRegK260.QTD_RET;
						
						//Retorna o campo identity incluído
						var id = comm.ExecuteScalar();
						// The direct cast to Int64 works because the CONVERT to bigint makes
						// ExecuteScalar return a boxed long.
						return (System.Int64)id;
					}
					catch (Exception e)
					{
						// Any failure in the insert is rethrown as a plain Exception that carries
						// only the original message text after the prefix.
						throw new Exception("[dbo].[SpfRegK260]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}	
		}
		
	    /// <summary>
        /// Método para obter um objeto SpfRegK260 do banco de dados.
        /// </summary>
        /// <param name="SpfRegK260ID, objeto Long">Long.</param>
		/// <returns>Objeto SpfRegK260 lido no banco de dados.</returns>
		public static SpfRegK260 Ler(System.Int64 SpfRegK260ID)
		{
			// This placeholder object is replaced by the parsed row, or is dropped when the method
			// returns null.
			SpfRegK260 _SpfRegK260 = new SpfRegK260();
			System.Data.DataSet ds = new System.Data.DataSet();
			
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					// ID is the identity key, so at most one row matches, and TOP 1 only caps the
					// result.
					comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK260] WHERE [dbo].[SpfRegK260].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegK260ID;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					comm.Connection.Close();
					// Returning null for a missing ID is the signal that Alterar and Excluir use
					// to skip their SQL and return false.
					if (ds.Tables[0].Rows.Count == 0)
						return null;
						
					_SpfRegK260 = ParseSpfRegK260(ds.Tables[0].Rows[0]);
					
				}
			}
				
		    return _SpfRegK260;
		}
		
        /// <summary>
        /// Método para alterar um objeto SpfRegK260 no banco de dados.
        /// </summary>
        /// <param name="SpfRegK260, objeto SpfRegK260">Objeto a ser alterado.</param>
        /// <returns>Retorna o "True" se a operação foi concluída ou "False" caso não foi concluída.</returns>
		public static bool Alterar(SpfRegK260 _SpfRegK260)
		{
			// The existence check runs on a separate connection before the UPDATE. If the row is
			// deleted between the two steps, the UPDATE affects 0 rows and the method still
			// returns false.
			SpfRegK260 SpfRegK260Alterado = SpfRegK260DAL.Ler(_SpfRegK260.ID);
			if (SpfRegK260Alterado != null) //Ok 
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfRegK260]
					SET
						[dbo].[SpfRegK260].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK260].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK260].[HASH] = @p_HASH,
						[dbo].[SpfRegK260].[REG] = @p_REG,
						[dbo].[SpfRegK260].[COD_OP_OS] = @p_COD_OP_OS,
						[dbo].[SpfRegK260].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK260].[DT_SAIDA] = @p_DT_SAIDA,
						[dbo].[SpfRegK260].[QTD_SAIDA] = @p_QTD_SAIDA,
						[dbo].[SpfRegK260].[DT_RET] = @p_DT_RET,
						[dbo].[SpfRegK260].[QTD_RET] = @p_QTD_RET
					WHERE [dbo].[SpfRegK260].[ID] = @p_ID";
							// @p_ID only selects the row in the WHERE clause, and the other ten
							// parameters overwrite every stored column with the object's current
							// values.
							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.ID;
							comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.ID_PAI;
							comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.LINHA;
							comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfRegK260.HASH;
							comm.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfRegK260.REG ?? (object)System.DBNull.Value;
							comm.Parameters.Add("@p_COD_OP_OS", System.Data.SqlDbType.VarChar, 30).Value = (object)_SpfRegK260.COD_OP_OS ?? (object)System.DBNull.Value;
							comm.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (object)_SpfRegK260.COD_ITEM ?? (object)System.DBNull.Value;
							comm.Parameters.Add("@p_DT_SAIDA", System.Data.SqlDbType.Date).Value = _SpfRegK260.DT_SAIDA == null ? System.DBNull.Value : (object)_SpfRegK260.DT_SAIDA;
							comm.Parameters.Add("@p_QTD_SAIDA", System.Data.SqlDbType.Decimal).Value = _SpfRegK260.QTD_SAIDA == null ? System.DBNull.Value : (object)_SpfRegK260.QTD_SAIDA;
							comm.Parameters.Add("@p_DT_RET", System.Data.SqlDbType.Date).Value = _SpfRegK260.DT_RET == null ? System.DBNull.Value : (object)_SpfRegK260.DT_RET;
							comm.Parameters.Add("@p_QTD_RET", System.Data.SqlDbType.Decimal).Value = _SpfRegK260.QTD_RET == null ? System.DBNull.Value : (object)_SpfRegK260.QTD_RET;
							
							// ExecuteNonQuery returns the number of affected rows. Matching on ID
							// gives 1 when the row was updated, for example, and 0 when it no
							// longer exists.
							int retorno = comm.ExecuteNonQuery();
							return retorno == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegK260]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			// This is reached only when Ler found no row with this ID.
			return false;
		}
		
		/// <summary>
        /// Método para excluir um objeto SpfRegK260 do banco de dados.
        /// </summary>
        /// <param name="SpfRegK260ID, objeto Long">Long.</param>
        /// <returns>Retorna o "True" se a operação foi concluída ou "False" caso não foi concluída.</returns>
		public static bool Excluir(System.Int64 SpfRegK260ID)
		{
			// The row is read only to confirm it exists. Its content is not used.
			SpfRegK260 SpfRegK260Alterado = SpfRegK260DAL.Ler(SpfRegK260ID);
			if (SpfRegK260Alterado != null) //Ok 
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfRegK260] WHERE [dbo].[SpfRegK260].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfRegK260ID;
							// A return of 1 means the row was removed, and 0 means it was already
							// gone by the time the DELETE ran.
							int retorno = comm.ExecuteNonQuery();
							comm.Connection.Close();
							return retorno == 1 ? true : false;
						}
						catch (Exception e)
						{
							// The delete path rethrows with the same prefix and the original
							// message text only.
							throw new Exception("[dbo].[SpfRegK260]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}
		
		/// <summary>
        /// Método para obter uma lista do tipo SpfRegK260 do banco de dados.
        /// </summary>
        /// <param name="whereOrder">Instrução WHERE, ORDER BY da SQL</param>
		/// <returns>Lista do tipo SpfRegK260.</returns>
		public static List<SpfRegK260> LerTodos(string whereOrder = null)
		{
			// The list stays empty when the query returns no rows, so callers receive an empty
			// list rather than null.
			List<SpfRegK260> listSpfRegK260 = new List<SpfRegK260>();
			System.Data.DataSet ds = new System.Data.DataSet();
			
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT * FROM [dbo].[SpfRegK260]";
					// whereOrder is appended verbatim after a space, so it must be a complete SQL
					// clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces "SELECT *
					// FROM [dbo].[SpfRegK260] WHERE ID_PAI = 5 ORDER BY LINHA".
					if (whereOrder != null)
						comm.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					comm.Connection.Close();
					// Rows are converted in the order the query returned them, so any ORDER BY
					// given in whereOrder carries through to the list.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						listSpfRegK260.Add(ParseSpfRegK260(row));
					}
						
					return listSpfRegK260;
				}
			}
		}
		
		/// <summary>
        /// Retorna a quantidade de linhas da tabela SpfRegK260 no banco de dados.
        /// </summary>
		/// <returns>Quantidade de linhas.</returns>
		public static int LerCount()
		{
			int retorno;
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					
					comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK260]";
					// COUNT(*) yields an SQL int, which ExecuteScalar returns boxed as Int32, so
					// the cast to int matches that type.
					retorno = (int)comm.ExecuteScalar();
					comm.Connection.Close();
					return retorno;
						
				}
			}
		}
		#endregion
	}
}
