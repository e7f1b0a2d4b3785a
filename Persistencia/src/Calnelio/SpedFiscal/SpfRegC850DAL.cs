/*
 * Moves SpfRegC850 records between the SQL Server table of the same name and SpfRegC850 objects,
 * using static methods that each open their own connection from RegraNegocio.Conexao. Ler and
 * LerTodos load rows into a DataSet and convert each one with ParseSpfRegC850. Alterar and Excluir
 * call Ler first and return false, without touching the table, when no row has the given ID.
 * Incluir lets the database assign ID and returns it. No state is kept between calls apart from
 * the shared connection string.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using Modelo.Configuracao;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegC850DAL
    {
        /// <summary>
        /// Converts one row into an object. ID, ID_PAI, LINHA and HASH must be non-null, because a
        /// DBNull turns into an empty string and long.Parse then throws. A null string column comes
        /// back as an empty string, not null, since DBNull.ToString() returns "".
        /// </summary>
        public static SpfRegC850 ParseSpfRegC850(DataRow row)
        {
			// The four decimal columns stay null when the column is DBNull. Otherwise they go
			// through ToString and Decimal.Parse, which both use the current culture, so 12.50
			// becomes "12,50" under pt-BR and parses back to 12.50.
			Decimal? ALIQ_ICMS = null;
            if (row.IsNull("ALIQ_ICMS") == false)
				ALIQ_ICMS = Decimal.Parse(row["ALIQ_ICMS"].ToString());
				
			Decimal? VL_OPR = null;
            if (row.IsNull("VL_OPR") == false)
				VL_OPR = Decimal.Parse(row["VL_OPR"].ToString());
				
			Decimal? VL_BC_ICMS = null;
            if (row.IsNull("VL_BC_ICMS") == false)
				VL_BC_ICMS = Decimal.Parse(row["VL_BC_ICMS"].ToString());
				
			Decimal? VL_ICMS = null;
            if (row.IsNull("VL_ICMS") == false)
				VL_ICMS = Decimal.Parse(row["VL_ICMS"].ToString());
				
            SpfRegC850 parsed = new SpfRegC850
            {
				ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
				CST_ICMS = row["CST_ICMS"].ToString(),
				CFOP = row["CFOP"].ToString(),
				ALIQ_ICMS = ALIQ_ICMS,
				VL_OPR = VL_OPR,
				VL_BC_ICMS = VL_BC_ICMS,
				VL_ICMS = VL_ICMS,
				COD_OBS = row["COD_OBS"].ToString(),
			};
            return parsed;
        }

        /// <summary>
        /// Inserts every column except ID and returns the identity value that the database
        /// generated for the new row.
        /// </summary>
        public static long Incluir(SpfRegC850 _SpfRegC850)
        {
            //--------------------
            // Executa o comando
            //--------------------
            using (var conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                // The connection is opened outside the try, so a connection failure reaches the
                // caller as the original exception rather than the wrapped one below.
                cmd.Connection.Open();
                try
                {
                    // scope_identity() is converted to bigint so that ExecuteScalar returns a long
                    // and the cast to Int64 further down succeeds.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC850]
					(
						[dbo].[SpfRegC850].[ID_PAI],
						[dbo].[SpfRegC850].[LINHA],
						[dbo].[SpfRegC850].[HASH],
						[dbo].[SpfRegC850].[REG],
						[dbo].[SpfRegC850].[CST_ICMS],
						[dbo].[SpfRegC850].[CFOP],
						[dbo].[SpfRegC850].[ALIQ_ICMS],
						[dbo].[SpfRegC850].[VL_OPR],
						[dbo].[SpfRegC850].[VL_BC_ICMS],
						[dbo].[SpfRegC850].[VL_ICMS],
						[dbo].[SpfRegC850].[COD_OBS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_CST_ICMS,
						@p_CFOP,
						@p_ALIQ_ICMS,
						@p_VL_OPR,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

                    // ID_PAI, LINHA and HASH are always sent as values. Strings and nullable
                    // decimals are cast to object so that ?? can fall back to DBNull, which stores
                    // NULL. The VarChar sizes limit how many characters are sent for each string.
                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC850.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC850.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC850.HASH;
                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC850.REG ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (object)_SpfRegC850.CST_ICMS ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (object)_SpfRegC850.CFOP ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.ALIQ_ICMS ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_OPR ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_BC_ICMS ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_ICMS ?? System.DBNull.Value;
                    cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (object)_SpfRegC850.COD_OBS ?? System.DBNull.Value;
					var result = (Int64)cmd.ExecuteScalar();
                    return result;
                }
                catch (Exception e)
                {
                    // Callers get a plain Exception whose message is this prefix plus the inner
                    // message, and the original exception is not attached.
                    throw new Exception("[dbo].[SpfRegC850]DAL - Falha na inclusão no banco. \n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Returns the row with this ID, or null when no row matches.
        /// </summary>
        public static SpfRegC850 Ler(long SpfRegC850ID)
        {
            SpfRegC850 obj = new SpfRegC850();
            DataSet loadData = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC850] WHERE [dbo].[SpfRegC850].[ID] = @p_ID";

                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC850ID;

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(loadData);

                // The rows are already in the DataSet at this point, so parsing below does not
                // need the open connection.
                cmd.Connection.Close();

                // Tables[0] exists even when nothing matched, because the SELECT still returns an
                // empty result set.
                if (loadData.Tables[0].Rows.Count == 0)
                    return null;

                obj = ParseSpfRegC850(loadData.Tables[0].Rows[0]);
                return obj;
            }
        }

        /// <summary>
        /// Overwrites every column except ID on the row with a matching ID. The existence check and
        /// the UPDATE run on separate connections. The method returns true only when exactly one
        /// row changed, and false when Ler found nothing.
        /// </summary>
        public static bool Alterar(SpfRegC850 _SpfRegC850)
        {
            if (Ler(_SpfRegC850.ID) != null)
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        cmd.CommandText = @"UPDATE [dbo].[SpfRegC850]
					SET
						[dbo].[SpfRegC850].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC850].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC850].[HASH] = @p_HASH,
						[dbo].[SpfRegC850].[REG] = @p_REG,
						[dbo].[SpfRegC850].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC850].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC850].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC850].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC850].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC850].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC850].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC850].[ID] = @p_ID";

                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC850.ID;
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC850.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC850.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC850.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = (object)_SpfRegC850.REG ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.VarChar, 3).Value = (object)_SpfRegC850.CST_ICMS ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_CFOP", SqlDbType.VarChar, 4).Value = (object)_SpfRegC850.CFOP ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.ALIQ_ICMS ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_OPR ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_BC_ICMS ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (object)_SpfRegC850.VL_ICMS ?? System.DBNull.Value;
                        cmd.Parameters.Add("@p_COD_OBS", SqlDbType.VarChar, 6).Value = (object)_SpfRegC850.COD_OBS ?? System.DBNull.Value;
						
                        // ExecuteNonQuery returns the number of rows the UPDATE affected. That is
                        // 0 if the row disappeared after the Ler check.
                        int result = cmd.ExecuteNonQuery();

                        return result == 1 ? true : false;
                    }
                    catch (Exception e)
                    {
                        throw new Exception("[dbo].[SpfRegC850]DAL - Falha na alteração no banco. \n" + e.Message);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with this ID after Ler confirms that it exists. The method returns true
        /// only when exactly one row was removed.
        /// </summary>
        public static bool Excluir(long SpfRegC850ID)
        {
            if (Ler(SpfRegC850ID) != null)
            {
                using (var conn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        // Errors here are wrapped with the same message prefix pattern as in the
                        // other write methods.
                        cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC850] WHERE [dbo].[SpfRegC850].[ID] = @p_ID";
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC850ID;
                        int result = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        return result == 1 ? true : false;
                    }
                    catch (Exception e)
                    {
                        throw new Exception("[dbo].[SpfRegC850]DAL - Falha na alteração no banco. \n" + e.Message);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns all rows, or only those selected by whereOrder, as a list that is empty when
        /// nothing matches.
        /// </summary>
        public static List<SpfRegC850> LerTodos(string whereOrder = null)
        {
            List<SpfRegC850> list = new List<SpfRegC850>();
            DataSet loadData = new DataSet();

            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC850]";
                // whereOrder is appended verbatim after a single space, so it must be a complete
                // clause. For example, "WHERE ID_PAI = 5 ORDER BY LINHA" produces "SELECT * FROM
                // [dbo].[SpfRegC850] WHERE ID_PAI = 5 ORDER BY LINHA".
                if (whereOrder != null)
                    cmd.CommandText += " " + whereOrder;

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                adapter.Fill(loadData);

                cmd.Connection.Close();

                foreach (DataRow row in loadData.Tables[0].Rows)
                {
                    list.Add(ParseSpfRegC850(row));
                }

                return list;
            }
        }

        /// <summary>
        /// Counts every row in the table, with no filter.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = conn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC850]";
                // COUNT(*) yields a SQL int, which ExecuteScalar returns as an Int32, so the cast
                // to int holds.
                int result = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();
                return result;
            }
        }
    }
}
