/*
 * Reads and writes rows of the dbo.SpfRegC178 table through SqlClient, with each public method
 * opening its own connection from RegraNegocio.Conexao. All reads go through ParseSpfRegC178,
 * which maps NULL amount columns to null decimals. Alterar and Excluir call Ler first, so a
 * missing ID gives false after one extra round trip and no write. Incluir returns the
 * database-assigned ID, and write failures are rethrown as a plain Exception carrying the original
 * message.
 */
#region using's

using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

#endregion

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC178DAL
	{
		#region Rotina TO

			/// <summary>
			/// VL_UNID and QUANT_PAD are checked with IsNull first, so a NULL column becomes null
			/// instead of making decimal.Parse fail. ToString and Parse both use the current
			/// culture, so the value survives the text round trip. The long columns have no such
			/// check and throw on NULL, and NULL text columns become empty strings.
			/// </summary>
			public static SpfRegC178 ParseSpfRegC178(DataRow row)
			{
			decimal? VL_UNID;
			VL_UNID = null;
			if (!row.IsNull("VL_UNID"))
			VL_UNID = decimal.Parse(row["VL_UNID"].ToString());
			decimal? QUANT_PAD;
			QUANT_PAD = null;
			if (!row.IsNull("QUANT_PAD"))
			QUANT_PAD = decimal.Parse(row["QUANT_PAD"].ToString());
			SpfRegC178 _SpfRegC178 = new SpfRegC178
			{
				ID	= long.Parse(row["ID"].ToString()),
				ID_PAI	= long.Parse(row["ID_PAI"].ToString()),
				LINHA	= long.Parse(row["LINHA"].ToString()),
				HASH	= long.Parse(row["HASH"].ToString()),
				REG	= row["REG"].ToString(),
				CL_ENQ	= row["CL_ENQ"].ToString(),
				VL_UNID	= VL_UNID,
				QUANT_PAD	= QUANT_PAD,
			};
			return _SpfRegC178;
			}
		#endregion

		#region Métodos Públicos

			/// <summary>
			/// Returns the identity the server generated for the new row. The object's own ID is
			/// neither sent nor updated.
			/// </summary>
			public	static long Incluir(SpfRegC178 _SpfRegC178)
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						// Open runs outside the try, so a connection failure surfaces as the
						// original exception rather than the wrapped message.
						comm.Connection.Open();
						try
						{
							// scope_identity returns numeric, so converting it to bigint is what
							// lets the (long) unboxing cast below succeed; a boxed decimal would
							// throw InvalidCastException.
							comm.CommandText = @"INSERT INTO [dbo].[SpfRegC178]
					(
						[dbo].[SpfRegC178].[ID_PAI],
						[dbo].[SpfRegC178].[LINHA],
						[dbo].[SpfRegC178].[HASH],
						[dbo].[SpfRegC178].[REG],
						[dbo].[SpfRegC178].[CL_ENQ],
						[dbo].[SpfRegC178].[VL_UNID],
						[dbo].[SpfRegC178].[QUANT_PAD]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CL_ENQ,
						@p_VL_UNID,
						@p_QUANT_PAD
					);
					SELECT CONVERT(bigint, scope_identity())";
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC178.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC178.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC178.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = _SpfRegC178.REG != null ? (object)_SpfRegC178.REG : DBNull.Value;
							comm.Parameters.Add("@p_CL_ENQ", SqlDbType.VarChar,5).Value = _SpfRegC178.CL_ENQ != null ? (object)_SpfRegC178.CL_ENQ : DBNull.Value;
							// A null amount is sent as DBNull; otherwise the boxed decimal value
							// is sent.
							comm.Parameters.Add("@p_VL_UNID", SqlDbType.Decimal).Value = !_SpfRegC178.VL_UNID.HasValue ? DBNull.Value : (object)_SpfRegC178.VL_UNID;
							comm.Parameters.Add("@p_QUANT_PAD", SqlDbType.Decimal).Value = !_SpfRegC178.QUANT_PAD.HasValue ? DBNull.Value : (object)_SpfRegC178.QUANT_PAD;
var k = comm.ExecuteScalar();
return (long)k;
						}
						catch (Exception ex)
						{
							// Only ex.Message is kept; the original exception is not attached as
							// InnerException.
							throw new Exception("[dbo].[SpfRegC178]DAL - Falha na inclusão no banco. \n" + ex.Message);
						}
					}
				}
			}

			/// <summary>
			/// Returns the row with this ID, or null when none exists. Errors raised here are not
			/// wrapped.
			/// </summary>
			public	static SpfRegC178 Ler(long SpfRegC178ID)
			{
				SpfRegC178 _SpfRegC178 = new SpfRegC178();
				DataSet ds = new DataSet();
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC178] WHERE [dbo].[SpfRegC178].[ID] = @p_ID";
						comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC178ID;
						SqlDataAdapter da = new SqlDataAdapter(comm);
						da.Fill(ds);
						comm.Connection.Close();
						if (ds.Tables[0].Rows.Count == 0)
							return null;
			_SpfRegC178 = ParseSpfRegC178(ds.Tables[0].Rows[0]);
			return _SpfRegC178;
					}
				}
			}

			/// <summary>
			/// Returns true only when the pre-check finds the row and the UPDATE reports exactly
			/// one affected row. Every column except ID is overwritten, including setting amounts
			/// to NULL when they are null on the object.
			/// </summary>
			public	static bool Alterar(SpfRegC178 _SpfRegC178)
			{
				if (Ler(_SpfRegC178.ID) != null)
				{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
						using (SqlCommand comm = new SqlCommand())
						{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
				comm.CommandText = @"UPDATE [dbo].[SpfRegC178]
					SET
						[dbo].[SpfRegC178].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC178].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC178].[HASH] = @p_HASH,
						[dbo].[SpfRegC178].[REG] = @p_REG,
						[dbo].[SpfRegC178].[CL_ENQ] = @p_CL_ENQ,
						[dbo].[SpfRegC178].[VL_UNID] = @p_VL_UNID,
						[dbo].[SpfRegC178].[QUANT_PAD] = @p_QUANT_PAD
					WHERE [dbo].[SpfRegC178].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC178.ID;
							comm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC178.ID_PAI;
							comm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC178.LINHA;
							comm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC178.HASH;
							comm.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = _SpfRegC178.REG != null ? (object)_SpfRegC178.REG : DBNull.Value;
							comm.Parameters.Add("@p_CL_ENQ", SqlDbType.VarChar,5).Value = _SpfRegC178.CL_ENQ != null ? (object)_SpfRegC178.CL_ENQ : DBNull.Value;
							comm.Parameters.Add("@p_VL_UNID", SqlDbType.Decimal).Value = !_SpfRegC178.VL_UNID.HasValue ? DBNull.Value : (object)_SpfRegC178.VL_UNID;
							comm.Parameters.Add("@p_QUANT_PAD", SqlDbType.Decimal).Value = !_SpfRegC178.QUANT_PAD.HasValue ? DBNull.Value : (object)_SpfRegC178.QUANT_PAD;
			int f = comm.ExecuteNonQuery() ;
			return (f == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC178]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
						}
					}
				}
				// Reached when Ler found no row with this ID.
				return false;
			}

			/// <summary>
			/// Deletes by ID after the same existence check as Alterar, and returns true only when
			/// exactly one row was deleted.
			/// </summary>
			public	static bool Excluir(long SpfRegC178ID)
			{
				if (Ler(SpfRegC178ID) != null)
				{
					using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
					{
						using (SqlCommand comm = new SqlCommand())
						{
						comm.Connection = conn;
						comm.Connection.Open();
						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfRegC178] WHERE [dbo].[SpfRegC178].[ID] = @p_ID";
							comm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC178ID;
						int f = comm.ExecuteNonQuery();
						comm.Connection.Close();
						return (f == 1);
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC178]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
						}
					}
				}
				return false;
			}

			/// <summary>
			/// whereOrder is appended verbatim after a space, so it must be a complete SQL clause,
			/// for example "WHERE ID_PAI = 5 ORDER BY LINHA". When it is null, the whole table is
			/// read. An empty result gives an empty list, never null.
			/// </summary>
			public	static List<SpfRegC178> LerTodos(string whereOrder = null)
			{
				List<SpfRegC178> csl = new List<SpfRegC178>();
				DataSet ds = new DataSet();
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT * FROM [dbo].[SpfRegC178]";
							if (whereOrder != null)
			comm.CommandText = comm.CommandText + " " + whereOrder;
						SqlDataAdapter da = new SqlDataAdapter(comm);
						da.Fill(ds);
						comm.Connection.Close();
						foreach (DataRow row in ds.Tables[0].Rows)
						{
			csl.Add(ParseSpfRegC178(row));
						}
			return csl;
					}
				}
			}

			/// <summary>
			/// SQL Server's COUNT(*) returns int, so the scalar unboxes directly to int.
			/// </summary>
			public	static int LerCount()
			{
				using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();
						comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC178]";
var b = comm.ExecuteScalar();
int c = (int)b;
			comm.Connection.Close();
			return c;
					}
				}
			}
		#endregion
	}
}
