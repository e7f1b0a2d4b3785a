/*
 * Maps rows of the SpfRegC141 table to SpfRegC141 objects and back, with static insert,
 * read-by-ID, update, delete, list and count operations. Each method opens its own SqlConnection
 * from Modelo.Configuracao.RegraNegocio.Conexao and disposes it on exit, so no connection or
 * transaction is shared between calls. ParseSpfRegC141 is the row-to-object conversion that Ler
 * and LerTodos both use. Alterar and Excluir first call Ler on a separate connection, so the
 * existence check and the write are two independent round trips. Write failures are rethrown as a
 * plain Exception carrying the original message.
 */
using System.Collections.Generic;
using System.Data;
using System;
using Microsoft.Data.SqlClient;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegC141DAL
{
    /// <summary>
    /// Converts one result row into a SpfRegC141. Only DT_VCTO and VL_PARC may be NULL; ID, ID_PAI,
    /// LINHA and HASH must hold values because they are parsed directly from the row's text form.
    /// </summary>
    public static SpfRegC141 ParseSpfRegC141(DataRow row)
    {
        // A NULL column leaves the nullable at null instead of parsing an empty string.
        DateTime? DT_VCTO = null;
        if (!row.IsNull("DT_VCTO")) DT_VCTO = DateTime.Parse(row["DT_VCTO"].ToString());
    decimal? VL_PARC = null;
        if (!row.IsNull("VL_PARC")) VL_PARC = decimal.Parse(row["VL_PARC"].ToString());
        var model = new SpfRegC141
        {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
            NUM_PARC = row["NUM_PARC"].ToString(),
            DT_VCTO = DT_VCTO,
            VL_PARC = VL_PARC
        };
        return model;
    }

    /// <summary>
    /// Inserts the record and returns the identity the database assigned; the ID property of the
    /// argument is not sent and is not updated.
    /// </summary>
    public static long Incluir(SpfRegC141 _SpfRegC141)
    {
        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                try
                {
                    // scope_identity is read in the same batch, so it returns the identity from
                    // this insert. The CONVERT makes ExecuteScalar yield a boxed long, which the
                    // cast on the return line can unbox.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC141]
					(
						[dbo].[SpfRegC141].[ID_PAI],
						[dbo].[SpfRegC141].[LINHA],
						[dbo].[SpfRegC141].[HASH],
						[dbo].[SpfRegC141].[REG],
						[dbo].[SpfRegC141].[NUM_PARC],
						[dbo].[SpfRegC141].[DT_VCTO],
						[dbo].[SpfRegC141].[VL_PARC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_NUM_PARC,
						@p_DT_VCTO,
						@p_VL_PARC
					);
					SELECT CONVERT(bigint, scope_identity())";

                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC141.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC141.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC141.HASH;
                    // Null strings and empty nullables are sent as DBNull, so the columns receive
                    // SQL NULL.
                    cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC141.REG ?? (object)DBNull.Value;
                    cmd.Parameters.Add("@p_NUM_PARC", SqlDbType.Char, 2).Value = _SpfRegC141.NUM_PARC ?? (object)DBNull.Value;
                    cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.DateTime).Value = !_SpfRegC141.DT_VCTO.HasValue ? DBNull.Value : (object)_SpfRegC141.DT_VCTO;
                    cmd.Parameters.Add("@p_VL_PARC", SqlDbType.Decimal).Value = !_SpfRegC141.VL_PARC.HasValue ? DBNull.Value : (object)_SpfRegC141.VL_PARC;

                    var ID = cmd.ExecuteScalar();
                    return (long)ID;
                }
                catch (Exception ex)
                {
                    // The original exception is not kept as InnerException; only its message is
                    // appended after a newline.
                    throw new Exception("[dbo].[SpfRegC141]DAL - Falha na inclusão no banco. \n" + ex.Message);
                }
            }
        }
    }
    /// <summary>
    /// Returns the row whose ID matches, or null when none exists; Alterar and Excluir use the null
    /// result as their existence test.
    /// </summary>
    public static SpfRegC141 Ler(long SpfRegC141ID)
    {
        var model = new SpfRegC141();
        var ds = new DataSet();
        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();

                cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC141] WHERE [dbo].[SpfRegC141].[ID] = @p_ID";

                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC141ID;

                var da = new SqlDataAdapter(cmd);
                da.Fill(ds);
                cmd.Connection.Close();

                // An empty result set yields null rather than an empty object.
                if (ds.Tables[0].Rows.Count == 0) return null;

                model = ParseSpfRegC141(ds.Tables[0].Rows[0]);
                return model;
            }
        }
    }

    /// <summary>
    /// Returns false without touching the table when no row has this ID. Otherwise it overwrites
    /// every column except ID and returns true only when exactly one row changed.
    /// </summary>
    public static bool Alterar(SpfRegC141 _SpfRegC141)
    {
        if (Ler(_SpfRegC141.ID) != null)
        {
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = @"UPDATE [dbo].[SpfRegC141]
					SET
						[dbo].[SpfRegC141].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC141].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC141].[HASH] = @p_HASH,
						[dbo].[SpfRegC141].[REG] = @p_REG,
						[dbo].[SpfRegC141].[NUM_PARC] = @p_NUM_PARC,
						[dbo].[SpfRegC141].[DT_VCTO] = @p_DT_VCTO,
						[dbo].[SpfRegC141].[VL_PARC] = @p_VL_PARC
					WHERE [dbo].[SpfRegC141].[ID] = @p_ID";

                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC141.ID;

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC141.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC141.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC141.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = _SpfRegC141.REG ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_NUM_PARC", SqlDbType.Char, 2).Value = _SpfRegC141.NUM_PARC ?? (object)DBNull.Value;
                        cmd.Parameters.Add("@p_DT_VCTO", SqlDbType.DateTime).Value = !_SpfRegC141.DT_VCTO.HasValue ? DBNull.Value : (object)_SpfRegC141.DT_VCTO;
                        cmd.Parameters.Add("@p_VL_PARC", SqlDbType.Decimal).Value = !_SpfRegC141.VL_PARC.HasValue ? DBNull.Value : (object)_SpfRegC141.VL_PARC;

                        int rowCount = cmd.ExecuteNonQuery();
                        return (rowCount == 1 ? true : false);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegC141]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
        }
        else return false;
    }
    /// <summary>
    /// Deletes by ID after the same existence check used by Alterar; returns false when the row is
    /// absent or the delete affects a number of rows other than one.
    /// </summary>
    public static bool Excluir(long SpfRegC141ID)
    {
        if (Ler(SpfRegC141ID) != null)
        {
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC141] WHERE [dbo].[SpfRegC141].[ID] = @p_ID";

                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC141ID;

                        int rowCount = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        return (rowCount == 1 ? true : false);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfRegC141]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
        }
        else return false;
    }
    /// <summary>
    /// Returns every row, optionally filtered or ordered by whereOrder, which is appended verbatim
    /// after a space. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives "SELECT * FROM
    /// [dbo].[SpfRegC141] WHERE ID_PAI = 5 ORDER BY LINHA". A null or omitted argument returns the
    /// whole table.
    /// </summary>
    public static List<SpfRegC141> LerTodos(string whereOrder = null)
    {
        var models = new List<SpfRegC141>();
        var ds = new DataSet();
        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC141]";
                if (whereOrder != null) cmd.CommandText += " " + whereOrder;
                var da = new SqlDataAdapter(cmd);
                da.Fill(ds);
                cmd.Connection.Close();
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    models.Add(ParseSpfRegC141(dr));
                }
                return models;
            }
        }
    }
    /// <summary>
    /// Returns the total row count of the table; COUNT(*) comes back as an int, which matches the
    /// cast.
    /// </summary>
    public static int LerCount()
    {
        using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
        {
            using (var cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();

                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC141]";

                int result = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();

                return result;
            }
        }
    }
}
