/*
 * Maps rows of the SpfRegK280 table to SpfRegK280 objects and back, with insert, read by ID,
 * update, delete, list and count operations. ParseSpfRegK280 is the one row-to-object converter;
 * Ler and LerTodos both pass it rows from a DataSet filled by SqlDataAdapter. Alterar and Excluir
 * first call Ler, which opens its own connection, and run their statement only when the row is
 * found. The existence check and the change are therefore two separate round trips. Insert and
 * update bind the same ten column parameters and turn null strings and empty nullables into
 * DBNull.
 */
using Microsoft.Data.SqlClient;
using Configuracao = Modelo.Configuracao;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
    /// <summary>
    /// Data access for the SpfRegK280 table. Every method opens its own connection from
    /// Modelo.Configuracao.RegraNegocio.Conexao and disposes it when it returns, so no call shares a
    /// transaction with another.
    /// </summary>
    public class SpfRegK280DAL
    {
        public static SpfRegK280 ParseSpfRegK280(DataRow row)
        {
            // Nullable columns are checked with IsNull first because DBNull.ToString() yields an
            // empty string, which DateTime.Parse and decimal.Parse reject with a FormatException.
            DateTime? _DT_EST = null;
            if (!row.IsNull("DT_EST"))
                _DT_EST = DateTime.Parse(row["DT_EST"].ToString());

            decimal? _QTD_COR_POS = null;
            if (!row.IsNull("QTD_COR_POS"))
                _QTD_COR_POS = decimal.Parse(row["QTD_COR_POS"].ToString());

            decimal? _QTD_COR_NEG = null;
            if (!row.IsNull("QTD_COR_NEG"))
                _QTD_COR_NEG = decimal.Parse(row["QTD_COR_NEG"].ToString());

            // The long and string columns are read without a null check. A DBNull in ID, ID_PAI,
            // LINHA or HASH becomes an empty string, and long.Parse throws. A DBNull in REG,
            // COD_ITEM, IND_EST or COD_PART comes back as an empty string rather than null.
            SpfRegK280 ret = new SpfRegK280
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                DT_EST = _DT_EST,
                COD_ITEM = row["COD_ITEM"].ToString(),
                QTD_COR_POS = _QTD_COR_POS,
                QTD_COR_NEG = _QTD_COR_NEG,
                IND_EST = row["IND_EST"].ToString(),
                COD_PART = row["COD_PART"].ToString(),
            };
            return ret;
        }

        /// <summary>
        /// Inserts every column except ID and returns the ID the database generated for the new
        /// row; the ID on the passed object is not read and is not set.
        /// </summary>
        public static long Incluir(SpfRegK280 _SpfRegK280)
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    try
                    {
                        // The batch ends with SELECT CONVERT(bigint, scope_identity()) so that
                        // ExecuteScalar returns this insert's identity as a bigint; scope_identity
                        // on its own returns numeric, which would not unbox to long.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegK280]
					(
						[dbo].[SpfRegK280].[ID_PAI],
						[dbo].[SpfRegK280].[LINHA],
						[dbo].[SpfRegK280].[HASH],
						[dbo].[SpfRegK280].[REG],
						[dbo].[SpfRegK280].[DT_EST],
						[dbo].[SpfRegK280].[COD_ITEM],
						[dbo].[SpfRegK280].[QTD_COR_POS],
						[dbo].[SpfRegK280].[QTD_COR_NEG],
						[dbo].[SpfRegK280].[IND_EST],
						[dbo].[SpfRegK280].[COD_PART]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_EST,
						@p_COD_ITEM,
						@p_QTD_COR_POS,
						@p_QTD_COR_NEG,
						@p_IND_EST,
						@p_COD_PART
					);
					SELECT CONVERT(bigint, scope_identity())";

                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK280.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK280.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK280.HASH;
                        // The (Object) cast gives both branches of the conditional a common type.
                        // A null string is stored as SQL NULL, while an empty string is sent as it
                        // is.
                        cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegK280.REG != null) ? _SpfRegK280.REG : (Object)DBNull.Value;
                        // For nullable value types, a missing value (HasValue false) is sent as
                        // DBNull; otherwise the value itself is bound.
                        cmd.Parameters.Add("@p_DT_EST", SqlDbType.Date).Value = (!_SpfRegK280.DT_EST.HasValue) ? DBNull.Value : _SpfRegK280.DT_EST;
                        cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.Char, 60).Value = (_SpfRegK280.COD_ITEM != null) ? _SpfRegK280.COD_ITEM : (Object)DBNull.Value;
                        cmd.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (!_SpfRegK280.QTD_COR_POS.HasValue) ? DBNull.Value : _SpfRegK280.QTD_COR_POS;
                        cmd.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (!_SpfRegK280.QTD_COR_NEG.HasValue) ? DBNull.Value : _SpfRegK280.QTD_COR_NEG;
                        cmd.Parameters.Add("@p_IND_EST", SqlDbType.Char, 1).Value = (_SpfRegK280.IND_EST != null) ? _SpfRegK280.IND_EST : (Object)DBNull.Value;
                        cmd.Parameters.Add("@p_COD_PART", SqlDbType.Char, 60).Value = (_SpfRegK280.COD_PART != null) ? _SpfRegK280.COD_PART : (Object)DBNull.Value;

                        object objRet = cmd.ExecuteScalar();

                        // The direct unboxing cast works only because the query converts the
                        // identity to bigint.
                        return (long)objRet;
                    }
                    catch (System.Exception e)
                    {
                        // Any failure, including a failed cast, is rethrown as a plain Exception.
                        // Its text carries the table name and e.Message, and the original
                        // exception object is not attached.
                        throw new Exception("[dbo].[SpfRegK280]DAL - Falha na inclusão no banco. \n" + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row whose ID matches, parsed by ParseSpfRegK280, or null when no row exists;
        /// TOP 1 limits the read to at most one row.
        /// </summary>
        public static SpfRegK280 Ler(long SpfRegK280ID)
        {
            SpfRegK280 ret = new SpfRegK280();
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();

                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegK280] WHERE [dbo].[SpfRegK280].[ID] = @p_ID";

                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK280ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    // Closing here before parsing does no harm: the using blocks also dispose the
                    // connection on every return path.
                    cmd.Connection.Close();
                    if (ds.Tables[0].Rows.Count == 0)
                        return null;

                    ret = ParseSpfRegK280(ds.Tables[0].Rows[0]);

                    return ret;
                }
            }
        }

        /// <summary>
        /// Updates every column of the row identified by _SpfRegK280.ID. It returns false without
        /// running the UPDATE when Ler finds no such row, and returns true only when exactly one
        /// row was affected.
        /// </summary>
        public static bool Alterar(SpfRegK280 _SpfRegK280)
        {
            if (SpfRegK280DAL.Ler(_SpfRegK280.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegK280]
					SET
						[dbo].[SpfRegK280].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegK280].[LINHA] = @p_LINHA,
						[dbo].[SpfRegK280].[HASH] = @p_HASH,
						[dbo].[SpfRegK280].[REG] = @p_REG,
						[dbo].[SpfRegK280].[DT_EST] = @p_DT_EST,
						[dbo].[SpfRegK280].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfRegK280].[QTD_COR_POS] = @p_QTD_COR_POS,
						[dbo].[SpfRegK280].[QTD_COR_NEG] = @p_QTD_COR_NEG,
						[dbo].[SpfRegK280].[IND_EST] = @p_IND_EST,
						[dbo].[SpfRegK280].[COD_PART] = @p_COD_PART
					WHERE [dbo].[SpfRegK280].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegK280.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegK280.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegK280.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegK280.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.Char, 4).Value = (_SpfRegK280.REG != null) ? _SpfRegK280.REG : (Object)DBNull.Value;
                            cmd.Parameters.Add("@p_DT_EST", SqlDbType.Date).Value = (!_SpfRegK280.DT_EST.HasValue) ? DBNull.Value : _SpfRegK280.DT_EST;
                            cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.Char, 60).Value = (_SpfRegK280.COD_ITEM != null) ? _SpfRegK280.COD_ITEM : (Object)DBNull.Value;
                            cmd.Parameters.Add("@p_QTD_COR_POS", SqlDbType.Decimal).Value = (!_SpfRegK280.QTD_COR_POS.HasValue) ? DBNull.Value : _SpfRegK280.QTD_COR_POS;
                            cmd.Parameters.Add("@p_QTD_COR_NEG", SqlDbType.Decimal).Value = (!_SpfRegK280.QTD_COR_NEG.HasValue) ? DBNull.Value : _SpfRegK280.QTD_COR_NEG;
                            cmd.Parameters.Add("@p_IND_EST", SqlDbType.Char, 1).Value = (_SpfRegK280.IND_EST != null) ? _SpfRegK280.IND_EST : (Object)DBNull.Value;
                            cmd.Parameters.Add("@p_COD_PART", SqlDbType.Char, 60).Value = (_SpfRegK280.COD_PART != null) ? _SpfRegK280.COD_PART : (Object)DBNull.Value;

                            int qtdLinhasAfetadas = cmd.ExecuteNonQuery();

                            // If the row is deleted between the Ler check and this statement, 0
                            // rows are affected and the result is false.
                            return ((qtdLinhasAfetadas == 1) ? true : false);
                        }
                        catch (System.Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegK280]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Deletes the row with the given ID in the same way as Alterar: false when Ler finds
        /// nothing or when the DELETE affects any row count other than one.
        /// </summary>
        public static bool Excluir(long SpfRegK280ID)
        {
            if (SpfRegK280DAL.Ler(SpfRegK280ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = cn;
                        cmd.Connection.Open();

                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegK280] WHERE [dbo].[SpfRegK280].[ID] = @p_ID";

                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegK280ID;

                            int qtdLinhasAfetadas = cmd.ExecuteNonQuery();

                            cmd.Connection.Close();

                            return ((qtdLinhasAfetadas == 1) ? true : false);
                        }
                        catch (System.Exception e)
                        {
                            throw new Exception("[dbo].[SpfRegK280]DAL - Falha na alteração no banco. \n" + e.Message);
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Loads all rows, optionally filtered or ordered by whereOrder. That text is appended as
        /// it stands after a single space, so it must be a complete SQL tail such as "WHERE ID_PAI
        /// = 7 ORDER BY LINHA". With null it returns the whole table, and an empty result gives an
        /// empty list rather than null.
        /// </summary>
        public static List<SpfRegK280> LerTodos(string whereOrder = null)
        {
            List<SpfRegK280> ret = new List<SpfRegK280>();
            DataSet ds = new DataSet();

            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfRegK280]";

                    if (whereOrder != null)
                        cmd.CommandText = cmd.CommandText + " " + whereOrder;

                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);

                    cmd.Connection.Close();
                    foreach (DataRow item in ds.Tables[0].Rows)
                    {
                        ret.Add(ParseSpfRegK280(item));
                    }
                    return ret;
                }
            }
        }

        /// <summary>
        /// Counts all rows in the table; COUNT(*) yields an SQL int, so the scalar is cast to int
        /// and not to long.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegK280]";

                    int ret = (int)cmd.ExecuteScalar();

                    cmd.Connection.Close();

                    return ret;
                }
            }
        }
    }

}
