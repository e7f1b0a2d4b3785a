/*
 * Stores and reads SpfReg1001 records in the [dbo].[SpfReg1001] table through static insert, read,
 * update, delete, list and count methods. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and keeps no state between calls. Ler and LerTodos fill
 * a DataSet and turn each row into an object through ParseSpfReg1001. Alterar and Excluir first
 * call Ler to check that the ID exists, so each of them uses two connections in turn. When the ID
 * is missing they return false without issuing the write.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using Modelo;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1001DAL
	{
		/// <summary>
		/// Reads a row into a new SpfReg1001. Each numeric column goes through ToString and
		/// long.Parse, so a NULL there throws FormatException. A NULL REG or IND_MOV becomes an
		/// empty string, not null.
		/// </summary>
		public static SpfReg1001 ParseSpfReg1001(DataRow row)
		{
			SpfReg1001 _SpfReg1001 = new SpfReg1001()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_MOV = row["IND_MOV"].ToString(),
			};
			
			return _SpfReg1001;
		}

		/// <summary>
		/// ID is left out of the column list because the database generates it. The new key comes
		/// back from the same batch through scope_identity.
		/// </summary>
		public static long Incluir(SpfReg1001 _SpfReg1001)
		{
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand()
				{
					Connection = connection
				})
				{
					comm.Connection.Open();
					try
					{
						// CONVERT to bigint is needed because scope_identity returns a numeric
						// value that would reach .NET as decimal. The unboxing cast (long)_id
						// below would then throw InvalidCastException.
						comm.CommandText = @"INSERT INTO [dbo].[SpfReg1001]
					(
						[dbo].[SpfReg1001].[ID_PAI],
						[dbo].[SpfReg1001].[LINHA],
						[dbo].[SpfReg1001].[HASH],
						[dbo].[SpfReg1001].[REG],
						[dbo].[SpfReg1001].[IND_MOV]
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

						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1001.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1001.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1001.HASH;
						// A null string is sent as DBNull. With the declared sizes of 4 and 1,
						// SqlParameter truncates longer values instead of rejecting them.
						comm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1001.REG != null ? _SpfReg1001.REG : (object)DBNull.Value;
						comm.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = _SpfReg1001.IND_MOV != null ? _SpfReg1001.IND_MOV : (object)DBNull.Value;


						var _id = comm.ExecuteScalar();
						return (long)_id;
					}
					catch (Exception e)
					{
						// Any failure, including the connection opening above, is rethrown as a
						// plain Exception. It keeps the table name and the inner message but not
						// the original exception object.
						throw new Exception("[dbo].[SpfReg1001]" + "DAL - " + "Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID. TOP 1 means that only the first matching row is
		/// parsed even if several matched.
		/// </summary>
		public static SpfReg1001 Ler(long SpfReg1001ID)
		{
			SpfReg1001 _SpfReg1001 = new SpfReg1001();
			DataSet ds =  new DataSet();

			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand()
				{
					Connection = connection
				})
				{
					comm.Connection.Open();

					comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1001] WHERE [dbo].[SpfReg1001].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1001ID;

					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					// Fill leaves an already-open connection open, so it is closed here. The using
					// block would also dispose it.
					comm.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;
					_SpfReg1001 = ParseSpfReg1001(ds.Tables[0].Rows[0]);
					return _SpfReg1001;
				}
			}
		}

		/// <summary>
		/// Returns false both when Ler finds no row with this ID and when the UPDATE affects
		/// anything other than exactly one row. Errors from the existence check in Ler are not
		/// wrapped in the DAL message.
		/// </summary>
		public static bool Alterar(SpfReg1001 _SpfReg1001)
		{
			if(Ler(_SpfReg1001.ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand()
					{
						Connection = connection
					})
					{
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfReg1001]
					SET
						[dbo].[SpfReg1001].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1001].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1001].[HASH] = @p_HASH,
						[dbo].[SpfReg1001].[REG] = @p_REG,
						[dbo].[SpfReg1001].[IND_MOV] = @p_IND_MOV
					WHERE [dbo].[SpfReg1001].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1001.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1001.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1001.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1001.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1001.REG != null ? _SpfReg1001.REG : (object)DBNull.Value;
							comm.Parameters.Add("@p_IND_MOV", SqlDbType.NVarChar, 1).Value = _SpfReg1001.IND_MOV != null ? _SpfReg1001.IND_MOV : (object)DBNull.Value;

							int retorno_qte_registros = comm.ExecuteNonQuery();
							// Success is defined as exactly one affected row. For example, 0 rows
							// (a row deleted after the Ler check) yields false.
							return retorno_qte_registros == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1001]" + "DAL - " + "Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID only after Ler confirms the row exists. Returns true only when exactly one
		/// row is removed.
		/// </summary>
		public static bool Excluir(long SpfReg1001ID)
		{
			if(Ler(SpfReg1001ID) != null)
			{
				using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand()
					{
						Connection = connection
					})
					{
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfReg1001] WHERE [dbo].[SpfReg1001].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1001ID;

							var retorno_qte_registros = comm.ExecuteNonQuery();
							comm.Connection.Close();
							return retorno_qte_registros == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfReg1001]" + "DAL - " + "Falha na alteração no banco. \n" + e.Message);
						}
					}
				}
			}
			return false;
		} 

		/// <summary>
		/// whereOrder is appended verbatim after a single space. For example, "WHERE ID_PAI = 5
		/// ORDER BY LINHA" produces "SELECT * FROM [dbo].[SpfReg1001] WHERE ID_PAI = 5 ORDER BY
		/// LINHA". Null returns every row, and an empty table returns an empty list.
		/// </summary>
		public static List<SpfReg1001> LerTodos(string whereOrder = null)
		{
			var list_SpfReg1001 = new List<SpfReg1001>();
			DataSet ds =  new DataSet();

			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand()
				{
					Connection = connection
				})
				{
					comm.Connection.Open();

					comm.CommandText = @"SELECT * FROM [dbo].[SpfReg1001]";

					if(whereOrder != null)
						comm.CommandText = comm.CommandText + " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					comm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						list_SpfReg1001.Add(ParseSpfReg1001(row));
					}
					return list_SpfReg1001;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand()
				{
					Connection = connection
				})
				{
					comm.Connection.Open();
					comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1001]";

					// COUNT(*) yields an int in SQL Server, so the direct unboxing cast matches. A
					// table above int range would need COUNT_BIG.
					var qtd_registros = (int)comm.ExecuteScalar();
					comm.Connection.Close();
					return  qtd_registros;
				}
			}
		}
	}
}
