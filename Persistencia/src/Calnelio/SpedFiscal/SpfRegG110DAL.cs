/*
 * Maps rows of the [dbo].[SpfRegG110] SQL Server table to SpfRegG110 objects and back.
 * ParseSpfRegG110 turns one DataRow into an object, and both Ler and LerTodos use it. Incluir,
 * Alterar and Excluir write through parameterized commands. Every method opens its own connection
 * from RegraNegocio.Conexao and disposes it, so nothing is shared between calls. Alterar and
 * Excluir first call Ler, which costs an extra round trip, and they return false without touching
 * the table when the ID does not exist.
 */
namespace Persistencia.Calnelio.SpedFiscal;

using System;
using Microsoft.Data.SqlClient;
using System.Data;
using Modelo.Configuracao;
using System.Collections.Generic;

public class SpfRegG110DAL
{
    /// <summary>
    /// A nullable date or decimal column becomes null when it holds DBNull. Otherwise its value is
    /// formatted to text and parsed back; ToString and Parse both use the current culture. ID,
    /// ID_PAI, LINHA and HASH have no null check, so a NULL in any of them makes long.Parse throw.
    /// </summary>
    public static SpfRegG110 ParseSpfRegG110(DataRow row)
    {
        DateTime? DT_INI = null;
        if (!row.IsNull("DT_INI")) DT_INI = DateTime.Parse(row["DT_INI"].ToString());
        DateTime? DT_FIN = null;
        if (!row.IsNull("DT_FIN")) DT_FIN = DateTime.Parse(row["DT_FIN"].ToString());
        decimal? SALDO_IN_ICMS = null;
        if (!row.IsNull("SALDO_IN_ICMS")) SALDO_IN_ICMS = decimal.Parse(row["SALDO_IN_ICMS"].ToString());
        decimal? SOM_PARC = null;
        if (!row.IsNull("SOM_PARC")) SOM_PARC = decimal.Parse(row["SOM_PARC"].ToString());
        decimal? VL_TRIB_EXP = null;
        if (!row.IsNull("VL_TRIB_EXP")) VL_TRIB_EXP = decimal.Parse(row["VL_TRIB_EXP"].ToString());
        decimal? VL_TOTAL = null;
        if (!row.IsNull("VL_TOTAL")) VL_TOTAL = decimal.Parse(row["VL_TOTAL"].ToString());
        decimal? IND_PER_SAI = null;
        if (!row.IsNull("IND_PER_SAI")) IND_PER_SAI = decimal.Parse(row["IND_PER_SAI"].ToString());
        decimal? ICMS_APROP = null;
        if (!row.IsNull("ICMS_APROP")) ICMS_APROP = decimal.Parse(row["ICMS_APROP"].ToString());
        decimal? SOM_ICMS_OC = null;
        if (!row.IsNull("SOM_ICMS_OC")) SOM_ICMS_OC = decimal.Parse(row["SOM_ICMS_OC"].ToString());

        var regSpfRegG110 = new SpfRegG110
        {
            ID = long.Parse(row["ID"].ToString()),
            ID_PAI = long.Parse(row["ID_PAI"].ToString()),
            LINHA = long.Parse(row["LINHA"].ToString()),
            HASH = long.Parse(row["HASH"].ToString()),
            REG = row["REG"].ToString(),
            DT_INI = DT_INI,
            DT_FIN = DT_FIN,
            SALDO_IN_ICMS = SALDO_IN_ICMS,
            SOM_PARC = SOM_PARC,
            VL_TRIB_EXP = VL_TRIB_EXP,
            VL_TOTAL = VL_TOTAL,
            IND_PER_SAI = IND_PER_SAI,
            ICMS_APROP = ICMS_APROP,
            SOM_ICMS_OC = SOM_ICMS_OC
        };

        return regSpfRegG110;
    }

    #region CRUD

