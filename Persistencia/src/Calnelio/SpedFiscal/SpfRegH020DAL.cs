/*
 * Moves SpfRegH020 records between the [dbo].[SpfRegH020] SQL Server table and SpfRegH020 objects
 * through static methods. Each method opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao, and no state is shared between calls. Ler and LerTodos
 * fill a DataSet and turn each row into an object with ParseSpfRegH020, while Incluir, Alterar and
 * Excluir send parameterized commands. Alterar and Excluir call Ler first to confirm the ID
 * exists, so each makes two round trips and returns false without touching the table when the ID
 * is missing.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Data;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH020DAL
    {
        /// <summary>
        /// Builds an object from a row that must carry the ID, ID_PAI, LINHA, HASH, REG, CST_ICMS,
        /// BL_ICMS and VL_ICMS columns. The four whole-number columns are read through their text
        /// form with long.Parse, so a database null in any of them throws a FormatException instead
        /// of yielding 0.
        /// </summary>
        public static SpfRegH020 ParseSpfRegH020(DataRow row)
        {
            // A database null in BL_ICMS or VL_ICMS stays null in the object. Otherwise the value
            // goes through ToString and decimal.Parse, which both use the current culture, so
            // 12.50 becomes the text "12.50" (or "12,50") and parses back to 12.50m.
            decimal? mBL_ICMS = null;
            if (!row.IsNull("BL_ICMS")) mBL_ICMS = decimal.Parse(row["BL_ICMS"].ToString());
            decimal? mVL_ICMS = null;
            if (!row.IsNull("VL_ICMS")) mVL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
            var spfRegH020 = new SpfRegH020
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				BL_ICMS = mBL_ICMS,
				VL_ICMS = mVL_ICMS,
            };
            return spfRegH020;
        }
        /// <summary>
        /// Inserts the object and returns the identity the database assigned to the new row. The
        /// object's own ID is neither sent nor updated here.
        /// </summary>
        public static long Incluir(SpfRegH020 _SpfRegH020)
		{
		    long ret = 0;
			using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConnection;
					sqlCmd.Connection.Open();
					try
					{
						// The trailing SELECT runs in the same batch, so scope_identity() returns
						// the ID created by this INSERT. The CONVERT to bigint makes ExecuteScalar
						// yield a long, which the (long) cast below relies on.
						sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfRegH020]
					(
						[dbo].[SpfRegH020].[ID_PAI],
						[dbo].[SpfRegH020].[LINHA],
						[dbo].[SpfRegH020].[HASH],
						[dbo].[SpfRegH020].[REG],
						[dbo].[SpfRegH020].[CST_ICMS],
						[dbo].[SpfRegH020].[BL_ICMS],
						[dbo].[SpfRegH020].[VL_ICMS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_BL_ICMS,
						@p_VL_ICMS
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH020.ID_PAI;
						sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH020.LINHA;
						sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH020.HASH;
						// REG and CST_ICMS are sent as NChar of size 4 and 3. A null string
						// becomes a database null, and a longer string is cut to that size by the
						// parameter.
						sqlCmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (object)_SpfRegH020.REG ?? DBNull.Value;
						sqlCmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar, 3).Value = (object)_SpfRegH020.CST_ICMS ?? DBNull.Value;
						// A nullable decimal without a value is sent as DBNull, so the column is
						// stored as null rather than 0.
						sqlCmd.Parameters.Add("@p_BL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegH020.BL_ICMS.HasValue) ? DBNull.Value : _SpfRegH020.BL_ICMS;
						sqlCmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegH020.VL_ICMS.HasValue) ? DBNull.Value : _SpfRegH020.VL_ICMS;
						long newIdentity = (long)sqlCmd.ExecuteScalar();
						ret = newIdentity;
					}
					catch (Exception ex)
					{
						// Failures after the connection opens are rethrown as a plain Exception.
						// Its message carries the table name and the original message only.
						throw new Exception("[dbo].[SpfRegH020]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}

				}
			}
			return ret;
		}
        /// <summary>
        /// Returns the row with the given ID, or null when no row matches. The empty object created
        /// first is replaced by the parsed row.
        /// </summary>
        public static SpfRegH020 Ler(long SpfRegH020ID)
        {
            SpfRegH020 ret = new SpfRegH020();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegH020] WHERE [dbo].[SpfRegH020].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH020ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    ret = ParseSpfRegH020(ds.Tables[0].Rows[0]);
                }
            }
            return ret;
        }
        /// <summary>
        /// Overwrites every column except ID with the object's values, so the object should hold
        /// the complete record, for example one obtained from Ler. Returns true only when exactly
        /// one row was updated, and false when Ler finds no row with that ID.
        /// </summary>
        public static bool Alterar(SpfRegH020 _SpfRegH020)
		{
			if(Ler(_SpfRegH020.ID) != null)
			{
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConnection;
						sqlCmd.Connection.Open();
						try
						{
							sqlCmd.CommandText = @"UPDATE [dbo].[SpfRegH020]
					SET
						[dbo].[SpfRegH020].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH020].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH020].[HASH] = @p_HASH,
						[dbo].[SpfRegH020].[REG] = @p_REG,
						[dbo].[SpfRegH020].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegH020].[BL_ICMS] = @p_BL_ICMS,
						[dbo].[SpfRegH020].[VL_ICMS] = @p_VL_ICMS
					WHERE [dbo].[SpfRegH020].[ID] = @p_ID";
							
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegH020.ID;
							sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH020.ID_PAI;
							sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH020.LINHA;
							sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH020.HASH;
							sqlCmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (object)_SpfRegH020.REG ?? DBNull.Value;
							sqlCmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar, 3).Value = (object)_SpfRegH020.CST_ICMS ?? DBNull.Value;
							sqlCmd.Parameters.Add("@p_BL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegH020.BL_ICMS.HasValue) ? DBNull.Value : _SpfRegH020.BL_ICMS;
							sqlCmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (!_SpfRegH020.VL_ICMS.HasValue) ? DBNull.Value : _SpfRegH020.VL_ICMS;
							int rows = sqlCmd.ExecuteNonQuery();
							return rows == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegH020]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
        /// <summary>
        /// Deletes by ID after Ler confirms the row exists. Returns false for an unknown ID and
        /// true only when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegH020ID)
		{
			if(Ler(SpfRegH020ID) != null)
			{
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConnection;
						sqlCmd.Connection.Open();
						try
						{
							sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfRegH020] WHERE [dbo].[SpfRegH020].[ID] = @p_ID";

							
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH020ID;
							int rows = sqlCmd.ExecuteNonQuery();
							sqlCmd.Connection.Close();
							return rows == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegH020]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
        /// <summary>
        /// Returns every selected row as an object, or an empty list when nothing matches.
        /// whereOrder is appended verbatim after a space, so "WHERE ID_PAI = 7 ORDER BY LINHA"
        /// produces SELECT * FROM [dbo].[SpfRegH020] WHERE ID_PAI = 7 ORDER BY LINHA.
        /// </summary>
        public static System.Collections.Generic.List<SpfRegH020> LerTodos(string whereOrder = null)
        {
            System.Collections.Generic.List<SpfRegH020> retList = new System.Collections.Generic.List<SpfRegH020>();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegH020]";
					if(whereOrder != null) cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        retList.Add(ParseSpfRegH020(row));
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Returns the table's total row count. COUNT(*) yields an SQL int, which is why the direct
        /// (int) cast on the ExecuteScalar result works.
        /// </summary>
        public static int LerCount()
        {
			int retVal = 0;
			using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var cmd = new SqlCommand())
				{
					cmd.Connection = conn;
					cmd.Connection.Open();
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegH020]";
					retVal = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
				}
			}
			return retVal;
        }


    }
}
