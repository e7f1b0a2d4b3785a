/*
 * Maps rows of the SpfRegC405 table to SpfRegC405 objects and back, with insert, read by ID,
 * update, delete, filtered listing and row count. Every method opens its own SqlConnection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it on exit, so calls share no state.
 * ParseSpfRegC405 is the row-to-object converter for Ler and LerTodos. Alterar and Excluir call
 * Ler first, so each makes two round trips and returns false without touching the table when the
 * ID is not found.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.SqlClient;
using System.Data;
using FiscalBr.EFDFiscal.BlocoC;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC405DAL
    {
        /// <summary>
        /// Builds an SpfRegC405 from one row that must contain every column named below. Values go
        /// through ToString and are parsed back, so the current culture's formats apply in both
        /// directions.
        /// </summary>
        public static SpfRegC405 ParseSpfRegC405(DataRow row)
        {
            // Nullable columns are tested with IsNull first because DBNull.ToString() is an empty
            // string, which DateTime.Parse and decimal.Parse reject with FormatException.
            DateTime? _DT_DOC = null;
            if (!row.IsNull("DT_DOC")) { _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString()); }
            decimal? _GT_FIN = null;
            if (!row.IsNull("GT_FIN")) { _GT_FIN = decimal.Parse(row["GT_FIN"].ToString()); }
            decimal? _VL_BRT = null;
            if (!row.IsNull("VL_BRT")) { _VL_BRT = decimal.Parse(row["VL_BRT"].ToString()); }
		
            // The four numeric keys have no null check, so a null in ID, ID_PAI, LINHA or HASH
            // throws FormatException. Text columns use ToString, so a null there becomes an empty
            // string rather than null.
            SpfRegC405 mySpfRegC405Obj = new SpfRegC405
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                DT_DOC = _DT_DOC,
                CRO = row["CRO"].ToString(),
                CRZ = row["CRZ"].ToString(),
                NUM_COO_FIN = row["NUM_COO_FIN"].ToString(),
                GT_FIN = _GT_FIN,
                VL_BRT = _VL_BRT
            };
            return mySpfRegC405Obj;
        }

        /// <summary>
        /// Inserts every field except ID and returns the key the table generated for the new row.
        /// </summary>
        public static long Incluir(SpfRegC405 _SpfRegC405)
        {
            // Open runs before the try, so a connection failure reaches the caller as the original
            // exception, not the wrapped message below.
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();
                    try
                    {
                        // SCOPE_IDENTITY returns numeric, so the batch converts it to bigint.
                        // ExecuteScalar then yields a boxed long that the (long) cast below can
                        // unbox.
                        myCmd.CommandText = @"INSERT INTO [dbo].[SpfRegC405]
					(
						[dbo].[SpfRegC405].[ID_PAI],
						[dbo].[SpfRegC405].[LINHA],
						[dbo].[SpfRegC405].[HASH],
						[dbo].[SpfRegC405].[REG],
						[dbo].[SpfRegC405].[DT_DOC],
						[dbo].[SpfRegC405].[CRO],
						[dbo].[SpfRegC405].[CRZ],
						[dbo].[SpfRegC405].[NUM_COO_FIN],
						[dbo].[SpfRegC405].[GT_FIN],
						[dbo].[SpfRegC405].[VL_BRT]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_DOC,
						@p_CRO,
						@p_CRZ,
						@p_NUM_COO_FIN,
						@p_GT_FIN,
						@p_VL_BRT
					);
					SELECT CONVERT(bigint, scope_identity())";
                        myCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC405.ID_PAI;
myCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC405.LINHA;
myCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC405.HASH;
// Null strings and valueless nullables are sent as DBNull.Value, and the (object) casts give both
// branches a common type. An empty string is not null, so text fields read back as empty are
// written as empty strings.
myCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC405.REG == null) ? (object)DBNull.Value : _SpfRegC405.REG;
myCmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (!_SpfRegC405.DT_DOC.HasValue) ? DBNull.Value : (object)_SpfRegC405.DT_DOC;
myCmd.Parameters.Add("@p_CRO", SqlDbType.Char, 3).Value = (_SpfRegC405.CRO == null) ? (object)DBNull.Value : _SpfRegC405.CRO;
myCmd.Parameters.Add("@p_CRZ", SqlDbType.Char, 6).Value = (_SpfRegC405.CRZ == null) ? (object)DBNull.Value : _SpfRegC405.CRZ;
myCmd.Parameters.Add("@p_NUM_COO_FIN", SqlDbType.Char, 9).Value = (_SpfRegC405.NUM_COO_FIN == null) ? (object)DBNull.Value : _SpfRegC405.NUM_COO_FIN;
myCmd.Parameters.Add("@p_GT_FIN", SqlDbType.Decimal).Value = (!_SpfRegC405.GT_FIN.HasValue) ? DBNull.Value : (object)_SpfRegC405.GT_FIN;
myCmd.Parameters.Add("@p_VL_BRT", SqlDbType.Decimal).Value = (!_SpfRegC405.VL_BRT.HasValue) ? DBNull.Value : (object)_SpfRegC405.VL_BRT;

                        object retorno = myCmd.ExecuteScalar();
                        return (long)retorno;
                    }
                    catch (Exception ex)
                    {
                        // Errors are rethrown as a plain Exception whose message is the table tag
                        // plus the original message. The original exception is not attached as
                        // InnerException.
                        throw new Exception("[dbo].[SpfRegC405]DAL - Falha na inclusão no banco. \n" + ex.Message); ;
                    }
                }
            }
        }

        /// <summary>
        /// Fills a DataSet with at most one row matching the ID and converts it with
        /// ParseSpfRegC405. Returns null when no row matches.
        /// </summary>
        public static SpfRegC405 Ler(long SpfRegC405ID)
        {
            SpfRegC405 mySpfRegC405 = new SpfRegC405();
            DataSet myds = new DataSet();
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegC405] WHERE [dbo].[SpfRegC405].[ID] = @p_ID";
                    myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC405ID;

                    SqlDataAdapter myda = new SqlDataAdapter(myCmd);
                    myda.Fill(myds);
                    myCmd.Connection.Close();

                    // Fill creates Tables[0] with the result's columns even when nothing matched,
                    // so an empty result shows as a row count of zero.
                    if (myds.Tables[0].Rows.Count == 0) { return null; }

                    mySpfRegC405 = ParseSpfRegC405(myds.Tables[0].Rows[0]);
                    return mySpfRegC405;
                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row with the object's ID after Ler confirms that the row
        /// exists. Returns true only when exactly one row was affected.
        /// </summary>
        public static bool Alterar(SpfRegC405 _SpfRegC405)
        {
            if (Ler(_SpfRegC405.ID) != null)
            {
                using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand myCmd = new SqlCommand())
                    {
                        myCmd.Connection = myConn;
                        myCmd.Connection.Open();
                        try
                        {
                            myCmd.CommandText = @"UPDATE [dbo].[SpfRegC405]
					SET
						[dbo].[SpfRegC405].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC405].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC405].[HASH] = @p_HASH,
						[dbo].[SpfRegC405].[REG] = @p_REG,
						[dbo].[SpfRegC405].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegC405].[CRO] = @p_CRO,
						[dbo].[SpfRegC405].[CRZ] = @p_CRZ,
						[dbo].[SpfRegC405].[NUM_COO_FIN] = @p_NUM_COO_FIN,
						[dbo].[SpfRegC405].[GT_FIN] = @p_GT_FIN,
						[dbo].[SpfRegC405].[VL_BRT] = @p_VL_BRT
					WHERE [dbo].[SpfRegC405].[ID] = @p_ID";
                            // ID is used only in the WHERE clause, so the key itself never
                            // changes. Every other column is replaced, with NULL wherever the
                            // object's field is null.
                            myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC405.ID;
myCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC405.ID_PAI;
myCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC405.LINHA;
myCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC405.HASH;
myCmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegC405.REG == null) ? (object)DBNull.Value : _SpfRegC405.REG;
myCmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (!_SpfRegC405.DT_DOC.HasValue) ? DBNull.Value : (object)_SpfRegC405.DT_DOC;
myCmd.Parameters.Add("@p_CRO", SqlDbType.Char, 3).Value = (_SpfRegC405.CRO == null) ? (object)DBNull.Value : _SpfRegC405.CRO;
myCmd.Parameters.Add("@p_CRZ", SqlDbType.Char, 6).Value = (_SpfRegC405.CRZ == null) ? (object)DBNull.Value : _SpfRegC405.CRZ;
myCmd.Parameters.Add("@p_NUM_COO_FIN", SqlDbType.Char, 9).Value = (_SpfRegC405.NUM_COO_FIN == null) ? (object)DBNull.Value : _SpfRegC405.NUM_COO_FIN;
myCmd.Parameters.Add("@p_GT_FIN", SqlDbType.Decimal).Value = (!_SpfRegC405.GT_FIN.HasValue) ? DBNull.Value : (object)_SpfRegC405.GT_FIN;
myCmd.Parameters.Add("@p_VL_BRT", SqlDbType.Decimal).Value = (!_SpfRegC405.VL_BRT.HasValue) ? DBNull.Value : (object)_SpfRegC405.VL_BRT;

                            int retorno = myCmd.ExecuteNonQuery();
                            // ExecuteNonQuery returns the affected count. If the row vanished
                            // between the Ler check and the UPDATE, the count is 0 and the result
                            // is false.
                            return (retorno == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC405]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID behind the same Ler pre-check as Alterar. Returns
        /// false when the row is absent, and true when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC405ID)
        {
            if (Ler(SpfRegC405ID) != null)
            {
                using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand myCmd = new SqlCommand())
                    {
                        myCmd.Connection = myConn;
                        myCmd.Connection.Open();
                        try
                        {
                            myCmd.CommandText = "DELETE FROM [dbo].[SpfRegC405] WHERE [dbo].[SpfRegC405].[ID] = @p_ID";
                            myCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC405ID;

                            int retorno = myCmd.ExecuteNonQuery();
                            myCmd.Connection.Close();
                            return (retorno == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegC405]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// whereOrder is appended verbatim after a space. For example, "WHERE ID_PAI = 7 ORDER BY
        /// LINHA" gives SELECT * FROM [dbo].[SpfRegC405] WHERE ID_PAI = 7 ORDER BY LINHA. Without
        /// an ORDER BY, the row order is whatever the server returns.
        /// </summary>
        public static List<SpfRegC405> LerTodos(string whereOrder = null)
        {

            List<SpfRegC405> myLista = new List<SpfRegC405>();
            DataSet myds = new DataSet();

            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {

                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT * FROM [dbo].[SpfRegC405]";
                    if (whereOrder != null) { myCmd.CommandText += " " + whereOrder; }

                    SqlDataAdapter myda = new SqlDataAdapter(myCmd);
                    myda.Fill(myds);
                    myCmd.Connection.Close();

                    // An empty result leaves the list empty, so callers get an empty list rather
                    // than null.
                    foreach (DataRow row in myds.Tables[0].Rows)
                    {
                        myLista.Add(ParseSpfRegC405(row));
                    }

                    return myLista;
                }
            }
        }

        public static int LerCount()
        {
            using (SqlConnection myConn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand myCmd = new SqlCommand())
                {
                    myCmd.Connection = myConn;
                    myCmd.Connection.Open();

                    myCmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegC405]";
                    // COUNT(*) yields an SQL int, so the scalar unboxes directly to int. More rows
                    // than an int can hold would raise an overflow error on the server.
                    int totalReg = (int)myCmd.ExecuteScalar();
                    myCmd.Connection.Close();

                    return totalReg;
                }
            }
        }
    }
}
