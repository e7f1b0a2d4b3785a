/*
 * Maps rows of the [dbo].[SpfRegD697] table to SpfRegD697 objects and back, with static insert,
 * read-by-ID, update, delete, filtered-list and count methods. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao inside using blocks, so calls share no connection or
 * transaction. Every read goes through ParseSpfRegD697. Alterar and Excluir first call Ler to
 * check that the row exists, so each costs two round trips on separate connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD697DAL
	{
		/// <summary>
		/// Builds an object from one result row. The two ICMS-ST amounts are parsed only when their
		/// column is not DBNull, and otherwise stay null. ID, ID_PAI, LINHA and HASH have no null
		/// check, so a null in any of them makes long.Parse throw. REG and UF go through ToString,
		/// so a null column never comes back as null.
		/// </summary>
		public static SpfRegD697 ParseSpfRegD697(DataRow row)
		{
			decimal? tryParseVL_BC_ICMS_ST = null;
			if (!row.IsNull("VL_BC_ICMS_ST")) tryParseVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
			decimal? tryParseVL_ICMS_ST = null;
			if (!row.IsNull("VL_ICMS_ST")) tryParseVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
			SpfRegD697 _SpfRegD697 = new SpfRegD697()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				UF = row["UF"].ToString(),
				VL_BC_ICMS_ST = tryParseVL_BC_ICMS_ST,
				VL_ICMS_ST = tryParseVL_ICMS_ST
			};
			return _SpfRegD697;
		}


		/// <summary>
		/// Inserts the object and returns the identity the database generated. The object's ID is
		/// neither sent nor updated, so callers must use the return value. The trailing SELECT
		/// CONVERT(bigint, scope_identity()) is what ExecuteScalar returns, already a bigint, which
		/// matches the cast to long.
		/// </summary>
		public static long Incluir(SpfRegD697 _SpfRegD697)
		{
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					// Opening happens before the try, so a connection failure reaches the caller
					// as the original exception, not the wrapped one.
					comando.Connection.Open();

					try
					{
						comando.CommandText =
							@"INSERT INTO [dbo].[SpfRegD697]
					(
						[dbo].[SpfRegD697].[ID_PAI],
						[dbo].[SpfRegD697].[LINHA],
						[dbo].[SpfRegD697].[HASH],
						[dbo].[SpfRegD697].[REG],
						[dbo].[SpfRegD697].[UF],
						[dbo].[SpfRegD697].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD697].[VL_ICMS_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UF,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST
					);
					SELECT CONVERT(bigint, scope_identity())";

						comando.Parameters.Add(new SqlParameter("@p_ID_PAI", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.ID_PAI;
						comando.Parameters.Add(new SqlParameter("@p_LINHA", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.LINHA;
						comando.Parameters.Add(new SqlParameter("@p_HASH", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.HASH;
						comando.Parameters.Add(new SqlParameter("@p_REG", System.Data.SqlDbType.VarChar, 4)).Value = _SpfRegD697.REG != null ? _SpfRegD697.REG : (object)System.DBNull.Value;
						comando.Parameters.Add(new SqlParameter("@p_UF", System.Data.SqlDbType.VarChar, 2)).Value = _SpfRegD697.UF != null ? _SpfRegD697.UF : (object)System.DBNull.Value;
						// A null amount is sent as DBNull, and ParseSpfRegD697 reads that NULL
						// back as null.
						comando.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal)).Value = _SpfRegD697.VL_BC_ICMS_ST == null ? (object)System.DBNull.Value : _SpfRegD697.VL_BC_ICMS_ST;
						comando.Parameters.Add(new SqlParameter("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal)).Value = _SpfRegD697.VL_ICMS_ST == null ? (object)System.DBNull.Value : _SpfRegD697.VL_ICMS_ST;


						object _SpfRegD697ID = comando.ExecuteScalar();
						return (long)_SpfRegD697ID;
					}
					catch (Exception ex)
					{
						// The new exception's message starts with the table name, and only the
						// original message text is carried over.
						throw new System.Exception("[dbo].[SpfRegD697]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row with this ID, or null when there is none. The connection is closed right
		/// after Fill, before the row is parsed.
		/// </summary>
		public static SpfRegD697 Ler(long SpfRegD697ID)
		{
			SpfRegD697 _SpfRegD697 = new SpfRegD697();
			DataSet dados = new DataSet();
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand()) 
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD697] WHERE [dbo].[SpfRegD697].[ID] = @p_ID";
					comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = SpfRegD697ID;
					SqlDataAdapter da = new SqlDataAdapter(comando);
					da.Fill(dados);
					comando.Connection.Close();
					if (dados.Tables[0].Rows.Count == 0) return null;
					_SpfRegD697 = SpfRegD697DAL.ParseSpfRegD697(dados.Tables[0].Rows[0]);
					return _SpfRegD697;
				}
			}
		}

		/// <summary>
		/// Overwrites every column except ID on the row matching the object's ID. When Ler finds
		/// nothing, false is returned without sending the UPDATE. Because no transaction spans the
		/// check and the write, a row removed in between also yields false, since the UPDATE then
		/// affects zero rows.
		/// </summary>
		public static bool Alterar(SpfRegD697 _SpfRegD697)
		{
			if (SpfRegD697DAL.Ler(_SpfRegD697.ID) != null)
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
							@"UPDATE [dbo].[SpfRegD697]
					SET
						[dbo].[SpfRegD697].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD697].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD697].[HASH] = @p_HASH,
						[dbo].[SpfRegD697].[REG] = @p_REG,
						[dbo].[SpfRegD697].[UF] = @p_UF,
						[dbo].[SpfRegD697].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD697].[VL_ICMS_ST] = @p_VL_ICMS_ST
					WHERE [dbo].[SpfRegD697].[ID] = @p_ID";

							comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.ID;
							comando.Parameters.Add(new SqlParameter("@p_ID_PAI", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.ID_PAI;
							comando.Parameters.Add(new SqlParameter("@p_LINHA", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.LINHA;
							comando.Parameters.Add(new SqlParameter("@p_HASH", System.Data.SqlDbType.BigInt)).Value = _SpfRegD697.HASH;
							comando.Parameters.Add(new SqlParameter("@p_REG", System.Data.SqlDbType.VarChar, 4)).Value = _SpfRegD697.REG != null ? _SpfRegD697.REG : (object)System.DBNull.Value;
							comando.Parameters.Add(new SqlParameter("@p_UF", System.Data.SqlDbType.VarChar, 2)).Value = _SpfRegD697.UF != null ? _SpfRegD697.UF : (object)System.DBNull.Value;
							comando.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS_ST", System.Data.SqlDbType.Decimal)).Value = _SpfRegD697.VL_BC_ICMS_ST == null ? (object)System.DBNull.Value : _SpfRegD697.VL_BC_ICMS_ST;
							comando.Parameters.Add(new SqlParameter("@p_VL_ICMS_ST", System.Data.SqlDbType.Decimal)).Value = _SpfRegD697.VL_ICMS_ST == null ? (object)System.DBNull.Value : _SpfRegD697.VL_ICMS_ST;


							int linhasAfetadas = comando.ExecuteNonQuery();
							return (linhasAfetadas == 1);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD697]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same check-then-write pattern as Alterar. The result is false when the row is
		/// absent or the DELETE affects anything other than one row.
		/// </summary>
		public static bool Excluir(long SpfRegD697ID)
		{
			if (SpfRegD697DAL.Ler(SpfRegD697ID) != null)
			{
				using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comando = new SqlCommand())
					{
						comando.Connection = conexao;
						comando.Connection.Open();
						try
						{
							comando.CommandText = "DELETE FROM [dbo].[SpfRegD697] WHERE [dbo].[SpfRegD697].[ID] = @p_ID";
							comando.Parameters.Add(new SqlParameter("@p_ID", System.Data.SqlDbType.BigInt)).Value = SpfRegD697ID;
							int linhasAfetadas = comando.ExecuteNonQuery();
							conexao.Close();
							return (linhasAfetadas == 1);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD697]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;

		}

		/// <summary>
		/// Returns all rows, or an empty list. whereOrder is appended verbatim after one space, so
		/// it must be a whole clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" makes SELECT *
		/// FROM [dbo].[SpfRegD697] WHERE ID_PAI = 5 ORDER BY LINHA.
		/// </summary>
		public static List<SpfRegD697> LerTodos(string whereOrder = null)
		{
			List<SpfRegD697> list = new List<SpfRegD697>();
			DataSet dados = new DataSet();
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT * FROM [dbo].[SpfRegD697]";
					if (whereOrder != null) comando.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(comando);
					da.Fill(dados);
					comando.Connection.Close();

					foreach (DataRow row in dados.Tables[0].Rows)
					{
						list.Add(SpfRegD697DAL.ParseSpfRegD697(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// Counts every row, with no filter. SQL Server returns COUNT(*) as int, so the scalar
		/// unboxes straight to int.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conexao = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comando = new SqlCommand())
				{
					comando.Connection = conexao;
					comando.Connection.Open();
					comando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD697]";
					int count = (int)comando.ExecuteScalar();
					comando.Connection.Close();
					return count;
				}
			}
		}

	}
}
