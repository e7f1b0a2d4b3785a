/*
 * Maps K200 records between parsed RegistroK200 objects, the flat SpfRegK200 object and the
 * [dbo].[SpfRegK200] table. SpfRegK200 is built either from a parsed record or by ParseSpfRegK200
 * from a result row. SpfRegK200DAL then runs insert, read, update, delete, list and count
 * commands, each on its own connection opened from RegraNegocio.Conexao. Alterar and Excluir first
 * call Ler, so each uses two round trips and changes nothing when the ID is absent. Nothing is
 * shared between calls except the connection string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using FiscalBr.Common.Sped;
using FiscalBr.EFDFiscal.BlocoK;

namespace Persistencia.Calnelio.SpedFiscal;

public class SpfRegK200
{
    public long ID { get; set; }
    public long ID_PAI { get; set; }
    public long LINHA { get; set; }
    public long HASH { get; set; }
    public string? REG { get; set; }
    public DateTime? DT_EST { get; set; }
    public string? COD_ITEM { get; set; }
    public decimal? QTD { get; set; }
    public string? IND_EST { get; set; }
    public string? COD_PART { get; set; }
    public SpfRegK200() { }
    /// <summary>
    /// Copies the parsed record field by field. ID is set to 0, and the parent id, hash and line
    /// number come from the arguments rather than from spedObj.
    /// </summary>
    public SpfRegK200(RegistroK200 spedObj, long idPai, long hash, long linha)
    {
			ID = 0;
			ID_PAI = idPai; 
			LINHA = linha; 
			HASH = hash; 
			REG = Convert.ToString(spedObj.Reg); 
			DT_EST = Convert.ToDateTime(spedObj.DtEst); 
			COD_ITEM = Convert.ToString(spedObj.CodItem); 
			QTD = Convert.ToDecimal(spedObj.Qtd); 
			IND_EST = Convert.ToString(spedObj.IndEst); 
			COD_PART = Convert.ToString(spedObj.CodPart); 
    }

}

public class SpfRegK200DAL
{
    /// <summary>
    /// Only DT_EST and QTD are checked for DBNull. The other text columns go through ToString, so a
    /// NULL there becomes an empty string rather than null, and a NULL in ID, ID_PAI, LINHA or HASH
    /// makes long.Parse throw. Dates and decimals are parsed back from their text form.
    /// </summary>
    public static SpfRegK200 ParseSpfRegK200(DataRow row)
    {
        DateTime? dt_est = null;
        if (!row.IsNull("DT_EST")) dt_est= DateTime.Parse(row["DT_EST"].ToString());
        decimal? qtd = null;
        if (!row.IsNull("QTD")) qtd= decimal.Parse(row["QTD"].ToString());
        SpfRegK200 ret = new() { ID = long.Parse(row["ID"].ToString()), ID_PAI = long.Parse(row["ID_PAI"].ToString()), LINHA = long.Parse(row["LINHA"].ToString()), HASH = long.Parse(row["HASH"].ToString()), REG = row["REG"].ToString(), DT_EST = dt_est,  COD_ITEM = row["COD_ITEM"].ToString(),  QTD = qtd,  IND_EST = row["IND_EST"].ToString(),  COD_PART = row["COD_PART"].ToString() };
        return ret;
    }

    /// <summary>
    /// Inserts every column except ID and returns the new row's identity. SCOPE_IDENTITY yields a
    /// numeric value, so the CONVERT to bigint is what lets the result unbox to long. The value
    /// comes only from this insert's scope.
    /// </summary>
    public static long Incluir(SpfRegK200 _SpfRegK200)
    {
        using SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();
        cmd.Connection = con;
        // Open sits outside the try, so a connection failure reaches the caller unwrapped, while
        // command failures are rewrapped below.
        cmd.Connection.Open();
        try
        {
            cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK200] (
						[dbo].[SpfRegK200].[ID_PAI],
						[dbo].[SpfRegK200].[LINHA],
						[dbo].[SpfRegK200].[HASH],
						[dbo].[SpfRegK200].[REG],
						[dbo].[SpfRegK200].[DT_EST],
						[dbo].[SpfRegK200].[COD_ITEM],
						[dbo].[SpfRegK200].[QTD],
						[dbo].[SpfRegK200].[IND_EST],
						[dbo].[SpfRegK200].[COD_PART]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_EST,
						@p_COD_ITEM,
						@p_QTD,
						@p_IND_EST,
						@p_COD_PART
					);
					SELECT CONVERT(bigint, scope_identity())";
            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK200.ID_PAI;
            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK200.LINHA;
            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK200.HASH;
            // Sizes 4, 60 and 1 bound the varchar parameters. Null strings and a null date or
            // quantity go out as DBNull, so the column gets NULL.
            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK200.REG ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_DT_EST", SqlDbType.DateTime).Value = (_SpfRegK200.DT_EST==null)?DBNull.Value:_SpfRegK200.DT_EST;
            cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK200.COD_ITEM ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (_SpfRegK200.QTD==null)?DBNull.Value:_SpfRegK200.QTD;
            cmd.Parameters.Add("@p_IND_EST", SqlDbType.VarChar, 1).Value = _SpfRegK200.IND_EST ?? (object)DBNull.Value;
            cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegK200.COD_PART ?? (object)DBNull.Value;
            Object returnObj = cmd.ExecuteScalar();
            return (long)returnObj;
        }
        catch (Exception ex)
        {
            // The new exception keeps only the inner message, not its type or stack trace.
            throw new Exception("[dbo].[SpfRegK200]DAL - Falha na inclusão no banco. \n" + ex.Message);
        }
    }

    /// <summary>
    /// Returns null when no row has that ID. TOP 1 keeps only the first match.
    /// </summary>
    public static SpfRegK200? Ler(long SpfRegK200ID)
    {
        SpfRegK200 _SpfRegK200 = new();
        DataSet ds = new DataSet();
        using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = con;
            cmd.Connection.Open();
            cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegK200] WHERE [dbo].[SpfRegK200].[ID] = @p_ID";
            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK200ID;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);
            cmd.Connection.Close();
            if (ds.Tables[0].Rows.Count == 0) return null;
            _SpfRegK200 = SpfRegK200DAL.ParseSpfRegK200(ds.Tables[0].Rows[0]);
            return _SpfRegK200;
        }
    }

    /// <summary>
    /// Returns false without touching the table when Ler finds no row for the ID. Otherwise every
    /// non-ID column is overwritten from the object, and the method returns true only when exactly
    /// one row changed.
    /// </summary>
    public static bool Alterar(SpfRegK200 _SpfRegK200)
    {
        if(SpfRegK200DAL.Ler(_SpfRegK200.ID) != null)
        {
            using SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao);
            using SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.Connection.Open();
            try
            {
                cmd.CommandText = @"UPDATE [dbo].[SpfRegK200]
					SET
						[dbo].[SpfRegK200].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK200].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK200].[HASH] = @p_HASH,
						[dbo].[SpfRegK200].[REG] = @p_REG,
						[dbo].[SpfRegK200].[DT_EST] = @p_DT_EST,
						[dbo].[SpfRegK200].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK200].[QTD] = @p_QTD,
						[dbo].[SpfRegK200].[IND_EST] = @p_IND_EST,
						[dbo].[SpfRegK200].[COD_PART] = @p_COD_PART
					WHERE [dbo].[SpfRegK200].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK200.ID;
                cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK200.ID_PAI;
                cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK200.LINHA;
                cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK200.HASH;
                cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegK200.REG ?? (object)DBNull.Value;
                cmd.Parameters.Add("@p_DT_EST", SqlDbType.DateTime).Value = (_SpfRegK200.DT_EST==null)?DBNull.Value:_SpfRegK200.DT_EST;
                cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = _SpfRegK200.COD_ITEM ?? (object)DBNull.Value;
                cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = (_SpfRegK200.QTD==null)?DBNull.Value:_SpfRegK200.QTD;
                cmd.Parameters.Add("@p_IND_EST", SqlDbType.VarChar, 1).Value = _SpfRegK200.IND_EST ?? (object)DBNull.Value;
                cmd.Parameters.Add("@p_COD_PART", SqlDbType.VarChar, 60).Value = _SpfRegK200.COD_PART ?? (object)DBNull.Value;
                int rowsAffected = cmd.ExecuteNonQuery();
                return(rowsAffected == 1) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("[dbo].[SpfRegK200]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
        return false;
    }

    /// <summary>
    /// Same pattern as Alterar: false when the ID is absent, true only when the delete removed
    /// exactly one row.
    /// </summary>
    public static bool Excluir(long SpfRegK200ID)
    {
        if (SpfRegK200DAL.Ler(SpfRegK200ID) != null)
        {
        using SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao);
        using SqlCommand cmd = new SqlCommand();
            cmd.Connection = con;
            cmd.Connection.Open();
            try
            {
                cmd.CommandText = "DELETE FROM [dbo].[SpfRegK200] WHERE [dbo].[SpfRegK200].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK200ID;
                int rowsAffected = cmd.ExecuteNonQuery();
                cmd.Connection.Close();
                return (rowsAffected == 1) ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("[dbo].[SpfRegK200]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
        return false;
    }

    /// <summary>
    /// whereOrder is appended after one space without any change, so it must be a complete SQL
    /// tail. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegK200]
    /// WHERE ID_PAI = 5 ORDER BY LINHA. With null the whole table comes back in no set order, and
    /// an empty result gives an empty list.
    /// </summary>
    public static List<SpfRegK200> LerTodos(string? whereOrder = null)
    {
        List<SpfRegK200> list = new List<SpfRegK200>();
        DataSet ds = new DataSet();
        using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = con;
            cmd.Connection.Open();
            cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK200]";
            if (whereOrder != null) cmd.CommandText += " " + whereOrder;
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(ds);
            cmd.Connection.Close();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                list.Add(SpfRegK200DAL.ParseSpfRegK200(row));
            }
            return list;
        }
    }

    /// <summary>
    /// COUNT(*) comes back as an int, which is why the direct cast works. It counts every row in
    /// the table, with no filter.
    /// </summary>
    public static int LerCount()
    {
        using (SqlConnection con = new(Modelo.Configuracao.RegraNegocio.Conexao))
        using (SqlCommand cmd = new SqlCommand())
        {
            cmd.Connection = con;
            cmd.Connection.Open();
            cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK200]";
            int count = (int)cmd.ExecuteScalar();
            cmd.Connection.Close();
            return count;
        }
    }
}
