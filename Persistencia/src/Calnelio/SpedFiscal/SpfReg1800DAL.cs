/*
 * Maps rows of the SQL Server table [dbo].[SpfReg1800] to and from SpfReg1800 objects through
 * static methods that share no state. Each call opens its own connection from RegraNegocio.Conexao
 * and disposes it on exit. ParseSpfReg1800 is the single row-to-object conversion, used by both
 * Ler and LerTodos. Alterar and Excluir first call Ler on a separate connection and return false
 * without touching the table when the ID is absent. Incluir, Alterar and Excluir rethrow database
 * errors as a plain Exception whose message is a Portuguese prefix plus the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;
using System.Data.Common;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfReg1800DAL
    {
        /// <summary>
        /// Builds a SpfReg1800 from one row, which must contain every column named below or the
        /// indexer throws. The nine decimal columns are nullable: a database null becomes a null
        /// property, and any other value goes through ToString and decimal.Parse under the current
        /// culture.
        /// </summary>
        public static SpfReg1800 ParseSpfReg1800(DataRow row)
        {
          // Same pattern for each decimal column: start as null and assign only when the row holds
          // a value, because decimal.Parse cannot read a DBNull.
          decimal? VL_CARGA_loc = new decimal?();
          if (!row.IsNull("VL_CARGA"))
            VL_CARGA_loc = decimal.Parse(row["VL_CARGA"].ToString());
          decimal? VL_PASS_loc = new decimal?();
          if (!row.IsNull("VL_PASS"))
            VL_PASS_loc = decimal.Parse(row["VL_PASS"].ToString());
          decimal? VL_FAT_loc = new decimal?();
          if (!row.IsNull("VL_FAT"))
            VL_FAT_loc = decimal.Parse(row["VL_FAT"].ToString());
          decimal? IND_RAT_loc = new decimal?();
          if (!row.IsNull("IND_RAT"))
            IND_RAT_loc = decimal.Parse(row["IND_RAT"].ToString());
          decimal? VL_ICMS_ANT_loc = new decimal?();
          if (!row.IsNull("VL_ICMS_ANT"))
            VL_ICMS_ANT_loc = decimal.Parse(row["VL_ICMS_ANT"].ToString());
          decimal? VL_BC_ICMS_loc = new decimal?();
          if (!row.IsNull("VL_BC_ICMS"))
            VL_BC_ICMS_loc = decimal.Parse(row["VL_BC_ICMS"].ToString());
          decimal? VL_ICMS_APUR_loc = new decimal?();
          if (!row.IsNull("VL_ICMS_APUR"))
            VL_ICMS_APUR_loc = decimal.Parse(row["VL_ICMS_APUR"].ToString());
          decimal? VL_BC_ICMS_APUR_loc = new decimal?();
          if (!row.IsNull("VL_BC_ICMS_APUR"))
            VL_BC_ICMS_APUR_loc = decimal.Parse(row["VL_BC_ICMS_APUR"].ToString());
          decimal? VL_DIF_loc = new decimal?();
          if (!row.IsNull("VL_DIF"))
            VL_DIF_loc = decimal.Parse(row["VL_DIF"].ToString());
          // ID, ID_PAI, LINHA and HASH are parsed with no null check, so a null in any of them
          // makes long.Parse throw. REG is read with ToString, so a database null does not come
          // back as a C# null.
          SpfReg1800 spfReg1800 = new SpfReg1800()
          {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
            VL_CARGA = VL_CARGA_loc,
            VL_PASS = VL_PASS_loc,
            VL_FAT = VL_FAT_loc,
            IND_RAT = IND_RAT_loc,
            VL_ICMS_ANT = VL_ICMS_ANT_loc,
            VL_BC_ICMS = VL_BC_ICMS_loc,
            VL_ICMS_APUR = VL_ICMS_APUR_loc,
            VL_BC_ICMS_APUR = VL_BC_ICMS_APUR_loc,
            VL_DIF = VL_DIF_loc
          };
          return spfReg1800;
        }

        /// <summary>
        /// Inserts one row and returns the ID the database generated for it. The object's own ID is
        /// ignored because the column list leaves ID out.
        /// </summary>
        public static long Incluir(SpfReg1800 _SpfReg1800)
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    SqlParameter param;
                    cmd.Connection = cnn;
                    // The connection opens before the try, so a failure to connect reaches the
                    // caller unwrapped, while failures in the insert itself are rewrapped.
                    cnn.Open();
                    try
                    {
                        // The trailing SELECT runs in the same batch, so scope_identity() yields
                        // the identity created by this INSERT and not one from another session.
                        // CONVERT to bigint is what lets the result unbox as long below.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1800]
					(
						[dbo].[SpfReg1800].[ID_PAI],
						[dbo].[SpfReg1800].[LINHA],
						[dbo].[SpfReg1800].[HASH],
						[dbo].[SpfReg1800].[REG],
						[dbo].[SpfReg1800].[VL_CARGA],
						[dbo].[SpfReg1800].[VL_PASS],
						[dbo].[SpfReg1800].[VL_FAT],
						[dbo].[SpfReg1800].[IND_RAT],
						[dbo].[SpfReg1800].[VL_ICMS_ANT],
						[dbo].[SpfReg1800].[VL_BC_ICMS],
						[dbo].[SpfReg1800].[VL_ICMS_APUR],
						[dbo].[SpfReg1800].[VL_BC_ICMS_APUR],
						[dbo].[SpfReg1800].[VL_DIF]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_CARGA,
						@p_VL_PASS,
						@p_VL_FAT,
						@p_IND_RAT,
						@p_VL_ICMS_ANT,
						@p_VL_BC_ICMS,
						@p_VL_ICMS_APUR,
						@p_VL_BC_ICMS_APUR,
						@p_VL_DIF
					);
					SELECT CONVERT(bigint, scope_identity())";
                        param = cmd.Parameters.Add(new SqlParameter("@p_ID_PAI", SqlDbType.BigInt));
                        param.Value = _SpfReg1800.ID_PAI;
                        param = cmd.Parameters.Add(new SqlParameter("@p_LINHA", SqlDbType.BigInt));
                        param.Value = _SpfReg1800.LINHA;
                        param = cmd.Parameters.Add(new SqlParameter("@p_HASH", SqlDbType.BigInt));
                        param.Value = _SpfReg1800.HASH;
                        // The parameter is declared as VarChar with size 4, so at most four
                        // characters of REG are sent.
                        param = cmd.Parameters.Add(new SqlParameter("@p_REG", SqlDbType.VarChar, 4));
                        param.Value = (_SpfReg1800.REG == null) ? (object)DBNull.Value : (string)_SpfReg1800.REG;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_CARGA", SqlDbType.Decimal));
                        // Every nullable value is mapped to DBNull.Value when null, because a
                        // parameter whose Value is a C# null is not sent as SQL NULL.
                        param.Value = (_SpfReg1800.VL_CARGA == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_CARGA;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_PASS", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_PASS == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_PASS;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_FAT", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_FAT == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_FAT;
                        param = cmd.Parameters.Add(new SqlParameter("@p_IND_RAT", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.IND_RAT == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.IND_RAT;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_ICMS_ANT", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_ICMS_ANT == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_ICMS_ANT;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_BC_ICMS == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_BC_ICMS;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_ICMS_APUR", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_ICMS_APUR == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_ICMS_APUR;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS_APUR", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_BC_ICMS_APUR == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_BC_ICMS_APUR;
                        param = cmd.Parameters.Add(new SqlParameter("@p_VL_DIF", SqlDbType.Decimal));
                        param.Value = (_SpfReg1800.VL_DIF == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_DIF;
                        object _obj = cmd.ExecuteScalar();
                        // ExecuteScalar returns the first column of the SELECT, already a bigint,
                        // so the direct unboxing cast to long succeeds.
                        return (long)_obj;
                    }
                    catch (Exception ex)
                    {
                        // Rethrowing a new Exception keeps only the inner message, so the original
                        // exception type and stack trace do not reach the caller.
                        throw new Exception("[dbo].[SpfReg1800]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none exists. The SpfReg1800 created on
        /// the first line is discarded on every path.
        /// </summary>
        public static SpfReg1800 Ler(long SpfReg1800ID)
        {
            SpfReg1800 _SpfReg1800 = new SpfReg1800();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    SqlParameter param;
                    cmd.Connection = cnn;
                    cnn.Open();
                    // TOP 1 limits the result to a single row even if the ID were repeated, and
                    // only that first row is parsed.
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1800] WHERE [dbo].[SpfReg1800].[ID] = @p_ID";
                    param = cmd.Parameters.Add(new SqlParameter("@p_ID", SqlDbType.BigInt));
                    param.Value = SpfReg1800ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    // The adapter has already copied the rows into the DataSet, so the connection
                    // can close before parsing. The using block would close it anyway.
                    cnn.Close();

                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    _SpfReg1800 = ParseSpfReg1800(ds.Tables[0].Rows[0]);

                    return _SpfReg1800;
                }
            }
        }
        
        /// <summary>
        /// Overwrites every column of the row matching _SpfReg1800.ID with the object's values,
        /// nulls included. It returns false when Ler finds no such row, and true only if the UPDATE
        /// affects exactly one row.
        /// </summary>
        public static bool Alterar(SpfReg1800 _SpfReg1800)
        {
            // This existence check and the UPDATE run on two separate connections with no
            // transaction between them.
            if (Ler(_SpfReg1800.ID) != null)
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        SqlParameter param;
                        cmd.Connection = cnn;
                        cnn.Open();
                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfReg1800]
					SET
						[dbo].[SpfReg1800].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1800].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1800].[HASH] = @p_HASH,
						[dbo].[SpfReg1800].[REG] = @p_REG,
						[dbo].[SpfReg1800].[VL_CARGA] = @p_VL_CARGA,
						[dbo].[SpfReg1800].[VL_PASS] = @p_VL_PASS,
						[dbo].[SpfReg1800].[VL_FAT] = @p_VL_FAT,
						[dbo].[SpfReg1800].[IND_RAT] = @p_IND_RAT,
						[dbo].[SpfReg1800].[VL_ICMS_ANT] = @p_VL_ICMS_ANT,
						[dbo].[SpfReg1800].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfReg1800].[VL_ICMS_APUR] = @p_VL_ICMS_APUR,
						[dbo].[SpfReg1800].[VL_BC_ICMS_APUR] = @p_VL_BC_ICMS_APUR,
						[dbo].[SpfReg1800].[VL_DIF] = @p_VL_DIF
					WHERE [dbo].[SpfReg1800].[ID] = @p_ID";
                            param = cmd.Parameters.Add(new SqlParameter("@p_ID", SqlDbType.BigInt));
                            param.Value = _SpfReg1800.ID;
                            param = cmd.Parameters.Add(new SqlParameter("@p_ID_PAI", SqlDbType.BigInt));
                            param.Value = _SpfReg1800.ID_PAI;
                            param = cmd.Parameters.Add(new SqlParameter("@p_LINHA", SqlDbType.BigInt));
                            param.Value = _SpfReg1800.LINHA;
                            param = cmd.Parameters.Add(new SqlParameter("@p_HASH", SqlDbType.BigInt));
                            param.Value = _SpfReg1800.HASH;
                            param = cmd.Parameters.Add(new SqlParameter("@p_REG", SqlDbType.VarChar, 4));
                            param.Value = (_SpfReg1800.REG  == null) ? (object)DBNull.Value : (string)_SpfReg1800.REG;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_CARGA", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_CARGA  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_CARGA;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_PASS", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_PASS  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_PASS;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_FAT", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_FAT  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_FAT;
                            param = cmd.Parameters.Add(new SqlParameter("@p_IND_RAT", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.IND_RAT  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.IND_RAT;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_ICMS_ANT", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_ICMS_ANT  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_ICMS_ANT;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_BC_ICMS  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_BC_ICMS;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_ICMS_APUR", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_ICMS_APUR  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_ICMS_APUR;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_BC_ICMS_APUR", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_BC_ICMS_APUR  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_BC_ICMS_APUR;
                            param = cmd.Parameters.Add(new SqlParameter("@p_VL_DIF", SqlDbType.Decimal));
                            param.Value = (_SpfReg1800.VL_DIF  == null) ? (object)DBNull.Value : (decimal?)_SpfReg1800.VL_DIF;
                            // ExecuteNonQuery returns the affected-row count. For example, 1 gives
                            // true, while 0 gives false if the row vanished after the Ler check.
                            int returnValue = cmd.ExecuteNonQuery();
                            return (returnValue == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1800]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID. It returns false when Ler finds nothing, and true
        /// only if exactly one row is removed.
        /// </summary>
        public static bool Excluir(long SpfReg1800ID)
        {
            if (Ler(SpfReg1800ID) != null)
            {
                using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        SqlParameter param;
                        cmd.Connection = cnn;
                        cnn.Open();
                        try
                        {
                            // The delete filters on ID alone, so it removes whatever rows carry
                            // that ID, and any count other than one yields false.
                            cmd.CommandText = "DELETE FROM [dbo].[SpfReg1800] WHERE [dbo].[SpfReg1800].[ID] = @p_ID";
                            param = cmd.Parameters.Add(new SqlParameter("@p_ID", SqlDbType.BigInt));
                            param.Value = SpfReg1800ID;
                            int returnValue = cmd.ExecuteNonQuery();
                            cnn.Close();
                            return (returnValue == 1) ? true : false;
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfReg1800]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns all rows as a list, which is empty when the table has none. When whereOrder is
        /// not null it is appended verbatim after a space, so it must be complete SQL such as a
        /// WHERE and/or ORDER BY clause that fits after the FROM.
        /// </summary>
        public static List<SpfReg1800> LerTodos(string whereOrder = null)
        {
            List<SpfReg1800> lista = new List<SpfReg1800>();
            DataSet ds = new DataSet();
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cnn;
                    cnn.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1800]";
                    // A null argument skips the append and selects the whole table.
                    if (whereOrder != null)
                         cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cnn.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        lista.Add(ParseSpfReg1800(row));
                    }
                    return lista;
                }
            }
        }

        /// <summary>
        /// Returns the total row count of the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cnn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {

                    cmd.Connection = cnn;
                    cnn.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1800]";
                    // COUNT(*) yields an SQL int, which unboxes directly to int.
                    int returnValue = (int)cmd.ExecuteScalar();
                    cnn.Close();
                    return returnValue;
                }
            }
        }
    }
}