    /// <summary>
    /// Inserts every column except ID and returns the new ID. The batch ends with SELECT
    /// CONVERT(bigint, scope_identity()), so ExecuteScalar yields the identity generated by this
    /// insert as a boxed long, which the cast unboxes.
    /// </summary>
    public static long Incluir(SpfRegG110 _SpfRegG110)
    {
        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
            try
            {
                command.CommandText = @"INSERT INTO [dbo].[SpfRegG110]
					(
						[dbo].[SpfRegG110].[ID_PAI],
						[dbo].[SpfRegG110].[LINHA],
						[dbo].[SpfRegG110].[HASH],
						[dbo].[SpfRegG110].[REG],
						[dbo].[SpfRegG110].[DT_INI],
						[dbo].[SpfRegG110].[DT_FIN],
						[dbo].[SpfRegG110].[SALDO_IN_ICMS],
						[dbo].[SpfRegG110].[SOM_PARC],
						[dbo].[SpfRegG110].[VL_TRIB_EXP],
						[dbo].[SpfRegG110].[VL_TOTAL],
						[dbo].[SpfRegG110].[IND_PER_SAI],
						[dbo].[SpfRegG110].[ICMS_APROP],
						[dbo].[SpfRegG110].[SOM_ICMS_OC]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_INI,
						@p_DT_FIN,
						@p_SALDO_IN_ICMS,
						@p_SOM_PARC,
						@p_VL_TRIB_EXP,
						@p_VL_TOTAL,
						@p_IND_PER_SAI,
						@p_ICMS_APROP,
						@p_SOM_ICMS_OC
					);
					SELECT CONVERT(bigint, scope_identity())";

                command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG110.ID_PAI;
                command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG110.LINHA;
                command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG110.HASH;
                // REG is sent as VarChar of length 4, and a null reference becomes DBNull.
                command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegG110.REG != null) ? _SpfRegG110.REG : DBNull.Value);
                // Each nullable field without a value is sent as DBNull, so the column is stored
                // as NULL instead of a default date or zero.
                command.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (!_SpfRegG110.DT_INI.HasValue) ? DBNull.Value : _SpfRegG110.DT_INI; 
                command.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (!_SpfRegG110.DT_FIN.HasValue) ? DBNull.Value : _SpfRegG110.DT_FIN; 
                command.Parameters.Add("@p_SALDO_IN_ICMS", SqlDbType.Decimal).Value = (!_SpfRegG110.SALDO_IN_ICMS.HasValue) ? DBNull.Value : _SpfRegG110.SALDO_IN_ICMS; 
                command.Parameters.Add("@p_SOM_PARC", SqlDbType.Decimal).Value = (!_SpfRegG110.SOM_PARC.HasValue) ? DBNull.Value : _SpfRegG110.SOM_PARC; 
                command.Parameters.Add("@p_VL_TRIB_EXP", SqlDbType.Decimal).Value = (!_SpfRegG110.VL_TRIB_EXP.HasValue) ? DBNull.Value : _SpfRegG110.VL_TRIB_EXP; 
                command.Parameters.Add("@p_VL_TOTAL", SqlDbType.Decimal).Value = (!_SpfRegG110.VL_TOTAL.HasValue) ? DBNull.Value : _SpfRegG110.VL_TOTAL; 
                command.Parameters.Add("@p_IND_PER_SAI", SqlDbType.Decimal).Value = (!_SpfRegG110.IND_PER_SAI.HasValue) ? DBNull.Value : _SpfRegG110.IND_PER_SAI; 
                command.Parameters.Add("@p_ICMS_APROP", SqlDbType.Decimal).Value = (!_SpfRegG110.ICMS_APROP.HasValue) ? DBNull.Value : _SpfRegG110.ICMS_APROP; 
                command.Parameters.Add("@p_SOM_ICMS_OC", SqlDbType.Decimal).Value = (!_SpfRegG110.SOM_ICMS_OC.HasValue) ? DBNull.Value : _SpfRegG110.SOM_ICMS_OC; 

