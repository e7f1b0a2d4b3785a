/*
 * Maps rows of the dbo.SpfReg1975 SQL Server table to and from SpfReg1975 objects through static
 * insert, read, update, delete, list and count methods. Each method opens its own connection from
 * RegraNegocio.Conexao, runs one parameterized command and disposes the connection when its using
 * block ends. Every read goes through ParseSpfReg1975. Alterar and Excluir first call Ler to
 * confirm the row exists, so each of them opens two connections. No state is kept between calls
 * apart from the shared connection string.
 */
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Data.Common;

using FiscalBr.Common.Sped; //Manipulação do Sped - Repositorio de modelos de objetos referentes aos registros do Sped.

namespace Persistencia.Calnelio.SpedFiscal
{
  public class SpfReg1975DAL
  {
    /// <summary>
    /// Builds an object from one row. Only the four decimal columns are checked for DBNull and may
    /// come back as null. ID, ID_PAI, LINHA and HASH are parsed from their text, so a NULL in any
    /// of them makes long.Parse throw.
    /// </summary>
    public static SpfReg1975 ParseSpfReg1975(DataRow row)
    {
      // A NULL column leaves the nullable at null. Otherwise the value is turned into text and
      // parsed back, both steps using the current culture.
      Nullable<decimal> vaALIQ_IMP_BASE = null; if (!row.IsNull("ALIQ_IMP_BASE")) vaALIQ_IMP_BASE = decimal.Parse(row["ALIQ_IMP_BASE"].ToString());
      Nullable<decimal> vaG3_10 = null; if (!row.IsNull("G3_10")) vaG3_10 = decimal.Parse(row["G3_10"].ToString());
      Nullable<decimal> vaG3_11 = null; if (!row.IsNull("G3_11")) vaG3_11 = decimal.Parse(row["G3_11"].ToString());
      Nullable<decimal> vaG3_12 = null; if (!row.IsNull("G3_12")) vaG3_12 = decimal.Parse(row["G3_12"].ToString());

      SpfReg1975 SpfReg1975
        = new SpfReg1975
        {
          ID = long.Parse(row["ID"].ToString()),
          ID_PAI = long.Parse(row["ID_PAI"].ToString()),
          LINHA = long.Parse(row["LINHA"].ToString()),
          HASH = long.Parse(row["HASH"].ToString()),
          REG = row["REG"].ToString(),
          ALIQ_IMP_BASE = vaALIQ_IMP_BASE,
          G3_10 = vaG3_10,
          G3_11 = vaG3_11,
          G3_12 = vaG3_12
        };

      return SpfReg1975;
    }

