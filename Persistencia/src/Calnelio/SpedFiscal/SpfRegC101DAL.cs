/*
 * Reads and writes SpfRegC101 objects in the [dbo].[SpfRegC101] table on SQL Server, each public
 * method opening and disposing its own connection from RegraNegocio.Conexao, so no state is shared
 * between calls. Ler and LerTodos turn fetched rows into objects through ParseSpfRegC101. Alterar
 * and Excluir first call Ler, so an unknown ID yields false before any write runs. Incluir never
 * sends ID: the table generates it and the method returns it without writing it into the object
 * passed in, so a caller must copy it into ID before using Alterar or Excluir on that object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC101DAL
	{
		/// <summary>
		/// Builds an object from one row of [dbo].[SpfRegC101]. The column names must match those
		/// used here, since the DataRow indexer and IsNull throw ArgumentException for a missing
		/// column.
		/// </summary>
		public static SpfRegC101 ParseSpfRegC101(DataRow row)
		{
			Decimal? avlfcpufdest;
  		avlfcpufdest = null;
			// A database NULL becomes a null amount rather than 0; the same test is repeated for
			// the two amounts below.
			if (row.IsNull("VL_FCP_UF_DEST") == false)
				avlfcpufdest = Decimal.Parse(row["VL_FCP_UF_DEST"].ToString());


			Decimal? avlicmsufdest;
  		avlicmsufdest = null;
			if (row.IsNull("VL_ICMS_UF_DEST") == false)
				avlicmsufdest = Decimal.Parse(row["VL_ICMS_UF_DEST"].ToString());


			Decimal? avlicmsufrem;
  		avlicmsufrem = null;
			if (row.IsNull("VL_ICMS_UF_REM") == false)
				avlicmsufrem = Decimal.Parse(row["VL_ICMS_UF_REM"].ToString());



			// ID, ID_PAI, LINHA and HASH get no NULL test: a NULL there makes DBNull's empty
			// string reach long.Parse, which throws FormatException. A NULL REG comes back as an
			// empty string, not null.
			SpfRegC101 novoSpfRegC101 = new SpfRegC101
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_FCP_UF_DEST = avlfcpufdest,
				VL_ICMS_UF_DEST = avlicmsufdest,
				VL_ICMS_UF_REM = avlicmsufrem
			};

			return novoSpfRegC101;

		}


		/// <summary>
		/// Realiza a inclusão de um novo registro na tabela [dbo].[SpfRegC101]
		/// </summary>
		/// <param name="_SpfRegC101">Objeto a ser criado</param>
		/// <returns>ID do registro criado</returns>
		public static long Incluir(SpfRegC101 _SpfRegC101)
		{
			// The connection is opened before the try block, so a failure to open surfaces as the
			// original exception rather than the wrapped message below.
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						// The trailing SELECT returns the identity generated by this INSERT in the
						// same scope. CONVERT to bigint is needed because scope_identity yields a
						// numeric value, which the (long) cast on ExecuteScalar's result could not
						// unbox.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC101]
					(
						[dbo].[SpfRegC101].[ID_PAI],
						[dbo].[SpfRegC101].[LINHA],
						[dbo].[SpfRegC101].[HASH],
						[dbo].[SpfRegC101].[REG],
						[dbo].[SpfRegC101].[VL_FCP_UF_DEST],
						[dbo].[SpfRegC101].[VL_ICMS_UF_DEST],
						[dbo].[SpfRegC101].[VL_ICMS_UF_REM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_FCP_UF_DEST,
						@p_VL_ICMS_UF_DEST,
						@p_VL_ICMS_UF_REM
					);
					SELECT CONVERT(bigint, scope_identity())";

								cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC101.ID_PAI;
								cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC101.LINHA;
								cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC101.HASH;
								// REG is declared as NVarChar of length 4, and each null property
								// is sent as DBNull so the column stores NULL. Alterar uses the
								// same null-to-DBNull mapping.
								cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC101.REG != null ? _SpfRegC101.REG : (object)DBNull.Value;
								cmd.Parameters.Add("@p_VL_FCP_UF_DEST", SqlDbType.Decimal).Value = _SpfRegC101.VL_FCP_UF_DEST == null ? DBNull.Value : (object)_SpfRegC101.VL_FCP_UF_DEST;
								cmd.Parameters.Add("@p_VL_ICMS_UF_DEST", SqlDbType.Decimal).Value = _SpfRegC101.VL_ICMS_UF_DEST == null ? DBNull.Value : (object)_SpfRegC101.VL_ICMS_UF_DEST;
								cmd.Parameters.Add("@p_VL_ICMS_UF_REM", SqlDbType.Decimal).Value = _SpfRegC101.VL_ICMS_UF_REM == null ? DBNull.Value : (object)_SpfRegC101.VL_ICMS_UF_REM;


						long id = (long)cmd.ExecuteScalar();

						return id;
					}
					catch (Exception ex)
					{
						// Any failure in the command, such as a constraint violation, is rethrown
						// as a plain Exception whose text is the table prefix plus the original
						// message. The original exception is not attached as InnerException.
						throw new Exception("[dbo].[SpfRegC101]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Realiza a leitura de um registro único da tabela [dbo].[SpfRegC101]
		/// </summary>
		/// <param name="SpfRegC101ID">de um registro único da tabela [dbo].[SpfRegC101]</param>
		/// <returns>Objeto criado com os dados lidos do banco</returns>
		public static SpfRegC101 Ler(Int64 SpfRegC101ID)
		{
			SpfRegC101 _SpfRegC101 = new SpfRegC101();
			DataSet _dsSQL = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					// TOP 1 keeps at most one row. An ID with no match gives an empty table and a
					// null return.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC101] WHERE [dbo].[SpfRegC101].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC101ID;

					SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
					_dataAdapter.Fill(_dsSQL);

					cmd.Connection.Close();

					// Tables[0] exists here even when nothing matched, because the SELECT still
					// produces an empty result set.
					if (_dsSQL.Tables[0].Rows.Count == 0) return null;

					_SpfRegC101 = ParseSpfRegC101(_dsSQL.Tables[0].Rows[0]);

					return _SpfRegC101;
				}
			}
		}
		/// <summary>
		/// Realiza a Alteração do registro SpfRegC101
		/// </summary>
		/// <param name="_SpfRegC101">Objeto da classe a ser alterado</param>
		/// <returns></returns>
		public static bool Alterar(SpfRegC101 _SpfRegC101)
		{
			// Ler runs on its own connection first, so an ID absent from the table returns false
			// without a second round trip. The check and the UPDATE are separate statements, not
			// one transaction.
			if (Ler(_SpfRegC101.ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							// Every column except ID is overwritten from the object, so it should
							// hold the full record, for example as loaded by Ler. Otherwise unset
							// properties replace stored values with NULL, 0 or an empty string.
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC101]
					SET
						[dbo].[SpfRegC101].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC101].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC101].[HASH] = @p_HASH,
						[dbo].[SpfRegC101].[REG] = @p_REG,
						[dbo].[SpfRegC101].[VL_FCP_UF_DEST] = @p_VL_FCP_UF_DEST,
						[dbo].[SpfRegC101].[VL_ICMS_UF_DEST] = @p_VL_ICMS_UF_DEST,
						[dbo].[SpfRegC101].[VL_ICMS_UF_REM] = @p_VL_ICMS_UF_REM
					WHERE [dbo].[SpfRegC101].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC101.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC101.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC101.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC101.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC101.REG != null ? _SpfRegC101.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_VL_FCP_UF_DEST", SqlDbType.Decimal).Value = _SpfRegC101.VL_FCP_UF_DEST == null ? DBNull.Value : (object)_SpfRegC101.VL_FCP_UF_DEST;
							cmd.Parameters.Add("@p_VL_ICMS_UF_DEST", SqlDbType.Decimal).Value = _SpfRegC101.VL_ICMS_UF_DEST == null ? DBNull.Value : (object)_SpfRegC101.VL_ICMS_UF_DEST;
							cmd.Parameters.Add("@p_VL_ICMS_UF_REM", SqlDbType.Decimal).Value = _SpfRegC101.VL_ICMS_UF_REM == null ? DBNull.Value : (object)_SpfRegC101.VL_ICMS_UF_REM;



							int i = cmd.ExecuteNonQuery();
							// True only when exactly one row was changed.
							return i == 1;
						}
						catch (Exception ex)
						{

							throw new Exception("[dbo].[SpfRegC101]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;
		}

		/// <summary>
		/// Realiza a exclusão de um registro único da tabela [dbo].[SpfRegC101]
		/// </summary>
		/// <param name="SpfRegC101ID">de um registro único da tabela [dbo].[SpfRegC101]</param>
		/// <returns></returns>
		public static bool Excluir(long SpfRegC101ID)
		{
			// Same existence check as Alterar: an unknown ID returns false without issuing the
			// DELETE.
			if (Ler(SpfRegC101ID) != null)
			{

				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC101] WHERE [dbo].[SpfRegC101].[ID] = @p_ID";

							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC101ID;

							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return i == 1;
						}
						catch (Exception ex)
						{

							throw new Exception("[dbo].[SpfRegC101]DAL - Falha na alteração no banco. \n" + ex.Message);
						}

					}
				}
			}
			return false;

		}
		/// <summary>
		/// Realiza a leitura de todos os registros da classe 
		/// </summary>
		/// <returns>Lista da classe SpfRegC101</returns>
		public static List<SpfRegC101> LerTodos(String whereOrder = null)
		{

			List<SpfRegC101> lstBancos = new List<SpfRegC101>();
			DataSet _dsSQL = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC101]";

					// whereOrder is appended verbatim after one space. For example, "WHERE ID_PAI
					// = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC101] WHERE ID_PAI = 5
					// ORDER BY LINHA. Null leaves the query unfiltered and unordered.
					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
					_dataAdapter.Fill(_dsSQL);

					cmd.Connection.Close();

					// No matching rows yields an empty list, never null.
					foreach (DataRow dr in _dsSQL.Tables[0].Rows)
					{
						lstBancos.Add(ParseSpfRegC101(dr));
					}

					return lstBancos;
				}
			}
		}

		/// <summary>
		/// Realiza a contagem de registros da tabela [dbo].[SpfRegC101]
		/// </summary>
		/// <returns>Quantidade de registros existentes na tabela [dbo].[SpfRegC101]</returns>
		public static int LerCount()
		{
			int count;
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC101]";
					// SQL Server returns COUNT(*) as int, which is why the direct cast of
					// ExecuteScalar's result works.
					count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
				}
			}
			return count;
		}
	}
}
