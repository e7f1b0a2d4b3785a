/*
 * Reads and writes SpfRegC105 objects in [dbo].[SpfRegC105] in the same way SpfRegC101DAL handles
 * its table. Each method opens and disposes its own SQL Server connection from
 * RegraNegocio.Conexao, and fetched rows are mapped by ParseSpfRegC105. Alterar and Excluir return
 * false when Ler finds no row for the ID. Incluir returns the new identity without writing it back
 * into the object passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC105DAL
	{
		/// <summary>
		/// Unlike the C101 mapper there are no NULL tests here. A NULL in REG, OPER or COD_UF comes
		/// back as an empty string, and a NULL in ID, ID_PAI, LINHA or HASH makes long.Parse throw
		/// FormatException.
		/// </summary>
		public static SpfRegC105 ParseSpfRegC105(DataRow row)
		{

			SpfRegC105 novoSpfRegC105 = new SpfRegC105
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				OPER = row["OPER"].ToString(),
				COD_UF = row["COD_UF"].ToString()
			};

			return novoSpfRegC105;

		}


		/// <summary>
		/// Realiza a inclusão de um novo registro na tabela [dbo].[SpfRegC105]
		/// </summary>
		/// <param name="_SpfRegC105">Objeto a ser criado</param>
		/// <returns>ID do registro criado</returns>
		public static long Incluir(SpfRegC105 _SpfRegC105)
		{
			// Opening happens outside the try block, so connection failures reach the caller
			// unwrapped.
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						// CONVERT to bigint lets the (long) cast below unbox the identity, which
						// scope_identity would otherwise return as a numeric value.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC105]
					(
						[dbo].[SpfRegC105].[ID_PAI],
						[dbo].[SpfRegC105].[LINHA],
						[dbo].[SpfRegC105].[HASH],
						[dbo].[SpfRegC105].[REG],
						[dbo].[SpfRegC105].[OPER],
						[dbo].[SpfRegC105].[COD_UF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_OPER,
						@p_COD_UF
					);
					SELECT CONVERT(bigint, scope_identity())";

								cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC105.ID_PAI;
								cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC105.LINHA;
								cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC105.HASH;
								cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC105.REG != null ? _SpfRegC105.REG : (object)DBNull.Value;
								// OPER and COD_UF are declared as NVarChar of length 1 and 2. Null
								// strings are sent as DBNull, but the empty strings
								// ParseSpfRegC105 produces for NULL columns are sent as empty
								// strings.
								cmd.Parameters.Add("@p_OPER", SqlDbType.NVarChar, 1).Value = _SpfRegC105.OPER != null ? _SpfRegC105.OPER : (object)DBNull.Value;
								cmd.Parameters.Add("@p_COD_UF", SqlDbType.NVarChar, 2).Value = _SpfRegC105.COD_UF != null ? _SpfRegC105.COD_UF : (object)DBNull.Value;


						long id = (long)cmd.ExecuteScalar();

						return id;
					}
					catch (Exception ex)
					{
						// Only the original message is kept, prefixed with the table name; the
						// original exception is not attached as InnerException.
						throw new Exception("[dbo].[SpfRegC105]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Realiza a leitura de um registro único da tabela [dbo].[SpfRegC105]
		/// </summary>
		/// <param name="SpfRegC105ID">de um registro único da tabela [dbo].[SpfRegC105]</param>
		/// <returns>Objeto criado com os dados lidos do banco</returns>
		public static SpfRegC105 Ler(Int64 SpfRegC105ID)
		{
			SpfRegC105 _SpfRegC105 = new SpfRegC105();
			DataSet _dsSQL = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					// At most one row is read; no match leads to a null return below.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC105] WHERE [dbo].[SpfRegC105].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC105ID;

					SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
					_dataAdapter.Fill(_dsSQL);

					cmd.Connection.Close();

					if (_dsSQL.Tables[0].Rows.Count == 0) return null;

					_SpfRegC105 = ParseSpfRegC105(_dsSQL.Tables[0].Rows[0]);

					return _SpfRegC105;
				}
			}
		}
		/// <summary>
		/// Realiza a Alteração do registro SpfRegC105
		/// </summary>
		/// <param name="_SpfRegC105">Objeto da classe a ser alterado</param>
		/// <returns></returns>
		public static bool Alterar(SpfRegC105 _SpfRegC105)
		{
			// An ID not found by Ler returns false without opening a second connection.
			if (Ler(_SpfRegC105.ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							// All columns but ID are overwritten from the object, so it should
							// carry the complete record.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC105]
					SET
						[dbo].[SpfRegC105].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC105].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC105].[HASH] = @p_HASH,
						[dbo].[SpfRegC105].[REG] = @p_REG,
						[dbo].[SpfRegC105].[OPER] = @p_OPER,
						[dbo].[SpfRegC105].[COD_UF] = @p_COD_UF
					WHERE [dbo].[SpfRegC105].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC105.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC105.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC105.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC105.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC105.REG != null ? _SpfRegC105.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_OPER", SqlDbType.NVarChar, 1).Value = _SpfRegC105.OPER != null ? _SpfRegC105.OPER : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_UF", SqlDbType.NVarChar, 2).Value = _SpfRegC105.COD_UF != null ? _SpfRegC105.COD_UF : (object)DBNull.Value;


							int i = cmd.ExecuteNonQuery();
							// True only when exactly one row was changed.
							return i == 1;
						}
						catch (Exception ex)
						{

							throw new Exception("[dbo].[SpfRegC105]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}

		/// <summary>
		/// Realiza a exclusão de um registro único da tabela [dbo].[SpfRegC105]
		/// </summary>
		/// <param name="SpfRegC105ID">de um registro único da tabela [dbo].[SpfRegC105]</param>
		/// <returns></returns>
		public static bool Excluir(long SpfRegC105ID)
		{
			// An unknown ID returns false before the DELETE is sent.
			if (Ler(SpfRegC105ID) != null)
			{

				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC105] WHERE [dbo].[SpfRegC105].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC105ID;

							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return i == 1;
						}
						catch (Exception ex)
						{

							throw new Exception("[dbo].[SpfRegC105]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;

		}
		/// <summary>
		/// Realiza a leitura de todos os registros da classe 
		/// </summary>
		/// <returns>Lista da classe SpfRegC105</returns>
		public static List<SpfRegC105> LerTodos(String whereOrder = null)
		{

			List<SpfRegC105> lstBancos = new List<SpfRegC105>();
			DataSet _dsSQL = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC105]";

					// whereOrder is appended after one space, unchanged. For example, "ORDER BY
					// LINHA" sorts the full table, and null returns every row in no set order.
					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
					_dataAdapter.Fill(_dsSQL);

					cmd.Connection.Close();

					// An empty result gives an empty list, not null.
					foreach (DataRow dr in _dsSQL.Tables[0].Rows)
					{
						lstBancos.Add(ParseSpfRegC105(dr));
					}

					return lstBancos;
				}
			}
		}

		/// <summary>
		/// Realiza a contagem de registros da tabela [dbo].[SpfRegC105]
		/// </summary>
		/// <returns>Quantidade de registros existentes na tabela [dbo].[SpfRegC105]</returns>
		public static int LerCount()
		{
			int count;
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC105]";
					// COUNT(*) comes back as int, matching the cast.
					count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
				}
			}
			return count;
		}
	}
}
