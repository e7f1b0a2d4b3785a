/*
 * Maps rows of the [dbo].[SpfRegD696] table to SpfRegD696 objects and back, with static methods to
 * insert, read one, update, delete, list and count. Each method opens its own SqlConnection from
 * RegraNegocio.Conexao, so the connection string is the only state they share. ParseSpfRegD696 is
 * the one row-to-object converter, used by Ler and by LerTodos. Alterar and Excluir first call Ler
 * to check that the ID exists, so each costs two round trips and returns false without writing
 * when the ID is not found. Incluir returns the ID the database assigns.
 */
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Has no fields, and all members are static, so callers never create an instance.
    /// </summary>
    public class SpfRegD696DAL
    {
        #region metodos publicos (Parse no Dataset)
        /// <summary>
        /// Cria objeto baseado na linha de referencia passada
        /// </summary>
        /// <param name="row">linha do dataset de referencia</param>
        /// <returns>objeto</returns>
        public static SpfRegD696 ParseSpfRegD696(DataRow row)
        {
            // Each nullable decimal is checked with IsNull before parsing, so a NULL column stays
            // null instead of reaching Decimal.Parse. For example, ALIQ_ICMS NULL gives null, and
            // a stored 18.00 is turned into text and parsed back to 18.00m.
            decimal? ALIQ_ICMS = null;
            if (!row.IsNull("ALIQ_ICMS")) { ALIQ_ICMS = Decimal.Parse(row["ALIQ_ICMS"].ToString()); };
            decimal? VL_OPR = null;
            if (!row.IsNull("VL_OPR")) { VL_OPR = Decimal.Parse(row["VL_OPR"].ToString()); };
            decimal? VL_BC_ICMS = null;
            if (!row.IsNull("VL_BC_ICMS")) { VL_BC_ICMS = Decimal.Parse(row["VL_BC_ICMS"].ToString()); };
            decimal? VL_ICMS = null;
            if (!row.IsNull("VL_ICMS")) { VL_ICMS = Decimal.Parse(row["VL_ICMS"].ToString()); };
            decimal? VL_BC_ICMS_ST = null;
            if (!row.IsNull("VL_BC_ICMS_ST")) { VL_BC_ICMS_ST = Decimal.Parse(row["VL_BC_ICMS_ST"].ToString()); };
            decimal? VL_ICMS_ST = null;
            if (!row.IsNull("VL_ICMS_ST")) { VL_ICMS_ST = Decimal.Parse(row["VL_ICMS_ST"].ToString()); };
            decimal? VL_RED_BC = null;
            if (!row.IsNull("VL_RED_BC")) { VL_RED_BC = Decimal.Parse(row["VL_RED_BC"].ToString()); };
            // The four long columns are parsed with no null check. If ID, ID_PAI, LINHA or HASH is
            // NULL, ToString gives an empty string and Int64.Parse throws FormatException. The
            // text columns are not checked either, so a NULL REG, CST_ICMS, CFOP or COD_OBS comes
            // back as an empty string, not null. An object read this way and passed to Alterar
            // then writes empty text where NULL was.
            SpfRegD696 _SpfRegD696 = new SpfRegD696
            {
                ID = Int64.Parse(row["ID"].ToString()),
                ID_PAI = Int64.Parse(row["ID_PAI"].ToString()),
                LINHA = Int64.Parse(row["LINHA"].ToString()),
                HASH = Int64.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),
                ALIQ_ICMS = ALIQ_ICMS,
                VL_OPR = VL_OPR,
                VL_BC_ICMS = VL_BC_ICMS,
                VL_ICMS = VL_ICMS,
                VL_BC_ICMS_ST = VL_BC_ICMS_ST,
                VL_ICMS_ST = VL_ICMS_ST,
                VL_RED_BC = VL_RED_BC,
                COD_OBS = row["COD_OBS"].ToString()
            };
            // A new object is built on each call and holds plain values copied out of the row.
            return _SpfRegD696;
        }
        #endregion

        #region Incluir
        /// <summary>
        /// Inclui informacoes no banco de dados
        /// </summary>
        /// <param name="_SpfRegD696">Objeto SpedFiscal</param>
        /// <returns>retorna o ID da nova linha incluida</returns>
        public static long Incluir(SpfRegD696 _SpfRegD696)
        {
            // Each call gets its own connection. The using blocks dispose the command and the
            // connection even when an exception leaves the method.
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    // The connection is opened before the try, so a failure to connect is not
                    // wrapped by the catch below and reaches the caller as thrown by SqlClient.
                    cm.Connection.Open();

                    try
                    {
                             // The INSERT and the SELECT run as one batch on the same connection.
                             // ID is left out of the column list, so the database assigns it.
                             // SCOPE_IDENTITY gives the identity created by this INSERT in this
                             // scope. CONVERT to bigint makes the returned value an Int64, so the
                             // cast after ExecuteScalar can unbox it directly.
                             cm.CommandText = @"INSERT INTO [dbo].[SpfRegD696]
					(
						[dbo].[SpfRegD696].[ID_PAI],
						[dbo].[SpfRegD696].[LINHA],
						[dbo].[SpfRegD696].[HASH],
						[dbo].[SpfRegD696].[REG],
						[dbo].[SpfRegD696].[CST_ICMS],
						[dbo].[SpfRegD696].[CFOP],
						[dbo].[SpfRegD696].[ALIQ_ICMS],
						[dbo].[SpfRegD696].[VL_OPR],
						[dbo].[SpfRegD696].[VL_BC_ICMS],
						[dbo].[SpfRegD696].[VL_ICMS],
						[dbo].[SpfRegD696].[VL_BC_ICMS_ST],
						[dbo].[SpfRegD696].[VL_ICMS_ST],
						[dbo].[SpfRegD696].[VL_RED_BC],
						[dbo].[SpfRegD696].[COD_OBS]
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
						@p_VL_BC_ICMS_ST,
						@p_VL_ICMS_ST,
						@p_VL_RED_BC,
						@p_COD_OBS
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD696.ID_PAI;
                        cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD696.LINHA;
                        cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD696.HASH;
                        // Null strings are sent as DBNull.Value, because a parameter whose Value
                        // is plain null counts as not supplied rather than as SQL NULL. The cast
                        // to object gives both branches of the conditional one type.
                        cm.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegD696.REG != null) ? (object)_SpfRegD696.REG : DBNull.Value;
                        cm.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar, 3).Value = (_SpfRegD696.CST_ICMS != null) ? (object)_SpfRegD696.CST_ICMS : DBNull.Value;
                        cm.Parameters.Add("@p_CFOP", SqlDbType.NChar, 4).Value = (_SpfRegD696.CFOP != null) ? (object)_SpfRegD696.CFOP : DBNull.Value;
                        // An empty nullable decimal is sent as DBNull.Value, and a set one is sent
                        // as its boxed decimal. No precision or scale is set on these parameters.
                        cm.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.ALIQ_ICMS != null) ? (object)_SpfRegD696.ALIQ_ICMS : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegD696.VL_OPR != null) ? (object)_SpfRegD696.VL_OPR : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.VL_BC_ICMS != null) ? (object)_SpfRegD696.VL_BC_ICMS : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.VL_ICMS != null) ? (object)_SpfRegD696.VL_ICMS : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD696.VL_BC_ICMS_ST != null) ? (object)_SpfRegD696.VL_BC_ICMS_ST : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD696.VL_ICMS_ST != null) ? (object)_SpfRegD696.VL_ICMS_ST : DBNull.Value; ;
                        cm.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegD696.VL_RED_BC != null) ? (object)_SpfRegD696.VL_RED_BC : DBNull.Value; ;
                        cm.Parameters.Add("@p_COD_OBS", SqlDbType.NChar, 6).Value = (_SpfRegD696.COD_OBS != null) ? (object)_SpfRegD696.COD_OBS : DBNull.Value;


                        // The INSERT returns no rows, so ExecuteScalar yields the first column of
                        // the SELECT, which is the new ID.
                        Object result = cm.ExecuteScalar();
                        return (Int64)result;
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the try, including the Int64 cast, is rethrown as a
                        // plain Exception. Its message holds the table name followed by the
                        // original message.
                        throw new Exception("[dbo].[SpfRegD696]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }
        #endregion

        #region Ler
        /// <summary>
        /// Le um unico item baseado no ID passado
        /// </summary>
        ///<param name="SpfRegD696ID">Codigo do item de busca</param>
        /// <returns>Objeto com informacao procurada</returns>
        public static SpfRegD696 Ler(long SpfRegD696ID)
        {
            SpfRegD696 _SpfRegD696 = new SpfRegD696();
            DataSet _DataSet = new DataSet();
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();

                    // ID is matched exactly. TOP 1 keeps at most one row in the result even if the
                    // filter matched more.
                    cm.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegD696] WHERE [dbo].[SpfRegD696].[ID] = @p_ID";
                    cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD696ID;

                    // The adapter fills a single table into the DataSet. Fill leaves an already
                    // open connection open, so it is closed by hand on the next lines.
                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(_DataSet);
                    cm.Connection.Close();
                    // No matching row gives null. Alterar and Excluir read this null as "ID not
                    // found".
                    if (_DataSet.Tables[0].Rows.Count == 0)
                        return null;
                    _SpfRegD696 = ParseSpfRegD696(_DataSet.Tables[0].Rows[0]);
                    return _SpfRegD696;
                }
            }
        }
        #endregion

        #region Alterar
        /// <summary>
        /// Altera no banco o registro com os dados passados
        /// </summary>
        /// <param name="_SpfRegD696">Objeto SpedFiscal</param>
        /// <returns>TRUE se OK</returns>
        public static bool Alterar(SpfRegD696 _SpfRegD696)
        {
            // Checks that the ID exists, using a separate connection. A missing ID skips the
            // update and falls through to return false.
            if (Ler(_SpfRegD696.ID) != null)
            {
                using (var cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.Connection.Open();

                        try
                        {
                            cm.CommandText = @"UPDATE [dbo].[SpfRegD696]
					SET
						[dbo].[SpfRegD696].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD696].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD696].[HASH] = @p_HASH,
						[dbo].[SpfRegD696].[REG] = @p_REG,
						[dbo].[SpfRegD696].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegD696].[CFOP] = @p_CFOP,
						[dbo].[SpfRegD696].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegD696].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegD696].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD696].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD696].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegD696].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegD696].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegD696].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegD696].[ID] = @p_ID";

                            // ID is used only in the WHERE clause. Every other column is
                            // overwritten with the object's values, and null members become NULL.
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD696.ID;
                            cm.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD696.ID_PAI;
                            cm.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD696.LINHA;
                            cm.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD696.HASH;
                            cm.Parameters.Add("@p_REG", SqlDbType.NChar, 4).Value = (_SpfRegD696.REG != null) ? (object)_SpfRegD696.REG : DBNull.Value;
                            cm.Parameters.Add("@p_CST_ICMS", SqlDbType.NChar, 3).Value = (_SpfRegD696.CST_ICMS != null) ? (object)_SpfRegD696.CST_ICMS : DBNull.Value;
                            cm.Parameters.Add("@p_CFOP", SqlDbType.NChar, 4).Value = (_SpfRegD696.CFOP != null) ? (object)_SpfRegD696.CFOP : DBNull.Value;
                            cm.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.ALIQ_ICMS != null) ? (object)_SpfRegD696.ALIQ_ICMS : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = (_SpfRegD696.VL_OPR != null) ? (object)_SpfRegD696.VL_OPR : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.VL_BC_ICMS != null) ? (object)_SpfRegD696.VL_BC_ICMS : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (_SpfRegD696.VL_ICMS != null) ? (object)_SpfRegD696.VL_ICMS : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD696.VL_BC_ICMS_ST != null) ? (object)_SpfRegD696.VL_BC_ICMS_ST : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = (_SpfRegD696.VL_ICMS_ST != null) ? (object)_SpfRegD696.VL_ICMS_ST : DBNull.Value; ;
                            cm.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = (_SpfRegD696.VL_RED_BC != null) ? (object)_SpfRegD696.VL_RED_BC : DBNull.Value; ;
                            cm.Parameters.Add("@p_COD_OBS", SqlDbType.NChar, 6).Value = (_SpfRegD696.COD_OBS != null) ? (object)_SpfRegD696.COD_OBS : DBNull.Value;

                            // ExecuteNonQuery gives the number of rows affected. Only exactly one
                            // counts as success. Zero, for example when the row is gone by the
                            // time the UPDATE runs, gives false.
                            int i = cm.ExecuteNonQuery();
                            if (i == 1) { return true; } else { return false; };
                        }
                        catch (Exception ex)
                        {
                            throw new Exception("[dbo].[SpfRegD696]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row for the ID.
            return false;
        }
        #endregion

        #region Excluir
        /// <summary>
        /// Exclui do banco o registro baseado no ID passado
        /// </summary>
        ///<param name="SpfRegD696ID">Codigo do item de busca</param>
        /// <returns>TRUE se OK</returns>
        public static bool Excluir(long SpfRegD696ID)
        {
            // Same existence check as in Alterar. A missing ID returns false without running the
            // DELETE.
            if (Ler(SpfRegD696ID) != null)
            {
                using (var cn = new SqlConnection(RegraNegocio.Conexao))
                {
                    using (var cm = new SqlCommand())
                    {
                        cm.Connection = cn;
                        cm.Connection.Open();

                        try
                        {
                            cm.CommandText = @"DELETE FROM [dbo].[SpfRegD696] WHERE [dbo].[SpfRegD696].[ID] = @p_ID";
                            cm.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD696ID;

                            // True only when exactly one row was removed. The connection is closed
                            // before returning, and the using blocks dispose it as well.
                            int i = cm.ExecuteNonQuery();
                            cm.Connection.Close();
                            if (i == 1) { return true; } else { return false; };
                        }
                        catch (Exception ex)
                        {
                            // Failures inside the try are wrapped the same way as in Incluir, with
                            // the table name before the original message.
                            throw new Exception("[dbo].[SpfRegD696]DAL - Falha na alteração no banco. \n" + ex.Message);
                        }
                    }
                }
            }
            // Reached only when Ler found no row for the ID.
            return false;
        }
        #endregion

        #region Ler Todos
        /// <summary>
        /// Le o que esta no banco e coloca em uma lista
        /// </summary>
        /// <returns>Lista com o que esta no banco</returns>
        public static List<SpfRegD696> LerTodos(String whereOrder = null)
        {
            // An empty table, or a filter that matches nothing, gives an empty list, not null.
            List<SpfRegD696> _LisSpfRegD696 = new List<SpfRegD696>();
            DataSet _DataSet = new DataSet();
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();

                    cm.CommandText = @"SELECT * FROM [dbo].[SpfRegD696]";
                    // whereOrder is appended as text after a single space, so it must be a whole
                    // SQL clause, such as "WHERE ID_PAI = 10 ORDER BY LINHA". Without it, every
                    // row is returned in no set order.
                    if (whereOrder != null) cm.CommandText += " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cm);
                    da.Fill(_DataSet);
                    cm.Connection.Close();
                    foreach (DataRow dr in _DataSet.Tables[0].Rows)
                    {
                        // Each row goes through ParseSpfRegD696, so a single row with a NULL key
                        // column makes the whole call throw.
                        _LisSpfRegD696.Add(ParseSpfRegD696(dr));
                    }
                    return _LisSpfRegD696;
                }
            }
        }
        #endregion

        #region Ler Todos (COUNT)
        /// <summary>
        /// Le o que esta no banco e retorna a quantidade de linhas contidas no banco
        /// </summary>
        /// <returns>Quantidade de linhas no banco</returns>
        public static int LerCount()
        {
            using (var cn = new SqlConnection(RegraNegocio.Conexao))
            {
                using (var cm = new SqlCommand())
                {
                    cm.Connection = cn;
                    cm.Connection.Open();

                    // SQL Server returns COUNT(*) as int, which arrives as Int32, so the direct
                    // cast below unboxes it. An empty table gives 0.
                    cm.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD696]";

                    int count = (int)cm.ExecuteScalar();
                    cm.Connection.Close();
                    return count;
                }
            }
        }
        #endregion
    }
}
