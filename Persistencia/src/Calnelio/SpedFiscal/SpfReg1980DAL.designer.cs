using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
 public class SpfReg1980DAL
 {
	public static SpfReg1980 ParseSpfReg1980(DataRow row)
    {
        decimal? g4_01 = null;
        if (!row.IsNull("G4_01")) g4_01 = decimal.Parse(row["G4_01"].ToString());
        decimal? g4_02 = null;
        if (!row.IsNull("G4_02")) g4_02 = decimal.Parse(row["G4_02"].ToString());
        decimal? g4_03 = null;
        if (!row.IsNull("G4_03")) g4_03 = decimal.Parse(row["G4_03"].ToString());
        decimal? g4_04 = null;
        if (!row.IsNull("G4_04")) g4_04 = decimal.Parse(row["G4_04"].ToString());
        decimal? g4_05 = null;
        if (!row.IsNull("G4_05")) g4_05 = decimal.Parse(row["G4_05"].ToString());
        decimal? g4_06 = null;
        if (!row.IsNull("G4_06")) g4_06 = decimal.Parse(row["G4_06"].ToString());
        decimal? g4_07 = null;
        if (!row.IsNull("G4_07")) g4_07 = decimal.Parse(row["G4_07"].ToString());
        decimal? g4_08 = null;
        if (!row.IsNull("G4_08")) g4_08 = decimal.Parse(row["G4_08"].ToString());
        decimal? g4_09 = null;
        if (!row.IsNull("G4_09")) g4_09 = decimal.Parse(row["G4_09"].ToString());
        decimal? g4_10 = null;
        if (!row.IsNull("G4_10")) g4_10 = decimal.Parse(row["G4_10"].ToString());
        decimal? g4_11 = null;
        if (!row.IsNull("G4_11")) g4_11 = decimal.Parse(row["G4_11"].ToString());
        decimal? g4_12 = null;
        if (!row.IsNull("G4_12")) g4_12 = decimal.Parse(row["G4_12"].ToString());
    SpfReg1980 _SpfReg1980 = new SpfReg1980
        {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
        IND_AP = row["IND_AP"].ToString(),
        G4_01 = g4_01,
        G4_02 = g4_02,
        G4_03 = g4_03,
        G4_04 = g4_04,
        G4_05 = g4_05,
        G4_06 = g4_06,
        G4_07 = g4_07,
        G4_08 = g4_08,
        G4_09 = g4_09,
        G4_10 = g4_10,
        G4_11 = g4_11,
        G4_12 = g4_12
        };

        return _SpfReg1980;
    }

   
	public static long Incluir(SpfReg1980 _SpfReg1980)
    {
        using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                
                try
                {
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1980]
					(
						[dbo].[SpfReg1980].[ID_PAI],
						[dbo].[SpfReg1980].[LINHA],
						[dbo].[SpfReg1980].[HASH],
						[dbo].[SpfReg1980].[REG],
						[dbo].[SpfReg1980].[IND_AP],
						[dbo].[SpfReg1980].[G4_01],
						[dbo].[SpfReg1980].[G4_02],
						[dbo].[SpfReg1980].[G4_03],
						[dbo].[SpfReg1980].[G4_04],
						[dbo].[SpfReg1980].[G4_05],
						[dbo].[SpfReg1980].[G4_06],
						[dbo].[SpfReg1980].[G4_07],
						[dbo].[SpfReg1980].[G4_08],
						[dbo].[SpfReg1980].[G4_09],
						[dbo].[SpfReg1980].[G4_10],
						[dbo].[SpfReg1980].[G4_11],
						[dbo].[SpfReg1980].[G4_12]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_AP,
						@p_G4_01,
						@p_G4_02,
						@p_G4_03,
						@p_G4_04,
						@p_G4_05,
						@p_G4_06,
						@p_G4_07,
						@p_G4_08,
						@p_G4_09,
						@p_G4_10,
						@p_G4_11,
						@p_G4_12
					);
					SELECT CONVERT(bigint, scope_identity())";
                    
                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1980.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1980.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1980.HASH;
                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1980.REG ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_IND_AP", SqlDbType.VarChar, 2).Value = _SpfReg1980.IND_AP ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_01", SqlDbType.Decimal).Value = _SpfReg1980.G4_01 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_02", SqlDbType.Decimal).Value = _SpfReg1980.G4_02 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_03", SqlDbType.Decimal).Value = _SpfReg1980.G4_03 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_04", SqlDbType.Decimal).Value = _SpfReg1980.G4_04 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_05", SqlDbType.Decimal).Value = _SpfReg1980.G4_05 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_06", SqlDbType.Decimal).Value = _SpfReg1980.G4_06 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_07", SqlDbType.Decimal).Value = _SpfReg1980.G4_07 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_08", SqlDbType.Decimal).Value = _SpfReg1980.G4_08 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_09", SqlDbType.Decimal).Value = _SpfReg1980.G4_09 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_10", SqlDbType.Decimal).Value = _SpfReg1980.G4_10 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_11", SqlDbType.Decimal).Value = _SpfReg1980.G4_11 ?? (object) DBNull.Value;
                    cmd.Parameters.Add("@p_G4_12", SqlDbType.Decimal).Value = _SpfReg1980.G4_12 ?? (object) DBNull.Value;

                    object id = cmd.ExecuteScalar();
                    return (long)id;
                }
                catch (Exception ex)
                {
                    throw new Exception("[dbo].[SpfReg1980]DAL - Falha na inclusão no banco. \n" + ex.Message);
                }
            }
        }
    }
    
    public static SpfReg1980 Ler(long SpfReg1980ID)
    {
        SpfReg1980 spfReg1980 = new SpfReg1980();
        DataSet ds = new DataSet();

        using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1980] WHERE [dbo].[SpfReg1980].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1980ID;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);

                cmd.Connection.Close();
            }
        }

        if (ds.Tables[0].Rows.Count == 0) return null;
        spfReg1980 = ParseSpfReg1980(ds.Tables[0].Rows[0]);

        return spfReg1980;
    }

    public static bool Alterar(SpfReg1980 _SpfReg1980)
    {
        if (Ler(_SpfReg1980.ID) != null)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    
                    try
                    {
                        cmd.CommandText = @"UPDATE [dbo].[SpfReg1980]
					SET
						[dbo].[SpfReg1980].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1980].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1980].[HASH] = @p_HASH,
						[dbo].[SpfReg1980].[REG] = @p_REG,
						[dbo].[SpfReg1980].[IND_AP] = @p_IND_AP,
						[dbo].[SpfReg1980].[G4_01] = @p_G4_01,
						[dbo].[SpfReg1980].[G4_02] = @p_G4_02,
						[dbo].[SpfReg1980].[G4_03] = @p_G4_03,
						[dbo].[SpfReg1980].[G4_04] = @p_G4_04,
						[dbo].[SpfReg1980].[G4_05] = @p_G4_05,
						[dbo].[SpfReg1980].[G4_06] = @p_G4_06,
						[dbo].[SpfReg1980].[G4_07] = @p_G4_07,
						[dbo].[SpfReg1980].[G4_08] = @p_G4_08,
						[dbo].[SpfReg1980].[G4_09] = @p_G4_09,
						[dbo].[SpfReg1980].[G4_10] = @p_G4_10,
						[dbo].[SpfReg1980].[G4_11] = @p_G4_11,
						[dbo].[SpfReg1980].[G4_12] = @p_G4_12
					WHERE [dbo].[SpfReg1980].[ID] = @p_ID";
                        
	                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1980.ID;
	                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1980.ID_PAI;
	                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1980.LINHA;
	                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1980.HASH;
	                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfReg1980.REG ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_IND_AP", SqlDbType.VarChar, 2).Value = _SpfReg1980.IND_AP ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_01", SqlDbType.Decimal).Value = _SpfReg1980.G4_01 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_02", SqlDbType.Decimal).Value = _SpfReg1980.G4_02 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_03", SqlDbType.Decimal).Value = _SpfReg1980.G4_03 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_04", SqlDbType.Decimal).Value = _SpfReg1980.G4_04 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_05", SqlDbType.Decimal).Value = _SpfReg1980.G4_05 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_06", SqlDbType.Decimal).Value = _SpfReg1980.G4_06 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_07", SqlDbType.Decimal).Value = _SpfReg1980.G4_07 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_08", SqlDbType.Decimal).Value = _SpfReg1980.G4_08 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_09", SqlDbType.Decimal).Value = _SpfReg1980.G4_09 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_10", SqlDbType.Decimal).Value = _SpfReg1980.G4_10 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_11", SqlDbType.Decimal).Value = _SpfReg1980.G4_11 ?? (object) DBNull.Value;
	                    cmd.Parameters.Add("@p_G4_12", SqlDbType.Decimal).Value = _SpfReg1980.G4_12 ?? (object) DBNull.Value;

                        int res = cmd.ExecuteNonQuery();
                        return (res == 1) ? true : false;

                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfReg1980]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
         }
         else return false;
    }

    public static bool Excluir(long SpfReg1980ID)
    {
        if (Ler(SpfReg1980ID) != null)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    
                    try
                    {
                        cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1980] WHERE [dbo].[SpfReg1980].[ID] = @p_ID";
						cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1980ID;

                        int res = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        return (res == 1) ? true : false;
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("[dbo].[SpfReg1980]DAL - Falha na alteração no banco. \n" + ex.Message);
                    }
                }
            }
        }
        return false;
    }

    public static List<SpfReg1980> LerTodos(string whereOrder = null)
    {
        List<SpfReg1980> listSpfReg1980 = new List<SpfReg1980>();
        DataSet ds = new DataSet();

        using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1980]";

                if (whereOrder != null) cmd.CommandText += " " + whereOrder;

                SqlDataAdapter da = new SqlDataAdapter(cmd);
                da.Fill(ds);
                cmd.Connection.Close();

                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    listSpfReg1980.Add(ParseSpfReg1980(row));
                }

                return listSpfReg1980;
            }
        }
    }
    
    public static int LerCount()
    {
        using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
        {
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1980]";

                int res = (int)cmd.ExecuteScalar();
                
                cmd.Connection.Close();

                return res;
            }
        }
    }
  }
}
