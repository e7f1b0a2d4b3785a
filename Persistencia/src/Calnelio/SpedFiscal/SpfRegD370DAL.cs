/*
 * Maps the [dbo].[SpfRegD370] table to SpfRegD370 objects through static methods, each of which
 * opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao and releases it through
 * using blocks. Reads go through a DataSet filled by SqlDataAdapter, and every row is turned into
 * an object by ParseSpfRegD370. Alterar and Excluir first call Ler to confirm the row exists, so
 * each costs two round trips on separate connections. Incluir lets the database assign ID and
 * hands it back to the caller.
 */
using System;
using System.Data;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegD370DAL
	{
		/// <summary>
		/// Builds one SpfRegD370 from a row that must contain every column listed below. ID,
		/// ID_PAI, LINHA and HASH go through ToString and long.Parse, so a NULL in any of them
		/// throws instead of yielding a default.
		/// </summary>
		public static SpfRegD370 ParseSpfRegD370(DataRow row)
		{
			Nullable<decimal> m_VL_SERV;

			m_VL_SERV = null;

			// The IsNull check must come before parsing, because DBNull.ToString returns an empty
			// string, which decimal.Parse rejects; NULL therefore stays null here.
			if (!row.IsNull("VL_SERV"))
                m_VL_SERV = decimal.Parse(row["VL_SERV"].ToString());
					
			Nullable<decimal> m_VL_BC_ICMS;
	        m_VL_BC_ICMS = null;
				
	        if (!row.IsNull("VL_BC_ICMS"))
	            m_VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			
			Nullable<decimal> m_VL_ICMS;
	        m_VL_ICMS = null;
				
	        if (!row.IsNull("VL_ICMS"))
	            m_VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

			// Text columns use plain ToString, so a database NULL becomes an empty string, not
			// null; saving the object back through Alterar then writes "" instead of NULL.
			SpfRegD370 ManSpfRegD370 = new SpfRegD370
			{
				ID 		 	 = long.Parse(	row["ID"].ToString()   ),
				ID_PAI 	 	 = long.Parse(	row["ID_PAI"].ToString()   ),
				LINHA 	 	 = long.Parse(	row["LINHA"].ToString()   ),
				HASH 	 		 = long.Parse(	row["HASH"].ToString()   ),
				REG 	 	 	 = row["REG"].ToString(),
				COD_MUN_ORIG 	 = row["COD_MUN_ORIG"].ToString(),
				VL_SERV 	 	 = m_VL_SERV,
				QTD_BILH 	 	 = row["QTD_BILH"].ToString(),
				VL_BC_ICMS 	 = m_VL_BC_ICMS,
				VL_ICMS 	 	 = m_VL_ICMS
			};

			return ManSpfRegD370;
		}

		/// <summary>
		/// ID is not sent, since the database generates it. The trailing SELECT CONVERT(bigint,
		/// scope_identity()) runs in the same batch and returns the new ID, which comes back boxed
		/// as a long so the cast below succeeds.
		/// </summary>
		public static long Incluir(SpfRegD370 _SpfRegD370)
		{
			using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand dbComando = new SqlCommand())
				{
					dbComando.Connection = dbConexao;
					// Open runs outside the try, so a connection failure reaches the caller as the
					// original exception, not the wrapped one.
					dbComando.Connection.Open();

					try
					{
						dbComando.CommandText = @"INSERT INTO [dbo].[SpfRegD370]
					(
						[dbo].[SpfRegD370].[ID_PAI],
						[dbo].[SpfRegD370].[LINHA],
						[dbo].[SpfRegD370].[HASH],
						[dbo].[SpfRegD370].[REG],
						[dbo].[SpfRegD370].[COD_MUN_ORIG],
						[dbo].[SpfRegD370].[VL_SERV],
						[dbo].[SpfRegD370].[QTD_BILH],
						[dbo].[SpfRegD370].[VL_BC_ICMS],
						[dbo].[SpfRegD370].[VL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MUN_ORIG,
						@p_VL_SERV,
						@p_QTD_BILH,
						@p_VL_BC_ICMS,
						@p_VL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";
				
						dbComando.Parameters.Add("@p_ID_PAI",				    SqlDbType.BigInt).Value	= _SpfRegD370.ID_PAI;
						dbComando.Parameters.Add("@p_LINHA",				    SqlDbType.BigInt).Value	= _SpfRegD370.LINHA;
						dbComando.Parameters.Add("@p_HASH",				    SqlDbType.BigInt).Value	= _SpfRegD370.HASH;
						// The (object) cast is needed because both branches of the conditional
						// must share one type; a null string is sent as DBNull so the column
						// stores NULL.
						dbComando.Parameters.Add("@p_REG",				          SqlDbType.NVarChar,4).Value	= _SpfRegD370.REG == null ? (object)System.DBNull.Value : _SpfRegD370.REG;
						dbComando.Parameters.Add("@p_COD_MUN_ORIG",				  SqlDbType.NVarChar,7).Value	= _SpfRegD370.COD_MUN_ORIG == null ? (object)System.DBNull.Value : _SpfRegD370.COD_MUN_ORIG;
						// Only SqlDbType.Decimal is set here, with no precision or scale on the
						// parameter.
						dbComando.Parameters.Add("@p_VL_SERV",					  SqlDbType.Decimal).Value  = _SpfRegD370.VL_SERV == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_SERV;
						dbComando.Parameters.Add("@p_QTD_BILH",				  SqlDbType.NVarChar,255).Value	= _SpfRegD370.QTD_BILH == null ? (object)System.DBNull.Value : _SpfRegD370.QTD_BILH;
						dbComando.Parameters.Add("@p_VL_BC_ICMS",				  SqlDbType.Decimal).Value  = _SpfRegD370.VL_BC_ICMS == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_BC_ICMS;
						dbComando.Parameters.Add("@p_VL_ICMS",					  SqlDbType.Decimal).Value  = _SpfRegD370.VL_ICMS == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_ICMS;


						object oRet = dbComando.ExecuteScalar();
						return (long)oRet;
					}

					catch (Exception ex)
					{
						// Only the message of the original exception is kept; its type and stack
						// trace are not attached as an inner exception.
						throw new System.Exception("[dbo].[SpfRegD370]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns null when no row has the given ID; otherwise the placeholder object created
		/// below is replaced by the parsed row.
		/// </summary>
		public static SpfRegD370 Ler(long SpfRegD370ID)
		{
			SpfRegD370 SpfRegD370 = new SpfRegD370();
			DataSet d = new DataSet();

			using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand dbComando = new SqlCommand())
				{
					dbComando.Connection = dbConexao;
					dbComando.Connection.Open();
					dbComando.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD370] WHERE [dbo].[SpfRegD370].[ID] = @p_ID";

					dbComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD370ID;

					SqlDataAdapter da = new SqlDataAdapter(dbComando);
					da.Fill(d);
					
					// The explicit Close comes before parsing, so the connection is released
					// before the row is converted; the using block would also dispose it.
					dbComando.Connection.Close();

					if (d.Tables[0].Rows.Count == 0)
						return null;
					
					SpfRegD370 = ParseSpfRegD370(d.Tables[0].Rows[0]);
					
					return SpfRegD370;
				}
			}
		}
		
		/// <summary>
		/// Returns false without touching the database further when Ler finds no row. It returns
		/// true only when exactly one row was updated. Every column except ID is overwritten, so
		/// null properties clear the stored values.
		/// </summary>
		public static bool Alterar(SpfRegD370 _SpfRegD370)
		{
			// Verifica se aquele SpfRegD370 existe, antes de alterar ele na tabela [dbo].[SpfRegD370].
			if (Ler(_SpfRegD370.ID) != null)
			{
				using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand dbComando = new SqlCommand())
					{
						dbComando.Connection = dbConexao;
						dbComando.Connection.Open();

						try
						{
							dbComando.CommandText = @"UPDATE [dbo].[SpfRegD370]
					SET
						[dbo].[SpfRegD370].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD370].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD370].[HASH] = @p_HASH,
						[dbo].[SpfRegD370].[REG] = @p_REG,
						[dbo].[SpfRegD370].[COD_MUN_ORIG] = @p_COD_MUN_ORIG,
						[dbo].[SpfRegD370].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD370].[QTD_BILH] = @p_QTD_BILH,
						[dbo].[SpfRegD370].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD370].[VL_ICMS] = @p_VL_ICMS
					WHERE [dbo].[SpfRegD370].[ID] = @p_ID";

							dbComando.Parameters.Add("@p_ID",               SqlDbType.BigInt).Value	            = _SpfRegD370.ID;
							dbComando.Parameters.Add("@p_ID_PAI",               SqlDbType.BigInt).Value	            = _SpfRegD370.ID_PAI;
							dbComando.Parameters.Add("@p_LINHA",               SqlDbType.BigInt).Value	            = _SpfRegD370.LINHA;
							dbComando.Parameters.Add("@p_HASH",               SqlDbType.BigInt).Value	            = _SpfRegD370.HASH;
							dbComando.Parameters.Add("@p_REG",               SqlDbType.NVarChar,4).Value	            = _SpfRegD370.REG == null ? (object)System.DBNull.Value : _SpfRegD370.REG;
							dbComando.Parameters.Add("@p_COD_MUN_ORIG",               SqlDbType.NVarChar,7).Value	            = _SpfRegD370.COD_MUN_ORIG == null ? (object)System.DBNull.Value : _SpfRegD370.COD_MUN_ORIG;
							dbComando.Parameters.Add("@p_VL_SERV",                     SqlDbType.Decimal).Value                 = _SpfRegD370.VL_SERV == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_SERV;
							dbComando.Parameters.Add("@p_QTD_BILH",               SqlDbType.NVarChar,255).Value	            = _SpfRegD370.QTD_BILH == null ? (object)System.DBNull.Value : _SpfRegD370.QTD_BILH;
							dbComando.Parameters.Add("@p_VL_BC_ICMS",                     SqlDbType.Decimal).Value                 = _SpfRegD370.VL_BC_ICMS == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_BC_ICMS;
							dbComando.Parameters.Add("@p_VL_ICMS",                     SqlDbType.Decimal).Value                 = _SpfRegD370.VL_ICMS == null ? (object)System.DBNull.Value : (object)_SpfRegD370.VL_ICMS;

							// A row deleted between the Ler check and this statement gives 0
							// affected rows, and the method then returns false.
							int iRowAffects = dbComando.ExecuteNonQuery();
							return iRowAffects == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD370]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
		
			return false;
		}

		/// <summary>
		/// Works like Alterar: false when the ID is not found by Ler, and true only when exactly
		/// one row was deleted.
		/// </summary>
		public static bool Excluir(long SpfRegD370ID)
		{
			// Verifica se aquele SpfRegD370 existe, antes de excluir ele da tabela [dbo].[SpfRegD370].
			if (Ler(SpfRegD370ID) != null)
			{
				using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand dbComando = new SqlCommand())
					{
						dbComando.Connection = dbConexao;
						dbComando.Connection.Open();

						try
						{
							dbComando.CommandText = "DELETE FROM [dbo].[SpfRegD370] WHERE [dbo].[SpfRegD370].[ID] = @p_ID";

							dbComando.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD370ID;

							int iRowAffects = dbComando.ExecuteNonQuery();
							dbComando.Connection.Close();

							return iRowAffects == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new System.Exception("[dbo].[SpfRegD370]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// whereOrder is appended after a single space exactly as given, so it must include its own
		/// keywords; for example "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
		/// [dbo].[SpfRegD370] WHERE ID_PAI = 5 ORDER BY LINHA. With null the whole table is read,
		/// and no matching rows give an empty list.
		/// </summary>
		public static System.Collections.Generic.List<SpfRegD370> LerTodos(string whereOrder = null)
		{
			System.Collections.Generic.List<SpfRegD370> lSpfRegD370 = new System.Collections.Generic.List<SpfRegD370>();
			DataSet d = new DataSet();

			using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand dbComando = new SqlCommand())
				{
					dbComando.Connection = dbConexao;
					dbComando.Connection.Open();
					dbComando.CommandText = "SELECT * FROM [dbo].[SpfRegD370]";
					
					if (whereOrder != null)
						dbComando.CommandText += " " + whereOrder;

					SqlDataAdapter da = new SqlDataAdapter(dbComando);
					da.Fill(d);

					dbComando.Connection.Close();

					foreach (DataRow r in d.Tables[0].Rows)
					{
						lSpfRegD370.Add(ParseSpfRegD370(r));
					}

					return lSpfRegD370;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns an int in SQL Server, so the (int) unboxing of the scalar is valid.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection dbConexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand dbComando = new SqlCommand())
				{
					dbComando.Connection = dbConexao;
					dbComando.Connection.Open();
					dbComando.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD370]";
					
					int result = (int)dbComando.ExecuteScalar();
					dbComando.Connection.Close();
					return result;
				}
			}
		}
		
	}
}
