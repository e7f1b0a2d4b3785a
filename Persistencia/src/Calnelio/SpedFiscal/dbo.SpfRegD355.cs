/*
 * Maps rows of [dbo].[SpfRegD355] to SpfRegD355 objects and back, following the same pattern as
 * the D360 access class. Each static method opens its own connection from RegraNegocio.Conexao,
 * and ParseSpfRegD355 is the single conversion point for Ler and LerTodos. Incluir returns the
 * identity the database generates. Alterar and Excluir check existence through Ler before writing
 * and report false if the row is missing or the affected count is not one. Besides REG and the
 * money value, a D355 row carries a document date, three fixed-width text counters and a GT_FIN
 * amount.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegD355DAL
{
    /// <summary>
    /// Only DT_DOC, GT_FIN and VL_BRT are read as nullable. CRO, CRZ, NUM_COO_FIN and REG go
    /// through ToString, so a NULL text column is read back as DBNull's string form rather than
    /// null.
    /// </summary>
    public static SpfRegD355 ParseSpfRegD355(DataRow row)
    {
        DateTime? _DT_DOC = null;
        // The date is turned into text and parsed back with the current culture, rather than cast
        // directly from the column value.
        if (!row.IsNull("DT_DOC")) _DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());

        decimal? _GT_FIN = null;
        if (!row.IsNull("GT_FIN")) _GT_FIN = Decimal.Parse(row["GT_FIN"].ToString());

        decimal? _VL_BRT = null;
        if (!row.IsNull("VL_BRT")) _VL_BRT = Decimal.Parse(row["VL_BRT"].ToString());

        // The key columns ID, ID_PAI, LINHA and HASH must be non-null, since long.Parse fails on a
        // DBNull value.
        SpfRegD355 _ret = new SpfRegD355
        {
            ID      = long.Parse( row["ID"].ToString()),
            ID_PAI  = long.Parse( row["ID_PAI"].ToString()),
            LINHA   = long.Parse( row["LINHA"].ToString()),
            HASH    = long.Parse( row["HASH"].ToString()),
            REG     = row["REG"].ToString(),
            DT_DOC = _DT_DOC,
            CRO = row["CRO"].ToString(),
            CRZ = row["CRZ"].ToString(),
            NUM_COO_FIN = row["NUM_COO_FIN"].ToString(),
            GT_FIN = _GT_FIN,
            VL_BRT = _VL_BRT,
        };

        return _ret;
    }

    public static long Incluir(SpfRegD355 _SpfRegD355)
    {
        // A fresh connection per call, disposed by using even when the insert throws.
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            // The trailing SELECT returns the new identity in the same batch, converted to bigint
            // so that ExecuteScalar's result unboxes as long.
            cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD355]
					(
						[dbo].[SpfRegD355].[ID_PAI],
						[dbo].[SpfRegD355].[LINHA],
						[dbo].[SpfRegD355].[HASH],
						[dbo].[SpfRegD355].[REG],
						[dbo].[SpfRegD355].[DT_DOC],
						[dbo].[SpfRegD355].[CRO],
						[dbo].[SpfRegD355].[CRZ],
						[dbo].[SpfRegD355].[NUM_COO_FIN],
						[dbo].[SpfRegD355].[GT_FIN],
						[dbo].[SpfRegD355].[VL_BRT]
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
            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD355.ID_PAI;
            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD355.LINHA;
            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD355.HASH;
            // Text parameters are declared with fixed nvarchar sizes: REG 4, CRO 3, CRZ 6 and
            // NUM_COO_FIN 9. A null string becomes DBNull.
            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD355.REG ?? (object)DBNull.Value;
            // SqlDbType.DateTime covers a narrower range than .NET DateTime, so a value such as
            // default(DateTime) is rejected when the command executes.
            cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = _SpfRegD355.DT_DOC.HasValue ? _SpfRegD355.DT_DOC : (object)DBNull.Value;
            cmd.Parameters.Add("@p_CRO", SqlDbType.NVarChar, 3).Value = _SpfRegD355.CRO ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_CRZ", SqlDbType.NVarChar, 6).Value = _SpfRegD355.CRZ ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_NUM_COO_FIN", SqlDbType.NVarChar, 9).Value = _SpfRegD355.NUM_COO_FIN ?? (object)DBNull.Value;
            // Decimal parameters are declared without precision or scale, so SqlClient infers them
            // from each value. An empty nullable is sent as DBNull.
            cmd.Parameters.Add("@p_GT_FIN", SqlDbType.Decimal).Value = _SpfRegD355.GT_FIN.HasValue ? _SpfRegD355.GT_FIN : (object)DBNull.Value;
            cmd.Parameters.Add("@p_VL_BRT", SqlDbType.Decimal).Value = _SpfRegD355.VL_BRT.HasValue ? _SpfRegD355.VL_BRT : (object)DBNull.Value;

            try
            {
                Object id = cmd.ExecuteScalar();
                return (long)id;
            }
            catch (Exception ex)
            {
                // Only ex.Message is kept, so the original exception type and stack trace do not
                // reach the caller.
                throw new Exception("[dbo].[SpfRegD355]DAL - Falha na inclusão no banco. \n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Returns null when no row matches. Otherwise it returns the first row parsed by
    /// ParseSpfRegD355, and the object created up front is discarded.
    /// </summary>
    public static SpfRegD355 Ler(long SpfRegD355ID)
    {
        SpfRegD355 _ret = new SpfRegD355();

        DataSet ds = new DataSet();
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD355] WHERE [dbo].[SpfRegD355].[ID] = @p_ID";
            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD355ID;

            SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
            dataAdapter.Fill(ds);
            cmd.Connection.Close();

            if (ds.Tables[0].Rows.Count == 0)  return null;

            _ret = ParseSpfRegD355(ds.Tables[0].Rows[0]);

            return _ret;
        }
    }

    /// <summary>
    /// Returns false at once when Ler finds no row with this ID. Otherwise all ten non-key columns
    /// are overwritten from the object, so fields left unset on it replace the stored values with
    /// NULL or zero.
    /// </summary>
    public static bool Alterar(SpfRegD355 _SpfRegD355)
    {
        if (Ler(_SpfRegD355.ID) == null) return false; // Não é possível alterar se não existir

        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            cmd.CommandText = @"UPDATE [dbo].[SpfRegD355]
					SET
						[dbo].[SpfRegD355].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD355].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD355].[HASH] = @p_HASH,
						[dbo].[SpfRegD355].[REG] = @p_REG,
						[dbo].[SpfRegD355].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD355].[CRO] = @p_CRO,
						[dbo].[SpfRegD355].[CRZ] = @p_CRZ,
						[dbo].[SpfRegD355].[NUM_COO_FIN] = @p_NUM_COO_FIN,
						[dbo].[SpfRegD355].[GT_FIN] = @p_GT_FIN,
						[dbo].[SpfRegD355].[VL_BRT] = @p_VL_BRT
					WHERE [dbo].[SpfRegD355].[ID] = @p_ID";

            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD355.ID;
            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD355.ID_PAI;
            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD355.LINHA;
            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD355.HASH;
            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegD355.REG ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_DT_DOC", SqlDbType.DateTime).Value = _SpfRegD355.DT_DOC.HasValue ? _SpfRegD355.DT_DOC : (object)DBNull.Value;
            cmd.Parameters.Add("@p_CRO", SqlDbType.NVarChar, 3).Value = _SpfRegD355.CRO ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_CRZ", SqlDbType.NVarChar, 6).Value = _SpfRegD355.CRZ ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_NUM_COO_FIN", SqlDbType.NVarChar, 9).Value = _SpfRegD355.NUM_COO_FIN ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_GT_FIN", SqlDbType.Decimal).Value = _SpfRegD355.GT_FIN.HasValue ? _SpfRegD355.GT_FIN : (object)DBNull.Value;
            cmd.Parameters.Add("@p_VL_BRT", SqlDbType.Decimal).Value = _SpfRegD355.VL_BRT.HasValue ? _SpfRegD355.VL_BRT : (object)DBNull.Value;

            try
            {
                int iResult = cmd.ExecuteNonQuery();
                // Exactly one affected row counts as success. If the row is deleted between the
                // Ler check and this statement, the count is zero and the result is false.
                return (iResult == 1);
            }
            catch (Exception ex)
            {
                throw new Exception("[dbo].[SpfRegD355]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Checks existence through Ler and returns false without running the DELETE when the ID is
    /// absent.
    /// </summary>
    public static bool Excluir(long SpfRegD355ID)
    {
        if (Ler(SpfRegD355ID) == null) return false;

        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            cmd.CommandText = "DELETE FROM [dbo].[SpfRegD355] WHERE [dbo].[SpfRegD355].[ID] = @p_ID";
            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD355ID;

            try
            {
                int iResult = cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                // True only when one row was removed. Errors are rethrown with the same alteração
                // wording used by Alterar.
                return (iResult == 1);
            }
            catch (Exception ex)
            {
                throw new Exception("[dbo].[SpfRegD355]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// whereOrder is concatenated raw after a space, so it must contain its own WHERE and/or ORDER
    /// BY. Omitting it returns every row.
    /// </summary>
    public static List<SpfRegD355> LerTodos(string whereOrder = null)
    {
        List<SpfRegD355> _ret = new List<SpfRegD355>();

        DataSet ds = new DataSet();
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            cmd.CommandText = "SELECT * FROM [dbo].[SpfRegD355]";
            if (whereOrder != null) cmd.CommandText += " " + whereOrder;

            SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
            dataAdapter.Fill(ds);
            cmd.Connection.Close();

            // Each row is parsed in table order. An empty result gives an empty list, never null.
            foreach (DataRow dataRow in ds.Tables[0].Rows)
            {
                _ret.Add(ParseSpfRegD355(dataRow));
            }

            return _ret;
        }
    }

    public static int LerCount()
    {
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = conn;
            cmd.Connection.Open();

            cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD355]";
            // COUNT(*) returns an int, matching the cast from ExecuteScalar's object result.
            int iResult = (int)cmd.ExecuteScalar();
            cmd.Connection.Close();

            return iResult;
        }
    }
}
