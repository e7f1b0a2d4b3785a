/*
 * Maps rows of the table [dbo].[SpfRegK292] to SpfRegK292 objects and back through static create,
 * read, update, delete, list and count methods. Each method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao, so calls share no state. Ler and LerTodos both turn
 * rows into objects through ParseSpfRegK292. Alterar and Excluir first call Ler, so an unknown ID
 * returns false and no statement runs. Database errors in Incluir, Alterar and Excluir are
 * rethrown as a plain Exception whose message starts with the table name.
 */
using System.Data;
using Microsoft.Data.SqlClient;
using System; 
using System.Collections.Generic;

namespace Persistencia.Calnelio.SpedFiscal
{    
    
	public class SpfRegK292DAL
	{
		
        //Converte DataRow para objeto SpfRegK292
		public static SpfRegK292 ParseSpfRegK292(DataRow row)
		{
            // A NULL QTD stays null instead of reaching decimal.Parse, which would throw on the
            // empty string that DBNull.ToString() gives.
            decimal? QTD;
            QTD = null;
            if (!row.IsNull("QTD")) QTD = decimal.Parse(row["QTD"].ToString());
			
			// The long columns are parsed from text, so a NULL in ID, ID_PAI, LINHA or HASH throws
			// FormatException. A NULL REG or COD_ITEM becomes an empty string rather than null.
			SpfRegK292 SpfRegK292 = new SpfRegK292
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_ITEM = row["COD_ITEM"].ToString(),
				QTD = QTD,
			};
			
			return SpfRegK292;
						
		}//fim ParseSpfRegK292

