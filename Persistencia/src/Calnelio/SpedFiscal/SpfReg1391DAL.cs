/*
 * Converts rows of the [dbo].[SpfReg1391] table to SpfReg1391 objects and back, using static
 * methods that each open their own SqlConnection from RegraNegocio.Conexao. Ler and LerTodos fill
 * a DataSet and pass each DataRow through ParseSpfReg1391. Incluir and Alterar bind every column
 * as a typed parameter and send a missing value as DBNull. Alterar and Excluir first call Ler and
 * return false when the ID has no row. No enclosing transaction is used, so that check and the
 * statement after it are separate round trips on separate connections.
 */
namespace Persistencia.Calnelio.SpedFiscal {
    using Microsoft.Data.SqlClient;
    using Modelo;
    using Modelo.Configuracao;
    using System;
    using System.Collections.Generic;
    using System.Data;
    
    
    /// <summary>
    /// Has no fields or instance members, so nothing carries over between calls except the
    /// connection string read from RegraNegocio.Conexao on each call.
    /// </summary>
    public class SpfReg1391DAL {
        
        /// <summary>
        /// Parseia os dados da linha no seu respectivo campo.
        /// </summary>
        public static SpfReg1391 ParseSpfReg1391(DataRow row) {
            // Each nullable column follows the same pattern. DBNull leaves the local null;
            // otherwise the boxed value is turned into text with ToString and parsed back with
            // decimal.Parse or DateTime.Parse. Both steps use the current culture, so under a
            // comma-decimal culture 12.5 becomes "12,5" and parses back to 12.5.
            DateTime? _DT_REGISTRO;
            _DT_REGISTRO = null;
            if ((row.IsNull("DT_REGISTRO") == false)) {
                // Incluir and Alterar send DT_REGISTRO as SqlDbType.Date, so the value read back
                // carries only a date, and the text round trip yields that date at midnight.
                _DT_REGISTRO = DateTime.Parse(row["DT_REGISTRO"].ToString());
            }
            decimal? _QTD;
            _QTD = null;
            if ((row.IsNull("QTD") == false)) {
                _QTD = decimal.Parse(row["QTD"].ToString());
            }
            decimal? _ESTQ_INI;
            _ESTQ_INI = null;
            if ((row.IsNull("ESTQ_INI") == false)) {
                _ESTQ_INI = decimal.Parse(row["ESTQ_INI"].ToString());
            }
            decimal? _QTD_PRODUZ;
            _QTD_PRODUZ = null;
            if ((row.IsNull("QTD_PRODUZ") == false)) {
                _QTD_PRODUZ = decimal.Parse(row["QTD_PRODUZ"].ToString());
            }
            decimal? _ENT_ANID_HID;
            _ENT_ANID_HID = null;
            if ((row.IsNull("ENT_ANID_HID") == false)) {
                _ENT_ANID_HID = decimal.Parse(row["ENT_ANID_HID"].ToString());
            }
            decimal? _OUTR_ENTR;
            _OUTR_ENTR = null;
            if ((row.IsNull("OUTR_ENTR") == false)) {
                _OUTR_ENTR = decimal.Parse(row["OUTR_ENTR"].ToString());
            }
            decimal? _PERDA;
            _PERDA = null;
            if ((row.IsNull("PERDA") == false)) {
                _PERDA = decimal.Parse(row["PERDA"].ToString());
            }
            decimal? _CONS;
            _CONS = null;
            if ((row.IsNull("CONS") == false)) {
                _CONS = decimal.Parse(row["CONS"].ToString());
            }
            decimal? _SAI_ANI_HID;
            _SAI_ANI_HID = null;
            if ((row.IsNull("SAI_ANI_HID") == false)) {
                _SAI_ANI_HID = decimal.Parse(row["SAI_ANI_HID"].ToString());
            }
            decimal? _SAIDAS;
            _SAIDAS = null;
            if ((row.IsNull("SAIDAS") == false)) {
                _SAIDAS = decimal.Parse(row["SAIDAS"].ToString());
            }
            decimal? _ESTQ_FIN;
            _ESTQ_FIN = null;
            if ((row.IsNull("ESTQ_FIN") == false)) {
                _ESTQ_FIN = decimal.Parse(row["ESTQ_FIN"].ToString());
            }
            decimal? _ESTQ_INI_MEL;
            _ESTQ_INI_MEL = null;
            if ((row.IsNull("ESTQ_INI_MEL") == false)) {
                _ESTQ_INI_MEL = decimal.Parse(row["ESTQ_INI_MEL"].ToString());
            }
            decimal? _PROD_DIA_MEL;
            _PROD_DIA_MEL = null;
            if ((row.IsNull("PROD_DIA_MEL") == false)) {
                _PROD_DIA_MEL = decimal.Parse(row["PROD_DIA_MEL"].ToString());
            }
            decimal? _UTIL_MEL;
            _UTIL_MEL = null;
            if ((row.IsNull("UTIL_MEL") == false)) {
                _UTIL_MEL = decimal.Parse(row["UTIL_MEL"].ToString());
            }
            decimal? _PROD_ALC_MEL;
            _PROD_ALC_MEL = null;
            if ((row.IsNull("PROD_ALC_MEL") == false)) {
                _PROD_ALC_MEL = decimal.Parse(row["PROD_ALC_MEL"].ToString());
            }
            decimal? _QTD_RESIDUO;
            _QTD_RESIDUO = null;
            if ((row.IsNull("QTD_RESIDUO") == false)) {
                _QTD_RESIDUO = decimal.Parse(row["QTD_RESIDUO"].ToString());
            }
            // ID, ID_PAI, LINHA and HASH get no null check, so they must be non-null in the row.
            // DBNull.ToString() yields an empty string, and long.Parse throws FormatException on
            // it.
            SpfReg1391 _SpfReg1391 = new SpfReg1391();
            _SpfReg1391.ID = long.Parse(row["ID"].ToString());
            _SpfReg1391.ID_PAI = long.Parse(row["ID_PAI"].ToString());
            _SpfReg1391.LINHA = long.Parse(row["LINHA"].ToString());
            _SpfReg1391.HASH = long.Parse(row["HASH"].ToString());
            // Text columns are read with ToString alone, so a NULL in REG, OBS, COD_ITEM or
            // TP_RESIDUO becomes an empty string rather than null. Saving that object again
            // through Alterar writes '' where NULL was.
            _SpfReg1391.REG = row["REG"].ToString();
            _SpfReg1391.DT_REGISTRO = _DT_REGISTRO;
            _SpfReg1391.QTD = _QTD;
            _SpfReg1391.ESTQ_INI = _ESTQ_INI;
            _SpfReg1391.QTD_PRODUZ = _QTD_PRODUZ;
            _SpfReg1391.ENT_ANID_HID = _ENT_ANID_HID;
            _SpfReg1391.OUTR_ENTR = _OUTR_ENTR;
            _SpfReg1391.PERDA = _PERDA;
            _SpfReg1391.CONS = _CONS;
            _SpfReg1391.SAI_ANI_HID = _SAI_ANI_HID;
            _SpfReg1391.SAIDAS = _SAIDAS;
            _SpfReg1391.ESTQ_FIN = _ESTQ_FIN;
            _SpfReg1391.ESTQ_INI_MEL = _ESTQ_INI_MEL;
            _SpfReg1391.PROD_DIA_MEL = _PROD_DIA_MEL;
            _SpfReg1391.UTIL_MEL = _UTIL_MEL;
            _SpfReg1391.PROD_ALC_MEL = _PROD_ALC_MEL;
            _SpfReg1391.OBS = row["OBS"].ToString();
            _SpfReg1391.COD_ITEM = row["COD_ITEM"].ToString();
            _SpfReg1391.TP_RESIDUO = row["TP_RESIDUO"].ToString();
            _SpfReg1391.QTD_RESIDUO = _QTD_RESIDUO;
            return _SpfReg1391;
        }
        
