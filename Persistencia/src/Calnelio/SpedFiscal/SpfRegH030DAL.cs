/*
 * Reads and writes SpfRegH030 records in the [dbo].[SpfRegH030] table through static methods. Each
 * method opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao. ParseSpfRegH030
 * is the single place where a DataRow becomes an object, and Ler and LerTodos both depend on it.
 * Alterar and Excluir call Ler before their own command, so an ID with no row short-circuits to
 * false. The insert and update commands carry the same column set, with ID assigned only by the
 * database.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Data;
namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH030DAL
    {
        /// <summary>
        /// Expects the ID, ID_PAI, LINHA, HASH, REG, VL_ICMS_OP, VL_BC_ICMS_ST, VL_ICMS_ST and
        /// VL_FCP columns. The four long columns go through long.Parse on their text, so a null
        /// there throws a FormatException.
        /// </summary>
        public static SpfRegH030 ParseSpfRegH030(DataRow row)
        {
            // Each of the four monetary columns stays null when the database value is null.
            // Otherwise it is parsed from its current-culture text, so a stored 1500.75 returns as
            // 1500.75m.
            decimal? mVL_ICMS_OP = null;
            if (!row.IsNull("VL_ICMS_OP")) mVL_ICMS_OP = decimal.Parse(row["VL_ICMS_OP"].ToString());
            decimal? mVL_BC_ICMS_ST = null;
            if (!row.IsNull("VL_BC_ICMS_ST")) mVL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());
            decimal? mVL_ICMS_ST = null;
            if (!row.IsNull("VL_ICMS_ST")) mVL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());
            decimal? mVL_FCP = null;
            if (!row.IsNull("VL_FCP")) mVL_FCP = decimal.Parse(row["VL_FCP"].ToString());
            var spfRegH030 = new SpfRegH030
			{
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				VL_ICMS_OP = mVL_ICMS_OP,
				VL_BC_ICMS_ST = mVL_BC_ICMS_ST,
				VL_ICMS_ST = mVL_ICMS_ST,
				VL_FCP = mVL_FCP,
            };
            return spfRegH030;
        }
        /// <summary>
        /// Inserts the object and returns the new identity. The return happens inside the try, so
        /// every path either yields the identity or throws.
        /// </summary>
        public static long Incluir(SpfRegH030 _SpfRegH030)
		{
			
			using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
			{
				using (var sqlCmd = new SqlCommand())
				{
					sqlCmd.Connection = sqlConnection;
					sqlCmd.Connection.Open();
					try
					{
						// The SELECT in the same batch makes scope_identity() refer to this
						// INSERT's row. Converting it to bigint lets ExecuteScalar return a long
						// for the cast below.
						sqlCmd.CommandText = @"INSERT INTO [dbo].[SpfRegH030]
					(
						[dbo].[SpfRegH030].[ID_PAI],
						[dbo].[SpfRegH030].[LINHA],
						[dbo].[SpfRegH030].[HASH],
						[dbo].[SpfRegH030].[REG],
						[dbo].[SpfRegH030].[VL_ICMS_OP],
						[dbo].[SpfRegH030].[VL_BC_ICMS_ST],
						[dbo].[SpfRegH030].[VL_ICMS_ST],
						[dbo].[SpfRegH030].[VL_FCP]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_ICMS_OP,
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_FCP
					);
					SELECT CONVERT(bigint, scope_identity())";
						
						sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH030.ID_PAI;
						sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH030.LINHA;
						sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH030.HASH;
						// REG is sent as NChar of size 4: a null string becomes a database null,
						// and a longer value is cut to four characters.
						sqlCmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (object)_SpfRegH030.REG ?? DBNull.Value;
						// Each empty nullable decimal is sent as DBNull, so an unset value is
						// stored as null and not as 0.
						sqlCmd.Parameters.Add("@p_VL_ICMS_OP", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_ICMS_OP.HasValue) ? DBNull.Value : _SpfRegH030.VL_ICMS_OP;
						sqlCmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_BC_ICMS_ST.HasValue) ? DBNull.Value : _SpfRegH030.VL_BC_ICMS_ST;
						sqlCmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_ICMS_ST.HasValue) ? DBNull.Value : _SpfRegH030.VL_ICMS_ST;
						sqlCmd.Parameters.Add("@p_VL_FCP", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_FCP.HasValue) ? DBNull.Value : _SpfRegH030.VL_FCP;
						long newIdentity = (long)sqlCmd.ExecuteScalar();
						return Convert.ToInt64(newIdentity);
					}
					catch (Exception ex)
					{
						
						// Wraps any failure after the connection opens in a plain Exception that
						// keeps only the table name and the original message.
						throw new Exception("[dbo].[SpfRegH030]DAL - Falha na inclusão no banco. \n" + ex.Message);
					}

				}
			}
		}
        /// <summary>
        /// Looks up one row by ID and returns it parsed, or null when none matches.
        /// </summary>
        public static SpfRegH030 Ler(long SpfRegH030ID)
        {
            SpfRegH030 ret = new SpfRegH030();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegH030] WHERE [dbo].[SpfRegH030].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH030ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0) return null;
                    ret = ParseSpfRegH030(ds.Tables[0].Rows[0]);
                }
            }
            return ret;
        }
        /// <summary>
        /// Rewrites all columns except ID, so fields left unset on the object overwrite stored
        /// values, with nulls for the decimals. Returns false when Ler finds no row, and otherwise
        /// true only if exactly one row changed.
        /// </summary>
        public static bool Alterar(SpfRegH030 _SpfRegH030)
		{
			if(Ler(_SpfRegH030.ID) != null)
			{
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConnection;
						sqlCmd.Connection.Open();
						try
						{
							sqlCmd.CommandText = @"UPDATE [dbo].[SpfRegH030]
					SET
						[dbo].[SpfRegH030].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegH030].[LINHA] = @p_LINHA,
						[dbo].[SpfRegH030].[HASH] = @p_HASH,
						[dbo].[SpfRegH030].[REG] = @p_REG,
						[dbo].[SpfRegH030].[VL_ICMS_OP] = @p_VL_ICMS_OP,
						[dbo].[SpfRegH030].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegH030].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegH030].[VL_FCP] = @p_VL_FCP
					WHERE [dbo].[SpfRegH030].[ID] = @p_ID";
							
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegH030.ID;
							sqlCmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegH030.ID_PAI;
							sqlCmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegH030.LINHA;
							sqlCmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegH030.HASH;
							sqlCmd.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (object)_SpfRegH030.REG ?? DBNull.Value;
							sqlCmd.Parameters.Add("@p_VL_ICMS_OP", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_ICMS_OP.HasValue) ? DBNull.Value : _SpfRegH030.VL_ICMS_OP;
							sqlCmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_BC_ICMS_ST.HasValue) ? DBNull.Value : _SpfRegH030.VL_BC_ICMS_ST;
							sqlCmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_ICMS_ST.HasValue) ? DBNull.Value : _SpfRegH030.VL_ICMS_ST;
							sqlCmd.Parameters.Add("@p_VL_FCP", SqlDbType.Decimal).Value = (!_SpfRegH030.VL_FCP.HasValue) ? DBNull.Value : _SpfRegH030.VL_FCP;
							int rows = sqlCmd.ExecuteNonQuery();
							return rows == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegH030]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
        /// <summary>
        /// Removes the row with the given ID. Returns false when Ler finds no such row, and true
        /// only when the delete affected exactly one row.
        /// </summary>
        public static bool Excluir(long SpfRegH030ID)
		{
			if(Ler(SpfRegH030ID) != null)
			{
				using (var sqlConnection = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
				{
					using (var sqlCmd = new SqlCommand())
					{
						sqlCmd.Connection = sqlConnection;
						sqlCmd.Connection.Open();
						try
						{
							sqlCmd.CommandText = @"DELETE FROM [dbo].[SpfRegH030] WHERE [dbo].[SpfRegH030].[ID] = @p_ID";

							
							sqlCmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegH030ID;
							int rows = sqlCmd.ExecuteNonQuery();
							sqlCmd.Connection.Close();
							return rows == 1;
						}
						catch (Exception ex)
						{
							throw new Exception("[dbo].[SpfRegH030]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
					}
				}
			}
			return false;
		}
        /// <summary>
        /// Loads every selected row into a list, which is empty when nothing matches. A non-null
        /// whereOrder is appended after a space, so "WHERE ID_PAI = 3" produces SELECT * FROM
        /// [dbo].[SpfRegH030] WHERE ID_PAI = 3.
        /// </summary>
        public static System.Collections.Generic.List<SpfRegH030> LerTodos(string whereOrder = null)
        {
            System.Collections.Generic.List<SpfRegH030> retList = new System.Collections.Generic.List<SpfRegH030>();
            DataSet ds = new DataSet();
            using (var conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (var cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegH030]";
					if(whereOrder != null) cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        retList.Add(ParseSpfRegH030(row));
                    }
                }
            }
            return retList;
        }
        /// <summary>
        /// Counts all rows in the table. The SQL int result of COUNT(*) is what allows the direct
        /// (int) cast.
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
					cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegH030]";
					retVal = (int)cmd.ExecuteScalar();
					cmd.Connection.Close();
				}
			}
			return retVal;
        }


    }
}
