/*
 * Maps rows of the SpfRegD195 table to SpfRegD195 objects and back, with static insert, read,
 * update, delete, list and count operations. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it through using blocks, so no connection
 * or transaction is shared between calls. Ler and LerTodos fill a DataSet and hand each row to
 * ParseSpfRegD195. Alterar and Excluir first call Ler and touch the database only when that lookup
 * finds the row. Insert, update and delete errors are rethrown as a plain Exception whose text
 * carries only the inner message.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD195DAL
	{
		/// <summary>
		/// Builds an object from one row. A DBNull in ID, ID_PAI, LINHA or HASH makes long.Parse
		/// throw, while a DBNull in a text column becomes an empty string rather than null.
		/// </summary>
		public static SpfRegD195 ParseSpfRegD195(DataRow row)
		{
			SpfRegD195 m = new SpfRegD195()
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OBS = row["COD_OBS"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),

			};
			return m;
		}
		/// <summary>
		/// Inserts the record and returns the identity the database generated; the ID already on
		/// the object is never sent.
		/// </summary>
		public static long Incluir(SpfRegD195 _SpfRegD195)
		{
			using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = c;
					cmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity() returns
						// the ID created by this INSERT, converted to bigint to fit the long cast
						// below.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD195]
					(
						[dbo].[SpfRegD195].[ID_PAI],
						[dbo].[SpfRegD195].[LINHA],
						[dbo].[SpfRegD195].[HASH],
						[dbo].[SpfRegD195].[REG],
						[dbo].[SpfRegD195].[COD_OBS],
						[dbo].[SpfRegD195].[TXT_COMPL]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OBS,
						@p_TXT_COMPL
					);
					SELECT CONVERT(bigint, scope_identity())";

						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD195.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD195.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD195.HASH;
						// The sizes 4, 6 and 255 set each parameter's declared length, and null
						// strings are stored as SQL NULL.
						cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD195.REG != null ? (Object) _SpfRegD195.REG : DBNull.Value;
						cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD195.COD_OBS != null ? (Object) _SpfRegD195.COD_OBS : DBNull.Value;
						cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = _SpfRegD195.TXT_COMPL != null ? (Object) _SpfRegD195.TXT_COMPL : DBNull.Value;

						Object obj = cmd.ExecuteScalar();
						return (long)obj;
					}
					catch (Exception a)
					{
						throw new Exception("[dbo].[SpfRegD195]DAL - Falha na inclusão no banco. \n" + a.Message);
					}
				}
			}
		}
		/// <summary>
		/// Returns null when no row has this ID; otherwise the row goes through ParseSpfRegD195.
		/// </summary>
		public static SpfRegD195 Ler(long SpfRegD195ID)
		{
			SpfRegD195 SpfRegD195 = new SpfRegD195();
			DataSet ds = new DataSet();

			using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = c;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD195] WHERE [dbo].[SpfRegD195].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD195ID;
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					// The connection was opened before Fill, so Fill leaves it open and it is
					// closed here once the data is loaded.
					cmd.Connection.Close();

					if (ds.Tables[0].Rows.Count == 0) { return null; }

					SpfRegD195 = ParseSpfRegD195(ds.Tables[0].Rows[0]);
					return SpfRegD195;
				}
			}
		}
		/// <summary>
		/// Returns false without running the UPDATE when Ler finds no row with the object's ID.
		/// Otherwise it returns true only if exactly one row changed.
		/// </summary>
		public static bool Alterar(SpfRegD195 _SpfRegD195)
		{
			SpfRegD195 _SpfRegD195Lido = Ler(_SpfRegD195.ID);
			if (_SpfRegD195Lido != null)
			{
				using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = c;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfRegD195]
					SET
						[dbo].[SpfRegD195].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD195].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD195].[HASH] = @p_HASH,
						[dbo].[SpfRegD195].[REG] = @p_REG,
						[dbo].[SpfRegD195].[COD_OBS] = @p_COD_OBS,
						[dbo].[SpfRegD195].[TXT_COMPL] = @p_TXT_COMPL
					WHERE [dbo].[SpfRegD195].[ID] = @p_ID";
							// All columns except ID are overwritten, so fields left null on the
							// object clear the stored text values.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD195.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD195.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD195.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD195.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD195.REG != null ? (Object) _SpfRegD195.REG : DBNull.Value;
							cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = _SpfRegD195.COD_OBS != null ? (Object) _SpfRegD195.COD_OBS : DBNull.Value;
							cmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.VarChar, 255).Value = _SpfRegD195.TXT_COMPL != null ? (Object) _SpfRegD195.TXT_COMPL : DBNull.Value;
							int i = cmd.ExecuteNonQuery();
							return i == 1;
						}
						catch (Exception a)
						{
							throw new Exception("[dbo].[SpfRegD195]DAL - Falha na alteração no banco. \n" + a.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Returns false when the ID is not found; true only when the DELETE removed exactly one
		/// row.
		/// </summary>
		public static bool Excluir(long SpfRegD195ID)
		{
			SpfRegD195 _SpfRegD195Lido = Ler(SpfRegD195ID);
			if (_SpfRegD195Lido != null)
			{
				using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = c;
						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfRegD195] WHERE [dbo].[SpfRegD195].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD195ID;
							int i = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return i == 1;
						}
						catch (Exception a)
						{
							throw new Exception("[dbo].[SpfRegD195]DAL - Falha na alteração no banco. \n" + a.Message);
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// whereOrder is appended after a single space, so it must be complete SQL such as "WHERE
		/// ID_PAI = 5 ORDER BY LINHA". With null, every row is returned.
		/// </summary>
		public static List<SpfRegD195> LerTodos(String whereOrder = null)
		{
			List<SpfRegD195> l = new List<SpfRegD195>();
			DataSet ds = new DataSet();
			// ler todos os registros da tabela
			using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = c;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD195]";
					if (whereOrder != null) { cmd.CommandText = cmd.CommandText + " " + whereOrder; }
					SqlDataAdapter da = new SqlDataAdapter(cmd);
					da.Fill(ds);
					cmd.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						l.Add(ParseSpfRegD195(row));
					}
					return l;
				}
			}
		}

		public static int LerCount()
		{

			using (SqlConnection c = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = c;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD195]";
					// COUNT(*) yields an SQL int, which is why the result is cast to int rather
					// than long.
					int i = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
					return i;
				}
			}
		}

	}
}
