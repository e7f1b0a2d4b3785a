/*
 * Reads and writes the [dbo].[SpfRegD990] table as SpfRegD990 objects through static methods, each
 * on a fresh connection from RegraNegocio.Conexao that is disposed by using blocks.
 * ParseSpfRegD990 is the one row-to-object mapping used by Ler and LerTodos. Alterar and Excluir
 * depend on Ler to decide whether to run their statement at all.
 */
using Modelo;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD990DAL
	{
		/// <summary>
		/// Every column is mandatory for the four long fields, since long.Parse gets no null check.
		/// REG and QTD_LIN_D are copied as text, so the line count stays a string here rather than
		/// a number.
		/// </summary>
		public static SpfRegD990 ParseSpfRegD990(DataRow row)
		{

			SpfRegD990 _SpfRegD990 = new SpfRegD990()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				QTD_LIN_D = row["QTD_LIN_D"].ToString()
			};
			return _SpfRegD990;
		}


		/// <summary>
		/// The batch inserts everything but ID, then selects scope_identity() converted to bigint.
		/// That value is what ExecuteScalar hands back for the cast to long. The passed object
		/// keeps its old ID.
		/// </summary>
		public static long Incluir(SpfRegD990 _SpfRegD990)
		{
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					comando.Connection.Open();

					try
					{
						comando.CommandText =
							@"INSERT INTO [dbo].[SpfRegD990]
					(
						[dbo].[SpfRegD990].[ID_PAI],
						[dbo].[SpfRegD990].[LINHA],
						[dbo].[SpfRegD990].[HASH],
						[dbo].[SpfRegD990].[REG],
						[dbo].[SpfRegD990].[QTD_LIN_D]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_QTD_LIN_D
					);
					SELECT CONVERT(bigint, scope_identity())";

						comando.Parameters.Add(new SqlParameter("@p_ID_PAI", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.ID_PAI;
						comando.Parameters.Add(new SqlParameter("@p_LINHA", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.LINHA;
						comando.Parameters.Add(new SqlParameter("@p_HASH", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.HASH;
						comando.Parameters.Add(new SqlParameter("@p_REG", System.Data.SqlDbType.VarChar, 4)).Value = _SpfRegD990.REG != null ? _SpfRegD990.REG : (object)System.DBNull.Value;
						// QTD_LIN_D travels as VarChar of declared size 255, and a null becomes
						// DBNull.
						comando.Parameters.Add(new SqlParameter("@p_QTD_LIN_D", System.Data.SqlDbType.VarChar, 255)).Value = _SpfRegD990.QTD_LIN_D != null ? _SpfRegD990.QTD_LIN_D : (object)System.DBNull.Value;


						object _SpfRegD990ID = comando.ExecuteScalar();
						return (long)_SpfRegD990ID;
					}
					catch (Exception ex)
					{
						// Failures inside the try come back as a plain Exception prefixed with the
						// table name. Errors from opening the connection are not wrapped.
						throw new System.Exception("[dbo].[SpfRegD990]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Yields null when no row has this ID. Otherwise TOP 1 guarantees a single row to parse.
		/// </summary>
		public static SpfRegD990 Ler(long SpfRegD990ID)
		{
			SpfRegD990 _SpfRegD990 = new SpfRegD990();
			DataSet dados = new DataSet();
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand()) 
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD990] WHERE [dbo].[SpfRegD990].[ID] = @p_ID";
					comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = SpfRegD990ID;
					SqlDataAdapter da = new SqlDataAdapter(comando);
					da.Fill(dados);
					comando.Connection.Close();
					if (dados.Tables[0].Rows.Count == 0) return null;
					_SpfRegD990 = SpfRegD990DAL.ParseSpfRegD990(dados.Tables[0].Rows[0]);
					return _SpfRegD990;
				}
			}
		}

		/// <summary>
		/// Writes all non-ID columns, but only after Ler confirms the ID exists. A missing row
		/// returns false with no UPDATE sent. True requires exactly one affected row.
		/// </summary>
		public static bool Alterar(SpfRegD990 _SpfRegD990)
		{
			if (SpfRegD990DAL.Ler(_SpfRegD990.ID) != null)
			{
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comando = new SqlCommand())
					{
						comando.Connection = conexao;
						comando.Connection.Open();
						try
						{
							comando.CommandText =
							@"UPDATE [dbo].[SpfRegD990]
					SET
						[dbo].[SpfRegD990].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD990].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD990].[HASH] = @p_HASH,
						[dbo].[SpfRegD990].[REG] = @p_REG,
						[dbo].[SpfRegD990].[QTD_LIN_D] = @p_QTD_LIN_D
					WHERE [dbo].[SpfRegD990].[ID] = @p_ID";

							comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.ID;
							comando.Parameters.Add(new SqlParameter("@p_ID_PAI", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.ID_PAI;
							comando.Parameters.Add(new SqlParameter("@p_LINHA", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.LINHA;
							comando.Parameters.Add(new SqlParameter("@p_HASH", System.Data.SqlDbType.BigInt)).Value = _SpfRegD990.HASH;
							comando.Parameters.Add(new SqlParameter("@p_REG", System.Data.SqlDbType.VarChar, 4)).Value = _SpfRegD990.REG != null ? _SpfRegD990.REG : (object)System.DBNull.Value;
							comando.Parameters.Add(new SqlParameter("@p_QTD_LIN_D", System.Data.SqlDbType.VarChar, 255)).Value = _SpfRegD990.QTD_LIN_D != null ? _SpfRegD990.QTD_LIN_D : (object)System.DBNull.Value;


							int linhasAfetadas = comando.ExecuteNonQuery();
							return (linhasAfetadas == 1);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD990]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false both when Ler finds no row and when the DELETE removes a count other than
		/// one.
		/// </summary>
		public static bool Excluir(long SpfRegD990ID)
		{
			if (SpfRegD990DAL.Ler(SpfRegD990ID) != null)
			{
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comando = new SqlCommand())
					{
						comando.Connection = conexao;
						comando.Connection.Open();
						try
						{
							comando.CommandText = "DELETE FROM [dbo].[SpfRegD990] WHERE [dbo].[SpfRegD990].[ID] = @p_ID";
							comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = SpfRegD990ID;
							int linhasAfetadas = comando.ExecuteNonQuery();
							conexao.Close();
							return (linhasAfetadas == 1);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD990]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;

		}

		/// <summary>
		/// A null whereOrder reads the whole table. Any other text is appended after a space, so it
		/// must start with a valid clause such as WHERE or ORDER BY.
		/// </summary>
		public static List<SpfRegD990> LerTodos(string whereOrder = null)
		{
			List<SpfRegD990> list = new List<SpfRegD990>();
			DataSet dados = new DataSet();
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT * FROM [dbo].[SpfRegD990]";
					if (whereOrder != null) comando.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(comando);
					da.Fill(dados);
					comando.Connection.Close();

					foreach (DataRow row in dados.Tables[0].Rows)
					{
						list.Add(SpfRegD990DAL.ParseSpfRegD990(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// The unfiltered COUNT(*) comes back as an SQL int, matching the unboxing cast.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD990]";
					int count = (int)comando.ExecuteScalar();
					comando.Connection.Close();
					return count;
				}
			}
		}

	}
}
