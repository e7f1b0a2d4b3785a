/*
 * Stores and fetches rows of the SpfReg1921 table as SpfReg1921 objects through static insert,
 * read, update, delete, list and count methods. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao inside a using block, so no connection or transaction is shared between
 * calls. Reads fill a DataSet and turn each row into an object with ParseSpfReg1921. Alterar and
 * Excluir first call Ler and return false without writing when the ID is absent.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using SPED = FiscalBr.EFDFiscal;


namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Classe DAL de SpfReg1921
    /// </summary>
	public class SpfReg1921DAL
    {
        /// <summary>
        /// Copies one row into a new object by column name. A DBNull in ID, ID_PAI, LINHA or HASH
        /// turns into an empty string, and long.Parse then throws FormatException. A DBNull in any
        /// of the three text columns becomes an empty string, so a stored NULL reads back the same
        /// as ''.
        /// </summary>
        public static SpfReg1921 ParseSpfReg1921(DataRow row)
        {
            // VL_AJ_APUR is the only column kept nullable: DBNull maps to null instead of being
            // parsed. Otherwise the value is formatted and parsed under the same current culture,
            // so 1234.56 comes back unchanged.
            Decimal? _VL_AJ_APUR;
            if (row["VL_AJ_APUR"] is DBNull)
                _VL_AJ_APUR = null;
            else
                _VL_AJ_APUR = Decimal.Parse(row["VL_AJ_APUR"].ToString());

            SpfReg1921 _SpfReg1921 = new SpfReg1921(){
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_AJ_APUR = row["COD_AJ_APUR"].ToString(),
                DESCR_COMPL_AJ = row["DESCR_COMPL_AJ"].ToString(),
                VL_AJ_APUR = _VL_AJ_APUR,
           };
            return _SpfReg1921;
        }
            
        /// <summary>
        /// Inserts every column except ID and returns the new row's ID. The object's own ID is
        /// ignored and left as it was, so callers must use the return value.
        /// </summary>
        public static long Incluir(SpfReg1921 _SpfReg1921)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
	        {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    // Any failure is rethrown as a plain Exception holding the table tag plus the
                    // original message. The original exception is not attached as InnerException.
                    try
                    {
	                    // scope_identity() gives the identity created in this scope, not one made
	                    // by a trigger on another table. The CONVERT to bigint makes ExecuteScalar
	                    // return a boxed long, which the unboxing (long) cast below needs; a boxed
	                    // decimal would throw InvalidCastException.
	                    cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1921]
					(
						[dbo].[SpfReg1921].[ID_PAI],
						[dbo].[SpfReg1921].[LINHA],
						[dbo].[SpfReg1921].[HASH],
						[dbo].[SpfReg1921].[REG],
						[dbo].[SpfReg1921].[COD_AJ_APUR],
						[dbo].[SpfReg1921].[DESCR_COMPL_AJ],
						[dbo].[SpfReg1921].[VL_AJ_APUR]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_AJ_APUR,
						@p_DESCR_COMPL_AJ,
						@p_VL_AJ_APUR
					);
					SELECT CONVERT(bigint, scope_identity())";
					
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1921.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1921.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1921.HASH;
					// Null strings are sent as DBNull so the column stores NULL, while an empty
					// string is stored as ''.
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1921.REG == null) ? (Object)DBNull.Value : _SpfReg1921.REG;
					cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = (_SpfReg1921.COD_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1921.COD_AJ_APUR;
					cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfReg1921.DESCR_COMPL_AJ == null) ? (Object)DBNull.Value : _SpfReg1921.DESCR_COMPL_AJ;
					cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = (_SpfReg1921.VL_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1921.VL_AJ_APUR;

                    Object autoId = cmd.ExecuteScalar();
                    return (long)autoId;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfReg1921]DAL - Falha na inclusão no banco. \n" + ex.Message);                        
                    }               
		            }
	        }
        }       
    
		/// <summary>
		/// Returns the row with the given ID, or null when none matches. The object created first
		/// is either replaced by the parsed row or discarded.
		/// </summary>
		public static SpfReg1921 Ler(long SpfReg1921ID)
		{
            SpfReg1921 _SpfReg1921 = new SpfReg1921();

    		DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
	        {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1921] WHERE [dbo].[SpfReg1921].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1921ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();

                    // Fill builds the result table from the query schema even when no row matches,
                    // so Tables[0] exists and the row count alone decides the result.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfReg1921 = ParseSpfReg1921(ds.Tables[0].Rows[0]);

			        return _SpfReg1921;
		        }
	        }
        }

        /// <summary>
        /// Returns true only when exactly one row changed. The existence check runs through Ler on
        /// a separate connection, so it is a separate statement from the UPDATE. If the row
        /// disappears in between, the UPDATE touches 0 rows and the method returns false.
        /// </summary>
        public static bool Alterar(SpfReg1921 _SpfReg1921)
        {
            if (SpfReg1921DAL.Ler(_SpfReg1921.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
	            {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
				        {
	                        cmd.CommandText = @"UPDATE [dbo].[SpfReg1921]
					SET
						[dbo].[SpfReg1921].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1921].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1921].[HASH] = @p_HASH,
						[dbo].[SpfReg1921].[REG] = @p_REG,
						[dbo].[SpfReg1921].[COD_AJ_APUR] = @p_COD_AJ_APUR,
						[dbo].[SpfReg1921].[DESCR_COMPL_AJ] = @p_DESCR_COMPL_AJ,
						[dbo].[SpfReg1921].[VL_AJ_APUR] = @p_VL_AJ_APUR
					WHERE [dbo].[SpfReg1921].[ID] = @p_ID";
					// ID appears only in the WHERE clause. Every other column is overwritten from
					// the object, so a null property writes NULL.
					cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1921.ID;
					cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1921.ID_PAI;
					cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1921.LINHA;
					cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1921.HASH;
					cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (_SpfReg1921.REG == null) ? (Object)DBNull.Value : _SpfReg1921.REG;
					cmd.Parameters.Add("@p_COD_AJ_APUR", SqlDbType.VarChar, 8).Value = (_SpfReg1921.COD_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1921.COD_AJ_APUR;
					cmd.Parameters.Add("@p_DESCR_COMPL_AJ", SqlDbType.VarChar, 255).Value = (_SpfReg1921.DESCR_COMPL_AJ == null) ? (Object)DBNull.Value : _SpfReg1921.DESCR_COMPL_AJ;
					cmd.Parameters.Add("@p_VL_AJ_APUR", SqlDbType.Decimal).Value = (_SpfReg1921.VL_AJ_APUR == null) ? (Object)DBNull.Value : _SpfReg1921.VL_AJ_APUR;
				
					int ret = cmd.ExecuteNonQuery();
					return ret == 1 ? true : false;
					    }
				        catch (Exception ex)
				        {
                            throw new Exception("[dbo].[SpfReg1921]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
			        }
		        }

            }

            return false;
        }

        /// <summary>
        /// Returns true only when one row was deleted. An ID that Ler cannot find returns false
        /// without running the DELETE.
        /// </summary>
        public static bool Excluir(long SpfReg1921ID)
        {
            if (SpfReg1921DAL.Ler(SpfReg1921ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1921] WHERE [dbo].[SpfReg1921].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1921ID;

                            int ret = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return ret == 1 ? true : false;

                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1921]DAL - Falha na alteração no banco. \n" + ex.Message);
                        
                        }

                    }

                }

            }

            return false;
        }

		/// <summary>
		/// Returns an empty list when nothing matches. whereOrder is appended unchanged after one
		/// space, so it must be complete SQL text, for example "WHERE ID_PAI = 10 ORDER BY LINHA".
		/// </summary>
		public static List<SpfReg1921> LerTodos(String whereOrder = null)
		{
			List<SpfReg1921> _SpfReg1921s = new List<SpfReg1921>();
			DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
	        {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1921]";
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
					
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _SpfReg1921s.Add(ParseSpfReg1921(row));
                    }
			        return _SpfReg1921s;
		            }
	        }
		}

        /// <summary>
        /// COUNT(*) yields a SQL int, so ExecuteScalar returns a boxed Int32 that the (int) cast
        /// unboxes directly.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
	        {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1921]";
                    int count = (int)cmd.ExecuteScalar();
                    cmd.Connection.Close();
                    return count;
                }
            }
        }
    }
}
