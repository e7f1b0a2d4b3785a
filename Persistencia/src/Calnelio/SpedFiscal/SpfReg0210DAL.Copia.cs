/*
 * Reads and writes rows of the SQL Server table [dbo].[SpfReg0210] as SpfReg0210 objects, with
 * static methods to insert, read one row, update, delete, list and count. Each method opens and
 * disposes its own connection from RegraNegocio.Conexao, so no state is kept between calls. Ler
 * and LerTodos both turn rows into objects through ParseSpfReg0210. Alterar and Excluir call Ler
 * first to check that the row exists, so each of them opens two connections, one after the other.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using FiscalBr.EFDFiscal.Bloco0;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	//Registro tipo 0210 : Consumo Específico de Mtaerial do Resíduos
	public class SpfReg0210DAL
	{
		/// <summary>
		/// Builds one SpfReg0210 from a row that must have the columns ID, ID_PAI, LINHA, HASH,
		/// REG, COD_ITEM_COMP, QTD_COMP and PERDA. Integer columns are read by parsing their string
		/// form, so a NULL in any of them raises a FormatException.
		/// </summary>
		public static SpfReg0210 ParseSpfReg0210(DataRow row)
		{
			// QTD_COMP and PERDA are the only columns checked for NULL. A NULL stays null in the
			// object; any other value is parsed, so a stored 2.5 becomes 2.5m.
			decimal? dQTD_COMP = null;
			if(!row.IsNull("QTD_COMP")) dQTD_COMP = decimal.Parse(row["QTD_COMP"].ToString());
			decimal? dPERDA = null;
			if(!row.IsNull("PERDA")) dPERDA = decimal.Parse(row["PERDA"].ToString());
			SpfReg0210 _SpfReg0210 = 
				new SpfReg0210 
				{ 
					ID = long.Parse(row["ID"].ToString()),
					ID_PAI = long.Parse(row["ID_PAI"].ToString()),
					LINHA = long.Parse(row["LINHA"].ToString()),
					HASH = long.Parse(row["HASH"].ToString()),
					REG = row["REG"].ToString(),
					COD_ITEM_COMP = row["COD_ITEM_COMP"].ToString(),
					QTD_COMP = dQTD_COMP,
					PERDA = dPERDA
				};
			return _SpfReg0210;
		}
	
		/// <summary>
		/// Inserts the object as a new row and returns the ID that SQL Server generated for it. The
		/// object's own ID is neither sent nor updated, so callers must use the return value.
		/// Because the batch ends with CONVERT(bigint, scope_identity()), ExecuteScalar yields a
		/// boxed long, such as 42 when the new row got identity 42.
		/// </summary>
		public static long Incluir(SpfReg0210 _SpfReg0210)
		{
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					// The connection is opened outside the try, so a connection failure reaches
					// the caller as the original exception and not as the wrapped message below.
					comm.Connection.Open();

					try
					{
						comm.CommandText = 
							@"INSERT INTO [dbo].[SpfReg0210]
					(
						[dbo].[SpfReg0210].[ID_PAI],
						[dbo].[SpfReg0210].[LINHA],
						[dbo].[SpfReg0210].[HASH],
						[dbo].[SpfReg0210].[REG],
						[dbo].[SpfReg0210].[COD_ITEM_COMP],
						[dbo].[SpfReg0210].[QTD_COMP],
						[dbo].[SpfReg0210].[PERDA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM_COMP,
						@p_QTD_COMP,
						@p_PERDA
					);
					SELECT CONVERT(bigint, scope_identity())";

						comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.ID_PAI;
						comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.LINHA;
						comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.HASH;
						// Null strings and empty decimals are sent as DBNull, so those columns
						// receive SQL NULL. REG is declared as NVarChar(4) and COD_ITEM_COMP as
						// NVarChar(60).
						comm.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg0210.REG != null? (object)_SpfReg0210.REG: DBNull.Value;
						comm.Parameters.Add("@p_COD_ITEM_COMP", System.Data.SqlDbType.NVarChar, 60).Value = _SpfReg0210.COD_ITEM_COMP != null? (object)_SpfReg0210.COD_ITEM_COMP: DBNull.Value;
						comm.Parameters.Add("@p_QTD_COMP", System.Data.SqlDbType.Decimal).Value = !_SpfReg0210.QTD_COMP.HasValue ? DBNull.Value : (object)_SpfReg0210.QTD_COMP;
						comm.Parameters.Add("@p_PERDA", System.Data.SqlDbType.Decimal).Value = !_SpfReg0210.PERDA.HasValue ? DBNull.Value : (object)_SpfReg0210.PERDA;
						
						var id = comm.ExecuteScalar();
						return (long)id;
					}
					catch (Exception ex)
					{
						// A failure during the insert is rethrown as a plain Exception whose
						// message has the table name, a fixed text and then the original message.
						throw new Exception("[dbo].[SpfReg0210]" + "DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
				}
			}
		}

		/// <summary>
		/// Returns the row whose ID equals SpfReg0210ID, or null when there is none. Alterar and
		/// Excluir use that null as their existence test.
		/// </summary>
		public static SpfReg0210 Ler(long SpfReg0210ID)
		{
            
            SpfReg0210 ret = new SpfReg0210();

			DataSet ds = new DataSet();

			//using -> Finalizar a conexão
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();;
					
					comm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg0210] WHERE [dbo].[SpfReg0210].[ID] = @p_ID";
					
					comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0210ID;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);
					comm.Connection.Close();

					//Se o registro não existe
					if (ds.Tables[0].Rows.Count == 0)
						return null;

					ret = ParseSpfReg0210(ds.Tables[0].Rows[0]);
					return ret;
				}
			}
		}
		
		/// <summary>
		/// Rewrites every column except ID on the row with _SpfReg0210.ID, and returns true only if
		/// exactly one row changed. When Ler finds no row, no UPDATE is sent and the result is
		/// false. When the row disappears between Ler and the UPDATE, ExecuteNonQuery returns 0,
		/// which also gives false.
		/// </summary>
		public static bool Alterar(SpfReg0210 _SpfReg0210)
		{

            //Só ALTERA SE O REGISTRO EXISTE
			if (Ler(_SpfReg0210.ID) != null) 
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
								@"UPDATE [dbo].[SpfReg0210]
					SET
						[dbo].[SpfReg0210].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg0210].[LINHA] = @p_LINHA,
						[dbo].[SpfReg0210].[HASH] = @p_HASH,
						[dbo].[SpfReg0210].[REG] = @p_REG,
						[dbo].[SpfReg0210].[COD_ITEM_COMP] = @p_COD_ITEM_COMP,
						[dbo].[SpfReg0210].[QTD_COMP] = @p_QTD_COMP,
						[dbo].[SpfReg0210].[PERDA] = @p_PERDA
					WHERE [dbo].[SpfReg0210].[ID] = @p_ID";

							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.ID;
							comm.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.ID_PAI;
							comm.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.LINHA;
							comm.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg0210.HASH;
							comm.Parameters.Add("@p_REG", System.Data.SqlDbType.NVarChar, 4).Value = _SpfReg0210.REG != null? (object)_SpfReg0210.REG: DBNull.Value;
							comm.Parameters.Add("@p_COD_ITEM_COMP", System.Data.SqlDbType.NVarChar, 60).Value = _SpfReg0210.COD_ITEM_COMP != null? (object)_SpfReg0210.COD_ITEM_COMP: DBNull.Value;
							comm.Parameters.Add("@p_QTD_COMP", System.Data.SqlDbType.Decimal).Value = !_SpfReg0210.QTD_COMP.HasValue ? DBNull.Value : (object)_SpfReg0210.QTD_COMP;
							comm.Parameters.Add("@p_PERDA", System.Data.SqlDbType.Decimal).Value = !_SpfReg0210.PERDA.HasValue ? DBNull.Value : (object)_SpfReg0210.PERDA;
							
							int result = comm.ExecuteNonQuery();
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0210]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Deletes the row with this ID once Ler has found it. Returns true when one row was
		/// removed and false when the ID did not exist.
		/// </summary>
		public static bool Excluir(long SpfReg0210ID)
		{
			//using -> Finalizar a conexão
			if (Ler(SpfReg0210ID) != null) 
			{
				using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
				{
					using (SqlCommand comm = new SqlCommand())
					{
						comm.Connection = conn;
						comm.Connection.Open();

						try
						{
							comm.CommandText = @"DELETE FROM [dbo].[SpfReg0210] WHERE [dbo].[SpfReg0210].[ID] = @p_ID";
							
							comm.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg0210ID;
							
							int result = comm.ExecuteNonQuery();
							
							comm.Connection.Close();
							
							return result == 1 ? true : false;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg0210]" + "DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Returns all rows, with whereOrder appended after a space when it is given. For example,
		/// "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfReg0210] WHERE ID_PAI
		/// = 7 ORDER BY LINHA. No matching rows gives an empty list, not null.
		/// </summary>
		public static List<SpfReg0210> LerTodos(string whereOrder = null)
		{
            List<SpfReg0210> list = new List<SpfReg0210>();
			DataSet ds = new DataSet();

			//using -> Finalizar a conexão
			using(SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand comm = new SqlCommand())
				{
					comm.Connection = conn;
					comm.Connection.Open();;

					comm.CommandText = @"SELECT * FROM [dbo].[SpfReg0210]";

					//Se passou um filtro, concatena com a query
					if (whereOrder != null)
						comm.CommandText += " " + whereOrder;

					SqlDataAdapter adapter = new SqlDataAdapter(comm);
					adapter.Fill(ds);
					comm.Connection.Close();

					foreach (DataRow row in ds.Tables[0].Rows)
					{
						list.Add(ParseSpfReg0210(row));
					}
					return list;
				}
			}
		}

		/// <summary>
		/// COUNT(*) returns an int, which matches the cast.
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

					comm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg0210]";

					var result = (int)comm.ExecuteScalar();
					comm.Connection.Close();
					return result;
				}
			}
		}
	}
}
