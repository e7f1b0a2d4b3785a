/*
 * Reads and writes rows of dbo.SpfRegD101 as SpfRegD101 objects through SqlClient. Each static
 * method opens its own connection from Modelo.Configuracao.RegraNegocio.Conexao and disposes it
 * through using blocks. Ler and LerTodos fill a DataSet and turn each row into an object with
 * ParseSpfRegD101. Alterar and Excluir first call Ler to confirm the ID exists, so each makes two
 * round trips and returns false without writing when the row is absent. Incluir ignores the
 * object's ID and returns the identity the database assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using Modelo;
using Persistencia;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Win32;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegD101DAL
    {
        /// <summary>
        /// Builds an object by parsing each column's string form. ID, ID_PAI, LINHA and HASH must
        /// be non-null, because DBNull turns into an empty string and long.Parse throws on it. A
        /// null REG comes back as an empty string, not null.
        /// </summary>
        public static SpfRegD101 ParseSpfRegD101(DataRow row)
        {
            // Each amount column is checked with IsNull first so a database NULL stays null.
            // decimal.Parse reads text that decimal.ToString wrote under the same current culture,
            // so the value round-trips.
            var retorno = new SpfRegD101
            {
                ID = long.Parse(row["ID"].ToString()),
				ID_PAI = long.Parse(row["ID_PAI"].ToString()),
				LINHA = long.Parse(row["LINHA"].ToString()),
				HASH = long.Parse(row["HASH"].ToString()),
				REG = row["REG"].ToString(),
#pragma warning disable CS8601
				VL_FCP_UF_DEST = row.IsNull("VL_FCP_UF_DEST") ? null : decimal.Parse(row["VL_FCP_UF_DEST"].ToString()),
#pragma warning restore CS8601
#pragma warning disable CS8601
				VL_ICMS_UF_DEST = row.IsNull("VL_ICMS_UF_DEST") ? null : decimal.Parse(row["VL_ICMS_UF_DEST"].ToString()),
#pragma warning restore CS8601
#pragma warning disable CS8601
				VL_ICMS_UF_REM = row.IsNull("VL_ICMS_UF_REM") ? null : decimal.Parse(row["VL_ICMS_UF_REM"].ToString()),
#pragma warning restore CS8601
			};

			return retorno;
        }

        public static long Incluir(SpfRegD101 _SpfRegD101)
        {
            using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand _SqlCommand = new SqlCommand())
                {
                    _SqlCommand.Connection = _Conexao;
                    // Open sits outside the try, so a connection failure propagates as the
                    // original exception and not as the wrapped message in the catch.
                    _SqlCommand.Connection.Open();

                    try
                    {

                        // ID is left out so the database generates it. scope_identity returns this
                        // batch's identity as a decimal, and the CONVERT to bigint lets the (long)
                        // unboxing cast below succeed; unboxing a boxed decimal to long would
                        // throw InvalidCastException.
                        _SqlCommand.CommandText =
                            @"INSERT INTO [dbo].[SpfRegD101]
					(
						[dbo].[SpfRegD101].[ID_PAI],
						[dbo].[SpfRegD101].[LINHA],
						[dbo].[SpfRegD101].[HASH],
						[dbo].[SpfRegD101].[REG],
						[dbo].[SpfRegD101].[VL_FCP_UF_DEST],
						[dbo].[SpfRegD101].[VL_ICMS_UF_DEST],
						[dbo].[SpfRegD101].[VL_ICMS_UF_REM]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_VL_FCP_UF_DEST,
						@p_VL_ICMS_UF_DEST,
						@p_VL_ICMS_UF_REM
					);
					SELECT CONVERT(bigint, scope_identity())";

                        _SqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD101.ID_PAI;
						_SqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD101.LINHA;
						_SqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD101.HASH;
						// REG goes as VarChar of length 4. A null REG or amount is sent as
						// DBNull.Value, because a parameter whose Value is plain null is treated
						// as not supplied rather than as SQL NULL.
						_SqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD101.REG != null ? _SpfRegD101.REG : DBNull.Value;
						_SqlCommand.Parameters.Add("@p_VL_FCP_UF_DEST", SqlDbType.Decimal).Value = _SpfRegD101.VL_FCP_UF_DEST == null ? DBNull.Value : _SpfRegD101.VL_FCP_UF_DEST;
						_SqlCommand.Parameters.Add("@p_VL_ICMS_UF_DEST", SqlDbType.Decimal).Value = _SpfRegD101.VL_ICMS_UF_DEST == null ? DBNull.Value : _SpfRegD101.VL_ICMS_UF_DEST;
						_SqlCommand.Parameters.Add("@p_VL_ICMS_UF_REM", SqlDbType.Decimal).Value = _SpfRegD101.VL_ICMS_UF_REM == null ? DBNull.Value : _SpfRegD101.VL_ICMS_UF_REM;


						// ExecuteScalar returns the first column of the first row, which here is
						// the SELECT after the INSERT, not the INSERT's row count.
						object _ID = _SqlCommand.ExecuteScalar();
                        return (long)_ID;
                    }
                    catch (Exception Err)
                    {
                        throw new Exception("[dbo].[SpfRegD101]DAL - Falha na inclusão no banco. \n" + Err.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the row with the given ID, or null when none matches. Alterar and Excluir rely
        /// on that null to skip their writes.
        /// </summary>
        public static SpfRegD101 Ler(long SpfRegD101ID)
        {
            SpfRegD101 model = new SpfRegD101();
            DataSet ds = new DataSet();

            using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand _SqlCommand = new SqlCommand())
                {
                    _SqlCommand.Connection = _Conexao;
                    _SqlCommand.Connection.Open();

                    _SqlCommand.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD101] WHERE [dbo].[SpfRegD101].[ID] = @p_ID";
                    _SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD101ID;

                    SqlDataAdapter _SqlDataAdapter = new SqlDataAdapter(_SqlCommand);
                    _SqlDataAdapter.Fill(ds);
                    // Fill on an already open connection leaves it open, so it is closed here; the
                    // using block would also dispose it.
                    _SqlCommand.Connection.Close();

                    // Fill creates Tables[0] from the result schema even when no row matches, so
                    // checking Rows.Count is enough.
                    if (ds.Tables[0].Rows.Count == 0) return null;

                    model = ParseSpfRegD101(ds.Tables[0].Rows[0]); 
                    
                    return model;

                }
            }
        }

        /// <summary>
        /// Overwrites every column of the row whose ID matches the object's ID and returns true
        /// only when exactly one row changed. A missing ID returns false from the Ler check. If the
        /// row vanishes between that check and the UPDATE, ExecuteNonQuery gives 0 and the result
        /// is still false.
        /// </summary>
        public static bool Alterar(SpfRegD101 _SpfRegD101)
        {

            if (Ler(_SpfRegD101.ID) != null)
            {
                using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand _SqlCommand = new SqlCommand())
                    {
                        _SqlCommand.Connection = _Conexao;
                        _SqlCommand.Connection.Open();

                        try
                        {
                            _SqlCommand.CommandText =
                                @"UPDATE [dbo].[SpfRegD101]
					SET
						[dbo].[SpfRegD101].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD101].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD101].[HASH] = @p_HASH,
						[dbo].[SpfRegD101].[REG] = @p_REG,
						[dbo].[SpfRegD101].[VL_FCP_UF_DEST] = @p_VL_FCP_UF_DEST,
						[dbo].[SpfRegD101].[VL_ICMS_UF_DEST] = @p_VL_ICMS_UF_DEST,
						[dbo].[SpfRegD101].[VL_ICMS_UF_REM] = @p_VL_ICMS_UF_REM
					WHERE [dbo].[SpfRegD101].[ID] = @p_ID";

                            // ID is used only in the WHERE clause. Null properties write NULL into
                            // their columns rather than keeping the stored value.
                            _SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD101.ID;
							_SqlCommand.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD101.ID_PAI;
							_SqlCommand.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD101.LINHA;
							_SqlCommand.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD101.HASH;
							_SqlCommand.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = _SpfRegD101.REG != null ? _SpfRegD101.REG : DBNull.Value;
							_SqlCommand.Parameters.Add("@p_VL_FCP_UF_DEST", SqlDbType.Decimal).Value = _SpfRegD101.VL_FCP_UF_DEST == null ? DBNull.Value : _SpfRegD101.VL_FCP_UF_DEST;
							_SqlCommand.Parameters.Add("@p_VL_ICMS_UF_DEST", SqlDbType.Decimal).Value = _SpfRegD101.VL_ICMS_UF_DEST == null ? DBNull.Value : _SpfRegD101.VL_ICMS_UF_DEST;
							_SqlCommand.Parameters.Add("@p_VL_ICMS_UF_REM", SqlDbType.Decimal).Value = _SpfRegD101.VL_ICMS_UF_REM == null ? DBNull.Value : _SpfRegD101.VL_ICMS_UF_REM;


							int result = _SqlCommand.ExecuteNonQuery();

                            return (result == 1 ? true : false);

                        }
                        catch (Exception Err)
                        {
                            throw new Exception("[dbo].[SpfRegD101]DAL - Falha na alteração no banco. \n" + Err.Message);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes by ID with the same existence check as Alterar. It returns false when Ler finds
        /// nothing, and otherwise true only when the DELETE reports exactly one affected row.
        /// </summary>
        public static bool Excluir(long SpfRegD101ID)
        {
            if (Ler(SpfRegD101ID) != null)
            {
                using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand _SqlCommand = new SqlCommand())
                    {
                        _SqlCommand.Connection = _Conexao;
                        _SqlCommand.Connection.Open();

                        try
                        {
                            _SqlCommand.CommandText = @"DELETE FROM [dbo].[SpfRegD101] WHERE [dbo].[SpfRegD101].[ID] = @p_ID";
                            _SqlCommand.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD101ID;
                            int result = _SqlCommand.ExecuteNonQuery();

                            _SqlCommand.Connection.Close();
                            return (result == 1 ? true : false);
                        }
                        catch (Exception Err)
                        {
                            throw new Exception("[dbo].[SpfRegD101]DAL - Falha na alteração no banco. \n" + Err.Message);
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Returns every row, or a subset when whereOrder is given. An empty table yields an empty
        /// list, never null.
        /// </summary>
        public static List<SpfRegD101> LerTodos(String whereOrder = null)
        {
            List<SpfRegD101> _list = new List<SpfRegD101>();

            DataSet ds = new DataSet();

            using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand _SqlCommand = new SqlCommand())
                {
                    _SqlCommand.Connection = _Conexao;
                    _SqlCommand.Connection.Open();

                    _SqlCommand.CommandText = "SELECT * FROM [dbo].[SpfRegD101]";
                    // whereOrder is appended verbatim after one space, so it must be complete SQL:
                    // "WHERE ID_PAI = 7 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegD101]
                    // WHERE ID_PAI = 7 ORDER BY LINHA.
                    if (whereOrder != null) _SqlCommand.CommandText += " " + whereOrder;

                    SqlDataAdapter _SqlDataAdapter = new SqlDataAdapter(_SqlCommand);
                    _SqlDataAdapter.Fill(ds);
                    _SqlCommand.Connection.Close();

                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        _list.Add(ParseSpfRegD101(row));
                    }
                    return _list;
                }
            }
        }

        /// <summary>
        /// Counts all rows of the table with no filter. COUNT(*) returns a SQL int, so the boxed
        /// result unboxes with an (int) cast.
        /// </summary>
        public static int LerCount()
        {
            using (SqlConnection _Conexao = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand _SqlCommand = new SqlCommand())
                {
                    _SqlCommand.Connection = _Conexao;
                    _SqlCommand.Connection.Open();

                    _SqlCommand.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfRegD101]";
                    int result = (int)_SqlCommand.ExecuteScalar();

                    _SqlCommand.Connection.Close();

                    return result;
                }
            }
        }
    }
}