        /// <summary>
        /// Inclui no banco de dados. 
        /// </summary>
        public static long Incluir(SpfReg1391 _SpfReg1391) {
            // The connection is opened before the try block. A failure to connect therefore
            // surfaces as the original exception, not as the wrapped message built in the catch
            // below.
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand cmd = new SqlCommand()) {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try {
                        // ID is left out of the column list, so the database assigns it. The
                        // trailing SELECT returns the new key from scope_identity(), converted to
                        // bigint so that ExecuteScalar hands back a boxed long the cast below can
                        // unbox.
                        cmd.CommandText = @"INSERT INTO [dbo].[SpfReg1391]
					(
						[dbo].[SpfReg1391].[ID_PAI],
						[dbo].[SpfReg1391].[LINHA],
						[dbo].[SpfReg1391].[HASH],
						[dbo].[SpfReg1391].[REG],
						[dbo].[SpfReg1391].[DT_REGISTRO],
						[dbo].[SpfReg1391].[QTD],
						[dbo].[SpfReg1391].[ESTQ_INI],
						[dbo].[SpfReg1391].[QTD_PRODUZ],
						[dbo].[SpfReg1391].[ENT_ANID_HID],
						[dbo].[SpfReg1391].[OUTR_ENTR],
						[dbo].[SpfReg1391].[PERDA],
						[dbo].[SpfReg1391].[CONS],
						[dbo].[SpfReg1391].[SAI_ANI_HID],
						[dbo].[SpfReg1391].[SAIDAS],
						[dbo].[SpfReg1391].[ESTQ_FIN],
						[dbo].[SpfReg1391].[ESTQ_INI_MEL],
						[dbo].[SpfReg1391].[PROD_DIA_MEL],
						[dbo].[SpfReg1391].[UTIL_MEL],
						[dbo].[SpfReg1391].[PROD_ALC_MEL],
						[dbo].[SpfReg1391].[OBS],
						[dbo].[SpfReg1391].[COD_ITEM],
						[dbo].[SpfReg1391].[TP_RESIDUO],
						[dbo].[SpfReg1391].[QTD_RESIDUO]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_DT_REGISTRO,
						@p_QTD,
						@p_ESTQ_INI,
						@p_QTD_PRODUZ,
						@p_ENT_ANID_HID,
						@p_OUTR_ENTR,
						@p_PERDA,
						@p_CONS,
						@p_SAI_ANI_HID,
						@p_SAIDAS,
						@p_ESTQ_FIN,
						@p_ESTQ_INI_MEL,
						@p_PROD_DIA_MEL,
						@p_UTIL_MEL,
						@p_PROD_ALC_MEL,
						@p_OBS,
						@p_COD_ITEM,
						@p_TP_RESIDUO,
						@p_QTD_RESIDUO
					);
					SELECT CONVERT(bigint, scope_identity())";
                        // Each parameter name must match a placeholder in the statement. A
                        // nullable without a value becomes DBNull.Value. The VarChar sizes 4, 255,
                        // 60 and 2 cap what is sent, so SqlClient cuts longer strings to that
                        // length instead of raising an error.
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1391.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1391.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1391.HASH;
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfReg1391.REG != null) ? _SpfReg1391.REG : ((object)(System.DBNull.Value)));
                        cmd.Parameters.Add("@p_DT_REGISTRO", SqlDbType.Date).Value = ((_SpfReg1391.DT_REGISTRO.HasValue == false) ? System.DBNull.Value : _SpfReg1391.DT_REGISTRO);
                        cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD);
                        cmd.Parameters.Add("@p_ESTQ_INI", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_INI.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_INI);
                        cmd.Parameters.Add("@p_QTD_PRODUZ", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD_PRODUZ.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD_PRODUZ);
                        cmd.Parameters.Add("@p_ENT_ANID_HID", SqlDbType.Decimal).Value = ((_SpfReg1391.ENT_ANID_HID.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ENT_ANID_HID);
                        cmd.Parameters.Add("@p_OUTR_ENTR", SqlDbType.Decimal).Value = ((_SpfReg1391.OUTR_ENTR.HasValue == false) ? System.DBNull.Value : _SpfReg1391.OUTR_ENTR);
                        cmd.Parameters.Add("@p_PERDA", SqlDbType.Decimal).Value = ((_SpfReg1391.PERDA.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PERDA);
                        cmd.Parameters.Add("@p_CONS", SqlDbType.Decimal).Value = ((_SpfReg1391.CONS.HasValue == false) ? System.DBNull.Value : _SpfReg1391.CONS);
                        cmd.Parameters.Add("@p_SAI_ANI_HID", SqlDbType.Decimal).Value = ((_SpfReg1391.SAI_ANI_HID.HasValue == false) ? System.DBNull.Value : _SpfReg1391.SAI_ANI_HID);
                        cmd.Parameters.Add("@p_SAIDAS", SqlDbType.Decimal).Value = ((_SpfReg1391.SAIDAS.HasValue == false) ? System.DBNull.Value : _SpfReg1391.SAIDAS);
                        cmd.Parameters.Add("@p_ESTQ_FIN", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_FIN.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_FIN);
                        cmd.Parameters.Add("@p_ESTQ_INI_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_INI_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_INI_MEL);
                        cmd.Parameters.Add("@p_PROD_DIA_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.PROD_DIA_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PROD_DIA_MEL);
                        cmd.Parameters.Add("@p_UTIL_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.UTIL_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.UTIL_MEL);
                        cmd.Parameters.Add("@p_PROD_ALC_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.PROD_ALC_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PROD_ALC_MEL);
                        cmd.Parameters.Add("@p_OBS", SqlDbType.VarChar, 255).Value = ((_SpfReg1391.OBS != null) ? _SpfReg1391.OBS : ((object)(System.DBNull.Value)));
                        cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = ((_SpfReg1391.COD_ITEM != null) ? _SpfReg1391.COD_ITEM : ((object)(System.DBNull.Value)));
                        cmd.Parameters.Add("@p_TP_RESIDUO", SqlDbType.VarChar, 2).Value = ((_SpfReg1391.TP_RESIDUO != null) ? _SpfReg1391.TP_RESIDUO : ((object)(System.DBNull.Value)));
                        cmd.Parameters.Add("@p_QTD_RESIDUO", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD_RESIDUO.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD_RESIDUO);
                        // The object's own ID property is not updated here, so callers must take
                        // the new key from the return value.
                        object obj = cmd.ExecuteScalar();
                        return ((long)(obj));
                    }
                    catch (Exception ex) {
                        throw new Exception(("[dbo].[SpfReg1391]DAL - Falha na inclusão no banco. \n" + ex.Message));
                    }
                }
            }
        }
        
        /// <summary>
        /// Carrega os dados do banco para o objeto;  
        /// </summary>
        public static SpfReg1391 Ler(long SpfReg1391ID) {
            // This instance is only a placeholder: it is replaced by the parsed row, or dropped
            // when null is returned.
            SpfReg1391 _SpfReg1391 = new SpfReg1391();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand cmd = new SqlCommand()) {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    // The lookup is by ID alone, and TOP 1 limits the result to one row, so
                    // Rows[0] below is the only candidate.
                    cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfReg1391] WHERE [dbo].[SpfReg1391].[ID] = @p_ID";
                    cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1391ID;
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    // The DataSet already holds the fetched rows, so parsing after this close
                    // needs no open connection. The using blocks dispose the same connection
                    // afterwards.
                    cmd.Connection.Close();
                    // No match returns null rather than an empty object. Alterar and Excluir use
                    // that null as their existence test.
                    if ((ds.Tables[0].Rows.Count == 0)) {
                        return null;
                    }
                    // Parse errors from ParseSpfReg1391, such as a null ID column, propagate
                    // unwrapped because this method has no try block.
                    _SpfReg1391 = ParseSpfReg1391(ds.Tables[0].Rows[0]);
                    return _SpfReg1391;
                }
            }
        }
        
        /// <summary>
        /// Altera os dados do banco. 
        /// Retorna True caso sucesso, False caso contrário. 
        /// </summary>
        public static bool Alterar(SpfReg1391 _SpfReg1391) {
            // A full Ler on its own connection runs before the update, and a missing ID returns
            // false without opening a second connection. A null argument throws
            // NullReferenceException here, before any database work.
            if ((Ler(_SpfReg1391.ID) != null)) {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                    using (SqlCommand cmd = new SqlCommand()) {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try {
                            // Every column except ID is overwritten, so the passed object must
                            // carry all values. A null nullable or a null string is written as
                            // NULL rather than leaving the stored value unchanged.
                            cmd.CommandText = @"UPDATE [dbo].[SpfReg1391]
					SET
						[dbo].[SpfReg1391].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfReg1391].[LINHA] = @p_LINHA,
						[dbo].[SpfReg1391].[HASH] = @p_HASH,
						[dbo].[SpfReg1391].[REG] = @p_REG,
						[dbo].[SpfReg1391].[DT_REGISTRO] = @p_DT_REGISTRO,
						[dbo].[SpfReg1391].[QTD] = @p_QTD,
						[dbo].[SpfReg1391].[ESTQ_INI] = @p_ESTQ_INI,
						[dbo].[SpfReg1391].[QTD_PRODUZ] = @p_QTD_PRODUZ,
						[dbo].[SpfReg1391].[ENT_ANID_HID] = @p_ENT_ANID_HID,
						[dbo].[SpfReg1391].[OUTR_ENTR] = @p_OUTR_ENTR,
						[dbo].[SpfReg1391].[PERDA] = @p_PERDA,
						[dbo].[SpfReg1391].[CONS] = @p_CONS,
						[dbo].[SpfReg1391].[SAI_ANI_HID] = @p_SAI_ANI_HID,
						[dbo].[SpfReg1391].[SAIDAS] = @p_SAIDAS,
						[dbo].[SpfReg1391].[ESTQ_FIN] = @p_ESTQ_FIN,
						[dbo].[SpfReg1391].[ESTQ_INI_MEL] = @p_ESTQ_INI_MEL,
						[dbo].[SpfReg1391].[PROD_DIA_MEL] = @p_PROD_DIA_MEL,
						[dbo].[SpfReg1391].[UTIL_MEL] = @p_UTIL_MEL,
						[dbo].[SpfReg1391].[PROD_ALC_MEL] = @p_PROD_ALC_MEL,
						[dbo].[SpfReg1391].[OBS] = @p_OBS,
						[dbo].[SpfReg1391].[COD_ITEM] = @p_COD_ITEM,
						[dbo].[SpfReg1391].[TP_RESIDUO] = @p_TP_RESIDUO,
						[dbo].[SpfReg1391].[QTD_RESIDUO] = @p_QTD_RESIDUO
					WHERE [dbo].[SpfReg1391].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfReg1391.ID;
                            cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfReg1391.ID_PAI;
                            cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfReg1391.LINHA;
                            cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfReg1391.HASH;
                            cmd.Parameters.Add("@p_REG", SqlDbType.VarChar, 4).Value = ((_SpfReg1391.REG != null) ? _SpfReg1391.REG : ((object)(System.DBNull.Value)));
                            cmd.Parameters.Add("@p_DT_REGISTRO", SqlDbType.Date).Value = ((_SpfReg1391.DT_REGISTRO.HasValue == false) ? System.DBNull.Value : _SpfReg1391.DT_REGISTRO);
                            cmd.Parameters.Add("@p_QTD", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD);
                            cmd.Parameters.Add("@p_ESTQ_INI", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_INI.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_INI);
                            cmd.Parameters.Add("@p_QTD_PRODUZ", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD_PRODUZ.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD_PRODUZ);
                            cmd.Parameters.Add("@p_ENT_ANID_HID", SqlDbType.Decimal).Value = ((_SpfReg1391.ENT_ANID_HID.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ENT_ANID_HID);
                            cmd.Parameters.Add("@p_OUTR_ENTR", SqlDbType.Decimal).Value = ((_SpfReg1391.OUTR_ENTR.HasValue == false) ? System.DBNull.Value : _SpfReg1391.OUTR_ENTR);
                            cmd.Parameters.Add("@p_PERDA", SqlDbType.Decimal).Value = ((_SpfReg1391.PERDA.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PERDA);
                            cmd.Parameters.Add("@p_CONS", SqlDbType.Decimal).Value = ((_SpfReg1391.CONS.HasValue == false) ? System.DBNull.Value : _SpfReg1391.CONS);
                            cmd.Parameters.Add("@p_SAI_ANI_HID", SqlDbType.Decimal).Value = ((_SpfReg1391.SAI_ANI_HID.HasValue == false) ? System.DBNull.Value : _SpfReg1391.SAI_ANI_HID);
                            cmd.Parameters.Add("@p_SAIDAS", SqlDbType.Decimal).Value = ((_SpfReg1391.SAIDAS.HasValue == false) ? System.DBNull.Value : _SpfReg1391.SAIDAS);
                            cmd.Parameters.Add("@p_ESTQ_FIN", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_FIN.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_FIN);
                            cmd.Parameters.Add("@p_ESTQ_INI_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.ESTQ_INI_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.ESTQ_INI_MEL);
                            cmd.Parameters.Add("@p_PROD_DIA_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.PROD_DIA_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PROD_DIA_MEL);
                            cmd.Parameters.Add("@p_UTIL_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.UTIL_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.UTIL_MEL);
                            cmd.Parameters.Add("@p_PROD_ALC_MEL", SqlDbType.Decimal).Value = ((_SpfReg1391.PROD_ALC_MEL.HasValue == false) ? System.DBNull.Value : _SpfReg1391.PROD_ALC_MEL);
                            cmd.Parameters.Add("@p_OBS", SqlDbType.VarChar, 255).Value = ((_SpfReg1391.OBS != null) ? _SpfReg1391.OBS : ((object)(System.DBNull.Value)));
                            cmd.Parameters.Add("@p_COD_ITEM", SqlDbType.VarChar, 60).Value = ((_SpfReg1391.COD_ITEM != null) ? _SpfReg1391.COD_ITEM : ((object)(System.DBNull.Value)));
                            cmd.Parameters.Add("@p_TP_RESIDUO", SqlDbType.VarChar, 2).Value = ((_SpfReg1391.TP_RESIDUO != null) ? _SpfReg1391.TP_RESIDUO : ((object)(System.DBNull.Value)));
                            cmd.Parameters.Add("@p_QTD_RESIDUO", SqlDbType.Decimal).Value = ((_SpfReg1391.QTD_RESIDUO.HasValue == false) ? System.DBNull.Value : _SpfReg1391.QTD_RESIDUO);
                            // Returns true only when exactly one row was updated. If the row was
                            // deleted between the Ler check and this statement, ret is 0 and the
                            // result is false.
                            int ret = cmd.ExecuteNonQuery();
                            return (ret == 1);
                        }
                        catch (Exception ex) {
                            throw new Exception(("[dbo].[SpfReg1391]DAL - Falha na alteração no banco. \n" + ex.Message));
                        }
                    }
                }
            }
            // Reached only when Ler found no row for the given ID.
            return false;
        }
        
        /// <summary>
        /// Exclui os dados do banco. 
        /// Retorna True caso sucesso, False caso contrário. 
        /// </summary>
        public static bool Excluir(long SpfReg1391ID) {
            // Uses the same existence check as Alterar: an unknown ID returns false without
            // issuing the DELETE.
            if ((Ler(SpfReg1391ID) != null)) {
                using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                    using (SqlCommand cmd = new SqlCommand()) {
                        cmd.Connection = conn;
                        cmd.Connection.Open();
                        try {
                            cmd.CommandText = "DELETE FROM [dbo].[SpfReg1391] WHERE [dbo].[SpfReg1391].[ID] = @p_ID";
                            cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfReg1391ID;
                            // ret is 1 when the row was removed. It is 0 if the row vanished after
                            // the Ler check, which gives false.
                            int ret = cmd.ExecuteNonQuery();
                            cmd.Connection.Close();
                            return (ret == 1);
                        }
                        catch (Exception ex) {
                            // Wrapped the same way as the other writes, with the same message text
                            // that Alterar uses, so log searches on that text match both methods.
                            throw new Exception(("[dbo].[SpfReg1391]DAL - Falha na alteração no banco. \n" + ex.Message));
                        }
                    }
                }
            }
            return false;
        }
        
        /// <summary>
        /// Carrega tabela do banco para uma lista. 
        /// </summary>
        public static List<SpfReg1391> LerTodos(string whereOrder = null) {
            // With no matching rows, the result is an empty list, never null.
            List<SpfReg1391> _SpfReg1391s = new List<SpfReg1391>();
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand cmd = new SqlCommand()) {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT * FROM [dbo].[SpfReg1391]";
                    // whereOrder is appended verbatim after a space, so it must be a complete SQL
                    // clause. For example, "WHERE ID_PAI = 7 ORDER BY LINHA" gives "SELECT * FROM
                    // [dbo].[SpfReg1391] WHERE ID_PAI = 7 ORDER BY LINHA". Values inside it become
                    // part of the command text rather than bound parameters, so they must be
                    // written as SQL literals.
                    if ((whereOrder != null)) {
                        cmd.CommandText = (cmd.CommandText + (" " + whereOrder));
                    }
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(ds);
                    cmd.Connection.Close();
                    // Rows are parsed in the order the query returns them. Without an ORDER BY in
                    // whereOrder, SQL Server does not guarantee that order.
                    foreach (DataRow linha in ds.Tables[0].Rows) {
                        _SpfReg1391s.Add(ParseSpfReg1391(linha));
                    }
                    return _SpfReg1391s;
                }
            }
        }
        
        /// <summary>
        /// Retorna a quantidade de linhas. 
        /// </summary>
        public static int LerCount() {
            using (SqlConnection conn = new SqlConnection(RegraNegocio.Conexao)) {
                using (SqlCommand cmd = new SqlCommand()) {
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    cmd.CommandText = "SELECT COUNT(*) FROM [dbo].[SpfReg1391]";
                    // COUNT(*) yields an SQL int, so ExecuteScalar returns a boxed Int32 that the
                    // direct cast unboxes. An empty table gives 0.
                    int ret = ((int)(cmd.ExecuteScalar()));
                    cmd.Connection.Close();
                    return ret;
                }
            }
        }
    }
}
