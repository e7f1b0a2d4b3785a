/*
 * Stores SpfReg0015 rows in [dbo].[SpfReg0015] through static methods. Each method opens its own
 * SqlConnection from RegraNegocio.Conexao, so calls share no state. Reads fill a DataSet, and
 * ParseSpfReg0015 turns each DataRow into a model. Alterar and Excluir first call Ler to confirm
 * the ID exists, then run their own command on a second connection. Insert and update failures are
 * rethrown as a plain Exception with the table prefix and the inner message.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfReg0015DAL
	{
		/// <summary>
		/// Maps one row by column name. The four long columns go through ToString and long.Parse,
		/// so a NULL in any of them becomes an empty string and throws FormatException. NULL text
		/// columns come back as empty strings, not null.
		/// </summary>
		public static SpfReg0015 ParseSpfReg0015(DataRow row)
		{
			SpfReg0015 model = new SpfReg0015
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				UF_ST = row["UF_ST"].ToString(),
				IE_ST = row["IE_ST"].ToString(),
			};
			return model;
		}
		public static long Incluir(SpfReg0015 _SpfReg0015)
		{
			using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = connTrans;
					comm.Connection.Open();
					try
					{
						// ID is left out of the column list because the database generates it. The
						// trailing SELECT returns the new identity in the same batch, so
						// ExecuteScalar yields it directly.
						comm.CommandText =
					@"INSERT INTO [dbo].[SpfReg0015]
					(
						[dbo].[SpfReg0015].[ID_PAI],
						[dbo].[SpfReg0015].[LINHA],
						[dbo].[SpfReg0015].[HASH],
						[dbo].[SpfReg0015].[REG],
						[dbo].[SpfReg0015].[UF_ST],
						[dbo].[SpfReg0015].[IE_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UF_ST,
						@p_IE_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0015.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0015.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0015.HASH;
						// Null strings are sent as DBNull so the column is stored as NULL. The
						// sizes 4, 2 and 14 set the declared parameter lengths.
						comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0015.REG != null ? _SpfReg0015.REG : DBNull.Value;
						comm.Parameters.Add("@p_UF_ST", SqlDbType.VarChar, 2).Value = _SpfReg0015.UF_ST != null ? _SpfReg0015.UF_ST : DBNull.Value;
						comm.Parameters.Add("@p_IE_ST", SqlDbType.VarChar, 14).Value = _SpfReg0015.IE_ST != null ? _SpfReg0015.IE_ST : DBNull.Value;

						var retorno = comm.ExecuteScalar();
						// This unboxing cast depends on the CONVERT in the SQL, because
						// SCOPE_IDENTITY on its own returns a numeric value that arrives as
						// decimal.
						return (long)retorno;
					}
					catch (Exception error)
					{
						// Only the inner message is kept, so callers see a plain Exception without
						// the original type or stack trace.
						throw new Exception("[dbo].[SpfReg0015]DAL - Falha na inclusão no banco. \n" + error.Message);
					}
				}
			}
		}
		public static SpfReg0015 Ler(long SpfReg0015ID)
		{
			SpfReg0015 model = new SpfReg0015();
			DataSet ds = new DataSet();
			using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
                    comm.Connection = connTrans;
                    comm.Connection.Open();
					comm.CommandText =
						@"SELECT TOP 1 * FROM [dbo].[SpfReg0015] WHERE [dbo].[SpfReg0015].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0015ID;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);

					comm.Connection.Close();

					// A missing ID gives null rather than an empty model, and Alterar and Excluir
					// test for exactly that.
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					model = ParseSpfReg0015(ds.Tables[0].Rows[0]);
					
					return model;

				}
			}

		}
		public static bool Alterar(SpfReg0015 _SpfReg0015)
		{
			// The existence check runs on its own connection before the update. If the row is
			// missing, the method returns false without sending the UPDATE.
			if (Ler(_SpfReg0015.ID) != null)
			{
				using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = connTrans;
						comm.Connection.Open();
						try
						{
							comm.CommandText =
								@"UPDATE [dbo].[SpfReg0015]
					SET
						[dbo].[SpfReg0015].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0015].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0015].[HASH] = @p_HASH,
						[dbo].[SpfReg0015].[REG] = @p_REG,
						[dbo].[SpfReg0015].[UF_ST] = @p_UF_ST,
						[dbo].[SpfReg0015].[IE_ST] = @p_IE_ST
					WHERE [dbo].[SpfReg0015].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg0015.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg0015.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg0015.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg0015.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg0015.REG != null ? _SpfReg0015.REG : DBNull.Value;
							comm.Parameters.Add("@p_UF_ST", SqlDbType.VarChar, 2).Value = _SpfReg0015.UF_ST != null ? _SpfReg0015.UF_ST : DBNull.Value;
							comm.Parameters.Add("@p_IE_ST", SqlDbType.VarChar, 14).Value = _SpfReg0015.IE_ST != null ? _SpfReg0015.IE_ST : DBNull.Value;

							int retorno = comm.ExecuteNonQuery();
							// Returns true only when exactly one row changed. A row removed
							// between the check and the UPDATE gives 0 and therefore false.
							return retorno == 1 ? true : false;
						}
						catch (Exception error)
						{
							throw new Exception("[dbo].[SpfReg0015]DAL - Falha na alteração no banco. \n" + error.Message);
						}
					}
				}
			}
			return false;
		}
		public static bool Excluir(long SpfReg0015ID)
		{
			// Same pre-check as Alterar: an unknown ID returns false and no DELETE is sent.
			if (Ler(SpfReg0015ID) != null)
			{
				using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = connTrans;
						comm.Connection.Open();
						try
						{
							comm.CommandText =
								@"DELETE FROM [dbo].[SpfReg0015] WHERE [dbo].[SpfReg0015].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg0015ID;

							int retorno = comm.ExecuteNonQuery();
							comm.Connection.Close();
							return retorno == 1 ? true : false;
						}
						catch (Exception error)
						{
							throw new Exception("[dbo].[SpfReg0015]DAL - Falha na alteração no banco. \n" + error.Message);
						}
					}
				}
			}
			return false;
		}
		public static List<SpfReg0015> LerTodos(string whereOrder = null)
		{
			List<SpfReg0015> modelos = new List<SpfReg0015>();
			DataSet ds = new DataSet();
			using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = connTrans;
					comm.Connection.Open();
					comm.CommandText =
						@"SELECT * FROM [dbo].[SpfReg0015]";

					// whereOrder is appended verbatim after one space, so it must be a complete
					// clause, for example "WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every
					// row in table order.
					if (whereOrder != null)
						comm.CommandText = comm.CommandText + " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);

					comm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						modelos.Add(ParseSpfReg0015(row));
					}

					return modelos;

				}
			}

		}
		public static int LerCount()
		{
			using (SqlConnection connTrans = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = connTrans;
					comm.Connection.Open();
					comm.CommandText =
						@"SELECT COUNT(*) FROM [dbo].[SpfReg0015]";
					// COUNT(*) yields an SQL int, which is why the direct cast to int works.
					int retorno = (int)comm.ExecuteScalar();

					comm.Connection.Close();

					return retorno;

				}
			}

		}
	}
}
