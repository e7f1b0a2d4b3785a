/*
 * Moves rows of the table [dbo].[SpfRegC490] into and out of SpfRegC490 objects through static
 * ADO.NET methods that share no state except the connection string RegraNegocio.Conexao. Each call
 * opens its own SqlConnection and disposes it with using, so the calls are independent and can run
 * in any order. Reads fill a DataSet through SqlDataAdapter and pass every row to ParseSpfRegC490.
 * Writes bind each property to a typed parameter and send null as DBNull. Alterar and Excluir
 * first call Ler to check that the row exists, which opens a second connection and runs with no
 * transaction around the two steps.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;



namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC490DAL
    {
        /// <summary>
        /// Builds a SpfRegC490 from one DataRow of this table by column name, so the row must
        /// contain every column listed here or the indexer throws. Ler and LerTodos both turn their
        /// rows into objects through this method.
        /// </summary>
        public static SpfRegC490 ParseSpfRegC490(DataRow row)
        {
        		// Each amount column is checked with IsNull first. A database NULL stays null in
        		// the decimal? property, and any other value is parsed, so 12.50 in VL_OPR becomes
        		// 12.50m.
        		decimal? objALIQ_ICMS = null;
        		if (!row.IsNull("ALIQ_ICMS"))
        				objALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());
    			
    		decimal? objVL_OPR = null;
        		if (!row.IsNull("VL_OPR"))
        				objVL_OPR = decimal.Parse(row["VL_OPR"].ToString());
    			
    		decimal? objVL_BC_ICMS = null;
        		if (!row.IsNull("VL_BC_ICMS"))
        				objVL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
    			
    		decimal? objVL_ICMS = null;
        		if (!row.IsNull("VL_ICMS"))
        				objVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
    			
            // ID, ID_PAI, LINHA and HASH have no null check, so a NULL there reaches Int64.Parse
            // as an empty string and throws FormatException. String columns do not map NULL back
            // to null: DBNull.ToString() returns an empty string, so a REG that Incluir stored as
            // NULL reads back as "".
            SpfRegC490 objSpfRegC490 = new SpfRegC490()
            {
                ID = Int64.Parse(row["ID"].ToString()),
            	ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
            	LINHA = Int64.Parse(row["LINHA"].ToString()),
            	HASH = Int64.Parse(row["HASH"].ToString()),
            	REG = row["REG"].ToString(),
            	CST_ICMS = row["CST_ICMS"].ToString(),
            	CFOP = row["CFOP"].ToString(),
            	ALIQ_ICMS = objALIQ_ICMS,
            	VL_OPR = objVL_OPR,
            	VL_BC_ICMS = objVL_BC_ICMS,
            	VL_ICMS = objVL_ICMS,
            	COD_OBS = row["COD_OBS"].ToString()
            };
            return objSpfRegC490;
        }

		/// <summary>
		/// Inserts one row and returns the identity value the database generated for it. The
		/// object's own ID is neither sent nor updated, so callers must use the return value to
		/// learn the new key.
		/// </summary>
		public static long Incluir(SpfRegC490 _SpfRegC490)
        {
            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    // Open runs before the try, so a connection failure surfaces as the original
                    // exception rather than the wrapped message below.
                    objCommand.Connection = objConnection; objCommand.Connection.Open();
                    try
                    {
                        // The INSERT and the SELECT run as one batch in one command, so
                        // scope_identity() sees the identity produced by this INSERT. The CONVERT
                        // to bigint is needed because scope_identity() returns numeric, which
                        // would arrive as a boxed decimal and fail the (long) cast.
                        objCommand.CommandText = @"INSERT INTO [dbo].[SpfRegC490]
					(
						[dbo].[SpfRegC490].[ID_PAI],
						[dbo].[SpfRegC490].[LINHA],
						[dbo].[SpfRegC490].[HASH],
						[dbo].[SpfRegC490].[REG],
						[dbo].[SpfRegC490].[CST_ICMS],
						[dbo].[SpfRegC490].[CFOP],
						[dbo].[SpfRegC490].[ALIQ_ICMS],
						[dbo].[SpfRegC490].[VL_OPR],
						[dbo].[SpfRegC490].[VL_BC_ICMS],
						[dbo].[SpfRegC490].[VL_ICMS],
						[dbo].[SpfRegC490].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";
                        objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC490.ID_PAI;
            					objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC490.LINHA;
            					objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC490.HASH;
            					// Strings are sent as VarChar with sizes 4, 3, 4 and 6, and an
            					// input value longer than its declared size is cut to that size. A
            					// 5-character CFOP, for example, would reach the table as its
            					// first 4 characters.
            					objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (string)_SpfRegC490.REG != null ? (object)_SpfRegC490.REG : DBNull.Value;
					objCommand.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (string)_SpfRegC490.CST_ICMS != null ? (object)_SpfRegC490.CST_ICMS : DBNull.Value;
					objCommand.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (string)_SpfRegC490.CFOP != null ? (object)_SpfRegC490.CFOP : DBNull.Value;
					// An amount with no value is sent as DBNull, so the column receives NULL. The
					// (object) cast gives both branches of the conditional a common type.
					objCommand.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.ALIQ_ICMS == null ? DBNull.Value : (object)_SpfRegC490.ALIQ_ICMS;
					objCommand.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC490.VL_OPR == null ? DBNull.Value : (object)_SpfRegC490.VL_OPR;
					objCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC490.VL_BC_ICMS;
					objCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC490.VL_ICMS;
					objCommand.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (string)_SpfRegC490.COD_OBS != null ? (object)_SpfRegC490.COD_OBS : DBNull.Value;

                        // ExecuteScalar returns the first column of the first row, which is the
                        // converted identity from the trailing SELECT.
                        return (long)objCommand.ExecuteScalar();                      
                    }

                    catch (Exception e)
                    {
                        // Any failure after the connection opens is replaced by a plain Exception
                        // that keeps only the table prefix and the inner message, so callers
                        // cannot catch a SqlException from here.
                        throw new Exception("[dbo].[SpfRegC490]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when there is none; TOP 1 limits the result
        /// to one row.
        /// </summary>
        public static SpfRegC490 Ler(Int64 SpfRegC490ID)
        {
			SpfRegC490 objSpfRegC490 = new SpfRegC490();

			DataSet objDataSet = new DataSet();
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection; objCommand.Connection.Open();
					objCommand.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC490] WHERE [dbo].[SpfRegC490].[ID] = @p_ID";
        			objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC490ID;
					SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
					// Fill uses the connection already opened above and leaves it open, so it is
					// closed explicitly before the row is parsed.
					objDataAdapter.Fill(objDataSet);
					objCommand.Connection.Close();
					if (objDataSet.Tables[0].Rows.Count == 0) return null;
					objSpfRegC490 = ParseSpfRegC490(objDataSet.Tables[0].Rows[0]);
					return objSpfRegC490;
				}
			}
        }
        
		/// <summary>
		/// Updates every column of the row whose ID matches _SpfRegC490.ID. When Ler finds no such
		/// row it returns false without sending the UPDATE. Otherwise it returns true only if
		/// exactly one row changed, so a row deleted between the Ler call and the UPDATE gives 0
		/// rows and false.
		/// </summary>
		public static bool Alterar(SpfRegC490 _SpfRegC490)
        {
            if (Ler(_SpfRegC490.ID) != null)
            {
                using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection; objCommand.Connection.Open();
                        try
                        {
                            objCommand.CommandText = @"UPDATE [dbo].[SpfRegC490]
					SET
						[dbo].[SpfRegC490].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC490].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC490].[HASH] = @p_HASH,
						[dbo].[SpfRegC490].[REG] = @p_REG,
						[dbo].[SpfRegC490].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC490].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC490].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC490].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC490].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC490].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC490].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC490].[ID] = @p_ID";
                        	objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC490.ID;
        					objCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC490.ID_PAI;
        					objCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC490.LINHA;
        					objCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC490.HASH;
        					objCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (string)_SpfRegC490.REG != null ? (object)_SpfRegC490.REG : DBNull.Value;
					objCommand.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (string)_SpfRegC490.CST_ICMS != null ? (object)_SpfRegC490.CST_ICMS : DBNull.Value;
					objCommand.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (string)_SpfRegC490.CFOP != null ? (object)_SpfRegC490.CFOP : DBNull.Value;
					objCommand.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.ALIQ_ICMS == null ? DBNull.Value : (object)_SpfRegC490.ALIQ_ICMS;
					objCommand.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = _SpfRegC490.VL_OPR == null ? DBNull.Value : (object)_SpfRegC490.VL_OPR;
					objCommand.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.VL_BC_ICMS == null ? DBNull.Value : (object)_SpfRegC490.VL_BC_ICMS;
					objCommand.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = _SpfRegC490.VL_ICMS == null ? DBNull.Value : (object)_SpfRegC490.VL_ICMS;
					objCommand.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (string)_SpfRegC490.COD_OBS != null ? (object)_SpfRegC490.COD_OBS : DBNull.Value;
                            int totalRowsAffected = objCommand.ExecuteNonQuery();
                            return totalRowsAffected == 1 ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegC490]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            // Reached only when Ler returned null.
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID, using the same existence check as Alterar. It returns
        /// false when Ler finds nothing, and otherwise true only if exactly one row was deleted.
        /// </summary>
        public static bool Excluir(Int64 SpfRegC490ID)
        {
            if (Ler(SpfRegC490ID) != null)
            {
                using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand objCommand = new SqlCommand())
                    {
                        objCommand.Connection = objConnection; objCommand.Connection.Open();
                        try
                        {
                            objCommand.CommandText = @"DELETE FROM [dbo].[SpfRegC490] WHERE [dbo].[SpfRegC490].[ID] = @p_ID";
					objCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC490ID;
                            int totalRowsAffected = objCommand.ExecuteNonQuery();
                            objCommand.Connection.Close();
                            return totalRowsAffected == 1 ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegC490]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the rows of the table as a list, which is empty when nothing matches. whereOrder
        /// is appended as raw SQL text after one space, so it must be a complete clause: "WHERE
        /// ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM [dbo].[SpfRegC490] WHERE ID_PAI = 5
        /// ORDER BY LINHA. With null, all rows come back in whatever order the server returns them.
        /// </summary>
        public static List<SpfRegC490> LerTodos(string whereOrder = null)
        {
			List<SpfRegC490> listSpfRegC490 = new List<SpfRegC490>();

			DataSet objDataSet = new DataSet();
			using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
			{
				using (SqlCommand objCommand = new SqlCommand())
				{
					objCommand.Connection = objConnection; objCommand.Connection.Open();
                    objCommand.CommandText = @"SELECT * FROM [dbo].[SpfRegC490]";

                    if (whereOrder != null)
                        objCommand.CommandText += " " + whereOrder;

					SqlDataAdapter objDataAdapter = new SqlDataAdapter(objCommand);
					objDataAdapter.Fill(objDataSet);
					objCommand.Connection.Close();
					foreach (DataRow row in objDataSet.Tables[0].Rows)
					{
						listSpfRegC490.Add(ParseSpfRegC490(row));
					}
					return listSpfRegC490;
				}
			}
        }

        /// <summary>
        /// Counts all rows of the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection objConnection = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand objCommand = new SqlCommand())
                {
                    objCommand.Connection = objConnection;
                    objCommand.Connection.Open();
                    objCommand.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC490]";

                    // COUNT(*) returns int in SQL Server, so the boxed result unboxes directly to
                    // int.
                    int objSpfRegC490Count = (int)objCommand.ExecuteScalar();
                    objCommand.Connection.Close();

                    return objSpfRegC490Count;
                }
            }
        }

    }

}
