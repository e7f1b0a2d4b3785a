/*
 * Maps rows of the SpfRegC591 table to SpfRegC591 objects through static ADO.NET calls. Each call
 * opens its own SqlConnection from RegraNegocio.Conexao and disposes it when its using block ends.
 * Reads fill a DataSet with SqlDataAdapter and turn each row into an object with ParseSpfRegC591,
 * so Ler and LerTodos share one mapping. Alterar and Excluir first call Ler to confirm the ID
 * exists, which costs a separate query and connection before the write. Write failures are
 * rethrown as a plain Exception carrying the table name and the original message.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Collections.Generic;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC591DAL
	{
		/// <summary>
		/// Converts each value through ToString and Parse. ID, ID_PAI, LINHA and HASH get no null
		/// check, so those columns are assumed to be non-null in every row passed in.
		/// </summary>
		public static SpfRegC591 ParseSpfRegC591(DataRow row)
		{
			//parse dos campos nullable
			decimal? VL_FCP_OP = null;
			// The two FCP values are the only nullable columns here: a database NULL stays null
			// instead of reaching decimal.Parse.
			if (!row.IsNull("VL_FCP_OP"))
				VL_FCP_OP = decimal.Parse(row["VL_FCP_OP"].ToString());
			decimal? VL_FCP_ST = null;
			if (!row.IsNull("VL_FCP_ST"))
				VL_FCP_ST = decimal.Parse(row["VL_FCP_ST"].ToString());
			//cria o objeto 
			SpfRegC591 _SpfRegC591 = new SpfRegC591
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_FCP_OP = VL_FCP_OP,
				VL_FCP_ST = VL_FCP_ST
			};
			return _SpfRegC591;
		}
		/// <summary>
		/// Inserts every column except ID, which the database assigns, and returns that new ID.
		/// </summary>
		public static long Incluir(SpfRegC591 _SpfRegC591)
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					try
					{

						// The trailing SELECT runs in the same batch, so scope_identity returns
						// the identity created by this INSERT. CONVERT to bigint makes
						// ExecuteScalar return a boxed long that the (long) cast below can unbox;
						// the raw scope_identity result is numeric, would arrive as a decimal and
						// would make the cast throw.
						com.CommandText = @"INSERT INTO [dbo].[SpfRegC591]
					(
						[dbo].[SpfRegC591].[ID_PAI],
						[dbo].[SpfRegC591].[LINHA],
						[dbo].[SpfRegC591].[HASH],
						[dbo].[SpfRegC591].[REG],
						[dbo].[SpfRegC591].[VL_FCP_OP],
						[dbo].[SpfRegC591].[VL_FCP_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_FCP_OP,
						@p_VL_FCP_ST
					);
					SELECT CONVERT(bigint, scope_identity())";
						com.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC591.ID_PAI;
						com.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC591.LINHA;
						com.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC591.HASH;
						// Null strings and null decimals are sent as DBNull.Value; the (object)
						// cast gives both branches of the conditional one common type.
						com.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC591.REG == null) ? (object)DBNull.Value : _SpfRegC591.REG;
						com.Parameters.Add("@p_VL_FCP_OP", SqlDbType.Decimal).Value = (_SpfRegC591.VL_FCP_OP == null) ? (object)DBNull.Value : _SpfRegC591.VL_FCP_OP;
						com.Parameters.Add("@p_VL_FCP_ST", SqlDbType.Decimal).Value = (_SpfRegC591.VL_FCP_ST == null) ? (object)DBNull.Value : _SpfRegC591.VL_FCP_ST;
						
						object objret = com.ExecuteScalar();
						return (long)objret;
					}
					catch (Exception ex)
					{
						// Only the message text of the caught error is carried into the new
						// exception.
						throw new Exception("[dbo].[SpfRegC591]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no row has this ID; TOP 1 keeps the result to a single row.
		/// </summary>
		public static SpfRegC591 Ler(long SpfRegC591ID)
		{
			SpfRegC591 _SpfRegC591 = new SpfRegC591();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC591] WHERE [dbo].[SpfRegC591].[ID] = @p_ID";

					com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC591ID;
				
					SqlDataAdapter da = new SqlDataAdapter(com);
					da.Fill(ds);
					// The rows are already copied into the DataSet, so the connection can close
					// before they are examined.
					com.Connection.Close();
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC591 = ParseSpfRegC591(ds.Tables[0].Rows[0]);
					return _SpfRegC591;
				}
			}
		}

		/// <summary>
		/// Returns false without sending an UPDATE when Ler finds no row for _SpfRegC591.ID.
		/// Otherwise every column except ID is overwritten with the object's values, nulls
		/// included.
		/// </summary>
		public static bool Alterar(SpfRegC591 _SpfRegC591)
		{
			if (Ler(_SpfRegC591.ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand com = new SqlCommand())
					{
						com.Connection = con;
						com.Connection.Open();
						try
						{
							com.CommandText = @"UPDATE [dbo].[SpfRegC591]
					SET
						[dbo].[SpfRegC591].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC591].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC591].[HASH] = @p_HASH,
						[dbo].[SpfRegC591].[REG] = @p_REG,
						[dbo].[SpfRegC591].[VL_FCP_OP] = @p_VL_FCP_OP,
						[dbo].[SpfRegC591].[VL_FCP_ST] = @p_VL_FCP_ST
					WHERE [dbo].[SpfRegC591].[ID] = @p_ID";
							com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC591.ID;
							com.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC591.ID_PAI;
							com.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC591.LINHA;
							com.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC591.HASH;
							com.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfRegC591.REG == null) ? (object)DBNull.Value : _SpfRegC591.REG;
							com.Parameters.Add("@p_VL_FCP_OP", SqlDbType.Decimal).Value = (_SpfRegC591.VL_FCP_OP == null) ? (object)DBNull.Value : _SpfRegC591.VL_FCP_OP;
							com.Parameters.Add("@p_VL_FCP_ST", SqlDbType.Decimal).Value = (_SpfRegC591.VL_FCP_ST == null) ? (object)DBNull.Value : _SpfRegC591.VL_FCP_ST;
							
							int _regafetados = com.ExecuteNonQuery();

							// True only when exactly one row changed. If the row was removed
							// between the Ler check and this statement, 0 rows are affected and
							// the result is false.
							return _regafetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC591]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID after the same existence check as Alterar. Returns false when Ler finds
		/// nothing and true when exactly one row is removed.
		/// </summary>
		public static bool Excluir(long SpfRegC591ID)
		{
			if (Ler(SpfRegC591ID) != null)
			{
				using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand com = new SqlCommand())
					{
						com.Connection = con;
						com.Connection.Open();
						try
						{
							com.CommandText = "DELETE FROM [dbo].[SpfRegC591] WHERE [dbo].[SpfRegC591].[ID] = @p_ID";
							com.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC591ID;
							int _regafetados = com.ExecuteNonQuery();
							con.Close();

							return _regafetados == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC591]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// whereOrder is appended after a single space exactly as given, so it must be complete SQL
		/// text such as a WHERE and/or ORDER BY clause. Null reads the whole table. No matching
		/// rows give an empty list, never null.
		/// </summary>
		public static List<SpfRegC591> LerTodos(string whereOrder = null)
		{
			List<SpfRegC591> lista = new List<SpfRegC591>();
			DataSet ds = new DataSet();
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT * FROM [dbo].[SpfRegC591]";
					if (whereOrder != null)
						com.CommandText += " " + whereOrder;
					
					SqlDataAdapter da = new SqlDataAdapter(com);
					da.Fill(ds);
					com.Connection.Close();
					foreach (DataRow row in ds.Tables[0].Rows)
					{
						lista.Add(ParseSpfRegC591(row));
					}
					return lista;
				}
			}
		}

		public static int LerCount()
		{
			using (SqlConnection con = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand com = new SqlCommand())
				{
					com.Connection = con;
					com.Connection.Open();
					com.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC591]";
					// COUNT(*) yields an int, which matches the direct (int) unboxing of the
					// ExecuteScalar result.
					int count = (int)com.ExecuteScalar();

					com.Connection.Close();
					return count;
				}
			}
		}
	}
}
