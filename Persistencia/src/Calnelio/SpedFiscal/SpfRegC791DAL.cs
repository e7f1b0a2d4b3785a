/*
 * Maps rows of the [dbo].[SpfRegC791] table to SpfRegC791 objects and back through static methods.
 * Each method opens its own connection from RegraNegocio.Conexao and releases it when its using
 * blocks end. ParseSpfRegC791 is the row converter shared by Ler and LerTodos. Incluir inserts a
 * record and returns the identity the database assigns. Alterar and Excluir first call Ler to
 * confirm the ID exists, then run their command on a second, new connection. Write errors are
 * rethrown as plain Exceptions with a table prefix and the inner message, while read errors pass
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;
using Modelo;


namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Holds no fields, so calls share nothing except the connection string and each one stands on
    /// its own.
    /// </summary>
    public class SpfRegC791DAL
    {
        /// <summary>
        /// Converts one row into an SpfRegC791. The row must contain every column read here, and
        /// ID, ID_PAI, LINHA and HASH must not be NULL, because DBNull turns into an empty string
        /// and Int64.Parse of an empty string throws.
        /// </summary>
        public static SpfRegC791 ParseSpfRegC791(DataRow row)
        {
            // A NULL amount stays null. Otherwise the value goes through its string form and back:
            // 1234.56 becomes "1234.56" and parses to 1234.56, with both steps using the current
            // culture.
            decimal? _VL_BC_ICMS_ST = null;
            if(!row.IsNull("VL_BC_ICMS_ST"))
                _VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
            decimal? _VL_ICMS_ST = null;
            if(!row.IsNull("VL_ICMS_ST"))
                _VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());

            // REG and UF are read with plain ToString, so a NULL column yields an empty string,
            // not null.
            SpfRegC791 _Obj = new SpfRegC791{
                         ID = Int64.Parse(row["ID"].ToString()),
                         ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                         LINHA = Int64.Parse(row["LINHA"].ToString()),
                         HASH = Int64.Parse(row["HASH"].ToString()),
                         REG = row["REG"].ToString(),
                         UF = row["UF"].ToString(),
                         VL_BC_ICMS_ST = _VL_BC_ICMS_ST,
                         VL_ICMS_ST = _VL_ICMS_ST};

			return _Obj;
        }

        /// <summary>
        /// Inserts the record without ID and returns the new ID the database assigns. The object
        /// passed in is not updated with that ID.
        /// </summary>
        public static Int64 Incluir(SpfRegC791 _SpfRegC791)
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();

                    try
                    {
                        // SCOPE_IDENTITY alone returns a decimal. CONVERT to bigint makes
                        // ExecuteScalar return a boxed Int64, which the unboxing cast below needs;
                        // a boxed decimal would throw InvalidCastException.
                        cmd.CommandText =
                @"INSERT INTO [dbo].[SpfRegC791]
					(
						[dbo].[SpfRegC791].[ID_PAI],
						[dbo].[SpfRegC791].[LINHA],
						[dbo].[SpfRegC791].[HASH],
						[dbo].[SpfRegC791].[REG],
						[dbo].[SpfRegC791].[UF],
						[dbo].[SpfRegC791].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC791].[VL_ICMS_ST]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_UF,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC791.ID_PAI;
                        
                        

                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC791.LINHA;
                        
                        

                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC791.HASH;
                        
                        
                        // A null string is sent as DBNull so the column receives NULL. The sizes 4
                        // and 2 are the declared VarChar lengths.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC791.REG == null ? (object)DBNull.Value : _SpfRegC791.REG;
						
						cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = _SpfRegC791.UF == null ? (object)DBNull.Value : _SpfRegC791.UF;
						

                        // HasValue chooses between DBNull and the amount, so a null property
                        // writes NULL rather than 0.
                        cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC791.VL_BC_ICMS_ST.HasValue ? (object)DBNull.Value : _SpfRegC791.VL_BC_ICMS_ST;
                        
                        

                        cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC791.VL_ICMS_ST.HasValue ? (object)DBNull.Value : _SpfRegC791.VL_ICMS_ST;
                        
                        
                        
                        object retorno = cmd.ExecuteScalar();
						
                        return (Int64)retorno;
                        
                    }
                    catch (Exception ex)
                    {
                        // Only ex.Message is kept, so callers get a generic Exception without the
                        // inner exception's type or stack.
                        throw new Exception("[dbo].[SpfRegC791]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID as an object, or null when there is none. Alterar and
        /// Excluir rely on that null to skip their commands.
        /// </summary>
        public static SpfRegC791 Ler(Int64 SpfRegC791ID)
        {
            SpfRegC791 _SpfRegC791 = new SpfRegC791();
            DataSet ds = new DataSet();

            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    cmd.CommandText =
                        @"SELECT TOP 1 * FROM [dbo].[SpfRegC791] WHERE [dbo].[SpfRegC791].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC791ID; 

                    SqlDataAdapter adap = new SqlDataAdapter(cmd);
                    adap.Fill(ds);
                    // The DataSet already holds the result, so the connection can be closed before
                    // parsing.
                    cmd.Connection.Close();

                    // When no row matches, the table is empty and null is returned instead of
                    // parsing.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    
                    _SpfRegC791 = ParseSpfRegC791(ds.Tables[0].Rows[0]); 

                    return _SpfRegC791;
                }
            }
        }

        /// <summary>
        /// Overwrites every column except ID on the row whose ID matches the object's. Returns
        /// false without sending the UPDATE when Ler finds no such row.
        /// </summary>
        public static Boolean Alterar(SpfRegC791 _SpfRegC791)
        {
            //Atualiza o registro no banco de dados
             if (Ler(_SpfRegC791.ID) != null)
             {
                 using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                 {
                     using (SqlCommand cmd = new SqlCommand())
                     {
                         cmd.Connection = cnn;
                         cmd.Connection.Open();
                         try
                         {
							 
                            cmd.CommandText =
                @"UPDATE [dbo].[SpfRegC791]
					SET
						[dbo].[SpfRegC791].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC791].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC791].[HASH] = @p_HASH,
						[dbo].[SpfRegC791].[REG] = @p_REG,
						[dbo].[SpfRegC791].[UF] = @p_UF,
						[dbo].[SpfRegC791].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC791].[VL_ICMS_ST] = @p_VL_ICMS_ST
					WHERE [dbo].[SpfRegC791].[ID] = @p_ID";

							// @p_ID only selects the row in the WHERE clause; ID itself is never
							// changed.
							cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC791.ID; 

                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC791.ID_PAI;
                            
                            
							cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC791.LINHA;
                            
                            
							cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC791.HASH;
                            
                            
							cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC791.REG == null ? (object)DBNull.Value : _SpfRegC791.REG;
                            
							cmd.Parameters.Add("@p_UF", SqlDbType.VarChar, 2).Value = _SpfRegC791.UF == null ? (object)DBNull.Value : _SpfRegC791.UF;
                            
							cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC791.VL_BC_ICMS_ST.HasValue ? (object)DBNull.Value : _SpfRegC791.VL_BC_ICMS_ST;
                            
                            
							cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC791.VL_ICMS_ST.HasValue ? (object)DBNull.Value : _SpfRegC791.VL_ICMS_ST;
                            
							
							int retorno = cmd.ExecuteNonQuery();
							
							// ExecuteNonQuery returns the number of affected rows. Only exactly 1
							// yields true; 0 yields false.
							return retorno == 1 ? true : false;
						
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegC791]DAL - Falha na alteração no banco. \n" + ex.Message);
         }
					}
				}
			}
			
			
			
			return false;
        }

        /// <summary>
        /// Deletes by ID once Ler confirms the row exists. Returns true only when exactly one row
        /// was removed, and false when the row is absent.
        /// </summary>
        public static Boolean Excluir(Int64 SpfRegC791ID)
        {
            //Verifica a existência do objeto       
            if (Ler(SpfRegC791ID) != null)
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cnn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC791] WHERE [dbo].[SpfRegC791].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC791ID; 
                            //Executa o comando
                            int retorno = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();

                            return retorno == 1 ? true : false;
                        }
                        catch (Exception ex) //Erro na DAL
                        {
                            throw new Exception("[dbo].[SpfRegC791]DAL - Falha na alteração no banco. \n" + ex.Message);

                        }
                    }
                }
            }
            else
            {
                return false;
            }

            
        }

        /// <summary>
        /// Loads all rows, or the rows selected by whereOrder, which is appended verbatim after a
        /// space. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" produces SELECT * FROM
        /// [dbo].[SpfRegC791] WHERE ID_PAI = 7 ORDER BY LINHA.
        /// </summary>
        public static List<SpfRegC791> LerTodos(string whereOrder = null)
        {
            List<SpfRegC791> models = new List<SpfRegC791>();
            DataSet ds = new DataSet();

            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC791]";

                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                    
                    SqlDataAdapter adap = new SqlDataAdapter(cmd);
                    adap.Fill(ds);
                    cmd.Connection.Close();

                    // No rows gives an empty list. Without ORDER BY in whereOrder, SQL Server does
                    // not define the row order.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        models.Add(ParseSpfRegC791(row));
                    }
                    return models;
                }
            }
        }

        /// <summary>
        /// Counts every row with no filter. COUNT(*) returns int, so the unboxing cast to Int32
        /// matches the returned type.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC791]";
                    
                    Int32 retorno = (Int32)cmd.ExecuteScalar();
                    
                    cmd.Connection.Close();
                    return retorno;
                }
            }
        }
	}
}
