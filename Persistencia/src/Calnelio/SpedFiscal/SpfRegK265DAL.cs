/*
 * Maps rows of the SpfRegK265 table to SpfRegK265 objects and back, through static insert,
 * read-by-ID, update, delete, read-all and count operations. Each method opens its own
 * SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao inside a using block, so no
 * connection or transaction is shared between calls. Ler and LerTodos fill a DataSet and turn each
 * row into an object with ParseSpfRegK265. Alterar and Excluir call Ler first and run their
 * command only when the row exists, so each takes two round trips on two connections. Null strings
 * and empty decimals are written as DBNull.
 */
using System;
using System.Data; // to use DataTable and DataSet
using System.Collections.Generic;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegK265DAL
	{
		public static SpfRegK265 ParseSpfRegK265(DataRow row)
		{
			// The two quantity columns may be NULL, so they are checked first and left null rather
			// than passed to Decimal.Parse; any other value goes through its string form and is
			// parsed back.
			Decimal? QTD_CONS = null;
			if (row.IsNull("QTD_CONS") == false) QTD_CONS = Decimal.Parse(row["QTD_CONS"].ToString());
			Decimal? QTD_RET = null;
			if (row.IsNull("QTD_RET") == false) QTD_RET = Decimal.Parse(row["QTD_RET"].ToString());
			// ID, ID_PAI, LINHA and HASH get no null check: a NULL there gives an empty string and
			// long.Parse throws FormatException. A NULL in REG or COD_ITEM becomes an empty
			// string, not null.
			SpfRegK265 record = new SpfRegK265{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD_CONS = QTD_CONS,
				QTD_RET = QTD_RET
			};
			return record;
		}

		/// <summary>
		/// The ID column is not sent. The trailing SELECT CONVERT(bigint, scope_identity()) returns
		/// the key assigned to the new row as the scalar result, converted to bigint so the cast to
		/// long succeeds.
		/// </summary>
		public static Int64 Incluir(SpfRegK265 _SpfRegK265)
		{
			using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdSQL = new SqlCommand())
				{
					cmdSQL.Connection = conexaoComBancoDeDados;
					cmdSQL.Connection.Open();

					try
					{
						cmdSQL.CommandText = @"INSERT INTO [dbo].[SpfRegK265]
					(
						[dbo].[SpfRegK265].[ID_PAI],
						[dbo].[SpfRegK265].[LINHA],
						[dbo].[SpfRegK265].[HASH],
						[dbo].[SpfRegK265].[REG],
						[dbo].[SpfRegK265].[COD_ITEM],
						[dbo].[SpfRegK265].[QTD_CONS],
						[dbo].[SpfRegK265].[QTD_RET]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_QTD_CONS,
						@p_QTD_RET
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmdSQL.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK265.ID_PAI;
						cmdSQL.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK265.LINHA;
						cmdSQL.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK265.HASH;
						// A null string is sent as DBNull so the column gets NULL instead of an
						// error for a missing parameter value.
						cmdSQL.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK265.REG != null) ? _SpfRegK265.REG : (object)DBNull.Value;
						cmdSQL.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK265.COD_ITEM != null) ? _SpfRegK265.COD_ITEM : (object)DBNull.Value;
						// An empty nullable decimal becomes DBNull; otherwise the boxed decimal is
						// sent.
						cmdSQL.Parameters.Add("@p_QTD_CONS", SqlDbType.Decimal).Value = (_SpfRegK265.QTD_CONS.HasValue) ? _SpfRegK265.QTD_CONS : (object)DBNull.Value;
						cmdSQL.Parameters.Add("@p_QTD_RET", SqlDbType.Decimal).Value = (_SpfRegK265.QTD_RET.HasValue) ? _SpfRegK265.QTD_RET : (object)DBNull.Value;
						var resultado = cmdSQL.ExecuteScalar();
						return (long)resultado;
					}
					catch (Exception ex)
					{
						// Any failure, including the open-time work inside the try, is rethrown as
						// a plain Exception holding only the original message text; the original
						// exception is not attached as InnerException.
						throw new Exception("[dbo].[SpfRegK265]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has the given ID; TOP 1 limits the result to at most one row.
		/// </summary>
		public static SpfRegK265 Ler(Int64 SpfRegK265ID)
		{
			SpfRegK265 SpfRegK265 = new SpfRegK265();
			DataSet Resultado = new DataSet();

			using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdSQL = new SqlCommand())
				{
					cmdSQL.Connection = conexaoComBancoDeDados;
					cmdSQL.Connection.Open();

		            cmdSQL.CommandText = "SELECT TOP 1 * " +
										"FROM [dbo].[SpfRegK265] " +
										"WHERE [dbo].[SpfRegK265].[ID] = @p_ID";

					cmdSQL.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK265ID;

					SqlDataAdapter adapter = new SqlDataAdapter(cmdSQL);
					adapter.Fill(Resultado);
					cmdSQL.Connection.Close();

					// An empty first table means no match, so null is returned before
					// ParseSpfRegK265 would index a missing row.
					if (Resultado.Tables[0].Rows.Count == 0)
						return null;

					SpfRegK265 = ParseSpfRegK265(Resultado.Tables[0].Rows[0]);
					return SpfRegK265;
				}
			}
		}

		/// <summary>
		/// Returns false when Ler finds no row with the object's ID, and true only when the UPDATE
		/// reports exactly one affected row.
		/// </summary>
		public static bool Alterar(SpfRegK265 _SpfRegK265)
		{
			if (Ler(_SpfRegK265.ID) != null)
			{
				using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmdSQL = new SqlCommand())
					{
						cmdSQL.Connection = conexaoComBancoDeDados;
					    cmdSQL.Connection.Open();

						try
						{
							cmdSQL.CommandText = @"UPDATE [dbo].[SpfRegK265]
					SET
						[dbo].[SpfRegK265].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK265].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK265].[HASH] = @p_HASH,
						[dbo].[SpfRegK265].[REG] = @p_REG,
						[dbo].[SpfRegK265].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK265].[QTD_CONS] = @p_QTD_CONS,
						[dbo].[SpfRegK265].[QTD_RET] = @p_QTD_RET
					WHERE [dbo].[SpfRegK265].[ID] = @p_ID";
							// @p_ID appears only in the WHERE clause, so the ID itself is never
							// changed by this update.
							cmdSQL.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK265.ID;
							cmdSQL.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK265.ID_PAI;
							cmdSQL.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK265.LINHA;
							cmdSQL.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK265.HASH;
							cmdSQL.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegK265.REG != null) ? _SpfRegK265.REG : (object)DBNull.Value;
							cmdSQL.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = (_SpfRegK265.COD_ITEM != null) ? _SpfRegK265.COD_ITEM : (object)DBNull.Value;
							cmdSQL.Parameters.Add("@p_QTD_CONS", SqlDbType.Decimal).Value = (_SpfRegK265.QTD_CONS.HasValue) ? _SpfRegK265.QTD_CONS : (object)DBNull.Value;
							cmdSQL.Parameters.Add("@p_QTD_RET", SqlDbType.Decimal).Value = (_SpfRegK265.QTD_RET.HasValue) ? _SpfRegK265.QTD_RET : (object)DBNull.Value;
							int retorno = cmdSQL.ExecuteNonQuery();
							return (retorno == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK265]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
				    }
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same existence check as Alterar: false when no row matches, true only when
		/// exactly one row was deleted.
		/// </summary>
		public static bool Excluir(Int64 SpfRegK265ID)
		{
			if (Ler(SpfRegK265ID) != null)
			{
				using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmdSQL = new SqlCommand())
					{
						cmdSQL.Connection = conexaoComBancoDeDados;
					    cmdSQL.Connection.Open();

						try
						{
							cmdSQL.CommandText = @"DELETE FROM [dbo].[SpfRegK265] WHERE [dbo].[SpfRegK265].[ID] = @p_ID";
							cmdSQL.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK265ID;
							int retorno = cmdSQL.ExecuteNonQuery();
							cmdSQL.Connection.Close();
							return (retorno == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegK265]DAL - Falha na alteração no banco. \n" +ex.Message);
						}
				    }
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended verbatim after a space, not as a parameter. For example "WHERE
		/// ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegK265] WHERE ID_PAI = 5
		/// ORDER BY LINHA. With no matching rows an empty list is returned.
		/// </summary>
		public static List<SpfRegK265> LerTodos(string whereOrder = null)
		{
			List<SpfRegK265> list = new List<SpfRegK265>();

			DataSet Resultado = new DataSet();

			using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdSQL = new SqlCommand())
				{
					cmdSQL.Connection = conexaoComBancoDeDados;
					cmdSQL.Connection.Open();

		            cmdSQL.CommandText = "SELECT * FROM [dbo].[SpfRegK265]";
                    if (whereOrder != null)
                        cmdSQL.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(cmdSQL);
					adapter.Fill(Resultado);
					cmdSQL.Connection.Close();

					foreach (DataRow row in Resultado.Tables[0].Rows)
					{
						list.Add(ParseSpfRegK265(row));
					}
					return list;
				}
			}
		}

		 /// <summary>
		 /// COUNT(*) returns an SQL int, which is why the scalar is cast to int.
		 /// </summary>
		 public static int LerCount()
		{
			using (SqlConnection conexaoComBancoDeDados = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmdSQL = new SqlCommand())
				{
					cmdSQL.Connection = conexaoComBancoDeDados;
					cmdSQL.Connection.Open();

					cmdSQL.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK265]";
					int resultado = (int)cmdSQL.ExecuteScalar();
					cmdSQL.Connection.Close();
					return resultado;
				 }
			 }
		 }
	}
}
