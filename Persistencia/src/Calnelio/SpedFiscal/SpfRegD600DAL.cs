/*
 * Moves rows of the SQL Server table [dbo].[SpfRegD600] to and from SpfRegD600 objects through
 * static methods that share no state. Each method opens its own connection from
 * RegraNegocio.Conexao. ParseSpfRegD600 turns one DataRow into an object, and both Ler and
 * LerTodos fill a DataSet and pass its rows through it. Incluir inserts a row and returns the new
 * ID. Alterar and Excluir first call Ler to check that the row exists, then write on a second
 * connection with no transaction around the two steps, so a row removed in between makes the write
 * touch zero rows and return false.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Modelo.Configuracao;
using Microsoft.Data.SqlClient;
using Modelo;

namespace Persistencia.Calnelio.SpedFiscal
{
	///<summary>
	/// Class SpfRegD600DAL
    /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
	///</summary>
    public class SpfRegD600DAL
	{	
		/// <summary>
		/// Builds an object from a row that must carry every column named below, or the indexer
		/// throws. ID, ID_PAI, LINHA and HASH are parsed from their text with long.Parse, so a
		/// DBNull there becomes an empty string and throws FormatException. String columns take the
		/// row value's text, so a DBNull reads as an empty string rather than null.
		/// </summary>
		public static SpfRegD600 ParseSpfRegD600(DataRow row)
		{
			// The date and each decimal below are first checked for DBNull and left null in that
			// case, which keeps a missing value distinct from zero. Otherwise they round-trip
			// through text: ToString and Parse both use the current culture, so a value such as
			// 1234.50 written as "1234,50" under a comma-decimal culture parses back to the same
			// number.
			var v_zdt_DT_DOC = null as DateTime?; if (!row.IsNull("DT_DOC")) v_zdt_DT_DOC = DateTime.Parse(row["DT_DOC"].ToString());
			var v_zvl_VL_DOC = null as decimal?; if (!row.IsNull("VL_DOC")) v_zvl_VL_DOC = decimal.Parse(row["VL_DOC"].ToString());
			var v_zvl_VL_DESC = null as decimal?; if (!row.IsNull("VL_DESC")) v_zvl_VL_DESC = decimal.Parse(row["VL_DESC"].ToString());
			var v_zvl_VL_SERV = null as decimal?; if (!row.IsNull("VL_SERV")) v_zvl_VL_SERV = decimal.Parse(row["VL_SERV"].ToString());
			var v_zvl_VL_SERV_NT = null as decimal?; if (!row.IsNull("VL_SERV_NT")) v_zvl_VL_SERV_NT = decimal.Parse(row["VL_SERV_NT"].ToString());
			var v_zvl_VL_TERC = null as decimal?; if (!row.IsNull("VL_TERC")) v_zvl_VL_TERC = decimal.Parse(row["VL_TERC"].ToString());
			var v_zvl_VL_DA = null as decimal?; if (!row.IsNull("VL_DA")) v_zvl_VL_DA = decimal.Parse(row["VL_DA"].ToString());
			var v_zvl_VL_BC_ICMS = null as decimal?; if (!row.IsNull("VL_BC_ICMS")) v_zvl_VL_BC_ICMS = decimal.Parse(row["VL_BC_ICMS"].ToString());
			var v_zvl_VL_ICMS = null as decimal?; if (!row.IsNull("VL_ICMS")) v_zvl_VL_ICMS = decimal.Parse(row["VL_ICMS"].ToString());
			var v_zvl_VL_PIS = null as decimal?; if (!row.IsNull("VL_PIS")) v_zvl_VL_PIS = decimal.Parse(row["VL_PIS"].ToString());
			var v_zvl_VL_COFINS = null as decimal?; if (!row.IsNull("VL_COFINS")) v_zvl_VL_COFINS = decimal.Parse(row["VL_COFINS"].ToString());
			// The nullable locals prepared above are copied into the matching properties, so this
			// initializer itself never parses a date or decimal.
			var v_SpfRegD600 = new SpfRegD600
			{
				ID = long.Parse(row["ID"].ToString()), 
				ID_PAI = long.Parse(row["ID_PAI"].ToString()), 
				LINHA = long.Parse(row["LINHA"].ToString()), 
				HASH = long.Parse(row["HASH"].ToString()), 
				REG = row["REG"].ToString(), 
				COD_MOD = row["COD_MOD"].ToString(), 
				COD_MUN = row["COD_MUN"].ToString(), 
				SER = row["SER"].ToString(), 
				SUB = row["SUB"].ToString(), 
				COD_CONS = row["COD_CONS"].ToString(), 
				QTD_CONS = row["QTD_CONS"].ToString(), 
				DT_DOC = v_zdt_DT_DOC, 
				VL_DOC = v_zvl_VL_DOC, 
				VL_DESC = v_zvl_VL_DESC, 
				VL_SERV = v_zvl_VL_SERV, 
				VL_SERV_NT = v_zvl_VL_SERV_NT, 
				VL_TERC = v_zvl_VL_TERC, 
				VL_DA = v_zvl_VL_DA, 
				VL_BC_ICMS = v_zvl_VL_BC_ICMS, 
				VL_ICMS = v_zvl_VL_ICMS, 
				VL_PIS = v_zvl_VL_PIS, 
				VL_COFINS = v_zvl_VL_COFINS
			}; //objeto
			return v_SpfRegD600;
		}
		#region public long Incluir(SpfRegD600 _SpfRegD600)
		///<summary>
		/// Method Incluir
        /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static long Incluir(SpfRegD600 _SpfRegD600)
        {
            // A fresh connection and command per call; the using blocks dispose both even when the
            // body throws or returns early.
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                // The connection is opened outside the try, so a failure to connect reaches the
                // caller as the original exception, without the wrapping message used below.
                cmd.Connection.Open();
                try
                {
                    // ID is not in the column list, so the table is expected to generate it. The
                    // trailing SELECT reads SCOPE_IDENTITY(), the identity made by this INSERT in
                    // this scope. It is converted to bigint because SCOPE_IDENTITY() yields a
                    // numeric, which ExecuteScalar would box as decimal and the (long) unbox below
                    // would reject.
                    cmd.CommandText = @"INSERT INTO [dbo].[SpfRegD600]
					(
						[dbo].[SpfRegD600].[ID_PAI],
						[dbo].[SpfRegD600].[LINHA],
						[dbo].[SpfRegD600].[HASH],
						[dbo].[SpfRegD600].[REG],
						[dbo].[SpfRegD600].[COD_MOD],
						[dbo].[SpfRegD600].[COD_MUN],
						[dbo].[SpfRegD600].[SER],
						[dbo].[SpfRegD600].[SUB],
						[dbo].[SpfRegD600].[COD_CONS],
						[dbo].[SpfRegD600].[QTD_CONS],
						[dbo].[SpfRegD600].[DT_DOC],
						[dbo].[SpfRegD600].[VL_DOC],
						[dbo].[SpfRegD600].[VL_DESC],
						[dbo].[SpfRegD600].[VL_SERV],
						[dbo].[SpfRegD600].[VL_SERV_NT],
						[dbo].[SpfRegD600].[VL_TERC],
						[dbo].[SpfRegD600].[VL_DA],
						[dbo].[SpfRegD600].[VL_BC_ICMS],
						[dbo].[SpfRegD600].[VL_ICMS],
						[dbo].[SpfRegD600].[VL_PIS],
						[dbo].[SpfRegD600].[VL_COFINS]
					)
					VALUES
					(
						@p_ID_PAI,
						@p_LINHA,
						@p_HASH,
						@p_REG,
						@p_COD_MOD,
						@p_COD_MUN,
						@p_SER,
						@p_SUB,
						@p_COD_CONS,
						@p_QTD_CONS,
						@p_DT_DOC,
						@p_VL_DOC,
						@p_VL_DESC,
						@p_VL_SERV,
						@p_VL_SERV_NT,
						@p_VL_TERC,
						@p_VL_DA,
						@p_VL_BC_ICMS,
						@p_VL_ICMS,
						@p_VL_PIS,
						@p_VL_COFINS
					);
					SELECT CONVERT(bigint, scope_identity())";
                    // The three long properties are not nullable, so they are sent as they are; a
                    // default object sends 0 for each.
                    cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD600.ID_PAI;
                    cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD600.LINHA;
                    cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD600.HASH;
                    // A null string is replaced by DBNull.Value because a parameter whose Value is
                    // null is treated as not supplied and the command fails. The size given with
                    // VarChar is the length declared for the parameter.
                    cmd.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = ((null == _SpfRegD600.REG) ? (object)(DBNull.Value) : _SpfRegD600.REG ) ;
                    cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar,2).Value = ((null == _SpfRegD600.COD_MOD) ? (object)(DBNull.Value) : _SpfRegD600.COD_MOD ) ;
                    cmd.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar,7).Value = ((null == _SpfRegD600.COD_MUN) ? (object)(DBNull.Value) : _SpfRegD600.COD_MUN ) ;
                    cmd.Parameters.Add("@p_SER", SqlDbType.VarChar,4).Value = ((null == _SpfRegD600.SER) ? (object)(DBNull.Value) : _SpfRegD600.SER ) ;
                    cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar,3).Value = ((null == _SpfRegD600.SUB) ? (object)(DBNull.Value) : _SpfRegD600.SUB ) ;
                    cmd.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar,2).Value = ((null == _SpfRegD600.COD_CONS) ? (object)(DBNull.Value) : _SpfRegD600.COD_CONS ) ;
                    cmd.Parameters.Add("@p_QTD_CONS", SqlDbType.VarChar,255).Value = ((null == _SpfRegD600.QTD_CONS) ? (object)(DBNull.Value) : _SpfRegD600.QTD_CONS ) ;
                    // Nullable date and decimal values map to DBNull.Value when empty, so the
                    // column gets SQL NULL. SqlDbType.Date carries only the date part, so any time
                    // of day in DT_DOC is not stored.
                    cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (((_SpfRegD600.DT_DOC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.DT_DOC)) ;
                    // No precision or scale is set on the decimal parameters, so they are taken
                    // from each value sent.
                    cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DOC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DOC)) ;
                    cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DESC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DESC)) ;
                    cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_SERV == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_SERV)) ;
                    cmd.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_SERV_NT == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_SERV_NT)) ;
                    cmd.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_TERC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_TERC)) ;
                    cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DA == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DA)) ;
                    cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_BC_ICMS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_BC_ICMS)) ;
                    cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_ICMS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_ICMS)) ;
                    cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_PIS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_PIS)) ;
                    cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_COFINS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_COFINS)) ;
                    // ExecuteScalar returns the first column of the first row of the last result,
                    // here the bigint produced by the SELECT after the INSERT.
                    Object ret = cmd.ExecuteScalar();
                    return (long)ret;
                }
                catch (Exception err)
                {
                    // The caller gets a plain Exception whose text is this prefix, a line break
                    // and the inner message; the original exception is not attached, so its type
                    // and stack trace are not passed on.
                    throw new Exception("[dbo].[SpfRegD600]DAL - Falha na inclusão no banco. \n" + err.Message);
                }
            }
        }
		#endregion
		
		#region public SpfRegD600 Ler(long SpfRegD600ID)
		///<summary>
		/// Method Ler
        /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static SpfRegD600 Ler(long SpfRegD600ID)
        {
            SpfRegD600 obj = new SpfRegD600();
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                // The filter is on the ID key, and TOP 1 caps the result at one row even if
                // several rows matched.
                cmd.CommandText = "SELECT TOP 1 * FROM [dbo].[SpfRegD600] WHERE [dbo].[SpfRegD600].[ID] = @p_ID";
                cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD600ID;
                var da = new SqlDataAdapter(cmd);
                // Fill runs the SELECT on the already open connection and puts the result in the
                // first table of the DataSet.
                da.Fill(ds);
                cmd.Connection.Close();
                // An unknown ID yields null rather than an exception; Alterar and Excluir rely on
                // this as their existence check.
                if (ds.Tables[0].Rows.Count == 0)
                    return null;
                obj = ParseSpfRegD600(ds.Tables[0].Rows[0]);
                return obj;            
            }
        }
		#endregion
		#region public bool Alterar(SpfRegD600 _SpfRegD600)
		///<summary>
		/// Method Alterar
        /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static bool Alterar(SpfRegD600 _SpfRegD600)
        {
            // If no row has this ID the method returns false without opening a connection for the
            // update. The check costs one extra query and connection per call.
            if(Ler(_SpfRegD600.ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    try
                    {
                        // Every column except ID is overwritten from the object, so a null
                        // property sets its column to NULL; the object must therefore be fully
                        // loaded, for example by Ler, before it is changed and passed in. ID
                        // appears only in the WHERE clause and is never changed.
                        cmd.CommandText = @"UPDATE [dbo].[SpfRegD600]
					SET
						[dbo].[SpfRegD600].[ID_PAI] = @p_ID_PAI,
						[dbo].[SpfRegD600].[LINHA] = @p_LINHA,
						[dbo].[SpfRegD600].[HASH] = @p_HASH,
						[dbo].[SpfRegD600].[REG] = @p_REG,
						[dbo].[SpfRegD600].[COD_MOD] = @p_COD_MOD,
						[dbo].[SpfRegD600].[COD_MUN] = @p_COD_MUN,
						[dbo].[SpfRegD600].[SER] = @p_SER,
						[dbo].[SpfRegD600].[SUB] = @p_SUB,
						[dbo].[SpfRegD600].[COD_CONS] = @p_COD_CONS,
						[dbo].[SpfRegD600].[QTD_CONS] = @p_QTD_CONS,
						[dbo].[SpfRegD600].[DT_DOC] = @p_DT_DOC,
						[dbo].[SpfRegD600].[VL_DOC] = @p_VL_DOC,
						[dbo].[SpfRegD600].[VL_DESC] = @p_VL_DESC,
						[dbo].[SpfRegD600].[VL_SERV] = @p_VL_SERV,
						[dbo].[SpfRegD600].[VL_SERV_NT] = @p_VL_SERV_NT,
						[dbo].[SpfRegD600].[VL_TERC] = @p_VL_TERC,
						[dbo].[SpfRegD600].[VL_DA] = @p_VL_DA,
						[dbo].[SpfRegD600].[VL_BC_ICMS] = @p_VL_BC_ICMS,
						[dbo].[SpfRegD600].[VL_ICMS] = @p_VL_ICMS,
						[dbo].[SpfRegD600].[VL_PIS] = @p_VL_PIS,
						[dbo].[SpfRegD600].[VL_COFINS] = @p_VL_COFINS
					WHERE [dbo].[SpfRegD600].[ID] = @p_ID";
                        // Parameters are matched by name, so the order of these Add calls does not
                        // need to follow the order in the SQL text.
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = _SpfRegD600.ID;
                        cmd.Parameters.Add("@p_ID_PAI", SqlDbType.BigInt).Value = _SpfRegD600.ID_PAI;
                        cmd.Parameters.Add("@p_LINHA", SqlDbType.BigInt).Value = _SpfRegD600.LINHA;
                        cmd.Parameters.Add("@p_HASH", SqlDbType.BigInt).Value = _SpfRegD600.HASH;
                        // The null to DBNull.Value mapping is the same as in Incluir, so both
                        // methods write a given object's values in the same way.
                        cmd.Parameters.Add("@p_REG", SqlDbType.VarChar,4).Value = ((null == _SpfRegD600.REG) ? (object)(DBNull.Value) : _SpfRegD600.REG ) ;
                        cmd.Parameters.Add("@p_COD_MOD", SqlDbType.VarChar,2).Value = ((null == _SpfRegD600.COD_MOD) ? (object)(DBNull.Value) : _SpfRegD600.COD_MOD ) ;
                        cmd.Parameters.Add("@p_COD_MUN", SqlDbType.VarChar,7).Value = ((null == _SpfRegD600.COD_MUN) ? (object)(DBNull.Value) : _SpfRegD600.COD_MUN ) ;
                        cmd.Parameters.Add("@p_SER", SqlDbType.VarChar,4).Value = ((null == _SpfRegD600.SER) ? (object)(DBNull.Value) : _SpfRegD600.SER ) ;
                        cmd.Parameters.Add("@p_SUB", SqlDbType.VarChar,3).Value = ((null == _SpfRegD600.SUB) ? (object)(DBNull.Value) : _SpfRegD600.SUB ) ;
                        cmd.Parameters.Add("@p_COD_CONS", SqlDbType.VarChar,2).Value = ((null == _SpfRegD600.COD_CONS) ? (object)(DBNull.Value) : _SpfRegD600.COD_CONS ) ;
                        cmd.Parameters.Add("@p_QTD_CONS", SqlDbType.VarChar,255).Value = ((null == _SpfRegD600.QTD_CONS) ? (object)(DBNull.Value) : _SpfRegD600.QTD_CONS ) ;
                        cmd.Parameters.Add("@p_DT_DOC", SqlDbType.Date).Value = (((_SpfRegD600.DT_DOC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.DT_DOC)) ;
                        cmd.Parameters.Add("@p_VL_DOC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DOC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DOC)) ;
                        cmd.Parameters.Add("@p_VL_DESC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DESC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DESC)) ;
                        cmd.Parameters.Add("@p_VL_SERV", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_SERV == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_SERV)) ;
                        cmd.Parameters.Add("@p_VL_SERV_NT", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_SERV_NT == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_SERV_NT)) ;
                        cmd.Parameters.Add("@p_VL_TERC", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_TERC == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_TERC)) ;
                        cmd.Parameters.Add("@p_VL_DA", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_DA == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_DA)) ;
                        cmd.Parameters.Add("@p_VL_BC_ICMS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_BC_ICMS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_BC_ICMS)) ;
                        cmd.Parameters.Add("@p_VL_ICMS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_ICMS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_ICMS)) ;
                        cmd.Parameters.Add("@p_VL_PIS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_PIS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_PIS)) ;
                        cmd.Parameters.Add("@p_VL_COFINS", SqlDbType.Decimal).Value = (((_SpfRegD600.VL_COFINS == null) == true) ? System.DBNull.Value : (object)(_SpfRegD600.VL_COFINS)) ;
                        // ExecuteNonQuery returns the number of rows the UPDATE affected; with ID
                        // as the filter that is 1 when the row still exists, and 0 if it was
                        // deleted after the check above.
                        int qtde = cmd.ExecuteNonQuery();
                        // Only exactly one affected row counts as success, so both zero and any
                        // other count return false.
                        return (qtde == 1) ? true : false;
                    }
                    catch (Exception err)
                    {
                        throw new Exception("[dbo].[SpfRegD600]DAL - Falha na alteração no banco. \n" + err.Message);
                    }
                }
            }
            else
                return false;
        }
		#endregion
		#region public bool Excluir(long SpfRegD600ID)
		///<summary>
		/// Method Excluir
        /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static bool Excluir(long SpfRegD600ID)
        {
            // The same existence check as in Alterar: an unknown ID returns false without a second
            // connection being opened.
            if (Ler(SpfRegD600ID) != null)
            {
                using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
                using (SqlCommand cmd = new SqlCommand())
                {
                    cmd.Connection = cn;
                    cmd.Connection.Open();
                    try
                    {
                        // The DELETE filters on ID only, so at most the one row with that key is
                        // removed.
                        cmd.CommandText = "DELETE FROM [dbo].[SpfRegD600] WHERE [dbo].[SpfRegD600].[ID] = @p_ID";                
                        cmd.Parameters.Add("@p_ID", SqlDbType.BigInt).Value = SpfRegD600ID;
                        // The affected row count decides the result: 1 gives true, and 0, when the
                        // row is gone by the time the DELETE runs, gives false.
                        int qtde = cmd.ExecuteNonQuery();
                        cmd.Connection.Close();
                        return (qtde == 1) ? true : false;
                    }
                    catch (Exception err)
                    {
                        // Any failure of the DELETE surfaces as a plain Exception carrying this
                        // text and the inner message, with the original exception not attached.
                        throw new Exception("[dbo].[SpfRegD600]DAL - Falha na alteração no banco. \n" + err.Message);
                    }
                }
            }
            else
                return false;
        }
		#endregion
		#region public List<SpfRegD600> LerTodos(string whereOrder = null)
		///<summary>
		/// Method LerTodos
        /// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static List<SpfRegD600> LerTodos(string whereOrder = null)
        {
            // The list is created before the query, so an empty table or a filter that matches
            // nothing returns an empty list, never null.
            List<SpfRegD600> objRetorno = new List<SpfRegD600>();          
            DataSet ds = new DataSet();
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                // Without whereOrder the whole table is read, with no ordering applied.
                cmd.CommandText = @"SELECT * FROM [dbo].[SpfRegD600]";
                // whereOrder is appended as raw SQL after one space, so it must be a complete
                // clause: "WHERE ID_PAI = 5 ORDER BY LINHA" gives SELECT * FROM [dbo].[SpfRegD600]
                // WHERE ID_PAI = 5 ORDER BY LINHA. An empty string only adds a trailing space and
                // still reads every row.
                if (whereOrder != null)
                    cmd.CommandText += " " + whereOrder; 
                var da = new SqlDataAdapter(cmd);
                da.Fill(ds);
                cmd.Connection.Close();
                // Rows are parsed in the order the query returned them; one row that
                // ParseSpfRegD600 cannot parse throws and no list is returned.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    objRetorno.Add(ParseSpfRegD600(row));
                }
                return objRetorno;
            }
        }
		#endregion
		#region public int LerCount()
		///<summary>
		/// Method LerCount
		/// Retorna o total de registros na tabela
		/// Acesso ao Banco de Dados Tabela [dbo].[SpfRegD600]
		///</summary>
        public static int LerCount()
        {
            using (SqlConnection cn = new SqlConnection(RegraNegocio.Conexao))
            using (SqlCommand cmd = new SqlCommand())
            {
                cmd.Connection = cn;
                cmd.Connection.Open();
                // The count covers the whole table, with no filter and no whereOrder option like
                // LerTodos.
                cmd.CommandText = @"SELECT COUNT(*) FROM [dbo].[SpfRegD600]";
                // COUNT(*) returns an int in SQL Server, so ExecuteScalar boxes an Int32 and the
                // (int) unbox matches it exactly.
                int ret = (int)cmd.ExecuteScalar();
                cmd.Connection.Close();
                return ret;
            }
        }
		#endregion
	}//End of Class
}//End Namespace
