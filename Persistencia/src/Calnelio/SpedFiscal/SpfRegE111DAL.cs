/*
 * Moves rows of the SQL Server table dbo.SpfRegE111 to and from SpfRegE111 objects through static
 * insert, read-by-id, update, delete, filtered-list and count methods. Each method opens its own
 * SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao, so calls share no connection or
 * transaction. Reads fill a DataSet and turn each row into an object with ParseSpfRegE111. Writes
 * bind every column as a typed parameter. Alterar and Excluir first call Ler, on a separate
 * connection, to confirm the ID exists before changing anything.
 */
using Microsoft.Data.SqlClient;
using Microsoft.Identity.Client;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegE111DAL
	{
		/// <summary>
		/// Função auxiliar para conversão de DataRow para objeto.
		/// </summary>
		public static SpfRegE111 ParseSpfRegE111(DataRow row)
		{
			// VL_AJ_APUR is the only nullable value column here. A database NULL stays null; any
			// other value is round-tripped through its text form, which decimal.Parse reads back
			// under the same current culture that ToString used.
			decimal? _VL_AJ_APUR = null;	
			if (!row.IsNull("VL_AJ_APUR")) _VL_AJ_APUR = decimal.Parse(row["VL_AJ_APUR"].ToString());

			// The four key columns go through long.Parse, so a NULL in any of them throws
			// FormatException. A NULL string column comes back as "" because DBNull.ToString()
			// returns String.Empty, so a null property stored by Incluir is read back as an empty
			// string.
			var retorno = new SpfRegE111()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_AJ_APUR = row["COD_AJ_APUR"].ToString(),
				DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(),
				VL_AJ_APUR = _VL_AJ_APUR,
			};
			return retorno;
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Incluir na tabela dbo.SpfRegE111.
		/// </summary>
		public static long Incluir(SpfRegE111 _SpfRegE111)
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					try
					{
						// ID is not inserted because the table generates it. The trailing SELECT
						// in the same batch returns it through scope_identity(), which sees only
						// the identity created in this scope.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegE111]
					(
						[dbo].[SpfRegE111].[ID_PAI],
						[dbo].[SpfRegE111].[LINHA],
						[dbo].[SpfRegE111].[HASH],
						[dbo].[SpfRegE111].[REG],
						[dbo].[SpfRegE111].[COD_AJ_APUR],
						[dbo].[SpfRegE111].[DESCR_COMPL_AJ],
						[dbo].[SpfRegE111].[VL_AJ_APUR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ_APUR,
						@p_DESCR_COMPL_AJ,
						@p_VL_AJ_APUR
					);
					SELECT CONVERT(bigint, scope_identity())";

						// Null strings and a null VL_AJ_APUR are bound as DBNull.Value. The "as
						// object" cast lets ?? combine a string or decimal? with DBNull.
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE111.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE111.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE111.HASH;
						cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE111.REG ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.Char, 8).Value = _SpfRegE111.COD_AJ_APUR ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.Char, 255).Value = _SpfRegE111.DESCR_COMPL_AJ ?? System.DBNull.Value as object;
						cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = _SpfRegE111.VL_AJ_APUR ?? System.DBNull.Value as object;

						var retorno = cmd.ExecuteScalar();
						// CONVERT(bigint, ...) makes ExecuteScalar return a boxed long, which this
						// unboxing cast requires; a row given identity 1542 returns 1542L.
						return (long)retorno;

					}
					catch (Exception ex)
					{
						// Failures inside the try are rethrown as a plain Exception that carries
						// only the table prefix and the original message. A failure in Open
						// happens before the try and propagates unchanged.
						throw new Exception("[dbo].[SpfRegE111]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Ler na tabela dbo.SpfRegE111.
		/// </summary>
		public static SpfRegE111 Ler(long SpfRegE111ID)
		{
			var retorno = new SpfRegE111();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegE111] WHERE [dbo].[SpfRegE111].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE111ID;

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cmd.Connection.Close();

					// No row means the ID does not exist. Returning from inside the using blocks
					// still disposes the command and the connection.
					if (ds.Tables[0].Rows.Count == 0) return null;
					retorno = ParseSpfRegE111(ds.Tables[0].Rows[0]);
				}
			}
			return retorno;
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Alterar na tabela dbo.SpfRegE111.
		/// </summary>
		public static bool Alterar(SpfRegE111 _SpfRegE111)
		{
			// If Ler finds no row with this ID, no UPDATE is sent and false is returned.
			if (Ler(_SpfRegE111.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegE111]
					SET
						[dbo].[SpfRegE111].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegE111].[LINHA] = @p_LINHA,
						[dbo].[SpfRegE111].[HASH] = @p_HASH,
						[dbo].[SpfRegE111].[REG] = @p_REG,
						[dbo].[SpfRegE111].[COD_AJ_APUR] = @p_COD_AJ_APUR,
						[dbo].[SpfRegE111].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfRegE111].[VL_AJ_APUR] = @p_VL_AJ_APUR
					WHERE [dbo].[SpfRegE111].[ID] = @p_ID";

							// Every column is overwritten from the object, so a property left null
							// sets its column to NULL instead of keeping the stored value.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegE111.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegE111.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegE111.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegE111.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegE111.REG ?? System.DBNull.Value as object;
							cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.Char, 8).Value = _SpfRegE111.COD_AJ_APUR ?? System.DBNull.Value as object;
							cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.Char, 255).Value = _SpfRegE111.DESCR_COMPL_AJ ?? System.DBNull.Value as object;
							cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = _SpfRegE111.VL_AJ_APUR ?? System.DBNull.Value as object;

							int retorno = cmd.ExecuteNonQuery();
							// Returns true only when exactly one row changed. Zero rows, for
							// example if the row vanished after the Ler check, gives false.
							return retorno == 1 ? true : false;

						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE111]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Excluir na tabela dbo.SpfRegE111.
		/// </summary>
		public static bool Excluir(long SpfRegE111ID)
		{
			if (Ler(SpfRegE111ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;
						cmd.Connection.Open();

						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegE111] WHERE [dbo].[SpfRegE111].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegE111ID;

							var retorno = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return retorno == 1 ? true : false;

						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegE111]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Ler lista de objetos dbo.SpfRegE111 com clausula where.
		/// </summary>
		public static List<SpfRegE111> LerTodos(string whereOrder = null)
		{
			List<SpfRegE111> retorno = new List<SpfRegE111>();
			DataSet ds = new DataSet();

			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegE111]";
					// whereOrder is appended verbatim after one space, so it must carry its own
					// keywords. "WHERE ID_PAI = 7 ORDER BY LINHA" yields SELECT * FROM
					// [dbo].[SpfRegE111] WHERE ID_PAI = 7 ORDER BY LINHA, and null reads the whole
					// table.
					if (whereOrder != null) cmd.CommandText = cmd.CommandText + " " + whereOrder;

					var da = new SqlDataAdapter(cmd);
					da.Fill(ds);

					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						retorno.Add(ParseSpfRegE111(row));
					}
				}
			}
			return retorno;
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Função para Ler Count na tabela dbo.SpfRegE111.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegE111]";
					// COUNT(*) yields an int, matching the unboxing cast. The count covers the
					// whole table, with no filter.
					int retorno = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();
					return retorno;
				}
			}
		}
		//---------------------------------------------------------------------------
	}
}
