/*
 * Moves records between the [dbo].[SpfReg1926] table and SpfReg1926 objects. Every public method
 * opens its own SqlConnection from RegraNegocio.Conexao and closes it on return, so no connection
 * or other state is shared between calls. Ler and LerTodos fill a DataSet and turn each row into
 * an object through ParseSpfReg1926. Incluir inserts a record and returns the identity the
 * database assigned. Alterar and Excluir first call Ler to check that the ID exists, then run
 * their statement on a second connection. Failures inside their try blocks are rethrown as a plain
 * Exception that carries the table name and only the original message text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;				//RegraNegocio

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// All members are static, so callers use the class without creating an instance.
    /// </summary>
    public class SpfReg1926DAL
    {
        /// <summary>
        /// Builds an object from one row that must contain every column named below, or the indexer
        /// throws. Key and numeric columns go through ToString and long.Parse, so a NULL in ID,
        /// ID_PAI, LINHA or HASH makes the parse fail. A NULL text column becomes an empty string,
        /// not null, because DBNull.ToString() returns "".
        /// </summary>
        public static SpfReg1926 ParseSpfReg1926(DataRow row)
        {
            // VL_OR and DT_VCTO are checked with IsNull first, so a NULL column gives a null
            // property instead of a parse error. The value is turned into a string and parsed back
            // with the current culture.
            decimal? VL_ORLocal = null;
            if (!row.IsNull("VL_OR"))
                VL_ORLocal = decimal.Parse(row["VL_OR"].ToString());
            DateTime? DT_VCTOLocal = null;
            if (!row.IsNull("DT_VCTO"))
                DT_VCTOLocal = DateTime.Parse(row["DT_VCTO"].ToString());
            SpfReg1926 SpfReg1926Local = new SpfReg1926
            {

				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				COD_OR = row["COD_OR"].ToString(),
				VL_OR = VL_ORLocal,
				DT_VCTO = DT_VCTOLocal,
				COD_REC = row["COD_REC"].ToString(),
				NUM_PROC = row["NUM_PROC"].ToString(),
				IND_PROC = row["IND_PROC"].ToString(),
				PROCESSO = row["PROCESSO"].ToString(),
				TXT_COMPL = row["TXT_COMPL"].ToString(),
				MES_REF = row["MES_REF"].ToString(),

			};
            return SpfReg1926Local;
        }

        /// <summary>
        /// Inserts every column except ID, which the database generates, and returns the new ID.
        /// </summary>
        public static Int64 Incluir(SpfReg1926 _SpfReg1926)
        {
            using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    // The connection opens before the try block, so a failure to open reaches the
                    // caller without the wrapped message.
                    sqlCmd.Connection.Open();

                    try
                    {
                        // The batch ends with SELECT CONVERT(bigint, scope_identity()) because
                        // scope_identity() returns a numeric type. Without the conversion,
                        // ExecuteScalar would return a decimal, and the unboxing cast to Int64
                        // would fail.
                        sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfReg1926]
					(
						[dbo].[SpfReg1926].[ID_PAI],
						[dbo].[SpfReg1926].[LINHA],
						[dbo].[SpfReg1926].[HASH],
						[dbo].[SpfReg1926].[REG],
						[dbo].[SpfReg1926].[COD_OR],
						[dbo].[SpfReg1926].[VL_OR],
						[dbo].[SpfReg1926].[DT_VCTO],
						[dbo].[SpfReg1926].[COD_REC],
						[dbo].[SpfReg1926].[NUM_PROC],
						[dbo].[SpfReg1926].[IND_PROC],
						[dbo].[SpfReg1926].[PROCESSO],
						[dbo].[SpfReg1926].[TXT_COMPL],
						[dbo].[SpfReg1926].[MES_REF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_OR,
						@p_VL_OR,
						@p_DT_VCTO,
						@p_COD_REC,
						@p_NUM_PROC,
						@p_IND_PROC,
						@p_PROCESSO,
						@p_TXT_COMPL,
						@p_MES_REF
					);
					SELECT CONVERT(bigint, scope_identity())";
                        sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1926.ID_PAI;
                        sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1926.LINHA;
                        sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1926.HASH;
                        // A null string becomes DBNull.Value, so the column is stored as NULL. The
                        // sizes follow the column widths, and SqlParameter sends at most Size
                        // characters: a COD_OR of "ABCD" is sent as "ABC".
                        sqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1926.REG != null ? _SpfReg1926.REG : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_COD_OR", SqlDbType.NVarChar, 3).Value = _SpfReg1926.COD_OR != null ? _SpfReg1926.COD_OR : System.DBNull.Value;
                        // The nullable decimal and DateTime are boxed when set. Null maps to
                        // DBNull.Value, and any other value goes out as Money or DateTime.
                        sqlCmd.Parameters.Add("@p_VL_OR", SqlDbType.Money).Value = _SpfReg1926.VL_OR != null ? _SpfReg1926.VL_OR : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_DT_VCTO", SqlDbType.DateTime).Value = _SpfReg1926.DT_VCTO != null ? _SpfReg1926.DT_VCTO : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_COD_REC", SqlDbType.NVarChar, 255).Value = _SpfReg1926.COD_REC != null ? _SpfReg1926.COD_REC : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_NUM_PROC", SqlDbType.NVarChar, 15).Value = _SpfReg1926.NUM_PROC != null ? _SpfReg1926.NUM_PROC : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_IND_PROC", SqlDbType.NVarChar, 1).Value = _SpfReg1926.IND_PROC != null ? _SpfReg1926.IND_PROC : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_PROCESSO", SqlDbType.NVarChar, 255).Value = _SpfReg1926.PROCESSO != null ? _SpfReg1926.PROCESSO : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.NVarChar, 255).Value = _SpfReg1926.TXT_COMPL != null ? _SpfReg1926.TXT_COMPL : System.DBNull.Value;
                        sqlCmd.Parameters.Add("@p_MES_REF", SqlDbType.NVarChar, 6).Value = _SpfReg1926.MES_REF != null ? _SpfReg1926.MES_REF : System.DBNull.Value;

                        // ExecuteScalar returns the first column of the first row of the last
                        // result, which is the converted identity from the trailing SELECT.
                        Object insertedIdentityValue = sqlCmd.ExecuteScalar();
                        return (Int64)(insertedIdentityValue);
                    }
                    catch (Exception e)
                    {
                        throw new Exception("[dbo].[SpfReg1926]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null if there is none.
        /// </summary>
        public static SpfReg1926 Ler(Int64 SpfReg1926ID)
        {
            SpfReg1926 SpfReg1926Local = new SpfReg1926();
            DataSet ds = new DataSet();

            using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    // ID identifies a single row, so TOP 1 only limits the result to at most one
                    // row.
                    sqlCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1926] WHERE [dbo].[SpfReg1926].[ID] = @p_ID";
                    sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1926ID;
                    SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
                    da.Fill(ds);
                    // The connection is closed before parsing, and the using block disposes it
                    // again harmlessly.
                    sqlCmd.Connection.Close();
                    // An empty result table means the ID does not exist, and callers such as
                    // Alterar and Excluir rely on this null.
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;
                    SpfReg1926Local = ParseSpfReg1926(ds.Tables[0].Rows[0]);
                    return SpfReg1926Local;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches, so null properties clear their
        /// columns. Returns false without running UPDATE when Ler finds no row with that ID.
        /// </summary>
        public static Boolean Alterar(SpfReg1926 _SpfReg1926)
        {
            // The existence check uses a separate connection from the UPDATE below.
            if (Ler(_SpfReg1926.ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = @"UPDATE [dbo].[SpfReg1926]
					SET
						[dbo].[SpfReg1926].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1926].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1926].[HASH] = @p_HASH,
						[dbo].[SpfReg1926].[REG] = @p_REG,
						[dbo].[SpfReg1926].[COD_OR] = @p_COD_OR,
						[dbo].[SpfReg1926].[VL_OR] = @p_VL_OR,
						[dbo].[SpfReg1926].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfReg1926].[COD_REC] = @p_COD_REC,
						[dbo].[SpfReg1926].[NUM_PROC] = @p_NUM_PROC,
						[dbo].[SpfReg1926].[IND_PROC] = @p_IND_PROC,
						[dbo].[SpfReg1926].[PROCESSO] = @p_PROCESSO,
						[dbo].[SpfReg1926].[TXT_COMPL] = @p_TXT_COMPL,
						[dbo].[SpfReg1926].[MES_REF] = @p_MES_REF
					WHERE [dbo].[SpfReg1926].[ID] = @p_ID";
                            // @p_ID only selects the row in the WHERE clause, so ID itself is
                            // never changed.
                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1926.ID;
                            sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1926.ID_PAI;
                            sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1926.LINHA;
                            sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1926.HASH;
                            sqlCmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1926.REG != null ? _SpfReg1926.REG : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_COD_OR", SqlDbType.NVarChar, 3).Value = _SpfReg1926.COD_OR != null ? _SpfReg1926.COD_OR : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_VL_OR", SqlDbType.Money).Value = _SpfReg1926.VL_OR != null ? _SpfReg1926.VL_OR : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_DT_VCTO", SqlDbType.DateTime).Value = _SpfReg1926.DT_VCTO != null ? _SpfReg1926.DT_VCTO : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_COD_REC", SqlDbType.NVarChar, 255).Value = _SpfReg1926.COD_REC != null ? _SpfReg1926.COD_REC : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_NUM_PROC", SqlDbType.NVarChar, 15).Value = _SpfReg1926.NUM_PROC != null ? _SpfReg1926.NUM_PROC : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_IND_PROC", SqlDbType.NVarChar, 1).Value = _SpfReg1926.IND_PROC != null ? _SpfReg1926.IND_PROC : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_PROCESSO", SqlDbType.NVarChar, 255).Value = _SpfReg1926.PROCESSO != null ? _SpfReg1926.PROCESSO : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_TXT_COMPL", SqlDbType.NVarChar, 255).Value = _SpfReg1926.TXT_COMPL != null ? _SpfReg1926.TXT_COMPL : System.DBNull.Value;
                            sqlCmd.Parameters.Add("@p_MES_REF", SqlDbType.NVarChar, 6).Value = _SpfReg1926.MES_REF != null ? _SpfReg1926.MES_REF : System.DBNull.Value;

                            int rowsAffected = sqlCmd.ExecuteNonQuery();
                            // Reports success only when exactly one row was changed, so a result
                            // of 0 rows gives false.
                            return (rowsAffected == 1) ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfReg1926]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID and returns true only when exactly one row was
        /// removed. An unknown ID returns false through the Ler check, and no DELETE is sent.
        /// </summary>
        public static Boolean Excluir(Int64 SpfReg1926ID)
        {
            if (Ler(SpfReg1926ID) != null)
            {
                using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand sqlCmd = new SqlCommand())
                    {
                        sqlCmd.Connection = sqlCon;
                        sqlCmd.Connection.Open();
                        try
                        {
                            sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfReg1926] WHERE [dbo].[SpfReg1926].[ID] = @p_ID";
                            sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1926ID;

                            int rowsAffected = sqlCmd.ExecuteNonQuery();
                            sqlCmd.Connection.Close();
                            return (rowsAffected == 1) ? true : false;
                        }
                        catch (Exception e)
                        {
                            throw new Exception("[dbo].[SpfReg1926]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns every row as an object, and an empty table gives an empty list. whereOrder is
        /// added after one space with no change. For example, "WHERE ID_PAI = 5 ORDER BY LINHA"
        /// gives SELECT * FROM [dbo].[SpfReg1926] WHERE ID_PAI = 5 ORDER BY LINHA.
        /// </summary>
        public static List<SpfReg1926> LerTodos(string whereOrder = null)
        {
            List<SpfReg1926> ListaSpfReg1926 = new List<SpfReg1926>();
            DataSet ds = new DataSet();
            using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT * FROM [dbo].[SpfReg1926]";
                    if (whereOrder != null)
                        sqlCmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(sqlCmd);
                    da.Fill(ds);
                    sqlCmd.Connection.Close();
                    // Each row goes through ParseSpfReg1926, so one row that fails to parse fails
                    // the whole call.
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        ListaSpfReg1926.Add(ParseSpfReg1926(row));
                    }
                    return ListaSpfReg1926;
                }
            }
        }

        /// <summary>
        /// Returns the total row count with no filter applied.
        /// </summary>
        public static Int32 LerCount()
        {
            using (SqlConnection sqlCon = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand sqlCmd = new SqlCommand())
                {
                    sqlCmd.Connection = sqlCon;
                    sqlCmd.Connection.Open();
                    sqlCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1926]";
                    // SQL COUNT(*) returns int, so the boxed value unboxes directly to Int32.
                    Int32 rowsAffected = (Int32)sqlCmd.ExecuteScalar();
                    sqlCmd.Connection.Close();
                    return rowsAffected;
                }
            }
        }

    }
}