    /// <summary>
    /// Inserts every field except ID, which the table generates, and returns the new ID. The passed
    /// object's ID is not updated, so callers must use the return value.
    /// </summary>
    public static Int64 Incluir(SpfReg1975 _SpfReg1975)
    {
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = new SqlCommand())
        {
          cmd.Connection = conn;
          cmd.Connection.Open();

          #region Query]

          // Both statements run in one batch so scope_identity sees the insert. CONVERT to bigint
          // is needed because scope_identity returns a numeric value, which could not be unboxed
          // as Int64 below.
          cmd.CommandText
            = @"INSERT INTO [dbo].[SpfReg1975]
					(
						[dbo].[SpfReg1975].[ID_PAI],
						[dbo].[SpfReg1975].[LINHA],
						[dbo].[SpfReg1975].[HASH],
						[dbo].[SpfReg1975].[REG],
						[dbo].[SpfReg1975].[ALIQ_IMP_BASE],
						[dbo].[SpfReg1975].[G3_10],
						[dbo].[SpfReg1975].[G3_11],
						[dbo].[SpfReg1975].[G3_12]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_ALIQ_IMP_BASE,
						@p_G3_10,
						@p_G3_11,
						@p_G3_12
					);
					SELECT CONVERT(bigint, scope_identity())";

          #endregion

          cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1975.ID_PAI;
          cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1975.LINHA;
          cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1975.HASH;
          // A null REG is stored as NULL. The parameter size is 4, so at most 4 characters are
          // sent.
          cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1975.REG == null ? DBNull.Value : (object)_SpfReg1975.REG;
          // Each nullable decimal without a value is sent as DBNull, and the same pattern is used
          // for the three lines below.
          cmd.Parameters.Add("@p_ALIQ_IMP_BASE", SqlDbType.Decimal).Value = !_SpfReg1975.ALIQ_IMP_BASE.HasValue ? DBNull.Value : (object)_SpfReg1975.ALIQ_IMP_BASE;
          cmd.Parameters.Add("@p_G3_10", SqlDbType.Decimal).Value = !_SpfReg1975.G3_10.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_10;
          cmd.Parameters.Add("@p_G3_11", SqlDbType.Decimal).Value = !_SpfReg1975.G3_11.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_11;
          cmd.Parameters.Add("@p_G3_12", SqlDbType.Decimal).Value = !_SpfReg1975.G3_12.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_12;

          try
          {
            Object idGerado = cmd.ExecuteScalar();
            return (Int64)idGerado;
          }
          catch (Exception ex)
          {
            // Callers receive a plain Exception whose message is this prefix plus the original
            // message, and the original exception is not attached as the inner exception.
            throw new Exception("[dbo].[SpfReg1975]DAL - Falha na inclusão no banco. \n" + ex.Message);
          }
        }
      }
    }

    /// <summary>
    /// Returns the row with the given ID, or null when none exists. TOP 1 limits the result to a
    /// single row.
    /// </summary>
    public static SpfReg1975 Ler(Int64 SpfReg1975ID)
    {
      SpfReg1975 obj = new SpfReg1975();
      DataSet ds = new DataSet();

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = new SqlCommand())
        {
          cmd.Connection = conn;
          cmd.Connection.Open();

          #region Query

          cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfReg1975] WHERE [dbo].[SpfReg1975].[ID] = @p_ID";

          #endregion

          cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1975ID;

          SqlDataAdapter da = new SqlDataAdapter(cmd);
          da.Fill(ds);
          cmd.Connection.Close();

          if (ds.Tables[0].Rows.Count == 0)
            return null;

          // The new object created at the start of the method is replaced here, so only a found
          // row yields a non-null result.
          obj = SpfReg1975DAL.ParseSpfReg1975(ds.Tables[0].Rows[0]);
          return obj;
        }
      }
    }

    /// <summary>
    /// Updates the row whose ID matches _SpfReg1975.ID, so ID must already be set. Returns false
    /// when Ler finds no such row. Otherwise it returns true only if exactly one row changed, which
    /// means a row deleted between the check and the update also yields false.
    /// </summary>
    public static Boolean Alterar(SpfReg1975 _SpfReg1975)
    {
      if (SpfReg1975DAL.Ler(_SpfReg1975.ID) != null)
      {
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        {
          using (SqlCommand cmd = new SqlCommand())
          {
            cmd.Connection = conn;
            cmd.Connection.Open();

            #region Query

            cmd.CommandText
              = @"UPDATE [dbo].[SpfReg1975]
					SET
						[dbo].[SpfReg1975].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1975].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1975].[HASH] = @p_HASH,
						[dbo].[SpfReg1975].[REG] = @p_REG,
						[dbo].[SpfReg1975].[ALIQ_IMP_BASE] = @p_ALIQ_IMP_BASE,
						[dbo].[SpfReg1975].[G3_10] = @p_G3_10,
						[dbo].[SpfReg1975].[G3_11] = @p_G3_11,
						[dbo].[SpfReg1975].[G3_12] = @p_G3_12
					WHERE [dbo].[SpfReg1975].[ID] = @p_ID";

            #endregion

            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1975.ID;
            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1975.ID_PAI;
            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1975.LINHA;
            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1975.HASH;
            // REG, the four decimals and the DBNull handling follow the same rules as in Incluir.
            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfReg1975.REG == null ? DBNull.Value : (object)_SpfReg1975.REG;
            cmd.Parameters.Add("@p_ALIQ_IMP_BASE", SqlDbType.Decimal).Value = !_SpfReg1975.ALIQ_IMP_BASE.HasValue ? DBNull.Value : (object)_SpfReg1975.ALIQ_IMP_BASE;
            cmd.Parameters.Add("@p_G3_10", SqlDbType.Decimal).Value = !_SpfReg1975.G3_10.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_10;
            cmd.Parameters.Add("@p_G3_11", SqlDbType.Decimal).Value = !_SpfReg1975.G3_11.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_11;
            cmd.Parameters.Add("@p_G3_12", SqlDbType.Decimal).Value = !_SpfReg1975.G3_12.HasValue ? DBNull.Value : (object)_SpfReg1975.G3_12;

            try
            {
              int ret = cmd.ExecuteNonQuery();
              return ret == 1;
            }
            catch (Exception ex)
            {
              throw new Exception("[dbo].[SpfReg1975]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Deletes by ID after the same existence check as Alterar. Returns false when the row is
    /// missing, and true only when exactly one row was deleted.
    /// </summary>
    public static Boolean Excluir(Int64 SpfReg1975ID)
    {
      if (SpfReg1975DAL.Ler(SpfReg1975ID) != null)
      {
        using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
        {
          using (SqlCommand cmd = new SqlCommand())
          {
            cmd.Connection = conn;
            cmd.Connection.Open();

            #region Query

            cmd.CommandText = @"DELETE FROM [dbo].[SpfReg1975] WHERE [dbo].[SpfReg1975].[ID] = @p_ID";

            #endregion

            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1975ID;

            try
            {
              int ret = cmd.ExecuteNonQuery();
              cmd.Connection.Close();
              return ret == 1;
            }
            catch (Exception ex)
            {
              throw new Exception("[dbo].[SpfReg1975]DAL - Falha na alteração no banco. \n" + ex.Message);
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// Returns every row as an object, or an empty list when the table has no rows. whereOrder is
    /// appended as raw SQL text after one space, so it must contain its own keywords.
    /// </summary>
    public static List<SpfReg1975> LerTodos(String whereOrder = null)
    {
      List<SpfReg1975> listObj = new List<SpfReg1975>();
      DataSet ds = new DataSet();

      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = new SqlCommand())
        {
          cmd.Connection = conn;
          cmd.Connection.Open();

          #region Query

          cmd.CommandText = @"SELECT * FROM [dbo].[SpfReg1975]";
          // For example, passing "WHERE ID_PAI = 5 ORDER BY LINHA" gives the query SELECT * FROM
          // [dbo].[SpfReg1975] WHERE ID_PAI = 5 ORDER BY LINHA.
          if (whereOrder != null) cmd.CommandText += " " + whereOrder;

          #endregion

          SqlDataAdapter da = new SqlDataAdapter(cmd);
          da.Fill(ds);
          cmd.Connection.Close();

          foreach (DataRow dr in ds.Tables[0].Rows)
          {
            listObj.Add(SpfReg1975DAL.ParseSpfReg1975(dr));
          }

          return listObj;
        }
      }
    }

    /// <summary>
    /// Counts all rows in the table. Unlike LerTodos, it takes no filter.
    /// </summary>
    public static int LerCount()
    {
      using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
      {
        using (SqlCommand cmd = new SqlCommand())
        {
          cmd.Connection = conn;
          cmd.Connection.Open();

          #region Query

          cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfReg1975]";

          #endregion

          // COUNT(*) returns a SQL int, so the boxed result unboxes directly to int.
          int count = (int)cmd.ExecuteScalar();
          cmd.Connection.Close();
          return count;
        }
      }
    }
  }
}