		public static long Incluir(SpfRegK292 _SpfRegK292)
		{
			using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlConn;
					sqlComm.Connection.Open();
					
					try
					{
						// ID is left out because the database generates it. SCOPE_IDENTITY returns
						// the ID created by this insert, and it is converted to bigint so the
						// (long) cast below matches the returned type.
						sqlComm.CommandText = @"INSERT INTO [dbo].[SpfRegK292]
					(
						[dbo].[SpfRegK292].[ID_PAI],
						[dbo].[SpfRegK292].[LINHA],
						[dbo].[SpfRegK292].[HASH],
						[dbo].[SpfRegK292].[REG],
						[dbo].[SpfRegK292].[COD_ITEM],
						[dbo].[SpfRegK292].[QTD]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_QTD
					);
					SELECT CONVERT(bigint, scope_identity())";

						sqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK292.ID_PAI;
						sqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK292.LINHA;
						sqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK292.HASH;
						// Null strings go to the database as DBNull.
						sqlComm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegK292.REG ?? DBNull.Value;
						sqlComm.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object)_SpfRegK292.COD_ITEM ?? DBNull.Value;
						// No precision or scale is set on this parameter.
						sqlComm.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (_SpfRegK292.QTD == null) ? DBNull.Value : (object)_SpfRegK292.QTD;
						
						// The single value returned is the new ID from the SELECT after the
						// INSERT.
						return (long)sqlComm.ExecuteScalar();
					}
					catch (Exception e)
					{
						// Only the inner message is copied into the new exception, so callers see
						// a plain Exception with the table prefix.
						throw new Exception("[dbo].[SpfRegK292]DAL - Falha na inclusão no banco. \n" + e.Message);
					}
				}
			}
		}//fim Inserir

		public static SpfRegK292 Ler(long SpfRegK292ID)
		{
			SpfRegK292 SpfRegK292 = new SpfRegK292();
			DataSet ds = new DataSet();

			using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (SqlCommand sqlComm = new SqlCommand())
				{
					sqlComm.Connection = sqlConn;
					sqlComm.Connection.Open();

					// ID is filtered by parameter, and at most one row comes back.
					sqlComm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK292] WHERE [dbo].[SpfRegK292].[ID] = @p_ID";

					sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK292ID;

					SqlDataAdapter sqlDA = new SqlDataAdapter(sqlComm);
					sqlDA.Fill(ds);
					sqlComm.Connection.Close();

					// A missing ID returns null rather than an empty object. Alterar and Excluir
					// treat null as "not in the database."
					if (ds.Tables[0].Rows.Count == 0) return null;

					SpfRegK292 = ParseSpfRegK292(ds.Tables[0].Rows[0]);
					return SpfRegK292;
				}
			}
		}//fim Ler

				
		public static bool Alterar(SpfRegK292 _SpfRegK292)
		{
			// The existence check runs on a separate connection through Ler. If it returns null,
			// execution skips to the final return false.
			if (Ler(_SpfRegK292.ID) != null) //Existe no Banco de Dados?
				using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand sqlComm = new SqlCommand())
					{
						sqlComm.Connection = sqlConn;
						sqlComm.Connection.Open();
						try
						{
							sqlComm.CommandText = @"UPDATE [dbo].[SpfRegK292]
					SET
						[dbo].[SpfRegK292].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK292].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK292].[HASH] = @p_HASH,
						[dbo].[SpfRegK292].[REG] = @p_REG,
						[dbo].[SpfRegK292].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK292].[QTD] = @p_QTD
					WHERE [dbo].[SpfRegK292].[ID] = @p_ID";
							
							sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK292.ID;
							sqlComm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK292.ID_PAI;
							sqlComm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK292.LINHA;
							sqlComm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK292.HASH;
							sqlComm.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (object)_SpfRegK292.REG ?? DBNull.Value;
							sqlComm.Parameters.Add("@p_COD_ITEM", SqlDbType.NVarChar, 60).Value = (object)_SpfRegK292.COD_ITEM ?? DBNull.Value;
							sqlComm.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (_SpfRegK292.QTD == null) ? DBNull.Value : (object)_SpfRegK292.QTD;

							int result = sqlComm.ExecuteNonQuery();
							// Returns true only when exactly one row was updated.
							return result == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegK292]DAL - Falha na alteração no banco. \n" + e.Message);
						}
						
					}
				}
			
			return false;
		}//fim Alterar
		
		public static bool Excluir(long SpfRegK292ID)
		{
			// Same existence check as in Alterar. An unknown ID returns false without issuing the
			// DELETE.
			if (Ler(SpfRegK292ID) != null) //Existe no Banco de Dados?
				using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (SqlCommand sqlComm = new SqlCommand())
					{
						sqlComm.Connection = sqlConn;
						sqlComm.Connection.Open();
						try
						{
							sqlComm.CommandText = @"DELETE FROM [dbo].[SpfRegK292] WHERE [dbo].[SpfRegK292].[ID] = @p_ID";
							sqlComm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK292ID;

							int result = sqlComm.ExecuteNonQuery();
							sqlComm.Connection.Close();
							// Returns true only when exactly one row was removed.
							return result == 1 ? true : false;
						}
						catch (Exception e)
						{
							throw new Exception("[dbo].[SpfRegK292]DAL - Falha na alteração no banco. \n" + e.Message);
						}
					}
				}

			return false;
		}//fim Excluir

        /// <summary>
        /// whereOrder is appended verbatim after a space, so the caller supplies the whole clause,
        /// e.g. "WHERE ID_PAI = 5 ORDER BY LINHA". With null, every row is returned.
        /// </summary>
        public static List<SpfRegK292> LerTodos(string whereOrder = null)
        {
            List<SpfRegK292> SpfRegK292Colecao = new List<SpfRegK292>();
            DataSet ds = new DataSet();

            using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlComm = new SqlCommand())
                {
                    sqlComm.Connection = sqlConn;
                    sqlComm.Connection.Open();

                    sqlComm.CommandText = @"SELECT * FROM [dbo].[SpfRegK292]";
                    if (whereOrder != null)
                        sqlComm.CommandText += " " + whereOrder;

                    SqlDataAdapter sqlDA = new SqlDataAdapter(sqlComm);
                    sqlDA.Fill(ds);
                    sqlComm.Connection.Close();

                    // An empty table yields an empty list, never null.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        SpfRegK292Colecao.Add(ParseSpfRegK292(row));
                    }		
                    return SpfRegK292Colecao;
                }
            }
        }//fim LerTodos

        public static int LerCount()
        {
            using (SqlConnection sqlConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand sqlComm = new SqlCommand())
                {
                    sqlComm.Connection = sqlConn;
                    sqlComm.Connection.Open();

                    sqlComm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegK292]";

                    // COUNT(*) comes back as int, which is what makes this cast work.
                    int result = (int)sqlComm.ExecuteScalar();                    
                    sqlComm.Connection.Close();
                    return result;
                }
            }
        }//fim LerCount

	}//fim SpfRegK292DAL
}
