/*
 * Stores and loads [dbo].[SpfReg0220] rows as SpfReg0220 objects, following the same pattern of
 * static insert, read-by-ID, update, delete, list and count methods. Every call uses its own
 * short-lived connection built from RegraNegocio.Conexao, and no fields are shared.
 * ParseSpfReg0220 is the single row-to-object conversion, used by Ler and by LerTodos. Alterar and
 * Excluir depend on Ler returning null for a missing ID, and they stop there without touching the
 * table.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	//Registro tipo 0220 : Unidades de Medidas de Conversão
	public class SpfReg0220DAL
	{
		/// <summary>
		/// Converts one DataRow into an SpfReg0220. ID, ID_PAI, LINHA and HASH are parsed from
		/// their text and must not be NULL. REG, UNID_CONV and COD_BARRA are copied as text.
		/// </summary>
		public static SpfReg0220 ParseSpfReg0220(DataRow row)
		{
			decimal? dFAT_CONV = null;
			// FAT_CONV is the only nullable column handled here. NULL gives a null factor, and a
			// stored 1000 gives 1000m.
			if(!row.IsNull("FAT_CONV")) dFAT_CONV = decimal.Parse(row["FAT_CONV"].ToString());
			SpfReg0220 _SpfReg0220 = 
				new SpfReg0220 
					{ 
						ID = long.Parse(row["ID"].ToString()),
						ID_PAI = long.Parse(row["ID_PAI"].ToString()),
						LINHA = long.Parse(row["LINHA"].ToString()),
						HASH = long.Parse(row["HASH"].ToString()),
						REG = row["REG"].ToString(),
						UNID_CONV = row["UNID_CONV"].ToString(),
						FAT_CONV = dFAT_CONV,
						COD_BARRA = row["COD_BARRA"].ToString()
					};
			return _SpfReg0220;
		}
	
		/// <summary>
		/// Adds the object as a new row and returns the identity that scope_identity gives for this
		/// insert, converted to bigint so the cast to long matches. The ID property of the argument
		/// plays no part in the INSERT.
		/// </summary>
		public static long Incluir(SpfReg0220 _SpfReg0220)
		{
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();

					try
					{
						comm.CommandText = 
							@"INSERT INTO [dbo].[SpfReg0220]
					(
						[dbo].[SpfReg0220].[ID_PAI],
						[dbo].[SpfReg0220].[LINHA],
						[dbo].[SpfReg0220].[HASH],
						[dbo].[SpfReg0220].[REG],
						[dbo].[SpfReg0220].[UNID_CONV],
						[dbo].[SpfReg0220].[FAT_CONV],
						[dbo].[SpfReg0220].[COD_BARRA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UNID_CONV,
						@p_FAT_CONV,
						@p_COD_BARRA
					);
					SELECT CONVERT(bigint, scope_identity())";

						comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.ID_PAI;
						comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.LINHA;
						comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.HASH;
						comm.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg0220.REG != null? (object)_SpfReg0220.REG: DBNull.Value;
						// The declared sizes are NVarChar(6) for UNID_CONV and NVarChar(20) for
						// COD_BARRA. A null string or a FAT_CONV without a value is written as SQL
						// NULL through DBNull.
						comm.Parameters.Add("@p_UNID_CONV", System.Data.SqlDbType.NVarChar, 6).Value = _SpfReg0220.UNID_CONV != null? (object)_SpfReg0220.UNID_CONV: DBNull.Value;
						comm.Parameters.Add("@p_FAT_CONV", System.Data.SqlDbType.Decimal).Value = !_SpfReg0220.FAT_CONV.HasValue ? DBNull.Value : (object)_SpfReg0220.FAT_CONV;
						comm.Parameters.Add("@p_COD_BARRA", System.Data.SqlDbType.NVarChar, 20).Value = _SpfReg0220.COD_BARRA != null? (object)_SpfReg0220.COD_BARRA: DBNull.Value;
						
						var id = comm.ExecuteScalar();
						return (long)id;
					}
					catch (Exception ex)
					{
						// Errors raised while the insert runs are replaced by a plain Exception
						// that carries the table name and the original message text.
						throw new Exception("[dbo].[SpfReg0220]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Fetches the single row with ID equal to SpfReg0220ID using TOP 1, and returns null when
		/// the table has no such ID.
		/// </summary>
		public static SpfReg0220 Ler(long SpfReg0220ID)
		{
            SpfReg0220 ret = new SpfReg0220();

			DataSet ds = new DataSet();

			//using -> Finalizar a conexão
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();;
					
					comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0220] WHERE [dbo].[SpfReg0220].[ID] = @p_ID";
					
					comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0220ID;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);
					comm.Connection.Close();

					//Se o registro não existe
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					ret = ParseSpfReg0220(ds.Tables[0].Rows[0]);
					return ret;
				}
			}
		}
		
		/// <summary>
		/// Overwrites ID_PAI, LINHA, HASH, REG, UNID_CONV, FAT_CONV and COD_BARRA on the row
		/// matching _SpfReg0220.ID. Returns false without any UPDATE when Ler finds nothing.
		/// Otherwise it returns true only when exactly one row is affected, so 0 affected rows
		/// gives false.
		/// </summary>
		public static bool Alterar(SpfReg0220 _SpfReg0220)
		{

            //Só ALTERA SE O REGISTRO EXISTE
			if (Ler(_SpfReg0220.ID) != null) 
			{
				using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();

						try
						{
							comm.CommandText = 
								@"UPDATE [dbo].[SpfReg0220]
					SET
						[dbo].[SpfReg0220].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0220].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0220].[HASH] = @p_HASH,
						[dbo].[SpfReg0220].[REG] = @p_REG,
						[dbo].[SpfReg0220].[UNID_CONV] = @p_UNID_CONV,
						[dbo].[SpfReg0220].[FAT_CONV] = @p_FAT_CONV,
						[dbo].[SpfReg0220].[COD_BARRA] = @p_COD_BARRA
					WHERE [dbo].[SpfReg0220].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.ID;
							comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.ID_PAI;
							comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.LINHA;
							comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0220.HASH;
							comm.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg0220.REG != null? (object)_SpfReg0220.REG: DBNull.Value;
							comm.Parameters.Add("@p_UNID_CONV", System.Data.SqlDbType.NVarChar, 6).Value = _SpfReg0220.UNID_CONV != null? (object)_SpfReg0220.UNID_CONV: DBNull.Value;
							comm.Parameters.Add("@p_FAT_CONV", System.Data.SqlDbType.Decimal).Value = !_SpfReg0220.FAT_CONV.HasValue ? DBNull.Value : (object)_SpfReg0220.FAT_CONV;
							comm.Parameters.Add("@p_COD_BARRA", System.Data.SqlDbType.NVarChar, 20).Value = _SpfReg0220.COD_BARRA != null? (object)_SpfReg0220.COD_BARRA: DBNull.Value;
							
							int result = comm.ExecuteNonQuery();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0220]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Removes the row with SpfReg0220ID after an existence check through Ler. An absent ID
		/// returns false and sends no DELETE, and one deleted row returns true.
		/// </summary>
		public static bool Excluir(long SpfReg0220ID)
		{
			//using -> Finalizar a conexão
			if (Ler(SpfReg0220ID) != null) 
			{
				using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();

						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfReg0220] WHERE [dbo].[SpfReg0220].[ID] = @p_ID";
							
							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0220ID;
							
							int result = comm.ExecuteNonQuery();
							
							comm.Connection.Close();
							
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0220]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Lists every row, appending whereOrder to the SELECT after a single space when it is not
		/// null. Passing "ORDER BY LINHA" returns the rows sorted by LINHA, and a query with no
		/// matches returns an empty list.
		/// </summary>
		public static List<SpfReg0220> LerTodos(string whereOrder = null)
		{
            List<SpfReg0220> list = new List<SpfReg0220>();
			DataSet ds = new DataSet();

			//using -> Finalizar a conexão
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();;

					comm.CommandText = @"SELECT * FROM [dbo].[SpfReg0220]";

					//Se passou um filtro, concatena com a query
					if (whereOrder != null)
						comm.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);
					comm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						list.Add(ParseSpfReg0220(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// Returns the total number of rows in [dbo].[SpfReg0220]. COUNT(*) is an int in SQL
		/// Server, so the cast holds.
		/// </summary>
		public static int LerCount()
		{
			//using -> Finalizar a conexão
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();;

					comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0220]";

					var result = (int)comm.ExecuteScalar();
					comm.Connection.Close();
					return result;
				}
			}
		}
	}
}
