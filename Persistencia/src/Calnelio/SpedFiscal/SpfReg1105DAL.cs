/*
 * Maps rows of the [dbo].[SpfReg1105] table to SpfReg1105 objects through static methods. Each
 * method opens its own SqlConnection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it
 * on exit. ParseSpfReg1105 turns a DataRow into an object and is shared by Ler and LerTodos.
 * Incluir inserts a row and returns the ID the database generates. Alterar and Excluir first call
 * Ler to confirm the row exists, and return false without touching the table when it does not.
 * Database errors in the write methods are rethrown as a plain Exception whose message puts the
 * table name before the original message.
 */
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using System;

namespace Persistencia.Calnelio.SpedFiscal
{
	/////////////////////////////////////////////////////////////////////////////////////////
	public class SpfReg1105DAL
	{
		/////////////////////////////////////////////////////////////////////////////////////////
		public static SpfReg1105  ParseSpfReg1105(DataRow row)
		{
			// DT_DOC is the only column checked for DBNull. A non-null value is parsed from its
			// string form with DateTime.Parse under the current culture, and a NULL column leaves
			// it null.
			DateTime? p_DT_DOC=null;
			if (!row.IsNull("DT_DOC"))
				p_DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
    			
    		// The four numeric columns go through long.Parse on their string form, so a NULL in
    		// any of them becomes an empty string and throws FormatException. Text columns never
    		// come back null, because DBNull.ToString() yields an empty string.
    		return new SpfReg1105()
    		{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				NUM_DOC = row["NUM_DOC"].ToString(),
				CHV_NFE = row["CHV_NFE"].ToString(),
				DT_DOC = p_DT_DOC,
				COD_ITEM = row["COD_ITEM"].ToString(),
    		};
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		public static Int64 Incluir(SpfReg1105 _SpfReg1105)
		{
		    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
		    {
		        using (SqlCommand cmd = new SqlCommand())
		        {
				    cmd.Connection = connection;
				    cmd.Connection.Open();
					
					try
					{
						// ID is left out of the column list because the database generates it. The
						// trailing SELECT returns scope_identity(), the identity created in this
						// INSERT's scope, converted to bigint so the ExecuteScalar result can be
						// unboxed as Int64.
						cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1105]
					(
						[dbo].[SpfReg1105].[ID_PAI],
						[dbo].[SpfReg1105].[LINHA],
						[dbo].[SpfReg1105].[HASH],
						[dbo].[SpfReg1105].[REG],
						[dbo].[SpfReg1105].[COD_MOD],
						[dbo].[SpfReg1105].[SER],
						[dbo].[SpfReg1105].[NUM_DOC],
						[dbo].[SpfReg1105].[CHV_NFE],
						[dbo].[SpfReg1105].[DT_DOC],
						[dbo].[SpfReg1105].[COD_ITEM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_NUM_DOC,
						@p_CHV_NFE,
						@p_DT_DOC,
						@p_COD_ITEM
					);
					SELECT CONVERT(bigint, scope_identity())";
					
						cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.ID_PAI;
						cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.LINHA;
						cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.HASH;
						// The (object) cast lets ?? combine a string with DBNull.Value, so a null
						// property is sent as SQL NULL. Alterar declares the same VarChar lengths
						// for the same parameters.
						cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfReg1105.REG ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = (object)_SpfReg1105.COD_MOD ?? DBNull.Value;
						cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 3).Value = (object)_SpfReg1105.SER ?? DBNull.Value;
						cmd.Parameters.Add("@p_NUM_DOC", System.Data.SqlDbType.VarChar, 9).Value = (object)_SpfReg1105.NUM_DOC ?? DBNull.Value;
						cmd.Parameters.Add("@p_CHV_NFE", System.Data.SqlDbType.VarChar, 44).Value = (object)_SpfReg1105.CHV_NFE ?? DBNull.Value;
						// Boxing a DateTime? with no value yields null, so a missing date also
						// becomes DBNull.
						cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.DateTime).Value = (object)_SpfReg1105.DT_DOC ?? DBNull.Value;
						cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (object)_SpfReg1105.COD_ITEM ?? DBNull.Value;
						
						return (Int64)cmd.ExecuteScalar();
						
					}
					catch (Exception ex)
					{
						// Only ex.Message is carried into the new exception; the original
						// exception is not attached as InnerException.
						throw new Exception("[dbo].[SpfReg1105]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}
		        }
		    }			
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		public static SpfReg1105 Ler(Int64 SpfReg1105ID)
		{
			SpfReg1105 _SpfReg1105= new SpfReg1105();
			DataSet ds = new DataSet();
		
		    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
		    {
		        using (SqlCommand cmd = new SqlCommand())
		        {
				    cmd.Connection = connection;
				    cmd.Connection.Open();
					// TOP 1 caps the result at one row, and the ID comparison is passed as a
					// BigInt parameter.
					cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1105] WHERE [dbo].[SpfReg1105].[ID] = @p_ID";
					cmd.Parameters.Add("@p_ID",System.Data.SqlDbType.BigInt).Value = SpfReg1105ID;
				    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				    adapter.Fill(ds);
				    cmd.Connection.Close();
				    
				    // Tables[0] exists even when no row matches, so zero rows is reported as null
				    // rather than as an exception. In the other branch the object created above is
				    // replaced by the parsed one.
				    if (ds.Tables[0].Rows.Count == 0)
					    return null;
				    else
				    {
				    	_SpfReg1105 = ParseSpfReg1105(ds.Tables[0].Rows[0]);
			        	return _SpfReg1105;
				    }
		        }
		    }
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		public static bool Alterar(SpfReg1105 _SpfReg1105)
		{
			// The existence check costs a separate connection and SELECT before the UPDATE. When
			// Ler returns null, the method returns false and no UPDATE runs.
			if (Ler(_SpfReg1105.ID) != null)
			{

			    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			    {
			        using (SqlCommand cmd = new SqlCommand())
			        {
					    cmd.Connection = connection;
					    cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"UPDATE [dbo].[SpfReg1105]
					SET
						[dbo].[SpfReg1105].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1105].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1105].[HASH] = @p_HASH,
						[dbo].[SpfReg1105].[REG] = @p_REG,
						[dbo].[SpfReg1105].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfReg1105].[SER] = @p_SER,
						[dbo].[SpfReg1105].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfReg1105].[CHV_NFE] = @p_CHV_NFE,
						[dbo].[SpfReg1105].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfReg1105].[COD_ITEM] = @p_COD_ITEM
					WHERE [dbo].[SpfReg1105].[ID] = @p_ID";
						
							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.ID;
							cmd.Parameters.Add("@p_ID_PAI", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.ID_PAI;
							cmd.Parameters.Add("@p_LINHA", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.LINHA;
							cmd.Parameters.Add("@p_HASH", System.Data.SqlDbType.BigInt).Value = _SpfReg1105.HASH;
							cmd.Parameters.Add("@p_REG", System.Data.SqlDbType.VarChar, 4).Value = (object)_SpfReg1105.REG ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_MOD", System.Data.SqlDbType.VarChar, 2).Value = (object)_SpfReg1105.COD_MOD ?? DBNull.Value;
							cmd.Parameters.Add("@p_SER", System.Data.SqlDbType.VarChar, 3).Value = (object)_SpfReg1105.SER ?? DBNull.Value;
							cmd.Parameters.Add("@p_NUM_DOC", System.Data.SqlDbType.VarChar, 9).Value = (object)_SpfReg1105.NUM_DOC ?? DBNull.Value;
							cmd.Parameters.Add("@p_CHV_NFE", System.Data.SqlDbType.VarChar, 44).Value = (object)_SpfReg1105.CHV_NFE ?? DBNull.Value;
							cmd.Parameters.Add("@p_DT_DOC", System.Data.SqlDbType.DateTime).Value = (object)_SpfReg1105.DT_DOC ?? DBNull.Value;
							cmd.Parameters.Add("@p_COD_ITEM", System.Data.SqlDbType.VarChar, 60).Value = (object)_SpfReg1105.COD_ITEM ?? DBNull.Value;
							
							int result = cmd.ExecuteNonQuery();
							// This is true only when exactly one row was updated. Zero rows gives
							// false, for example when the row was deleted between the check and
							// the UPDATE.
							return (result == 1 ? true : false);							
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1105]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
			        }
			    }
			}
			else
			    return false;
		}
		
		/////////////////////////////////////////////////////////////////////////////////////////
		public static bool Excluir(Int64 SpfReg1105ID)
		{
			// This is the same pre-check as in Alterar: an ID that Ler cannot find returns false
			// without running the DELETE.
			if (Ler(SpfReg1105ID) != null)
			{
			    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			    {
			        using (SqlCommand cmd = new SqlCommand())
			        {
					    cmd.Connection = connection;
					    cmd.Connection.Open();
						try
						{
							cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1105] WHERE [dbo].[SpfReg1105].[ID] = @p_ID";
						
							cmd.Parameters.Add("@p_ID", System.Data.SqlDbType.BigInt).Value = SpfReg1105ID;
							
							int result = cmd.ExecuteNonQuery();
							cmd.Connection.Close();
							return (result == 1 ? true : false);						
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfReg1105]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
			        }
			    }
			}
			else
			    return false;
		}

		/////////////////////////////////////////////////////////////////////////////////////////
		public static List<SpfReg1105> LerTodos(string whereOrder = null)
		{
			List<SpfReg1105> result = new List<SpfReg1105>();
			DataSet ds = new DataSet();
		
		    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
		    {
		        using (SqlCommand cmd = new SqlCommand())
		        {
				    cmd.Connection = connection;
				    cmd.Connection.Open();
					cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1105]";
			
					// whereOrder is appended verbatim after a single space, so it must be complete
					// SQL text, such as a WHERE and/or ORDER BY clause. With null, every row is
					// returned.
					if (whereOrder != null)
						cmd.CommandText = cmd.CommandText + " " + whereOrder;
				    
				    SqlDataAdapter adapter = new SqlDataAdapter(cmd);
				    adapter.Fill(ds);
				    cmd.Connection.Close();
				    
				    // Each row is converted by ParseSpfReg1105 in the order the query returned
				    // them. An empty table gives an empty list, never null.
				    foreach(DataRow row in ds.Tables[0].Rows)
				    {
				    	result.Add(ParseSpfReg1105(row));
				    }
				    return result;
		        }
		    }
		}
		/////////////////////////////////////////////////////////////////////////////////////////
		public static int LerCount()
		{
		    using (SqlConnection connection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
		    {
		        using (SqlCommand cmd = new SqlCommand())
		        {
				    cmd.Connection = connection;
				    cmd.Connection.Open();
			
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1105]";
				    // COUNT(*) returns an SQL int, which ExecuteScalar boxes as Int32, so the
				    // direct (int) cast matches.
				    int count = (int)cmd.ExecuteScalar();
				    cmd.Connection.Close();
				    
				    return count;
		        }
		    }
		}
		
	}
}
