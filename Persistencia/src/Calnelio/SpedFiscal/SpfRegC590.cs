/*
 * Converts C590 records read through FiscalBr into flat row objects and moves them to and from the
 * SQL Server table [dbo].[SpfRegC590]. SpfRegC590 holds one row's columns, and its second
 * constructor fills them from a FiscalBr object plus the parent identity, hash and file line.
 * Every static method in SpfRegC590DAL opens its own connection from
 * Modelo.Configuracao.RegraNegocio.Conexao and disposes it on exit. Ler and LerTodos turn each
 * DataRow into an entity through ParseSpfRegC590. Alterar and Excluir first call Ler and run their
 * UPDATE or DELETE only when it finds the row; otherwise they return false.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;

namespace Persistencia.Calnelio.SpedFiscal
{
	/// <summary>
	/// One row of [dbo].[SpfRegC590]. The nullable decimals stand for columns that may hold NULL,
	/// and ParseSpfRegC590 keeps that NULL as null when reading.
	/// </summary>
	public class SpfRegC590
    {
        /// <summary>
        /// Stays 0 on a new object. Incluir returns the generated identity but does not write it
        /// back here, so the caller must assign it before passing the object to Alterar or Excluir.
        /// </summary>
        public long ID { get; set; } // Identity
        /// <summary>
        /// Identity of the parent row, as the constructor's idPai parameter describes. It is
        /// written as given and not checked against any other table here.
        /// </summary>
        public long ID_PAI { get; set; } // FK
        public long LINHA { get; set; } // Linha no arquivo (ordem)
        /// <summary>
        /// Stored and read back as-is. No code in this class computes or compares it.
        /// </summary>
        public long HASH { get; set; } // Hash para validar se houve mudança dentro do objeto.
        public string REG { get; set; } 
        public string CST_ICMS { get; set; } 
        public string CFOP { get; set; } 
        public decimal? ALIQ_ICMS { get; set; } 
        public decimal? VL_OPR { get; set; } 
        public decimal? VL_BC_ICMS { get; set; } 
        public decimal? VL_ICMS { get; set; } 
        public decimal? VL_BC_ICMS_ST { get; set; } 
        public decimal? VL_ICMS_ST { get; set; } 
        public decimal? VL_RED_BC { get; set; } 
        public string COD_OBS { get; set; } 

        /// <summary>
        /// Needed by the object initializer in ParseSpfRegC590, which sets every property after
        /// construction.
        /// </summary>
        public SpfRegC590() { }

        /// <summary>
        /// Construtor para conversão do objeto da biblioteca FiscalBr 
        /// para persistência do objeto SPF_REGC590
        /// </summary>
        /// <param name="spedObj">Objeto de origem da biblioteca FiscalBr</param>
        /// <param name="idPai">Identity PK da Pai(linha acima) masterDetail</param>
        /// <param name="hash">Hash para validar se houve mudança dentro do objeto.</param>
        /// <param name="linha">Linha do arquivo</param>
        public SpfRegC590(FiscalBr.EFDFiscal.BlocoC.RegistroC590 spedObj, long idPai, long hash, long linha)
        {
            // Left at 0 because the database assigns the identity on insert.
            ID = 0; //Identity na gravação do banco.
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = Convert.ToString(spedObj.Reg);
            CST_ICMS = Convert.ToString(spedObj.CstIcms);
            CFOP = Convert.ToString(spedObj.Cfop);
            // Convert.ToDecimal returns 0 for a null source value, so objects built by this
            // constructor have 0 rather than null in every decimal field, and Incluir then writes
            // 0 instead of NULL.
            ALIQ_ICMS = Convert.ToDecimal(spedObj.AliqIcms);
            VL_OPR = Convert.ToDecimal(spedObj.VlOpr);
            VL_BC_ICMS = Convert.ToDecimal(spedObj.VlBcIcms);
            VL_ICMS = Convert.ToDecimal(spedObj.VlIcms);
            VL_BC_ICMS_ST = Convert.ToDecimal(spedObj.VlBcIcmsSt);
            VL_ICMS_ST = Convert.ToDecimal(spedObj.VlIcmsSt);
            VL_RED_BC = Convert.ToDecimal(spedObj.VlRedBc);
            COD_OBS = Convert.ToString(spedObj.CodObs);
        }

    }

	/// <summary>
	/// Stateless data access for the table. Each call uses a separate connection, so two calls
	/// never share a transaction.
	/// </summary>
	public class SpfRegC590DAL
    {
        /// <summary>
        /// Builds an entity from a row of the table. All columns are read by name, so the row must
        /// contain every one of them, as SELECT * does.
        /// </summary>
        public static SpfRegC590 ParseSpfRegC590(DataRow row)
        {
            decimal? _ALIQ_ICMS;
            _ALIQ_ICMS = null;
            // The IsNull check keeps a NULL column as null. The value goes through ToString and
            // then decimal.Parse, and both use the current culture, so a stored 12.50 prints and
            // parses back as the same value.
            if (!row.IsNull("ALIQ_ICMS"))
                _ALIQ_ICMS = decimal.Parse(row["ALIQ_ICMS"].ToString());

            decimal? _VL_OPR;
            _VL_OPR = null;
            if (!row.IsNull("VL_OPR"))
                _VL_OPR = decimal.Parse(row["VL_OPR"].ToString());

            decimal? _VL_BC_ICMS;
            _VL_BC_ICMS = null;
            if (!row.IsNull("VL_BC_ICMS"))
                _VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());

            decimal? _VL_ICMS;
            _VL_ICMS = null;
            if (!row.IsNull("VL_ICMS"))
                _VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());

            decimal? _VL_BC_ICMS_ST;
            _VL_BC_ICMS_ST = null;
            if (!row.IsNull("VL_BC_ICMS_ST"))
                _VL_BC_ICMS_ST = decimal.Parse(row["VL_BC_ICMS_ST"].ToString());

            decimal? _VL_ICMS_ST;
            _VL_ICMS_ST = null;
            if (!row.IsNull("VL_ICMS_ST"))
                _VL_ICMS_ST = decimal.Parse(row["VL_ICMS_ST"].ToString());

            decimal? _VL_RED_BC;
            _VL_RED_BC = null;
            if (!row.IsNull("VL_RED_BC"))
                _VL_RED_BC = decimal.Parse(row["VL_RED_BC"].ToString());

            // A NULL in a string column becomes an empty string, because DBNull.ToString() returns
            // "". A NULL COD_OBS therefore reads back as "" and is written back as "" by Alterar,
            // not as NULL. A NULL in ID, ID_PAI, LINHA or HASH would make long.Parse throw a
            // FormatException.
            SpfRegC590 _SpfRegC590 = new SpfRegC590
            {
                ID = long.Parse(row["ID"].ToString()),
                ID_PAI = long.Parse(row["ID_PAI"].ToString()),
                LINHA = long.Parse(row["LINHA"].ToString()),
                HASH = long.Parse(row["HASH"].ToString()),
                REG = row["REG"].ToString(),
                CST_ICMS = row["CST_ICMS"].ToString(),
                CFOP = row["CFOP"].ToString(),
                ALIQ_ICMS = _ALIQ_ICMS,
                VL_OPR = _VL_OPR,
                VL_BC_ICMS = _VL_BC_ICMS,
                VL_ICMS = _VL_ICMS,
                VL_BC_ICMS_ST = _VL_BC_ICMS_ST,
                VL_ICMS_ST = _VL_ICMS_ST,
                VL_RED_BC = _VL_RED_BC,
                COD_OBS = row["COD_OBS"].ToString()
            };
            return _SpfRegC590;
        }

        /// <summary>
        /// Inclusão no banco.
        /// </summary>
        /// <param name="_SpfRegC590"></param>
        /// <returns></returns>
        public static long Incluir(SpfRegC590 _SpfRegC590)
        {
            // The using blocks close and dispose the connection and command even when the catch
            // rethrows.
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    try
                    {
                        // The INSERT and the identity SELECT run as one batch, so scope_identity
                        // sees the row inserted here. CONVERT to bigint makes ExecuteScalar return
                        // a boxed long. The unboxing cast below needs that: without the CONVERT
                        // the value would arrive as a decimal and the cast would throw.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfRegC590]
					(
						[dbo].[SpfRegC590].[ID_PAI],
						[dbo].[SpfRegC590].[LINHA],
						[dbo].[SpfRegC590].[HASH],
						[dbo].[SpfRegC590].[REG],
						[dbo].[SpfRegC590].[CST_ICMS],
						[dbo].[SpfRegC590].[CFOP],
						[dbo].[SpfRegC590].[ALIQ_ICMS],
						[dbo].[SpfRegC590].[VL_OPR],
						[dbo].[SpfRegC590].[VL_BC_ICMS],
						[dbo].[SpfRegC590].[VL_ICMS],
						[dbo].[SpfRegC590].[VL_BC_ICMS_ST],
						[dbo].[SpfRegC590].[VL_ICMS_ST],
						[dbo].[SpfRegC590].[VL_RED_BC],
						[dbo].[SpfRegC590].[COD_OBS]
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
                        // Parameter names must match the placeholders in the SQL text exactly. ID
                        // is not sent because the column is an identity.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC590.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC590.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC590.HASH;
                        // Null strings are sent as DBNull so the column gets NULL. The sizes 4, 3,
                        // 4 and 6 set the declared nvarchar length of each parameter.
                        cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC590.REG == null ? (object)DBNull.Value : _SpfRegC590.REG;
                        cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC590.CST_ICMS == null ? (object)DBNull.Value : _SpfRegC590.CST_ICMS;
                        cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC590.CFOP == null ? (object)DBNull.Value : _SpfRegC590.CFOP;
                        // An empty nullable is sent as DBNull. No precision or scale is set, so
                        // the parameter takes them from the value being sent.
                        cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.ALIQ_ICMS;
                        cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = !_SpfRegC590.VL_OPR.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_OPR;
                        cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_BC_ICMS;
                        cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_ICMS;
                        cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC590.VL_BC_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_BC_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC590.VL_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_ICMS_ST;
                        cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = !_SpfRegC590.VL_RED_BC.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_RED_BC;
                        cmd.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC590.COD_OBS == null ? (object)DBNull.Value : _SpfRegC590.COD_OBS;
                        // This is the result of the trailing SELECT, which is the new row's
                        // identity.
                        object result = (object)cmd.ExecuteScalar();
                        return (long)result;
                    }
                    catch (Exception ex)
                    {
                        // Wraps any failure, including the failed cast, in a plain Exception. Only
                        // the inner message text is kept, not the original exception object.
                        throw new Exception("[dbo].[SpfRegC590]DAL - Falha na inclusão no banco. \n" + ex.Message);
                    }
                }
            }
        }

        
        /// <summary>
        /// Leitura no banco.
        /// </summary>
        /// <param name="SpfRegC590ID"></param>
        /// <returns></returns>
        public static SpfRegC590 Ler(long SpfRegC590ID)
        {
            SpfRegC590 _SpfRegC590 = new SpfRegC590();
            DataSet _ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    // ID is matched exactly, so TOP 1 returns at most the single row with that
                    // identity.
                    cmd.CommandText = @"SELECT TOP 1 * FROM [dbo].[SpfRegC590] WHERE [dbo].[SpfRegC590].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC590ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    // Fill leaves an already opened connection open, which is why it is closed
                    // explicitly on the next line.
                    da.Fill(_ds);
                    conn.Close();
                    // A missing ID gives null instead of an exception. Alterar and Excluir rely on
                    // this to decide whether to proceed.
                    if (_ds.Tables[0].Rows.Count == 0) return null;
                    _SpfRegC590 = ParseSpfRegC590(_ds.Tables[0].Rows[0]);
                    return _SpfRegC590;
                }
            }
        }


        /// <summary>
        /// Alteração no banco.
        /// </summary> 
        /// <param name="_SpfRegC590"></param>
        public static bool Alterar(SpfRegC590 _SpfRegC590)
        {
            // The existence check is a separate round trip on its own connection. The row can
            // still change between this read and the UPDATE.
            if (Ler(_SpfRegC590.ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        conn.Open();
                        try
                        {
                            // Overwrites every column except ID, including HASH and ID_PAI, with
                            // the object's current values. The object must therefore be complete,
                            // usually one obtained from Ler.
                            cmd.CommandText = @"UPDATE [dbo].[SpfRegC590]
					SET
						[dbo].[SpfRegC590].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegC590].[LINHA] = @p_LINHA,
						[dbo].[SpfRegC590].[HASH] = @p_HASH,
						[dbo].[SpfRegC590].[REG] = @p_REG,
						[dbo].[SpfRegC590].[CST_ICMS] = @p_CST_ICMS,
						[dbo].[SpfRegC590].[CFOP] = @p_CFOP,
						[dbo].[SpfRegC590].[ALIQ_ICMS] = @p_ALIQ_ICMS,
						[dbo].[SpfRegC590].[VL_OPR] = @p_VL_OPR,
						[dbo].[SpfRegC590].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegC590].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegC590].[VL_BC_ICMS_ST] = @p_VL_BC_ICMS_ST,
						[dbo].[SpfRegC590].[VL_ICMS_ST] = @p_VL_ICMS_ST,
						[dbo].[SpfRegC590].[VL_RED_BC] = @p_VL_RED_BC,
						[dbo].[SpfRegC590].[COD_OBS] = @p_COD_OBS
					WHERE [dbo].[SpfRegC590].[ID] = @p_ID";
                            // This parameter drives the WHERE clause. An ID of 0 from a
                            // never-inserted object finds no row, because Ler returns null first.
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegC590.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegC590.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegC590.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegC590.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.NVarChar, 4).Value = _SpfRegC590.REG == null ? (object)DBNull.Value : _SpfRegC590.REG;
                            cmd.Parameters.Add("@p_CST_ICMS", SqlDbType.NVarChar, 3).Value = _SpfRegC590.CST_ICMS == null ? (object)DBNull.Value : _SpfRegC590.CST_ICMS;
                            cmd.Parameters.Add("@p_CFOP", SqlDbType.NVarChar, 4).Value = _SpfRegC590.CFOP == null ? (object)DBNull.Value : _SpfRegC590.CFOP;
                            cmd.Parameters.Add("@p_ALIQ_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.ALIQ_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.ALIQ_ICMS;
                            cmd.Parameters.Add("@p_VL_OPR", SqlDbType.Decimal).Value = !_SpfRegC590.VL_OPR.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_OPR;
                            cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.VL_BC_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_BC_ICMS;
                            cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = !_SpfRegC590.VL_ICMS.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_ICMS;
                            cmd.Parameters.Add("@p_VL_BC_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC590.VL_BC_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_BC_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_ICMS_ST", SqlDbType.Decimal).Value = !_SpfRegC590.VL_ICMS_ST.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_ICMS_ST;
                            cmd.Parameters.Add("@p_VL_RED_BC", SqlDbType.Decimal).Value = !_SpfRegC590.VL_RED_BC.HasValue ? DBNull.Value : (object)_SpfRegC590.VL_RED_BC;
                            cmd.Parameters.Add("@p_COD_OBS", SqlDbType.NVarChar, 6).Value = _SpfRegC590.COD_OBS == null ? (object)DBNull.Value : _SpfRegC590.COD_OBS;
                            int retorno = cmd.ExecuteNonQuery();
                            // True only when exactly one row was updated. Zero affected rows gives
                            // false.
                            return (retorno == 1 ? true : false);
                        }
                        catch (Exception ex)
                        {
							throw new Exception("[dbo].[SpfRegC590]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
                    }
                }
            }
            // Reached only when Ler found no row with this ID, so nothing was sent to update.
            return false;
        }


        /// <summary>
        /// Exclusão no banco.
        /// </summary>
        /// <param name="SpfRegC590ID"></param>
        public static bool Excluir(long SpfRegC590ID)
        {
            // Same existence check as in Alterar, which means two round trips per delete.
            if (Ler(SpfRegC590ID) != null)
            {
                using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
                {
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = conn;
                        conn.Open(); ;
                        try
                        {
                            cmd.CommandText = @"DELETE FROM [dbo].[SpfRegC590] WHERE [dbo].[SpfRegC590].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegC590ID;
                            // Returns the number of deleted rows. For an existing ID this is
                            // normally 1, which produces true.
                            int retorno = cmd.ExecuteNonQuery();
                            conn.Close();
                            return (retorno == 1 ? true : false);
                        }
                        catch (Exception ex)
                        {
							// Failures are wrapped the same way as in the other methods, keeping
							// only the inner message.
							throw new Exception("[dbo].[SpfRegC590]DAL - Falha na alteração no banco. \n" + ex.Message);
						}
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Leitura de todos os registros do banco ordenado pelo parametro :"Where...order".
        /// </summary>
        /// <param name="whereOrder">Ordenação assim como no banco de dados.Ex. " ORDER BY [dbo].[SpfRegC590].ID"</param>
        /// <returns></returns>
        public static List<SpfRegC590> LerTodos(string whereOrder = null)
        {
            // Starts empty, so a query with no matching rows returns an empty list rather than
            // null.
            List<SpfRegC590> _listRetorno = new List<SpfRegC590>();
            DataSet _ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegC590]";
                    // whereOrder is appended verbatim after one space and must be valid SQL text.
                    // For example, "WHERE ID_PAI = 5 ORDER BY LINHA" yields SELECT * FROM
                    // [dbo].[SpfRegC590] WHERE ID_PAI = 5 ORDER BY LINHA. Without it, rows come
                    // back in whatever order the server returns them.
                    if (whereOrder != null)
                        cmd.CommandText += " " + whereOrder;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(_ds);
                    conn.Close();
                    // Every row goes through ParseSpfRegC590, so the same NULL and parsing rules
                    // apply here as in Ler.
                    foreach (DataRow row in _ds.Tables[0].Rows)
                    {
                        _listRetorno.Add(ParseSpfRegC590(row));
                    }
                    return _listRetorno;
                }
            }
        }

        /// <summary>
        /// Carrega a quantidade de registros do banco.
        /// </summary>
        /// <returns></returns>
        public static int LerCount()
        {
            using (SqlConnection conn = new SqlConnection(Modelo.Configuracao.RegraNegocio.Conexao))
            {
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = conn;
                    conn.Open();
                    cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegC590]";

                    // COUNT(*) returns an SQL int, so the boxed value unboxes directly to int.
                    int retorno = (int)cmd.ExecuteScalar();
                    conn.Close();
                    return retorno;
                }
            }
        }
    }
}
