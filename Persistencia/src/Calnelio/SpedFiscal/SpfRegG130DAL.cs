/*
 * Maps rows of the SQL Server table [dbo].[SpfRegG130] to and from SpfRegG130 objects through
 * static methods. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao. Reads fill a DataSet through a SqlDataAdapter and pass
 * each row to ParseSpfRegG130, while writes bind every column as a typed parameter. Alterar and
 * Excluir call Ler first, so an update or delete costs two round trips, and an unknown ID returns
 * false before any write is tried.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegG130DAL
	{
		/// <summary>
		/// Builds an object from one table row. Numeric columns go through ToString and long.Parse,
		/// so a NULL in ID, ID_PAI, LINHA or HASH throws a FormatException. String columns holding
		/// NULL come back as an empty string rather than null, because DBNull converts to empty
		/// text, so a null written by Incluir does not read back as null.
		/// </summary>
		public static SpfRegG130 ParseSpfRegG130(DataRow row)
		{
			DateTime? dT_DOC = null;
			// DT_DOC is the only column checked for NULL. Its value is turned to text and parsed
			// back, which relies on the current culture reading the format it wrote.
			if (!row.IsNull("DT_DOC")) dT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

			SpfRegG130 objSpfRegG130 = new SpfRegG130
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				IND_EMIT = row["IND_EMIT"].ToString(),
				COD_PART = row["COD_PART"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SERIE = row["SERIE"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				CHV_NFE_CTE = row["CHV_NFE_CTE"].ToString(),
				DT_DOC = dT_DOC,
				NUM_DA = row["NUM_DA"].ToString()
			};

			return objSpfRegG130;
		}

		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns the new ID. Any
		/// failure is rethrown as a plain Exception that carries only the original message, not the
		/// original exception.
		/// </summary>
		public static long Incluir(SpfRegG130 _SpfRegG130)
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();

				try
				{
					// The trailing SELECT returns scope_identity() for this insert. The CONVERT to
					// bigint is needed because scope_identity() yields a numeric value that
					// ExecuteScalar would box as decimal, and the (long) unboxing cast below would
					// then throw.
					comm.CommandText = @"INSERT INTO [dbo].[SpfRegG130]
					(
						[dbo].[SpfRegG130].[ID_PAI],
						[dbo].[SpfRegG130].[LINHA],
						[dbo].[SpfRegG130].[HASH],
						[dbo].[SpfRegG130].[REG],
						[dbo].[SpfRegG130].[IND_EMIT],
						[dbo].[SpfRegG130].[COD_PART],
						[dbo].[SpfRegG130].[COD_MOD],
						[dbo].[SpfRegG130].[SERIE],
						[dbo].[SpfRegG130].[NUM_DOC],
						[dbo].[SpfRegG130].[CHV_NFE_CTE],
						[dbo].[SpfRegG130].[DT_DOC],
						[dbo].[SpfRegG130].[NUM_DA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_EMIT,
						@p_COD_PART,
						@p_COD_MOD,
						@p_SERIE,
						@p_NUM_DOC,
						@p_CHV_NFE_CTE,
						@p_DT_DOC,
						@p_NUM_DA
					);
					SELECT CONVERT(bigint, scope_identity())";

					comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG130.ID_PAI;
					comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG130.LINHA;
					comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG130.HASH;
					// Null strings are sent as DBNull, and the declared size limits how many
					// characters the parameter sends.
					comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG130.REG != null ? (object)_SpfRegG130.REG : DBNull.Value;
					comm.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegG130.IND_EMIT != null ? (object)_SpfRegG130.IND_EMIT : DBNull.Value;
					comm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegG130.COD_PART != null ? (object)_SpfRegG130.COD_PART : DBNull.Value;
					comm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegG130.COD_MOD != null ? (object)_SpfRegG130.COD_MOD : DBNull.Value;
					comm.Parameters.Add("@p_SERIE", SqlDbType.VarChar, 3).Value = _SpfRegG130.SERIE != null ? (object)_SpfRegG130.SERIE : DBNull.Value;
					comm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegG130.NUM_DOC != null ? (object)_SpfRegG130.NUM_DOC : DBNull.Value;
					comm.Parameters.Add("@p_CHV_NFE_CTE", SqlDbType.VarChar, 44).Value = _SpfRegG130.CHV_NFE_CTE != null ? (object)_SpfRegG130.CHV_NFE_CTE : DBNull.Value;
					// The nullable date is boxed only when it has a value, and SqlDbType.Date
					// stores the day without any time part.
					comm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegG130.DT_DOC == null ? DBNull.Value : (object)_SpfRegG130.DT_DOC;
					comm.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = _SpfRegG130.NUM_DA != null ? (object)_SpfRegG130.NUM_DA : DBNull.Value;
					object returnValue = comm.ExecuteScalar();

					return (long)returnValue;
				}
				catch (Exception ex)
				{
					throw new Exception("[dbo].[SpfRegG130]DAL - Falha na inclusão no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns the row with the given ID, or null when there is none. The DataSet is filled
		/// while the connection is open and is parsed after the connection is closed.
		/// </summary>
		public static SpfRegG130 Ler(long SpfRegG130ID)
		{
			SpfRegG130 objSpfRegG130 = new SpfRegG130();
			DataSet dsSpfRegG130 = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();
				comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegG130] WHERE [dbo].[SpfRegG130].[ID] = @p_ID";
				            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG130ID;SqlDataAdapter sqlda = new SqlDataAdapter(comm);
				sqlda.Fill(dsSpfRegG130);
				comm.Connection.Close();

				if (dsSpfRegG130.Tables[0].Rows.Count == 0)
					return null;

				objSpfRegG130 = ParseSpfRegG130(dsSpfRegG130.Tables[0].Rows[0]);
				return objSpfRegG130;
			}
		}

		/// <summary>
		/// Updates every column of the row whose ID matches. It returns false when Ler finds no
		/// such row, and otherwise true only if exactly one row was affected. The existence check
		/// and the update run on separate connections.
		/// </summary>
		public static bool Alterar(SpfRegG130 _SpfRegG130)
		{
			if (Ler(_SpfRegG130.ID) == null)
				return false;

			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();

				try
				{
					comm.CommandText = @"UPDATE [dbo].[SpfRegG130]
					SET
						[dbo].[SpfRegG130].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegG130].[LINHA] = @p_LINHA,
						[dbo].[SpfRegG130].[HASH] = @p_HASH,
						[dbo].[SpfRegG130].[REG] = @p_REG,
						[dbo].[SpfRegG130].[IND_EMIT] = @p_IND_EMIT,
						[dbo].[SpfRegG130].[COD_PART] = @p_COD_PART,
						[dbo].[SpfRegG130].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegG130].[SERIE] = @p_SERIE,
						[dbo].[SpfRegG130].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegG130].[CHV_NFE_CTE] = @p_CHV_NFE_CTE,
						[dbo].[SpfRegG130].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegG130].[NUM_DA] = @p_NUM_DA
					WHERE [dbo].[SpfRegG130].[ID] = @p_ID";

					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegG130.ID;
					comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG130.ID_PAI;
					comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG130.LINHA;
					comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG130.HASH;
					comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegG130.REG != null ? (object)_SpfRegG130.REG : DBNull.Value;
					comm.Parameters.Add("@p_IND_EMIT", SqlDbType.VarChar, 1).Value = _SpfRegG130.IND_EMIT != null ? (object)_SpfRegG130.IND_EMIT : DBNull.Value;
					comm.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegG130.COD_PART != null ? (object)_SpfRegG130.COD_PART : DBNull.Value;
					comm.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegG130.COD_MOD != null ? (object)_SpfRegG130.COD_MOD : DBNull.Value;
					comm.Parameters.Add("@p_SERIE", SqlDbType.VarChar, 3).Value = _SpfRegG130.SERIE != null ? (object)_SpfRegG130.SERIE : DBNull.Value;
					comm.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegG130.NUM_DOC != null ? (object)_SpfRegG130.NUM_DOC : DBNull.Value;
					comm.Parameters.Add("@p_CHV_NFE_CTE", SqlDbType.VarChar, 44).Value = _SpfRegG130.CHV_NFE_CTE != null ? (object)_SpfRegG130.CHV_NFE_CTE : DBNull.Value;
					comm.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = _SpfRegG130.DT_DOC == null ? DBNull.Value : (object)_SpfRegG130.DT_DOC;
					comm.Parameters.Add("@p_NUM_DA", SqlDbType.VarChar, 255).Value = _SpfRegG130.NUM_DA != null ? (object)_SpfRegG130.NUM_DA : DBNull.Value;
					var result = comm.ExecuteNonQuery();

					return (result == 1);
				}
				catch (Exception ex)
				{
					throw new Exception("[dbo].[SpfRegG130]DAL - Falha na alteração no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Deletes by ID with the same check-then-act pattern as Alterar. It returns false if Ler
		/// finds nothing, and otherwise true when exactly one row was removed.
		/// </summary>
		public static bool Excluir(long SpfRegG130ID)
		{
			if (Ler(SpfRegG130ID) == null)
				return false;

			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();

				try
				{
					comm.CommandText = @"DELETE FROM [dbo].[SpfRegG130] WHERE [dbo].[SpfRegG130].[ID] = @p_ID";
					            comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG130ID;var result = comm.ExecuteNonQuery();
					comm.Connection.Close();

					return (result == 1);
				}
				catch (Exception ex)
				{
					throw new Exception("[dbo].[SpfRegG130]DAL - Falha na alteração no banco. \n" + ex.Message);
				}
			}
		}

		/// <summary>
		/// Returns all rows, or the rows picked by whereOrder, which is appended after a single
		/// space. Example: "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegG130]
		/// WHERE ID_PAI = 7 ORDER BY LINHA. An empty result gives an empty list.
		/// </summary>
		public static List<SpfRegG130> LerTodos(string whereOrder = null)
		{
			List<SpfRegG130> lstSpfRegG130 = new List<SpfRegG130>();

			DataSet dsSpfRegG130 = new DataSet();
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();
				comm.CommandText = @"SELECT * FROM [dbo].[SpfRegG130]";
				if (whereOrder != null)
					comm.CommandText += " " + whereOrder;

				SqlDataAdapter sqlda = new SqlDataAdapter(comm);
				sqlda.Fill(dsSpfRegG130);
				comm.Connection.Close();

				foreach (DataRow row in dsSpfRegG130.Tables[0].Rows)
				{
					lstSpfRegG130.Add(ParseSpfRegG130(row));
				}

				return lstSpfRegG130;
			}
		}

		/// <summary>
		/// COUNT(*) returns an int in SQL Server, so the direct (int) cast of the scalar matches.
		/// The count covers the whole table with no filter.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			using (SqlCommand comm = new SqlCommand())
			{
				comm.Connection = conn;
				comm.Connection.Open();
				comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegG130]";
				int count = (int)comm.ExecuteScalar();
				comm.Connection.Close();

				return count;
			}
		}
	}
}
