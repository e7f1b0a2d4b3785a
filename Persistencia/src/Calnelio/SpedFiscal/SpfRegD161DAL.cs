/*
 * Moves rows of table [dbo].[SpfRegD161] to and from SpfRegD161 objects: insert, read by ID,
 * update, delete, read all and count. Every method is static, opens its own SqlConnection from
 * RegraNegocio.Conexao and disposes it through using, so calls share no state. Reads fill a
 * DataSet and turn each row into an object through ParseSpfRegD161. Alterar and Excluir first call
 * Ler on a separate connection to confirm the row exists, and return false without touching the
 * table when it does not.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD161DAL
    {
        /// <summary>
        /// Builds an object from a row whose columns are named as in the table. The four numeric
        /// columns go through ToString and long.Parse, so a NULL in any of them becomes an empty
        /// string and long.Parse throws a FormatException.
        /// </summary>
        public static SpfRegD161 ParseSpfRegD161(DataRow row)
        {
            SpfRegD161 m_cl = new SpfRegD161();
            m_cl.ID = long.Parse(row["ID"].ToString());
            m_cl.ID_PAI = long.Parse(row["ID_PAI"].ToString());
            m_cl.LINHA = long.Parse(row["LINHA"].ToString());
            m_cl.HASH = long.Parse(row["HASH"].ToString());
            // A NULL text column reads as an empty string, since DBNull.ToString returns "", so a
            // null string saved by Incluir comes back as "" rather than null.
            m_cl.REG = row["REG"].ToString();
            m_cl.IND_CARGA = row["IND_CARGA"].ToString();
            m_cl.CNPJ_CPF_COL = row["CNPJ_CPF_COL"].ToString();
            m_cl.IE_COL = row["IE_COL"].ToString();
            m_cl.COD_MUN_COL = row["COD_MUN_COL"].ToString();
            m_cl.CNPJ_CPF_ENTG = row["CNPJ_CPF_ENTG"].ToString();
            m_cl.IE_ENTG = row["IE_ENTG"].ToString();
            m_cl.COD_MUN_ENTG = row["COD_MUN_ENTG"].ToString();
            return m_cl;
        }

        /// <summary>
        /// Inserts every column except ID, which the table assigns, and returns that new ID.
        /// Failures after the connection opens are rethrown as a plain Exception whose message is a
        /// prefix plus the original message text. Errors from Open itself escape unwrapped, because
        /// Open is called before the try.
        /// </summary>
        public static long Incluir(SpfRegD161 _SpfRegD161)
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                try
                {
                    // scope_identity returns a numeric value, so the trailing SELECT converts it
                    // to bigint. ExecuteScalar then returns a boxed long and the unboxing cast to
                    // long below succeeds. Without CONVERT the boxed value would be a decimal and
                    // that cast would throw.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD161]
					(
						[dbo].[SpfRegD161].[ID_PAI],
						[dbo].[SpfRegD161].[LINHA],
						[dbo].[SpfRegD161].[HASH],
						[dbo].[SpfRegD161].[REG],
						[dbo].[SpfRegD161].[IND_CARGA],
						[dbo].[SpfRegD161].[CNPJ_CPF_COL],
						[dbo].[SpfRegD161].[IE_COL],
						[dbo].[SpfRegD161].[COD_MUN_COL],
						[dbo].[SpfRegD161].[CNPJ_CPF_ENTG],
						[dbo].[SpfRegD161].[IE_ENTG],
						[dbo].[SpfRegD161].[COD_MUN_ENTG]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_IND_CARGA,
						@p_CNPJ_CPF_COL,
						@p_IE_COL,
						@p_COD_MUN_COL,
						@p_CNPJ_CPF_ENTG,
						@p_IE_ENTG,
						@p_COD_MUN_ENTG
					);
					SELECT CONVERT(bigint, scope_identity())";

                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD161.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD161.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD161.HASH;
                    // A SqlParameter whose Value is null counts as not supplied and the command
                    // fails, so each null string is swapped for DBNull.Value to store NULL
                    // instead.
                    cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegD161.REG != null) ? _SpfRegD161.REG : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_IND_CARGA", SqlDbType.NVarChar, 1).Value = (_SpfRegD161.IND_CARGA != null) ? _SpfRegD161.IND_CARGA : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_CNPJ_CPF_COL", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.CNPJ_CPF_COL != null) ? _SpfRegD161.CNPJ_CPF_COL : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_IE_COL", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.IE_COL != null) ? _SpfRegD161.IE_COL : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_COD_MUN_COL", SqlDbType.NVarChar, 7).Value = (_SpfRegD161.COD_MUN_COL != null) ? _SpfRegD161.COD_MUN_COL : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_CNPJ_CPF_ENTG", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.CNPJ_CPF_ENTG != null) ? _SpfRegD161.CNPJ_CPF_ENTG : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_IE_ENTG", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.IE_ENTG != null) ? _SpfRegD161.IE_ENTG : (object)DBNull.Value;
                    cmd.Parameters.Add("@p_COD_MUN_ENTG", SqlDbType.NVarChar, 7).Value = (_SpfRegD161.COD_MUN_ENTG != null) ? _SpfRegD161.COD_MUN_ENTG : (object)DBNull.Value;

                    var _ID = cmd.ExecuteScalar();
                    return (long)_ID;
                }
                catch (System.Exception e)
                {
                    throw new System.Exception("[dbo].[SpfRegD161]DAL - Falha na inclusão no banco. \n" + e.Message);
                }
            }
        }

        /// <summary>
        /// Returns the row with this ID, or null when no such row exists; TOP 1 limits the result
        /// to a single row.
        /// </summary>
        public static SpfRegD161 Ler(long SpfRegD161ID)
        {
            SpfRegD161 m_cl = new SpfRegD161();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD161] WHERE [dbo].[SpfRegD161].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD161ID;
                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(ds);
                cmd.Connection.Close();

                // The SELECT always yields one result table, so Tables[0] exists even when it
                // holds no rows.
                if (ds.Tables[0].Rows.Count == 0) return null;
                m_cl = ParseSpfRegD161(ds.Tables[0].Rows[0]);
                return m_cl;
            }
        }

        /// <summary>
        /// Updates every column of the row that matches the object's ID and returns true only when
        /// exactly one row changed. It returns false when Ler finds no such row. It also returns
        /// false when the row disappears between that check and the UPDATE, because the UPDATE then
        /// affects zero rows.
        /// </summary>
        public static bool Alterar(SpfRegD161 _SpfRegD161)
        {
            if (SpfRegD161DAL.Ler(_SpfRegD161.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    try
                    {
                        cmd.CommandText = @"UPDATE [dbo].[SpfRegD161]
					SET
						[dbo].[SpfRegD161].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD161].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD161].[HASH] = @p_HASH,
						[dbo].[SpfRegD161].[REG] = @p_REG,
						[dbo].[SpfRegD161].[IND_CARGA] = @p_IND_CARGA,
						[dbo].[SpfRegD161].[CNPJ_CPF_COL] = @p_CNPJ_CPF_COL,
						[dbo].[SpfRegD161].[IE_COL] = @p_IE_COL,
						[dbo].[SpfRegD161].[COD_MUN_COL] = @p_COD_MUN_COL,
						[dbo].[SpfRegD161].[CNPJ_CPF_ENTG] = @p_CNPJ_CPF_ENTG,
						[dbo].[SpfRegD161].[IE_ENTG] = @p_IE_ENTG,
						[dbo].[SpfRegD161].[COD_MUN_ENTG] = @p_COD_MUN_ENTG
					WHERE [dbo].[SpfRegD161].[ID] = @p_ID";
                        // @p_ID appears only in the WHERE clause, so this method never changes the
                        // ID itself.
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD161.ID;
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD161.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD161.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD161.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = (_SpfRegD161.REG != null) ? _SpfRegD161.REG : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IND_CARGA", SqlDbType.NVarChar, 1).Value = (_SpfRegD161.IND_CARGA != null) ? _SpfRegD161.IND_CARGA : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_CNPJ_CPF_COL", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.CNPJ_CPF_COL != null) ? _SpfRegD161.CNPJ_CPF_COL : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IE_COL", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.IE_COL != null) ? _SpfRegD161.IE_COL : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_MUN_COL", SqlDbType.NVarChar, 7).Value = (_SpfRegD161.COD_MUN_COL != null) ? _SpfRegD161.COD_MUN_COL : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_CNPJ_CPF_ENTG", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.CNPJ_CPF_ENTG != null) ? _SpfRegD161.CNPJ_CPF_ENTG : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_IE_ENTG", SqlDbType.NVarChar, 14).Value = (_SpfRegD161.IE_ENTG != null) ? _SpfRegD161.IE_ENTG : (object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_MUN_ENTG", SqlDbType.NVarChar, 7).Value = (_SpfRegD161.COD_MUN_ENTG != null) ? _SpfRegD161.COD_MUN_ENTG : (object)DBNull.Value;

                        int ret = cmd.ExecuteNonQuery();
                        return (ret == 1) ? true : false;
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("[dbo].[SpfRegD161]DAL - Falha na alteração no banco. \n" + e.Message);
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the row with this ID using the same check-then-act pattern as Alterar. It
        /// returns false when Ler finds nothing, and otherwise returns true only when the DELETE
        /// removes exactly one row. Failures inside the try are rethrown the same way as in
        /// Alterar.
        /// </summary>
        public static bool Excluir(long SpfRegD161ID)
        {
            if (SpfRegD161DAL.Ler(SpfRegD161ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    try
                    {
                        cmd.CommandText = @"DELETE FROM [dbo].[SpfRegD161] WHERE [dbo].[SpfRegD161].[ID] = @p_ID";
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD161ID;

                        int ret = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();

                        return (ret == 1) ? true : false;
                    }
                    catch (System.Exception e)
                    {
                        throw new System.Exception("[dbo].[SpfRegD161]DAL - Falha na alteração no banco. \n" + e.Message);
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns every row as an object, or an empty list when the table is empty. whereOrder is
        /// appended verbatim after one space, so it must be a complete SQL clause. For example,
        /// "WHERE ID_PAI = 5 ORDER BY LINHA" produces SELECT * FROM [dbo].[SpfRegD161] WHERE ID_PAI
        /// = 5 ORDER BY LINHA. A null whereOrder leaves the query unfiltered and unordered.
        /// </summary>
        public static List<SpfRegD161> LerTodos(string whereOrder = null)
        {
            List<SpfRegD161> list = new List<SpfRegD161>();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();

                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD161]";

                if (whereOrder != null)
                    cmd.CommandText += " " + whereOrder;

                SqlDataAdapter adpt = new SqlDataAdapter(cmd);
                adpt.Fill(ds);
                cmd.Connection.Close();

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    list.Add(ParseSpfRegD161(dr));
                }

                return list;
            }
        }

        /// <summary>
        /// Returns the total number of rows in the table with no filter. SQL Server's COUNT(*)
        /// yields an int, so the boxed scalar unboxes to int directly.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD161]";
                int cnt = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();
                return cnt;
            }
        }
    }
}
