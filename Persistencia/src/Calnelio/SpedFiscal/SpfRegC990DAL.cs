using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// Static data access for dbo.SpfRegC990, with one connection per call, following the same
	/// pattern as SpfRegC890DAL.
	/// </summary>
	public class SpfRegC990DAL
	{
		/// <summary>
		/// ID, ID_PAI, LINHA and HASH must be non-null, or long.Parse throws. QTD_LIN_C is kept as
		/// text.
		/// </summary>
		public static SpfRegC990 ParseSpfRegC990(DataRow row)
		{
			SpfRegC990 item = new SpfRegC990()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				QTD_LIN_C = row["QTD_LIN_C"].ToString()

			};

			return item;
		}

		/// <summary>
		/// Método que inclui um objeto SpfRegC990 e retorna o ID incluido
		/// </summary>
		public static long Incluir(SpfRegC990 _SpfRegC990)
		{

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();

					try
					{
						// scope_identity() covers only this INSERT's scope. The CONVERT to bigint
						// lets the ExecuteScalar result unbox as long.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC990]
					(
						[dbo].[SpfRegC990].[ID_PAI],
						[dbo].[SpfRegC990].[LINHA],
						[dbo].[SpfRegC990].[HASH],
						[dbo].[SpfRegC990].[REG],
						[dbo].[SpfRegC990].[QTD_LIN_C]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_C
					);
					SELECT CONVERT(bigint, scope_identity())";    // Retornando o último ID incluído

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC990.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC990.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC990.HASH;
						// Null strings are sent as DBNull.Value, because a null parameter value
						// counts as not supplied.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC990.REG == null) ? (object)System.DBNull.Value : _SpfRegC990.REG);
						// QTD_LIN_C allows 255 characters, and SqlClient cuts longer text to that
						// size.
						cmd.Parameters.Add("@p_QTD_LIN_C", SqlDbType.VarChar, 255).Value = ((_SpfRegC990.QTD_LIN_C == null) ? (object)System.DBNull.Value : _SpfRegC990.QTD_LIN_C);

						return (long)cmd.ExecuteScalar();

					}
					catch (Exception e)
					{
						// Only the inner message survives. Its type and stack trace are lost.
						throw new Exception("[dbo].[SpfRegC990]DAL - Falha na inclusão no banco. \n" + e.Message);
					}

				}

			}
		}

		/// <summary>
		/// Método que busca o SpfRegC990 na tabela pelo ID e retorna o objeto caso encontre
		/// e null caso não encontre
		/// </summary>
		public static SpfRegC990 Ler(long SpfRegC990ID)
		{
			SpfRegC990 item = new SpfRegC990();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					// TOP 1 reads only the first row with this ID.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC990] WHERE [dbo].[SpfRegC990].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC990ID;
					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();

					// No match returns null, not the empty object created above.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					item = ParseSpfRegC990(ds.Tables[0].Rows[0]);

					return item;
				}
			}
		}

		/// <summary>
		/// Metodo que ve se o SpfRegC990 existe no banco, se sim altera os valores,
		/// retorna verdadeiro caso sucesso e false caso o SpfRegC990 não exista.
		/// </summary>
		public static bool Alterar(SpfRegC990 _SpfRegC990)
		{
			// Verificando se existe no banco

			if (Ler(_SpfRegC990.ID) != null)
			{
				// The check in Ler and this UPDATE use separate connections, so a row removed
				// between them gives false.
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegC990]
					SET
						[dbo].[SpfRegC990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC990].[HASH] = @p_HASH,
						[dbo].[SpfRegC990].[REG] = @p_REG,
						[dbo].[SpfRegC990].[QTD_LIN_C] = @p_QTD_LIN_C
					WHERE [dbo].[SpfRegC990].[ID] = @p_ID";

							// ID only selects the row. Null properties overwrite their columns
							// with NULL.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC990.ID;

							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC990.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC990.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC990.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegC990.REG == null) ? (object)System.DBNull.Value : _SpfRegC990.REG);
							cmd.Parameters.Add("@p_QTD_LIN_C", SqlDbType.VarChar, 255).Value = ((_SpfRegC990.QTD_LIN_C == null) ? (object)System.DBNull.Value : _SpfRegC990.QTD_LIN_C);

							int reader = cmd.ExecuteNonQuery();

							// True only when exactly one row changed.
							return (reader == 1) ? true : false;

						}
						catch (Exception e)
						{ throw new Exception("[dbo].[SpfRegC990]DAL - Falha na alteração no banco. \n" + e.Message); }
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Metodo que ve se o SpfRegC990 existe no banco, se sim retorna true e deleta o objeto caso contrario retorna false
		/// </summary>
		public static bool Excluir(long SpfRegC990ID)
		{
			// Verificando se existe no banco
			if (Ler(SpfRegC990ID) != null)
			{
				// A row deleted after the existence check also gives false.
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC990] WHERE [dbo].[SpfRegC990].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC990ID;
							var reader = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (reader == 1) ? true : false;

						}
						catch (Exception e)
						{ throw new Exception("[dbo].[SpfRegC990]DAL - Falha na alteração no banco. \n" + e.Message); }

					}
				}
			}

			//Não encontrou o objeto por isso retorna falso
			return false;
		}

		/// <summary>
		/// Método que busca toda a tabela SpfRegC990
		/// </summary>
		public static List<SpfRegC990> LerTodos(string whereOrder = null)
		{
			List<SpfRegC990> lista = new List<SpfRegC990>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC990]";
					// whereOrder is appended verbatim after a space and must be a full WHERE or
					// ORDER BY clause. Null reads the whole table.
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(cmd);
					adapter.Fill(ds);
					cmd.Connection.Close();

					// No rows gives an empty list, never null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfRegC990(row));
					}

					return lista;
				}
			}
		}
		/// <summary>
		/// Método que busca a quantidade total de registros da tabela SpfRegC990
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC990]";
					// COUNT(*) yields int, which matches the cast.
					int count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return count;
				}
			}
		}

	}
}
