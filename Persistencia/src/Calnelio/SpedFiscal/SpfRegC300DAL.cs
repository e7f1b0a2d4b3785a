/*
 * Maps rows of the SpfRegC300 table to SpfRegC300 objects and back. Every method except
 * ParseSpfRegC300 opens its own SqlConnection from RegraNegocio.Conexao, runs one parameterized
 * statement and disposes the connection. ParseSpfRegC300 is the single row-to-object conversion
 * that Ler and LerTodos share. Alterar and Excluir first call Ler to check that the row exists, so
 * each of them uses two connections and returns false without touching the table when the ID is
 * absent. Write failures are rethrown as a plain Exception whose text is the table name, a
 * Portuguese message and the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
	public class SpfRegC300DAL
	{
	#region PARSE
		/// <summary>
		/// Builds an SpfRegC300 from a row that must hold every column of the table. DT_DOC and the
		/// three VL_ values become null on database NULL, while the four long columns are parsed
		/// unconditionally and throw FormatException if NULL. Each value round-trips through
		/// ToString and Parse, so dates and decimals are read using the current culture.
		/// </summary>
		public static SpfRegC300 ParseSpfRegC300(DataRow row)
		{	
			DateTime? DT_DOC_ = null;
			if(!row.IsNull("DT_DOC"))
				DT_DOC_ = DateTime.Parse(row["DT_DOC"].ToString());

			decimal? VL_DOC_ = null;
			if(!row.IsNull("VL_DOC"))
				VL_DOC_ = decimal.Parse(row["VL_DOC"].ToString());

			decimal? VL_PIS_ = null;
			if(!row.IsNull("VL_PIS"))
				VL_PIS_ = decimal.Parse(row["VL_PIS"].ToString());

			decimal? VL_COFINS_ = null;
			if(!row.IsNull("VL_COFINS"))
				VL_COFINS_ = decimal.Parse(row["VL_COFINS"].ToString());


			var returnItem = new SpfRegC300(){
				ID = long.Parse(row["ID"].ToString())
				, ID_PAI = long.Parse(row["ID_PAI"].ToString())
				, LINHA = long.Parse(row["LINHA"].ToString())
				, HASH = long.Parse(row["HASH"].ToString())
				, REG = row["REG"].ToString()
				, COD_MOD = row["COD_MOD"].ToString()
				, SER = row["SER"].ToString()
				, SUB = row["SUB"].ToString()
				, NUM_DOC_INI = row["NUM_DOC_INI"].ToString()
				, NUM_DOC_FIN = row["NUM_DOC_FIN"].ToString()
				, DT_DOC = DT_DOC_
				, VL_DOC = VL_DOC_
				, VL_PIS = VL_PIS_
				, VL_COFINS = VL_COFINS_
				, COD_CTA = row["COD_CTA"].ToString()
			};
			
			return returnItem;
		}
	#endregion
	
	#region INCLUIR
		/// <summary>
		/// Inserts one record without its ID and returns the identity value the database assigns;
		/// the passed object's ID property is not updated with it.
		/// </summary>
		public static long Incluir(SpfRegC300 _SpfRegC300)
		{
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					// The connection is opened before the try block, so a failure to connect
					// reaches the caller unwrapped, while failures of the statement itself are
					// wrapped below.
					objCommand.Connection.Open();
									
			        try
			        {
						// The trailing SELECT runs in the same batch, so scope_identity returns
						// the identity generated by this INSERT rather than one from triggers or
						// other sessions; CONVERT to bigint makes ExecuteScalar yield a boxed long
						// that the cast at the return can unbox.
						objCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC300]
					(
						[dbo].[SpfRegC300].[ID_PAI],
						[dbo].[SpfRegC300].[LINHA],
						[dbo].[SpfRegC300].[HASH],
						[dbo].[SpfRegC300].[REG],
						[dbo].[SpfRegC300].[COD_MOD],
						[dbo].[SpfRegC300].[SER],
						[dbo].[SpfRegC300].[SUB],
						[dbo].[SpfRegC300].[NUM_DOC_INI],
						[dbo].[SpfRegC300].[NUM_DOC_FIN],
						[dbo].[SpfRegC300].[DT_DOC],
						[dbo].[SpfRegC300].[VL_DOC],
						[dbo].[SpfRegC300].[VL_PIS],
						[dbo].[SpfRegC300].[VL_COFINS],
						[dbo].[SpfRegC300].[COD_CTA]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_SUB,
						@p_NUM_DOC_INI,
						@p_NUM_DOC_FIN,
						@p_DT_DOC,
						@p_VL_DOC,
						@p_VL_PIS,
						@p_VL_COFINS,
						@p_COD_CTA
					);
					SELECT CONVERT(bigint, scope_identity())";
					
					objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC300.ID_PAI;
					objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC300.LINHA;
					objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC300.HASH;
					// Null strings and empty nullable values are sent as DBNull so the column
					// stores NULL; the VarChar sizes declared here match the ones used in Alterar.
					objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC300.REG != null ? _SpfRegC300.REG : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC300.COD_MOD != null ? _SpfRegC300.COD_MOD : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC300.SER != null ? _SpfRegC300.SER : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegC300.SUB != null ? _SpfRegC300.SUB : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.VarChar, 6).Value = _SpfRegC300.NUM_DOC_INI != null ? _SpfRegC300.NUM_DOC_INI : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.VarChar, 6).Value = _SpfRegC300.NUM_DOC_FIN != null ? _SpfRegC300.NUM_DOC_FIN : (object)DBNull.Value;
					objCommand.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegC300.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegC300.DT_DOC;
					objCommand.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC300.VL_DOC.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_DOC;
					objCommand.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC300.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_PIS;
					objCommand.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC300.VL_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_COFINS;
					objCommand.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegC300.COD_CTA != null ? _SpfRegC300.COD_CTA : (object)DBNull.Value;
	
					return (long)objCommand.ExecuteScalar();
			        }
			        catch (Exception origException)
			        {
			            // Only the original message is carried into the new exception; its type
			            // and stack trace are not kept as an inner exception.
			            throw new Exception("[dbo].[SpfRegC300]"+"DAL - Falha na inclusão no banco. \n" + origException.Message);
			        }
		      }
	      }
			
		}
	#endregion

	#region LER
		/// <summary>
		/// Returns the record with the given ID, or null when no row matches; Alterar and Excluir
		/// rely on that null to decide whether to write.
		/// </summary>
		public static SpfRegC300 Ler(long SpfRegC300ID)
		{
			SpfRegC300 _SpfRegC300 = new SpfRegC300();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC300] WHERE [dbo].[SpfRegC300].[ID] = @p_ID";
					
					objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC300ID;

					SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
					// Fill puts the result into Tables[0] of the DataSet, which exists even when
					// no row matched, so the Count check below is enough to detect a miss.
					objDataAdapter.Fill(objDataSet);

					objCommand.Connection.Close();

					if (objDataSet.Tables[0].Rows.Count == 0)
						return null;

					_SpfRegC300 = ParseSpfRegC300(objDataSet.Tables[0].Rows[0]);

					return _SpfRegC300;
				}
			}
		}
	#endregion

	#region ALTERAR
		/// <summary>
		/// Overwrites every column except ID of the row whose ID matches the object, and returns
		/// true only when exactly one row was updated. For example, an object with ID 42 and no row
		/// 42 in the table makes Ler return null, so the method returns false with no UPDATE sent.
		/// </summary>
		public static bool Alterar(SpfRegC300 _SpfRegC300)
		{
			//Verificar se o registro existe
			if (Ler(_SpfRegC300.ID) != null)
			{
				using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
				{
				    	using (SqlCommand objCommand = new SqlCommand())
				    	{
						objCommand.Connection = objConnection;
						objCommand.Connection.Open();
						
				        try
				        {
					        objCommand.CommandText = @"UPDATE [dbo].[SpfRegC300]
					SET
						[dbo].[SpfRegC300].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC300].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC300].[HASH] = @p_HASH,
						[dbo].[SpfRegC300].[REG] = @p_REG,
						[dbo].[SpfRegC300].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC300].[SER] = @p_SER,
						[dbo].[SpfRegC300].[SUB] = @p_SUB,
						[dbo].[SpfRegC300].[NUM_DOC_INI] = @p_NUM_DOC_INI,
						[dbo].[SpfRegC300].[NUM_DOC_FIN] = @p_NUM_DOC_FIN,
						[dbo].[SpfRegC300].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC300].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegC300].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegC300].[VL_COFINS] = @p_VL_COFINS,
						[dbo].[SpfRegC300].[COD_CTA] = @p_COD_CTA
					WHERE [dbo].[SpfRegC300].[ID] = @p_ID";
					        
					        objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC300.ID;
					        objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC300.ID_PAI;
					        objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC300.LINHA;
					        objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC300.HASH;
					        objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC300.REG != null ? _SpfRegC300.REG : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC300.COD_MOD != null ? _SpfRegC300.COD_MOD : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_SER", SqlDbType.VarChar, 4).Value = _SpfRegC300.SER != null ? _SpfRegC300.SER : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_SUB", SqlDbType.VarChar, 3).Value = _SpfRegC300.SUB != null ? _SpfRegC300.SUB : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_NUM_DOC_INI", SqlDbType.VarChar, 6).Value = _SpfRegC300.NUM_DOC_INI != null ? _SpfRegC300.NUM_DOC_INI : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_NUM_DOC_FIN", SqlDbType.VarChar, 6).Value = _SpfRegC300.NUM_DOC_FIN != null ? _SpfRegC300.NUM_DOC_FIN : (object)DBNull.Value;
					        objCommand.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = !_SpfRegC300.DT_DOC.HasValue ? DBNull.Value : (object)_SpfRegC300.DT_DOC;
					        objCommand.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = !_SpfRegC300.VL_DOC.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_DOC;
					        objCommand.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = !_SpfRegC300.VL_PIS.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_PIS;
					        objCommand.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = !_SpfRegC300.VL_COFINS.HasValue ? DBNull.Value : (object)_SpfRegC300.VL_COFINS;
					        objCommand.Parameters.Add("@p_COD_CTA", SqlDbType.VarChar, 255).Value = _SpfRegC300.COD_CTA != null ? _SpfRegC300.COD_CTA : (object)DBNull.Value;
					
					        int result = objCommand.ExecuteNonQuery();
						return (result == 1 ? true : false);
				        }
				        catch (Exception origException)
				        {
				            throw new Exception("[dbo].[SpfRegC300]"+"DAL - Falha na alteração no banco. \n" + origException.Message);
				        }
			      }
		      }
		      
			}

			return false;
		}
	#endregion

	#region EXCLUIR
		/// <summary>
		/// Deletes the row with the given ID after Ler confirms it exists, returning true only when
		/// the DELETE reports exactly one affected row and false when the row was absent.
		/// </summary>
		public static bool Excluir(long SpfRegC300ID)
		{
			SpfRegC300 _SpfRegC300 = Ler(SpfRegC300ID);
			//Verificar se o registro existe
			if (_SpfRegC300 != null)
			{
				using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
				{
				    	using (SqlCommand objCommand = new SqlCommand())
				    	{
						objCommand.Connection = objConnection;
						objCommand.Connection.Open();
						
				        try
				        {
					        objCommand.CommandText = "DELETE FROM [dbo].[SpfRegC300] WHERE [dbo].[SpfRegC300].[ID] = @p_ID";
					        
					        objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC300ID;
					
					        int result = objCommand.ExecuteNonQuery();
						objCommand.Connection.Close();
						return (result == 1 ? true : false);
				        }
				        catch (Exception origException)
				        {
				            throw new Exception("[dbo].[SpfRegC300]"+"DAL - Falha na alteração no banco. \n" + origException.Message);
				        }
			      }
		      }
		      
			}

			return false;
		}
	#endregion

		/// <summary>
		/// Returns every row as a list, which is empty when nothing matches. whereOrder is appended
		/// verbatim after a space, so it must be complete SQL text such as a WHERE or ORDER BY
		/// clause; it is sent with no parameters.
		/// </summary>
		public static List<SpfRegC300> LerTodos(string whereOrder = null)
		{
			List<SpfRegC300> returnList = new List<SpfRegC300>();
			DataSet objDataSet = new DataSet();
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT * FROM [dbo].[SpfRegC300]";
					
					if(whereOrder != null)
						objCommand.CommandText += " " + whereOrder;

					SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
					objDataAdapter.Fill(objDataSet);
					
					objCommand.Connection.Close();

					foreach (DataRow row in objDataSet.Tables[0].Rows)
					{
						returnList.Add(ParseSpfRegC300(row));
					}

					return returnList;
				}
		    	}

		}
	#region LER COUNT
		/// <summary>
		/// COUNT(*) yields an int in SQL Server, which is why the unboxing cast to int below works.
		/// </summary>
		public static int LerCount()
		{
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection;
					objCommand.Connection.Open();

					objCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC300]";

					int result = (int)objCommand.ExecuteScalar();
					objCommand.Connection.Close();

					return result;
				}
			}
		}
		#endregion

	}
}
