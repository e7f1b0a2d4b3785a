/*
 * Reads and writes rows of the [dbo].[SpfReg1710] table through static methods. Each method opens
 * and disposes its own SqlConnection built from RegraNegocio.Conexao, so no connection or
 * transaction is shared between calls. ParseSpfReg1710 turns the DataRow results of Ler and
 * LerTodos into SpfReg1710 instances. Incluir returns the identity the database generates, while
 * Alterar and Excluir first call Ler and touch the table only when that ID exists. Null string
 * properties are stored as SQL NULL, and failures in the insert, update and delete paths are
 * rethrown as a plain Exception carrying the original message.
 */
using System;
using System.Collections.Generic;

using Microsoft.Data.SqlClient;
using System.Data;

using Modelo;
using Modelo.Configuracao;
using Persistencia;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg1710DAL
	{
		/// <summary>
		/// Maps one result row to a model. The four numeric columns go through ToString and
		/// long.Parse, so a NULL in any of them becomes an empty string and makes long.Parse throw.
		/// </summary>
		public static SpfReg1710 ParseSpfReg1710(DataRow row)
		{
			SpfReg1710 m = new SpfReg1710
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				NUM_DOC_INI = row["NUM_DOC_INI"].ToString(),
				NUM_DOC_FIN = row["NUM_DOC_FIN"].ToString()
			};
			return m;
		}
		public static long Incluir(SpfReg1710 _SpfReg1710)
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;

					cmd.Connection.Open();
					try
					{
						// The trailing SELECT returns the identity created in the same scope as
						// this insert. CONVERT to bigint makes ExecuteScalar hand back a boxed
						// long, which the cast after it unboxes.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1710]
					(
						[dbo].[SpfReg1710].[ID_PAI],
						[dbo].[SpfReg1710].[LINHA],
						[dbo].[SpfReg1710].[HASH],
						[dbo].[SpfReg1710].[REG],
						[dbo].[SpfReg1710].[NUM_DOC_INI],
						[dbo].[SpfReg1710].[NUM_DOC_FIN]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_DOC_INI,
						@p_NUM_DOC_FIN
					);
					SELECT CONVERT(bigint, scope_identity())";
						cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1710.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1710.LINHA;
						cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1710.HASH;
						// Null strings are sent as DBNull.Value so that the column is written as
						// NULL instead of the parameter having no value.
						cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfReg1710.REG != null) ? _SpfReg1710.REG : (object)DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.NVarChar, 12).Value = (_SpfReg1710.NUM_DOC_INI != null) ? _SpfReg1710.NUM_DOC_INI : (object)DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.NVarChar, 12).Value = (_SpfReg1710.NUM_DOC_FIN != null) ? _SpfReg1710.NUM_DOC_FIN : (object)DBNull.Value;

						object _SpfReg1710ID = cmd.ExecuteScalar();

						return (long)_SpfReg1710ID;
					}
					catch (Exception ex)
					{
						// Only the message of the caught exception is kept, and the original
						// exception is not attached as an inner exception. The enclosing using
						// blocks still dispose the connection.
						throw new System.Exception("[dbo].[SpfReg1710]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		public static SpfReg1710 Ler(long SpfReg1710ID)
		{
			SpfReg1710 m = new SpfReg1710();

			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1710] WHERE [dbo].[SpfReg1710].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1710ID;

					SqlDataAdapter ad = new SqlDataAdapter(cmd);
					ad.Fill(ds);

					cmd.Connection.Close();
					// Returns null when no row has this ID. Alterar and Excluir rely on this as
					// their existence check.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					m = ParseSpfReg1710(ds.Tables[0].Rows[0]);

					return m;
				}
			}
		}
		public static bool Alterar(SpfReg1710 _SpfReg1710)
		{
			// The existence check runs as a separate query on its own connection before the
			// update. A missing ID returns false without running the UPDATE.
			if (Ler(_SpfReg1710.ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;

						cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1710]
					SET
						[dbo].[SpfReg1710].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1710].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1710].[HASH] = @p_HASH,
						[dbo].[SpfReg1710].[REG] = @p_REG,
						[dbo].[SpfReg1710].[NUM_DOC_INI] = @p_NUM_DOC_INI,
						[dbo].[SpfReg1710].[NUM_DOC_FIN] = @p_NUM_DOC_FIN
					WHERE [dbo].[SpfReg1710].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1710.ID;
							cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1710.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1710.LINHA;
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1710.HASH;
							cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfReg1710.REG != null) ? _SpfReg1710.REG : (object)DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.NVarChar, 12).Value = (_SpfReg1710.NUM_DOC_INI != null) ? _SpfReg1710.NUM_DOC_INI : (object)DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.NVarChar, 12).Value = (_SpfReg1710.NUM_DOC_FIN != null) ? _SpfReg1710.NUM_DOC_FIN : (object)DBNull.Value;

							int _ret = cmd.ExecuteNonQuery();

							// Returns true only when exactly one row was updated. Zero or several
							// affected rows give false.
							return (_ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfReg1710]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		public static bool Excluir(long SpfReg1710ID)
		{
			// As in Alterar, a missing ID returns false and no DELETE is sent.
			if (Ler(SpfReg1710ID) != null)
			{
				using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand cmd = new SqlCommand())
					{
						cmd.Connection = cn;

						cmd.Connection.Open();
						try
						{
							cmd.CommandText = "DELETE FROM [dbo].[SpfReg1710] WHERE [dbo].[SpfReg1710].[ID] = @p_ID";
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1710ID;

							int _ret = cmd.ExecuteNonQuery();

							cmd.Connection.Close();

							// Returns true only when exactly one row was deleted.
							return (_ret == 1 ? true : false);
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfReg1710]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
		public static List<SpfReg1710> LerTodos(string whereOrder = null)
		{
			List<SpfReg1710> _List = new List<SpfReg1710>();

			DataSet ds = new DataSet();
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1710]";
					// whereOrder is appended verbatim after a space, so it must be SQL that can
					// follow the FROM clause, for example "WHERE ID_PAI = 5 ORDER BY LINHA". When
					// it is null, every row is returned.
					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;

					SqlDataAdapter ad = new SqlDataAdapter(cmd);
					ad.Fill(ds);

					cmd.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						_List.Add(ParseSpfReg1710(row));
					}
					return _List;
				}
			}
		}
		public static int LerCount()
		{
			using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand cmd = new SqlCommand())
				{
					cmd.Connection = cn;
					cmd.Connection.Open();

					cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1710]";

					// COUNT(*) yields an int, so the direct cast of the scalar object matches its
					// type.
					int total = (int)cmd.ExecuteScalar();

					cmd.Connection.Close();

					return total;
				}
			}
		}
	}
}
