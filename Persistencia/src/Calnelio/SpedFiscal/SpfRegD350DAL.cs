/*
 * Reads and writes rows of the [dbo].[SpfRegD350] table, mapping each row to and from an
 * SpfRegD350 object. Every method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao inside using blocks, so no connection or state is
 * shared between calls. ParseSpfRegD350 turns one DataRow into an object and serves both Ler and
 * LerTodos. Alterar and Excluir first call Ler and only go back to the database when the row
 * exists. Incluir lets the database assign ID and returns it, while the other writes identify the
 * row by ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public  class SpfRegD350DAL
	{
		/// <summary>
		/// Columns are read by name, so the row must carry all nine columns. Numeric columns go
		/// through long.Parse of their text, so a NULL in ID, ID_PAI, LINHA or HASH (DBNull prints
		/// as an empty string) throws FormatException. A NULL text column becomes an empty string,
		/// not null.
		/// </summary>
		public static SpfRegD350 ParseSpfRegD350(DataRow row)
		{
			SpfRegD350 m = new SpfRegD350()
			{
				ID = long.Parse(row[ "ID" ].ToString()),
				ID_PAI = long.Parse(row[ "ID_PAI" ].ToString()),
				LINHA = long.Parse(row[ "LINHA" ].ToString()),
				HASH = long.Parse(row[ "HASH" ].ToString()),
				REG = row[ "REG" ].ToString(),
				COD_MOD = row[ "COD_MOD" ].ToString(),
				ECF_MOD = row[ "ECF_MOD" ].ToString(),
				ECF_FAB = row[ "ECF_FAB" ].ToString(),
				ECF_CX = row[ "ECF_CX" ].ToString(),
			};
			return m;
		}/// <summary>
		/// Inclui um novo registro em  [dbo].[SpfRegD350]
		/// </summary>
		public static long Incluir(SpfRegD350 _SpfRegD350)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// ID is left out of the column list because the table assigns it. The trailing
					// SELECT returns that new identity, converted to bigint so that ExecuteScalar
					// yields a boxed long the cast below can unbox.
					cmd.CommandText =
					@"INSERT INTO [dbo].[SpfRegD350]
					(
						[dbo].[SpfRegD350].[ID_PAI],
						[dbo].[SpfRegD350].[LINHA],
						[dbo].[SpfRegD350].[HASH],
						[dbo].[SpfRegD350].[REG],
						[dbo].[SpfRegD350].[COD_MOD],
						[dbo].[SpfRegD350].[ECF_MOD],
						[dbo].[SpfRegD350].[ECF_FAB],
						[dbo].[SpfRegD350].[ECF_CX]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_ECF_MOD,
						@p_ECF_FAB,
						@p_ECF_CX
					);
					SELECT CONVERT(bigint, scope_identity())";
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD350.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD350.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD350.HASH;
                    // Null strings are sent as DBNull so the column stores SQL NULL. The sizes 4,
                    // 2, 20, 21 and 3 match those used by Alterar.
                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD350.REG != null) ? _SpfRegD350.REG : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegD350.COD_MOD != null) ? _SpfRegD350.COD_MOD : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_ECF_MOD", SqlDbType.VarChar, 20).Value = (_SpfRegD350.ECF_MOD != null) ? _SpfRegD350.ECF_MOD : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = (_SpfRegD350.ECF_FAB != null) ? _SpfRegD350.ECF_FAB : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = (_SpfRegD350.ECF_CX != null) ? _SpfRegD350.ECF_CX : (object)DBNull.Value;

					// Only the execution is wrapped. A failure in Open above surfaces unchanged,
					// while a failure here is rethrown as a plain Exception carrying a fixed
					// prefix and the original message, without the original as inner exception.
					try
					{
						var id = cmd.ExecuteScalar();
						return (long)id;
						
					}
					catch (Exception ex)
					{
						throw new Exception(
							"[dbo].[SpfRegD350]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		/// <summary>
		/// Carrega os dados de 1 registro da tabela [dbo].[SpfRegD350]. WHERE [ID] = @_ID
		/// </summary>
		public static SpfRegD350 Ler(long SpfRegD350ID)
		{
			SpfRegD350 m = new SpfRegD350();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					// TOP 1 limits the result to one row, and the caller gets null when no row
					// matches.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD350] WHERE [dbo].[SpfRegD350].[ID] = @p_ID";
					cmd.Parameters.Add ("@p_ID" , SqlDbType.BigInt).Value = SpfRegD350ID;
					SqlDataAdapter da = new SqlDataAdapter (cmd);
					da.Fill(ds);
					// The row is already copied into the DataSet, so the connection can close
					// before parsing.
					cmd.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0) return null;
					m = SpfRegD350DAL.ParseSpfRegD350(ds.Tables[0].Rows[0]);

					return m;
				}
			}
		}/// <summary>
		/// Atualiza os dados em [dbo].[SpfRegD350]. WHERE ID = @ID
		/// </summary>
		public static bool Alterar(SpfRegD350 _SpfRegD350)
		{
			// The existence check runs on its own connection before the UPDATE. If no row has this
			// ID, the method returns false without sending the UPDATE.
			SpfRegD350 localSpfRegD350 = Ler(_SpfRegD350.ID);

			if (localSpfRegD350 != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						cmd.CommandText =
						@"UPDATE [dbo].[SpfRegD350]
					SET
						[dbo].[SpfRegD350].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD350].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD350].[HASH] = @p_HASH,
						[dbo].[SpfRegD350].[REG] = @p_REG,
						[dbo].[SpfRegD350].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD350].[ECF_MOD] = @p_ECF_MOD,
						[dbo].[SpfRegD350].[ECF_FAB] = @p_ECF_FAB,
						[dbo].[SpfRegD350].[ECF_CX] = @p_ECF_CX
					WHERE [dbo].[SpfRegD350].[ID] = @p_ID";

						// Every column except ID is overwritten, so a null string property clears
						// that column to NULL rather than keeping its stored value.
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD350.ID;
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD350.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD350.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD350.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegD350.REG != null) ? _SpfRegD350.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = (_SpfRegD350.COD_MOD != null) ? _SpfRegD350.COD_MOD : (object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_MOD", SqlDbType.VarChar, 20).Value = (_SpfRegD350.ECF_MOD != null) ? _SpfRegD350.ECF_MOD : (object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = (_SpfRegD350.ECF_FAB != null) ? _SpfRegD350.ECF_FAB : (object)DBNull.Value;
						cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = (_SpfRegD350.ECF_CX != null) ? _SpfRegD350.ECF_CX : (object)DBNull.Value;

						try
						{
							int i = cmd.ExecuteNonQuery();
							// True only when exactly one row was affected. Zero rows, for example
							// when the row vanished after the Ler check, gives false.
							return (i == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception(
							"[dbo].[SpfRegD350]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}/// <summary>
		/// Exclui o registro WHERE [dbo].[SpfRegD350].[ID] = @_ID
		/// </summary>
		public static bool Excluir(long SpfRegD350ID)
		{
			// As in Alterar, a missing ID returns false without issuing the DELETE, and one
			// deleted row gives true.
			SpfRegD350 localSpfRegD350 = Ler(SpfRegD350ID);

			if (localSpfRegD350 != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();
						cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD350] WHERE [dbo].[SpfRegD350].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD350ID;

						try
						{
							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (i == 1) ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception(
							"[dbo].[SpfRegD350]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}/// <summary>
		/// Carrega os dados da tabela [dbo].[SpfRegD350]. Valor opcional para filtrar/ordenar o resultado
		/// </summary>
		public static List<SpfRegD350> LerTodos(string whereOrder = null)
		{
			List<SpfRegD350> lista = new List<SpfRegD350>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD350]";
					// whereOrder is appended verbatim after a space, so it must be SQL that can
					// follow the FROM clause. For example, "WHERE ID_PAI = 7 ORDER BY LINHA"
					// yields SELECT * FROM [dbo].[SpfRegD350] WHERE ID_PAI = 7 ORDER BY LINHA.
					// Null leaves the query unfiltered and unordered.
					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					// An empty result yields an empty list, never null.
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(SpfRegD350DAL.ParseSpfRegD350(row));
					}

					return lista;
				}
			}
		}public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD350]";
					// COUNT(*) returns an SQL int, so ExecuteScalar gives a boxed int and the
					// direct cast succeeds.
					int ret = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return ret;
				}
			}
		}
	}
}
