/*
 * Maps rows of the [dbo].[SpfRegD695] table to SpfRegD695 objects and back, with static insert,
 * read-by-id, update, delete, list and count operations. Every method opens its own SqlConnection
 * from RegraNegocio.Conexao and disposes it through using, so no connection or transaction is
 * shared between calls. Reads fill a DataSet and pass each DataRow through ParseSpfRegD695, the
 * single place where column values become typed properties. Alterar and Excluir first call Ler to
 * check that the row exists, so each costs two round trips and returns false without touching the
 * table when the ID is not found.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{	
	public class SpfRegD695DAL
	{
		/// <summary>
		/// Builds an entity from one result row, which must contain every column named here, since
		/// indexing a missing column throws. The four long fields go through ToString and
		/// long.Parse, so a DBNull in ID, ID_PAI, LINHA or HASH becomes an empty string and Parse
		/// throws, while a DBNull in a text column becomes an empty string rather than null.
		/// </summary>
		public static SpfRegD695 ParseSpfRegD695(DataRow row)
		{
			// The dates stay null when the column is NULL; otherwise the value is turned into text
			// and parsed back with DateTime.Parse, both steps using the current culture.
			DateTime? dt_doc_ini = null;
			if (!row.IsNull("DT_DOC_INI"))
				dt_doc_ini = DateTime.Parse(row["DT_DOC_INI"].ToString());
			DateTime? dt_doc_fin = null;
			if (!row.IsNull("DT_DOC_FIN"))
				dt_doc_fin = DateTime.Parse(row["DT_DOC_FIN"].ToString());
			SpfRegD695 _SpfRegD695 = new SpfRegD695
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_MOD = row["COD_MOD"].ToString(),
				SER = row["SER"].ToString(),
				NRO_ORD_INI = row["NRO_ORD_INI"].ToString(),
				NRO_ORD_FIN = row["NRO_ORD_FIN"].ToString(),
				DT_DOC_INI = dt_doc_ini,
				DT_DOC_FIN = dt_doc_fin,
				NOM_MEST = row["NOM_MEST"].ToString(),
				CHV_COD_DIG = row["CHV_COD_DIG"].ToString(),
                
			};
			return _SpfRegD695;
		}
		/// <summary>
		/// Inserts the entity and returns the identity value the database generated for it; the
		/// argument's ID is neither sent nor updated, so callers must use the return value.
		/// </summary>
		public static long Incluir(SpfRegD695 _SpfRegD695)
		{
	        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
	        {
	            using (SqlCommand cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	
	                //-----------------------------------
	                //Define o comando SQL
	                //-----------------------------------
	                cmd.CommandText =
	                    @"INSERT INTO [dbo].[SpfRegD695]
					(
						[dbo].[SpfRegD695].[ID_PAI],
						[dbo].[SpfRegD695].[LINHA],
						[dbo].[SpfRegD695].[HASH],
						[dbo].[SpfRegD695].[REG],
						[dbo].[SpfRegD695].[COD_MOD],
						[dbo].[SpfRegD695].[SER],
						[dbo].[SpfRegD695].[NRO_ORD_INI],
						[dbo].[SpfRegD695].[NRO_ORD_FIN],
						[dbo].[SpfRegD695].[DT_DOC_INI],
						[dbo].[SpfRegD695].[DT_DOC_FIN],
						[dbo].[SpfRegD695].[NOM_MEST],
						[dbo].[SpfRegD695].[CHV_COD_DIG]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_SER,
						@p_NRO_ORD_INI,
						@p_NRO_ORD_FIN,
						@p_DT_DOC_INI,
						@p_DT_DOC_FIN,
						@p_NOM_MEST,
						@p_CHV_COD_DIG
					);
					SELECT CONVERT(bigint, scope_identity())";

	                // Parameter types and lengths mirror the table's columns; "as object" lets ??
	                // pair a string with DBNull, so a null string is stored as NULL.
	                cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD695.ID_PAI;
	                cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD695.LINHA;
	                cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD695.HASH;
	                cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD695.REG as object ?? DBNull.Value;
	                cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = _SpfRegD695.COD_MOD as object ?? DBNull.Value;
	                cmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = _SpfRegD695.SER as object ?? DBNull.Value;
	                cmd.Parameters.Add("@p_NRO_ORD_INI", SqlDbType.NVarChar, 255).Value = _SpfRegD695.NRO_ORD_INI as object ?? DBNull.Value;
	                cmd.Parameters.Add("@p_NRO_ORD_FIN", SqlDbType.NVarChar, 255).Value = _SpfRegD695.NRO_ORD_FIN as object ?? DBNull.Value;
	                // Each branch is typed object so the conditional compiles, and an empty
	                // DateTime? is sent as DBNull.
	                cmd.Parameters.Add("@p_DT_DOC_INI", SqlDbType.DateTime2).Value = (!_SpfRegD695.DT_DOC_INI.HasValue) ? DBNull.Value : (object)_SpfRegD695.DT_DOC_INI;
	                cmd.Parameters.Add("@p_DT_DOC_FIN", SqlDbType.DateTime2).Value = (!_SpfRegD695.DT_DOC_FIN.HasValue) ? DBNull.Value : (object)_SpfRegD695.DT_DOC_FIN;
	                cmd.Parameters.Add("@p_NOM_MEST", SqlDbType.NVarChar, 33).Value = _SpfRegD695.NOM_MEST as object ?? DBNull.Value;
	                cmd.Parameters.Add("@p_CHV_COD_DIG", SqlDbType.NVarChar, 32).Value = _SpfRegD695.CHV_COD_DIG as object ?? DBNull.Value;
	
	
	                // Any database error is rethrown as a plain Exception whose message joins the
	                // table name and the inner message; the inner exception object itself is not
	                // attached.
	                try
	                {
	                    long returnValue = (long)cmd.ExecuteScalar(); // Retorna a ID
	                    return returnValue;
	                }
	                catch (Exception err)
	                {
	                    throw new Exception("[dbo].[SpfRegD695]DAL - Falha na inclusão no banco. \n" + err.Message);
	                }
	            }
	        }
		}

		/// <summary>
		/// Returns the row with the given ID, or null when none exists; TOP 1 keeps the result to a
		/// single row.
		/// </summary>
		public static SpfRegD695 Ler(long SpfRegD695ID)
		{
	        SpfRegD695 _SpfRegD695 = new SpfRegD695();
	        DataSet _dataSet = new DataSet();
	
	
	        //Conexão com o banco de dados
	        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
	        {
	            using (SqlCommand cmd = new SqlCommand())
	            {
	                cmd.Connection = conn;
	                cmd.Connection.Open();
	                //-----------------------------------
	                //Define o comando SQL
	                //-----------------------------------
	                cmd.CommandText =
	                    "SELECT TOP 1 * FROM [dbo].[SpfRegD695] WHERE [dbo].[SpfRegD695].[ID] = @p_ID";

	                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD695ID;

	                // The adapter puts the result in Tables[0]; the connection is closed right
	                // after, and the row is parsed from the in-memory copy.
	                SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
	                _dataAdapter.Fill(_dataSet);

	                cmd.Connection.Close();
	
	
	                //-----------------------------------
	                //Condição para ver se o banco retornou elementos
	                //-----------------------------------
	                if (_dataSet.Tables[0].Rows.Count == 0)
	                    return null;
	
	                _SpfRegD695 = ParseSpfRegD695(_dataSet.Tables[0].Rows[0]);
	                return _SpfRegD695;
	            }
	        }
		}
		
		/// <summary>
		/// Overwrites every column of the row whose ID matches the argument, writing NULL for null
		/// fields. Returns false without writing when Ler finds no such row, otherwise true only if
		/// exactly one row was updated.
		/// </summary>
		public static bool Alterar(SpfRegD695 _SpfRegD695)
		{
	        // The existence check parses the stored row, so a stored row with NULL in one of its
	        // long columns makes this method throw before any update is sent.
	        if (Ler(_SpfRegD695.ID) != null)
	        {
	            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
	            {
	                using (SqlCommand cmd = new SqlCommand())
	                {
	                    cmd.Connection = conn;
	                    cmd.Connection.Open();
	
	                    //-----------------------------------
	                    //Define o comando SQL
	                    //-----------------------------------
	cmd.CommandText = 
	@"UPDATE [dbo].[SpfRegD695]
					SET
						[dbo].[SpfRegD695].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD695].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD695].[HASH] = @p_HASH,
						[dbo].[SpfRegD695].[REG] = @p_REG,
						[dbo].[SpfRegD695].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD695].[SER] = @p_SER,
						[dbo].[SpfRegD695].[NRO_ORD_INI] = @p_NRO_ORD_INI,
						[dbo].[SpfRegD695].[NRO_ORD_FIN] = @p_NRO_ORD_FIN,
						[dbo].[SpfRegD695].[DT_DOC_INI] = @p_DT_DOC_INI,
						[dbo].[SpfRegD695].[DT_DOC_FIN] = @p_DT_DOC_FIN,
						[dbo].[SpfRegD695].[NOM_MEST] = @p_NOM_MEST,
						[dbo].[SpfRegD695].[CHV_COD_DIG] = @p_CHV_COD_DIG
					WHERE [dbo].[SpfRegD695].[ID] = @p_ID";
	
	                    // @p_ID only selects the row in the WHERE clause; the other parameters are
	                    // built exactly as in Incluir.
	                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD695.ID;
	                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD695.ID_PAI;
	                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD695.LINHA;
	                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD695.HASH;
	                    cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD695.REG as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_COD_MOD", SqlDbType.NVarChar, 2).Value = _SpfRegD695.COD_MOD as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_SER", SqlDbType.NVarChar, 4).Value = _SpfRegD695.SER as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_NRO_ORD_INI", SqlDbType.NVarChar, 255).Value = _SpfRegD695.NRO_ORD_INI as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_NRO_ORD_FIN", SqlDbType.NVarChar, 255).Value = _SpfRegD695.NRO_ORD_FIN as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_DT_DOC_INI", SqlDbType.DateTime2).Value = (!_SpfRegD695.DT_DOC_INI.HasValue) ? DBNull.Value : (object)_SpfRegD695.DT_DOC_INI;
	                    cmd.Parameters.Add("@p_DT_DOC_FIN", SqlDbType.DateTime2).Value = (!_SpfRegD695.DT_DOC_FIN.HasValue) ? DBNull.Value : (object)_SpfRegD695.DT_DOC_FIN;
	                    cmd.Parameters.Add("@p_NOM_MEST", SqlDbType.NVarChar, 33).Value = _SpfRegD695.NOM_MEST as object ?? DBNull.Value;
	                    cmd.Parameters.Add("@p_CHV_COD_DIG", SqlDbType.NVarChar, 32).Value = _SpfRegD695.CHV_COD_DIG as object ?? DBNull.Value;
	
	
	
	                    try
	                    {
	                        int returnValue = cmd.ExecuteNonQuery();
	                        return returnValue == 1 ? true : false;
	                    }
	                    catch (Exception err)
	                    {
	                        throw new Exception("[dbo].[SpfRegD695]DAL - Falha na alteração no banco. \n" + err.Message);
	                    }
	                }
	            }
	
	        }
	        return false;
		}

		/// <summary>
		/// Deletes the row with the given ID, returning false when Ler finds no row and true only
		/// when exactly one row was removed. The check and the DELETE run as separate commands on
		/// separate connections.
		/// </summary>
		public static bool Excluir(long SpfRegD695ID)
		{
            if (Ler(SpfRegD695ID) != null)
            {
                //Apaga somente o vinculado pelo id
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        cmd.Connection.Open();

                        //-----------------------------------
                        //Define o comando SQL
                        //-----------------------------------
                        cmd.CommandText =
                            "DELETE FROM [dbo].[SpfRegD695] WHERE [dbo].[SpfRegD695].[ID] = @p_ID";

                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD695ID;

	                    try
	                    {
	                        int returnValue = cmd.ExecuteNonQuery();
	                        cmd.Connection.Close();
	                        return returnValue == 1 ? true : false;
	                    }
	                    catch (Exception err)
	                    {
	                        throw new Exception("[dbo].[SpfRegD695]DAL - Falha na alteração no banco. \n" + err.Message);
	                    }
                    }
                }

            }
            return false;
		}
	
		/// <summary>
		/// Loads rows as a list; whereOrder is appended verbatim after a single space, so it must
		/// be a complete SQL fragment such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null loads the
		/// whole table, and an empty result yields an empty list, not null.
		/// </summary>
		public static List<SpfRegD695> LerTodos(string whereOrder = null)
		{
            List<SpfRegD695> _spfRegD695 = new List<SpfRegD695>();
            //Cria o objeto DataSet
            DataSet _dataSet = new DataSet();

            //Cria a conexão com o banco de dados
            //Conexão com o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    //-----------------------------------
                    //Define o comando SQL
                    //-----------------------------------
                    cmd.CommandText =
                        "SELECT * FROM [dbo].[SpfRegD695]";
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;

                    SqlDataAdapter _dataAdapter = new SqlDataAdapter(cmd);
                    _dataAdapter.Fill(_dataSet);
                    cmd.Connection.Close();
                    //-----------------------------------
                    //Condição para ver se o banco retornou elementos
                    //-----------------------------------
                    foreach (DataRow row in _dataSet.Tables[0].Rows)
                    {
                        _spfRegD695.Add(ParseSpfRegD695(row));
                    }

                    return _spfRegD695;
                }
            }
		}
		
		/// <summary>
		/// Returns the table's total row count; COUNT(*) yields an int, which is why the scalar is
		/// unboxed to int.
		/// </summary>
		public static int LerCount()		{
            //Conexão com o banco de dados
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    //-----------------------------------
                    //Define o comando SQL
                    //-----------------------------------
                    cmd.CommandText =
                        "SELECT COUNT(*) FROM [dbo].[SpfRegD695]";

                    // Executa o comando SQL e captura o 1o resultado da query (Count()):
                    int returnValue = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return returnValue; // Retorna o número da contagem da query acima
                }
            }
		}
	}
}
