/*
 * Reads and writes the SpfRegD120 table with static methods, each using its own SqlConnection from
 * RegraNegocio.Conexao that is disposed when the call ends. ParseSpfRegD120 is the single
 * row-to-object mapping used by Ler and LerTodos. Alterar and Excluir check existence through Ler
 * before opening a second connection for the change, returning false for an unknown ID. Failures
 * inside their try blocks are rethrown as a new Exception carrying a table prefix and the inner
 * message only.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using System.Runtime.CompilerServices;
using FiscalBr.EFDFiscal.BlocoD;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD120DAL 
	{		
		/// <summary>
		/// All columns except the four longs are text, and a NULL text cell becomes an empty string
		/// because DBNull.ToString returns one. A NULL in ID, ID_PAI, LINHA or HASH makes
		/// Int64.Parse throw FormatException.
		/// </summary>
		public static SpfRegD120 ParseSpfRegD120(DataRow row)
		{
			SpfRegD120 _SpfRegD120 = new SpfRegD120
			{
				ID = Int64.Parse(row["ID"].ToString()),
				ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
				LINHA = Int64.Parse(row["LINHA"].ToString()),
				HASH = Int64.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MUN_ORIG = row["COD_MUN_ORIG"].ToString(),
				COD_MUN_DEST = row["COD_MUN_DEST"].ToString(),
				VEIC_ID = row["VEIC_ID"].ToString(),
				UF_ID = row["UF_ID"].ToString()
			};
			return _SpfRegD120;
		}

		/// <summary>
		/// The database generates ID; the caller must take the returned key, since the object's ID
		/// property is left unchanged.
		/// </summary>
		public static long Incluir(SpfRegD120 _SpfRegD120)
		{
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					try
					{
						// Casting SCOPE_IDENTITY, which is numeric, to bigint lets the (long)
						// unboxing cast on the ExecuteScalar result succeed.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD120]
					(
						[dbo].[SpfRegD120].[ID_PAI],
						[dbo].[SpfRegD120].[LINHA],
						[dbo].[SpfRegD120].[HASH],
						[dbo].[SpfRegD120].[REG],
						[dbo].[SpfRegD120].[COD_MUN_ORIG],
						[dbo].[SpfRegD120].[COD_MUN_DEST],
						[dbo].[SpfRegD120].[VEIC_ID],
						[dbo].[SpfRegD120].[UF_ID]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MUN_ORIG,
						@p_COD_MUN_DEST,
						@p_VEIC_ID,
						@p_UF_ID
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD120.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD120.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD120.HASH;
						// A null property is sent as DBNull to store SQL NULL; sizes 4, 7, 7, 7
						// and 2 cap the text sent for REG, the two municipality codes, VEIC_ID and
						// UF_ID.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD120.REG == null ? DBNull.Value : _SpfRegD120.REG;
						cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = _SpfRegD120.COD_MUN_ORIG == null ? DBNull.Value : _SpfRegD120.COD_MUN_ORIG;
						cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NVarChar, 7).Value = _SpfRegD120.COD_MUN_DEST == null ? DBNull.Value : _SpfRegD120.COD_MUN_DEST;
						cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NVarChar, 7).Value = _SpfRegD120.VEIC_ID == null ? DBNull.Value : _SpfRegD120.VEIC_ID;
						cmd.Parameters.Add("@p_UF_ID", SqlDbType.NVarChar, 2).Value = _SpfRegD120.UF_ID == null ? DBNull.Value : _SpfRegD120.UF_ID;
						object id = cmd.ExecuteScalar();

						return (long)id;
					}
					catch (Exception exc)
					{
						// The original exception is not attached; only its Message survives in the
						// new one.
						throw new Exception("[dbo].[SpfRegD120]DAL - Falha na inclusão no banco. \n" + exc.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID, otherwise the first matching row parsed.
		/// </summary>
		public static SpfRegD120 Ler(long SpfRegD120ID)
		{
			SpfRegD120 _SpfRegD120 = new SpfRegD120();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD120] WHERE [dbo].[SpfRegD120].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD120ID;

					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegD120 = ParseSpfRegD120(ds.Tables[0].Rows[0]);
					return _SpfRegD120;
				}
			}
		}


		/// <summary>
		/// All columns except ID are overwritten from the object; the result is true only when
		/// exactly one row is affected.
		/// </summary>
		public static bool Alterar(SpfRegD120 _SpfRegD120)
		{
			if (Ler(_SpfRegD120.ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD120]
					SET
						[dbo].[SpfRegD120].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD120].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD120].[HASH] = @p_HASH,
						[dbo].[SpfRegD120].[REG] = @p_REG,
						[dbo].[SpfRegD120].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD120].[COD_MUN_DEST] = @p_COD_MUN_DEST,
						[dbo].[SpfRegD120].[VEIC_ID] = @p_VEIC_ID,
						[dbo].[SpfRegD120].[UF_ID] = @p_UF_ID
					WHERE [dbo].[SpfRegD120].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD120.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD120.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD120.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD120.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD120.REG == null ? DBNull.Value : _SpfRegD120.REG;
							cmd.Parameters.Add("@p_COD_MUN_ORIG", SqlDbType.NVarChar, 7).Value = _SpfRegD120.COD_MUN_ORIG == null ? DBNull.Value : _SpfRegD120.COD_MUN_ORIG;
							cmd.Parameters.Add("@p_COD_MUN_DEST", SqlDbType.NVarChar, 7).Value = _SpfRegD120.COD_MUN_DEST == null ? DBNull.Value : _SpfRegD120.COD_MUN_DEST;
							cmd.Parameters.Add("@p_VEIC_ID", SqlDbType.NVarChar, 7).Value = _SpfRegD120.VEIC_ID == null ? DBNull.Value : _SpfRegD120.VEIC_ID;
							cmd.Parameters.Add("@p_UF_ID", SqlDbType.NVarChar, 2).Value = _SpfRegD120.UF_ID == null ? DBNull.Value : _SpfRegD120.UF_ID;
							int AffectedRows = cmd.ExecuteNonQuery();

							return (AffectedRows == 1 ? true : false);
						}
						catch (Exception exc)
						{
							throw new Exception("[dbo].[SpfRegD120]DAL - Falha na alteração no banco. \n" + exc.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns false when Ler finds no row, otherwise true if the DELETE removes exactly one
		/// row.
		/// </summary>
		public static bool Excluir(long SpfRegD120ID)
		{
			if (Ler(SpfRegD120ID) != null)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = conn;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD120] WHERE [dbo].[SpfRegD120].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD120ID;
							int AffectedRows = cmd.ExecuteNonQuery();
							cmd.Connection.Close();

							return (AffectedRows == 1 ? true : false);
						}
						catch (Exception exc)
						{
							throw new Exception("[dbo].[SpfRegD120]DAL - Falha na alteração no banco. \n" + exc.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is concatenated after a space, e.g. "WHERE ID_PAI = 3" reads only children of
		/// parent 3; null returns the whole table and an empty result gives an empty list.
		/// </summary>
		public static List<SpfRegD120> LerTodos(string whereOrder = null)
		{
			List<SpfRegD120> list = new List<SpfRegD120>();
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD120]";
					if (whereOrder != null)
						cmd.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						list.Add(ParseSpfRegD120(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// SQL Server's COUNT(*) is typed int, so the direct (int) cast matches the scalar
		/// returned.
		/// </summary>
		public static int LerCount()
		{
			//Create SQL Connection instance
			using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				//Create SQL Command Instance
				using (SqlCommand cmd = new SqlCommand())
				{

					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD120]";
					int Count = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return Count;
				}
			}
		}

	}
}
