/*
 * Maps rows of the SpfRegC191 table to SpfRegC191 objects and back, with static insert, read,
 * update, delete, list and count methods. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it on exit, so calls share no state. ParseSpfRegC191 is the
 * row-to-object conversion behind Ler and LerTodos. Alterar and Excluir call Ler first, so each
 * write costs two round trips.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC191DAL
    {
		/// <summary>
		/// Essa classe deve ser sobreposta na Models\Calnelio\SpedFiscalBll\SpfRegC191.cs
		/// para aumentar funcionalidade do objeto que foi gerado pelo CodeMaid.
		/// Para que o partialclass assuma a sobreescrita do metodo Parse().
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public static SpfRegC191 ParseSpfRegC191(DataRow row)
		{
			// A NULL amount stays null; otherwise the cell's text is parsed back, so a stored
			// 12.50 becomes 12.50m under the current culture.
			decimal? VL_FCP_OP = null;
			if (!row.IsNull("VL_FCP_OP"))	VL_FCP_OP = decimal.Parse(row["VL_FCP_OP"].ToString());
			decimal? VL_FCP_ST = null;
			if (!row.IsNull("VL_FCP_ST"))	VL_FCP_ST = decimal.Parse(row["VL_FCP_ST"].ToString());
			decimal? VL_FCP_RET = null;
			if (!row.IsNull("VL_FCP_RET"))	VL_FCP_RET = decimal.Parse(row["VL_FCP_RET"].ToString());

            // The four long columns have no null check, so a NULL there makes long.Parse throw
            // FormatException; a NULL REG is read through ToString as an empty string, not null.
            SpfRegC191 x = new SpfRegC191
			{				
				ID						= long.Parse(row["ID"].ToString()),				
				ID_PAI					= long.Parse(row["ID_PAI"].ToString()),				
				LINHA					= long.Parse(row["LINHA"].ToString()),				
				HASH					= long.Parse(row["HASH"].ToString()),				
				REG						= row["REG"].ToString(),				
				VL_FCP_OP				= VL_FCP_OP,
				VL_FCP_ST				= VL_FCP_ST,
				VL_FCP_RET				= VL_FCP_RET
			};

			return x;
		}

		/// <summary>
		/// ID is not sent, and the passed object's ID is left untouched; the caller gets the
		/// database-assigned identity as the return value.
		/// </summary>
		public static long Incluir(SpfRegC191 _SpfRegC191)
		{
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					try
					{
						// SCOPE_IDENTITY returns numeric, and the CONVERT to bigint is what lets
						// the (long) unboxing cast on ExecuteScalar succeed.
						comm.CommandText = @"INSERT INTO [dbo].[SpfRegC191]
					(
						[dbo].[SpfRegC191].[ID_PAI],
						[dbo].[SpfRegC191].[LINHA],
						[dbo].[SpfRegC191].[HASH],
						[dbo].[SpfRegC191].[REG],
						[dbo].[SpfRegC191].[VL_FCP_OP],
						[dbo].[SpfRegC191].[VL_FCP_ST],
						[dbo].[SpfRegC191].[VL_FCP_RET]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_FCP_OP,
						@p_VL_FCP_ST,
						@p_VL_FCP_RET
					);
					SELECT CONVERT(bigint, scope_identity())";

						comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC191.ID_PAI;
						comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC191.LINHA;
						comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC191.HASH;
						// Null values go in as DBNull so the columns store NULL; the size 4 caps
						// how much of REG is sent.
						comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC191.REG ?? DBNull.Value;
						comm.Parameters.Add("@p_VL_FCP_OP", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_OP ?? DBNull.Value;
						comm.Parameters.Add("@p_VL_FCP_ST", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_ST ?? DBNull.Value;
						comm.Parameters.Add("@p_VL_FCP_RET", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_RET ?? DBNull.Value;

						return (long)comm.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// Only the original message text is carried over; the original exception
						// is not attached as InnerException.
						throw new Exception("[dbo].[SpfRegC191]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		public static SpfRegC191 Ler(long SpfRegC191ID)
		{
			SpfRegC191 obj = new SpfRegC191();
			DataSet ds = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC191] WHERE [dbo].[SpfRegC191].[ID] = @p_ID";
					comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC191ID;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					// Fill leaves the already open connection open, hence the Close; it still
					// creates Tables[0] when nothing matches, so the Count check returns null
					// instead of failing.
					da.Fill(ds);
					conn.Close();

					if (ds.Tables[0].Rows.Count == 0) return null;

					obj = ParseSpfRegC191(ds.Tables[0].Rows[0]);
					return obj;
				}
			}
		}

		/// <summary>
		/// Returns false when Ler finds no row with this ID, and true only when the UPDATE changes
		/// exactly one row.
		/// </summary>
		public static bool Alterar(SpfRegC191 _SpfRegC191)
		{
			if (Ler(_SpfRegC191.ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"UPDATE [dbo].[SpfRegC191]
					SET
						[dbo].[SpfRegC191].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC191].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC191].[HASH] = @p_HASH,
						[dbo].[SpfRegC191].[REG] = @p_REG,
						[dbo].[SpfRegC191].[VL_FCP_OP] = @p_VL_FCP_OP,
						[dbo].[SpfRegC191].[VL_FCP_ST] = @p_VL_FCP_ST,
						[dbo].[SpfRegC191].[VL_FCP_RET] = @p_VL_FCP_RET
					WHERE [dbo].[SpfRegC191].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC191.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC191.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC191.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC191.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC191.REG ?? DBNull.Value;
							comm.Parameters.Add("@p_VL_FCP_OP", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_OP ?? DBNull.Value;
							comm.Parameters.Add("@p_VL_FCP_ST", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_ST ?? DBNull.Value;
							comm.Parameters.Add("@p_VL_FCP_RET", SqlDbType.Decimal).Value = (object)_SpfRegC191.VL_FCP_RET ?? DBNull.Value;

							// The existence check ran on another connection, so a row deleted in
							// between yields 0 and false rather than an exception.
							int ret = comm.ExecuteNonQuery();

							return ret == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC191]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Same pattern as Alterar: false for a missing ID, true only when exactly one row is
		/// deleted.
		/// </summary>
		public static bool Excluir(long SpfRegC191ID)
		{
			if (Ler(SpfRegC191ID) != null)
			{
				using (var conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (var comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = "DELETE FROM [dbo].[SpfRegC191] WHERE [dbo].[SpfRegC191].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC191ID;
							int ret = comm.ExecuteNonQuery();
							conn.Close();

							return ret == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC191]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		public static List<SpfRegC191> LerTodos(string whereOrder = null)
		{
			List<SpfRegC191> objLista = new List<SpfRegC191>();
			DataSet ds = new DataSet();
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT * FROM [dbo].[SpfRegC191]";
					// whereOrder is raw SQL added after a space: "WHERE ID_PAI = 5 ORDER BY LINHA"
					// gives SELECT * FROM [dbo].[SpfRegC191] WHERE ID_PAI = 5 ORDER BY LINHA. Null
					// reads the whole table; no match gives an empty list.
					if (whereOrder != null) comm.CommandText += " " + whereOrder;
					SqlDataAdapter da = new SqlDataAdapter(comm);
					da.Fill(ds);
					conn.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						objLista.Add(ParseSpfRegC191(row));
					}
					return objLista;
				}
			}
		}

		public static int LerCount()
		{
			using (var conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (var comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();
					comm.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC191]";
					// COUNT(*) yields a SQL int, which ExecuteScalar returns boxed as int,
					// matching this cast.
					int ret = (int)comm.ExecuteScalar();
					conn.Close();
					return ret;
				}
			}
		}
	}
}
