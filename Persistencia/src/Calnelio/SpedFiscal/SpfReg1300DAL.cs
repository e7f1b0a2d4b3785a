/*
 * Moves SpfReg1300 records between SQL Server and SpfReg1300 objects through static methods that
 * keep no state, so they can be called in any order. Each method that touches the database opens
 * its own connection from RegraNegocio.Conexao. ParseSpfReg1300 turns a DataRow into an object and
 * is shared by Ler and LerTodos. Incluir returns the new identity. Alterar and Excluir first call
 * Ler to confirm the row exists and return false when it does not. A null nullable property is
 * written as SQL NULL and read back as null.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Microsoft.Data.SqlClient;

using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfReg1300DAL
{
    /// <summary>
    /// Reads every column by name, so the row must carry ID, ID_PAI, LINHA, HASH, REG, COD_ITEM and
    /// the eight value columns, or indexing throws. Values are parsed from their ToString text with
    /// the current culture on both sides, so a decimal written as "1234,5" under a comma-decimal
    /// culture parses back to 1234.5.
    /// </summary>
    public static SpfReg1300 ParseSpfReg1300(DataRow row)
    {

        // The IsNull check keeps a NULL column as null instead of handing DBNull text to Parse,
        // which would throw.
        DateTime? DT_FECH = null;
        if (!row.IsNull("DT_FECH"))
            DT_FECH = DateTime.Parse(row["DT_FECH"].ToString());

        decimal? ESTQ_ABERT = null;
        if (!row.IsNull("ESTQ_ABERT"))
            ESTQ_ABERT = decimal.Parse(row["ESTQ_ABERT"].ToString());

        decimal? VOL_ENTR = null;
        if (!row.IsNull("VOL_ENTR"))
            VOL_ENTR = decimal.Parse(row["VOL_ENTR"].ToString());

        decimal? VOL_DISP = null;
        if (!row.IsNull("VOL_DISP"))
            VOL_DISP = decimal.Parse(row["VOL_DISP"].ToString());

        decimal? VOL_SAIDAS = null;
        if (!row.IsNull("VOL_SAIDAS"))
            VOL_SAIDAS = decimal.Parse(row["VOL_SAIDAS"].ToString());

        decimal? ESTQ_ESCR = null;
        if (!row.IsNull("ESTQ_ESCR"))
            ESTQ_ESCR = decimal.Parse(row["ESTQ_ESCR"].ToString());

        decimal? VAL_AJ_PERDA = null;
        if (!row.IsNull("VAL_AJ_PERDA"))
            VAL_AJ_PERDA = decimal.Parse(row["VAL_AJ_PERDA"].ToString());

        decimal? VAL_AJ_GANHO = null;
        if (!row.IsNull("VAL_AJ_GANHO"))
            VAL_AJ_GANHO = decimal.Parse(row["VAL_AJ_GANHO"].ToString());

        decimal? FECH_FISICO = null;
        if (!row.IsNull("FECH_FISICO"))
            FECH_FISICO = decimal.Parse(row["FECH_FISICO"].ToString());

        // ID, ID_PAI, LINHA and HASH are parsed with no null check, so a NULL in any of them
        // throws a FormatException. REG and COD_ITEM are taken as text with no null check, so a
        // NULL there does not come back as null.
        SpfReg1300 retorno = new SpfReg1300()
        {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
            COD_ITEM = row["COD_ITEM"].ToString(),
            DT_FECH = DT_FECH,
            ESTQ_ABERT = ESTQ_ABERT,
            VOL_ENTR = VOL_ENTR,
            VOL_DISP = VOL_DISP,
            VOL_SAIDAS = VOL_SAIDAS,
            ESTQ_ESCR = ESTQ_ESCR,
            VAL_AJ_PERDA = VAL_AJ_PERDA,
            VAL_AJ_GANHO = VAL_AJ_GANHO,
            FECH_FISICO = FECH_FISICO
        };

        return retorno;
    }

    /// <summary>
    /// Inserts every column except ID, which the database assigns, and returns that new ID. The
    /// passed object's ID property is left unchanged, so callers must use the returned value.
    /// </summary>
    public static long Incluir(SpfReg1300 _SpfReg1300)
    {
        using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();

        cmd.Connection = conn;
        // The connection opens before the try block, so a connection failure reaches the caller as
        // the original SqlException rather than the wrapped message.
        cmd.Connection.Open();

        try
        {
            // SCOPE_IDENTITY returns numeric, so the CONVERT to bigint lets ExecuteScalar's result
            // be unboxed straight to long below. Because the INSERT produces no result set, the
            // SELECT's single value is the first row and column ExecuteScalar reads.
            cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1300]
					(
						[dbo].[SpfReg1300].[ID_PAI],
						[dbo].[SpfReg1300].[LINHA],
						[dbo].[SpfReg1300].[HASH],
						[dbo].[SpfReg1300].[REG],
						[dbo].[SpfReg1300].[COD_ITEM],
						[dbo].[SpfReg1300].[DT_FECH],
						[dbo].[SpfReg1300].[ESTQ_ABERT],
						[dbo].[SpfReg1300].[VOL_ENTR],
						[dbo].[SpfReg1300].[VOL_DISP],
						[dbo].[SpfReg1300].[VOL_SAIDAS],
						[dbo].[SpfReg1300].[ESTQ_ESCR],
						[dbo].[SpfReg1300].[VAL_AJ_PERDA],
						[dbo].[SpfReg1300].[VAL_AJ_GANHO],
						[dbo].[SpfReg1300].[FECH_FISICO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_ITEM,
						@p_DT_FECH,
						@p_ESTQ_ABERT,
						@p_VOL_ENTR,
						@p_VOL_DISP,
						@p_VOL_SAIDAS,
						@p_ESTQ_ESCR,
						@p_VAL_AJ_PERDA,
						@p_VAL_AJ_GANHO,
						@p_FECH_FISICO
					);
					SELECT CONVERT(bigint, scope_identity())";
            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1300.ID_PAI;
            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1300.LINHA;
            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1300.HASH;
            // A null string is sent as DBNull so the column stores NULL; the sizes 4 and 60 set
            // the declared VarChar length of the parameter.
            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1300.REG != null ? _SpfReg1300.REG : DBNull.Value;
            cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg1300.COD_ITEM != null ? _SpfReg1300.COD_ITEM : DBNull.Value;
            // Each nullable property without a value becomes DBNull; otherwise its value is sent,
            // so NULL and zero stay distinct in the table.
            cmd.Parameters.Add("@p_DT_FECH", SqlDbType.Date).Value = !_SpfReg1300.DT_FECH.HasValue ? DBNull.Value : _SpfReg1300.DT_FECH;
            cmd.Parameters.Add("@p_ESTQ_ABERT", SqlDbType.Decimal).Value = !_SpfReg1300.ESTQ_ABERT.HasValue ? DBNull.Value : _SpfReg1300.ESTQ_ABERT;
            cmd.Parameters.Add("@p_VOL_ENTR", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_ENTR.HasValue ? DBNull.Value : _SpfReg1300.VOL_ENTR;
            cmd.Parameters.Add("@p_VOL_DISP", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_DISP.HasValue ? DBNull.Value : _SpfReg1300.VOL_DISP;
            cmd.Parameters.Add("@p_VOL_SAIDAS", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_SAIDAS.HasValue ? DBNull.Value : _SpfReg1300.VOL_SAIDAS;
            cmd.Parameters.Add("@p_ESTQ_ESCR", SqlDbType.Decimal).Value = !_SpfReg1300.ESTQ_ESCR.HasValue ? DBNull.Value : _SpfReg1300.ESTQ_ESCR;
            cmd.Parameters.Add("@p_VAL_AJ_PERDA", SqlDbType.Decimal).Value = !_SpfReg1300.VAL_AJ_PERDA.HasValue ? DBNull.Value : _SpfReg1300.VAL_AJ_PERDA;
            cmd.Parameters.Add("@p_VAL_AJ_GANHO", SqlDbType.Decimal).Value = !_SpfReg1300.VAL_AJ_GANHO.HasValue ? DBNull.Value : _SpfReg1300.VAL_AJ_GANHO;
            cmd.Parameters.Add("@p_FECH_FISICO", SqlDbType.Decimal).Value = !_SpfReg1300.FECH_FISICO.HasValue ? DBNull.Value : _SpfReg1300.FECH_FISICO;
            Object obj = cmd.ExecuteScalar();
            return (long)obj;
        }
        catch (Exception ex)
        {

            // Only the message text of the original exception is kept, after a newline that
            // follows the table name and operation.
            throw new Exception("[dbo].[SpfReg1300]DAL - Falha na inclusão no banco. \n" + ex.Message);
        }
    }

    /// <summary>
    /// Returns the row with this ID parsed into an object, or null when no row matches. TOP 1
    /// limits the read to a single row.
    /// </summary>
    public static SpfReg1300? Ler(long SpfReg1300ID)
    {
        SpfReg1300 retorno = new SpfReg1300();
        DataSet ds = new DataSet();

        using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();

        cmd.Connection = conn;
        cmd.Connection.Open();

        cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1300] WHERE [dbo].[SpfReg1300].[ID] = @p_ID";
        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1300ID;

        SqlDataAdapter da = new SqlDataAdapter(cmd);
        // Fill loads the SELECT result into the DataSet as Tables[0], which exists even when no
        // row matched, so the Rows.Count check is reached safely.
        da.Fill(ds);
        cmd.Connection.Close();

        if (ds.Tables[0].Rows.Count == 0)
            return null;

        retorno = ParseSpfReg1300(ds.Tables[0].Rows[0]);
        return retorno;

    }

    /// <summary>
    /// Writes every column except ID to the row whose ID matches the object. Ler runs first on its
    /// own connection; when it finds nothing the method returns false without opening a second
    /// connection or running the UPDATE.
    /// </summary>
    public static bool Alterar(SpfReg1300 _SpfReg1300)
    {
        if (Ler(_SpfReg1300.ID) != null)
        {
            using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
            using SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.Connection.Open();

            try
            {
                cmd.CommandText = @"UPDATE [dbo].[SpfReg1300]
					SET
						[dbo].[SpfReg1300].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1300].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1300].[HASH] = @p_HASH,
						[dbo].[SpfReg1300].[REG] = @p_REG,
						[dbo].[SpfReg1300].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfReg1300].[DT_FECH] = @p_DT_FECH,
						[dbo].[SpfReg1300].[ESTQ_ABERT] = @p_ESTQ_ABERT,
						[dbo].[SpfReg1300].[VOL_ENTR] = @p_VOL_ENTR,
						[dbo].[SpfReg1300].[VOL_DISP] = @p_VOL_DISP,
						[dbo].[SpfReg1300].[VOL_SAIDAS] = @p_VOL_SAIDAS,
						[dbo].[SpfReg1300].[ESTQ_ESCR] = @p_ESTQ_ESCR,
						[dbo].[SpfReg1300].[VAL_AJ_PERDA] = @p_VAL_AJ_PERDA,
						[dbo].[SpfReg1300].[VAL_AJ_GANHO] = @p_VAL_AJ_GANHO,
						[dbo].[SpfReg1300].[FECH_FISICO] = @p_FECH_FISICO
					WHERE [dbo].[SpfReg1300].[ID] = @p_ID";
                // @p_ID is used only in the WHERE clause, so the row's ID is never changed by this
                // update.
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1300.ID;
                cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1300.ID_PAI;
                cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1300.LINHA;
                cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1300.HASH;
                cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1300.REG != null ? _SpfReg1300.REG : DBNull.Value;
                cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfReg1300.COD_ITEM != null ? _SpfReg1300.COD_ITEM : DBNull.Value;
                cmd.Parameters.Add("@p_DT_FECH", SqlDbType.Date).Value = !_SpfReg1300.DT_FECH.HasValue ? DBNull.Value : _SpfReg1300.DT_FECH;
                cmd.Parameters.Add("@p_ESTQ_ABERT", SqlDbType.Decimal).Value = !_SpfReg1300.ESTQ_ABERT.HasValue ? DBNull.Value : _SpfReg1300.ESTQ_ABERT;
                cmd.Parameters.Add("@p_VOL_ENTR", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_ENTR.HasValue ? DBNull.Value : _SpfReg1300.VOL_ENTR;
                cmd.Parameters.Add("@p_VOL_DISP", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_DISP.HasValue ? DBNull.Value : _SpfReg1300.VOL_DISP;
                cmd.Parameters.Add("@p_VOL_SAIDAS", SqlDbType.Decimal).Value = !_SpfReg1300.VOL_SAIDAS.HasValue ? DBNull.Value : _SpfReg1300.VOL_SAIDAS;
                cmd.Parameters.Add("@p_ESTQ_ESCR", SqlDbType.Decimal).Value = !_SpfReg1300.ESTQ_ESCR.HasValue ? DBNull.Value : _SpfReg1300.ESTQ_ESCR;
                cmd.Parameters.Add("@p_VAL_AJ_PERDA", SqlDbType.Decimal).Value = !_SpfReg1300.VAL_AJ_PERDA.HasValue ? DBNull.Value : _SpfReg1300.VAL_AJ_PERDA;
                cmd.Parameters.Add("@p_VAL_AJ_GANHO", SqlDbType.Decimal).Value = !_SpfReg1300.VAL_AJ_GANHO.HasValue ? DBNull.Value : _SpfReg1300.VAL_AJ_GANHO;
                cmd.Parameters.Add("@p_FECH_FISICO", SqlDbType.Decimal).Value = !_SpfReg1300.FECH_FISICO.HasValue ? DBNull.Value : _SpfReg1300.FECH_FISICO;
                int result = cmd.ExecuteNonQuery();
                // True only when exactly one row was updated; zero rows, for example when the row
                // was deleted after the Ler check, gives false.
                return result == 1 ? true : false;
            }
            catch (Exception ex)
            {

                throw new Exception("[dbo].[SpfReg1300]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
        else
            return false;
    }

    /// <summary>
    /// Deletes the row with this ID after the same Ler existence check used by Alterar. It returns
    /// false when the row is absent or when the delete affects a count other than one.
    /// </summary>
    public static bool Excluir(long SpfReg1300ID)
    {
        if (Ler(SpfReg1300ID) != null)
        {
            using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
            using SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.Connection.Open();

            try
            {
                cmd.CommandText = "DELETE FROM [dbo].[SpfReg1300] WHERE [dbo].[SpfReg1300].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1300ID;
                int result = cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                return result == 1 ? true : false;
            }
            catch (Exception ex)
            {

                // Database errors during the delete are rethrown with this text plus the original
                // message.
                throw new Exception("[dbo].[SpfReg1300]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
        else
            return false;
    }

    /// <summary>
    /// whereOrder is appended verbatim after a space, so it must be a complete SQL fragment with
    /// its own keywords, such as "WHERE ID_PAI = 5 ORDER BY LINHA". Null returns every row in the
    /// order the server chooses. An empty table yields an empty list, not null.
    /// </summary>
    public static List<SpfReg1300> LerTodos(string? whereOrder = null)
    {
        List<SpfReg1300> retorno = new List<SpfReg1300>();
        DataSet ds = new DataSet();

        using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();

        cmd.Connection = conn;
        cmd.Connection.Open();

        cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1300]";

        // se whereOrder informado, adicionar
        if (whereOrder != null)
            cmd.CommandText += " " + whereOrder;

        SqlDataAdapter da = new SqlDataAdapter(cmd);
        da.Fill(ds);
        cmd.Connection.Close();

        // Rows are parsed one by one with ParseSpfReg1300, so a single bad row, such as one with a
        // NULL ID, aborts the whole call.
        foreach (DataRow row in ds.Tables[0].Rows)
        {
            retorno.Add(ParseSpfReg1300(row));
        }

        return retorno;
    }

    /// <summary>
    /// Counts every row of the table with no filter.
    /// </summary>
    public static int LerCount()
    {
        using SqlConnection conn = new SqlConnection(RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();

        cmd.Connection = conn;
        cmd.Connection.Open();


        cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1300]";
        // COUNT(*) returns int in SQL Server, so the scalar unboxes directly to int, and an empty
        // table gives 0.
        int retorno = (int)cmd.ExecuteScalar();
        cmd.Connection.Close();

        return retorno;
    }
}
