/*
 * Maps rows of the SQL Server table dbo.SpfRegC114 to SpfRegC114 objects and back, through static
 * insert, read, update, delete, list and count methods. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it when the using block ends, so calls
 * share no state. The read methods fill a DataSet and pass each DataRow through ParseSpfRegC114.
 * Alterar and Excluir first call Ler to confirm the ID exists, then run their statement on a
 * second connection.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
   /// <summary>
   /// Static data-access helpers for SpfRegC114; the class has no fields, so an instance carries
   /// nothing.
   /// </summary>
   public class SpfRegC114DAL
    {

        /// <summary>
        /// Builds an object from one row by column name, so the row must contain every listed
        /// column. ID, ID_PAI, LINHA and HASH are parsed from their text form, so a DBNull in any
        /// of them makes long.Parse throw FormatException. DT_DOC is the only column where DBNull
        /// maps to a null value.
        /// </summary>
        public static SpfRegC114 ParseSpfRegC114(DataRow row)
        {
            // A DBNull in a text column is stored as whatever DBNull.ToString returns, not as
            // null. DT_DOC is converted to text and read back with DateTime.Parse under the
            // current culture.
            SpfRegC114 obj = 
            new SpfRegC114 
            {
                ID =  long.Parse(row["ID"].ToString()),
                ID_PAI =  long.Parse(row["ID_PAI"].ToString()),
                LINHA =  long.Parse(row["LINHA"].ToString()),
                HASH =  long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                COD_MOD = row["COD_MOD"].ToString(),
                ECF_FAB = row["ECF_FAB"].ToString(),
                ECF_CX = row["ECF_CX"].ToString(),
                NUM_DOC = row["NUM_DOC"].ToString(),
                DT_DOC =  row.IsNull("DT_DOC") ? new DateTime?(): DateTime.Parse( row["DT_DOC"].ToString()),
            };
            return obj;
        }
               
        /// <summary>
        /// Inserts every column except ID, which the database assigns, and returns the new ID read
        /// back in the same batch.
        /// </summary>
        public static long Incluir(SpfRegC114 _SpfRegC114)
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                try
                {
                    // SCOPE_IDENTITY returns a numeric value, and the CONVERT to bigint is what
                    // lets the boxed result be unboxed with (long) below. SCOPE_IDENTITY also
                    // limits the value to an identity created in this scope.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC114]
					(
						[dbo].[SpfRegC114].[ID_PAI],
						[dbo].[SpfRegC114].[LINHA],
						[dbo].[SpfRegC114].[HASH],
						[dbo].[SpfRegC114].[REG],
						[dbo].[SpfRegC114].[COD_MOD],
						[dbo].[SpfRegC114].[ECF_FAB],
						[dbo].[SpfRegC114].[ECF_CX],
						[dbo].[SpfRegC114].[NUM_DOC],
						[dbo].[SpfRegC114].[DT_DOC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_ECF_FAB,
						@p_ECF_CX,
						@p_NUM_DOC,
						@p_DT_DOC
					);
					SELECT CONVERT(bigint, scope_identity())";

                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC114.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC114.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC114.HASH;
                    // A null string becomes DBNull, so the column is written as NULL. The fixed
                    // sizes (4, 2, 21, 3, 9) cap what SqlClient sends, so a longer value is cut
                    // down; for example, a 12-character NUM_DOC is sent as its first 9 characters.
                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC114.REG == null ? DBNull.Value : (object)_SpfRegC114.REG;
                    cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC114.COD_MOD == null ? DBNull.Value : (object)_SpfRegC114.COD_MOD;
                    cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = _SpfRegC114.ECF_FAB == null ? DBNull.Value : (object)_SpfRegC114.ECF_FAB;
                    cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = _SpfRegC114.ECF_CX == null ? DBNull.Value : (object)_SpfRegC114.ECF_CX;
                    cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC114.NUM_DOC == null ? DBNull.Value : (object)_SpfRegC114.NUM_DOC;
                    // A null DT_DOC is written as NULL; SqlDbType.Date sends only the date part of
                    // the value.
                    cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC114.DT_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegC114.DT_DOC;
                    object obj = cmd.ExecuteScalar();
                    return (long)obj;
                }
                catch (Exception ex)
                {
                    // A failure inside the try, such as a SQL error or the cast, is rethrown as a
                    // plain Exception. Only the original message text is carried over, after the
                    // table prefix. Errors from Open above the try are not wrapped.
                    throw new Exception("[dbo].[SpfRegC114]DAL - Falha na inclusão no banco. \n" + ex.Message);

                }
            }
        }


        /// <summary>
        /// Returns the row with the given ID, or null when none matches. The empty object created
        /// first is replaced or dropped in both cases.
        /// </summary>
        public static SpfRegC114 Ler(long SpfRegC114ID)
        {
            SpfRegC114 _SpfRegC114 = new SpfRegC114();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                // TOP 1 with the key filter yields at most one row, which is why only Rows[0] is
                // parsed.
                cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC114] WHERE [dbo].[SpfRegC114].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC114ID;
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                dataAdapter.Fill(ds);
                cmd.Connection.Close();
                if (ds.Tables[0].Rows.Count == 0)
                    return null; 
                _SpfRegC114 =
                ParseSpfRegC114(ds.Tables[0].Rows[0]);
                return _SpfRegC114;
            }
        }
        /// <summary>
        /// Updates all columns except ID on the row whose ID matches the object's ID. It returns
        /// true only when exactly one row changed. If Ler finds no such row, it returns false
        /// without touching the table.
        /// </summary>
        public static bool Alterar(SpfRegC114 _SpfRegC114)
        {
            if (Ler(_SpfRegC114.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = @"UPDATE [dbo].[SpfRegC114]
					SET
						[dbo].[SpfRegC114].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC114].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC114].[HASH] = @p_HASH,
						[dbo].[SpfRegC114].[REG] = @p_REG,
						[dbo].[SpfRegC114].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegC114].[ECF_FAB] = @p_ECF_FAB,
						[dbo].[SpfRegC114].[ECF_CX] = @p_ECF_CX,
						[dbo].[SpfRegC114].[NUM_DOC] = @p_NUM_DOC,
						[dbo].[SpfRegC114].[DT_DOC] = @p_DT_DOC
					WHERE [dbo].[SpfRegC114].[ID] = @p_ID";

                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC114.ID;
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC114.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC114.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC114.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegC114.REG == null ? DBNull.Value : (object)_SpfRegC114.REG;
                        cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar, 2).Value = _SpfRegC114.COD_MOD == null ? DBNull.Value : (object)_SpfRegC114.COD_MOD;
                        cmd.Parameters.Add("@p_ECF_FAB", SqlDbType.VarChar, 21).Value = _SpfRegC114.ECF_FAB == null ? DBNull.Value : (object)_SpfRegC114.ECF_FAB;
                        cmd.Parameters.Add("@p_ECF_CX", SqlDbType.VarChar, 3).Value = _SpfRegC114.ECF_CX == null ? DBNull.Value : (object)_SpfRegC114.ECF_CX;
                        cmd.Parameters.Add("@p_NUM_DOC", SqlDbType.VarChar, 9).Value = _SpfRegC114.NUM_DOC == null ? DBNull.Value : (object)_SpfRegC114.NUM_DOC;
                        cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = !_SpfRegC114.DT_DOC.HasValue ? System.DBNull.Value : (object)_SpfRegC114.DT_DOC;
                        // ExecuteNonQuery returns the affected-row count; both 0 and more than 1
                        // give false.
                        int returnLenCreate = cmd.ExecuteNonQuery();
                        return returnLenCreate == 1 ? true : false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegC114]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Deletes by ID after the same existence check as Alterar. It returns false when Ler finds
        /// nothing, and true only when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC114ID)
        {
            if (Ler(SpfRegC114ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = "DELETE FROM [dbo].[SpfRegC114] WHERE [dbo].[SpfRegC114].[ID] = @p_ID";
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC114ID;
                        int returnLenCreate = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        return returnLenCreate == 1 ? true : false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegC114]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
            return false;
        }
       

        /// <summary>
        /// Returns every row, optionally filtered or ordered by whereOrder, which is appended
        /// verbatim after a single space. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives
        /// SELECT * FROM [dbo].[SpfRegC114] WHERE ID_PAI = 5 ORDER BY LINHA. The text must be valid
        /// T-SQL for that position. A null leaves the query unfiltered, and a query with no matches
        /// gives an empty list.
        /// </summary>
        public static List<SpfRegC114> LerTodos(string whereOrder = null)
        {
            List<SpfRegC114> LSt_SpfRegC114 = new List<SpfRegC114>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = "SELECT * FROM [dbo].[SpfRegC114]";
                if (whereOrder != null)
                    cmd.CommandText += " " + whereOrder;
                SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                dataAdapter.Fill(ds);
                cmd.Connection.Close();
                foreach (DataRow oRow in ds.Tables[0].Rows)
                {
                    LSt_SpfRegC114.Add(ParseSpfRegC114(oRow));
                }
                return LSt_SpfRegC114;
            }
        }

        /// <summary>
        /// Counts all rows in the table. COUNT(*) returns a SQL int, which matches the (int)
        /// unboxing of the scalar.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC114]";
                int result = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();
                return result;
            }
        }

     
    }
}
