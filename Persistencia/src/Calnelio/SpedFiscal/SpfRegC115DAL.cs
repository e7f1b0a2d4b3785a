/*
 * Moves records between the SpfRegC115 table and SpfRegC115 objects: insert, read one by ID,
 * update, delete, list and count. Each method builds its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao inside using blocks, so nothing is shared between
 * calls. Reads fill a DataSet and turn each row into an object with ParseSpfRegC115. Alterar and
 * Excluir first call Ler on a separate connection and return false without touching the table when
 * no row has that ID. Errors inside the try blocks of the write methods are rethrown as a plain
 * Exception that carries the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC115DAL
	{
		/// <summary>
		/// Função para converter a linha, registro ou objeto 'DataRow' na classe respectiva
		/// </summary>
		/// <param name="row"></param>
		/// <returns>Objeto</returns>
		public static SpfRegC115 ParseSpfRegC115(DataRow row)
		{
			// The four numeric columns go through ToString and long.Parse, so a NULL there gives
			// an empty string and throws FormatException. A NULL text column comes back as
			// String.Empty, not null.
			SpfRegC115 m = new SpfRegC115()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_CARGA = row["IND_CARGA"].ToString(),
				CNPJ_COL = row["CNPJ_COL"].ToString(),
				IE_COL = row["IE_COL"].ToString(),
				CPF_COL = row["CPF_COL"].ToString(),
				COD_MUN_COL = row["COD_MUN_COL"].ToString(),
				CNPJ_ENTG = row["CNPJ_ENTG"].ToString(),
				IE_ENTG = row["IE_ENTG"].ToString(),
				CPF_ENTG = row["CPF_ENTG"].ToString(),
				COD_MUN_ENTG = row["COD_MUN_ENTG"].ToString()
			};

			return m;
		}


		/// <summary>
		/// Função para incluir SpfRegC115 no banco de dados.
		/// </summary>
		/// <param name="_SpfRegC115">Objeto SpfRegC115 que será incluído no banco de dados.</param>
		/// <remarks>Retorna o ID inserido.</remarks>
		public static long Incluir(SpfRegC115 _SpfRegC115)
		{
			// The connection is opened before the try, so a failure to connect reaches the caller
			// unwrapped.
			using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = db;
					cmd.Connection.Open();
					try
					{
						// ID is left out because the database generates it. scope_identity returns
						// the value created by this INSERT, and the CONVERT to bigint lets the
						// result be unboxed as long below.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC115]
					(
						[dbo].[SpfRegC115].[ID_PAI],
						[dbo].[SpfRegC115].[LINHA],
						[dbo].[SpfRegC115].[HASH],
						[dbo].[SpfRegC115].[REG],
						[dbo].[SpfRegC115].[IND_CARGA],
						[dbo].[SpfRegC115].[CNPJ_COL],
						[dbo].[SpfRegC115].[IE_COL],
						[dbo].[SpfRegC115].[CPF_COL],
						[dbo].[SpfRegC115].[COD_MUN_COL],
						[dbo].[SpfRegC115].[CNPJ_ENTG],
						[dbo].[SpfRegC115].[IE_ENTG],
						[dbo].[SpfRegC115].[CPF_ENTG],
						[dbo].[SpfRegC115].[COD_MUN_ENTG]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_CARGA,
						@p_CNPJ_COL,
						@p_IE_COL,
						@p_CPF_COL,
						@p_COD_MUN_COL,
						@p_CNPJ_ENTG,
						@p_IE_ENTG,
						@p_CPF_ENTG,
						@p_COD_MUN_ENTG
					);
					SELECT CONVERT(bigint, scope_identity())";


						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC115.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC115.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC115.HASH;
						// A null property becomes DBNull, so the column is stored as NULL. The
						// declared VarChar length limits how much text is sent for each field.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC115.REG != null ? _SpfRegC115.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IND_CARGA", SqlDbType.VarChar, 1).Value = _SpfRegC115.IND_CARGA != null ? _SpfRegC115.IND_CARGA : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CNPJ_COL", SqlDbType.VarChar, 14).Value = _SpfRegC115.CNPJ_COL != null ? _SpfRegC115.CNPJ_COL : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IE_COL", SqlDbType.VarChar, 14).Value = _SpfRegC115.IE_COL != null ? _SpfRegC115.IE_COL : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CPF_COL", SqlDbType.VarChar, 11).Value = _SpfRegC115.CPF_COL != null ? _SpfRegC115.CPF_COL : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_COL", SqlDbType.VarChar, 7).Value = _SpfRegC115.COD_MUN_COL != null ? _SpfRegC115.COD_MUN_COL : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CNPJ_ENTG", SqlDbType.VarChar, 14).Value = _SpfRegC115.CNPJ_ENTG != null ? _SpfRegC115.CNPJ_ENTG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_IE_ENTG", SqlDbType.VarChar, 14).Value = _SpfRegC115.IE_ENTG != null ? _SpfRegC115.IE_ENTG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_CPF_ENTG", SqlDbType.VarChar, 11).Value = _SpfRegC115.CPF_ENTG != null ? _SpfRegC115.CPF_ENTG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MUN_ENTG", SqlDbType.VarChar, 7).Value = _SpfRegC115.COD_MUN_ENTG != null ? _SpfRegC115.COD_MUN_ENTG : (object)DBNull.Value;

						// ExecuteScalar returns the single value of the trailing SELECT, which is
						// the new row's ID.
						Object retorno = cmd.ExecuteScalar();
						return (long)retorno;
					}
					catch (Exception err)
					{
						// Only err.Message is kept. The original exception type and inner
						// exception are not passed on.
						throw new Exception("[dbo].[SpfRegC115]DAL - Falha na inclusão no banco. \n" + err.Message);
					}
				}
			}
		}

		/// <summary>
		/// Função para ler SpfRegC115 no banco de dados.
		/// </summary>
		/// <remarks>Retorna null ou o objeto pesquisado.</remarks>
		public static SpfRegC115 Ler(long SpfRegC115ID)
		{
			SpfRegC115 m = new SpfRegC115();
			DataSet ds = new DataSet();

			using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = db;
					cmd.Connection.Open();
					// The filter on ID yields zero or one row, and TOP 1 caps it at one in any
					// case.
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC115] WHERE [dbo].[SpfRegC115].[ID] = @p_ID";

					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC115ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					// The connection is closed before parsing, because the data already sits in
					// the DataSet. Dispose at the end of the using block closes it again without
					// harm.
					cmd.Connection.Close();

					// Returning null for a missing ID is what Alterar and Excluir use as their
					// existence test.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					else m = ParseSpfRegC115(ds.Tables[0].Rows[0]);

					return m;
				}
			}
		}

		/// <summary>
		/// Função para alterar SpfRegC115 no banco de dados.
		/// </summary>
		public static bool Alterar(SpfRegC115 _SpfRegC115)
		{
			// The existence check runs as a separate query before the UPDATE, so each update costs
			// two round trips.
			if (Ler(_SpfRegC115.ID) != null)
			{
				using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = db;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC115]
					SET
						[dbo].[SpfRegC115].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC115].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC115].[HASH] = @p_HASH,
						[dbo].[SpfRegC115].[REG] = @p_REG,
						[dbo].[SpfRegC115].[IND_CARGA] = @p_IND_CARGA,
						[dbo].[SpfRegC115].[CNPJ_COL] = @p_CNPJ_COL,
						[dbo].[SpfRegC115].[IE_COL] = @p_IE_COL,
						[dbo].[SpfRegC115].[CPF_COL] = @p_CPF_COL,
						[dbo].[SpfRegC115].[COD_MUN_COL] = @p_COD_MUN_COL,
						[dbo].[SpfRegC115].[CNPJ_ENTG] = @p_CNPJ_ENTG,
						[dbo].[SpfRegC115].[IE_ENTG] = @p_IE_ENTG,
						[dbo].[SpfRegC115].[CPF_ENTG] = @p_CPF_ENTG,
						[dbo].[SpfRegC115].[COD_MUN_ENTG] = @p_COD_MUN_ENTG
					WHERE [dbo].[SpfRegC115].[ID] = @p_ID";

							// Every column except ID is overwritten, including ID_PAI, LINHA and
							// HASH. The caller must pass a fully populated object, for example one
							// obtained from Ler and then modified.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC115.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC115.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC115.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC115.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC115.REG != null ? _SpfRegC115.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_IND_CARGA", SqlDbType.VarChar, 1).Value = _SpfRegC115.IND_CARGA != null ? _SpfRegC115.IND_CARGA : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CNPJ_COL", SqlDbType.VarChar, 14).Value = _SpfRegC115.CNPJ_COL != null ? _SpfRegC115.CNPJ_COL : (object)DBNull.Value;
							cmd.Parameters.Add("@p_IE_COL", SqlDbType.VarChar, 14).Value = _SpfRegC115.IE_COL != null ? _SpfRegC115.IE_COL : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CPF_COL", SqlDbType.VarChar, 11).Value = _SpfRegC115.CPF_COL != null ? _SpfRegC115.CPF_COL : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_COL", SqlDbType.VarChar, 7).Value = _SpfRegC115.COD_MUN_COL != null ? _SpfRegC115.COD_MUN_COL : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CNPJ_ENTG", SqlDbType.VarChar, 14).Value = _SpfRegC115.CNPJ_ENTG != null ? _SpfRegC115.CNPJ_ENTG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_IE_ENTG", SqlDbType.VarChar, 14).Value = _SpfRegC115.IE_ENTG != null ? _SpfRegC115.IE_ENTG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_CPF_ENTG", SqlDbType.VarChar, 11).Value = _SpfRegC115.CPF_ENTG != null ? _SpfRegC115.CPF_ENTG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_COD_MUN_ENTG", SqlDbType.VarChar, 7).Value = _SpfRegC115.COD_MUN_ENTG != null ? _SpfRegC115.COD_MUN_ENTG : (object)DBNull.Value;

							int retorno = cmd.ExecuteNonQuery();
							// The result is true only when exactly one row changed. If the row is
							// deleted between Ler and the UPDATE, zero rows are affected and the
							// method returns false.
							return retorno == 1 ? true : false;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegC115]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}

			// This point is reached only when Ler found no row with the given ID.
			return false;
		}

		/// <summary>
		/// Deletes one row by ID after first confirming through Ler that it exists. It returns
		/// false when the row is absent.
		/// </summary>
		public static bool Excluir(long SpfRegC115ID)
		{
			if (Ler(SpfRegC115ID) != null)
			{
				using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = db;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegC115] WHERE [dbo].[SpfRegC115].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC115ID;
							int retorno = cmd.ExecuteNonQuery();
							// The close happens before the return. The using block would also
							// close the connection on the exception path.
							cmd.Connection.Close();
							// The result is true only when exactly one row was removed.
							return retorno == 1 ? true : false;
						}
						catch (Exception err)
						{
							throw new Exception("[dbo].[SpfRegC115]DAL - Falha na alteração no banco. \n" + err.Message);
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI = 5 ORDER BY
		/// LINHA" produces SELECT * FROM [dbo].[SpfRegC115] WHERE ID_PAI = 5 ORDER BY LINHA. Null
		/// returns the whole table in no guaranteed order, and no match returns an empty list,
		/// never null.
		/// </summary>
		public static List<SpfRegC115> LerTodos(String whereOrder = null)
		{
			List<SpfRegC115> l = new List<SpfRegC115>();
			DataSet ds = new DataSet();

			using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = db;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC115]";
					if (whereOrder != null) cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					// Each row is converted with ParseSpfRegC115, so one row with a NULL numeric
					// column makes the whole call throw.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						l.Add(ParseSpfRegC115(row));
					}

					return l;
				}
			}
		}

		/// <summary>
		/// Counts every row in the table with no filter. COUNT(*) returns an SQL int, which is why
		/// the scalar can be cast directly to int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection db = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = db;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC115]";

					int retorno = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();

					return retorno;
				}
			}
		}
	}
}