                object result = command.ExecuteScalar();
                return (long)result;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only ex.Message.
                // Callers therefore cannot catch SqlException here.
                throw new Exception("[dbo].[SpfRegG110]DAL - Falha na inclusão no banco. \n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Returns null when no row has the given ID. TOP 1 limits parsing to the first match.
    /// </summary>
    public static SpfRegG110 Ler(long SpfRegG110ID)
    {
        SpfRegG110 _result = new SpfRegG110();

        var _table = new DataSet();
        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
			command.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegG110] WHERE [dbo].[SpfRegG110].[ID] = @p_ID";
			command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG110ID;
            // Fill loads the result into the DataSet's first table. Because the rows are then held
            // in memory, the connection can be closed before parsing.
            SqlDataAdapter _data = new SqlDataAdapter(command);
            _data.Fill(_table);
            connection.Close();

            if (_table.Tables[0].Rows.Count == 0) return null;

            _result = ParseSpfRegG110(_table.Tables[0].Rows[0]);

            return _result;
        }
    }

    /// <summary>
    /// Overwrites every column of the matching row with the object's values, including setting NULL
    /// where a nullable field is empty. Returns true only when exactly one row was affected.
    /// </summary>
    public static bool Alterar(SpfRegG110 _SpfRegG110)
    {
        if (Ler(_SpfRegG110.ID) == null) return false;

        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
            try
            {    
				command.CommandText = @"UPDATE [dbo].[SpfRegG110]
					SET
						[dbo].[SpfRegG110].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegG110].[LINHA] = @p_LINHA,
						[dbo].[SpfRegG110].[HASH] = @p_HASH,
						[dbo].[SpfRegG110].[REG] = @p_REG,
						[dbo].[SpfRegG110].[DT_INI] = @p_DT_INI,
						[dbo].[SpfRegG110].[DT_FIN] = @p_DT_FIN,
						[dbo].[SpfRegG110].[SALDO_IN_ICMS] = @p_SALDO_IN_ICMS,
						[dbo].[SpfRegG110].[SOM_PARC] = @p_SOM_PARC,
						[dbo].[SpfRegG110].[VL_TRIB_EXP] = @p_VL_TRIB_EXP,
						[dbo].[SpfRegG110].[VL_TOTAL] = @p_VL_TOTAL,
						[dbo].[SpfRegG110].[IND_PER_SAI] = @p_IND_PER_SAI,
						[dbo].[SpfRegG110].[ICMS_APROP] = @p_ICMS_APROP,
						[dbo].[SpfRegG110].[SOM_ICMS_OC] = @p_SOM_ICMS_OC
					WHERE [dbo].[SpfRegG110].[ID] = @p_ID";
				
				// @p_ID only selects the row in the WHERE clause. ID itself is never changed.
				command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegG110.ID;
                command.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegG110.ID_PAI;
                command.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegG110.LINHA;
                command.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegG110.HASH;
                command.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfRegG110.REG != null) ? _SpfRegG110.REG : DBNull.Value);
                command.Parameters.Add("@p_DT_INI", SqlDbType.Date).Value = (!_SpfRegG110.DT_INI.HasValue) ? DBNull.Value : _SpfRegG110.DT_INI; 
                command.Parameters.Add("@p_DT_FIN", SqlDbType.Date).Value = (!_SpfRegG110.DT_FIN.HasValue) ? DBNull.Value : _SpfRegG110.DT_FIN; 
                command.Parameters.Add("@p_SALDO_IN_ICMS", SqlDbType.Decimal).Value = (!_SpfRegG110.SALDO_IN_ICMS.HasValue) ? DBNull.Value : _SpfRegG110.SALDO_IN_ICMS; 
                command.Parameters.Add("@p_SOM_PARC", SqlDbType.Decimal).Value = (!_SpfRegG110.SOM_PARC.HasValue) ? DBNull.Value : _SpfRegG110.SOM_PARC; 
                command.Parameters.Add("@p_VL_TRIB_EXP", SqlDbType.Decimal).Value = (!_SpfRegG110.VL_TRIB_EXP.HasValue) ? DBNull.Value : _SpfRegG110.VL_TRIB_EXP; 
                command.Parameters.Add("@p_VL_TOTAL", SqlDbType.Decimal).Value = (!_SpfRegG110.VL_TOTAL.HasValue) ? DBNull.Value : _SpfRegG110.VL_TOTAL; 
                command.Parameters.Add("@p_IND_PER_SAI", SqlDbType.Decimal).Value = (!_SpfRegG110.IND_PER_SAI.HasValue) ? DBNull.Value : _SpfRegG110.IND_PER_SAI; 
                command.Parameters.Add("@p_ICMS_APROP", SqlDbType.Decimal).Value = (!_SpfRegG110.ICMS_APROP.HasValue) ? DBNull.Value : _SpfRegG110.ICMS_APROP; 
                command.Parameters.Add("@p_SOM_ICMS_OC", SqlDbType.Decimal).Value = (!_SpfRegG110.SOM_ICMS_OC.HasValue) ? DBNull.Value : _SpfRegG110.SOM_ICMS_OC; 

                int result = command.ExecuteNonQuery();
                return result == 1 ? true : false;
            }
            catch (Exception ex)
            {
                throw new Exception("[dbo].[SpfRegG110]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Deletes by ID after confirming through Ler that the row exists. Returns true only when
    /// exactly one row was removed.
    /// </summary>
    public static bool Excluir(long SpfRegG110ID)
    {
        if (Ler(SpfRegG110ID) == null) return false;

        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
            try
            {
				command.CommandText = "DELETE FROM [dbo].[SpfRegG110] WHERE [dbo].[SpfRegG110].[ID] = @p_ID";
				command.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegG110ID;
				int result = command.ExecuteNonQuery();

                connection.Close();

                return result == 1 ? true : false;
            }
            catch (Exception ex)
            {
                // Database errors here are rewrapped the same way as in Incluir and Alterar.
                throw new Exception("[dbo].[SpfRegG110]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
        }
    }

    #endregion

    #region Others

    /// <summary>
    /// Returns every row, or an empty list when none match.
    /// </summary>
    public static List<SpfRegG110> LerTodos(string whereOrder = null)
    {
        List<SpfRegG110> _List = new List<SpfRegG110>();

        var _table = new DataSet();
        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
            command.CommandText = "SELECT * FROM [dbo].[SpfRegG110]";
            // whereOrder is appended verbatim after a space, so it must be complete SQL clause
            // text. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces "SELECT * FROM
            // [dbo].[SpfRegG110] WHERE ID_PAI = 5 ORDER BY LINHA".
            if (whereOrder != null) command.CommandText += " " + whereOrder;
            SqlDataAdapter _data = new SqlDataAdapter(command);
            _data.Fill(_table);
            connection.Close();
            foreach (DataRow row in _table.Tables[0].Rows)
            {
                _List.Add(ParseSpfRegG110(row));
            }
            return _List;
        }
    }
	
	/// <summary>
	/// Counts all rows with no filter. COUNT(*) returns an int, so the unboxing cast matches.
	/// </summary>
	public static int LerCount()
    {
        using (var connection = new SqlConnection(RegraNegocio.Conexao))
        using (var command = new SqlCommand())
        {
            command.Connection = connection;
            connection.Open();
            command.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegG110]";
            int result = (int)command.ExecuteScalar();
            connection.Close();

            return result;
        }
    }
    #endregion Others

}
